/*
 * Shows connection options: a checkbox tied to COptions.AutomaticallyLogin and an auto-start
 * checkbox that writes or removes a value under the current user's Run key through WScript.Shell
 * over COM automation. On load it hides the save checkbox when the authentication page is off or
 * Windows security is used. It also hides the auto-start checkbox when auto-start is unsupported.
 * If no child of allOptions is left visible, it collapses the whole control. The auto-start
 * checkbox starts ticked only when the stored value equals the command line built by shortCut.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ZenvoTec.Utils;
using SELDAREX_Logger;
using ZenvoTec.ViewModelLocator;
using System.Runtime.InteropServices.Automation;

namespace RalmeVik.General.ConnexionGeneral
{
    public partial class ConnexionGeneral : UserControl
    {
        /// <summary>
        /// The trailing name makes RegRead, RegWrite and RegDelete act on one value under the Run
        /// key rather than on the key itself.
        /// </summary>
        private const string Reg = @"HKCU\SOFTWARE\Microsoft\Windows\CurrentVersion\Run\" + "SELDAREX Caller";


        public ConnexionGeneral()
        {
            InitializeComponent();

            // The checks wait for Loaded so the named children exist.
            this.Loaded += new RoutedEventHandler(ConnexionDisplay_Loaded);
        }

        void ConnexionDisplay_Loaded(object sender, RoutedEventArgs e)
        {
            if (!CSettings.Instance.UseAuthenticationPage 
                || CSettings.AutoConnectInfos.AuthMethods == "WindowsSecurity")
                this.CheckBoxSaveConnexion.Visibility = Visibility.Collapsed;

            checkAutoStart();

            // This scan must follow the hides above; for example, if both checkboxes are collapsed
            // and no other child is visible, the control itself collapses.
            bool isVisible = false;
            foreach (UIElement child in this.allOptions.Children)
            {
                if (child.Visibility == Visibility.Visible)
                {
                    isVisible = true;
                    break;
                }
            }

            if (!isVisible)
            { this.Visibility = Visibility.Collapsed; }

        }

        private void CheckBoxSaveConnexion_Loaded(object sender, RoutedEventArgs e)
        {
            this.CheckBoxSaveConnexion.IsChecked = COptions.Instance.AutomaticallyLogin;
        }

        private void CheckBoxSaveConnexion_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate state counts as false; the change
            // is saved at once.
            COptions.Instance.AutomaticallyLogin = this.CheckBoxSaveConnexion.IsChecked == true;
            COptions.Instance.Save();
        }
        #region autostart

        /// <summary>
        /// Returns the launcher path when launcher mode is on and a path is set; otherwise it
        /// returns "&lt;ProgramFiles&gt;\Microsoft Silverlight\sllauncher.exe &lt;AppId&gt;".
        /// </summary>
        string shortCut
        {
            get
            {

                if (CSettings.StartByLauncher && !String.IsNullOrWhiteSpace( CSettings.PathLauncher))
                    return CSettings.PathLauncher;

                return String.Format("{0}\\Microsoft Silverlight\\sllauncher.exe {1}", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), CSettings.AppId);
            }
        }




        /// <summary>
        /// True only on Windows out of browser, and false when launcher mode is on but its path is
        /// blank.
        /// </summary>
        private  bool canAutoStart() 
        {
            if (  CSettings.PlatformOS == EPlatformOS.Windows &&
                Application.Current.IsRunningOutOfBrowser)
            {
                
                if ( !CSettings.StartByLauncher)
                {
                    return true;
                }

                if (CSettings.StartByLauncher && !String.IsNullOrWhiteSpace(CSettings.PathLauncher))
                {
                    return true;
                }
            }

            return false;
        }

        private void checkAutoStart()
        {
            try
            {
                if (canAutoStart())
                {

                    // COM automation through AutomationFactory works only for an out-of-browser
                    // app, which canAutoStart has already checked.
                    dynamic wsh = AutomationFactory.CreateObject("WScript.Shell");

                    using (wsh)
                    {
                        // RegRead throws when the value is absent; the catch logs it and leaves
                        // the checkbox unticked.
                        dynamic o = wsh.RegRead(Reg);
                        string val = o.ToString();
                        // Exact string match, so a value pointing to a different command leaves
                        // the box unticked.
                        if (!String.IsNullOrEmpty(val) && val == shortCut)
                        {
                            CheckBoxAutoStart.IsChecked = true;
                        }
                    }
                }
                else
                {
                    CheckBoxAutoStart.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ax)
            {
                CLogger.Error(ax);
            }
        }

     

        private void CheckBoxAutoStart_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                dynamic wsh = AutomationFactory.CreateObject("WScript.Shell");

                using (wsh)
                {
                    // Overwrites any existing value with the current shortCut as a string.
                    wsh.RegWrite(Reg, shortCut, "REG_SZ");
                }

                // Logged only after the write succeeds, because a failure jumps to the catch.
                CLogger.Info("set reg : " + Reg  + " - " + shortCut);
            }
            catch (Exception ax)
            {
                CLogger.Error(ax);
            }
        }

        private void CheckBoxAutoStart_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            { 
                dynamic wsh = AutomationFactory.CreateObject("WScript.Shell");

                using (wsh)
                {
                    // Throws if the value does not exist; the catch logs it.
                    wsh.RegDelete(Reg);
                    CLogger.Info("unset reg : " + Reg + " - " + shortCut);
                }
            }
            catch (Exception ax)
            {
                CLogger.Error(ax);
            }


        }
        #endregion autostart
    }
}
