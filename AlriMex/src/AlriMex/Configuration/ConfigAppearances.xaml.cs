/*
 * Runs the appearance page. Choosing a style or a culture applies it at once, both to the live UI
 * and to the settings. The page keeps the current and the previous value of each, so
 * ActiveOldAppearances can roll back the last change. A static flag makes the culture list load
 * only once per process, even when several instances of the page are created.
 */
namespace AlriMex.Configuration
{
	using System;
	using System.Linq;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using ZenvoTec.Config;
	using AlriMex.Libs;
	using WPFLocalizeExtension.Engine;

	/// <summary>
	/// Interaction logic for ConfigAppearances.xaml
	/// </summary>
	public partial class ConfigAppearances
	{
		private string _currentCulture = String.Empty;
		public string CurrentCulture
		{
			get { return _currentCulture; }
		}

		/// <summary>
		/// The culture that was active before the most recent selection, not the one active when
		/// the page opened. For example, choosing en-US, then fr-FR, then de-DE leaves this as
		/// fr-FR.
		/// </summary>
		private string _oldCulture = String.Empty;
		private string _currentAppearance = String.Empty;
		public string AppearanceName
		{
			get { return _currentAppearance; }
		}
		private string _oldAppearance = String.Empty;
		/// <summary>
		/// This is static, so a second ConfigAppearances skips filling the culture list after the
		/// first one has done it.
		/// </summary>
		private static bool _isAlreadyLoaded = false;
		public static bool IsAlreadyLoaded
		{
			get { return _isAlreadyLoaded; }
			set { _isAlreadyLoaded = value; }
		}

		public ConfigAppearances()
		{
			try
			{
				InitializeComponent();
				this.DataContext = CConfig.Instance;
			}
			catch
			{ }
		}

		/// <summary>
		/// The culture is restored only if it changed and a previous value exists. The settings are
		/// updated along with the live culture.
		/// </summary>
		public void ActiveOldAppearances()
		{
			if (_currentCulture != _oldCulture)
				if (!String.IsNullOrEmpty(_oldCulture))
				{
					LocalizeDictionary.Instance.Culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.GetCultureInfo(_oldCulture);
					DorreNo.CContext.Controllers.Settings.Culture = _oldCulture;
				}
			if (_currentAppearance != _oldAppearance)
			{
				// The old style is activated on a background thread, so that work happens off the
				// calling thread.
				new Thread(new ThreadStart(th_ActivateStyle)) { IsBackground = true }.Start();
			}
		}
		private void th_ActivateStyle()
		{
			// The style is matched by its exact, case-sensitive name. If no style has that name,
			// nothing is changed.
			CustomStyle previousMode = CustomStyles.Styles.SingleOrDefault(u => u.Name == _oldAppearance);
			if (previousMode != null)
				CustomStyles.ActivateStyle(previousMode);
		}

		private void cbxAppearences_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// Only the first newly selected item is used. An empty selection or a non-style
				// item throws, and the exception is swallowed, so both tracked names stay as they
				// were.
				CustomStyle style = e.AddedItems[0] as CustomStyle;
				CustomStyles.ActivateStyle(style);
				_oldAppearance = _currentAppearance;
				_currentAppearance = style.Name;
			}
			catch (Exception)
			{
			}
		}

		private void cbxAppearences_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				((ComboBox)sender).DataContext = CustomStyles.Styles;
				((ComboBox)sender).SelectedItem = CustomStyles.StyleActivated;
			}
			catch (Exception)
			{ }
		}

		private void cbxCulture_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				CCulture lng = (CCulture)((ComboBox)sender).SelectedItem;
				_oldCulture = _currentCulture;
				// _oldCulture has already moved to the previous value, even when nothing is
				// selected and _currentCulture stays the same.
				if (lng != null)
				{
					_currentCulture = lng.Culture;
					LocalizeDictionary.Instance.Culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.GetCultureInfo(lng.Culture);
					DorreNo.CContext.Controllers.Settings.Culture = lng.Culture;
				}
			}
			catch (Exception)
			{
			}
		}

		private void cbxCulture_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!_isAlreadyLoaded)
				{
					((ComboBox)sender).DataContext = CCultures.Cultures;
					string culture = DorreNo.CContext.Controllers.Settings.Culture;
					// If no culture is stored, "en-US" is selected. If the stored culture is not
					// in the list, lng is null and the code throws before the flag is set, so the
					// next load tries again.
					if (String.IsNullOrEmpty(culture))
						culture = "en-US";
					CCulture lng = CCultures.Cultures.SingleOrDefault(u => u.Culture == culture);
					((ComboBox)sender).SelectedItem = lng;
					_currentCulture = lng.Culture;
					_isAlreadyLoaded = true;
				}
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// These handlers update the configuration flag and call the matching startup hook in
		/// CConfiguration.
		/// </summary>
		private void checkBox1_Checked(object sender, RoutedEventArgs e)
		{
			CConfig.Instance.OnStartUpWindows = true;
			CConfiguration.AddStartUpWindows();
		}


		private void checkBox1_Unchecked(object sender, RoutedEventArgs e)
		{
			CConfig.Instance.OnStartUpWindows = false;
			CConfiguration.DelStartUpWindows();
		}
	}
}
