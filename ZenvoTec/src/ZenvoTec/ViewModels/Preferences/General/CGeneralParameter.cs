/*
 * Backs the general preferences: inactivity timeout, presence notifications, and whether call
 * control is shown in the sidebar. The constructor loads each group from the user profile and then
 * registers for "CallEventSaved" messages, which decide whether the sidebar option may be changed.
 * Property setters store the field, save the preference and raise PropertyChanged. Loaders write
 * fields directly, so loading does not save, except when no inactivity value exists. Inactivity is
 * stored as one "<number>-<bool>" string. The four presence flags are stored as one
 * "online:..;offline:..;busy:..;absent:.." string, with the enable flag under a separate key.
 */
using System;
using System.Linq;
using BelmeRa;
using TWS_Logger;
using TWS_Constants;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;
using ZenvoTec;
using TWS_Database;
using ZenvoTec.Interfaces;
using Microsoft.Practices.ServiceLocation;

namespace ZenvoTec.ViewModels.Preferences.General
{
    public class CGeneralParameter : ViewModelBase
    {
        /// <summary>
        /// -1 means not loaded yet; loadInactivityParameters reads the profile only while the field
        /// still holds -1.
        /// </summary>
        private int _inactivity = -1;
        private bool _useInactivityTime = false;

        /// <summary>
        /// Makes notification loading happen once per instance. CanDisplayNotificationPresence
        /// calls the loader each time, but it does nothing after the first run.
        /// </summary>
        private bool _needLoadNotificationParameters = true;
        private bool _enabledNotificationPresence = false;
        private bool _isNotificationOnline = false;

        /// <summary>
        /// Format notification
        /// </summary>
        private string _notificationFormat = "online:{0};offline:{1};busy:{2};absent:{3}";

        private bool _isNotificationOffline = false;
        private bool _isNotificationBusy = false;
        private bool _isNotificationAbsent = false;

        private bool _displayCallControlInSidebar = false;
        /// <summary>
        /// Stays true until a "CallEventSaved" message sets it from the online state.
        /// </summary>
        private bool _canChangeCallControlInSidebar = true;

        public CGeneralParameter()
        {
            loadInactivityParameters();
            loadNotificationParameters();
            loadCallControlInSidebar();
            // Messages sent with the "CallEventSaved" token are routed to onCallEventSaved for
            // this instance.
            Messenger.Default.Register<NotificationMessage>(this, "CallEventSaved", onCallEventSaved);
        }

        public bool UseInactivityTime
        {
            get
            {
                return _useInactivityTime;
            }
            set
            {
                _useInactivityTime = value;
                // Inactivity and UseInactivityTime share one stored key, so a change to either
                // rewrites both parts.
                saveInactivityParameter();
                this.RaisePropertyChanged("UseInactivityTime");
            }
        }

        /// <summary>
        /// Load inactivity value
        /// </summary>
        /// <returns></returns>
        public int Inactivity
        {
            get
            {
                return _inactivity;
            }
            set
            {
                _inactivity = value;
                // Saves before notifying. The saved string also carries the current
                // UseInactivityTime.
                saveInactivityParameter();
                this.RaisePropertyChanged("Inactivity");
            }
        }

        /// <summary>
        /// Load inactivity parameters
        /// </summary>
        private void loadInactivityParameters()
        {
            if (_inactivity == -1)
            {
                var value = CPreferencesManager.GetParameter<string>(CPreferenceName.General_Inactivity);
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // The expected format is "<number>-<bool>", e.g. "15-True" gives 15 and true.
                    // A value without a dash, e.g. "15", enables the feature when the number is
                    // above 0, and "0" disables it.
                    string[] vals = value.Split('-');
                    // If the first part is not a number, TryParse sets _inactivity to 0 rather
                    // than -1, so the fallback below does not run.
                    int.TryParse(vals[0], out _inactivity);
                    if (vals.Length > 1)
                    {
                        // Unlike the TryParse above, bool.Parse throws on text that is not true or
                        // false in any letter case.
                        _useInactivityTime = bool.Parse(vals[1]);
                    }
                    else
                    {
                        if (_inactivity > 0)
                        {
                            _useInactivityTime = true;
                        }
                        else
                        {
                            _useInactivityTime = false;
                        }
                    }
                }

                // Still -1 only when nothing was stored. Assigning through the property then saves
                // "0-False" at once.
                if (_inactivity == -1)
                {
                    this.Inactivity = 0;
                }
            }
        }

