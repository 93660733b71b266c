/*
 * Keeps the call log list of a caller screen: it pages call-log documents in from the
 * SocialCollaboration web service into DocumentsToDisplay, filtered by three flags for incoming,
 * outgoing and missed calls. Scrolling near the end of the list calls startLoadPage, which appends
 * the next page of ten. Each received non-WebCall connection calls refresh, which puts new entries
 * at the top. Switching a filter, clearing or unloading increments _loadVersion, empties the list
 * and resets _page to 1, so any page still being fetched is dropped. The static _locker and
 * loadGate are shared by every instance, and the delete command removes rows by the GUIDs the
 * server returns.
 */
namespace ZenvoTec.ViewModels
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    using Telvirex.TWS.GenericClass;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using TWS_Constants;
    using TWS_Database;
    using TWS_Localizing.Languages;
    using System.Collections.ObjectModel;
    using ZenvoTec.ViewModels.CallerModels.Documents;
    using System.Collections.Specialized;
    using ZenvoTec.WebManager;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Windows.Controls.Theming;
    using ZenvoTec.WebManager.WebServices;
    using ZenvoTec.Utils;
    using Catel;
    using Catel.Data;
    using Newtonsoft.Json;
    using FluorineFx;
    using System.Threading.Tasks;

    #endregion


    public class CCallLog : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Set by the view's Loaded and Unloaded commands; onRefresh does nothing while it is
        /// false, but page loads do not check it.
        /// </summary>
        private bool isLoaded;

        /// <summary>The _documents.</summary>
        private ObservableCollection<CDocumentsToDisplay> _documentsToDisplay;


        /// <summary>The _search status.</summary>
        private EActionType currentActionType = EActionType.GetDocumentsCallLogsByType;

        /// <summary>
        /// Next page number onLoadPage asks for; it is post-incremented on each request and reset
        /// to 1 whenever the list is emptied.
        /// </summary>
        private int _page = 1;

        /// <summary>
        /// Static, so one page load at a time runs across all instances, not just within this one.
        /// </summary>
        private static System.Threading.SemaphoreSlim loadGate = new System.Threading.SemaphoreSlim(1, 1);
        /// <summary>
        /// Bumped whenever the list is emptied; onLoadPage compares it with the value it captured
        /// before fetching and drops its rows if they differ.
        /// </summary>
        private int _loadVersion;
       
        #endregion

        /// <summary>
        /// Wires the view commands and subscribes to call and language events through weak
        /// listeners, so those static-style sources do not keep this view model alive.
        /// </summary>
        public CCallLog()
        {
            this.Command_Loaded = new RelayCommand(onLoaded);
            this.Command_Unloaded = new RelayCommand(onUnloaded);
            this.Command_LoadingRow = new RelayCommand<object>(onLoadingRow);
            this.Command_Clear = new RelayCommand(onClear);
            this.Command_RemoveCallLog = new RelayCommand(onRemoveCallLog);

            // Reading DocumentsToDisplay here creates the backing collection, and the wrapper
            // raises DisplayMessageInfo on each add, remove or clear.
            var wrapper = new ChangeNotificationWrapper(DocumentsToDisplay);
            wrapper.CollectionChanged += onDocumentsToDisplayCollectionChanged;

            // WeakEventListener allows the garbage collector to collect the view model and 
            // as such forget any handlers still listening for the event
            // This is useful (and highly recommended) for events raised by a view model, application 
            // or event external from the view model
            WeakEventListener<CCallLog, ZenvoTec.EventManager.CEventParser, ZenvoTec
                    .Utils.CustomEventArgs.CallEventArgs>.SubscribeToWeakGenericEvent(
                    this, null, "OnCallEvent", this.onCallEvent);
            WeakEventListener<CCallLog, TWS_Localizing.LangHelper, EventArgs>.SubscribeToWeakGenericEvent(
                    this, null, "OnChangedLanguage", this.LangHelper_OnChangedLanguage);

        }

        /// <summary>
        /// Re-raises every localized text property so bindings read the strings again in the new
        /// language.
        /// </summary>
        public void LangHelper_OnChangedLanguage(object sender, EventArgs e)
        {
            RaisePropertyChanged("Title");
            RaisePropertyChanged("ToolTipIncomingCall");
            RaisePropertyChanged("ToolTipOutgoingCall");
            RaisePropertyChanged("ToolTipMissedCall");
            RaisePropertyChanged("ToolTipDeleteCall");
        }

        private void onLoaded()
        {
            this.isLoaded = true;
        }


        private void onUnloaded()
        {
            this.isLoaded = false;
            // Increment before clearing so a page fetch still in flight sees a new version and
            // discards its results instead of refilling the unloaded view.
            _loadVersion++;
            DocumentsToDisplay.Clear();
            this._page = 1;
        }

        /// <summary>
        /// For every connection in the event that is not a WebCall and has reached Received, asks
        /// the locator's CallLog to refresh; two matching connections mean two refreshes, and the
        /// GUID check in onRefresh keeps rows already shown from being added twice.
        /// </summary>
        public void onCallEvent(object sender, ZenvoTec.Utils.CustomEventArgs.CallEventArgs e)
        {
            CGenericCCo _oGenericCCO = e.GenericCCo;
            foreach (CGenericConnection item in _oGenericCCO.m_Connections)
            {
                if (item.m_mediaType != EMediaType.WebCall)
                {
                    if (item.m_currentState == EConnectionState.Received)
                    {
                        ViewModelLocator.Instance.Caller.CallLog.refresh();
                    }
                }
            }

        }

        #region Properties
        /// <summary>Gets or sets the documents.</summary>
        public ObservableCollection<CDocumentsToDisplay> DocumentsToDisplay
        {
            get
            {
                // Lazily created, so the property never returns null even if the setter was never
                // used.
                if (this._documentsToDisplay == null)
                {
                    this._documentsToDisplay = new ObservableCollection<CDocumentsToDisplay>();
                }

                return this._documentsToDisplay;
            }

            set
            {
                this._documentsToDisplay = value;
            }
        }

        /// <summary>
        /// True when the list is empty, used to show the no-entries message; raised from the
        /// collection wrapper and after loads and deletes.
        /// </summary>
        public bool DisplayMessageInfo
        {
            get
            {
                if (DocumentsToDisplay.Count == 0)
                {
                    return true;
                }

                return false;
            }
        }

        private bool _displayIncomingCall = true;
        public bool DisplayIncomingCall
        {
            get
            {
                return _displayIncomingCall;
            }
            // The assigned value is ignored: the setter acts as a toggle. If any other filter is
            // on, the other two are switched off and only incoming calls show; if both others were
            // already off, all three are switched back on. The three setters together keep the
            // flags at either all true or exactly one true.
            set
            {
                // Example: all three on, click incoming, outgoing and missed become false and only
                // incoming remains; click incoming again, both were false, so all three return to
                // true.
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

                _displayIncomingCall = true;
                setDisplayCall();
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
                // Same toggle as DisplayIncomingCall, centred on outgoing calls: narrows to
                // outgoing only, or widens back to all when outgoing was already alone.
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
                setDisplayCall();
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
                // Same toggle centred on missed calls.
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
                setDisplayCall();
            }
        }

        /// <summary>
        /// Tells the user what a click will do: show only incoming when other filters are on, or
        /// show all when incoming is already the only one.
        /// </summary>
        public string ToolTipIncomingCall
        {
            get
            {
                if (_displayOutgoingCall || _displayMissedCall)
                {
                    return Language.CallLogMessage_DisplayIncomingCall;
                }
                else
                {
                    return Language.CallLogMessage_DisplayAll;
                }
            }
        }

        public string ToolTipOutgoingCall
        {
            get
            {
                if (_displayIncomingCall || _displayMissedCall)
                {
                    return Language.CallLogMessage_DisplayOutgoingCall;
                }
                else
                {
                    return Language.CallLogMessage_DisplayAll;
                }
            }
        }

        public string ToolTipMissedCall
        {
            get
            {
                if (_displayIncomingCall || _displayOutgoingCall)
                {
                    return Language.CallLogMessage_DisplayMissedCall;
                }
                else
                {
                    return Language.CallLogMessage_DisplayAll;
                }
            }
        }

        /// <summary>
        /// Checks the all-filters case first, then the single flags in the same order as Title,
        /// onLoadPage and onRemoveCallLog, so the text matches the delete type that onRemoveCallLog
        /// sends.
        /// </summary>
        public string ToolTipDeleteCall
        {
            get
            {
                if (_displayIncomingCall && _displayOutgoingCall && _displayMissedCall)
                {
                    return Language.CallLogMessage_DeleteAll;
                }
                else if (_displayIncomingCall)
                {
                    return Language.CallLogMessage_DeleteIncomingCall;
                }
                else if (_displayOutgoingCall)
                {
                    return Language.CallLogMessage_DeleteOutgoingCall;
                }
                else if (_displayMissedCall)
                {
                    return Language.CallLogMessage_DeleteMissedCall;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same precedence as ToolTipDeleteCall: all three flags give the all-calls title,
        /// otherwise the first flag that is set picks the title.
        /// </summary>
        public string Title
        {
            get
            {
                if (_displayIncomingCall && _displayOutgoingCall && _displayMissedCall)
                {
                    return Language.CallLogTitle_AllCalls;
                }
                else if (_displayIncomingCall)
                {
                    return Language.CallLogTitle_IncomingCalls;
                }
                else if (_displayOutgoingCall)
                {
                    return Language.CallLogTitle_OutgoingCalls;
                }
                else if (_displayMissedCall)
                {
                    return Language.CallLogTitle_MissedCalls;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Static, so refresh and page loads of every instance share it; it is held only until the
        /// async method reaches its first await.
        /// </summary>
        private static object _locker = new object();
        private bool _enableButton = true;
        /// <summary>
        /// Set to false by setDisplayCall while the list is rebuilt and set back to true on the
        /// dispatcher when onLoadPage finishes, whether or not the load worked.
        /// </summary>
        public bool EnableButton
        {
            get
            {
                return _enableButton;
            }
            set
            {
                _enableButton = value;
                RaisePropertyChanged("EnableButton");
            }
        }
        public bool CanDeleteCallLog
        {
            get
            {
                CMiniParameter parameter = ViewModelLocator.Instance.Datas.UserProfile.Parameters.FirstOrDefault(u => u.Name == "CanDeleteCallLog");
                // A missing profile parameter means deleting is allowed.
                if (parameter == null)
                {
                    return true;
                }
                else
                {
                    // Boolean.Parse accepts only true or false text, case-insensitive, and throws
                    // FormatException for anything else.
                    return Boolean.Parse(parameter.Value);
                }
            }
        }

        #endregion

        /// <summary>The refresh.</summary>
        private void refresh()
        {
            // Runs onRefresh on a pool thread under _locker; because onRefresh is async void, the
            // lock covers only the part before its first await.
            Task.Factory.StartNew(() =>
            {
                lock (_locker)
                {
                    onRefresh();
                }
            });
        }

        /// <summary>The on refresh.</summary>
        private async void onRefresh()
        {
            try
            {
                // Skips the fetch when the view is not loaded, so events arriving while unloaded
                // add nothing.
                if (this.isLoaded)
                {

                    // Always asks for page 1 with 15 entries using the current filter's action
                    // type, to pick up the newest entries without touching _page.
                    ObservableCollection<CDocument> oDocuments = await
                        CWebServicesManager.Instance.SocialCollaboration.TWS_GetMyDocumentsByTypeWithAcls(
                            ViewModelLocator.MyContact.Guid, ViewModelLocator.MyContact.PersonGuid, 1,
                            15, currentActionType);

                    var documents = new List<ZenvoTec.ViewModels.CallerModels.Documents.CDocumentExt>();

                    foreach (var doc in oDocuments)
                    {
                        documents.Add(CTools.CopyObject<ZenvoTec.ViewModels.CallerModels.Documents.CDocumentExt, CDocument>(doc));
                    }

                    var documentsArray = documents.ToArray();
                    
                    ObservableCollection<CDirectory> directories =
                        await
                        CWebServicesManager.Instance.User.TWS_GetMyDirectories(
                            ViewModelLocator.Instance.Datas.Token.Guid);

                    // A WebCallProfil directory marks every fetched document as having a favorite
                    // directory.
                    if (directories.Any(u => u.ServerType == EDirectoryServerType.WebCallProfil))
                    {
                        // Update all favorite directories
                        documents.ForEach(u => u.ExistsFavoriteDirectory = true);
                    }

                    if (documentsArray != null)
                    {
                        // Walks the page in reverse and inserts each new entry at index 0, so the
                        // server order is kept at the top: for A, B, C it inserts C, then B, then
                        // A, leaving A, B, C.
                        foreach (var document in documentsArray.Reverse())
                        {
                            // Entries already shown, matched by document GUID, are skipped, so a
                            // refresh adds only calls that are not yet listed.
                            if (DocumentsToDisplay.FirstOrDefault(u => u.Document.Guid == document.Guid) == null)
                            {
                                // Documents flagged IsOpen are never shown, both here and in
                                // onLoadPage.
                                if (!document.IsOpen)
                                {
                                    var element = new CDocumentsToDisplay()
                                    {
                                        Document = document,
                                    };

                                    DocumentsToDisplay.InsertWithCheckAccess(0, element);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>The start load page.</summary>
        private void startLoadPage()
        {
            Task.Factory.StartNew(() =>
            {
                lock (_locker)
                {
                    onLoadPage();
                }
            });
        }

        /// <summary>The on load page.</summary>
        private async void onLoadPage()
        {
            // The lock in startLoadPage is released at the first await, so the gate keeps one page
            // load at a time until it has been appended.
            await loadGate.WaitAsync();
            // Captured after entering the gate, so a clear made while waiting for the gate is
            // already counted and does not discard this load.
            int version = _loadVersion;
            try
            {
                try
                {
                    // Maps the flags to the server action type with the same precedence as Title;
                    // if no flag is set the previous action type is kept.
                    if (_displayIncomingCall && _displayMissedCall && _displayOutgoingCall)
                    {
                        this.currentActionType = EActionType.GetDocumentsCallLogsByType;
                    }
                    else if (_displayIncomingCall)
                    {
                        this.currentActionType = EActionType.GetDocumentsIncCallLogsByType;
                    }
                    else if (_displayOutgoingCall)
                    {
                        this.currentActionType = EActionType.GetDocumentsOutCallLogsByType;
                    }
                    else if (_displayMissedCall)
                    {
                        this.currentActionType = EActionType.GetDocumentsMissedCallLogsByType;
                    }

                    // Requests ten entries; _page++ sends the current page and then advances it,
                    // so the first load after a reset asks for page 1 and leaves _page at 2.
                    ObservableCollection<CDocument> oDocuments = await
                        CWebServicesManager.Instance.SocialCollaboration.TWS_GetMyDocumentsByTypeWithAcls(
                            ViewModelLocator.MyContact.Guid, ViewModelLocator.MyContact.PersonGuid, _page++,
                            10, currentActionType);

                    // An empty or null page appends nothing, but the finally block still releases
                    // the gate and re-enables the buttons.
                    if (oDocuments != null && oDocuments.Count > 0)
                    {
                        var documents = new List<ZenvoTec.ViewModels.CallerModels.Documents.CDocumentExt>();

                        foreach (var doc in oDocuments)
                        {
                            documents.Add(CTools.CopyObject<ZenvoTec.ViewModels.CallerModels.Documents.CDocumentExt, CDocument>(doc));
                        }

                        var documentsArray = documents.ToArray();

                        ObservableCollection<CDirectory> directories = await
                            CWebServicesManager.Instance.User.TWS_GetMyDirectories(
                                ViewModelLocator.Instance.Datas.Token.Guid);

                        if (directories.Any(u => u.ServerType == EDirectoryServerType.WebCallProfil))
                        {
                            // Update all favorite directories
                            documents.ForEach(u => u.ExistsFavoriteDirectory = true);
                        }

                        // The list was cleared while this page was fetched; its rows belong to the old view.
                        if (version != _loadVersion)
                            return;

                        if (documentsArray != null && documentsArray.Length > 0)
                        {
                            var list = new List<CDocumentsToDisplay>();

                            foreach (var document in documentsArray)
                            {
                                // Unlike onRefresh, no GUID check is made here, because pages are
                                // appended in order after a reset to page 1.
                                if (!document.IsOpen)
                                {
                                    var element = new CDocumentsToDisplay()
                                    {
                                        Document = document,
                                    };
                                    list.Add(element);
                                }
                            }

                            // All rows of the page go in through one call, after the version
                            // check, so an outdated page never reaches the list.
                            DocumentsToDisplay.AddRangeWithCheckAccess(list);
                        }
                    }
                }
                catch (Exception ex)
                {
                    TWS_Logger.CLogger.Error(ex);
                }
            }
            finally
            {
                // Released in finally, so an exception or the early return for an outdated version
                // cannot leave later page loads waiting forever.
                loadGate.Release();
                // Marshalled to the UI dispatcher because this code may be running on a pool
                // thread after the awaits.
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    RaisePropertyChanged("DisplayMessageInfo");
                    EnableButton = true;
                });
            }
        }

        /// <summary>
        /// Called by each filter setter after the flags change; all the work is posted to the UI
        /// dispatcher so the collection and bindings are touched on the UI thread.
        /// </summary>
        private void setDisplayCall()
        {
            Task.Factory.StartNew(() =>
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    ClearCallLogNotification();

                    this.EnableButton = false;

                    // Increments the version before clearing so a page from the previous filter
                    // that is still being fetched is thrown away when it arrives.
                    _loadVersion++;
                    this.DocumentsToDisplay.ClearWithCheckAccess();
                    this._page = 1;

                    // Loads page 1 for the new filter; the buttons stay disabled until that load
                    // finishes.
                    startLoadPage();

                    RaisePropertyChanged("DisplayMessageInfo");

                    RaisePropertyChanged("DisplayIncomingCall");
                    RaisePropertyChanged("DisplayOutgoingCall");
                    RaisePropertyChanged("DisplayMissedCall");

                    RaisePropertyChanged("ToolTipIncomingCall");
                    RaisePropertyChanged("ToolTipOutgoingCall");
                    RaisePropertyChanged("ToolTipMissedCall");
                    RaisePropertyChanged("ToolTipDeleteCall");
                    RaisePropertyChanged("Title");
                });
            });
        }

        /// <summary>
        /// Handler for the wrapper set up in the constructor; it keeps the empty-list message in
        /// step with every collection change.
        /// </summary>
        private void onDocumentsToDisplayCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("DisplayMessageInfo");
        }

        /// <summary>
        /// Clears the missed-call notification only when missed calls are visible, that is, in the
        /// all view or the missed-only view.
        /// </summary>
        public void ClearCallLogNotification()
        {
            if (DisplayMissedCall)
            {
                ViewModelLocator.Instance.Caller.Notifications.ClearCallLog();
            }
        }

        #region Commands properties

        public RelayCommand Command_Loaded { get; private set; }

        public RelayCommand Command_Unloaded { get; private set; }

        public RelayCommand<object> Command_LoadingRow { get; private set; }

        public RelayCommand Command_Clear { get; private set; }

        public RelayCommand Command_RemoveCallLog { get; private set; }

        public RelayCommand Command_ClearCallLogNotification { get; private set; }

        #endregion //Commands properties

        #region Commands_Methods

        private void onLoadingRow(object obj)
        {
            if (obj is RowEventArgs)
            {
                RowEventArgs v_oRowEventArgs = (RowEventArgs)obj;
                // A new page is requested only when the row being loaded is the last one: with 10
                // rows the threshold is 8, so only index 9 starts a load.
                int v_iLoadThreshold = (DocumentsToDisplay.Count - 2);
                if (v_iLoadThreshold < v_oRowEventArgs.Index)
                {
                    startLoadPage();
                }
            }
            else
            {
                // Any argument that is not RowEventArgs, including null, starts a page load at
                // once.
                startLoadPage();
            }
        }

        private void onClear()
        {
            lock (_locker)
            {
                ClearCallLogNotification();
                // Increments the version so a page fetch still in flight does not refill the list
                // just cleared; the field is used directly because the constructor has already
                // created the collection.
                _loadVersion++;
                this._page = 1;
                _documentsToDisplay.ClearWithCheckAccess();
            }
        }

        private void onRemoveCallLog()
        {
            try
            {
                // Subscribed for each request and removed in onDeleteCallLogCompleted's finally,
                // so each delete is handled once.
                CWebServicesManager.Instance.SocialCollaboration.Client.TWS_DeleteCallLogCompleted += onDeleteCallLogCompleted;
                // Picks the delete type with the same precedence as ToolTipDeleteCall, so the
                // server deletes the calls the current filter shows.
                if (_displayIncomingCall && _displayOutgoingCall && _displayMissedCall)
                {
                    CWebServicesManager.Instance.SocialCollaboration.Client.TWS_DeleteCallLogAsync(ViewModelLocator.MyContact.Guid, ECallLogType.All);
                }
                else if (_displayIncomingCall)
                {
                    CWebServicesManager.Instance.SocialCollaboration.Client.TWS_DeleteCallLogAsync(ViewModelLocator.MyContact.Guid, ECallLogType.IncomingCalls);
                }
                else if (_displayOutgoingCall)
                {
                    CWebServicesManager.Instance.SocialCollaboration.Client.TWS_DeleteCallLogAsync(ViewModelLocator.MyContact.Guid, ECallLogType.OutgoingCalls);
                }
                else if (_displayMissedCall)
                {
                    CWebServicesManager.Instance.SocialCollaboration.Client.TWS_DeleteCallLogAsync(ViewModelLocator.MyContact.Guid, ECallLogType.MissedCalls);
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        private void onDeleteCallLogCompleted(object sender, ValnoVia.TWS_DeleteCallLogCompletedEventArgs e)
        {
            try
            {
                // The result holds the GUIDs the server deleted; a null result leaves the list as
                // it is.
                if (e.Result != null)
                {
                    // Iterates a ToList snapshot so rows can be removed from the live collection
                    // without breaking the enumeration.
                    DocumentsToDisplay.ToList().ForEach(
                        u =>
                        {
                            if (e.Result.Contains(u.Document.Guid))
                            {
                                DocumentsToDisplay.RemoveWithCheckAccess(u);
                            }
                        });
                }

                // In the all, incoming-only and missed-only views the call-log notification is
                // cleared as well; only the outgoing-only view leaves it.
                if (!_displayOutgoingCall)
                {
                    ViewModelLocator.Instance.Caller.Notifications.ClearCallLog();
                }
                RaisePropertyChanged("DisplayMessageInfo");

            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
            finally
            {
                // Always unsubscribes, even after an error, so a later delete does not run this
                // handler twice.
                CWebServicesManager.Instance.SocialCollaboration.Client.TWS_DeleteCallLogCompleted -= onDeleteCallLogCompleted;
            }
        }

        #endregion // Commands_Methods

    }
}
