/*
 * A WPF preferences window reached through a lazily created shared instance; it restores its last
 * screen position when built and stores it again when closing. Save writes the chosen appearance
 * and the settings, but first asks the user when the settings report that a restart is needed. If
 * the user declines, changes are rolled back as Cancel does. The window still closes in that case.
 * Both close paths clear the shared instance so that the next access builds a fresh window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZenvoTec.Config;
using AlriMex.Libs;
using TWS_Constants;
using Prironor.Trace;
using DorreNo;
using TWS_Interfaces;

namespace AlriMex.Configuration
{
    public partial class ConfigurationWindow : System.Windows.Window
    {
         // voor singleton
        private static ConfigurationWindow _instance;
        /// <summary>
        /// The window is created on first access and reused until close() or Window_Closing clears
        /// _instance.
        /// </summary>
        public static ConfigurationWindow Instance
        {
            get {
                if (_instance == null)
                    _instance = new ConfigurationWindow();
                return _instance;
            }
        }

        public ConfigurationWindow()
        {
            // Setup errors are only traced, so construction never throws to the caller of
            // Instance.
            try
            {
                InitializeComponent();
                InitializePosition();
                Icon = (ImageSource)BitmapFrame.Create(new Uri(ResourceImages.Instance.Tray, UriKind.RelativeOrAbsolute));

                Closing +=new System.ComponentModel.CancelEventHandler(ConfigurationWindow_Closing);
            }
            catch (Exception ex) {
                ClTrace.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Wired in the constructor, so Left and Top are stored however the window is closed.
        /// </summary>
        private void ConfigurationWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
             CConfiguration.SavePosition(CConfig.Instance.PreferencesPosition, Left, Top);
        }
        private void InitializePosition() {
             CWindowPosition wp = CConfiguration.LoadConfigWindowPosition();
            // A null result means no stored position, so the placement from the XAML stays.
            if (wp != null) {
              Left = wp.X;
              Top = wp.Y;
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e) {
            close();
        }

        private void TextBlock_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        #region Events and properties
        private void buttonSave_Click(object sender, RoutedEventArgs e) {
            try {
                // With no restart needed, settings are saved without asking. If a restart is
                // needed, OK saves and restarts, while Cancel rolls back through cancel() and
                // still closes.
                bool closeAndSave = true;
                bool restart = false;
                if (DorreNo.CContext.Controllers.Settings.NeedRestartApplication()) {
                     closeAndSave = false;
                     string modifyMessage = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "ModifyPreference", WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture);
                     string modifyTitle = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "ModifyPreferenceTitle", WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture);
                     if (System.Windows.MessageBox.Show(modifyMessage, modifyTitle, System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK) {
                           restart = true;
                           closeAndSave = true;
                    } 
                }
                if (closeAndSave) {
                    ZenvoTec.Config.CConfig.Instance.AppearanceName = configAppearances.AppearanceName;
                    CConfig.Instance.Save();
                    DorreNo.CContext.Controllers.Settings.Save();
                }
                else {
                    cancel();
                }
                // Closing before the restart lets the Closing handler store the position before
                // the application shuts down.
                close();
                
                if (restart) {
                    System.Windows.Application.Current.Shutdown();
                    // Shutdown ends this WPF application, and Restart starts a new instance of the
                    // process so the changed settings take effect.
                    System.Windows.Forms.Application.Restart();
                }
            }
            catch (Exception ex) {
                ClTrace.WriteLine(ex.Message);
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e) {
              cancel();
              close();
        }

        private void cancel() {
          try { 
                DorreNo.CContext.Controllers.DialingPlan.Set(null, null); 
                // Removes the startup registration when the saved configuration has
                // OnStartUpWindows turned off.
                if (!CConfig.Instance.OnStartUpWindows) CConfiguration.DelStartUpWindows();
                configAppearances.ActiveOldAppearances();

            }
            catch (Exception ex) {
                ClTrace.WriteLine(ex.Message);
            }
        }

        private void close() {
            // A closed WPF Window cannot be shown again, so dropping the reference makes Instance
            // build a new one.
            _instance = null;
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Resetting the static flag lets ConfigAppearances load again in the next window.
            ConfigAppearances.IsAlreadyLoaded = false;
            // The instance is cleared only when it is still this window, so an older window
            // closing does not drop a newer one.
            if (_instance == this) _instance = null;
        }
        private void btnMinimize_Click(object sender, RoutedEventArgs e) {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
        #endregion
    }
}