        /// <summary>
        /// Save inactivity parameters
        /// </summary>
        private void saveInactivityParameter()
        {
            // bool.ToString gives "True"/"False", e.g. 10 and true give "10-True", which the
            // loader splits back on '-'.
            string value = _inactivity.ToString() + "-" + _useInactivityTime.ToString();
            CPreferencesManager.SavePreference(CPreferenceName.General_Inactivity, value);
        }

        /// <summary>
        /// Enabled notification presences
        /// </summary>
        public bool EnabledNotificationPresence
        {
            get
            {
                return _enabledNotificationPresence;
            }
            set
            {
                _enabledNotificationPresence = value;
                // The enable flag is kept under its own key, and the four flags are saved again
                // with it, so this one setter triggers two service calls.
                CPreferencesManager.SavePreference("EnabledNotificationPresences", _enabledNotificationPresence);
                saveNotificationPresence();
                this.RaisePropertyChanged("EnabledNotificationPresence");
            }
        }

        /// <summary>
        /// Is notification online
        /// </summary>
        public bool IsNotificationOnline
        {
            get
            {
                return _isNotificationOnline;
            }
            set
            {
                _isNotificationOnline = value;
                saveNotificationPresence();
                this.RaisePropertyChanged("IsNotificationOnline");
            }
        }

        /// <summary>
        /// Is notification offline
        /// </summary>
        public bool IsNotificationOffline
        {
            get
            {
                return _isNotificationOffline;
            }
            set
            {
                _isNotificationOffline = value;
                saveNotificationPresence();
                this.RaisePropertyChanged("IsNotificationOffline");
            }
        }

        /// <summary>
        /// Is notification busy
        /// </summary>
        public bool IsNotificationBusy
        {
            get
            {
                return _isNotificationBusy;
            }
            set
            {
                _isNotificationBusy = value;
                saveNotificationPresence();
                this.RaisePropertyChanged("IsNotificationBusy");
            }
        }

        /// <summary>
        /// Is notification absent
        /// </summary>
        public bool IsNotificationAbsent
        {
            get
            {
                return _isNotificationAbsent;
            }
            set
            {
                _isNotificationAbsent = value;
                saveNotificationPresence();
                this.RaisePropertyChanged("IsNotificationAbsent");
            }
        }

        /// <summary>
        /// Raise notification
        /// </summary>
        private void raiseNotification()
        {
            this.RaisePropertyChanged("EnabledNotificationPresence");
            this.RaisePropertyChanged("IsNotificationOnline");
            this.RaisePropertyChanged("IsNotificationOffline");
            this.RaisePropertyChanged("IsNotificationBusy");
            this.RaisePropertyChanged("IsNotificationAbsent");
        }

