/*
 * A view model for one conversation, which can be a call, a chat or both, listed among
 * ViewModelLocator.Instance.Conversations. The constructor builds the sub-objects it owns:
 * connection state, participants, search, tab window and call-button display. UpdateConnection is
 * where connection events arrive, and it pushes them through those sub-objects, the video tab, the
 * call buttons and the property notifications. When no participants remain, ResetConnection clears
 * the call and stops application sharing. Video, DTMF, mute, preview and sharing commands either
 * send XML-serialized commands through CEventPlugin or call the web-service toolkit, depending on
 * the monitored device type. A 2-second DispatcherTimer turns the call bar back on after
 * DisableCallBar is set.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using TWS_Logger;
using System.ComponentModel;
using TWS_Constants;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Catel.Data;
using System.Collections.Specialized;
using System.Threading;
using Catel;
using System.Windows.Threading;
using System.Windows;
using TWS_Localizing.Languages;
using ZenvoTec.ViewModels.Preferences;
using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using TWS_Database;
using ZenvoTec.WebManager;

namespace ZenvoTec.ViewModels.Conversations
{
    /// <summary>
    /// Dispose only stops the timer and detaches its Tick handler. The finalizer only reports the
    /// destruction to ViewModelLocator.Debug.
    /// </summary>
    public class CConversation : ViewModelBase, IDisposable
    {
        #region Variables
        // Gestion des combos sur les boutons de transf / conf
        private ObservableCollection<CMenuItem> _conversationToTransfer = null;
        /// <summary>
        /// Both menu collections are cleared and refilled on every getter read, so they reflect the
        /// other conversations at the moment they are read.
        /// </summary>
        private ObservableCollection<CMenuItem> _conversationToConference = null;

        // Timer pour réactiver les boutons au bout de 2 secondes si on a pas reçu le décrochage
        private System.Windows.Threading.DispatcherTimer timerToEnableButton = null;

        // Au clic sur le bouton de chat
        private bool _openByUser = false;

        // Utilisé pour passer le connectionId pour la gestion de l'application sharing
        public string associateVideoCallId;

        // Constructeur
        public CConversation()
        {
            // Paired with Debug.Destroy in the finalizer, under the same "CConversation" key.
            ViewModelLocator.Debug.Add("CConversation");
            
            // Participants must exist before the ChangeNotificationWrapper below is built on it.
            // The other sub-objects are read without null checks by UpdateConnection and
            // ResetConnection.
            _connectionState = new CConnectionState();
            _participants = new CParticipants();
            _search = new CConversationSearch();
            _conversationWindow = new CConversationWindow();
            _displayCallButtons = new CCallButtonDisplay();

            // If the constructor runs off the dispatcher thread, the timer is created only later,
            // when the queued call runs. Until then timerToEnableButton stays null.
            this.initTimer();

            // MàJ des boutons en fonction du collectionchanged
            ChangeNotificationWrapper wrapper = new ChangeNotificationWrapper(Participants);
            // Both handlers only call RefreshButton. Adding or removing a participant, or any
            // property change on one, therefore recomputes chat-button visibility and
            // IsOnlineParticipants.
            wrapper.CollectionItemPropertyChanged += wrapper_CollectionItemPropertyChanged;
            wrapper.CollectionChanged += wrapper_CollectionChanged;

            // Boutons
            this.Command_Loaded = new RelayCommand(this.onLoaded);
            // The bool selects the direction: true asks for video on the call, false stops it.
            this.Command_Video = new RelayCommand<bool>(this.onVideo);
            this.Command_AcceptVideo = new RelayCommand(this.onAcceptVideo);
            this.Command_RefuseVideo = new RelayCommand(this.onRefuseVideo);
            // The string is the DTMF digit or digits to send, routed by device type in onSendDTMF.
            this.Command_SendDTMF = new RelayCommand<string>(this.onSendDTMF);

            // Application sharing
            this.initApplicationSharing();
        }

        /// <summary>
        /// A DispatcherTimer ticks on the dispatcher of the thread that creates it. When called off
        /// the UI thread, this method re-queues itself through BeginInvoke so the timer is built
        /// there.
        /// </summary>
        private void initTimer()
        {
            // On est dans le dispatcher
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                // The timer is only created and wired here. Only the DisableCallBar setter starts
                // it, when the value becomes true.
                timerToEnableButton = new DispatcherTimer { Interval = new TimeSpan(0, 0, 2) };
                timerToEnableButton.Tick += new EventHandler(timerToEnableButton_Tick);
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        initTimer();
                    }
                );
            }
        }
        public void wrapper_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.RefreshButton();
        }
        public void wrapper_CollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RefreshButton();
        }
        /// <summary>
        /// Only records the destruction with ViewModelLocator.Debug. No resources are released
        /// here.
        /// </summary>
        ~CConversation()
        {
            ViewModelLocator.Debug.Destroy("CConversation");
        }
        /// <summary>
        /// Stopping first makes the timer fire once per Start. Setting DisableCallBar to false
        /// cannot restart it, because the setter starts the timer only for true.
        /// </summary>
        private void timerToEnableButton_Tick(object sender, EventArgs e)
        {
            try
            {
                timerToEnableButton.Stop();

                // This check guards the property write, marshalling it to the UI thread when the
                // tick arrives on another thread.
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    this.DisableCallBar = false;
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        this.DisableCallBar = false;
                    });
                }
            }
            catch (Exception ex)
            {
                // Errors while re-enabling are logged and not rethrown, so the timer's dispatcher
                // loop is not interrupted.
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Lists the other conversations this call can be transferred to. A conversation is kept
        /// when it is not a conference, has a different ConversationId, and both calls have
        /// IsEnabledActiveCall. Each kept conversation whose connection has users adds an item
        /// labelled with its first user's DisplayNameExt. Example: with conversations A (this), B
        /// (active call) and C (conference), only B is listed. UpdateConnection reads Count from
        /// this getter, which rebuilds the list each time.
        /// </summary>
        public ObservableCollection<CMenuItem> ConversationToTransfer {
            
            get {
                // The same collection instance is reused across reads, so a binding keeps seeing
                // the same object while its contents are replaced.
                if(_conversationToTransfer == null) _conversationToTransfer = new ObservableCollection<CMenuItem>();

                _conversationToTransfer.Clear();
                foreach (CConversation item in ViewModelLocator.Instance.Conversations)
                {
                    // The checks on this.ConnectionState are repeated for every item. The other
                    // conversation's ConnectionState is dereferenced without a null check.
                    if (item.IsConference == false && item.ConversationId != this.ConversationId && this.ConnectionState != null
                        && this.ConnectionState.IsEnabledActiveCall && item.ConnectionState.IsEnabledActiveCall)
                    {
                        // Duo, on conf avec une conversation
                        CTIParameters cti = new CTIParameters()
                        {
                            SourceConnection = this.ConnectionState.CurrentConnection,
                            DestinationConnection = item.ConnectionState.CurrentConnection,
                            Number = item.ConnectionState.CurrentConnection.m_Users != null ? item.ConnectionState.CurrentConnection.m_Users[0].m_publicUserNumber : "****"
                        };

                        // When m_Users is null, the CTIParameters above are built with the "****"
                        // number but no menu item is added.
                        if (item.ConnectionState.CurrentConnection.m_Users != null)
                        {
                            // Copies the first user into a CContactExt so its DisplayNameExt can
                            // label the menu item.
                            CContactExt contact = CTools.CopyObject<CContactExt, CContact>(item.ConnectionState.CurrentConnection.m_Users[0]);
                            
                            CMenuItem menuItem = new CMenuItem {Text = contact.DisplayNameExt, Parameter = cti, Action = new RelayCommand<CMenuItem>((c) =>
                            {
                                // The action reads the parameters back from the clicked item's
                                // Parameter, which holds the CTIParameters of this iteration.
                                ViewModelLocator.Instance.Datas.CTI.Command_TransferSipCallByDefaultDevice.Execute(c.Parameter as CTIParameters);
                            }) };
                            _conversationToTransfer.Add(menuItem);
                        }
                    }
                }
                return _conversationToTransfer;
            }
            // The setter only swaps the backing collection and raises nothing. The next getter
            // read clears and refills whichever collection was set.
            set
            {
                _conversationToTransfer = value;
            }
        }
        
        /// <summary>
        /// Uses the same filter and labelling as ConversationToTransfer. The difference is the
        /// action, which runs the CTI conference command instead of a transfer.
        /// </summary>
        public ObservableCollection<CMenuItem> ConversationToConference
        {
            get
            {
                if (_conversationToConference == null) _conversationToConference = new ObservableCollection<CMenuItem>();

                _conversationToConference.Clear();
                foreach (CConversation item in ViewModelLocator.Instance.Conversations)
                {
                    if (item.IsConference == false &&  item.ConversationId != this.ConversationId && this.ConnectionState != null
                        && this.ConnectionState.IsEnabledActiveCall && item.ConnectionState.IsEnabledActiveCall)
                    {
                        // Duo, on conf avec une conversation
                        CTIParameters cti = new CTIParameters()
                        {
                            SourceConnection = this.ConnectionState.CurrentConnection,
                            DestinationConnection = item.ConnectionState.CurrentConnection,
                            Number = item.ConnectionState.CurrentConnection.m_Users != null ? item.ConnectionState.CurrentConnection.m_Users[0].m_publicUserNumber : "****"
                        };

                        if (item.ConnectionState.CurrentConnection.m_Users != null)
                        {
                            CContactExt contact = CTools.CopyObject<CContactExt, CContact>(item.ConnectionState.CurrentConnection.m_Users[0]);
                            CMenuItem menuItem = new CMenuItem();
                            menuItem.Text = contact.DisplayNameExt;
                            menuItem.Parameter = cti;
                            menuItem.Action = new RelayCommand<CMenuItem>((c) =>
                            {
                                // The lambda runs the conference command with the cti object
                                // captured from this loop iteration.
                                ViewModelLocator.Instance.Datas.CTI.Command_ConferenceCall.Execute(cti);    
                            });
                            _conversationToConference.Add(menuItem);
                        }
                    }
                }
                return _conversationToConference;
            }
            set
            {
                _conversationToConference = value;
            }
        }

        /// <summary>
        /// Runs the same default-device SIP transfer that the transfer menu items run, using the
        /// CTIParameters stored in the item.
        /// </summary>
        private void onSipTransfer(CMenuItem item)
        {
            ViewModelLocator.Instance.Datas.CTI.Command_TransferSipCallByDefaultDevice.Execute(item.Parameter as CTIParameters);
        }

        /// <summary>
        /// Il faut virer les events du timer
        /// </summary>
        public void Dispose()
        {
            // Removing with a new delegate works because delegate equality compares target and
            // method, so this detaches the handler added in initTimer.
            timerToEnableButton.Stop();
            timerToEnableButton.Tick -= new EventHandler(timerToEnableButton_Tick);
        }
        /// <summary>
        /// ForceOpenConversation sets this to true. HideWindow then returns false unless a ringing
        /// rule applies first.
        /// </summary>
        public bool OpenByUser 
        {
            get { return _openByUser; }
            set 
            {
                _openByUser = value; 
                this.RaisePropertyChanged("OpenByUser");
            }
        }
        #endregion

        #region Properties

        // windows cachée ou non sur la liste des conversation
        private bool _hideWindow = false;
        /// <summary>
        /// The getter is computed and can ignore the stored value. Rules apply in order: no
        /// ConnectionState gives the stored value; a ringing incoming call is hidden; a ringing
        /// outgoing call is hidden when DisplayCallControlInSidebar is set; a user-opened
        /// conversation is shown; a video or voice-video call is shown; the sidebar preference
        /// hides; otherwise the stored value. Example: an established voice call, not opened by the
        /// user, with the sidebar preference on, returns true. Any exception, including a null
        /// CurrentConnection after ResetConnection, returns false.
        /// </summary>
        public bool HideWindow 
        {
            get
            {
                try
                {
                    if (this.ConnectionState == null)
                    {
                        return _hideWindow;
                    }

                    if (this.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Ringing && this.ConnectionState.CurrentConnection.m_connectionDirection == EConnectionDirection.Incoming)
                    {
                        return true;
                    }

                    if (this.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Ringing && this.ConnectionState.CurrentConnection.m_connectionDirection == EConnectionDirection.Outgoing && ViewModelLocator.Preferences.General.DisplayCallControlInSidebar)
                    {
                        return true;
                    }

                    if (this.OpenByUser)
                    {
                        return false;
                    }
                    
                    // cas de la visio
                    if (this.ConnectionState.CurrentConnection.m_mediaType == EMediaType.Video || this.ConnectionState.CurrentConnection.m_mediaType == EMediaType.Voice_Video)
                    {
                        return false;
                    }

                    if (ViewModelLocator.Preferences.General.DisplayCallControlInSidebar)
                    {
                        return true;
                    }

                    return _hideWindow;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    return false;
                }
            }
            set
            {
                _hideWindow = value;
                // The setter's notification tells the view to re-read the getter, which may return
                // a different value than the one just stored.
                this.RaisePropertyChanged("HideWindow");
            } 
        }

        // Affiche un message d'erreur
        private bool _showWaitMessage = false;
        /// <summary>
        /// UpdateConnection sets this to false whenever the connection state has no active call
        /// enabled.
        /// </summary>
        public bool ShowWaitMessage 
        {
            get { return _showWaitMessage; }
            set
            {
                _showWaitMessage = value;
                this.RaisePropertyChanged("ShowWaitMessage");
            } 
        }

        private string _waitMessage = null;
        public string WaitMessage 
        {
            get { return _waitMessage; }
            set 
            {
                _waitMessage = value;
                this.RaisePropertyChanged("WaitMessage");
            } 
        }

        // titre de la conversation
        private string _title = null;
        /// <summary>
        /// Recomputed on every read, and the result is written to _title. Other conversations use
        /// that cached value when they count duplicate titles.
        /// </summary>
        public string Title
        {
            get
            {
                _title = string.Empty;
                // One participant with a contact gives that contact's DisplayNameExt. More than
                // one participant gives Language.Conference. Zero participants, or one without a
                // contact, gives Language.Unknown.
                if (this.Participants != null && this.Participants.Count == 1 && this.Participants[0].Contact != null)
                {
                    _title = this.Participants[0].Contact.DisplayNameExt;
                }
                else if (this.Participants != null && this.Participants.Count > 1)
                {
                    _title = Language.Conference;
                }
                else
                {
                    _title = Language.Unknown;
                }

                // The count includes this conversation. Example: if two conversations have the
                // cached title "Unknown", this returns "Unknown (1)". The other conversation's
                // _title is only refreshed when its own Title is read.
                int count = ViewModelLocator.Instance.Conversations.Count(u => u._title == _title);
                if (count > 1)
                    return _title + " (" + (count - 1) + ")";
                else
                    return _title;
            }
        }

        // identifiant de la conversation 
        private string _conversationId = null;
        public string ConversationId
        {
            get { return _conversationId; }
            set
            {
                _conversationId = value;
                this.RaisePropertyChanged("ConversationId");
            }
        }

        // type de la conversation (Call/Chat)
        private CONVERSATION_TYPE _conversationType = CONVERSATION_TYPE.Call;
        public CONVERSATION_TYPE ConversationType
        {
            get { return _conversationType; }
            set
            {
                _conversationType = value;
                this.RaisePropertyChanged("ConversationType");
            }
        }

        /// <summary>
        /// Condition d'affichage du bouton dans la liste des conversation
        /// </summary>
        public bool DisplayConversationButton
        {
            // Constant. The button is shown for every conversation.
            get
            {
                return true;
            }
        }
        private CConnectionState _connectionState;
        /// <summary>
        /// UpdateConnection and ResetConnection change this instance in place. Replacing it through
        /// the setter would not re-wire anything else.
        /// </summary>
        public CConnectionState ConnectionState
        {
            get { return _connectionState; }
            set
            {
                _connectionState = value;
                this.RaisePropertyChanged("ConnectionState");
            }
        }

        // partcipants de la conversation
        private CParticipants _participants = null;
        /// <summary>
        /// The setter raises no notification. The ChangeNotificationWrapper from the constructor
        /// keeps watching the original instance, not a replacement.
        /// </summary>
        public CParticipants Participants
        {
            get { return _participants; }
            set { _participants = value; }
        }

        // recherche dans la conversation
        private CConversationSearch _search = null;
        /// <summary>
        /// Each read reloads IgnoreGuids from Participants.GetPoepleGuids(), so the search always
        /// carries the current participants' guids.
        /// </summary>
        public CConversationSearch Search{
            get
            {
                if(this.Participants != null)
                {
                    _search.IgnoreGuids = this.Participants.GetPoepleGuids();
                }
                return _search;
            }
            set{
                _search = value;   
            }
        }

        // représente les onglets de la conversations
        private CConversationWindow _conversationWindow = null;
        public CConversationWindow ConversationWindow
        {
            get
            {
                return _conversationWindow;
            }
            set
            {
                _conversationWindow = value;
                this.RaisePropertyChanged("ConversationWindow");
            }
        }
        
        // liste des bi qui seront rempli si un document est partagé dans la conversation
        private CDocumentsViewModel _documents = null;
        /// <summary>
        /// Created once, on first read, from the first participant's contact. At least one
        /// participant must exist at that point. Later participant changes do not rebuild it.
        /// </summary>
        public CDocumentsViewModel Documents
        {
            get
            {
                if(this._documents == null)
                    this._documents = new CDocumentsViewModel(this.Participants[0].Contact);
                return _documents; 
            }
            set
            {
                _documents = value;
                this.RaisePropertyChanged("Documents");
            }
        }
        
        // pour les bi CallLog
        private CDocumentsViewModel _callLog = null;
        /// <summary>
        /// Lazily created like Documents. IsAuthorizeNote and ActionType are reapplied on every
        /// read, so an instance assigned through the setter gets them too.
        /// </summary>
        public CDocumentsViewModel CallLog
        {
            get
            {
                if (_callLog == null)
                    _callLog = new CDocumentsViewModel(Participants[0].Contact);
                _callLog.IsAuthorizeNote = false;
                _callLog.ActionType = EActionType.CallLog;
                return _callLog;
            }
            set
            {
                _callLog = value;
                this.RaisePropertyChanged("CallLog");
            }
        }

        // objet pour la gestion du chat
        private CRoom _room = null;
        /// <summary>
        /// Setting a room subscribes this conversation to the new room's PropertyChanged through
        /// onMessage, before the Room notification is raised.
        /// </summary>
        public CRoom Room
        {
            get { return _room; }
            set
            {
                _room = value;
                this.onMessage();
                this.RaisePropertyChanged("Room");
            }
        }

        // display call buttons
        private CCallButtonDisplay _displayCallButtons;
        public CCallButtonDisplay DisplayCallButtons
        {
            get
            {
                return _displayCallButtons;
            }
            set
            {
                _displayCallButtons = value;
                this.RaisePropertyChanged("DisplayCallButtons");
            }
        }

        // webcam
        private bool _displayWebcamButtons = false;
        /// <summary>
        /// When the user's own contact has no Video capability, any assigned value is forced to
        /// false. DisplayPopupAction is raised as well because it depends on this value.
        /// </summary>
        public bool DisplayWebcamButtons
        {
            get { return _displayWebcamButtons; }
            set
            {
                if (!ViewModelLocator.MyContact.Video)
                {
                    _displayWebcamButtons = false;
                }
                else
                {
                    _displayWebcamButtons = value;
                }

                this.RaisePropertyChanged("DisplayWebcamButtons");
                this.RaisePropertyChanged("DisplayPopupAction");
            }
        }

        /// <summary>
        /// Computed: true when webcam buttons are shown or the call-button display offers pickup.
        /// UpdateConnection and the DisplayWebcamButtons setter raise it.
        /// </summary>
        public bool DisplayPopupAction
        {
            get
            {
                if(DisplayWebcamButtons)
                {
                    return true;
                }
                if (DisplayCallButtons != null && DisplayCallButtons.DisplayPickUpButton)
                {
                    return true;
                }
                return false;
            }
        }

        // gestion du panel dtmf
        private bool _displayDtmfPanel = false;
        public bool DisplayDtmfPanel 
        {
            get { return _displayDtmfPanel; }
            set 
            {
                _displayDtmfPanel = value;
                this.RaisePropertyChanged("DisplayDtmfPanel");
            } 
        }
        private bool _disableCallBar = false;
        /// <summary>
        /// Setting true starts the 2-second timer, whose tick sets this back to false. Setting
        /// false does not stop a running timer. Example: onDisableCallBar sets true, and 2 seconds
        /// later the tick re-enables the bar unless UpdateConnection has already cleared it.
        /// EnableCallBar is its negation, so both are raised.
        /// </summary>
        public bool DisableCallBar 
        {
            get { return _disableCallBar; }
            set 
            {
                _disableCallBar = value;
                if(_disableCallBar)
                    this.timerToEnableButton.Start();
                
                this.RaisePropertyChanged("DisableCallBar");
                this.RaisePropertyChanged("EnableCallBar");
            }
        }
        public bool EnableCallBar
        {
            get { return !_disableCallBar; }             
        }

        /// <summary>
        /// In this class only onDisableCallBar writes it, setting it to true. The 2-second timer
        /// does not clear it.
        /// </summary>
        private bool _masterCallBardisable = false;
        public bool MasterCallBarDisable 
        {
            get { return _masterCallBardisable; }
            set
            {
                _masterCallBardisable = value;
                this.RaisePropertyChanged("MasterCallBarDisable");
            } 
        }

        /// <summary>
        /// onVideo sets this to false when video is requested in a conference.
        /// </summary>
        private bool _enableMyVideoPreview = true;
        public bool EnableMyVideoPreview
        {
            get { return _enableMyVideoPreview; }
            set
            {
                _enableMyVideoPreview = value;
                this.RaisePropertyChanged("EnableMyVideoPreview");
            }
        }

        /// <summary>
        /// UpdateConnection sets this to true exactly when the incoming connection is Established,
        /// and to false otherwise.
        /// </summary>
        private bool _enableVideoPreview = true;
        public bool EnableVideoPreview
        {
            get { return _enableVideoPreview; }
            set
            {
                _enableVideoPreview = value;
                this.RaisePropertyChanged("EnableVideoPreview");
            }
        }

        private bool _isActivatedMicro = true;
        public bool IsActivatedMicro
        {
            get { return _isActivatedMicro; }
            set
            {
                _isActivatedMicro = value;
                this.RaisePropertyChanged("IsActivatedMicro");
            }
        }

        /// <summary>
        /// Shown only on a softphone device with an Established current connection.
        /// UpdateConnection raises its notification after each update, because nothing else changes
        /// it.
        /// </summary>
        public bool IsVisibleMicroButton
        {
            get
            {
                if (
                    ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.Softphone
                    && this.ConnectionState != null
                    && this.ConnectionState.CurrentConnection != null
                    && this.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Established)
                {
                    return true;
                }
                return false;
            }
        }
        
        // Doit afficher que le fait de pas pouvoir toucher le bouton de fermeture est temporaire
        private bool _displayMessageToClose = false;
        /// <summary>
        /// Command_DontClose clears this flag.
        /// </summary>
        public bool DisplayMessageToClose
        {
            get { return _displayMessageToClose; }
            set 
            {
                _displayMessageToClose = value;
                this.RaisePropertyChanged("DisplayMessageToClose");
            }
        }

        private bool _topMost = false;
        public bool TopMost
        {
            get { return _topMost; }
            set
            {
                _topMost = value;
                this.RaisePropertyChanged("TopMost");
            }
        }

        // indique si tous les participants du call sont actifs pour le chat
        private bool _isOnlineParticipants = false;
        /// <summary>
        /// Written by RefreshButton from the chat permission and availability of the participants
        /// and of the user's own contact.
        /// </summary>
        public bool IsOnlineParticipants
        {
            get { return _isOnlineParticipants; }
            set
            {
                _isOnlineParticipants = value;
                this.RaisePropertyChanged("IsOnlineParticipants");
            }
        }

        // on force la sauvegarde du chat
        // on a toujours besoin d'ouvrir la fenetre de chat
        private bool _forceSaveChat = false;
        /// <summary>
        /// Stored without change notification, so bindings do not see updates.
        /// </summary>
        public bool ForceSaveChat
        {
            get
            {
                return _forceSaveChat;
            }
            set
            {
                _forceSaveChat = value;
            }
        }
        
        // permet d'avoir un certain design si conférence
        private bool _isConference = false;
        /// <summary>
        /// Conferences are excluded from the transfer and conference target lists, and onVideo
        /// takes a per-participant path for them.
        /// </summary>
        public bool IsConference
        {
            get
            {
                return _isConference;
            }
            set
            {
                _isConference = value;
                this.RaisePropertyChanged("IsConference");
            }
        }

        public RelayCommand Command_Loaded { get; private set; }
        
        /// <summary>
        /// The conversation's tabs are set up once the view has loaded. The call-log button is
        /// first hidden, then shown only if the web service authorizes the user's contact for the
        /// single participant's call log, unless that participant is the user. If the first
        /// participant is the user, the document button is hidden. Because the method is async
        /// void, the try/catch is the only thing that handles failures, including those after the
        /// await.
        /// </summary>
        private async void onLoaded()
        {
            try
            {
                if (_conversationWindow == null)
                {
                    return;
                }
                _conversationWindow.IsVisibleCallLogButton = false;

                // MàJ des onglets de la conv
                if (this.Participants != null && this.Participants.Count == 1 && this.Participants[0].Contact.PersonGuid != ViewModelLocator.MyContact.PersonGuid)
                {
                    CConversationWindow onglets = this.ConversationWindow;

                    // The tab object is captured before the await so the result is applied to the
                    // same CConversationWindow that was current when the request started.
                    bool result = await CWebServicesManager.Instance.User.TWS_IsUserAuthorizedToCallLog(ViewModelLocator.MyContact.Guid, this.Participants[0].Contact.PersonGuid);
                    onglets.IsVisibleCallLogButton = result;
                }

                if (this.Participants != null && this.Participants.Count >= 1 && this.Participants[0].Contact.PersonGuid == ViewModelLocator.MyContact.PersonGuid)
                {
                    this.ConversationWindow.IsVisibleDocumentButton = false;
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public RelayCommand<bool> Command_Video { get; private set; }
        /// <summary>
        /// Reads the EnableVideoSoftphoneUseCtiMode profile parameter, which stays false when
        /// missing. With true, and an Established or Held call with no associated video call id: a
        /// non-conference call either sends a "VideoRequest" web-service message to the first
        /// participant or, on a softphone, sends a plugin AddVideoOnCall. A conference sends
        /// AddVideoOnCall for each participant connection. With false, video is stopped on the same
        /// targets, or the associated video call is cleared. The video tab is finally synced when
        /// video is running.
        /// </summary>
        private void onVideo(bool parameter)
        {
            bool EnableVideoSoftphoneUseCtiMode = false;
            CMiniParameter param = ViewModelLocator.Instance.Datas.UserProfile.Parameters.FirstOrDefault(u => u.Name == "EnableVideoSoftphoneUseCtiMode");
            if (param != null)
            {
                // bool.TryParse sets the out value to false when the text is not "true" or "false"
                // in any letter case.
                bool.TryParse(param.Value, out EnableVideoSoftphoneUseCtiMode);
            }

            CLogger.Info("EnableVideoSoftphoneUserCtiMode : " + EnableVideoSoftphoneUseCtiMode);

            CLogger.Info("ViewModelLocator.Instance.Datas.myMonitoredDevice.Type : " + ViewModelLocator.Instance.Datas.myMonitoredDevice.Type);

            if (parameter)
            {
                if (this.ConnectionState.CurrentConnection != null && (this.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Established || this.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Held) && string.IsNullOrWhiteSpace(this.associateVideoCallId))
                {
                    if (!this.IsConference)
                    {
                        if (this.Participants.Count > 0)
                        {
                            // && binds tighter than ||, so the test is: a user participant who is
                            // not "OFFLINE", or a softphone device with the CTI-mode parameter
                            // set.
                            if ((this.Participants[0].Contact.IsUser && this.Participants[0].Contact.PresenceTWS != null && this.Participants[0].Contact.PresenceTWS.StatusBusy != "OFFLINE") || (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.Softphone && EnableVideoSoftphoneUseCtiMode != false))
                            {
                                // Fields joined with ";" in this order: token user guid, profile
                                // IP, device number, device type name, call connection id,
                                // conversation id.
                                string commandToSend = ViewModelLocator.Instance.Datas.Token.UserGuid + ";" + ViewModelLocator.Instance.Datas.UserProfile.User.UserInfos.Ip + ";" + ViewModelLocator.Instance.Datas.myMonitoredDevice.Number + ";" + ViewModelLocator.Instance.Datas.myMonitoredDevice.Type + ";" + this.ConnectionState.CurrentConnection.m_connectionId + ";" + this.ConversationId;
                                // The async web-service call is fired without awaiting a result.
                                // The "VideoRequest" and "TWS-CAL" strings are passed as they
                                // stand.
                                CWebServicesManager.Instance.ToolKit.Client.TWS_SendMessageEventAsync(ViewModelLocator.Instance.Datas.Token.Guid, this.Participants[0].Contact.Guid, "VideoRequest", "TWS-CAL", commandToSend);
                            }
                            else if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.Softphone)
                            {
                                PlugIn.AddVideoOnCall command = new PlugIn.AddVideoOnCall();
                                // Every plugin command built in this class sets AccountId to "1".
                                // isRequest true marks this as a request, while onAcceptVideo
                                // sends false.
                                command.AccountId = "1";
                                command.Cid = this.ConnectionState.CurrentConnection.m_connectionId;
                                command.isRequest = true;
                                string xml = CTools.XmlSerialize<PlugIn.AddVideoOnCall>(command);
                                CEventPlugin.Instance.SendMessage(xml);
                            }
                        }
                        else
                        {
                            // With no participants, only a softphone can add video, using its own
                            // call connection.
                            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.Softphone)
                            {
                                PlugIn.AddVideoOnCall command = new PlugIn.AddVideoOnCall();
                                command.AccountId = "1";
                                command.Cid = this.ConnectionState.CurrentConnection.m_connectionId;
                                command.isRequest = true;
                                string xml = CTools.XmlSerialize<PlugIn.AddVideoOnCall>(command);
                                CEventPlugin.Instance.SendMessage(xml);
                            }
                        }
                    }
                    else
                    {
                        // In a conference the local preview is turned off before video is added to
                        // the participants.
                        this.EnableMyVideoPreview = false;

                        if (this.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Established && ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.Softphone)
                        {
                            foreach (var item in this.Participants)
                            {
                                // Participants without their own connection have nothing to add
                                // video to and are skipped.
                                if (item.Contact.Connection == null) continue;
                                PlugIn.AddVideoOnCall command = new PlugIn.AddVideoOnCall();
                                command.AccountId = "1";
                                command.Cid = item.Contact.Connection.m_connectionId;
                                command.isRequest = true;
                                string xml = CTools.XmlSerialize<PlugIn.AddVideoOnCall>(command);
                                CEventPlugin.Instance.SendMessage(xml);
                            }
                        }
                    }
                }
            }
            else
            {
                // The stop path needs a current connection. DisplayWebCamInWindows(false) below
                // runs even without one.
                if (this.ConnectionState.CurrentConnection != null)
                {
                    if (this.IsConference == false)
                    {
                        if (this.ConnectionState.CurrentConnection != null)
                        {
                            if (this.Participants.Count > 0)
                            {
                                // With no associated video call, video is stopped on the voice
                                // call itself. Otherwise the separate associated call is cleared
                                // through the plugin with Cti set.
                                if (string.IsNullOrEmpty(this.associateVideoCallId))
                                {
                                    PlugIn.StopVideoOnCall command = new PlugIn.StopVideoOnCall();
                                    command.AccountId = "1";
                                    command.Cid = this.ConnectionState.CurrentConnection.m_connectionId;
                                    string xml = CTools.XmlSerialize<PlugIn.StopVideoOnCall>(command);
                                    CEventPlugin.Instance.SendMessage(xml);
                                }
                                else
                                {
                                    PlugIn.ClearCall command = new PlugIn.ClearCall();
                                    command.AccountId = "1";
                                    command.Cid = this.associateVideoCallId;
                                    command.Cti = true;
                                    string xml = CTools.XmlSerialize<PlugIn.ClearCall>(command);
                                    CEventPlugin.Instance.SendMessage(xml);
                                    // Emptying the id makes VideoIsRunning and the next
                                    // onVideo(true) treat the call as having no associated video
                                    // call.
                                    this.associateVideoCallId = string.Empty;
                                }
                            }
                            else
                            {
                                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.Softphone)
                                {
                                    PlugIn.StopVideoOnCall command = new PlugIn.StopVideoOnCall();
                                    command.AccountId = "1";
                                    command.Cid = this.ConnectionState.CurrentConnection.m_connectionId;
                                    string xml = CTools.XmlSerialize<PlugIn.StopVideoOnCall>(command);
                                    CEventPlugin.Instance.SendMessage(xml);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (this.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Established && ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.Softphone)
                        {
                            foreach (var item in this.Participants)
                            {
                                if (item.Contact.Connection != null)
                                {
                                    PlugIn.StopVideoOnCall command = new PlugIn.StopVideoOnCall();
                                    command.AccountId = "1";
                                    command.Cid = item.Contact.Connection.m_connectionId;
                                    string xml = CTools.XmlSerialize<PlugIn.StopVideoOnCall>(command);
                                    CEventPlugin.Instance.SendMessage(xml);
                                }
                            }
                        }
                    }
                }
                ViewModelLocator.Instance.Caller.DisplayWebCamInWindows(false);
            }

            // Evaluated after the commands are sent, against the current state. Example: after the
            // ClearCall branch emptied associateVideoCallId on a plain voice call, this is false
            // and the tab is left alone.
            if (this.VideoIsRunning)
            {
                // The video tab is only set when the document or call-log tab is active, matching
                // it to the requested on or off state.
                if (this.ConversationWindow.IsActivatedDocument || this.ConversationWindow.IsActivatedCallLog)
                {
                    this.ConversationWindow.IsActivatedVideo = parameter;
                }
            }
        }

        private RelayCommand<bool> _command_CheckVideo = null;
        public RelayCommand<bool> Command_CheckVideo
        {
            get
            {
                if (_command_CheckVideo == null)
                {
                    _command_CheckVideo = new RelayCommand<bool>(this.onCheckVideo);
                }
                return _command_CheckVideo;
            }
        }
        /// <summary>
        /// When video is running and the video tab is unchecked, the tab is forced back on.
        /// Example: a false parameter during an Established video call sets IsActivatedVideo to
        /// true.
        /// </summary>
        private void onCheckVideo(bool parameter)
        {
            if (VideoIsRunning)
            {
                if (parameter == false)
                {
                    this.ConversationWindow.IsActivatedVideo = true;
                }
            }
        }

        /// <summary>
        /// True for an Established or Held connection that has either an associated video call id
        /// or Voice_Video media. ConnectionState itself is read without a null check.
        /// </summary>
        public bool VideoIsRunning
        {
            get
            {
                if (this.ConnectionState.CurrentConnection != null)
                {
                    if ((this.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Established || this.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Held))
                    {
                        if(!string.IsNullOrWhiteSpace(this.associateVideoCallId) || this.ConnectionState.CurrentConnection.m_mediaType == EMediaType.Voice_Video)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public RelayCommand Command_AcceptVideo { get; private set; }
        /// <summary>
        /// Hides the webcam buttons first; the setter also raises DisplayPopupAction. A softphone
        /// with no associated id answers the in-call video request with AddVideoOnCall and
        /// isRequest false. Otherwise the associated video call is answered with AnswerCall, video
        /// enabled and Cti set, then the video tab is activated and the call bar re-enabled.
        /// </summary>
        private void onAcceptVideo()
        {
            this.DisplayWebcamButtons = false;

            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.Softphone)
            {
                if (string.IsNullOrEmpty(this.associateVideoCallId))
                {
                    PlugIn.AddVideoOnCall command = new PlugIn.AddVideoOnCall();
                    command.AccountId = "1";
                    command.Cid = this.ConnectionState.CurrentConnection.m_connectionId;
                    command.isRequest = false;
                    string xml = CTools.XmlSerialize<PlugIn.AddVideoOnCall>(command);
                    CEventPlugin.Instance.SendMessage(xml);
                }
                else
                {
                    PlugIn.AnswerCall command = new PlugIn.AnswerCall();
                    command.AccountId = "1";
                    command.Cid = this.associateVideoCallId;
                    command.EnabledVideo = true;
                    command.Cti = true;
                    string xml = CTools.XmlSerialize<PlugIn.AnswerCall>(command);
                    CEventPlugin.Instance.SendMessage(xml);
                    this.ConversationWindow.IsActivatedVideo = true;
                    this.DisableCallBar = false;
                }
            }
            else
            {
                // Non-softphone devices always answer the associated call id, whatever its value.
                PlugIn.AnswerCall command = new PlugIn.AnswerCall();
                command.AccountId = "1";
                command.Cid = this.associateVideoCallId;
                command.EnabledVideo = true;
                command.Cti = true;
                string xml = CTools.XmlSerialize<PlugIn.AnswerCall>(command);
                CEventPlugin.Instance.SendMessage(xml);
                this.ConversationWindow.IsActivatedVideo = true;
                this.DisableCallBar = false;
            }
        }
        public RelayCommand Command_RefuseVideo { get; private set; }
        /// <summary>
        /// Re-enables the UI, then sends "RefuseVideo" to the first participant with the user guid
        /// and the call connection id joined by ";". The associated video id is cleared last and is
        /// not part of the message.
        /// </summary>
        private void onRefuseVideo()
        {
            this.DisplayWebcamButtons = false;
            this.DisableCallBar = false;

            string commandToSend = ViewModelLocator.Instance.Datas.Token.UserGuid + ";" + this.ConnectionState.CurrentConnection.m_connectionId;
            CWebServicesManager.Instance.ToolKit.Client.TWS_SendMessageEventAsync(ViewModelLocator.Instance.Datas.Token.Guid, this.Participants[0].Contact.Guid, "RefuseVideo", "TWS-CAL", commandToSend);
            this.associateVideoCallId = null;
        }

        // boutons
        private bool canSendMessage(string parameter)
        {
            // Only null or empty text disables the send command. Whitespace-only text can be sent.
            if (!string.IsNullOrEmpty(parameter))
            {
                return true;
            }
            return false;
        }
        private RelayCommand<string> _command_SendMessage = null;
        public RelayCommand<string> Command_SendMessage
        {
            get
            {
                if (_command_SendMessage == null)
                {
                    // Created on first read and cached, so every binding shares one command with
                    // canSendMessage as its CanExecute.
                    _command_SendMessage = new RelayCommand<string>(this.onSendMessage, this.canSendMessage);
                }
                return _command_SendMessage;
            }
        }
        /// <summary>
        /// The room is created or recreated when it is missing or disconnected. Messages from the
        /// previous room are copied into the new one so the chat history stays visible. The
        /// invitations and the message itself are then handed to a new thread.
        /// </summary>
        private void onSendMessage(string parameter)
        {
            if (this.Room == null || this.Room.IsConnected == false)
            {
                ObservableCollection<CRoomMessage> MessageKeeping = null;
                if (Room != null)
                {
                    MessageKeeping = Room.Messages;
                }
                string sonnerieGUID = null;
                // The Lastname test is case-insensitive through ToLower. When it matches, a fixed
                // GUID is passed as the fourth argument to CreateNewRoom; otherwise null is
                // passed.
                if (Participants[0].Contact != null && Participants[0].Contact.Lastname != null && Participants[0].Contact.Lastname.ToLower() == "conference")
                {
                    sonnerieGUID = "FB0D8775-8289-4D89-9538-0F416A33088C";
                }
                // Going through the Room setter subscribes this conversation to the new room's
                // PropertyChanged.
                this.Room = CRoom.CreateNewRoom(this._conversationId, ViewModelLocator.MyContact.Guid, ViewModelLocator.MyContact.PersonGuid, sonnerieGUID,false);

                if (MessageKeeping != null)
                {
                    foreach (var message in MessageKeeping)
                    {
                        // Old messages are appended in their original order to the new room's
                        // collection.
                        Room.Messages.Add(message);
                    }
                }
            }
            // Each send gets its own thread, with the message text as its start parameter.
            var th = new Thread(onThreadSendMessage);


            th.Start(parameter);

        }
        /// <summary>
        /// Runs off the UI thread. Each participant whose contact Guid is not yet in
        /// Room.GuidParticipants is invited first. Only then is the text queued to the dispatcher
        /// as a "MESSAGE", so the send follows all invitations made by this call.
        /// </summary>
        private void onThreadSendMessage(object parameter)
        {
            string message = parameter.ToString();


            foreach (CParticipant item in this.Participants)
            {
                // s'il n'a pas déjà été invité
                if (!this.Room.GuidParticipants.Contains(item.Contact.Guid))
                {
                    this.Room.SendInvitation(item.Contact);
                }
            }

            // Only the final SendMessage is marshalled to the UI thread. The invitations run on
            // the worker thread.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                this.Room.SendMessage(message, "MESSAGE");
            });
        }

        // Pour l'envoi du dtmf
        public RelayCommand<string> Command_SendDTMF { get; private set; }
        /// <summary>
        /// A softphone sends DTMF through the plugin on the call connection. Any other device type
        /// uses the web service with the user's current device number.
        /// </summary>
        private void onSendDTMF(string dtmfValue)
        {
            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.Softphone)
            {
                this.sendDTMFByPlugin(dtmfValue);
            }
            else
            {
                this.sendDTMFByWebService(dtmfValue);
            }
        }
        /// <summary>
        /// SendWithInfo is true only when the device's SIP DtmfMethod is Info; every other method
        /// gives false. Unlike the web-service path, empty values are still sent.
        /// </summary>
        private void sendDTMFByPlugin(string dtmfValue)
        {
            PlugIn.SendDTMF command = new PlugIn.SendDTMF();
            command.AccountId = "1";
            command.cid = this.ConnectionState.CurrentConnection.m_connectionId;
            command.Dtmf = dtmfValue;
            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.DtmfMethod == EDtmfMethod.Info)
            {
                command.SendWithInfo = true;
            }
            else
            {
                command.SendWithInfo = false;
            }
           
            string xml = CTools.XmlSerialize<PlugIn.SendDTMF>(command);
            CEventPlugin.Instance.SendMessage(xml);
        }
        private void sendDTMFByWebService(string dtmfValue)
        {
            // Null or empty values are dropped. The request targets
            // ViewModelLocator.MyContact.CurrentDevice.Number, not this conversation's connection.
            if (!string.IsNullOrEmpty(dtmfValue))
            {
                // On envoi la requete e dtmf
                CWebServicesManager.Instance.ToolKit.Client.TWS_ActionSendDTMFActiveCallAsync(ViewModelLocator.Instance.Datas.Token.Guid, ViewModelLocator.MyContact.CurrentDevice.Number, dtmfValue);
            }
        }

        private RelayCommand<bool> _command_Mute = null;
        public RelayCommand<bool> Command_Mute
        {
            get
            {
                if (_command_Mute == null)
                {
                    _command_Mute = new RelayCommand<bool>(this.onMute);
                }
                return _command_Mute;
            }
        }
        /// <summary>
        /// The flag chooses which of two plugin microphone commands is built. Both are serialized
        /// through the ModuleCommand type and sent with AccountId "1". IsActivatedMicro is not
        /// changed here.
        /// </summary>
        private void sendMute(bool mute)
        {
            PlugIn.ModuleCommand command = null;
            if (mute)
            {
                command = new PlugIn.UnmuteMike();
            }
            else
            {
                command = new PlugIn.MuteMike();
            }
            command.AccountId = "1";
            string xml = CTools.XmlSerialize<PlugIn.ModuleCommand>(command);
            CEventPlugin.Instance.SendMessage(xml);
        }
        /// <summary>
        /// Passes the command parameter to sendMute unchanged.
        /// </summary>
        private void onMute(bool parameter)
        {
            this.sendMute(parameter);
        }

        private RelayCommand _command_ActiveDtmfPanel = null;
        public RelayCommand Command_ActiveDtmfPanel
        {
            get
            {
                if (_command_ActiveDtmfPanel == null)
                {
                    _command_ActiveDtmfPanel = new RelayCommand(this.onActivateDtmfPanel);
                }
                return _command_ActiveDtmfPanel;
            }
        }
        /// <summary>
        /// Each execution flips the DTMF panel's visibility.
        /// </summary>
        private void onActivateDtmfPanel()
        {
            DisplayDtmfPanel = !DisplayDtmfPanel;
        }

        // permet de bloquer l affichage de la sidebar lorsque l'utilisateur tente de quitter l'appli
        private RelayCommand _command_DisableCallBar = null;
        public RelayCommand Command_DisableCallBar
        {
            get
            {
                if (_command_DisableCallBar == null)
                {
                    _command_DisableCallBar = new RelayCommand(this.onDisableCallBar);
                }
                return _command_DisableCallBar;
            }
        }
        /// <summary>
        /// Sets the master flag and disables the call bar. The second assignment also starts the
        /// 2-second timer that clears DisableCallBar but not MasterCallBarDisable.
        /// </summary>
        private void onDisableCallBar()
        {
            this.MasterCallBarDisable = true;
            this.DisableCallBar = true;
        }

        private RelayCommand<bool> _command_DisplayMyPreview = null;
        public RelayCommand<bool> Command_DisplayMyPreview
        {
            get
            {
                if (_command_DisplayMyPreview == null)
                {
                    _command_DisplayMyPreview = new RelayCommand<bool>(this.onDisplayMyPreview);
                }
                return _command_DisplayMyPreview;
            }
        }
        /// <summary>
        /// Sends ShowPreview to the plugin with Show equal to the command parameter, so one command
        /// both shows and hides the local preview.
        /// </summary>
        private void onDisplayMyPreview(bool parameter)
        {
            PlugIn.ShowPreview command = new PlugIn.ShowPreview();
            command.AccountId = "1";
            command.Show = parameter;
            string xmlPlugin = CTools.XmlSerialize<PlugIn.ShowPreview>(command);
            CEventPlugin.Instance.SendMessage(xmlPlugin);
        }

        private RelayCommand _command_DontClose;
        public RelayCommand Command_DontClose
        {
            get
            {
                if (_command_DontClose == null)
                {
                    _command_DontClose = new RelayCommand(this.onDontClose);
                }
                return _command_DontClose;
            }
        }
        /// <summary>
        /// Only hides the close-warning message. Nothing is closed or cancelled.
        /// </summary>
        private void onDontClose()
        {
            this.DisplayMessageToClose = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Passes the current connection to the CTI ClearCall command. After ResetConnection that
        /// connection is null.
        /// </summary>
        public void Hangup()
        {
            ViewModelLocator.Instance.Datas.CTI.Command_ClearCall.Execute(this.ConnectionState.CurrentConnection);
        }

        /// <summary>
        /// Static, so UpdateConnection calls are serialized across all conversations, not only
        /// within this one.
        /// </summary>
        static readonly object lockerUpdate = new object();
        /// <summary>
        /// Entry point for connection events. A ringing event with Video media or
        /// AcceptedByOtherDevice is treated as a video request: it shows the accept buttons, opens
        /// the conversation and returns early. Otherwise it updates connection state, participants
        /// and call buttons, resets when no participants remain, syncs the video tab, the video
        /// button, the wait message and the preview, and then raises the computed properties. Any
        /// exception is logged, not rethrown.
        /// </summary>
        public void UpdateConnection(string ccoId, ECCoState eCCoState, ECCoType eCCoType, CGenericConnection connection)
        {
            try
            {
                CLogger.Info("UpdateConnection");
                lock (lockerUpdate)
                {
                    // On n'a plus besoin d'interdire le bouton
                    this.DisableCallBar = false;

                    if (eCCoState == ECCoState.Ringing)
                    {
                        if (connection.m_mediaType == EMediaType.Video || connection.m_currentReason == EStateReason.AcceptedByOtherDevice)
                        {
                            DisplayWebcamButtons = true;
                            // The early return leaves connection state and participants untouched.
                            // The ringing video request therefore does not replace the call's
                            // current connection.
                            ForceOpenConversation(); // on ouvre e qu'il y a une request video pour ne pas empecher l'acceptation de la requete video

                            CLogger.Info("eCCoState -> " + eCCoState);
                            CLogger.Info("connection.m_mediaType -> " + connection.m_mediaType);
                            CLogger.Info("connection.m_currentReason -> " + connection.m_currentReason);
                            return;
                        }
                    }

                    // Connexion
                    this.ConnectionState.SetConnection(ccoId, eCCoState, eCCoType, connection);
                    // Participants
                    this.Participants.UpdateConnection(eCCoState, eCCoType, connection);
                    // get the call action
                    this.DisplayCallButtons.CheckDisplayButton(connection.m_callAction, eCCoType, ConversationToTransfer.Count);

                    // Si on est plus en conf on la supprime
                    if(this.Participants.Count == 0)
                    {
                        // Reached after SetConnection, Participants.UpdateConnection and
                        // CheckDisplayButton, which takes its transfer-target count from the
                        // rebuilt ConversationToTransfer. If the update left no participants,
                        // ResetConnection nulls CurrentConnection. The steps below still run,
                        // working from the connection argument.
                        this.ResetConnection();
                    }

                    // Affichage visio
                    if (connection.m_mediaType == EMediaType.Voice_Video || connection.m_mediaType == EMediaType.Video || !string.IsNullOrEmpty(associateVideoCallId))
                    {
                        // Video media, or an associated video call, turns the video tab on once
                        // Established. Released closes the plugin video window.
                        if (connection.m_currentState == EConnectionState.Established && !this.ConversationWindow.IsActivatedVideo)
                        {
                            this.ConversationWindow.IsActivatedVideo = true;
                        }
                        else if(connection.m_currentState == EConnectionState.Released)
                        {
                            // The plugin window is identified by the current Title, including any
                            // " (n)" suffix added for duplicate titles.
                            this.desactivatePluginVideo(Title);    
                        }
                    }
                    // le plugin doit etre reinitialisé pour les autres participants du call
                    else if (connection.m_mediaType == EMediaType.Voice)
                    {
                        // c'est le dernier à avoir raccroché donc on reinitialise le plugin
                        if ((connection.m_currentState == EConnectionState.Established || connection.m_currentState == EConnectionState.Retrieved) && this.Participants.Count(u => u.Contact.Connection != null && u.Contact.Connection.m_mediaType == EMediaType.Voice_Video) == 0)
                        {
                            // Reached for a voice connection that is Established or Retrieved
                            // while no participant still has Voice_Video media. Example: the last
                            // video participant of a conference falls back to voice, so the tab is
                            // turned off and the plugin window closed.
                            if (ConversationWindow.IsActivatedVideo)
                            {
                                ConversationWindow.IsActivatedVideo = false;
                                this.desactivatePluginVideo(Title);  
                            }
                        }
                    }

                    // Affichage du chat en fonction de la direction
                    if (this.ConnectionState.IsEnabledActiveCall)
                    {
                        // Désactive l'affichage du chat en visio conférence multi sip
                        if (eCCoType == ECCoType.Cid && ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SipPhone || ConnectionState.CurrentConnection.m_currentState != EConnectionState.Established)
                        {
                            // && binds tighter than ||, so the button is hidden for a Cid
                            // connection on a SIP phone, or whenever the current connection is not
                            // Established.
                            this.ConversationWindow.IsVisibleVideoButton = false;
                        }
                        else
                        {
                            this.ConversationWindow.IsVisibleVideoButton = true;
                            // The tab window's Update runs only when the video button is made
                            // visible.
                            this.ConversationWindow.Update();
                        }
                    }
                    else
                    {
                        // Without an active call, the wait message is hidden. Nothing here sets it
                        // to true.
                        this.ShowWaitMessage = false;
                    }

                    // De qui alumer la webcam
                    if (connection.m_currentState == EConnectionState.Established)
                    {
                        // The preview follows the event's connection state, not the stored current
                        // connection.
                        EnableVideoPreview = true;
                    }
                    else
                    {
                        EnableVideoPreview = false;
                    }

                    if (connection != null && connection.m_connectionDirection == EConnectionDirection.Outgoing && connection.m_currentState == EConnectionState.Established)
                    {
                        // Once an outgoing call is Established, the caller search box is cleared.
                        ViewModelLocator.Instance.Caller.Search.ValueToSearch = string.Empty;
                    }

                    // These properties are computed, so they are raised explicitly. Reading Title
                    // also refreshes the cached _title that other conversations compare against.
                    this.RaisePropertyChanged("Title");
                    this.RaisePropertyChanged("DisplayPopupAction");
                    this.RaisePropertyChanged("IsVisibleMicroButton");

                    // Pour l'activation du partage
                    this.RaisePropertyChanged("CanStartApplicationSharing");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Sends CloseVideoCall with WindowsName set to the given title. Failures are logged and
        /// not rethrown.
        /// </summary>
        public void desactivatePluginVideo(string title)
        {
            try
            {
                PlugIn.CloseVideoCall command = new PlugIn.CloseVideoCall();
                command.AccountId = "1";
                command.WindowsName = title;
                string xml = CTools.XmlSerialize<PlugIn.CloseVideoCall>(command);
                CEventPlugin.Instance.SendMessage(xml);

                CLogger.Info("Plugin video desactivated");
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
        }

        /// <summary>
        /// Reset la connection quand on raccroche, masque les boutons etc...
        /// </summary>
        public void ResetConnection()
        {

            try
            {
                // Drops any pending 2-second disable before the call state is cleared.
                this.DisableCallBar = false;

                // The call-action flags are cleared on the connection object itself, before
                // ResetConnection drops the reference to it.
                if (this.ConnectionState.CurrentConnection.m_callAction != null)
                {
                    this.ConnectionState.CurrentConnection.m_callAction.Answer = false;
                    this.ConnectionState.CurrentConnection.m_callAction.AnswerWithVideo = false;
                    this.ConnectionState.CurrentConnection.m_callAction.Conference = false;
                    this.ConnectionState.CurrentConnection.m_callAction.DivertCall = false;
                    this.ConnectionState.CurrentConnection.m_callAction.DropConference = false;
                    this.ConnectionState.CurrentConnection.m_callAction.Hold = false;
                    this.ConnectionState.CurrentConnection.m_callAction.HoldConference = false;
                    this.ConnectionState.CurrentConnection.m_callAction.Recover = false;
                    this.ConnectionState.CurrentConnection.m_callAction.Release = false;
                    this.ConnectionState.CurrentConnection.m_callAction.SingleStepTransfer = false;
                    this.ConnectionState.CurrentConnection.m_callAction.Transfer = false;
                    this.ConnectionState.CurrentConnection.m_callAction.UnHold = false;
                    this.ConnectionState.CurrentConnection.m_callAction.UnholdConference = false;
                }

                // State and type are set to Unknown, and the call buttons are recomputed with no
                // call action and zero transfer targets.
                this.ConnectionState.CcoState = ECCoState.Unknown;
                this.ConnectionState.CcoType = ECCoType.Unknown;
                this.DisplayCallButtons.CheckDisplayButton(null, ECCoType.Unknown, 0);
                this.ConnectionState.SetConnection(string.Empty, ECCoState.Unknown, ECCoType.Unknown, null);
                // CurrentConnection is nulled after SetConnection, so later readers such as
                // HideWindow, VideoIsRunning and Hangup see no connection.
                this.ConnectionState.CurrentConnection = null;
                this.ConversationWindow.IsVisibleVideoButton = false;
                // Each participant's connection is cleared, which makes RefreshButton and the
                // computed properties reflect the ended call.
                this.Participants.ResetAllConnection();

                // Arreter le partage
                this.onStopApplicationSharing();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Assigning through the Room setter subscribes to the room before RtmpConnect is called on
        /// it.
        /// </summary>
        public void ActivateRoom(CRoom room)
        {
            this.Room = room;
            this.Room.RtmpConnect();
        }
        /// <summary>
        /// Catel's weak property-changed listener is used, so the room does not keep this
        /// conversation alive through the handler.
        /// </summary>
        private void onMessage()
        {
            WeakEventListener<CConversation, CRoom>.SubscribeToWeakPropertyChangedEvent(this, this.Room, this.Room_PropertyChanged);
        }

        /// <summary>
        /// A change to Messages opens the chat tab. It also re-evaluates
        /// CanStartApplicationSharing, which depends on Room.IsConnected when there is no
        /// Established call.
        /// </summary>
        public void Room_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "Messages")
                {
                    this.ConversationWindow.IsActivatedChat = true;
                    this.RaisePropertyChanged("CanStartApplicationSharing");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }

        /// <summary>
        /// Participants are scanned in order. The first one not allowed to chat or not available,
        /// or the user's own unavailability, hides the chat button, marks participants offline and
        /// stops the scan. Each passing participant marks them online and shows the button unless
        /// the chat tab is already active. Example: [A available, B offline] ends hidden and
        /// offline. With no participants, nothing is changed.
        /// </summary>
        public void RefreshButton()
        {
            foreach (var item in Participants)
            {
                if (!item.Contact.IsAllowedChat || !item.Contact.IsAvailable || !ViewModelLocator.MyContact.IsAvailable)
                {
                    this.ConversationWindow.IsVisibleChatButton = false;
                    this.IsOnlineParticipants = false;
                    break;
                }
                else
                {
                    if (this.ConversationWindow.IsActivatedChat)
                    {
                        this.ConversationWindow.IsVisibleChatButton = false;
                    }
                    else
                    {
                        this.ConversationWindow.IsVisibleChatButton = true;
                    }
                    this.IsOnlineParticipants = true;
                }
            }
            // Raised even though the setter already notifies, so the notification also fires when
            // the loop did not run.
            this.RaisePropertyChanged("IsOnlineParticipants");
        }

        /// <summary>
        /// Clears the associated video call id locally, without sending the "RefuseVideo" message
        /// that onRefuseVideo sends.
        /// </summary>
        public void RefuseVideo()
        {
            this.associateVideoCallId = null;
        }

        /// <summary>
        /// HideWindow is computed, so its notification is raised by hand after OpenByUser changes.
        /// The conversation is then made active in the shared collection.
        /// </summary>
        public void ForceOpenConversation()
        {
            this.OpenByUser = true;
            this.RaisePropertyChanged("HideWindow");

            ViewModelLocator.Instance.Conversations.ActiveConversation(this);
        }


        #endregion

        #region ApplicationSharing

        /// <summary>
        /// Subscribes through Catel's weak generic-event listener to the event named "OnChanged",
        /// passing null as the event source.
        /// </summary>
        private void initApplicationSharing()
        {
            WeakEventListener<CConversation, CApplicationSharingPluginController, ChangedEventArgs>.SubscribeToWeakGenericEvent(this, null, "OnChanged", this.CApplicationSharingPluginController_OnChanged);
        }

        /// <summary>
        /// If IsStart is not a bool, the cast throws and the exception is logged. Both flags are
        /// cleared first. Any stop then allows starting, and a started sender allows stopping. A
        /// started receiver leaves both false. When a sender stops, a stop is also sent to the
        /// first participant.
        /// </summary>
        public void CApplicationSharingPluginController_OnChanged(object sender, ChangedEventArgs e)
        {
            try
            {
                string type = e.Type as string;
                bool isStart = (bool)e.IsStart;

                if (type == "Sender" && isStart == false && this.Participants != null)
                {
                    CApplicationSharingPluginController.SendStop(this.Participants[0].Contact.Guid);
                }

                // Each setter below notifies through BeginInvoke, so this handler works from any
                // thread.
                this.CanStartApplicationSharing = false;
                this.CanStopApplicationSharing = false;

                if (isStart == false)
                {
                    this.CanStartApplicationSharing = true;
                }
                else if (type == "Sender")
                {
                    if (isStart)
                    {
                        this.CanStopApplicationSharing = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private bool _canStartApplicationSharing = true;
        /// <summary>
        /// Checks apply in order. The AuthorizeP2pAppSharing preference must be on and the platform
        /// must be Windows. Exactly one participant is required. An established call, or else a
        /// connected room, is required. The participant must be a user who is not "OFFLINE", and no
        /// sender may be running. Only then is the stored flag returned. Example: a one-to-one
        /// Established call with an online user returns the stored value, which starts as true.
        /// </summary>
        public bool CanStartApplicationSharing
        {
            get
            {
                if (CPreferencesManager.GetParameter<bool>("AuthorizeP2pAppSharing") == false)
                {
                    return false;
                }

                if (CSettings.PlatformOS != EPlatformOS.OS_Windows)
                {
                    return false;
                }

                // When Participants is null, this check and the participant checks below are
                // skipped.
                if (this.Participants != null && this.Participants.Count != 1)
                {
                    return false;
                }

                if (this.ConnectionState != null)
                {
                    if (this.ConnectionState.CurrentConnection == null || this.ConnectionState.CurrentConnection.m_currentState != EConnectionState.Established)
                    {
                        if (this.Room == null || this.Room.IsConnected == false)
                        {
                            return false;
                        }
                    }
                }

                if (this.Participants != null && this.Participants[0].Contact.IsUser == false)
                {
                    return false;
                }

                if (this.Participants != null && this.Participants[0].Contact.PresenceTWS.StatusBusy == "OFFLINE")
                {
                    return false;
                }


                if (CApplicationSharingPluginController.IsStartSender)
                {
                    return false;
                }

                return _canStartApplicationSharing;
            }
            // Notification is queued through BeginInvoke, so bindings see the new value only after
            // the dispatcher processes it.
            set
            {
                _canStartApplicationSharing = value;

                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    this.RaisePropertyChanged("CanStartApplicationSharing");
                });
            }
        }

        private bool _canStopApplicationSharing = false;
        public bool CanStopApplicationSharing
        {
            get
            {
                return _canStopApplicationSharing;
            }
            set
            {
                _canStopApplicationSharing = value;

                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    this.RaisePropertyChanged("CanStopApplicationSharing");
                });
            }
        }

        private CApplicationSharing _applicationSharing = null;
        /// <summary>
        /// Created on first read. Remote control is off, the sharer is the token user guid, the
        /// local address is the profile IP with port 42000, and the size comes from the first
        /// display. Later changes to the display or IP do not update it.
        /// </summary>
        public CApplicationSharing ApplicationSharing
        {
            get
            {
                if (_applicationSharing == null)
                {
                    _applicationSharing = new CApplicationSharing
                    {
                        AllowRemoteControl = false,
                        CanStart = true,
                        SharerGuid = ViewModelLocator.Instance.Datas.Token.UserGuid,
                        LocalAddr = ViewModelLocator.Instance.Datas.UserProfile.User.UserInfos.Ip,
                        LocalPort = 42000,
                        ScreenWidth = CSettings.DisplayInfos[0].ScreenWidth,
                        ScreenHeight = CSettings.DisplayInfos[0].ScreenHeight
                    };
                }
                return _applicationSharing;
            }
            set
            {
                _applicationSharing = value;

                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    this.RaisePropertyChanged("ApplicationSharing");
                });
            }
        }

        private RelayCommand _command_StartApplicationSharing;
        public RelayCommand Command_StartApplicationSharing
        {
            get
            {
                if (_command_StartApplicationSharing == null)
                {
                    _command_StartApplicationSharing = new RelayCommand(this.onStartApplicationSharing);
                }
                return _command_StartApplicationSharing;
            }
        }
        /// <summary>
        /// Sends a sharing request with the ApplicationSharing description to the first
        /// participant's contact Guid.
        /// </summary>
        private void onStartApplicationSharing()
        {
            CApplicationSharingPluginController.SendRequest(this.ApplicationSharing, this.Participants[0].Contact.Guid);
        }

        private RelayCommand _command_StopApplicationSharing;
        public RelayCommand Command_StopApplicationSharing
        {
            get
            {
                if (_command_StopApplicationSharing == null)
                {
                    _command_StopApplicationSharing = new RelayCommand(this.onStopApplicationSharing);
                }
                return _command_StopApplicationSharing;
            }
        }
        /// <summary>
        /// Stops both the local sender and the receiver through the static controller, whichever is
        /// running. ResetConnection also calls this.
        /// </summary>
        private void onStopApplicationSharing()
        {
            CApplicationSharingPluginController.StopSender();
            CApplicationSharingPluginController.StopReceiver();
        }

        #endregion
    }
}
