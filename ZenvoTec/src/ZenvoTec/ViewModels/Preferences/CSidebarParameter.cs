/*
 * Holds the sidebar display mode as three exclusive flags and persists them as JSON under the
 * SidebarPreference key. A command taking a mode string clears every flag, sets one, raises
 * notifications for each flag plus EnableChooseScreen, and then saves. The individual setters only
 * store their flag and raise notifications after a 250 ms pause on a background task, marshalled
 * back to the dispatcher; they never save. On non-Windows platforms the getters report free
 * display whatever the stored state.
 */
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec.Utils;
using ZalriLia.Authentication;
using System.Windows;
using System.ComponentModel;

namespace ZenvoTec.ViewModels.Preferences
{
    public class CSidebarParameter : INotifyPropertyChanged
    {
        public const string NAME = "SidebarPreference";

        private bool _isOfficeIntegration = false;
        private bool _isFreeDisplay = false;
        private bool _isHideSidebar = false;

        /// <summary>
        /// Static, so the delayed notifications of all instances pass through one lock.
        /// </summary>
        private static object _locker = new object();

        #region Command

        private RelayCommand<string> _command_SelectSidebarParameter;

        [JsonIgnore]
        public RelayCommand<string> Command_SelectSidebarParameter
        {
            get
            {
                return _command_SelectSidebarParameter ?? (_command_SelectSidebarParameter = new RelayCommand<string>(onSelectSidebarParameter));
            }
        }

        private void onSelectSidebarParameter(string parameter)
        {
            // Clearing all three flags first keeps the modes exclusive; an unrecognised parameter
            // leaves every flag false, which the IsFreeDisplay getter then reports as free
            // display.
            _isFreeDisplay = _isHideSidebar = _isOfficeIntegration = false;
            switch (parameter)
            {
                case "SidebarFreePosition":
                    _isFreeDisplay = true;
                    break;
                case "HideSidebar":
                    _isHideSidebar = true;
                    break;
                case "SidebarOfficeIntegration":
                    _isOfficeIntegration = true;
                    break;
            }

            // Fields are written directly, so the property changes are raised here.
            RaisePropertyChanged("IsFreeDisplay");
            RaisePropertyChanged("IsHideSidebar");
            RaisePropertyChanged("IsOfficeIntegration");
            RaisePropertyChanged("EnableChooseScreen");
            Save();
        }
        #endregion

        public bool IsHideSidebar
        {
            get
            {
                if(CSettings.PlatformOS != TPlatformOS.Windows)
                {
                    return false;
                }

                return _isHideSidebar;
            }
            set
            {
                _isHideSidebar = value;
                Task.Factory.StartNew(() =>
                {
                    lock (_locker)
                    {
                        // The sleep happens while the lock is held, so rapid successive sets queue
                        // up and each posts its notification at least 250 ms after the previous
                        // one.
                        Thread.Sleep(250);
                        // BeginInvoke queues the raise on the UI dispatcher without waiting, so
                        // the lock is released as soon as the work is posted.
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            RaisePropertyChanged("IsHideSidebar");
                            RaisePropertyChanged("EnableChooseScreen");
                        });
                    }
                });
            }
        }

        public bool IsFreeDisplay
        {
            get
            
            {
                if (CSettings.PlatformOS != TPlatformOS.Windows)
                {
                    return true;
                }

                // With neither other mode set, free display is the fallback, so this getter can
                // return true while _isFreeDisplay is false.
                if(!_isHideSidebar && !_isOfficeIntegration)
                {
                    return true;
                }
                return _isFreeDisplay;
            }
            set
            {
                _isFreeDisplay = value;
                Task.Factory.StartNew(() =>
                {
                    lock (_locker)
                    {
                        Thread.Sleep(250);
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            RaisePropertyChanged("IsFreeDisplay");
                            RaisePropertyChanged("EnableChooseScreen");
                        });
                    }
                });
            }
        }

        public bool IsOfficeIntegration
        {
            get
            {
                if (CSettings.PlatformOS != TPlatformOS.Windows)
                {
                    return false;
                }

                return _isOfficeIntegration;
            }
            set
            {
                _isOfficeIntegration = value;
                Task.Factory.StartNew(() =>
                {
                    lock (_locker)
                    {
                        Thread.Sleep(250);
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            RaisePropertyChanged("IsOfficeIntegration");
                            RaisePropertyChanged("EnableChooseScreen");
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Derived from the fields rather than stored, so it is left out of the JSON. It also skips
        /// the platform check, so it can be true on non-Windows platforms.
        /// </summary>
        [JsonIgnore]
        public bool EnableChooseScreen
        {
            get
            {
                return _isHideSidebar || _isOfficeIntegration;
            }
        }

        public void Save()
        {
            // While Datas.Token is null nothing is written, and changes stay in memory only.
            if (ViewModelLocator.Instance.Datas.Token != null)
            {
                CLogger.Info("save");
                // Newtonsoft writes the three flag getters, so the stored values are the
                // platform-adjusted ones; for example, IsFreeDisplay is saved as true on
                // non-Windows platforms.
                string value = Newtonsoft.Json.JsonConvert.SerializeObject(this);
                CPreferencesManager.SavePreference(NAME, value);
            }
        }

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