        /// <summary>
        /// Load notification parameters
        /// </summary>
        private void loadNotificationParameters()
        {
            if (_needLoadNotificationParameters)
            {
                var param = ViewModelLocator.Instance.Datas.UserProfile.Parameters.FirstOrDefault(u => u.Name == "EnabledNotificationPresences");
                // The four flags are read only when the enable flag parses as true; otherwise they
                // keep their false defaults.
                if ((param != null) && bool.TryParse(param.Value, out _enabledNotificationPresence) && _enabledNotificationPresence)
                {
                    param = ViewModelLocator.Instance.Datas.UserProfile.Parameters.FirstOrDefault(u => u.Name == "NotificationPresences");
                    // The text is upper-cased before splitting, so each key is lower-cased again
                    // in the switch. bool.TryParse ignores case, so "online:True;busy:False" still
                    // gives online true and busy false.
                    string[] vals = (param != null && param.Value != null) ? param.Value.ToUpper().Split(';') : new string[0];
                    foreach (string val in vals)
                    {
                        // Entries without a colon, such as the empty item after a trailing ';',
                        // are skipped. Unknown keys fall through the switch unchanged.
                        if (!string.IsNullOrEmpty(val) && val.Contains(":"))
                        {
                            try
                            {
                                string[] temp = val.Split(':');
                                bool value = false;
                                // Unparsable flag text gives false.
                                bool.TryParse(temp[1], out value);
                                switch (temp[0].ToLower())
                                {
                                    case "online":
                                        _isNotificationOnline = value;
                                        break;
                                    case "offline":
                                        _isNotificationOffline = value;
                                        break;
                                    case "busy":
                                        _isNotificationBusy = value;
                                        break;
                                    case "absent":
                                        _isNotificationAbsent = value;
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                CLogger.Error(ex);
                            }
                        }
                    }
                }
                // Set even when the enable flag is false or missing, so the profile is not read
                // again by this instance.
                _needLoadNotificationParameters = false;
                // The fields were set without their setters, so all five properties are notified
                // here.
                raiseNotification();
            }
        }

        /// <summary>
        /// Return true if notification form presence is authorize
        /// </summary>
        /// <param name="presence"></param>
        /// <returns></returns>
        public bool CanDisplayNotificationPresence(string presence)
        {
            try
            {
                // Loads lazily if the constructor's load has not already run; after the first load
                // this call does nothing.
                loadNotificationParameters();
                // Matching is case-insensitive, and a null, blank or unknown presence returns
                // false. The enable flag is not checked here; it only affected which flags were
                // loaded.
                if (!string.IsNullOrWhiteSpace(presence))
                {
                    switch (presence.ToLower())
                    {
                        case "online":
                            return _isNotificationOnline;

                        case "offline":
                            return _isNotificationOffline;
                        case "busy":
                            return _isNotificationBusy;
                        case "absent":
                            return _isNotificationAbsent;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// Save notification parameters
        /// </summary>
        private void saveNotificationPresence()
        {
            // Booleans format as "True"/"False", e.g.
            // "online:True;offline:False;busy:False;absent:True", which the loader reads back
            // after upper-casing it.
            string notificationsPresence = string.Format(_notificationFormat, IsNotificationOnline, IsNotificationOffline, IsNotificationBusy, IsNotificationAbsent);
            CPreferencesManager.SavePreference("NotificationPresences", notificationsPresence);
        }

        /// <summary>
        /// True if mini call control is displayed in sidebar
        /// </summary>
        public bool DisplayCallControlInSidebar
        {
            get
            {
                return _displayCallControlInSidebar;
            }
            set
            {
                _displayCallControlInSidebar = value;
                saveCallControlInSidebar();
                this.RaisePropertyChanged("DisplayCallControlInSidebar");
            }
        }

        public bool CanChangeCallControlInSidebar
        {
            get
            {
                return _canChangeCallControlInSidebar;
            }
            set
            {
                _canChangeCallControlInSidebar = value;
                this.RaisePropertyChanged("CanChangeCallControlInSidebar");
            }
        }

        public bool AuthorizeCallControlInSidebar
        {
            get
            {
                // Read from the authorization state on each get. Nothing here raises a change
                // notification for it.
                return ViewModelLocator.Authorisation.IsAuthorizeCallControlInSidebar;
            }
        }

        /// <summary>
        /// Load display of call control parameter
        /// </summary>
        private void loadCallControlInSidebar()
        {
            // A missing or unparsable stored value gives false. Only the field is set, so loading
            // does not save.
            _displayCallControlInSidebar = CPreferencesManager.GetParameter<bool>("DisplayCallControlInSidebar");
            this.RaisePropertyChanged("DisplayCallControlInSidebar");
        }

        /// <summary>
        /// Save param in db
        /// </summary>
        private void saveCallControlInSidebar()
        {
            CPreferencesManager.SavePreference("DisplayCallControlInSidebar", _displayCallControlInSidebar);
        }

        /// <summary>
        /// On call event saved
        /// </summary>
        /// <param name="e"></param>
        private void onCallEventSaved(NotificationMessage e)
        {
            CLogger.Info("Update CanChangeCallControlInSidebar ");
            // Runs the update on the UI dispatcher. A call from another thread queues itself
            // there, and the repeated call then takes this branch.
            if (System.Windows.Deployment.Current.Dispatcher.CheckAccess())
            {
                // The sidebar option can be changed only while the event parser reports not
                // online.
                CanChangeCallControlInSidebar = !EventManager.CEventParser.IsOnline;
                CLogger.Info("CanChangeCallControlInSidebar : " + CanChangeCallControlInSidebar);
            }
            else
            {
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    onCallEventSaved(e);
                });
            }
        }
    }
}
