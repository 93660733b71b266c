/*
 * Holds the signed-in user's shared client data for binding: token, profile, own contact, contacts
 * and lists, phone queues, presence menus and site links. It also keeps contacts and presence
 * current from server events and messenger notifications. Most collections are built lazily from
 * UserProfile on first read and return null while no profile is set. Cleanup clears the cached
 * fields so the next reads rebuild them from whatever profile is set next. Two background loops
 * run on their own threads: a ten-second keep-alive ping and a one-second idle check that moves
 * presence between ONLINE and ABSENT.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Catel;
using FJ.Devs.Tones;
using TWS_Constants;
using TWS_Database;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using System.Windows;
using ZenvoTec.WebManager;
using TWS_Localizing;
using ZenvoTec.Utils.CustomEventArgs;
using TWS_WindowsHook;
using FJ.Devs.USBCAI;

namespace ZenvoTec.ViewModels
{
    public class CDatasViewModel : ViewModelBase
    {
        #region Events

        public event EventHandler<EventArgs> OnInitialised;
        /// <summary>
        /// Raises OnInitialised with a null sender and null arguments, so handlers must not rely on
        /// either. It then also broadcasts an "Initialized" notification through the messenger, so
        /// listeners of either channel are told.
        /// </summary>
        public void IsInitialised()
        {
            if (OnInitialised != null)
            {
                OnInitialised(null, null);
            }

            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("Initialized"), "Initialized");
        }

        #endregion

        #region Constructor

        public CDatasViewModel()
        {
            // These subscriptions are weak, so the publishers do not keep this view model alive.
            // Each event is found by its name on the given publisher type, with no source instance
            // passed.
            WeakEventListener<CDatasViewModel, LangHelper, EventArgs>.SubscribeToWeakGenericEvent(this, null, "OnChangedLanguage", new EventHandler<EventArgs>(onChangedLanguage));
            WeakEventListener<CDatasViewModel, CEventParser, PresenceChangedEventArgs>.SubscribeToWeakGenericEvent(this, null, "OnPresenceChangedEvent", new EventHandler<PresenceChangedEventArgs>(onPresenceChangedEvent));
            WeakEventListener<CDatasViewModel, CEventParser, PictureChangedEventArgs>.SubscribeToWeakGenericEvent(this, null, "OnPictureChanged", new EventHandler<PictureChangedEventArgs>(onPictureChanged));
            WeakEventListener<CDatasViewModel, CEventParser, EventArgs>.SubscribeToWeakGenericEvent(this, null, "OnConnectionEvent", new EventHandler<EventArgs>(onConnectionEvent));

            // Each registration is keyed by a token string, so only messages sent with that exact
            // token reach these handlers.
            Messenger.Default.Register<NotificationMessage>(this, "RefreshPeople", onRefreshPeople);
            Messenger.Default.Register<NotificationMessage>(this, "RefreshContactsList", onRefreshContactsList);
            Messenger.Default.Register<NotificationMessage<ParametersWindowArgs>>(this, "SendParameterToWindow", onReceiveParameter);

            CJukebox.Init();
        }

        /// <summary>
        /// Any connection event reloads the whole contact list from the server.
        /// </summary>
        public void onConnectionEvent(object sender, EventArgs e)
        {
            RefreshPeople();
        }

        public void onPictureChanged(object sender, PictureChangedEventArgs e)
        {
            string guid = e.Guid;
            string picture = e.Picture;
            // Matches either the contact's own Guid or its PersonGuid, so one event can target a
            // contact by either id. Only the first match is updated.
            CContactExt contact = People.FirstOrDefault(u => u.Guid == guid || u.PersonGuid == guid);
            if (contact != null)
            {
                contact.UpdatePicture(picture);
            }
        }

        public void onPresenceChangedEvent(object sender, PresenceChangedEventArgs e)
        {
            string personGuid = e.PersonGuid;
            CPresenceInfo presence = e.Presence;
            try
            {
                if (presence != null)
                {
                    if (People != null)
                    {
                        // SingleOrDefault throws if two contacts share a PersonGuid. AddPerson
                        // keeps PersonGuid unique, so at most one contact matches here.
                        CContactExt contact = People.SingleOrDefault(u => u.PersonGuid == personGuid);
                        if (contact != null)
                        {
                            contact.SetPresence(presence);
                        }
                    }

                    // The user's own contact is kept outside People, so it is updated separately
                    // when the event concerns the user.
                    if (MyContact.PersonGuid == personGuid)
                    {
                        MyContact.SetPresence(presence);
                    }

                    // The presence menu is regenerated after every non-null presence change,
                    // whether or not any contact matched.
                    PresenceItem.GeneratePresenceItems();
                }
            }
            catch (Exception ex)
            {
                // Any failure during the update is logged twice, as a warning with the message and
                // as an error with the full exception. It is not rethrown, so the event source is
                // not affected.
                CLogger.Warn(ex.Message);
                CLogger.Error(ex);
            }
        }

        public void onChangedLanguage(object sender, EventArgs e)
        {
            RaisePropertyChanged("PresenceItem");
            // The rules menu texts are read from Language only when the menu is built. Dropping
            // the cache makes the next read rebuild it in the new language.
            _rulesPresencesItems = null;
            RaisePropertyChanged("RulesPresencesItems");
        }

        private void onRefreshPeople(NotificationMessage e)
        {
            RefreshPeople();
        }

        private void onRefreshContactsList(NotificationMessage e)
        {
        }

        /// <summary>
        /// Resets the cached state that depends on the signed-in user. Lazy getters rebuild it on
        /// the next read. Fields not listed here (directories, collaborations, authorization, user
        /// manager, cloud infos, rules menu, monitored device) keep their values.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            _token = null;
            _userProfile = null;
            _presenceState = EPRESENCE_STATES.NONE;
            _cti = null;
            _contactsLists = null;
            _people = null;
            _myContact = null;
            _phoneQueues = null;
            _customPresences = null;
            // The presence menu listens to the custom presences, so it is rebuilt with them.
            _presenceItem = null;
        }

        private void onReceiveParameter(NotificationMessage<ParametersWindowArgs> e)
        {
            // Only parameters addressed to the contacts manager window are forwarded. All others
            // are ignored.
            if (e.Content.WindowType != EWindow.CONTACTS_MANAGER)
            {
                return;
            }
            ViewModelLocator.Instance.Contacts.ReceiveParameter(e);
        }

        #endregion

        #region Personal informations

        private CToken _token;
        public CToken Token
        {
            get
            {
                return _token;
            }
            set
            {
                _token = value;
                RaisePropertyChanged("Token");
            }
        }

        private CUserProfile _userProfile;
        public CUserProfile UserProfile
        {
            get
            {
                return _userProfile;
            }
            set
            {
                _userProfile = value;
                RaisePropertyChanged("UserProfile");
                // PhoneQueues is derived from the profile, so its binding is told to re-read as
                // well.
                RaisePropertyChanged("PhoneQueues");
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Always Visible, whatever the user or platform.
        /// </summary>
        public Visibility DisplayPresenceMenu
        {
            get
            {
                return Visibility.Visible;
            }
        }

        private EPRESENCE_STATES _presenceState;
        public EPRESENCE_STATES PresenceState
        {
            get
            {
                return _presenceState;
            }
            set
            {
                _presenceState = value;
                RaisePropertyChanged("PresenceState");
            }
        }

        /// <summary>
        /// Only raises change notifications; no cached value is cleared. Bindings re-read the
        /// current values, and the lazy getters rebuild only those fields that are null.
        /// </summary>
        public void Reinitialise()
        {
            ///Informations
            RaisePropertyChanged("Token");
            RaisePropertyChanged("UserProfile");
            RaisePropertyChanged("Username");
            RaisePropertyChanged("Password");
            RaisePropertyChanged("DisplayPresenceMenu");
            RaisePropertyChanged("CtiState");
            RaisePropertyChanged("PresenceState");
            /// TEL + CTI
            RaisePropertyChanged("CTI");
            /// CONTACTS
            RaisePropertyChanged("MyContact");
            RaisePropertyChanged("People");
            RaisePropertyChanged("ContactsLists");
            RaisePropertyChanged("Rules");
        }

        /// <summary>
        /// Runs the reload on a new thread so the caller returns at once.
        /// </summary>
        public void RefreshCaller()
        {
            Thread thread = new Thread(th_refreshCaller);
            thread.Start();
        }

        /// <summary>
        /// After the first await, this method continues on whichever thread resumes it. The final
        /// changes to People and ContactsLists are therefore handed to the dispatcher.
        /// </summary>
        async void th_refreshCaller()
        {
            ObservableCollection<CContactsListExt> lists = await CInitContactsManager.GetMyContactsLists();

            int position = 1;

            // Lists are sorted by their current Position and renumbered from 1 without gaps.
            // Example: positions 5, 2, 9 become 1, 2, 3 in that sorted order.
            lists.SortWithCheckAccess(u => u.Position);

            lists.ForEach(u => u.Position = position++);

            // Contacts shown as search results are captured before reloading, so they survive the
            // refresh. They are re-added after the server's people.
            CContactExt[] searchContacts = People.Where(u => u.PersonalInfos.ContactsListsGuids.Contains("SearchResult")).ToArray();

            ObservableCollection<CContactExt> people = await CInitContactsManager.GetMyPeople();

            ((Deployment.Current).Dispatcher).BeginInvoke(() =>
            {
                People.Clear();

                foreach (CContactExt contact in people)
                {
                    // AddPerson replaces a contact with the same PersonGuid. A search contact that
                    // is also in the server list therefore ends up as the search copy, because it
                    // is added later.
                    AddPerson(contact);
                }

                foreach (CContactExt contact in searchContacts)
                {
                    AddPerson(contact);
                }
                ContactsLists = lists;
                // This renumbers the lists again and then triggers another server reload of people
                // through RefreshPeople.
                RefreshContactsList();
            });
        }

        #endregion

        #region CTI widget

        private CCTIActions _cti;
        /// <summary>
        /// Created on first read and recreated after Cleanup.
        /// </summary>
        public CCTIActions CTI
        {
            get
            {
                if (_cti == null)
                {
                    _cti = new CCTIActions();
                }
                return _cti;
            }
        }

        #endregion

        #region Contacts

        private CContactExt _myContact;
        /// <summary>
        /// Returns null and drops the cache while no profile is set. Otherwise it copies
        /// UserProfile.User into an extended contact once and keeps that copy until it is replaced
        /// or cleared.
        /// </summary>
        public CContactExt MyContact
        {
            get
            {
                if (_userProfile == null)
                {
                    _myContact = null;
                    return null;
                }
                if (_myContact == null)
                {
                    _myContact = CTools.CopyObject<CContactExt, CContact>(UserProfile.User);
                }
                return _myContact;
            }
            set
            {
                _myContact = value;
                RaisePropertyChanged("MyContact");
            }
        }

        private AuthorizationViewModel _authorization;
        public AuthorizationViewModel Authorization
        {
            get
            {
                if (_authorization == null)
                {
                    _authorization = new AuthorizationViewModel();
                }
                return _authorization;
            }
        }

        /// <summary>
        /// Contacts that hide their presence have their user infos and presences removed before
        /// they are stored. People is kept unique by PersonGuid. A newcomer is appended, and an
        /// existing entry is disposed and replaced by the new object at the end of the collection.
        /// </summary>
        public void AddPerson(CContactExt contact)
        {
            if (contact.ShowPresence == false)
            {
                contact.UserInfos = null;
                contact.Presences = null;
            }

            // While the People getter is building the collection, _people is already assigned.
            // This call therefore reads the collection under construction and does not start
            // another build.
            if (People.Count(u => u.PersonGuid == contact.PersonGuid) == 0)
            {
                People.Add(contact);
            }
            else
            {
                CContactExt orig = _people.SingleOrDefault(u => u.PersonGuid == contact.PersonGuid);
                if (orig != null)
                {
                    People.Remove(orig);
                    orig.Dispose();
                    People.Add(contact);
                }

            }
        }

        /// <summary>
        /// Server contacts are copied into the extended type and marked as completed before being
        /// stored.
        /// </summary>
        public void AddPerson(CContact contact)
        {
            CContactExt extContact = CTools.CopyObject<CContactExt, CContact>(contact);
            extContact.IsContactCompleted = true;
            AddPerson(extContact);
        }

        /// <summary>
        /// Removes the list from the contact's memberships. A contact left in no list is disposed
        /// and dropped from People. The list with that Guid is then told to refresh its contacts.
        /// </summary>
        public void RemovePersonFromList(string personGuid, string listGuid)
        {
            CContactExt usr = _people.SingleOrDefault(u => u.PersonGuid == personGuid);
            if (usr != null)
            {
                if (usr.PersonalInfos.ContactsListsGuids.Contains(listGuid))
                {
                    usr.PersonalInfos.ContactsListsGuids.Remove(listGuid);
                }

                if (usr.PersonalInfos.ContactsListsGuids.Count == 0)
                {
                    usr.Dispose();
                    People.Remove(usr);
                }
            }

            CContactsListExt ext = ContactsLists.SingleOrDefault(u => u.Guid == listGuid);
            ext.RefreshContacts();
        }

        /// <summary>
        /// Fetches the user's people from the server with the current token. On a null reply,
        /// People is left as it is, but the caller's contact lists are still updated.
        /// </summary>
        public async void RefreshPeople()
        {
            ObservableCollection<CContact> people = await CWebServicesManager.Instance.User.TWS_GetMyPeople(Token.Guid);

            if (people != null)
            {
                // Search-result contacts are kept across the reload, in the same way as in
                // th_refreshCaller.
                CContactExt[] searchContacts = People.Where(u => u.PersonalInfos.ContactsListsGuids.Contains("SearchResult")).ToArray();

                People.Clear();

                foreach (CContact contact in people)
                {
                    AddPerson(contact);
                }

                foreach (CContactExt contact in searchContacts)
                {
                    AddPerson(contact);
                }
            }

            ViewModelLocator.Instance.Caller.ContactsLists.UpdateContactsLists(true);
        }

        private ObservableCollection<CContactExt> _people;
        /// <summary>
        /// Built once from the profile's people through AddPerson, so the presence stripping and
        /// PersonGuid uniqueness apply from the start. The setter raises no change notification.
        /// </summary>
        public ObservableCollection<CContactExt> People
        {
            get
            {
                if (_userProfile == null)
                {
                    _people = null;
                    return null;
                }
                if (_people == null)
                {
                    _people = new ObservableCollection<CContactExt>();
                    foreach (CContact item in _userProfile.People)
                    {
                        AddPerson(item);
                    }
                }
                return _people;
            }
            set
            {
                _people = value;
            }
        }

        private ObservableCollection<CContactsListExt> _contactsLists;
        public ObservableCollection<CContactsListExt> ContactsLists
        {
            get
            {
                if (_userProfile == null)
                {
                    _contactsLists = null;
                    return null;
                }
                if (_contactsLists == null)
                {
                    _contactsLists = new ObservableCollection<CContactsListExt>();
                    // Lists are added in Position order without notifying the caller view model
                    // for each one. Otherwise every list would trigger a contact-list update while
                    // the collection is being built.
                    foreach (CContactsList item in _userProfile.ContactsLists.OrderBy(u => u.Position))
                    {
                        AddContactsList(item, false);
                    }
                }
                return _contactsLists;
            }
            set
            {
                _contactsLists = value;
                RaisePropertyChanged("ContactsLists");
            }
        }

        /// <summary>
        /// Copies a server list into the extended type before adding it.
        /// </summary>
        public void AddContactsList(CContactsList contactsList, bool sendNotification = true)
        {
            CContactsListExt clExt = CTools.CopyObject<CContactsListExt, CContactsList>(contactsList);
            AddContactsList(clExt, sendNotification);
        }

        /// <summary>
        /// Works on _contactsLists directly, so the ContactsLists getter must have built it first.
        /// A list whose Guid already exists is ignored rather than replaced. The caller view model
        /// is notified unless sendNotification is false, even when nothing was added.
        /// </summary>
        public void AddContactsList(CContactsListExt contactsList, bool sendNotification = true)
        {
            if (_contactsLists.Count(u => u.Guid == contactsList.Guid) == 0)
            {
                _contactsLists.Add(contactsList);
            }
            if (sendNotification)
            {
                ViewModelLocator.Instance.Caller.ContactsLists.UpdateContactsLists(true);
            }
        }

        /// <summary>
        /// If no list has the given Guid, Remove receives null and removes nothing, but the caller
        /// view model is still notified.
        /// </summary>
        public void DeleteContactsList(string guid)
        {
            CContactsListExt contactsList = _contactsLists.SingleOrDefault(u => u.Guid == guid);
            if (ContactsLists != null)
            {
                _contactsLists.Remove(contactsList);
                ViewModelLocator.Instance.Caller.ContactsLists.UpdateContactsLists(true);
            }
        }

        /// <summary>
        /// Renumbers the lists from 1 in Position order, as th_refreshCaller does, and then reloads
        /// people from the server.
        /// </summary>
        public void RefreshContactsList()
        {
            Int32 position = 1;
            ContactsLists.SortWithCheckAccess(u => u.Position);
            ContactsLists.ForEach(u => u.Position = position++);
            RefreshPeople();
        }

        #endregion

        #region Rules

        private CPresencesItems _presenceItem;
        /// <summary>
        /// Created on first read and recreated after Cleanup, so it follows the current custom
        /// presences.
        /// </summary>
        public CPresencesItems PresenceItem
        {
            get
            {
                if (_presenceItem == null)
                {
                    _presenceItem = new CPresencesItems();
                }
                return _presenceItem;
            }
        }

        private CPhoneQueues _phoneQueues;
        /// <summary>
        /// Each server queue is copied into the extended type and watched for property changes. If
        /// any copied queue is both displayed and external, the external call queues are opened
        /// once the collection is built.
        /// </summary>
        public CPhoneQueues PhoneQueues
        {
            get
            {
                if (_userProfile == null)
                {
                    _phoneQueues = null;
                    return null;
                }
                if (_phoneQueues == null)
                {
                    bool _opened = false;

                    _phoneQueues = new CPhoneQueues();
                    foreach (CPhoneQueue item in _userProfile.PhoneQueues)
                    {
                        CPhoneQueueExt ext = CTools.CopyObject<CPhoneQueueExt,CPhoneQueue>(item);
                        ext.PropertyChanged += new PropertyChangedEventHandler(ext_PropertyChanged);
                        _phoneQueues.Add(ext);
                        if (ext.IsDisplay && ext.IsExternal)
                        {
                            _opened = true;
                        }
                    }

                    if (_opened)
                    {
                        // _phoneQueues is already assigned at this point. When the locator's Datas
                        // is this instance, this read returns the collection being built rather
                        // than building it again.
                        ViewModelLocator.Instance.Datas.PhoneQueues.OpenExternalCallQueues();
                    }
                }
                return _phoneQueues;
            }
            set
            {
                _phoneQueues = value;
            }
        }

        /// <summary>
        /// A change to any single queue raises a collection change on the whole collection, so
        /// views bound to the collection refresh.
        /// </summary>
        void ext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CLogger.Info("Update Collection PhoneQueues");
            _phoneQueues.RaiseCollectionChanged();
        }

        private ObservableCollection<CMenuItem> _rulesPresencesItems;
        /// <summary>
        /// Builds the forwarding-rule menu once from the current authorisations. Each selectable
        /// item's Parameter holds the presence type first and the target state second. The
        /// non-selectable header items carry no Parameter. Example: with only Busy authorised, the
        /// menu is None, the inactive header and Busy, three items in all. Later authorisation
        /// changes are not reflected until a language change clears the cache.
        /// </summary>
        public ObservableCollection<CMenuItem> RulesPresencesItems
        {
            get
            {
                if (_rulesPresencesItems == null)
                {
                    _rulesPresencesItems = new ObservableCollection<CMenuItem>();
                    // The None entry is always first, so the menu is never empty.
                    _rulesPresencesItems.Add(new CMenuItem { Text = Language.None, Parameter = new object[] { EPresenceType.NONE } });
                    if (ViewModelLocator.Authorisation.IsAuthorizeForwardPresenceOnline
                        || ViewModelLocator.Authorisation.IsAuthorizeForwardPresenceBusy
                        || ViewModelLocator.Authorisation.IsAuthorizeForwardPresenceAsbsent)
                    {
                        // The inactive header depends on online, busy and absent only. An
                        // offline-only authorisation adds the Offline item without a header.
                        _rulesPresencesItems.Add(new CMenuItem { Text = Language.TWS, IsActive = false });
                    }

                    if (ViewModelLocator.Authorisation.IsAuthorizeForwardPresenceOnline)
                    {
                        _rulesPresencesItems.Add(new CMenuItem { Text = Language.Presence_Online, Image = "PresenceOnLine", Parameter = new object[] { EPresenceType.ONLINE, ETWSState.ONLINE } });
                    }

                    if (ViewModelLocator.Authorisation.IsAuthorizeForwardPresenceBusy)
                    {
                        _rulesPresencesItems.Add(new CMenuItem { Text = Language.Presence_Busy, Image = "PresenceBusy", Parameter = new object[] { EPresenceType.ONLINE, ETWSState.BUSY } });
                    }

                    if (ViewModelLocator.Authorisation.IsAuthorizeForwardPresenceAsbsent)
                    {
                        _rulesPresencesItems.Add(new CMenuItem { Text = Language.Presence_Absent, Image = "PresenceAbsent", Parameter = new object[] { EPresenceType.ONLINE, ETWSState.ABSENT } });
                    }

                    if (ViewModelLocator.Authorisation.IsAuthorizeForwardPresenceOffline)
                    {
                        _rulesPresencesItems.Add(new CMenuItem { Text = Language.Presence_Offline, Image = "PresenceOffLine", Parameter = new object[] { EPresenceType.ONLINE, ETWSState.OFFLINE } });
                    }

                    if (ViewModelLocator.Authorisation.IsAuthorizeForwardPresenceCalendar)
                    {
                        // With calendar authorised, an inactive header is followed by the five
                        // calendar states.
                        _rulesPresencesItems.Add(new CMenuItem { Text = Language.Calendar, IsActive = false });

                        _rulesPresencesItems.Add(new CMenuItem
                        {
                            Text = Language.Calendar_Free,
                            Image = "PresenceCalendarFree",
                            Parameter = new object[] { EPresenceType.CALENDAR, ECalendarState.FREE },
                        });
                        _rulesPresencesItems.Add(new CMenuItem
                        {
                            Text = Language.Calendar_Busy,
                            Image = "PresenceCalendarBusy",
                            Parameter = new object[] { EPresenceType.CALENDAR, ECalendarState.BUSY },
                        });
                        _rulesPresencesItems.Add(new CMenuItem
                        {
                            Text = Language.Calendar_Tentative,
                            Image = "PresenceCalendarTentative",
                            Parameter = new object[] { EPresenceType.CALENDAR, ECalendarState.TENTATIVE },
                        });
                        _rulesPresencesItems.Add(new CMenuItem
                        {
                            Text = Language.Calendar_OutOfOffice,
                            Image = "PresenceCalendarOutOfOffice",
                            Parameter = new object[] { EPresenceType.CALENDAR, ECalendarState.OOF }
                        });
                        _rulesPresencesItems.Add(new CMenuItem
                        {
                            Text = Language.Calendar_WorkingElsewhere,
                            Image = "PresenceCalendarWorkingElsewhere",
                            Parameter = new object[] { EPresenceType.CALENDAR, ECalendarState.WORKING_ELSEWHERE }
                        });
                    }
                }

                return _rulesPresencesItems;
            }
        }

        #endregion

        #region Directories

        private ObservableCollection<CDirectory> _directories;
        public ObservableCollection<CDirectory> Directories
        {
            get
            {
                if (_directories == null)
                {
                    _directories = new ObservableCollection<CDirectory>();
                }
                return _directories;
            }
            set
            {
                _directories = value;
                RaisePropertyChanged("Directories");
            }
        }

        #endregion

        #region Collaboration

        private ObservableCollection<CCollaborationServer> _collaborations;
        public ObservableCollection<CCollaborationServer> Collaborations
        {
            get
            {
                if (_collaborations == null)
                {
                    _collaborations = new ObservableCollection<CCollaborationServer>();
                }
                return _collaborations;
            }
            set
            {
                _collaborations = value;
                RaisePropertyChanged("Collaborations");
            }
        }

        #endregion

        #region Misceleanous

        private string _bis;
        public string Bis
        {
            get
            {
                return _bis;
            }
            set
            {
                _bis = value;
                RaisePropertyChanged("Bis");
            }
        }

        private string _vmNumberGet;
        public string VMNumber
        {
            get
            {
                return _vmNumberGet;
            }
            set
            {
                // The literal string "vmNumber" is rejected and the previous number is kept. The
                // change notification is still raised, so a bound view re-reads the stored value.
                if (value != "vmNumber")
                {
                    _vmNumberGet = value;
                }
                RaisePropertyChanged("VMNumber");
            }
        }

        private CCustomPresences _customPresences;
        /// <summary>
        /// Built from UserProfile.UserPresences on first read, so UserProfile must be set before
        /// the first access.
        /// </summary>
        public CCustomPresences CustomPresences
        {
            get
            {
                if (_customPresences == null)
                {
                    _customPresences = new CCustomPresences(UserProfile.UserPresences);
                }
                return _customPresences;
            }
            set
            {
                _customPresences = value;
                RaisePropertyChanged("CustomPresences");
            }
        }

        /// <summary>
        /// Starts as a softphone-type device. The setter raises no change notification.
        /// </summary>
        CDevice _myMonitoredDevice = new CDevice { Type = EDeviceType.SOFTPHONE };
        public CDevice myMonitoredDevice
        {
            get
            {
                return _myMonitoredDevice;
            }
            set
            {
                _myMonitoredDevice = value;
            }
        }

        public bool IsCompatibleWindows
        {
            get
            {
                return CSettings.PlatformOS == EPlatformOS.WINDOWS;
            }
        }

        /// <summary>
        /// Returns an empty string for any application name other than TWS or ZENVODOR.
        /// </summary>
        public string WebSiteUrlApp
        {
            get
            {
                if (COptions.Instance.Application == "TWS")
                {
                    return "http://www.softphone.example";
                }
                else if (COptions.Instance.Application == "ZENVODOR")
                {
                    return "http://www.webportal.example/product-service/telephony-web-portal";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Picks the display name the same way WebSiteUrlApp picks its address, and gives an empty
        /// string for any other application.
        /// </summary>
        public string WebSiteNameApp
        {
            get
            {
                if (COptions.Instance.Application == "TWS")
                {
                    return "www.softphone.example";
                }
                else if (COptions.Instance.Application == "ZENVODOR")
                {
                    return "www.webportal.example/zenvodor";
                }

                return string.Empty;
            }

        }

        #endregion

        #region UserManager

        private CUserManager _userManager;
        public CUserManager UserManager
        {
            get
            {
                if (_userManager == null)
                {
                    _userManager = new CUserManager();
                }

                return _userManager;
            }
        }

        #endregion

        #region Cloud

        /// <summary>
        /// Computed on each read from CloudInfos. The CloudInfos setter notifies only CloudInfos
        /// itself.
        /// </summary>
        public bool IsCloud
        {
            get
            {
                return CloudInfos != null;
            }
        }

        private CCloudInfos _cloudInfos;
        public CCloudInfos CloudInfos
        {
            get
            {
                return _cloudInfos;
            }
            set
            {
                this._cloudInfos = value;
                this.RaisePropertyChanged("CloudInfos");
            }
        }

        #endregion

        #region WebServices

        /// <summary>
        /// The thread is a background thread, so this endless loop does not keep the process alive
        /// at exit.
        /// </summary>
        void webServiceKeepAlive()
        {
            Thread webServiceThread = new Thread(onWebServiceKeepAlive);
            webServiceThread.IsBackground = true;
            webServiceThread.Start();
        }

        void onWebServiceKeepAlive()
        {
            // A new completion handler is attached each time this method runs. A reply of "ok"
            // sends "WebServiceAlive", and any other reply sends nothing. Reading Result throws
            // when the async call failed; that case is logged and sends "WebServiceError".
            CWebServicesManager.Instance.User.Client.TWS_KeepAliveCompleted += (sender, e) =>
                {
                    try
                    {
                        if (e.Result == "ok")
                        {
                            Messenger.Default.Send<NotificationMessage>(new NotificationMessage(this, string.Empty), "WebServiceAlive");
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                        Messenger.Default.Send<NotificationMessage>(new NotificationMessage(this, string.Empty), "WebServiceError");
                    }
                };

            // Pings every 10000 ms (ten seconds). The first ping goes out ten seconds after start.
            while (true)
            {
                Thread.Sleep(10000);
                CWebServicesManager.Instance.User.Client.TWS_KeepAliveAsync();
            }
        }

        #endregion

        #region Command

        private RelayCommand _command_Load;
        public RelayCommand Command_Load
        {
            get
            {
                if (_command_Load == null)
                {
                    _command_Load = new RelayCommand(onLoad);
                }
                return _command_Load;
            }
        }

        /// <summary>
        /// Each run of the load command starts its own inactivity thread.
        /// </summary>
        void onLoad()
        {
            startInactivityTimes();
        }

        #endregion

        #region Timers

        private void startInactivityTimes()
        {
            // The idle check runs only on Windows. It is started on a background thread.
            if (CSettings.PlatformOS == EPlatformOS.WINDOWS)
            {
                Thread webServiceThread = new Thread(onInactivityTime);
                webServiceThread.IsBackground = true;
                webServiceThread.Start();
            }
        }

        /// <summary>
        /// Checks once a second whether the user has been idle longer than the preferred number of
        /// minutes. Example: Inactivity 5 gives 300 s; with 320 s since the last input, an ONLINE
        /// status becomes ABSENT and is sent to the server. Once input resumes (say 2 s), the saved
        /// ONLINE status is restored and sent again. After an await, the loop continues on
        /// whichever thread resumes it.
        /// </summary>
        async void onInactivityTime()
        {
            bool inactivity = false;
            string statusOld = string.Empty;

            while (true)
            {
                if (ViewModelLocator.MyContact != null && ViewModelLocator.Preferences.General.UseInactivityTime && ViewModelLocator.Preferences.General.Inactivity > 0)
                {
                    double iInactivity = ViewModelLocator.Preferences.General.Inactivity * 60;
                    double lastInput = Hwnd.SecondsSinceLastInput();
                    if (lastInput >= iInactivity && inactivity == false)
                    {
                        CPresenceInfo myPresence = ViewModelLocator.MyContact.PresenceTWS;
                        // The status is remembered whatever it is. Only ONLINE is changed, so a
                        // user who was BUSY stays BUSY, and on return nothing is sent because the
                        // status is unchanged.
                        statusOld = myPresence.StatusBusy;

                        if (myPresence.StatusBusy == EPRESENCE_STATES.ONLINE.ToString())
                        {
                            myPresence.StatusBusy = EPRESENCE_STATES.ABSENT.ToString();
                            myPresence.Status = "INACTIVITYUPDATE";
                            await CWebServicesManager.Instance.User.TWS_SetUserPresence(ViewModelLocator.Instance.Datas.Token.Guid, myPresence);
                        }
                        // The flag is set even when nothing was changed, so the idle branch fires
                        // once per idle period.
                        inactivity = true;
                    }
                    else if(lastInput < iInactivity && inactivity == true && string.IsNullOrEmpty(statusOld) == false)
                    {
                        CPresenceInfo myPresence = ViewModelLocator.MyContact.PresenceTWS;
                        if(myPresence.StatusBusy != statusOld)
                        {
                            myPresence.StatusBusy = statusOld;
                            await CWebServicesManager.Instance.User.TWS_SetUserPresence(ViewModelLocator.Instance.Datas.Token.Guid, myPresence);
                        }
                        inactivity = false;

                    }
                }
                // Sleeping blocks the current thread for one second between checks.
                Thread.Sleep(1000);
            }
        }

        
        #endregion
    }
}
