/*
 * Drives a contact search box. Setting the search text restarts a debounce timer. When the timer
 * fires on non-blank text, it wakes a background worker. Under a shared lock, the worker calls the
 * people-search web service, filters the hits against ignored GUIDs and against contact lists
 * already shown in the caller, and fills ContactsFounded. It posts messages and property changes
 * back to the UI dispatcher. Call events keep a dictionary of active calls, from which
 * SetConnection picks the current connection, sets CtiAction and pushes call state onto every
 * found contact card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using System.Threading;
using ZenvoTec.Utils;
using System.Windows;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Messaging;
using Telvirex.TWS.GenericClass;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.EventManager;
using ZenvoTec.ViewModels.Preferences;
using Catel;

namespace ZenvoTec.ViewModels
{
    public class CSearchBar : ViewModelBase
    {
        #region Members
        /// <summary>
        /// Static, so every CSearchBar instance shares the same search text, while each has its own
        /// timer and worker.
        /// </summary>
        private static string _valueToSearch;
        private ObservableCollection<CContactExt> _contactsFounded;
        private bool _displayMessage;
        private bool _ignoreContactsInLists;
        private string _ctiAction;
        private CAdvancedSearch _advancedSearch;
        private CGenericConnection _connection;
        /// <summary>
        /// Set from the server's count, and forced to zero when every returned contact is filtered
        /// out; DisplaySearchResult reads it.
        /// </summary>
        private int resultCount;
        #endregion

        #region Properties
        public string CtiAction
        {
            get { return _ctiAction; }
            set { _ctiAction = value; RaisePropertyChanged("CtiAction"); }
        }
        public CGenericConnection Connection
        {
            get { return _connection; }
            set { _connection = value; RaisePropertyChanged("Connection"); }
        }
        public String ValueToSearch
        {
            get
            {
                return _valueToSearch;
            }
            set
            {
                _valueToSearch = value;
                // Strips platform newline sequences so pasted multi-line text becomes one line;
                // Search then restarts the debounce timer, so each change pushes the search back
                // by a full interval.
                _valueToSearch = _valueToSearch.Replace(System.Environment.NewLine, String.Empty);
                Search();
                RaisePropertyChanged("ValueToSearch");
            }
        }

        public ObservableCollection<CContactExt> ContactsFounded
        {
            get
            {
                // Created lazily so bindings never see null, even after resetSearch sets the field
                // to null.
                if (_contactsFounded == null)
                {
                    _contactsFounded = new ObservableCollection<CContactExt>();
                }
                return _contactsFounded;
            }
            // Raises no change notification itself; updateSearch raises ContactsFounded after the
            // worker replaces the collection.
            set { _contactsFounded = value; }
        }

        public CAdvancedSearch AdvancedSearch
        {
            get {
                // Created only when authorisation allows advanced search, otherwise it stays null;
                // the constructor and search both check for null before using it.
                if (_advancedSearch == null && ViewModelLocator.Authorisation.IsAuthorizeAdvancedSearch)
                    _advancedSearch = new CAdvancedSearch(); 
                return _advancedSearch; }
            set { _advancedSearch = value; RaisePropertyChanged("AdvancedSearch"); }
        }

        
        private String _message;

        public String Message
        {
            get { return _message; }
            set { _message = value; RaisePropertyChanged("Message"); }
        }

        /// <summary>
        /// Return False if search is impossible
        /// </summary>
        public bool DisplaySearchResult
        {
            get {
                if (String.IsNullOrEmpty(ValueToSearch))
                    return false;

                // Hidden for empty text, and also when the contact-lists search is on display and
                // this search found nothing, e.g. resultCount 0 with DisplaySearch true gives
                // false.
                if (ViewModelLocator.Instance.Caller.SearchInContactsLists.DisplaySearch && resultCount == 0)
                    return false;

                    return true; 
            }
        }

        public bool DisplayMessage
        {
            get { return _displayMessage; }
            set { _displayMessage = value; RaisePropertyChanged("DisplayMessage"); }
        }

        public bool IgnoreContactsInLists
        {
            get { return _ignoreContactsInLists; }
            set { _ignoreContactsInLists = value; RaisePropertyChanged("IgnoreContactsInLists"); }
        }

        /// <summary>
        /// GUIDs of every contact the server returned, including filtered ones; replaced at the
        /// start of each search and read by the worker afterwards.
        /// </summary>
        private ObservableCollection<String> _personsGuidsFounded = new ObservableCollection<string>();

        public String[] IgnoreGuids
        {
            get { return _ignoreGuids; }
            set { _ignoreGuids = value; RaisePropertyChanged("IgnoreGuids"); }
        }
        #endregion

        /// <summary>
        /// Contacts whose GUID is in this array are left out of the displayed results.
        /// </summary>
        String[] _ignoreGuids = new String[0];
        /// <summary>
        /// Active calls keyed by cco id; onCallEvent adds, replaces or removes entries, and
        /// SetConnection reads them on the UI thread.
        /// </summary>
        Dictionary<String, CGenericCCo> _currentConnections = new Dictionary<string, CGenericCCo>();

        public CSearchBar()
        {
            // Weak subscription to the call event, so the subscription does not keep this view
            // model alive.
            WeakEventListener<CSearchBar, CEventParser, CallEventArgs>.SubscribeToWeakGenericEvent(this, (CEventParser)null, "OnCallEvent", onCallEvent);

            int waitIntervalSearch= CPreferencesManager.GetParameter<int>("WaitIntervalSearch");

            // Clamps the debounce interval to at least 300 ms, e.g. a stored 100 becomes 300 while
            // 500 is kept.
            waitIntervalSearch = waitIntervalSearch < 300 ? 300 : waitIntervalSearch;

            _timer = new DispatcherTimer { Interval = new TimeSpan(0,0,0,0,waitIntervalSearch) };
            _timer.Tick+=new EventHandler(timer_Tick);

            // One worker per instance that loops for the object's lifetime; IsBackground lets the
            // process exit while it waits.
            _threadSearch = new Thread(onThreadSearch);
            _threadSearch.IsBackground = true;
            _threadSearch.Start();

            Command_Call = new RelayCommand<String>(onCall);

            // Advanced-search changes are listened to only when the feature is authorised and the
            // object therefore exists.
            if (AdvancedSearch != null)
                WeakEventListener<CSearchBar, CAdvancedSearch, EventArgs>.SubscribeToWeakGenericEvent(this, AdvancedSearch, "OnAdvancedSearchEvent", AdvancedSearch_OnAdvancedSearchEvent);

            WeakEventListener<CSearchBar, CEventParser, PresenceChangedEventArgs>.SubscribeToWeakGenericEvent(this, (CEventParser)null, "OnPresenceChangedEvent", onPresenceChangedEvent);

        }
        public void onPresenceChangedEvent(Object sender, PresenceChangedEventArgs e)
        {
            String Guid = e.PersonGuid;
            var Presence = e.Presence;

            if (ContactsFounded != null)
            {
                // Looks up the found card for the person whose presence changed; persons not among
                // the results are ignored.
                CContactExt Contact = ContactsFounded.SingleOrDefault(u => u.PersonGuid == Guid); if (Contact != null)
                    Contact.SetPresence(Presence);
            }
        }

        public void AdvancedSearch_OnAdvancedSearchEvent(Object sender, EventArgs e)
        {

            if (!String.IsNullOrWhiteSpace(ValueToSearch))
            {
                // Re-runs the current text when the advanced search settings change, so results
                // reflect the new directories.
                _oldSearchValue = String.Empty;
                Search();
            }
        }

        // Event for manage current calls
        public void onCallEvent(Object sender, CallEventArgs e)
        {
            CGenericCCo call = e.GenericCCo;
            try
            {
                // A not-active call is removed; any other state inserts or overwrites the entry,
                // so repeated events for one id keep a single entry.
                if (call.m_ccoState == TWS_Constants.ECCoState.cco_notActive)
                {
                    if(_currentConnections.ContainsKey(call.m_ccoId))
                        _currentConnections.Remove(call.m_ccoId);
                }
                else
                    _currentConnections[call.m_ccoId] = call;
                // Recomputes the CTI action and card call state after every call change.
                SetConnection();

            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        #region Command_Call
        public RelayCommand<String> Command_Call { get; private set; }
        void onCall(String value)
        {
            // Only numeric strings are dialled, through the default device of the session token.
            if ( value.IsNumber())
            {
                WebManager.CWebServicesManager.Instance.ToolKit.Client.TWS_MakeCallByDefaultDeviceAsync(ViewModelLocator.Instance.Datas.Token.Guid, value);
            }
        }
        #endregion

        #region Method

        #region Search
        #region Search
        Thread _threadSearch;
        public void Search()
        {
            // Stop then Start restarts the interval, so only the last change within the interval
            // reaches timer_Tick.
            _timer.Stop();
            _timer.Start();
        }
        static object searchLocker = new object();
        /// <summary>
        /// Per instance and auto-reset: this instance's worker is released per Set, and several Sets before
        /// it wakes collapse into a single search.
        /// </summary>
        AutoResetEvent newRequestEvent = new AutoResetEvent(false);

        string _oldSearchValue;
        DispatcherTimer _timer;

        void timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            // Blank text is handled here on the UI thread without waking the worker: results are
            // reset under the lock and the contact lists are shown again.
            if (String.IsNullOrWhiteSpace(ValueToSearch))
            {
                lockResetSearch();
                ViewModelLocator.Instance.Caller.ContactsLists.DisplayList(true);
                ViewModelLocator.Instance.Caller.SearchInContactsLists.ResetSearch();
                _oldSearchValue = String.Empty;
                updateSearch();
                return;
            }
            // Wakes this instance's worker.
            newRequestEvent.Set();
        }
        void onThreadSearch()
        {

            while (true)
            {
                newRequestEvent.WaitOne();

                // Posts the ShowContact notification to the UI before the search starts.
                Deployment.Current.Dispatcher.BeginInvoke(() => { Messenger.Default.Send<NotificationMessage>(new NotificationMessage("ShowContact"), "ShowContact"); });

                // The lock is static, so searches and resets from every instance run one at a
                // time.
                lock (searchLocker)
                {
                    search();
                    _oldSearchValue = ValueToSearch;

                    ViewModelLocator.Instance.Caller.ContactsLists.DisplayList(false);

                    // Keeps only found GUIDs that are known locally in People; if none match, the
                    // contact-lists search falls back to the raw text.
                    var people = ViewModelLocator.Instance.Datas.People.Where(u => _personsGuidsFounded.Contains(u.PersonGuid)).Select(u => u.PersonGuid).ToArray();

                    if (people != null && people.Length > 0)
                        ViewModelLocator.Instance.Caller.SearchInContactsLists.Search(people);
                    else
                        ViewModelLocator.Instance.Caller.SearchInContactsLists.Search(ValueToSearch);
                    // Raises the display properties again after the contact-lists search has
                    // updated.
                    updateSearch();

                }

            }
        }

        void updateSearch()
        {
            // Marshals to the dispatcher so the property changes are always raised on the UI
            // thread, whichever thread calls.
            if (!Deployment.Current.Dispatcher.CheckAccess())
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => { updateSearch(); });
                return;
            }
            RaisePropertyChanged("DisplayMessage");
            RaisePropertyChanged("DisplaySearchResult");
            RaisePropertyChanged("ContactsFounded");
        }
        void search()
        {
            // The worker thread has its own culture, so it is set from the options before each
            // search.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(COptions.Instance.Culture);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(COptions.Instance.Culture);

            try
            {
                _personsGuidsFounded = new ObservableCollection<String>();
                TWS_Database.CSearchResult result = null;

                // Advanced search runs only when activated and is restricted to the chosen
                // directory GUIDs; GetResult blocks the worker until the web call completes.
                if (AdvancedSearch != null && AdvancedSearch.IsActivated)
                    result = WebManager.CWebServicesManager.Instance.User.TWS_SearchPeopleAdvanced(ViewModelLocator.Instance.Datas.Token.Guid, ValueToSearch, AdvancedSearch.GetDirectoriesGuids()).GetAwaiter().GetResult();
                else
                    result = WebManager.CWebServicesManager.Instance.User.TWS_SearchPeople(ViewModelLocator.Instance.Datas.Token.Guid, ValueToSearch).GetAwaiter().GetResult();

                if (result != null)
                {
                    resultCount = result.Count;
                    // Count 0 shows NoResult; Results null with Count above 1 shows ManyResult,
                    // since the server sent only a count; other cases list the returned contacts.
                    if (result.Count == 0)
                    {
                        resetSearch();
                        SetMessage(TWS_Localizing.Languages.Language.NoResult, true);
                    }
                    else if (result.Results == null && result.Count > 1)
                    {
                        resetSearch();
                        SetMessage(TWS_Localizing.Languages.Language.ManyResult, true);
                    }
                    else
                    {
                        int displayResults = 0;
                        ObservableCollection<CContactExt> contactsFounded = new ObservableCollection<CContactExt>();
                        foreach (var contact in result.Results)
                        {
                            // Recorded before filtering, so the worker can match every hit against
                            // the contact lists.
                            _personsGuidsFounded.Add(contact.PersonGuid);

                            bool inList = false;

                            if (_ignoreGuids.Contains(contact.PersonGuid))
                                inList = true;

                            // When set, a contact is hidden if any of its lists is known locally
                            // and marked IsInCaller; otherwise the local People record's first
                            // known list is checked instead.
                            if (IgnoreContactsInLists)
                            {
                                var ContactsLists = contact.PersonalInfos.ContactsListsGuids;
                                var contactsInvisibleCallerHere = ContactsLists.Where(u => ViewModelLocator.Instance.Datas.ContactsLists.FirstOrDefault(v => v.Guid == u) != null && ViewModelLocator.Instance.Datas.ContactsLists.FirstOrDefault(v => v.Guid == u).IsInCaller).ToArray();

                                if (contactsInvisibleCallerHere.Length > 0)
                                {
                                    inList = true;
                                }
                                else
                                {
                                    var ctx = ViewModelLocator.Instance.Datas.People.FirstOrDefault(u => u.PersonGuid == contact.PersonGuid);
                                    if (ctx != null)
                                    {
                                        // Only the first locally known list of the person is
                                        // tested for IsInCaller.
                                        var visibilityContactsGuid = ViewModelLocator.Instance.Datas.ContactsLists.FirstOrDefault(u => ctx.PersonalInfos.ContactsListsGuids.Contains(u.Guid));
                                        if (visibilityContactsGuid != null && visibilityContactsGuid.IsInCaller)
                                            inList = true;
                                    }
                                }
                            }

                            if (!inList)
                            {
                                // Copies the server contact into a CContactExt card and marks it
                                // completed before adding it.
                                CContactExt ctxt =  TWS_Constants.CTools.CopyObject<CContactExt,TWS_Database.CContact>(contact);
                                ctxt.IsContactCompleted = true;
                                contactsFounded.Add(ctxt);
                                displayResults++;
                            }
                        }
                        // All hits filtered out counts as no result; zeroing resultCount lets
                        // DisplaySearchResult hide the results area.
                        if (displayResults == 0)
                        {
                            resultCount = 0;
                            resetSearch();
                            SetMessage(TWS_Localizing.Languages.Language.NoResult, true);
                        }
                        else if (displayResults == 1)
                            SetMessage(String.Format("{0} {1}", displayResults, TWS_Localizing.Languages.Language.Result), false);
                        else
                            SetMessage(String.Format("{0} {1}", displayResults, TWS_Localizing.Languages.Language.Results), false);
                        // Cards are sorted by DisplayNameExt.
                        ContactsFounded = contactsFounded.OrderBy(u => u.DisplayNameExt).ToObservableCollection();

                        // Applies the current call state to the freshly created cards.
                        SetConnection();
                    }
                }
                else
                    resetSearch();
                updateSearch();
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
        }

        private void SetMessage(String message, bool displayMessage)
        {
            // Marshals to the UI thread because Message and DisplayMessage are bound properties.
            if (!Deployment.Current.Dispatcher.CheckAccess())
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => { SetMessage(message, displayMessage); });
                return;
            }
            Message = message;
            DisplayMessage = displayMessage;
        }
        /// <summary>
        /// Entry point for the UI thread; search calls resetSearch directly because the worker
        /// already holds the lock.
        /// </summary>
        private bool lockResetSearch()
        {
            bool ret;
            lock (searchLocker)
            {
                ret = resetSearch();
            }
            return ret;
        }

        private bool resetSearch()
        {
            bool ret = false;
            this.SetMessage(String.Empty, false);
            // Each card is disposed before the collection is dropped; the getter then yields a new
            // empty collection.
            ContactsFounded.ForEach(u => u.Dispose());
            ContactsFounded = null;
            // Forces a garbage collection once the disposed cards are released.
            GC.Collect();
            this.updateSearch();
            return ret;
        }

        #endregion

            /// <summary>
            /// Sets the connection.
            /// </summary>
            /// <param name="eCCoState">State of the e CCo.</param>
            /// <param name="eCCoType">Type of the e CCo.</param>
            /// <param name="connection">The connection.</param>
            public void SetConnection(TWS_Constants.ECCoState eCCoState, TWS_Constants.ECCoType eCCoType, CGenericConnection connection)
        {
            // Set CCO status on contact cards
            if (_contactsFounded != null)
            {
                foreach (var contact in _contactsFounded)
                {
                    // Each card is updated on the dispatcher, directly when already there,
                    // otherwise by posting.
                    if (Deployment.Current.Dispatcher.CheckAccess())
                        contact.SetConnection(eCCoState, eCCoType, connection, true);
                    else
                        Deployment.Current.Dispatcher.BeginInvoke(() => { contact.SetConnection(eCCoState, eCCoType, connection, true); });
                };
            }
        }

        #region SetConnection
        /// <summary>
        /// Sets the connection.
        /// </summary>
        public void SetConnection()
        {
            try
            {
                // The whole method reruns on the UI thread, so _currentConnections and the bound
                // properties are read and set there.
                if (!Deployment.Current.Dispatcher.CheckAccess())
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() => { SetConnection(); });
                    return;
                }

                // Defaults used when there are no calls: not active, null type and no connection,
                // which leads to an empty CtiAction.
                TWS_Constants.ECCoState eCCoState = TWS_Constants.ECCoState.cco_notActive;
                TWS_Constants.ECCoType eCCoType = TWS_Constants.ECCoType.cco_null;
                CGenericConnection connection = null;
                if (_currentConnections.Count != 0)
                {

                    // Flattens the connections of every active call into one list.
                    List<CGenericConnection> Connections = new List<CGenericConnection>();
                    foreach (var cnx in _currentConnections)
                        Connections.AddRange(cnx.Value.m_Connections);


                    // Keeps connections that are established or waiting locally.
                    var cnxs = Connections.Where(u => u.m_currentState == TWS_Constants.EConnectionState.cnts_established || u.m_currentState == TWS_Constants.EConnectionState.cnts_wait_local).ToArray();
                    if (cnxs != null)
                    {
                        // One established connection
                        if (cnxs.Length == 1)
                        {
                            // A single candidate is taken even if it is only waiting locally; with
                            // several, the first established wins, and with none established the
                            // connection stays null.
                            connection = cnxs[0];
                        }
                        // More than one connection
                        else
                        {
                            // Take the first established
                            connection = cnxs.FirstOrDefault(u => u.m_currentState == TWS_Constants.EConnectionState.cnts_established);
                        }

                        // We have one established connection
                        if (connection != null)
                        {
                            // Finds the call that owns the chosen connection by connection id; its
                            // state and type drive the CTI action.
                            var callParent = _currentConnections.FirstOrDefault(u => u.Value.m_Connections.Count(v => v.m_connectionId == connection.m_connectionId) > 0).Value;
                            if (callParent != null)
                            {
                                eCCoState = callParent.m_ccoState;
                                eCCoType = callParent.m_ccoType;
                            }
                        }

                    }

                }
                // DIVERT/TRANSFER UI

                // Divert
                if (eCCoState == TWS_Constants.ECCoState.cco_divert)
                    CtiAction = "DIVERT";
                // Transfert
                else if (eCCoState == TWS_Constants.ECCoState.cco_active && eCCoType == TWS_Constants.ECCoType.cco_out &&
                    connection.m_currentState != TWS_Constants.EConnectionState.cnts_wait_local)
                    // Show transfer action only when caller is the active speaker
                    CtiAction = "TRANSFER";
                else
                    CtiAction = String.Empty;

                // CtiAction above is DIVERT for a diverted call, TRANSFER for an active outgoing
                // call whose connection is not waiting locally, and empty otherwise.
                Connection = connection;

                // Send cco properties on contact cards
                SetConnection(eCCoState, eCCoType, connection);
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
        }
        #endregion


        #endregion
    }
    #endregion
}
