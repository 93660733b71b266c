/*
 * Sets up the application at startup: it blocks a second running copy, applies the saved culture
 * and visual style, checks that the stored storage engine is a known one, and saves window
 * positions. Every member is static, and the only state held here is the reset flag. CheckConfig
 * runs LoadAppearances, which sets the culture before the style. ResetAll turns off all later
 * SavePosition calls for the rest of the process.
 */
namespace AlriMex.Configuration
{
	using Prironor.Trace;
	using System;
	using System.Diagnostics;
	using System.Globalization;
	using System.Linq;
	using ZenvoTec;
	using ZenvoTec.Config;
	using AlriMex.Libs;
	using WPFLocalizeExtension.Engine;

	public class CConfiguration
	{
		/// <summary>
		/// Set only by ResetAll. While true, SavePosition writes nothing, so window moves cannot
		/// save a configuration again after it has been reset.
		/// </summary>
		private static bool isReset = false;
		/// <summary>
		/// Check wether the program is not already launched
		/// </summary>
		/// <returns>true if it is the instance, false otherwise</returns>
		public static bool CheckInstance()
		{
			Process currentProcess = Process.GetCurrentProcess();
			// When the process name contains ".vshost", the check is skipped and the method
			// returns true.
			if(!currentProcess.ProcessName.Contains(".vshost"))//Case of visual studio
				if(Process.GetProcessesByName(currentProcess.ProcessName).Length > 1)
				{
					string message = LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "AppAlreadyRunning", LocalizeDictionary.Instance.Culture);
					System.Windows.MessageBox.Show(message);
					System.Windows.Application.Current.Shutdown(0);
					return false;
				}
			return true;
		}

		/// <summary>
		/// Load all configurations objects then Launch the initialisation of application
		/// </summary>
		public static void LoadAppearances()
		{
			// The culture is set before the styles are loaded.
			loadCulture();
			loadStyles();
		}

		public static void LoadContacts()
		{
			DorreNo.CContext.Controllers.Contacts.Init();
		}

		/// <summary>
		/// Shows the choosen styles
		/// </summary>
		private static void loadStyles()
		{
			CustomStyles.Init();
			// A missing appearance name becomes an empty string, so the ToLower comparison below
			// has a value to work on.
			string styleName = String.IsNullOrEmpty(CConfig.Instance.AppearanceName) ? String.Empty : CConfig.Instance.AppearanceName;

			if (CustomStyles.Styles != null && CustomStyles.Styles.Count > 0)
			{
				// Style names are compared without regard to case, and the first match wins. If
				// nothing matches, the first style in the list is used. If there are no styles at
				// all, none is activated.
				CustomStyle[] styles = CustomStyles.Styles.Where(u => u.Name.ToLower() == styleName.ToLower()).ToArray();
				CustomStyle style;
				if (styles.Length > 0)
					style = styles[0];
				else
					style = CustomStyles.Styles[0];
				CustomStyles.ActivateStyle(style);
			}
			ClTrace.WriteLine("Styles loaded");
		}

		private static void loadCulture() {
			try {
				string culture = DorreNo.CContext.Controllers.Settings.Culture;
				// If no culture is stored, the installed UI culture is used.
				if(string.IsNullOrEmpty(culture))
					culture = CultureInfo.InstalledUICulture.Name;
				// Any culture name containing "fr" in any case is turned into "fr-FR". For
				// example, "fr-CA" becomes "fr-FR".
				if(!string.IsNullOrEmpty(culture) && culture.ToLower().Contains("fr"))
					culture = "fr-FR";
				if(string.IsNullOrEmpty(culture))
					culture = "en-US";
				LocalizeDictionary.Instance.Culture = (CultureInfo)CultureInfo.GetCultureInfo(culture);
				ClTrace.WriteLine("Culture loaded");
			} catch(Exception e) {
				LocalizeDictionary.Instance.Culture = (CultureInfo)CultureInfo.GetCultureInfo("en-US");
				ClTrace.WriteLine("ERROR loadCulture : " + e.Message);
			}
		}

		public static CWindowPosition LoadDorreNoBarPosition()
		{
			return CConfig.Instance.DorreNoBarPosition;
		}

		public static CWindowPosition LoadConfigWindowPosition()
		{
			return CConfig.Instance.PreferencesPosition;
		}

		/// <summary>
		/// Check all configurations
		/// </summary>
		/// <returns>true if all configurations is ok, false otherwise</returns>
		public static bool CheckConfig() {
			// The appearance is applied before the storage check, so it is already set even when
			// the check fails.
			LoadAppearances();
			string sto = CStorageEngineFactory.GetCurrentStorageEngine();
			// The result is false when the current storage engine is not in the factory's list of
			// registered engines.
			if(!CStorageEngineFactory.StorageEngines.Contains(sto))
				return false;
			return true;

		}

		public static void AddStartUpWindows()
		{
		}

		public static void DelStartUpWindows()
		{
		}

		internal static void ResetAll()
		{
			CConfig.Reset();
			isReset = true;
		}

		public static void SavePosition(ZenvoTec.Config.CWindowPosition cWindowPosition, double X, double Y)
		{
			if (!isReset)
			{
				if (cWindowPosition == null)
					cWindowPosition = new ZenvoTec.Config.CWindowPosition();
				// The coordinates are written to the position object, and then the whole
				// configuration is saved.
				cWindowPosition.X = X;
				cWindowPosition.Y = Y;
				CConfig.Instance.Save();
			}
		}
	}
}
