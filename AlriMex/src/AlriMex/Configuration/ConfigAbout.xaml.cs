/*
 * Runs the About page. The constructor fills in the company name, the application name and the
 * version from the active style's information, and if any of that fails the page stays blank
 * instead of failing to open. The reset button asks for confirmation, then resets all settings,
 * shuts the application down and starts it again.
 */
namespace AlriMex.Configuration
{
	using System;
    using System.Windows;
    using ZenvoTec.Utils;
	using AlriMex.Libs;
	using Forms = System.Windows.Forms;
	using WPFLocalizeExtension.Engine;

	public partial class ConfigAbout
	{
		public ConfigAbout()
		{
            try
            {
                InitializeComponent();
                tbCompanyName.Text = CustomStyles.StyleActivated.Informations.CompanyName;
                tbSoftwareName.Text = CustomStyles.StyleActivated.Informations.ApplicationName;
                // The version text joins the style's version and the library version, with a space
                // between them.
                tbVersion.Text = CustomStyles.StyleActivated.Informations.Version + " " + CDataUtils.Version;
            }
            catch (Exception)
            {
            }
		}

		private void button1_Click(object sender, RoutedEventArgs e)
		{
			string sMessage = LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "ResetMessage", LocalizeDictionary.Instance.Culture);
			string sCaption = LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "Reset", LocalizeDictionary.Instance.Culture);

			if (MessageBox.Show(sMessage, sCaption, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				// The reset comes first, so the saved state is already cleared when the
				// application restarts. It also stops window-position saves during shutdown.
				CConfiguration.ResetAll();
				Application.Current.Shutdown();
				Forms.Application.Restart();
			}
		}
	}
}
