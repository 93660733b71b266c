/*
 * Shows one contact's documents (notes, SMS, chat, voicemail and call log entries) as a paged list
 * grouped under date headers. The constructor wires commands, weak event subscriptions and a
 * messenger registration. Loading goes through onLoad, which hands _onLoad to a background task;
 * _onLoad fetches ten documents per page from the web service, builds header and document rows,
 * and appends them to DocumentsToDisplay. Rows that belong to a collapsed header wait in
 * _documentsNoDisplay until onExpand moves them back. onClear resets paging and bumps
 * _loadVersion, so an in-flight page is dropped rather than mixed into the new view, and the
 * filter setters always call onClear before onLoad.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TWS_Database;
using TWS_Localizing.Languages;
using ZenvoTec.ViewModels.CallerModels;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.ViewModels.CallerModels.Documents;
using ZenvoTec.ViewModels.Conversations;
using ZenvoTec.ViewModels.Conversations.States;
using ZenvoTec.WebManager;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using TWS_Logger;
using Catel;
using TWS_Constants;
using TWS_Constants.Events;
using ZenvoTec.EventManager;
using TWS_Localizing;

namespace ZenvoTec.ViewModels
{
    public class CDocumentsViewModel : ViewModelBase
    {
        /// <summary>
        /// Name of the last date header emitted by a load, kept across pages so a page that
        /// continues the same date bucket does not repeat its header; onClear resets it and
        /// onCreateNewDocument overwrites it.
        /// </summary>
        private string _lastExpander = string.Empty;
        /// <summary>
        /// Static, so this lock is shared by every instance. It only guards the synchronous start
        /// of _onLoad up to its first await; the real serialisation comes from loadGate.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Static one-slot gate, so at most one page load runs at a time across all instances of
        /// this view model. A load started while another is in progress waits here.
        /// </summary>
        private static SemaphoreSlim loadGate = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Generation counter: onClear increments it, and _onLoad compares it before and after its
        /// fetch to tell whether the list was reset meanwhile.
        /// </summary>
        private int _loadVersion;

        #region Constructors
        /// <summary>
        /// Binds the view model to one contact, creates the relay commands and subscribes to
        /// notification, language-change and window-parameter messages. Loading is not started
        /// here; it begins when a row-loading command, a filter change or an expander change calls
        /// onLoad.
        /// </summary>
        public CDocumentsViewModel(CContactExt contact)
        {
            ViewModelLocator.Debug.Add("CDocumentsViewModel");

            // The field has no initializer, so this creates the hidden-rows list on every
            // construction.
            if(_documentsNoDisplay == null)
                _documentsNoDisplay = new ObservableCollection<CDocumentsToDisplay>();

            _person = contact;
            this.OwnerDisplayName = contact.DisplayNameExt;

            Command_LoadingRow = new RelayCommand<object>(onLoadingRow);
            Command_Expand = new RelayCommand<CDocumentsToDisplay>(onExpand);
            Command_Clear = new RelayCommand(onClear);
            this.Command_CreateNewDocument = new RelayCommand<string>(onCreateNewDocument);
            Command_SetCurrentDocument = new RelayCommand<CDocumentsToDisplay>(onSetCurrentDocument);
            // Both subscriptions go through Catel's weak event listener with no source instance,
            // so the subscription does not by itself keep this view model alive.
            WeakEventListener<CDocumentsViewModel, CEventParser, NotificationEventArgs>.SubscribeToWeakGenericEvent(this, null, "OnNotificationEvent", onNotificationEvent);
            WeakEventListener<CDocumentsViewModel, LangHelper, EventArgs>.SubscribeToWeakGenericEvent(this, null, "OnChangedLanguage", LangHelper_OnChangedLanguage);

            // Only messages sent with the "SendParameterToWindow" token reach onReceiveParameter.
            Messenger.Default.Register<NotificationMessage<ParametersWindowArgs>>(this, "SendParameterToWindow", onReceiveParameter);
        }

        /// <summary>
        /// May be raised off the UI thread; in that case it re-posts itself to the dispatcher, and
        /// the second call, now on the UI thread, raises DisplayTitle so the localized title is
        /// rebuilt.
        /// </summary>
        private void LangHelper_OnChangedLanguage(object sender, EventArgs e)
        {
            if (System.Windows.Deployment.Current.Dispatcher.CheckAccess())
                this.RaisePropertyChanged("DisplayTitle");
            else
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    LangHelper_OnChangedLanguage(sender, e);
                });
        }

        /// <summary>
        /// Pairs with the Debug.Add in the constructor, so the debug tracker can count live
        /// instances of this view model.
        /// </summary>
        ~CDocumentsViewModel()
        {
            ViewModelLocator.Debug.Destroy("CDocumentsViewModel");
        }
        #endregion

        #region Singleton
        /// <summary>
        /// Static map of instances keyed by a string; nothing in this class fills or reads it.
        /// </summary>
        public static Dictionary<string, CDocumentsViewModel> Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }
        private static Dictionary<string, CDocumentsViewModel> _instance;

        /// <summary>
        /// Static counterpart of onReceiveParameter for a conversation: it looks up the
        /// notification's root document for the conversation's first participant and asks that
        /// person's document view to show it. Other parameter types are ignored.
        /// </summary>
        public static async void SetParameter(CConversation conversation, object parameter)
        {
            if (!(parameter is CNotificationViewExt))
                return;

            CNotificationViewExt notif = parameter as CNotificationViewExt;
            // Takes the first participant only, so the conversation must have at least one.
            string personGuid = conversation.Participants[0].Contact.PersonGuid;

            // Requests page 1 with page size 1 filtered by the document id, so at most the single
            // root document comes back.
            ObservableCollection<CDocument> docs = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetPersonDocumentsWithAcls(ViewModelLocator.MyContact.Guid, personGuid, 1, 1, "_id EQ " + notif.RootDoc);
            if (docs.Count > 0)
            {
                // Copies the web-service object into the extended type that the display rows hold.
                CDocumentExt document = CTools.CopyObject<CDocumentExt, CDocument>(docs[0]);

                conversation.Documents.CurrentDocument = new CDocumentsToDisplay() { Document = document };
                // The message token is "ShowDocument" followed by the person's guid, so only the
                // view for that person picks it up.
                Messenger.Default.Send<NotificationMessage<CDocumentsToDisplay>>(new NotificationMessage<CDocumentsToDisplay>(conversation.Documents.CurrentDocument, string.Empty), "ShowDocument" + conversation.Documents.Person.PersonGuid);
            }
        }
        #endregion

        #region Receive parameter
        /// <summary>
        /// Handles a parameter sent to the event log window: when it is a notification addressed to
        /// this contact, fetches the root document by id, makes it CurrentDocument and sends the
        /// "ShowDocument" message for this person.
        /// </summary>
        private async void onReceiveParameter(NotificationMessage<ParametersWindowArgs> e)
        {
            if (e.Content.WindowType == EWindow.EVENTLOG)
            {
                if (!(e.Content.Parameter is CNotificationViewExt))
                    return;

                CNotificationViewExt notif = e.Content.Parameter as CNotificationViewExt;

                // Notifications for other contacts are ignored, because every open instance
                // receives the same message.
                if (notif.ToGuid != _person.PersonGuid)
                    return;

                ObservableCollection<CDocument> docs = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetPersonDocumentsWithAcls(ViewModelLocator.MyContact.Guid, _person.PersonGuid, 1, 1, "_id EQ " + notif.RootDoc);
                if (docs.Count > 0)
                {
                    CDocumentExt document = CTools.CopyObject<CDocumentExt, CDocument>(docs[0]);

                    CurrentDocument = new CDocumentsToDisplay() { Document = document };
                    Messenger.Default.Send<NotificationMessage<CDocumentsToDisplay>>(new NotificationMessage<CDocumentsToDisplay>(CurrentDocument, string.Empty), "ShowDocument" + _person.PersonGuid);
                }
            }
        }
        #endregion

        #region onNotificationEvent
        /// <summary>
        /// Public entry for the notification event: it starts a dedicated thread running the
        /// private overload with the notification's parameter, so the raiser is not blocked by the
        /// web-service call.
        /// </summary>
        public void onNotificationEvent(object sender, NotificationEventArgs e)
        {
            CNotification notif = e.Notification;

            // The ParameterizedThreadStart resolves to the private overload below, which takes the
            // parameter as object.
            Thread thread = new Thread(new ParameterizedThreadStart(onNotificationEvent));
            thread.Start(notif.Parameter);
        }

        /// <summary>
        /// Parameter is expected as "rootGuid;childGuid". When the root document is new to the list
        /// it is inserted at its date position; when it is already shown, the child with the second
        /// guid is appended to its comments. Non-string parameters do nothing, and any exception is
        /// only logged.
        /// </summary>
        private async void onNotificationEvent(object parameter)
        {
            try
            {
                if (parameter is string)
                {
                    // With no ';' the array has one element; guids[1] is then read only in the
                    // branch for an already displayed root, where the exception is caught below.
                    string[] guids = (parameter as string).Split(';');

                    CDocumentExt document_root = null;
                    CDocument doc_root = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetDocument(ViewModelLocator.MyContact.Guid, guids[0]);
                    // A root document whose ACL does not contain the current user's guid is
                    // treated as not found and nothing changes.
                    if (doc_root != null && doc_root.Acls.Contains(ViewModelLocator.MyContact.Guid))
                        document_root = CTools.CopyObject<CDocumentExt, CDocument>(doc_root);
                    if (document_root != null)
                    {
                        // Finds the existing row for this root; header rows have no Document and
                        // are skipped by the null check.
                        CDocumentsToDisplay doc_display = DocumentsToDisplay.FirstOrDefault(u => u.Document != null && u.Document.Guid == document_root.Guid);
                        if(doc_display == null)
                        {
                            // Computes the insertion index by walking the list while items are
                            // headers or documents newer than the root, and stopping at the first
                            // older or equal one. For example, with [header, doc 10:00, doc 08:00]
                            // and a root at 09:00, i ends at 2, just before the 08:00 row.
                            int i = 0;
                            foreach (CDocumentsToDisplay d in DocumentsToDisplay)
                            {
                                if (d.IsExpander)
                                    i++;
                                else if (d.Document.CreateOn > document_root.CreateOn)
                                    i++;
                                else
                                    break;
                            }
                            CDocumentsToDisplay d_display = new CDocumentsToDisplay() { Document = document_root };
                            DocumentsToDisplay.InsertWithCheckAccess(i, d_display);
                        }
                        else
                        {
                            // The child is taken from the freshly fetched root, so it carries the
                            // server's copy of the new comment.
                            CDocument child = document_root.ChildDocuments.FirstOrDefault(u => u.Guid == guids[1]);
                            doc_display.Document.Comments.AddWithCheckAccess(CTools.CopyObject<CDocumentExt, CDocument>(child));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion

        #region Properties
        public CContactExt Person
        {
            get { return this._person; }
        }

        public double Position
        {
            get { return _position; }
            set
            {
                _position = value;
                RaisePropertyChanged("Position");
            }
        }

        /// <summary>
        /// True once at least one row, header or document, is present; _onLoad raises its change
        /// after each load.
        /// </summary>
        public bool IsDocuments
        {
            get
            {
                return DocumentsToDisplay.Count > 0;
            }
        }

        /// <summary>
        /// Created lazily on first read. onClear uses the backing field directly, so this getter
        /// must have run before a clear.
        /// </summary>
        public ObservableCollection<CDocumentsToDisplay> DocumentsToDisplay
        {
            get
            {
                if (_documentsToDisplay == null)
                    _documentsToDisplay = new ObservableCollection<CDocumentsToDisplay>();
                return _documentsToDisplay;
            }
            set
            {
                _documentsToDisplay = value;
            }
        }
        /// <summary>
        /// Rows fetched for collapsed headers, held back from DocumentsToDisplay until the header
        /// is expanded again.
        /// </summary>
        private ObservableCollection<CDocumentsToDisplay> _documentsNoDisplay;
        private CContactExt _person;
        private ObservableCollection<CDocumentsToDisplay> _documentsToDisplay;
        private string _newComment = null;
        private bool _isNewCommentVisibleByOnlyMe = false;
        private bool _isNewCommentVisibleByEveryone = true;
        private bool _isNewCommentVisibleByOnlyOne = false;
        private bool _isAuthorizeNote = true;
        private string _ownerDisplayName;
        /// <summary>
        /// Next page to request; each fetch post-increments it, so the first request asks for page
        /// 1 and onClear resets it.
        /// </summary>
        private int _page = 1;
        private double _position;
        private CDocumentsToDisplay _currentDocument;
        public string NewComment
        {
            get { return _newComment; }
            set
            {
                _newComment = value;
                RaisePropertyChanged("NewComment");
            }
        }

        public bool IsNewCommentVisibleByOnlyMe
        {
            get { return _isNewCommentVisibleByOnlyMe; }
            set
            {
                _isNewCommentVisibleByOnlyMe = value;
                RaisePropertyChanged("IsNewCommentVisibleByOnlyMe");
            }
        }

        public bool DisplayVisibleByOnlyMe
        {
            get { return true; }
        }

        public bool IsNewCommentVisibleByEveryone
        {
            get { return _isNewCommentVisibleByEveryone; }
            set
            {
                _isNewCommentVisibleByEveryone = value;
                RaisePropertyChanged("IsNewCommentVisibleByEveryone");
            }
        }

        /// <summary>
        /// The "everyone" choice is offered when the contact is the current user or is not a user
        /// account.
        /// </summary>
        public bool DisplayVisibleByEveryone
        {
            get { 
                if(ViewModelLocator.MyContact.PersonGuid == _person.PersonGuid)
                    return true;
                else if (!_person.IsUser)
                    return true;
                return false; 
            }
        }

        public bool IsNewCommentVisibleByOnlyOne
        {
            get { return _isNewCommentVisibleByOnlyOne; }
            set
            {
                _isNewCommentVisibleByOnlyOne = value;
                RaisePropertyChanged("IsNewCommentVisibleByOnlyOne");
            }
        }

        /// <summary>
        /// Reading this property has a side effect: for another user it also sets
        /// IsNewCommentVisibleByOnlyOne to true, which raises that property's change.
        /// </summary>
        public bool DisplayVisibleByOnlyOne
        {
            get {
                if(ViewModelLocator.MyContact.PersonGuid != _person.PersonGuid && _person.IsUser)
                {
                    // Preselects the one-person visibility whenever the view asks whether to show
                    // this choice.
                    IsNewCommentVisibleByOnlyOne = true;
                    return true; 
                }
                return false; 
            }
        }

        private bool _displayIncomingCall = true;
        /// <summary>
        /// Works as a toggle among the three call filters and ignores the assigned value. If either
        /// other filter is on, both are turned off, so only incoming calls show; if both were
        /// already off, all three come back on. From all three on, setting this once gives incoming
        /// only, and setting it again restores all three.
        /// </summary>
        public bool DisplayIncomingCall
        {
            get
            {
                return _displayIncomingCall;
            }
            set
            {
                // Because of the branch below, the three flags end up either all true or with
                // exactly one true.
                if (_displayOutgoingCall || _displayMissedCall)
                {
                    _displayOutgoingCall = false;
                    _displayMissedCall = false;
                }
                else
                {
                    _displayOutgoingCall = true;
                    _displayMissedCall = true;
                }
                // Always true after the setter, whatever value was assigned.
                _displayIncomingCall = true;
                onClear();
                onLoad();
                refreshCallLogButton();
            }
        }

        private bool _displayOutgoingCall = true;
        public bool DisplayOutgoingCall
        {
            get
            {
                return _displayOutgoingCall;
            }
            set
            {
                if (_displayIncomingCall || _displayMissedCall)
                {
                    _displayIncomingCall = false;
                    _displayMissedCall = false;
                }
                else
                {
                    _displayIncomingCall = true;
                    _displayMissedCall = true;
                }
                _displayOutgoingCall = true;
                onClear();
                onLoad();
                refreshCallLogButton();
            }
        }

        private bool _displayMissedCall = true;
        public bool DisplayMissedCall
        {
            get
            {
                return _displayMissedCall;
            }
            set
            {
                if (_displayIncomingCall || _displayOutgoingCall)
                {
                    _displayIncomingCall = false;
                    _displayOutgoingCall = false;
                }
                else 
                {
                    _displayIncomingCall = true;
                    _displayOutgoingCall = true;
                }
                _displayMissedCall = true;
                onClear();
                onLoad();
                refreshCallLogButton();
            }
        }

        /// <summary>
        /// The call-log filter buttons are shown only when the view is in DISPLAY_CALL mode, which
        /// is also when _onLoad uses the per-call-type queries.
        /// </summary>
        public bool DisplayCallLogButton
        {
            get
            {
                if (_actionType == EActionType.DISPLAY_CALL)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Once the global authorization denies notes, the getter latches the field to false, and
        /// it stays false until the setter assigns a new value.
        /// </summary>
        public bool IsAuthorizeNote
        {
            get
            {
                if (!ViewModelLocator.Instance.Datas.Authorization.IsAuthorizeNote)
                {
                    _isAuthorizeNote = false;
                }
                return _isAuthorizeNote;
            }
            set
            {
                _isAuthorizeNote = value;
                RaisePropertyChanged("IsAuthorizeNote");
            }
        }

        /// <summary>
        /// True for the current user and also for any contact whose user info has a non-empty
        /// username.
        /// </summary>
        public bool IsMe
        {
            get
            {
                if (ViewModelLocator.MyContact.PersonGuid == _person.PersonGuid)
                    return true;
                else if(_person.UserInfos != null && !string.IsNullOrEmpty(_person.UserInfos.Username))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Like DisplayVisibleByOnlyOne, reading this sets IsNewCommentVisibleByOnlyOne to true
        /// when the contact is not IsMe.
        /// </summary>
        public bool IsAnyone
        {
            get
            {
                if (!IsMe)
                    IsNewCommentVisibleByOnlyOne = true;
                return !IsMe;
            }
        }

        public string OwnerDisplayName
        {
            get { return _ownerDisplayName; }
            set
            {
                _ownerDisplayName = value;
                RaisePropertyChanged("OwnerDisplayName");
            }
        }

        private EActionType _actionType = EActionType.UNDEFINED;
        public EActionType ActionType
        {
            get { return _actionType; }
            set 
            { 
                _actionType = value;
                RaisePropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// UNDEFINED and HINDENKEY load every enabled category; any other action type makes _onLoad
        /// use the call-type filters instead.
        /// </summary>
        public bool ShowAll
        {
            get
            {
                if (_actionType == EActionType.UNDEFINED || _actionType == EActionType.HINDENKEY )
                    return true;
                return false;
            }
        }

        /// <summary>
        /// These category filters write through to the saved options, so the choice applies to
        /// every instance and is persisted; each change then clears, reloads and refreshes the
        /// title.
        /// </summary>
        public bool DisplayCallLog
        {
            get { return COptions.Instance.EventLogOptions.DisplayCallLog; }
            set 
            {
                COptions.Instance.EventLogOptions.DisplayCallLog = value;
                COptions.Instance.Save();
                onClear();
                onLoad();
                RaisePropertyChanged("DisplayCallLog");
                RaisePropertyChanged("DisplayTitle");
            }
        }
        public bool DisplayChat
        {
            get { return COptions.Instance.EventLogOptions.DisplayChat; }
            set 
            {
                COptions.Instance.EventLogOptions.DisplayChat = value;
                COptions.Instance.Save();
                onClear();
                onLoad();
                RaisePropertyChanged("DisplayChat");
                RaisePropertyChanged("DisplayTitle");
            }
        }
        public bool DisplayVoicemail
        {
            get { return COptions.Instance.EventLogOptions.DisplayVoiceMail; }
            set 
            {
                COptions.Instance.EventLogOptions.DisplayVoiceMail = value;
                COptions.Instance.Save();
                onClear();
                onLoad();
                RaisePropertyChanged("DisplayVoicemail");
                RaisePropertyChanged("DisplayTitle");
            }
        }
        public bool DisplayMessages
        {
            get { return COptions.Instance.EventLogOptions.DisplayMessages; }
            set 
            {
                COptions.Instance.EventLogOptions.DisplayMessages = value;
                COptions.Instance.Save();
                onClear();
                onLoad();
                RaisePropertyChanged("DisplayMessages");
                RaisePropertyChanged("DisplayTitle");
            }
        }
        public bool DisplaySMS
        {
            get { return COptions.Instance.EventLogOptions.DisplaySMS; }
            set 
            {
                COptions.Instance.EventLogOptions.DisplaySMS = value;
                COptions.Instance.Save();
                onClear();
                onLoad();
                RaisePropertyChanged("DisplaySMS");
                RaisePropertyChanged("DisplayTitle");
            }
        }

        /// <summary>
        /// Joins the names of the enabled categories with ", " in a fixed order. For example, notes
        /// and chat enabled give "Notes, Chat" in the current language. When none or all five are
        /// enabled the title falls back to the single AllNotes text.
        /// </summary>
        public string DisplayTitle
        {
            get
            {
                string title = string.Empty;

                if (DisplayMessages)
                {
                    if (!string.IsNullOrWhiteSpace(title))
                        title += ", ";
                    title += Language.Notes;
                }
                if (DisplaySMS)
                {
                    if (!string.IsNullOrWhiteSpace(title))
                        title += ", ";
                    title += Language.SMS;
                }
                if (DisplayChat)
                {
                    if (!string.IsNullOrWhiteSpace(title))
                        title += ", ";
                    title += Language.Chat;
                }
                if (DisplayVoicemail)
                {
                    if (!string.IsNullOrWhiteSpace(title))
                        title += ", ";
                    title += Language.VoiceMail;
                }
                if (DisplayCallLog)
                {
                    if (!string.IsNullOrWhiteSpace(title))
                        title += ", ";
                    title += Language.CallLog;
                }
                // Both the empty case and the all-enabled case use the same AllNotes text.
                if (string.IsNullOrWhiteSpace(title) || (DisplayCallLog && DisplayChat && DisplayVoicemail && DisplayMessages && DisplaySMS))
                    title = Language.AllNotes;

                return title;
            }
        }

        public CDocumentsToDisplay CurrentDocument
        {
            get { return _currentDocument; }
            set
            {
                _currentDocument = value;
                RaisePropertyChanged("CurrentDocument");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts a page load on a thread-pool task so the caller, often a property setter on the
        /// UI thread, returns at once.
        /// </summary>
        private void onLoad()
        {
            Task.Factory.StartNew(() =>
            {
                lock (locker)
                {
                    _onLoad();
                }
            });
        }

        /// <summary>
        /// Appends param to a '|'-separated list only when enabled. For example, SMS and notes
        /// enabled and the rest off give "EMAIL|NOTE".
        /// </summary>
        private void addParam(ref string parameters, bool enabled, string param)
        {
            if (enabled)
            {
                if (!string.IsNullOrWhiteSpace(parameters))
                    parameters = parameters + "|";
                parameters = parameters + param;
            }
        }

        /// <summary>
        /// Loads the next page of ten documents, turns them into header and document rows and
        /// appends the visible ones. It runs at most one at a time through loadGate, and the gate
        /// is released in finally on every path, including the early returns.
        /// </summary>
        private async void _onLoad()
        {
            // Waiting here queues a second load behind the current one; that includes the reload
            // this method starts itself when a page has no visible rows.
            await loadGate.WaitAsync();
            try
            {
            // Captured after the gate is taken, so a clear that happens during the fetch is
            // detected by the check after the await.
            int version = _loadVersion;
            // Paging stops once the list holds more than 100 rows, headers included.
            if (this.DocumentsToDisplay.Count > 100)
                return;
            // The SMS filter is sent as the EMAIL action type; the order of these calls fixes the
            // order inside the filter string.
            string parameters = string.Empty;
            this.addParam(ref parameters, DisplaySMS, EActionType.EMAIL.ToString());
            this.addParam(ref parameters, DisplayMessages, EActionType.NOTE.ToString());
            this.addParam(ref parameters, DisplayCallLog, EActionType.DISPLAY_CALL.ToString());
            this.addParam(ref parameters, DisplayChat, EActionType.CHAT.ToString());
            this.addParam(ref parameters, DisplayVoicemail, EActionType.VOICEMAIL.ToString());

            ObservableCollection<CDocument> documents = null;
            // For the current user's own list the "my documents" query is used, and only in
            // ShowAll mode; otherwise documents stays null and the page adds nothing. For other
            // contacts ShowAll sends the category filter, and other modes query by call type,
            // first matching the all-calls case, then each single flag.
            if (ViewModelLocator.MyContact.PersonGuid == this._person.PersonGuid)
            {
                if (ShowAll)
                    documents = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetMyDocumentsWithAcls(ViewModelLocator.MyContact.Guid, this._person.PersonGuid, _page++, 10, parameters);
            }
            else if (ShowAll)
                documents = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetPersonDocumentsWithAcls(ViewModelLocator.MyContact.Guid, this._person.PersonGuid, this._page++, 10, parameters);
            else if (DisplayIncomingCall && DisplayOutgoingCall && DisplayMissedCall)
                documents = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetPersonDocumentsByTypeWithAcls(ViewModelLocator.MyContact.Guid, this._person.PersonGuid, this._page++, 10, EActionType.DISPLAY_CALL);
            else if (DisplayIncomingCall)
                documents = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetPersonDocumentsByTypeWithAcls(ViewModelLocator.MyContact.Guid, this._person.PersonGuid, this._page++, 10, EActionType.DIAL);
            else if (DisplayOutgoingCall)
                documents = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetPersonDocumentsByTypeWithAcls(ViewModelLocator.MyContact.Guid, this._person.PersonGuid, this._page++, 10, EActionType.EXEC);
            else if (DisplayMissedCall)
                documents = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetPersonDocumentsByTypeWithAcls(ViewModelLocator.MyContact.Guid, this._person.PersonGuid, this._page++, 10, EActionType.MISSED_CALL);

            // The list was cleared while this page was fetched; its rows belong to the old view.
            if (version != _loadVersion)
                return;

            // Each web-service document is copied into the extended type before rows are built; a
            // null result gives an empty list and no rows.
            List<CDocumentExt> tmp = new List<CDocumentExt>();
            if (documents != null)
                foreach (CDocument it in documents)
                    tmp.Add(CTools.CopyObject<CDocumentExt, CDocument>(it));

            CDocumentExt[] documentsTmp = tmp.ToArray();
            if (documentsTmp != null && documentsTmp.Length > 0)
            {
                bool anyVisible = false;
                List<CDocumentsToDisplay> docs = new List<CDocumentsToDisplay>();
                foreach (CDocumentExt document in documentsTmp)
                {
                    // Call entries without call details are skipped entirely and never become
                    // rows.
                    if (document.ActionType != EActionType.DISPLAY_CALL || document.Call != null)
                    {
                        if (document.ActionType == EActionType.DISPLAY_CALL && !document.Acls.Contains(ViewModelLocator.MyContact.Guid))
                            document.ShowComments = false;
                        if (document.ActionType == EActionType.CHAT)
                            document.ShowComments = false;

                        // GetInterval yields the date bucket for the creation time as start date,
                        // end date and bucket name; the name is the header's identity.
                        Tuple<DateTime, DateTime, string> interval = CDocumentDateManager.GetInterval(document.CreateOn);
                        // A header row is emitted only when the bucket changes from the previous
                        // document, across page boundaries too, so documents must arrive newest
                        // first for headers to appear once each.
                        if (this._lastExpander != interval.Item3)
                        {
                            this._lastExpander = interval.Item3;

                            CDocumentsToDisplay expand = new CDocumentsToDisplay();
                            expand.Expander = new CDocumentExpander();
                            expand.Expander.Name = interval.Item3;
                            expand.Expander.StartDate = interval.Item1;
                            expand.Expander.EndDate = interval.Item2;
                            expand.Documents = this;

                            docs.Add(expand);
                        }

                        CDocumentsToDisplay d = new CDocumentsToDisplay() { Document = document, Documents = this };
                        // Looks only in the already displayed list, so a header created earlier in
                        // this same batch is not found and its rows are shown.
                        CDocumentsToDisplay expander = DocumentsToDisplay.FirstOrDefault(u => u.IsExpander && u.Expander.Name == interval.Item3);
                        // A document whose header exists and is collapsed is parked in
                        // _documentsNoDisplay instead of being shown.
                        if (expander != null && !expander.Expander.IsExpanded)
                            _documentsNoDisplay.Add(d);
                        else
                        {
                            docs.Add(d);
                            anyVisible = true;
                        }
                    }
                }
                // If every row in this page was hidden under collapsed headers, nothing is
                // appended and the next page is requested instead, so scrolling can still reach
                // visible rows. An empty page ends loading without a retry.
                if (anyVisible)
                    DocumentsToDisplay.AddRangeWithCheckAccess(docs);
                else
                    onLoad();
            }
            // IsDocuments is raised through the dispatcher because this method runs off the UI
            // thread.
            Deployment.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.RaisePropertyChanged("IsDocuments");
            }));
            }
            finally
            {
                loadGate.Release();
            }
        }

        /// <summary>
        /// Replaces the "[-ServerName-]" placeholder in a stored picture URL with the configured
        /// server name; a null or empty URL gives the server's default person picture, or the
        /// company picture when isCompany is set.
        /// </summary>
        public static string GetPictureUrl(string url, bool isCompany = false)
        {
            string source = null;
            if (!string.IsNullOrEmpty(url))
                source = url.Replace("[-ServerName-]", ZenvoTec.Utils.CSettings.Instance.Servername);
            else if (isCompany)
                source = "http://" + ZenvoTec.Utils.CSettings.Instance.Servername + "/tws/TWS_Data/Pictures/defaultcompany.png";
            else
                source = "http://" + ZenvoTec.Utils.CSettings.Instance.Servername + "/tws/TWS_Data/Pictures/default.png";
            return source;
        }

        /// <summary>
        /// Raises change notifications for the three call filters, which their setters do not raise
        /// themselves; the work is posted to the dispatcher from a separate thread.
        /// </summary>
        private void refreshCallLogButton()
        {
            Thread thread = new Thread(new ThreadStart(() =>
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    RaisePropertyChanged("DisplayIncomingCall");
                    RaisePropertyChanged("DisplayOutgoingCall");
                    RaisePropertyChanged("DisplayMissedCall");
                });
            }));
            thread.Start();
        }
        #endregion

        #region Commands
        public RelayCommand<object> Command_LoadingRow { get; private set; }
        public RelayCommand<CDocumentsToDisplay> Command_Expand { get; private set; }
        public RelayCommand Command_Clear { get; private set; }
        public RelayCommand<string> Command_CreateNewDocument { get; private set; }
        public RelayCommand<CDocumentsToDisplay> Command_SetCurrentDocument { get; private set; }

        /// <summary>
        /// Row-loading callback used for paging: a row index in the last two positions triggers the
        /// next page. With 20 rows, max is 18, so loading row 19 calls onLoad. Any argument that is
        /// not RowEventArgs loads unconditionally.
        /// </summary>
        private void onLoadingRow(object obj)
        {
            if (obj is RowEventArgs)
            {
                RowEventArgs args = (RowEventArgs)obj;
                int max = this.DocumentsToDisplay.Count - 2;
                if (max < args.Index)
                    this.onLoad();
            }
            else
                this.onLoad();
        }

        /// <summary>
        /// Toggles a date header. Collapsing moves that bucket's document rows out of
        /// DocumentsToDisplay into _documentsNoDisplay; expanding puts them back directly under the
        /// header and removes them from the hidden list.
        /// </summary>
        private void onExpand(CDocumentsToDisplay document)
        {
            if (document.Expander != null && document.Expander.IsExpanded)
            {
                // Rows are matched by creation date against the header's start and end dates, not
                // by position.
                CDocumentsToDisplay[] docs = DocumentsToDisplay.Where(u => u.IsDocument && CDocumentDateManager.CompareDate(u.Document.CreateOn, document.Expander.StartDate, document.Expander.EndDate)).ToArray();
                foreach (CDocumentsToDisplay d in docs)
                    DocumentsToDisplay.RemoveWithCheckAccess(d);
                if (_documentsNoDisplay == null)
                    _documentsNoDisplay = new ObservableCollection<CDocumentsToDisplay>();
                _documentsNoDisplay.AddRange(docs);
                document.Expander.IsExpanded = false;
            }
            else
            {
                // The expand branch reads document.Expander without a null check, so the argument
                // must be a header row.
                CDocumentsToDisplay[] docs = _documentsNoDisplay.Where(u => u.IsDocument && CDocumentDateManager.CompareDate(u.Document.CreateOn, document.Expander.StartDate, document.Expander.EndDate)).ToArray();
                // Hidden rows are reinserted one after another just below the header, keeping the
                // order they had in the hidden list.
                int indexExpander = DocumentsToDisplay.IndexOf(document);
                for (int i = 0; i < docs.Count(); i++)
                    DocumentsToDisplay.InsertWithCheckAccess(i + indexExpander + 1, docs[i]);
                foreach (CDocumentsToDisplay doc in docs)
                    _documentsNoDisplay.Remove(doc);
                document.Expander.IsExpanded = true;
            }
            // If the list now ends in a header, with no documents after it, another page is loaded
            // so paging can go on. A trailing header named "Before" does not trigger this load.
            CDocumentsToDisplay last = DocumentsToDisplay.LastOrDefault();
            if (last != null && !last.IsDocument && last.Expander.Name != "Before")
                onLoad();
        }

        /// <summary>
        /// Resets the view for a fresh load. The version bump makes any in-flight _onLoad discard
        /// its page, and the page counter, last header name and both row lists go back to empty.
        /// </summary>
        private void onClear()
        {
            _loadVersion++;
            _page = 1;
            _lastExpander = string.Empty;
            _documentsNoDisplay.Clear();
            _documentsToDisplay.Clear();
        }

        /// <summary>
        /// Creates a note from the trimmed input and places it at the top of the list. Blank input
        /// does nothing, not even clearing NewComment.
        /// </summary>
        private async void onCreateNewDocument(string parameter)
        {
            parameter = parameter.Trim();

            if (!string.IsNullOrEmpty(parameter))
            {
                // The author's own guid is always in the ACL. "Everyone" adds the user's domain
                // guid, and "only one" adds the contact's guid when it has one; otherwise the note
                // is visible only to its author.
                ObservableCollection<string> acls = new ObservableCollection<string>();
                acls.Add(ViewModelLocator.MyContact.Guid);
                if (IsNewCommentVisibleByEveryone)
                    acls.Add(ViewModelLocator.MyContact.DomainGuid);
                else if (IsNewCommentVisibleByOnlyOne && !string.IsNullOrWhiteSpace(_person.Guid))
                    acls.Add(_person.Guid);
                // The note is created against the contact's person guid with the NOTE action type
                // and an empty title argument.
                CDocument document = await CWebServicesManager.Instance.SocialCollaboration.TWS_CreateNewDocument(ViewModelLocator.MyContact.Guid, _person.PersonGuid, null, EActionType.NOTE, string.Empty, parameter, acls);
                
                if (document != null)
                {
                    Tuple<DateTime, DateTime, string> interval = CDocumentDateManager.GetInterval(document.CreateOn);
                    // Reuses the header for the note's date bucket when it is already shown;
                    // otherwise a new header is created and placed first, since a new note is the
                    // newest entry.
                    CDocumentsToDisplay expand = DocumentsToDisplay.FirstOrDefault(u => u.IsExpander && u.Expander.Name == interval.Item3);
                    if (expand == null)
                    {
                        _lastExpander = interval.Item3;

                        expand = new CDocumentsToDisplay();
                        expand.Expander = new CDocumentExpander();
                        expand.Expander.Name = interval.Item3;
                        expand.Expander.StartDate = interval.Item1;
                        expand.Expander.EndDate = interval.Item2;
                        expand.Documents = this;

                        // Uses a plain Insert, so this path relies on the command running on the
                        // UI thread.
                        DocumentsToDisplay.Insert(0, expand);
                    }

                    CDocumentsToDisplay d = new CDocumentsToDisplay() { Document = CTools.CopyObject<CDocumentExt, CDocument>(document), Documents = this };
                    // Expands a collapsed header first, so the new note is not inserted among that
                    // header's hidden rows.
                    if (!expand.Expander.IsExpanded)
                        onExpand(expand);
                    // The note goes to index 1, right under the first row; this assumes the first
                    // row is the header of the note's own bucket. Because a header is always
                    // present by now, the clear-and-reload branch runs only if the list has been
                    // emptied.
                    if (DocumentsToDisplay.Count > 0)
                        DocumentsToDisplay.InsertWithCheckAccess(1, d);
                    else
                    {
                        onClear();
                        onLoad();
                    }
                }

                // Clears the input box after any attempt, including when the service returned no
                // document.
                this.NewComment = string.Empty;
            }
        }

        private void onSetCurrentDocument(CDocumentsToDisplay document)
        {
            this.CurrentDocument = document;
        }
        #endregion
    }
}
