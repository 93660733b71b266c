/*
 * Shows a "run at startup" toggle for the out-of-browser app and keeps it in step with a value
 * under the current user's Windows Run registry key, written and read through the WScript.Shell
 * COM object. The constructor decides whether the toggle is shown, registers the app on first run,
 * and reads the key to set the initial checked state. After that, each change to IsChecked writes
 * or deletes the value. Registry and automation errors are swallowed, so the checkbox keeps its
 * state even when an update fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight;
using FJ.Core.Utils;
using System.Runtime.InteropServices.Automation;
using ZenvoTec.Utils;

namespace ZenvoTec.ViewModels.Preferences.General
{
    public class CRunAtStartup : ViewModelBase
    {
        /// <summary>
        /// Full path including the value name; RegWrite, RegRead and RegDelete all take this
        /// key-plus-name form.
        /// </summary>
        private const string Reg = @"HKCU\SOFTWARE\Microsoft\Windows\CurrentVersion\Run\" + @"TWS Caller"; 
        #region Properties

        private bool _isChecked = false;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The field is set before changeCheck because changeCheck reads _isChecked to
                // choose between writing and deleting.
                _isChecked = value;
                changeCheck();
                RaisePropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Command line stored in the Run entry: the configured launcher path in launcher mode,
        /// otherwise sllauncher.exe under Program Files followed by the application id, e.g.
        /// "&lt;ProgramFiles&gt;\Microsoft Silverlight\sllauncher.exe &lt;AppId&gt;". The
        /// constructor also compares the stored value against this, so both must be built the same
        /// way.
        /// </summary>
        private string shortCut
        {
            get
            {
                // Si c'est démarrage depuis le luncher et le pathLuncher est défini, alors on l'utilisera      
                if (CSettings.StartByLauncher && !String.IsNullOrWhiteSpace(CSettings.PathLauncher))
                {
                    return CSettings.PathLauncher;
                }

                // Sinon on utilisera le chemin type quand le luncher est dans le raccourci silverlight
                string path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                string doublePath = path + @"\Microsoft Silverlight\sllauncher.exe {0}";
                doublePath = String.Format(doublePath, CSettings.AppId);

                return doublePath;
            }
        }

        private bool _display = true;
        public bool Display
        {
            get { return _display; }
            set
            {
                _display = value;
                RaisePropertyChanged("Display");
            }
        }
        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the CRunAtStartup class.
        /// </summary>
        public CRunAtStartup()
        {
            try
            {
                // Where auto start is unsupported the toggle is hidden and the registry is not
                // touched.
                if (canAutoStart())
	            {
                    try
                    {
                        // si premier démarrage
                        if (COptions.Instance.IsRunFirstTime)
                        {
                            dynamic wsh = AutomationFactory.CreateObject(@"WScript.Shell");
                            using (wsh)
                            {
                                // First run writes the entry before the read below, so that read
                                // finds it.
                                wsh.RegWrite(Reg, shortCut, "REG_SZ");
                            }
                        }
                        dynamic wsh2 = AutomationFactory.CreateObject(@"WScript.Shell");
                        using (wsh2)
                        {
                            // If the read fails, for example because the entry does not exist, the
                            // finally block still runs and the outer catch absorbs the exception.
                            dynamic key = wsh2.RegRead(Reg);
                            string value = key.ToString();

                            if (!string.IsNullOrEmpty(value) && value == shortCut)
                            {
                                // Sets the field rather than the property, so recording the
                                // current state does not write the registry again.
                                _isChecked = true;
                            }
                        }
                    }
                    finally
                    {
                        // In the finally so it runs even after a failed read; setting the property
                        // writes the entry through changeCheck.
                        if (COptions.Instance.IsRunFirstTime && !_isChecked)
                        {
                            this.IsChecked = true;
                        }
                    }
	            }
                else
                {
                    this.Display = false;
                }

                
            }
            catch { }
        }

        private bool canAutoStart()
        {
            // Only Windows out-of-browser runs qualify; in launcher mode a non-blank launcher path
            // is also required.
            if (CSettings.PlatformOS == TWSOS.WINDOWS && Application.Current.IsRunningOutOfBrowser)
            {
                // Si c'est démarrage depuis le luncher mais le pathLuncher non défini, alors on refuse
                if(CSettings.StartByLauncher)
                {
                    if (CSettings.StartByLauncher && !String.IsNullOrWhiteSpace(CSettings.PathLauncher))
                        return true;
                }
                else
                    return true;
            }

            return false;
        }

        private void changeCheck()
        {
            try
            {
                // Checking overwrites any existing value with the current command line; unchecking
                // deletes the entry.
                if (_isChecked)
                {
                    dynamic wsh = AutomationFactory.CreateObject(@"WScript.Shell");
                    using (wsh)
                    {
                        wsh.RegWrite(Reg, shortCut, "REG_SZ");
                    }
                }
                else
                {
                    dynamic wsh = AutomationFactory.CreateObject(@"WScript.Shell");
                    using (wsh)
                    {
                        wsh.RegDelete(Reg);
                    }
                }
            }
            catch { }
        }
    }
}
