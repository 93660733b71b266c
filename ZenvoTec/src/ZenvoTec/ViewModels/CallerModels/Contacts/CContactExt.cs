/*
 * Wraps a base contact with what a contact view needs at run time: presence, call supervision,
 * call-control state, computed display text and commands for conversations, conferences and SMS.
 * The constructor subscribes weakly to language, presence, call-supervision and conference events.
 * Each handler filters on this contact's PersonGuid or phone numbers, moves to the UI dispatcher
 * when needed, and sets properties whose setters raise PropertyChanged for the computed properties
 * that depend on them. SetConnection must run before OnPhoneAction, because it builds the CTI
 * parameter object and the CtiAction that OnPhoneAction reads. Two static locks are shared by
 * every instance: one guards the device lookup and one guards connection updates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Xml.Serialization;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using TWS_Constants;
using TWS_Database;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels.Calendar;
using ZenvoTec.ViewModels.Conferences;
using ZenvoTec.ViewModels.Conversations;
using ZenvoTec.ViewModels.Preferences;
using ZenvoTec.ViewModels.Preferences.Profils;
using ZenvoTec.WebManager;

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
    /// <summary>
    /// Contact view model that adds presence, supervision, call-control and display logic to
    /// CContact. It also validates names through IDataErrorInfo and exposes the name fields through
    /// IDisplayContacts.
    /// </summary>
    public class CContactExt : CContact, IDisposable, System.ComponentModel.IDataErrorInfo, IDisplayContacts
    {
        #region Variables

        /// <summary>
        /// Cached TWS presence. The PresenceTWS getter fills it lazily once, SetPresence replaces
        /// it and Dispose clears it.
        /// </summary>
        private CPresenceInfo _presenceTWS;
        /// <summary>
        /// Mobile presence. The PresenceMobile getter overwrites it from Presences on every read
        /// whenever Presences is set.
        /// </summary>
        private CPresenceInfo _presenceMobile;
        /// <summary>
        /// Calendar presence held as a CPresenceInfoExt copy, so changes to it do not touch the
        /// entries in Presences.
        /// </summary>
        private CPresenceInfoExt _presenceCalendar;
        /// <summary>
        /// Current supervision state, set from call-supervision events. SupervisionColor reads it
        /// to pick a colour.
        /// </summary>
        private ESUPERVISION_STATES _supervisionState;
        private string _supervisionMessage;
        private string _phoneSupervised;
        /// <summary>
        /// Flags kept for the views; setting them through their properties only raises
        /// notifications.
        /// </summary>
        private bool _chatIsOpen;
        private bool _videochatIsOpen;
        private string _ctiAction;
        private bool _isCompany;
        private bool _showDetails;
        /// <summary>
        /// Last device found by CurrentDevice. The getter returns it as a fallback when neither the
        /// profile answer number nor the user's device list gives a device.
        /// </summary>
        private CDevice _currentDevice;
        private ObservableCollection<ZenvoTec.ViewModels.CallerModels.Phone.IPhone> _myPhones;
        private bool _isSelected;
        private bool _canAddContactInList;
        private bool _canRemoveContactFromList;
        /// <summary>
        /// CTI parameters that SetConnection rebuilds with an empty Number. OnPhoneAction fills
        /// Number and passes the object to the CTI commands, so it stays null until SetConnection
        /// has run once.
        /// </summary>
        private CTIParameters m_currentParameter;
        /// <summary>
        /// Phone chosen for conferences. When it is blank, ConferenceDefaultPhone falls back to
        /// DefaultPhone.
        /// </summary>
        private string _conferenceDefaultPhone;
        private bool _isUnknown;
        private string _rulesInformation;
        private bool _canModify;
        private string _directoryName;
        private bool _openAlerter;
        private bool _isPublic;
        private bool _setPublic;
        /// <summary>
        /// Starts true. SupervisionColor reads it only when no preferences are loaded, and then
        /// returns "Red" for an ONLINE state.
        /// </summary>
        private bool _isContactTest = true;
        /// <summary>
        /// Starts true until the importer sets it, so contacts count as complete unless flagged
        /// otherwise.
        /// </summary>
        private bool _isContactCompleted = true;
        private bool _displayDefaultPicture = true;
        /// <summary>
        /// Starts true, so a new instance counts as a known person until set otherwise.
        /// </summary>
        private bool _isKnownPerson = true;
        private bool _isDisplayPicture = true;

        /// <summary>
        /// Sets up the conversation command and the weak event subscriptions. The weak listeners
        /// hold this instance weakly, so a contact that is no longer referenced can be collected
        /// without unsubscribing first.
        /// </summary>
        public CContactExt()
        {
            // Registers the instance with the debug tracker; the finalizer calls the matching
            // Destroy.
            ViewModelLocator.Debug.Add("CContactExt");
            Command_OpenConversation = new RelayCommand<string>(onOpenConversation);

            // Listens to its own PropertyChanged so that a change to a base property such as
            // Picture or LastName raises the computed property built from it.
            Catel.WeakEventListener<CContactExt,CContactExt>.SubscribeToWeakPropertyChangedEvent(this, this, propertyChanged);
            // These three subscriptions pass no source instance. The conference subscription below
            // names ViewModelLocator.Instance.Conference as its source.
            Catel.WeakEventListener<CContactExt,LangHelper, EventArgs>.SubscribeToWeakGenericEvent(this, null, "OnChangedLanguage", onLanguageChanged);
            Catel.WeakEventListener<CContactExt,CEventParser, PresenceChangedEventArgs>.SubscribeToWeakGenericEvent(this, null,  "OnPresenceChangedEvent", onPresenceChangedEvent);
            Catel.WeakEventListener<CContactExt,CEventParser, CallSupervisionEventArgs>.SubscribeToWeakGenericEvent(this, null,  "OnCallSupervisionEvent", onCallSupervisionEvent);
            // A change in the conference collection triggers onConferencesChanged, which refreshes
            // the action menu bindings.
            Catel.WeakEventListener<CContactExt, ConferenceViewModel, System.Collections.Specialized.NotifyCollectionChangedEventArgs>.SubscribeToWeakGenericEvent(this, ViewModelLocator.Instance.Conference, "OnConferencesChanged", onConferencesChanged);
        }

        /// <summary>
        /// Finalizer: unregisters from the debug tracker and then runs Dispose.
        /// </summary>
        ~CContactExt()
        {
            ViewModelLocator.Debug.Destroy("CContactExt");
             Dispose();
        }

        /// <summary>
        /// Dispose objects
        /// </summary>
        public void Dispose()
        {
            // Drops the command, the self-subscription and the cached presence, device and
            // connection references, then removes the remaining event handlers through
            // RemoveAllEvents.
            Command_OpenConversation = null;
            PropertyChanged -= propertyChanged;
            _presenceCalendar = null;
            _presenceTWS = null;
            _currentDevice = null;
            _connection = null;
            RemoveAllEvents();
        }

        /// <summary>
        /// Static, so one lock is shared by every contact. CurrentDevice reads the global profile
        /// and device lists under it.
        /// </summary>
        private static object lockSync = new object();
        /// <summary>
        /// Static lock shared by all contacts. SetConnection and ResetConnection update Connection
        /// and CtiAction under it.
        /// </summary>
        private static object lockerConnection = new object();

        /// <summary>
        /// Handles a supervised call event. Off the UI thread it re-posts itself to the dispatcher;
        /// on the UI thread only the contact that owns the supervised number reacts. RINGING and
        /// ONLINE set the state and, when a caller is known, a localized message. Any other state
        /// clears PhoneSupervised and resets to NONE. Example: RINGING with a user named "Doe"
        /// produces CallFrom with "{0}" replaced by the display name built from that user.
        /// </summary>
        public void onCallSupervisionEvent(object sender, CallSupervisionEventArgs e)
        {
            if (System.Windows.Deployment.Current.Dispatcher.CheckAccess())
            {
                try
                {
                    // A contact reacts only when one of its Phones values equals the supervised
                    // number exactly.
                    if (Phones != null && Phones.Count(u => u.Value == e.SupervisedNumber) > 0)
                    {
                        CLogger.Info("Supervision Number is in devices list of this contact");
                        // Clears the old message first, so a stale caller name does not survive a
                        // state change. The setter also refreshes Message and IsCalendar.
                        SupervisionMessage = string.Empty;
                        PhoneSupervised = e.SupervisedNumber;
                        string supervision_Name = string.Empty;
                        // The display name is built only when the event carries a user. Without
                        // one, the state still changes but the message stays empty.
                        if (e.User != default(CGenericUser))
                        {
                            supervision_Name = CUtils.DisplayContactName(e.User.Lastname, e.User.Firstname, e.User.Company, "", false, false);
                        }
                        if (e.ConnectionState == EConnectionState.CONN_RINGING)
                        {
                            SupervisionState = ESUPERVISION_STATES.RINGING;
                            if (!string.IsNullOrEmpty(supervision_Name))
                            {
                                SupervisionMessage = Language.CallFrom.Replace("{0}", supervision_Name);
                            }
                        }
                        else if (e.ConnectionState == EConnectionState.CONN_ONLINE)
                        {
                            SupervisionState = ESUPERVISION_STATES.ONLINE;
                            if (!string.IsNullOrEmpty(supervision_Name))
                            {
                                SupervisionMessage = Language.SpeakingWith.Replace("{0}", supervision_Name);
                            }
                        }
                        else
                        {
                            // Any other connection state ends supervision for this contact.
                            // Together with the empty message set above, this makes IsCalendar and
                            // Message fall back to presence data.
                            PhoneSupervised = string.Empty;
                            SupervisionState = ESUPERVISION_STATES.NONE;
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Errors are logged and not rethrown, so one bad event does not stop later
                    // ones.
                    CLogger.Error(exc);
                }
            }
            else
            {
                // Re-enters the same method on the UI thread, because the properties set here
                // raise notifications to bound views.
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() => onCallSupervisionEvent(sender, e));
            }
        }

        /// <summary>
        /// Presence events are broadcast to every contact; only the contact whose PersonGuid
        /// matches applies the new presence. SetPresence moves the work to the UI thread itself.
        /// </summary>
        public void onPresenceChangedEvent(object sender, PresenceChangedEventArgs e)
        {
            string personGuid = e.PersonGuid;
            CPresenceInfo presence = e.Presence;
            if (PersonGuid == personGuid)
            {
                SetPresence(presence);
            }
        }
        #endregion Variables

        #region Events

        /// <summary>
        /// Maps base-property changes to the computed properties built from them. Picture feeds
        /// DisplayPicture, and LastName or FirstName feeds DisplayNameExt.
        /// </summary>
        public void propertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Picture")
            {
                RaisePropertyChanged("DisplayPicture");
            }
            if (e.PropertyName == "LastName" || e.PropertyName == "FirstName")
            {
                RaisePropertyChanged("DisplayNameExt");
            }
        }

        /// <summary>
        /// On a language change, calls Update on the calendar presence so its text can follow the
        /// new language.
        /// </summary>
        public void onLanguageChanged(object sender, EventArgs e)
        {
            if (PresenceCalendar != null)
            {
                PresenceCalendar.Update();
            }
        }

        /// <summary>
        /// Conference changes may arrive off the UI thread, so the DisplayActionItems notification
        /// is posted to the dispatcher.
        /// </summary>
        public void onConferencesChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                RaisePropertyChanged("DisplayActionItems");
            });
        }
        #endregion Events

        #region Properties

        #region RealProperties

        /// <summary>
        ///  Indicate if the contact is unknown
        /// </summary>
        public bool IsUnknown
        {
            // Set to true by AddInConference for number-only names. setDisplayName then returns
            // the localized "Unknown".
            get
            {
                return _isUnknown;
            }
            set
            {
                _isUnknown = value;
                RaisePropertyChanged("IsUnknown");
            }
        }

        /// <summary>
        ///  Get
        /// </summary>
        public string ConferenceDefaultPhone
        {
            get
            {
                // Whitespace counts as unset, so a blank value falls back to DefaultPhone.
                if (string.IsNullOrWhiteSpace(_conferenceDefaultPhone))
                {
                    return DefaultPhone;
                }
                return _conferenceDefaultPhone;
            }
            set
            {
                _conferenceDefaultPhone = value;
                RaisePropertyChanged("ConferenceDefaultPhone");
            }
        }

        /// <summary>
        /// Indicate the supervision state
        /// </summary>
        public ESUPERVISION_STATES SupervisionState
        {
            get
            {
                return _supervisionState;
            }
            set
            {
                // Also raises SupervisionColor, because that colour is computed from this state.
                _supervisionState = value;
                RaisePropertyChanged("SupervisionState");
                RaisePropertyChanged("SupervisionColor");
            }
        }

        /// <summary>
        /// Indicate the label in SupervisionState
        /// </summary>
        public string SupervisionMessage
        {
            get
            {
                return _supervisionMessage;
            }
            set
            {
                // Message returns this text first and IsCalendar returns false while it is set, so
                // both are refreshed too.
                _supervisionMessage = value;
                RaisePropertyChanged("SupervisionMessage");
                RaisePropertyChanged("IsCalendar");
                RaisePropertyChanged("Message");
            }
        }

        /// <summary>
        /// Supervsed number
        /// </summary>
        public string PhoneSupervised
        {
            get
            {
                return _phoneSupervised;
            }
            set
            {
                _phoneSupervised = value;
                RaisePropertyChanged("PhoneSupervised");
            }
        }

        /// <summary>
        /// Return supervision color
        /// </summary>
        public string SupervisionColor
        {
            // Picks the colour from the supervision preferences: entry 0 for RINGING and entry 1
            // for ONLINE, so ContactSupervisions needs at least two entries. Without preferences,
            // the test flag gives "Red" for ONLINE only. Every other case is "Transparent".
            get
            {
                CLogger.Info("Get SupervisionColor");
                if (ViewModelLocator.Preferences != null)
                {
                    if (_supervisionState == ESUPERVISION_STATES.RINGING)
                    {
                        return ViewModelLocator.Preferences.ContactSupervisions[0].Color;
                    }
                    if (_supervisionState == ESUPERVISION_STATES.ONLINE)
                    {
                        return ViewModelLocator.Preferences.ContactSupervisions[1].Color;
                    }
                }
                else if(_isContactTest)
                {
                    if (_supervisionState == ESUPERVISION_STATES.ONLINE)
                    {
                        return "Red";
                    }
                }
                return "Transparent";
            }
            // The assigned value is not stored; the setter only asks bindings to re-read the
            // computed colour.
            set
            {
                RaisePropertyChanged("SupervisionColor");
            }
        }

        /// <summary>
        /// Indicate if chat is open
        /// </summary>
        public bool ChatIsOpen
        {
            get
            {
                return _chatIsOpen;
            }
            set
            {
                _chatIsOpen = value;
                RaisePropertyChanged("ChatIsOpen");
            }
        }

        /// <summary>
        /// Indicate if video chat is open
        /// </summary>
        public bool VideochatIsOpen
        {
            get
            {
                return _videochatIsOpen;
            }
            set
            {
                _videochatIsOpen = value;
                RaisePropertyChanged("VideochatIsOpen");
            }
        }

        /// <summary>
        ///  Indicate if all the imported properties are complete (Firstname, Lastname, Phone for example)
        /// </summary>
        public bool IsContactCompleted
        {
            get { return _isContactCompleted; }
            set
            {
                _isContactCompleted = value;
                RaisePropertyChanged("IsContactCompleted");
            }
        }

        /// <summary>
        /// Get the default phone number related to the contact 
        /// </summary>
        public string DefaultPhone
        {
            // Chooses the number to dial. It prefers the phone whose Key matches
            // PersonalInfos.DefaultPhone, then the first phone, always skipping red-listed ("Y")
            // entries. Example: with Phones [{Key "WORK", RedList "Y"}, {Key "MOBILE", Value
            // "0612"}] and default "WORK", the first phone is skipped and "0612" is returned. The
            // result is null when every phone is red-listed or no phones exist.
            get
            {
                if (PersonalInfos != null && Phones != null && Phones.Count > 0)
                {
                    CContactInfo _ccondef = Phones.FirstOrDefault(u => u.Key == PersonalInfos.DefaultPhone && u.RedList != "Y");
                    if (_ccondef != null)
                    {
                        return _ccondef.Value;
                    }
                    CContactInfo _cconfirst = Phones.FirstOrDefault(u => u.RedList != "Y");
                    return _cconfirst != null ? _cconfirst.Value : null;
                }

                return null;
            }
            // The setter stores nothing; assigning only raises a notification so bindings
            // recompute the number.
            set
            {
                RaisePropertyChanged("DefaultPhone");
            }
        }

        /// <summary>
        /// Gets or sets the picture in base64 or if unknown the url to download the picture
        /// </summary>
        public string DisplayPicture
        {
            // Resolves the stored Picture into a usable URL or base64 through getPictureUrl.
            get
            {
                return getPictureUrl();
            }
            set
            {
                // Writing Picture also goes through propertyChanged, which raises DisplayPicture;
                // the setter raises it again directly.
                Picture = value;
                RaisePropertyChanged("DisplayPicture");
            }
        }

        /// <summary>
        /// Indicate if it's a company
        /// </summary>
        public bool IsCompany
        {
            get
            {
                return _isCompany;
            }
            set
            {
                _isCompany = value;
                RaisePropertyChanged("IsCompany");
            }
        }

        /// <summary>
        /// Indicate if the details of user are displayed
        /// </summary>
        public bool ShowDetails
        {
            get
            {
                return _showDetails;
            }
            // Hiding the details also closes the alerter, so the alerter is never left open
            // without the details.
            set
            {
                _showDetails = value;
                if (!_showDetails)
                {
                    OpenAlerter = false;
                }
                RaisePropertyChanged("ShowDetails");
            }
        }

        /// <summary>
        ///  Indicate if picture is default picture
        /// </summary>
        public bool DisplayDefaultPicture
        {
            get
            {
                // The check is case-insensitive on the stored Picture. An empty value or any path
                // containing "default", such as ".../default.png", counts as the default picture.
                if (string.IsNullOrWhiteSpace(Picture) || Picture.ToLower().Contains("default"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        ///  Display a proper name
        /// </summary>
        public string DisplayNameExt
        {
            // Reading this creates PersonalInfos when it is missing. An empty stored DisplayName
            // falls back to a name computed by setDisplayName, which is returned but not stored.
            get
            {
                if (PersonalInfos == null)
                {
                    PersonalInfos = new CPersonalInfos();
                }
                if (string.IsNullOrEmpty(PersonalInfos.DisplayName))
                {
                    return setDisplayName();
                }
                return PersonalInfos.DisplayName;
            }
            set
            {
                // Also creates PersonalInfos when missing, so assigning a name never fails on a
                // null holder.
                if (PersonalInfos == null)
                {
                    PersonalInfos = new CPersonalInfos();
                }
                PersonalInfos.DisplayName = value;
                RaisePropertyChanged("DisplayNameExt");
            }
        }

        /// <summary>
        /// Indicate the last cticommand used
        /// </summary>
        public string CtiAction
        {
            get
            {
                return _ctiAction;
            }
            set
            {
                _ctiAction = value;
                RaisePropertyChanged("CtiAction");
            }
        }

        /// <summary>
        /// Current device. Get the default and return another if the default isn't declared 
        /// </summary>
        public CDevice CurrentDevice
        {
            // Chooses the device for call features under the shared lockSync. It first takes the
            // user device whose Number equals the active profile's AnswerNumber, then the first
            // user device, then the last cached device. Example: the active profile answers on
            // "201" and the user has devices "200" and "201", so "201" is returned; with no
            // matching device, "200" is returned.
            get
            {
                lock (lockSync)
                {
                    if (ViewModelLocator.Preferences.ProfilesParameter.AllProfiles != null &&
                        ViewModelLocator.Preferences.ProfilesParameter.AllProfiles.Count > 0)
                    {
                        CProfileExt _cpe = ViewModelLocator.Preferences.ProfilesParameter.AllProfiles.FirstOrDefault(u => u.IsActive);
                        if (_cpe != null && !string.IsNullOrEmpty(_cpe.AnswerNumber) && 
                            ViewModelLocator.Instance.Datas.UserProfile.User.Devices != null && 
                            ViewModelLocator.Instance.Datas.UserProfile.User.Devices.Count > 0)
                        {
                            // A successful match is cached in _currentDevice, so it remains the
                            // final fallback if the device list later becomes empty.
                            _currentDevice = ViewModelLocator.Instance.Datas.UserProfile.User.Devices.FirstOrDefault(u => u.Number == _cpe.AnswerNumber);
                            if (_currentDevice != null)
                            {
                                return _currentDevice;
                            }
                        }
                    }
                    if (ViewModelLocator.Instance.Datas.UserProfile.User.Devices != null && ViewModelLocator.Instance.Datas.UserProfile.User.Devices.Count > 0)
                    {
                        // This fallback is returned without being cached.
                        return ViewModelLocator.Instance.Datas.UserProfile.User.Devices[0];
                    }
                    return _currentDevice;
                }
            }
            set
            {
                _currentDevice = value;
                RaisePropertyChanged("CurrentDevice");
            }
        }

        /// <summary>
        /// Indicate if it's a voip device
        /// </summary>
        public bool IsVoip
        {
            get
            {
                if (CurrentDevice != null)
                {
                    // Either the device type VOIP or the SIP media protocol is enough to count as
                    // VoIP.
                    if (CurrentDevice.Type == EDeviceType.VOIP || CurrentDevice.MediaProtocole == EMediaProtocol.SIP)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Created empty on first read; the setter replaces the collection without raising a
        /// notification.
        /// </summary>
        public ObservableCollection<ZenvoTec.ViewModels.CallerModels.Phone.IPhone> MyPhones
        {
            get {
                if (_myPhones == null)
                {
                    _myPhones = new ObservableCollection<ZenvoTec.ViewModels.CallerModels.Phone.IPhone>();
                }
                return _myPhones; 
            }
            set
            {
                _myPhones = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Indicate if the contact can be added in list
        /// </summary>
        public bool CanAddContactInList
        {
            get
            {
                return _canAddContactInList;
            }
            set
            {
                _canAddContactInList = value;
                RaisePropertyChanged("CanAddContactInList");
            }
        }

        /// <summary>
        /// Indicate if the contact can be removed from list
        /// </summary>
        public bool CanRemoveContactFromList
        {
            get
            {
                return _canRemoveContactFromList;
            }
            set
            {
                _canRemoveContactFromList = value;
                RaisePropertyChanged("CanRemoveContactFromList");
            }
        }

        /// <summary>
        /// Contact lists name correspond to the contact
        /// </summary>
        public ObservableCollection<string> ListsNames
        {
            get
            {
                // Resolves the Guids in PersonalInfos.ContactsListsGuids to list names. A new
                // collection is built on each read, so later list changes need a fresh read.
                // PersonalInfos must be non-null here.
                string[] myContactsLists = ViewModelLocator.Instance.Datas.ContactsLists.Where(u => PersonalInfos.ContactsListsGuids.Contains(u.Guid)).Select(u => u.Name).ToArray();

                return myContactsLists.ToObservableCollection();
            }
        }

        /// <summary>
        /// Indicate if the person is a known person 
        /// </summary>
        public bool IsKnownPerson
        {
            get
            {
                return _isKnownPerson;
            }
            set
            {
                _isKnownPerson = value;
                RaisePropertyChanged("IsKnownPerson");
            }
        }

        /// <summary>
        /// Indicate if chat is allowed
        /// </summary>
        public bool IsAllowedChat
        {
            get
            {
                // Chat is never offered with one's own contact.
                if (Guid == ViewModelLocator.MyContact.Guid)
                {
                    return false;
                }
                // Needs the chat authorisation. Past it, users qualify unless their TWS presence
                // is OFFLINE, and external contacts qualify when their first external info comes
                // from a GOOGLE directory.
                if (ViewModelLocator.Authorisation.IsAuthorizeChat)
                {
                    if (IsUser && PresenceTWS.StatusBusy != "OFFLINE")
                    {
                        return true;
                    }
                    else if (ExternalUserInfos != null && ExternalUserInfos.Count > 0 && ExternalUserInfos[0].Type == EDirectoryServerType.GOOGLE)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Indicate if web cam is allowed
        /// </summary>
        public bool IsAllowedVideo
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Indicate if documments are allowed
        /// </summary>
        public bool IsAllowedDocuments
        {
            get
            {
                // Documents are offered to every contact except the signed-in user's own.
                if (Guid == ViewModelLocator.MyContact.Guid)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Indicate if the contact is already in list contact
        /// </summary>
        public bool IsInList
        {
            get
            {
                // Counts as in the list when any entry in People has the same PersonGuid.
                if (ViewModelLocator.Instance.Datas.People.FirstOrDefault(u => u.PersonGuid == PersonGuid) != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicate if at least one device is a video device
        /// </summary>
        public bool Video
        {
            get
            {
                // Needs at least one device on the contact and a SIP configuration with at least
                // one video codec on the current device. CurrentDevice is the signed-in user's
                // device, not this contact's.
                if (Devices == null || Devices.Count() == 0)
                {
                    return false;
                }
                if (CurrentDevice == null || CurrentDevice.SipConfiguration == null || CurrentDevice.SipConfiguration.VideoCodec == null || CurrentDevice.SipConfiguration.VideoCodec.Count() == 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// indicate if it is a voip device and video
        /// </summary>
        public bool IsVoipAndVideo
        {
            get
            {
                // True only when both the video check and the VoIP check pass.
                if (Video && IsVoip)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicate if the picture is displayed
        /// </summary>
        public bool IsDisplayPicture
        {
            get
            {
                return _isDisplayPicture;
            }
            set
            {
                _isDisplayPicture = value;
                RaisePropertyChanged("IsDisplayPicture");
            }
        }

        /// <summary>
        /// Contains the text informtion from the rule server
        /// </summary>
        public string RulesInformation
        {
            get
            {
                return _rulesInformation;
            }
            set
            {
                // Also raises DisplayRulesInformation, which depends on whether this text is
                // blank.
                _rulesInformation = value;
                RaisePropertyChanged("RulesInformation");
                RaisePropertyChanged("DisplayRulesInformation");
            }
        }

        /// <summary>
        /// Indicate if rule information is displayed
        /// </summary>
        public bool DisplayRulesInformation
        {
            get
            {
                // Whitespace-only text counts as no information.
                if (string.IsNullOrWhiteSpace(_rulesInformation))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Indicate if presence informationis showed.
        /// </summary>
        public bool ShowPresence
        {
            get
            {
                // Presence is shown for users and for external contacts whose first external info
                // is a GOOGLE directory; IsAllowedChat uses the same external test.
                if (IsUser || 
                    (ExternalUserInfos !=null && ExternalUserInfos.Count>0 && 
                    ExternalUserInfos[0].Type == EDirectoryServerType.GOOGLE))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicate if the user is able to change his password (TWS)
        /// </summary>
        public bool CanChangeTWSPassword
        {
            get
            {
                // Needs a user with a non-empty password and "TWS" among the auto-connect
                // authentication methods.
                if (IsUser && !string.IsNullOrEmpty(UserInfos.Password) && 
                    CSettings.AutoConnectInfos.AuthMethods.Contains("TWS"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Presence //Can be null
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                // Every non-null presence except OFFLINE counts as available, including "NONE".
                if (PresenceTWS != null && PresenceTWS.StatusBusy != "OFFLINE")
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicate if the contact is editable
        /// </summary>
        public bool CanModify
        {
            get
            {
                return _canModify;
            }
            set
            {
                _canModify = value;
                RaisePropertyChanged("CanModify");
            }
        }

        /// <summary>
        /// Get the name of the DirectoryName
        /// </summary>
        public string DirectoryName
        {
            get
            {
                return _directoryName;
            }
            set
            {
                _directoryName = value;
                RaisePropertyChanged("DirectoryName");
            }
        }

        /// <summary>
        /// Get the customs informations without nature type infos
        /// </summary>
        public ObservableCollection<CContactInfo> CustomsForQueues
        {
            get
            {
                // Returns an empty collection, never null, when there are no customs.
                ObservableCollection<CContactInfo> _result = new ObservableCollection<CContactInfo>();
                if (Customs != null && Customs.Count > 0)
                {
                    // Leaves out entries of type TYPE and keeps every other custom field.
                    _result = Customs.Where(c => c.Type != EContactInfoType.TYPE).ToObservableCollection();
                }
                return _result;
            }
        }

        /// <summary>
        /// Get the collection of phone menu items for conferences
        /// </summary>
        public ObservableCollection<CMenuItem> PhoneItems
        {
            // Builds one menu item per phone, each bound to OnPhoneAction with the number as
            // parameter, then a Cancel item with no action. Example: two phones give three items.
            // The list is rebuilt on each read.
            get
            {      
                ObservableCollection<CMenuItem> _result = new ObservableCollection<CMenuItem>();

                if (Phones != null)
                    foreach (CContactInfo _info in Phones)
                    {
                        _result.Add(new CMenuItem { Text = _info.Value, Parameter = _info.Value, Action=new RelayCommand<CMenuItem>(OnPhoneAction) });
                    }
                //Add Cancel item
                _result.Add(new CMenuItem { Text = LangHelper.GetString("Cancel") });
                return _result;
            }
        }

        /// <summary>
        /// Cached filtered copy of Phones, built once on first read.
        /// </summary>
        private ObservableCollection<CContactInfoExt> _phonesExt;
        /// <summary>
        ///  Returns devices that aren't fax, correct callnumber ones.
        /// </summary>
        public ObservableCollection<CContactInfoExt> PhonesExt
        {
            get
            {                  
                // Later changes to Phones are not reflected until the setter replaces the cached
                // collection.
                if (_phonesExt == null)
                {
                    _phonesExt = new ObservableCollection<CContactInfoExt>();
                    // Skips "*" and values that fail IsNumber, then copies each kept entry into a
                    // CContactInfoExt. Example: "0123456789" is kept and "*" is dropped.
                    if (Phones != null)
                        Phones.ForEach(u => { if (u.Value != "*" && u.Value.IsNumber()) _phonesExt.Add(CTools.CopyObject<CContactInfoExt, CContactInfo>(u)); });
                }

                return _phonesExt;
            }
            set
            {
                _phonesExt = value;
            }
        }

        /// <summary>
        /// Cached CContactInfoExt copies of Emails, built once on first read without filtering.
        /// </summary>
        private ObservableCollection<CContactInfoExt> _emailsExt;
        /// <summary>
        /// Convert the contactinfo to contactinfoext
        /// </summary>
        public ObservableCollection<CContactInfoExt> EmailsExt
        {
            get
            {
                if (_emailsExt == null)
                {
                    _emailsExt = new ObservableCollection<CContactInfoExt>();
                    if (Emails != null)
                        Emails.ForEach(u => _emailsExt.Add(CTools.CopyObject<CContactInfoExt, CContactInfo>(u)));
                }

                return _emailsExt;
            }
            set
            {
                _emailsExt = value;
            }
        }

        /// <summary>
        /// Call connection in which this contact is the destination. SetConnection sets it,
        /// ResetConnection and Dispose clear it, and while it is set IsCalendar returns false.
        /// </summary>
        private CGenericConnection _connection;
        /// <summary>
        /// Connection of the contact within an user (DESTINATION ONLY)
        /// </summary>
        public CGenericConnection Connection
        {
            get
            {
                return _connection;
            }
            set
            {
                _connection = value;
                RaisePropertyChanged("Connection");
            }
        }

        /// <summary>
        /// Built on first read with onAction as its callback, so choosing a conference or
        /// conversation item runs onAction.
        /// </summary>
        private CActionItems _actionItems;
        /// <summary>
        /// Actions of the contact
        /// </summary>
        public CActionItems ActionItems
        {
            get
            {
                if (_actionItems == null)
                {
                    _actionItems = new CActionItems(this, item => onAction(item));
                }

                return _actionItems;
            }
        }

        /// <summary>
        /// Built on first read for this PersonGuid, with onAction for both of its callbacks.
        /// </summary>
        private CChatItems _chatItems;
        /// <summary>
        /// Chat Commands
        /// </summary>
        public CChatItems ChatItems
        {
            get
            {
                if (_chatItems == null)
                {
                    _chatItems = new CChatItems(PersonGuid, item => onAction(item), item => onAction(item));
                }
                return _chatItems;
            }
            set
            {
                _chatItems = value;
                RaisePropertyChanged("ChatItems");
            }
        }

        /// <summary>
        /// Get the presence message
        /// </summary>
        public string Message
        {
            // Chooses the status line: the supervision message first, then the TWS presence
            // summary, then Company. Example: a ringing supervised call shows the CallFrom text
            // even when a presence summary exists.
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(SupervisionMessage))
                    {
                        return SupervisionMessage;
                    }
                    if (PresenceTWS != null && !string.IsNullOrWhiteSpace(PresenceTWS.Summary))
                    {
                        return PresenceTWS.Summary;
                    }
                    
                }
                catch (Exception e)
                {
                    // A failure while reading presence is logged, and the text falls back to
                    // Company.
                    CLogger.Error(e);
                }
                return Company;
            }
        }

        /// <summary>
        /// Get mobile presence.
        /// </summary>
        public CPresenceInfo PresenceMobile
        {
            get
            {
                // Re-reads the first MOBILE presence whenever Presences is set, overwriting the
                // field, so a value set through the setter only lasts while Presences is null.
                if (Presences != null)
                {
                    CPresenceInfo _presence = Presences.FirstOrDefault(u => u.Type == EPresenceType.MOBILE);
                    _presenceMobile = _presence;
                }
                return _presenceMobile;
            }
            set
            {
                _presenceMobile = value;
                RaisePropertyChanged("PresenceMobile");
            }
        }

        /// <summary>
        ///  Gets or sets presence from tws.
        /// </summary>
        public CPresenceInfo PresenceTWS
        {
            // Computed once, then cached until the setter or Dispose replaces it. With Presences
            // and a Guid, the TWS entry is taken as is; a user without one gets a synthetic
            // OFFLINE presence, and a non-user without one stays null. GOOGLE external contacts
            // start from OFFLINE and use their TWS entry if present. Every other contact gets
            // StatusBusy "NONE".
            get
            {
                if (_presenceTWS == null)
                {
                    if (Presences != null && !string.IsNullOrEmpty(Guid))
                    {
                        // SingleOrDefault throws when Presences holds more than one TWS entry.
                        CPresenceInfo _presence = Presences.SingleOrDefault(u => u.Type == EPresenceType.TWS);
                        if (_presence == null && IsUser)
                        {
                            _presenceTWS = new CPresenceInfo { Type = EPresenceType.TWS, Status = "NONE", StatusBusy = EPRESENCE_STATES.OFFLINE.ToString() };
                        }
                        else if (_presence != null)
                        {
                            _presenceTWS = _presence;
                            if (string.IsNullOrEmpty(_presenceTWS.StatusBusy))
                            {
                                // An empty StatusBusy becomes OFFLINE. The object is the one held
                                // in Presences, so that entry is changed too.
                                _presenceTWS.StatusBusy = EPRESENCE_STATES.OFFLINE.ToString();
                            }
                        }
                    }
                    else if (ExternalUserInfos != null && ExternalUserInfos.Count > 0 && ExternalUserInfos[0].Type == EDirectoryServerType.GOOGLE)
                    {
                        _presenceTWS = new CPresenceInfo { Type = EPresenceType.TWS, StatusBusy = EPRESENCE_STATES.OFFLINE.ToString() };
                        if (Presences != null)
                        {
                            CPresenceInfo _presence = Presences.SingleOrDefault(u => u.Type == EPresenceType.TWS);
                            if (_presence != null)
                            {
                                _presenceTWS = _presence;
                            }
                        }                        
                    }
                    else
                    {
                        _presenceTWS = new CPresenceInfo { StatusBusy = "NONE" };
                    }
                }
                return _presenceTWS;
            }
            set
            {
                _presenceTWS = value;
                // Also raises PresenceTWSText, which is derived from the new status.
                RaisePropertyChanged("PresenceTWS");
                RaisePropertyChanged("PresenceTWSText");
            }
        }

        public string PresenceTWSText
        {
            get
            {
                // Maps the four known StatusBusy values to localized text. Any other value, such
                // as "NONE", gives an empty string.
                if (PresenceTWS != null)
                {
                    switch (PresenceTWS.StatusBusy)
                    {
                        case "ONLINE":
                            return global::TWS_Localizing.Languages.Language.Presence_Online;            
                        case "OFFLINE":
                            return global::TWS_Localizing.Languages.Language.Presence_Offline;            
                        case "BUSY":
                            return global::TWS_Localizing.Languages.Language.Presence_Busy;            
                        case "ABSENT":
                            return global::TWS_Localizing.Languages.Language.Presence_Absent;    
                    }
                }
                return string.Empty;
            }
        }
                
        /// <summary>
        /// Gets or sets the calendar presence.
        /// </summary>
        public CPresenceInfoExt PresenceCalendar
        {
            get
            {
                // On first read, copies the CAL entry from Presences into a CPresenceInfoExt. When
                // no CAL entry exists, it copies a new non-private CAL presence.
                if (_presenceCalendar == null && Presences != null)
                {
                    //Find calendar presence
                    CPresenceInfo _calPresence = Presences.FirstOrDefault(u => u.Type == EPresenceType.CAL);
                    if (_calPresence == null)
                    {
                        _calPresence = new CPresenceInfo {IsPrivate = false, Type = EPresenceType.CAL};
                    }
                    _presenceCalendar = CTools.CopyObject<CPresenceInfoExt, CPresenceInfo>(_calPresence);
                }
                // A private calendar is masked for everyone but its owner. The localized
                // "PrivateCalendar" text replaces the summary on each read.
                if (ViewModelLocator.Instance.Datas != null && _presenceCalendar != null)
                    if (_presenceCalendar.IsPrivate && Guid != ViewModelLocator.MyContact.Guid)
                    {
                        _presenceCalendar.Summary = LangHelper.GetString("PrivateCalendar");
                    }
                if (_presenceCalendar == null)
                {
                    // Never returns null; before Presences is loaded, each read returns a new
                    // empty instance that is not cached.
                    return new CPresenceInfoExt();
                }
                
                return _presenceCalendar;
            }
            set
            {
                _presenceCalendar = value;
                RaisePropertyChanged("PresenceCalendar");
                // Also raises IsCalendar, which is derived from the calendar status.
                RaisePropertyChanged("IsCalendar");
            }
        }

        /// <summary>
        /// Indicate if the user is doing an activity (Calendar presence)
        /// Calendar presence can be IN COMMUNICATION, VIDEOCONFERENCE, IN WORK, IN MEETING and travel.
        /// </summary>
        public bool IsCalendar
        {
            get
            {
                // A live connection or a supervision message takes precedence over the calendar,
                // so the activity is not shown during a call.
                if (Connection != null)
                {
                    return false;
                }

                //Use to know if the state in conversation and busy exists
                if (!string.IsNullOrEmpty(SupervisionMessage))
                {
                    return false;
                }

                if (PresenceCalendar != null && !string.IsNullOrEmpty(PresenceCalendar.StatusBusy))
                {
                    // FREE and TENTATIVE count as no activity. Any other non-empty status, such as
                    // "BUSY", returns true.
                    if (PresenceCalendar.StatusBusy == "FREE" || PresenceCalendar.StatusBusy == "TENTATIVE")
                    {
                        return false;
                    }
                    return true;
                }

                return false;
            }
        }

        public string MapServiceUrl
        {
            get
            {
                // The configured URL is returned only when it contains the "[-Address-]"
                // placeholder; otherwise the result is null.
                string url = CPreferencesManager.GetParameter<string>("MapServiceUrl");
                if (!string.IsNullOrEmpty(url) && url.Contains("[-Address-]"))
                {
                    return url;
                }
                return null;
            }
        }

        /// <summary>
        /// Indicate if the contact belongs to the TWS directory
        /// </summary>
        public bool IsEditable
        {
            get
            {
                //Get tws directory
                CDirectory _tws = ViewModelLocator.Instance.Datas.Directories.FirstOrDefault(u => u.Type == EDirectoryType.CLOUD && u.ServerType == EDirectoryServerType.TWS);
                if (_tws != null && _tws.Guid == DirectoryInfos.DirectoryGuid)
                    return true;
                if (_tws != null && MergedInfos != null && MergedInfos.DirectoriesGuids != null && MergedInfos.DirectoriesGuids.Contains(_tws.Guid))
                    return true;

                return false;
            }
        }

        private CManageLists _manageLists;
        public CManageLists ManageLists
        {
            get
            {
                if (_manageLists == null)
                {
                    // Created on first read and bound to this contact.
                    _manageLists = new CManageLists(this);
                }
                return _manageLists;
            }
            set
            {
                _manageLists = value;
                RaisePropertyChanged("ManageLists");
            }
        }

        /// <summary>
        /// Indicate if activity alerter can be displayed
        /// </summary>
        public bool OpenAlerter
        {
            get
            {
                return _openAlerter;
            }
            set
            {
                _openAlerter = value;
                RaisePropertyChanged("OpenAlerter");
            }
        }

        /// <summary>
        /// Indicate if someone else can see the agenda
        /// </summary>
        public bool IsPublic
        {
            get
            {
                return _isPublic;
            }
            set
            {
                _isPublic = value;
                RaisePropertyChanged("IsPublic");
            }
        }

        /// <summary>
        /// Indicate if someone else can see the agenda
        /// </summary>
        public bool SetPublic
        {
            get
            {
                return _setPublic;
            }
            set
            {
                _setPublic = value;
                RaisePropertyChanged("SetPublic");
            }
        }

        public bool IsSelectable
        {
            // Always true; the setter discards the assigned value.
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Indicate if the contact is a vip
        /// Its a unlisted infos from tws. Get the informations.
        /// </summary>
        public bool IsVip
        {
            get
            {
                // Reads the first custom field whose label is "[vip]" in any case. A bool value is
                // used as parsed, so "false" gives false; any other non-blank value, such as
                // "yes", gives true; a blank or missing value gives false.
                if (Customs != null && Customs.Count > 0)
                {
                    CContactInfo _info = Customs.FirstOrDefault(u => u.Label != null && u.Label.ToLower() == "[vip]");
                    if (_info != null)
                    {
                        bool _bool;
                        if(bool.TryParse(_info.Value, out _bool))
                        {
                            return _bool;
                        }
                        else if(!string.IsNullOrWhiteSpace(_info.Value))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Kept out of XML and data-contract serialization, so only contact data is serialized.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public RelayCommand<string> Command_OpenConversation { get; private set; }

        /// <summary>
        /// Forwards the command parameter to OpenDocument.
        /// </summary>
        private void onOpenConversation(string parameter)
        {
            OpenDocument(parameter);
        }

        /// <summary>
        /// Creates or reuses a conversation with this contact, marks it as opened by the user and
        /// opens the document tab by default. "DOCUMENT" keeps the document tab and "CHAT" switches
        /// to chat. Null changes nothing more, and any other value goes to
        /// CDocumentsViewModel.SetParameter. Chat is then disabled and its button hidden when
        /// IsAllowedChat is false, and the conversation is activated last so it opens with these
        /// settings.
        /// </summary>
        public void OpenDocument(object parameter = null)
        {
            CConversation _conv = ViewModelLocator.Instance.Conversations.CreateConversation(this);
            _conv.OpenByUser = true;
            _conv.ConversationWindow.IsActivatedDocument = true; 
            //Select the conversation when the conversation window is opened
            if (_conv != null)
            {
                // Convert.ToString turns a null parameter into an empty string, so null never
                // matches "DOCUMENT" or "CHAT".
                if (Convert.ToString(parameter) == "DOCUMENT")
                {
                    _conv.ConversationWindow.IsActivatedDocument = true;
                }
                else if (Convert.ToString(parameter) == "CHAT")
                {
                    _conv.ConversationWindow.IsActivatedChat = true; 
                    _conv.ConversationWindow.IsActivatedDocument = false; 
                }
                else if (parameter == null)
                {
                }
                else
                {
                    CDocumentsViewModel.SetParameter(_conv, parameter);
                }
                if (!IsAllowedChat)
                {
                    _conv.ConversationWindow.IsActivatedChat = false;
                    _conv.ConversationWindow.IsVisibleChatButton = false;
                }
                ViewModelLocator.Instance.Conversations.ActiveConversation(_conv);
            }
        }

        RelayCommand _command_LoadRulesInformation;
        public RelayCommand Command_LoadRulesInformation
        {
            get
            {
                // The command is created on first read; later reads return the same instance
                // unless the setter replaces it.
                if (_command_LoadRulesInformation == null)
                {
                    _command_LoadRulesInformation = new RelayCommand(onLoadRulesInformation);
                }
                return _command_LoadRulesInformation;
            }
            set
            {
                _command_LoadRulesInformation = value;
            }
        }

        /// <summary>
        /// Runs only for users. It asks the rules service, with the session token and this
        /// contact's Guid, for the top shared rule name. On failure, the previous text is kept.
        /// </summary>
        private async void onLoadRulesInformation()
        {
            if (IsUser)
            {
                TWS_Database.CResult<string> _result = await CWebServicesManager.Instance.Rules.TWS_GetTopUserRuleSharedName(ViewModelLocator.Instance.Datas.Token.Guid, Guid);
                if (_result.Ok)
                {
                    RulesInformation = _result.Result;
                }
            }            
        }

        RelayCommand _command_UnloadRulesInformation;
        public RelayCommand Command_UnloadRulesInformation
        {
            get
            {
                if (_command_UnloadRulesInformation == null)
                {
                    _command_UnloadRulesInformation = new RelayCommand(onUnloadRulesInformation);
                }
                return _command_UnloadRulesInformation;
            }
            set
            {
                _command_UnloadRulesInformation = value;
            }
        }

        /// <summary>
        /// Clearing the text also turns DisplayRulesInformation false through the setter.
        /// </summary>
        private void onUnloadRulesInformation()
        {
            RulesInformation = string.Empty;
        }

        RelayCommand _command_AddInConference;
        public RelayCommand Command_AddInConference
        {
            get
            {
                if (_command_AddInConference == null)
                {
                    _command_AddInConference = new RelayCommand(onAddInConference);
                }
                return _command_AddInConference;
            }
        }

        /// <summary>
        /// A conference-room item in ActionItems takes priority, and this contact joins that
        /// conference. Otherwise a conversation item makes a new conference from that conversation.
        /// With neither item, nothing happens.
        /// </summary>
        private void onAddInConference()
        {
            CMenuItem _item = ActionItems.FirstOrDefault(u => u.Parameter is CConferenceRoomExt);
            if (_item != null)
            {
                CConferenceRoomExt _conf = _item.Parameter as CConferenceRoomExt;
                AddInConference(_conf.ConferenceId, this);
            }
            else
            {
                _item = ActionItems.FirstOrDefault(u => u.Parameter is CConversation);
                if (_item != null)
                {
                    CConversation _conv = _item.Parameter as CConversation;
                    CreateConferenceFromConversation(_conv);
                }
            }
        }

        RelayCommand<string> _command_AddInConferenceByConferenceId;
        public RelayCommand<string> Command_AddInConferenceByConferenceId
        {
            get
            {
                if (_command_AddInConferenceByConferenceId == null)
                {
                    _command_AddInConferenceByConferenceId = new RelayCommand<string>(onAddInConferenceByConferenceId);
                }
                return _command_AddInConferenceByConferenceId;
            }
        }

        /// <summary>
        /// Joins this contact to the conference with the given id.
        /// </summary>
        private void onAddInConferenceByConferenceId(string conferenceId)
        {
            AddInConference(conferenceId, this);
        }

        RelayCommand _command_ShowDetails;
        public RelayCommand Command_ShowDetails
        {
            get
            {
                if (_command_ShowDetails == null)
                {
                    _command_ShowDetails = new RelayCommand(onShowDetails);
                }
                return _command_ShowDetails;
            }
        }

        private void onShowDetails()
        {
            ShowDetails = true;
        }

        RelayCommand _command_HideDetails;
        public RelayCommand Command_HideDetails
        {
            get
            {
                if (_command_HideDetails == null)
                {
                    _command_HideDetails = new RelayCommand(onHideDetails);
                }
                return _command_HideDetails;
            }
        }

        private void onHideDetails()
        {
            ShowDetails = false;
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Returns the display name for a contact
        /// </summary>
        /// <returns></returns>
        private string setDisplayName()
        {
            // Computes the fallback name used by DisplayNameExt. An unknown contact gets the
            // localized "Unknown". Otherwise the name comes from last and first name, then
            // Company, then the first phone number, then "Unknown". Example: no names, no company
            // and phone "0612" gives "0612".
            if (IsUnknown)
            {
                return LangHelper.GetString("Unknown");
            }
            string _displayName = CUtils.DisplayContactName(Lastname, Firstname, String.Empty, String.Empty);

            if (string.IsNullOrEmpty(_displayName))
            {
                if (string.IsNullOrEmpty(Company))
                {
                    // Phones must be non-null here; an empty list gives the localized "Unknown".
                    _displayName = Phones.Count > 0 ? Phones[0].Value : LangHelper.GetString("Unknown");
                }
                else
                {
                    // Marks the contact as a company and posts a DisplayPicture refresh, because
                    // getPictureUrl picks the company default image when IsCompany is true.
                    IsCompany = true;
                    _displayName = Company;
                    System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() => RaisePropertyChanged("DisplayPicture"));
                }
            }
            
            return _displayName.Trim();
        }

        /// <summary>
        /// Complete picture url.
        /// </summary>
        private string getPictureUrl()
        {
            string _val = null;
            //Load picture from url
            if (CSettings.Instance == null || string.IsNullOrEmpty(CSettings.Instance.Servername))
            {
                return Picture;
            }

            if (!string.IsNullOrEmpty(Picture))
            {
                _val = Picture.Replace("[-ServerName-]", CSettings.Instance.Servername);
            }
            // A null or malformed value fails this check, so the server's default company or
            // person image is used instead.
            if (!Uri.IsWellFormedUriString(_val, UriKind.RelativeOrAbsolute))
            {
                if (IsCompany)
                {
                    _val = "http://" + CSettings.Instance.Servername + "/tws/TWS_Data/Pictures/defaultcompany.png";
                }
                else
                {
                    _val = "http://" + CSettings.Instance.Servername + "/tws/TWS_Data/Pictures/default.png";
                }
            }

            return _val;
        }

        /// <summary>
        /// Handles a chosen menu item. A conference room adds this contact to that conference, a
        /// conversation creates a conference from it, and any other parameter is ignored.
        /// </summary>
        private void onAction(CMenuItem item)
        {
            if (item.Parameter is CConferenceRoomExt)
            {
                CConferenceRoomExt _conf = item.Parameter as CConferenceRoomExt;
                AddInConference(_conf.ConferenceId, this);
            }
            else if (item.Parameter is CConversation)
            {
                CConversation _conv = item.Parameter as CConversation;
                CreateConferenceFromConversation(_conv);
            }
        }

        /// <summary>
        /// Define the connection of the participant.
        /// </summary>
        /// <param name="eCCoState">State of the connection</param>
        /// <param name="eCCoType">Type of connection</param>
        /// <param name="connection">The connection</param>
        /// <param name="setConnection">Indicate if we have to set the connection please set it for the monitored contact</param>
        public void SetConnection(ECCoState eCCoState, ECCoType eCCoType, CGenericConnection connection, bool setConnection = true)
        {
            // Runs on the UI thread under the shared connection lock and otherwise re-posts
            // itself. It resets m_currentParameter and derives CtiAction from the call. A ringing,
            // connected call gives DIVERT; a connected single-step transfer that is not ringing
            // gives TRANSFER; a connected conference on a VoIP monitored device gives CONFERENCE.
            // The "ONE" variants are chosen when the contact has exactly one phone, and every
            // other case clears the action.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                lock (lockerConnection)
                {
                    // With setConnection false, the stored Connection is kept while the CTI
                    // parameter and action are still rebuilt from the passed connection.
                    if (setConnection)
                    {
                        Connection = connection;
                    }
                    m_currentParameter = new CTIParameters { DestinationConnection = connection, Number = string.Empty };
                    // Phones must be non-null here. A contact with no phones always gets an empty
                    // action.
                    if (connection != null && Phones.Count > 0)
                    {
                        if (connection.m_currentState == EConnectionState.CONN_RINGING && connection.m_connectionDirection == EConnectionDirection.CO_CONN_DIR_CONNECTED)
                        {
                            if (Phones.Count == 1)
                            {
                                CtiAction = "DIVERTONE";
                            }
                            else
                            {
                                CtiAction = "DIVERT";
                            }
                        }
                        else if (eCCoState == ECCoState.CO_STATE_CONNECTED && eCCoType == ECCoType.CO_TYPE_SINGLESTEPTRANS && connection.m_currentState != EConnectionState.CONN_RINGING)
                        {
                            if (Phones.Count == 1)
                            {
                                CtiAction = "TRANSFERONE";
                            }
                            else
                            {
                                CtiAction = "TRANSFER";
                            }
                        }
                        else if (eCCoState == ECCoState.CO_STATE_CONNECTED && eCCoType == ECCoType.CO_TYPE_CONFERENCE && ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.VOIP)
                        {
                            CtiAction = "CONFERENCE";
                        }
                        else
                        {
                            CtiAction = string.Empty;
                        }
                    }
                    else
                    {
                        CtiAction = string.Empty;
                    }
                    // IsCalendar depends on Connection, so it is refreshed together with Message
                    // after the update.
                    RaisePropertyChanged("Message");
                    RaisePropertyChanged("IsCalendar");
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => SetConnection(eCCoState, eCCoType, connection, setConnection)); 
            }
        }

        /// <summary>
        /// Reset the connection
        /// </summary>
        public void ResetConnection()
        {
            // Clears the connection and action under the same lock as SetConnection, on the UI
            // thread. After this, IsCalendar can report calendar activity again.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                lock (lockerConnection)
                {
                    Connection = null;
                    CtiAction = string.Empty;
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => ResetConnection());
            }
        }

        /// <summary>
        /// Applies an incoming presence on the UI thread. A TWS presence replaces PresenceTWS and
        /// makes the contact lists refresh. A CAL presence is copied into a new calendar presence
        /// and updated. Other types only refresh the notifications. Finally the buttons of every
        /// conversation with this person are refreshed. A null presence is ignored.
        /// </summary>
        public void SetPresence(CPresenceInfo presence)
        {
            try
            {                
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    if (presence != null)
                    {
                        if (presence.Type == EPresenceType.TWS)
                        {
                            PresenceTWS = presence;
                            ViewModelLocator.Instance.Caller.ContactsLists.UpdateContactsLists(false);
                        }
                        else if (presence.Type == EPresenceType.CAL)
                        {
                            // The calendar presence is stored as a copy, so calling Update on it
                            // leaves the incoming object unchanged.
                            PresenceCalendar = CTools.CopyObject<CPresenceInfoExt, CPresenceInfo>(presence);
                            PresenceCalendar.Update();
                        }
                        RaisePropertyChanged("IsAllowedChat");
                        RaisePropertyChanged("Message");
                        // Selects the conversations that have a participant with this PersonGuid,
                        // not the conversations that hold this object.
                        IEnumerable<CConversation> _conversation = ViewModelLocator.Instance.Conversations.Where(u => u.Participants.Any(v => v.Contact.PersonGuid == PersonGuid));
                        foreach (CConversation _conv in _conversation)
                        {
                            _conv.RefreshButton();
                        }
                    }
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() => SetPresence(presence));
                }
            }
            catch(Exception ex)
            {
                // Errors are logged twice: once as a warning with the message only and once with
                // the full exception.
                CLogger.Warn(ex.Message);
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Update picture
        /// </summary>
        /// <param name="picture">Base64 string</param>
        public void UpdatePicture(string picture)
        {
            // Stores the new picture through DisplayPicture on the UI thread, then refreshes
            // DisplayDefaultPicture, which depends on Picture.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                DisplayPicture = picture;
                RaisePropertyChanged("DisplayDefaultPicture");
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(()=>UpdatePicture(picture));
            }
        }

        /// <summary>
        /// Refresh param
        /// </summary>
        public void Refresh()
        {
            // Re-raises the VoIP-related flags, whose values depend on the current device, and
            // asks the authorisation model to refresh its audio/video preference parameter.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                RaisePropertyChanged("IsVoip");
                RaisePropertyChanged("IsVoipAndVideo");
                ViewModelLocator.Authorisation.RefreshParameter("IsAuthorizePrefAV");
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(Refresh);
            }
        }

        /// <summary>
        /// Create a conference with the contact and the contact of the conversation.
        /// </summary>
        /// <param name="conversation"></param>
        /// <returns></returns>
        public void CreateConferenceFromConversation(CConversation conversation)
        {
            // Creates a new conference and adds the conversation's first participant followed by
            // this contact, so Participants must hold at least one entry. The conversation is then
            // closed when it has no room or no messages and no active call.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                string _conferenceId = ViewModelLocator.Instance.Conference.CreateConference();
                AddInConference(_conferenceId, conversation.Participants[0].Contact, this);

                //Delete conversation
                if ((conversation.Room == null || conversation.Room.Messages.Count == 0) && !conversation.ConnectionState.IsEnabledActiveCall)
                {
                    ViewModelLocator.Instance.Conversations.CloseConversation(conversation.ConversationId, false, true);
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => CreateConferenceFromConversation(conversation));
            }
        }

        /// <summary>
        /// Runs the pending CTI action on the chosen number. DIVERT variants divert the call and
        /// TRANSFER variants do a single-step transfer from the default device. Every other action,
        /// such as CONFERENCE or empty, does nothing. SetConnection must have run first, so that
        /// m_currentParameter exists.
        /// </summary>
        public void OnPhoneAction(CMenuItem item)
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                // The menu item's parameter is the phone number placed by PhoneItems.
                m_currentParameter.Number = item.Parameter.ToString();

                //Divert
                if (CtiAction == "DIVERT" || CtiAction == "DIVERTONE")
                {
                    ViewModelLocator.Instance.Datas.CTI.Command_DivertCall.Execute(m_currentParameter);
                }

                //Blind transfer
                else if (CtiAction == "TRANSFER" || CtiAction == "TRANSFERONE")
                {
                    ViewModelLocator.Instance.Datas.CTI.Command_SingleStepTransActiveByDefaultDevice.Execute(m_currentParameter);
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => OnPhoneAction(item));
            }
        }

        /// <summary>
        /// Send sms to person
        /// </summary>
        /// <param name="phonenumber"></param>
        /// <param name="message"></param>
        /// <param name="personGuid"></param>
        public async void SendSMS(String phonenumber, string message, String personGuid = null)
        {
            // Shows a "sending" notice that cannot be cleared while the request runs. It is added
            // only when the list does not already contain an equal entry.
            CInformation _info = new CInformation();
            _info.Message = Language.SmsSending;
            _info.CanClean = false;
            _info.Type = EInformationType.SMS;
            if (!ViewModelLocator.Instance.Caller.Informations.Informations.Contains(_info))
            {
                ViewModelLocator.Instance.Caller.Informations.AddInformation(_info);
            }

            // With no person given, the SMS is attributed to this contact.
            if (personGuid == null)
            {
                personGuid = PersonGuid;
            }

            TWS_Database.CResult<CDocument> _result = await CWebServicesManager.Instance.SocialCollaboration.TWS_SendSms
                   (ViewModelLocator.Instance.Datas.Token.Guid, personGuid, string.Empty, phonenumber, string.Empty, message, EActionPublicStatus.PUBLIC);
            
            // Once the request ends, the notice can be cleared and its text shows the result.
            _info.CanClean = true;
            if (_result.Ok)
            {
                _info.Message = Language.SmsSent;
                if (_result.Result != null)
                {
                    // A returned document is pushed to the documents view as a DOCUMENT
                    // notification, so the sent SMS appears there.
                    NotificationEventArgs _args = new NotificationEventArgs { Notification = new TWS_Database.CNotification { ActionType = EActionType.DOCUMENT, Parameter = _result.Result.Guid } };
                    ViewModelLocator.Instance.Caller.Documents.onNotificationEvent(null, _args);
                }
                CLogger.Info("Sms Sent");
            }
            else
            {
                // On failure, the service's error message is appended to the localized error text.
                _info.Message = Language.SmsError + " : " + _result.ErrorMessage;
                CLogger.Warn("Sms error : " + _result.ErrorMessage);
            }
        }

        /// <summary>
        /// Send sms to person
        /// </summary>
        /// <param name="message"></param>
        public void SendSMS(SendSmsMessageContent message)
        {
            // Unpacks the message content; its Contact must be non-null, since its PersonGuid is
            // passed on.
            SendSMS(message.PhoneNumber, message.Message, message.Contact.PersonGuid);
        }

        public void CheckIfCanOpenAlerter()
        {
            // Opens details and the alerter only with the alerter authorisation, a connection in
            // the connected direction and the preference that opens the alerter on incoming calls.
            // In every other case the details are hidden, and the ShowDetails setter also closes
            // the alerter.
            if (ViewModelLocator.Authorisation.TWS_ALERTER)
            {
                if (_connection != null && _connection.m_connectionDirection == EConnectionDirection.CO_CONN_DIR_CONNECTED && ViewModelLocator.Preferences.ContactsParameter.OpenAlerterToIncomingCall)
                {
                    ShowDetails = true;
                    OpenAlerter = true;
                }
                else
                {
                    ShowDetails = false;
                }
            }
            else
            {
                ShowDetails = false;
            }
        }


        /// <summary>
        /// Adds each contact to the conference in order. A contact whose display name is only a
        /// number gets its name cleared and is marked unknown, so DisplayNameExt then returns the
        /// localized "Unknown". Example: "0612345678" is replaced by "Unknown".
        /// </summary>
        public static void AddInConference(string conferenceId, params CContactExt[] contacts)
        {
            foreach (CContactExt _contact in contacts)
            {
                if (_contact.DisplayNameExt.IsNumber())
                {
                    _contact.DisplayNameExt = String.Empty;
                    _contact.IsUnknown = true;
                }
                ViewModelLocator.Instance.Conference.AddParticipant(conferenceId, _contact);
            }  
        }

        #region IDataErrorInfo

        public string Error
        {
            // No object-level error; validation runs only per column through the indexer.
            get { return null; }
        }

        /// <summary>
        /// Validator used by the indexer for the joint name check.
        /// </summary>
        Validators.Validation validator = new Validators.Validation();

        public bool DisplayPresenceTime
        {
            get
            {
                // Read from preferences on every access.
                return CPreferencesManager.GetParameter<bool>("DisplayPresenceTime");
            }
        }

        /// <summary>
        /// Validates only Firstname, Lastname and Company, and validates them together. Their
        /// concatenation, trimmed, is checked with the NAMESEMPTY rule under the key "FLC". Any
        /// other column returns null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string _result = null;
                if (columnName == "Firstname" || columnName == "Lastname" || columnName == "Company")
                {
                    string _names = Firstname + Lastname + Company;
                    _result = validator.ValidateValue("FLC", _names.Trim(), new Validators.ValidatorType[] { Validators.ValidatorType.NAMESEMPTY });
                }
                // When the validator reports a message, all three name fields are re-raised so
                // each bound field shows the shared error.
                if (!string.IsNullOrWhiteSpace(_result))
                {
                    updateNames();
                }
                return _result;
            }
        }

        /// <summary>
        /// Raises change notifications for the three fields checked jointly by the indexer.
        /// </summary>
        private void updateNames()
        {
            RaisePropertyChanged("Firstname");
            RaisePropertyChanged("Lastname");
            RaisePropertyChanged("Company");
        }
        #endregion

        #endregion

        #region IDisplayContacts

        /// <summary>
        /// IDisplayContacts members forward to the base contact properties without extra logic.
        /// </summary>
        string IDisplayContacts.PersonGuid
        {
            get
            { return PersonGuid; }
            set
            { PersonGuid = value; }
        }

        string IDisplayContacts.Lastname
        {
            get
            { return Lastname; }
            set
            { Lastname = value; }
        }

        string IDisplayContacts.Firstname
        {
            get
            { return Firstname; }
            set
            { Firstname = value; }
        }

        string IDisplayContacts.Company
        {
            get
            { return Company; }
            set
            { Company = value; }
        }


        #endregion
    }
}
