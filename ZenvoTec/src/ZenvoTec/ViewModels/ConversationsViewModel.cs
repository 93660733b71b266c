/*
 * Holds the list of open conversations that the interface binds to, and turns telephony, chat and
 * application-sharing events into changes on that list. A call update enters through TreatCall,
 * which moves it onto the UI dispatcher. treatCall then splits it with splitCCo into one piece per
 * connection and maps each piece to a conversation. For each conversation it adjusts call-bar
 * flags, opens or closes the window and refreshes the shared blacklist. After all pieces it
 * refreshes contact buttons and the sidebar. Changes to the list are announced through the default
 * Messenger with the tokens "AddConversations", "ActiveConversations" and "DeleteConversations".
 * The class also listens for "InitConversations" and "CloseConversation". Several members reach
 * the shared instance through ViewModelLocator.Instance.Conversations rather than through this.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;

using Telvirex.TWS.GenericClass;

using Catel;
using Catel.Data;
using Catel.Logging;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using TWS_Constants;
using TWS_Database;
using TWS_Localizing;
using TWS_Logger;

using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.Utils.Messengers;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.ViewModels.Conversations;
using ZenvoTec.WebManager;

namespace ZenvoTec.ViewModels
{
    //================================================================
    //
    //================================================================
    public class ConversationsViewModel : ObservableCollection<CConversation>, INotifyPropertyChanged
    {
        //================================================================
        private static object locker = new object();
        /// <summary>
        /// Static, so CreateConversation is serialised across every instance; the static locker
        /// above plays the same role for the call handling in treatCall.
        /// </summary>
        private static object locker_Create = new object();

        //================================================================
        // VARIABLES
        //================================================================
        private CCommunications _communications;

        //================================================================
        private RelayCommand<string> _command_DisableCallBar;

        //================================================================
        private bool _canStopApplicationSharing;

        //================================================================
        private bool _canStartApplicationSharing = true;

        //================================================================
        // CONSTRUCTORS
        //================================================================
        public ConversationsViewModel()
        {
            // With a null source the subscription targets the event declared on CEventParser
            // rather than an instance. Because the listener is weak, the subscription does not
            // keep this view model alive.
            WeakEventListener<ConversationsViewModel, CEventParser, PresenceChangedEventArgs>.SubscribeToWeakGenericEvent(this, null, "OnPresenceChangedEvent", onPresenceChangedEvent);
            Command_CreateConference = new RelayCommand(onCreateConference);
            // A receiver that sends "InitConversations" gets every conversation already in the
            // list replayed to it as an "AddConversations" message.
            Messenger.Default.Register<NotificationMessage>(this, "InitConversations", onInitConversations);
            // The message's Notification text is the conversation id, and its content carries the
            // ForceClose flag used by onCanClose.
            Messenger.Default.Register<NotificationMessage<ConversationMessageContent>>(this, "CloseConversation", onCanClose);

            // Until the first OnChanged event arrives, the sharing flags keep their field
            // defaults: start allowed, stop not allowed.
            initApplicationSharing();
        }

        //================================================================
        // Methods
        //================================================================
        //================================================================
        public void onPresenceChangedEvent(object sender, PresenceChangedEventArgs e)
        {
            String guid = e.PersonGuid;
            String presenceState = e.Presence;

            // Any exception while the presence update is handled is logged here, so it never
            // propagates back to the event source.
            try
            {
                foreach (CConversation conversation in this)
                {
                }
            }
            catch (Exception Exception)
            {
                CLogger.Error(Exception);
            }
        }

        //================================================================
        private void onCanClose(NotificationMessage<ConversationMessageContent> e)
        {
            // Passes automaticalyClose as false, so CloseConversation removes the matching
            // conversation whatever its window state. ForceClose only decides whether
            // "DeleteConversations" is broadcast afterwards.
            this.CloseConversation(e.Notification, false, e.Content.ForceClose);
        }

        //================================================================
        private void onInitConversations(NotificationMessage e)
        {
            foreach (CConversation conversation in this)
            {
                // The conversation id doubles as the notification text, which receivers can use to
                // tell conversations apart.
                Messenger.Default.Send(new NotificationMessage<CConversation>(conversation, conversation.ConversationId), "AddConversations");
            }
        }

        //================================================================
        // Getters
        //================================================================
        public CCommunications Communications
        {
            get
            {
                // Lazily created on first read. Setting null makes the next read build a fresh
                // instance.
                if (_communications == null)
                {
                    _communications = new CCommunications();
                }
                return _communications;
            }
            set
            {
                _communications = value;
            }
        }

        //================================================================
        public bool IsVisibleMicroButton
        {
            get
            {
                // Re-evaluated on every read from the monitored device held by the locator. The
                // result is true only for EDeviceType.PHONE.
                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.PHONE)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        //================================================================
        public RelayCommand Command_CreateConference { get; private set; }

        //================================================================
        private void onCreateConference()
        {
            try
            {
                // A conference starts with chat and video turned off and is marked IsConference
                // before it is activated.
                CConversation conversation = new CConversation();
                conversation.ConversationWindow.IsActivatedChat = false;
				conversation.ConversationWindow.IsActivatedVideo = false;
				conversation.IsConference = true;

                // Only conferences already in the list are counted, so with two conferences open
                // the label becomes the localized CONFERENCE text followed by 3.
                int number = this.Count(u => u.IsConference) + 1;
                string displayName = LangHelper.GetString("CONFERENCE") + " " + number;

                // ActiveConversation adds the new conversation and opens its window unless a
                // conversation with an equal id is already listed. In that case it only sends
                // "ActiveConversations".
                ActiveConversation(conversation);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        //================================================================
        public RelayCommand<string> Command_DisableCallBar
        {
            get
            {
                // Built on first access, so every binding shares the same command instance.
                if (_command_DisableCallBar == null)
                {
                    _command_DisableCallBar = new RelayCommand<string>(onDisableCallBar);
                }
                return _command_DisableCallBar;
            }
        }

        //================================================================
        private void onDisableCallBar(string conversationId)
        {
            // Only a conversation that both matches the id and has an active call is affected.
            // Nothing here ever sets DisableCallBar back to false; treatCall does that.
            this.ForEach(u =>
            {
                if (u.ConnectionState.IsEnabledActiveCall && u.ConversationId == conversationId)
                {
                    u.DisableCallBar = true;
                }
            });
        }

        //================================================================
        // Methods
        //================================================================
        //================================================================
        internal CConversation CreateConversation(CContactExt contact)
        {
            // No connection and no room. isManualOpening keeps its default of true, so an online
            // contact opens with chat activated.
            return CreateConversation(contact, null, null, false);
        }

        //================================================================
        internal CConversation CreateConversation(CContactExt contact, CRoom room, bool activeVideo)
        {
            // Same as the full overload without a connection.
            return CreateConversation(contact, null, room, activeVideo);
        }

        /// <summary>
        /// Finds the existing conversation for a contact or builds a new one, but never adds it to
        /// the list. Callers pass the result to AddConversation or ActiveConversation. An existing
        /// conversation is returned unchanged, ignoring room, connection and video arguments. On
        /// any failure null is returned, so callers must handle null.
        /// </summary>
        internal CConversation CreateConversation(CContactExt originalContact, CGenericConnection connection, CRoom room, bool activeVideo, bool isManualOpening = true)
        {
            // The lock stops two concurrent calls for the same contact from each building a
            // separate conversation from the same lookup.
            lock (locker_Create)
            {
                try
                {
                    //get the conversation
                    var contact = CTools.CopyRecursive<CContactExt, CContactExt>(originalContact);
                    // The contact is deep-copied first so that hiding details here does not change
                    // the contact object shown elsewhere.
                    contact.ShowDetails = false;
                    CConversation conversation = null;

                    // The id is derived from the contact's person guids, so reopening a
                    // conversation with the same person finds the same entry.
                    String conversationId = CCtiConversation.GetCurrentConversationIdByPersonGuids(contact);
                    // SingleOrDefault throws if two listed conversations share the id. The catch
                    // below then logs the error and the method returns null.
                    conversation = this.SingleOrDefault(u => u.ConversationId == conversationId);

                    //if conversations doesnt exists
                    if (conversation == null)
                    {
                        conversation = new CConversation();

                        if (room != null)
                        {
                            // The room is attached before the participant is added, so the
                            // participant joins a conversation that already has its room.
                            conversation.ActivateRoom(room);
                        }

                        conversation.Participants.AddParticipant(contact, connection);

                        conversation.ConversationWindow.IsActivatedVideo = activeVideo;

                        // The id is recomputed from the full participant list after the contact is
                        // added, so the stored id matches what later lookups compute from
                        // participants.
                        conversation.ConversationId = CCtiConversation.GetCurrentConversationIdByPersonGuids(conversation.Participants);

                        // Video wins over chat. If video is off, chat opens only for a manual
                        // opening of a contact who is not offline. For example, an automatic
                        // opening of an online contact leaves chat off.
                        if (activeVideo)
                        {
                            conversation.ConversationWindow.IsActivatedVideo = activeVideo;
                        }
                        else if (isManualOpening && contact.PresenceTWS.StatusBusy != EPRESENCE_STATES.OFFLINE.ToString())
                        {
                            conversation.ConversationWindow.IsActivatedChat = true;
                        }
                        else
                        {
                            conversation.ConversationWindow.IsActivatedChat = false;
                        }

                        // Refreshes buttons only after all window flags are final, so the
                        // displayed buttons reflect the chosen mode.
                        conversation.RefreshButton();
                    }

                    return conversation;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    return null;
                }
            }
        }

        //================================================================
        internal void AddConversation(CConversation conversation)
        {
            try
            {
                // A null conversation is ignored, and so is one whose id is already listed, so
                // repeated calls never duplicate an entry.
                if (conversation != null)
                {
                    if (this.Count(u => u.ConversationId == conversation.ConversationId) == 0)
                    {
                        // The wrapper reports property changes of the room. The handler reacts
                        // only to changes named "Messages", so a new chat message on a closed
                        // window brings the conversation forward.
                        ChangeNotificationWrapper wapper = new ChangeNotificationWrapper(conversation.Room);
                        wapper.PropertyChanged += (sender, e) =>
                            {
                                if (e.PropertyName == "Messages")
                                {
                                    if (conversation.ConversationWindow.IsOpen == false)
                                    {
                                        // The change can be raised off the UI thread. The call
                                        // runs directly when already on the dispatcher and is
                                        // queued with BeginInvoke otherwise.
                                        if (Deployment.Current.Dispatcher.CheckAccess())
                                        {
                                            // By then the conversation is already listed, so
                                            // ActiveConversation only sends "ActiveConversations"
                                            // and does not set IsOpen.
                                            ViewModelLocator.Instance.Conversations.ActiveConversation(conversation);
                                        }
                                        else
                                        {
                                            Deployment.Current.Dispatcher.BeginInvoke(() =>
                                            {
                                                ViewModelLocator.Instance.Conversations.ActiveConversation(conversation);
                                            });
                                        }
                                    }
                                }
                            };

                        // The conversation is added before the announcement, so a receiver that
                        // looks the id up in the list finds it.
                        base.Add(conversation);
                        Messenger.Default.Send(new NotificationMessage<CConversation>(conversation, conversation.ConversationId), "AddConversations");
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        //================================================================
        internal void ActiveConversation(CConversation conversation)
        {
            try
            {
                // A new id opens the window, adds the conversation and announces it as added. A
                // known id only announces activation and leaves the window flag as it is.
                if (this.Count(u => u.ConversationId == conversation.ConversationId) == 0)
                {
                    conversation.ConversationWindow.IsOpen = true;
                    base.Add(conversation);
                    // The add and the announcement happen in this order for the same reason as in
                    // AddConversation.
                    Messenger.Default.Send(new NotificationMessage<CConversation>(conversation, conversation.ConversationId), "AddConversations");
                }
                else
                {
                    Messenger.Default.Send(new NotificationMessage<CConversation>(conversation, conversation.ConversationId), "ActiveConversations");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        //================================================================
        public static void ActiveConversation(string conversationId)
        {
            // Static entry point for callers that hold only an id. Nothing happens when no listed
            // conversation matches.
            CConversation conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConversationId == conversationId);
            if (conversation != null)
            {
                ViewModelLocator.Instance.Conversations.ActiveConversation(conversation);
            }
        }

        //================================================================
        internal void CloseConversation(string conversationGuid, bool automaticalyClose = false, bool forceToClose = false)
        {
            try
            {
                // Conversations with a null or empty id are swept up with any close request. The
                // result is copied to an array because removing items while enumerating the live
                // collection would throw.
                CConversation[] conversationsToRemove = this.Where(u => u.ConversationId == conversationGuid || String.IsNullOrEmpty(u.ConversationId)).ToArray();
                foreach (CConversation conversation in conversationsToRemove)
                {
                    // For an automatic close, a conversation is kept while chat, call log or
                    // document is active. For example, an automatic close with chat open removes
                    // nothing. A manual close removes every match.
                    if (!automaticalyClose || (!conversation.ConversationWindow.IsActivatedChat && !conversation.ConversationWindow.IsActivatedCallLog && !conversation.ConversationWindow.IsActivatedDocument))
                    {
                        if (conversation.Room != null)
                        {
                            // The room is disconnected before its messages are saved. The saved
                            // contact is always the first participant.
                            conversation.Room.RtmpDisconnect();

                            if (ViewModelLocator.Preferences.ContactsParameter.SaveChatAutomaticaly || conversation.ForceSaveChat)
                            {
                                saveChatMessages(conversation.Room.Messages, conversation.Participants[0].Contact);
                            }
                        }

                        // The connection is reset and participants cleaned up before the
                        // references are cleared. After these lines the object is unusable, so
                        // code still holding it must check for nulls, as onCloseConversation does.
                        conversation.ResetConnection();
                        conversation.Participants.Cleanup();
                        conversation.Participants = null;
                        conversation.ConnectionState = null;

                        conversation.Search = null;
                        conversation.ConversationWindow = null;
                        conversation.DisplayCallButtons = null;

                        // The conversation leaves the list before it is disposed, so collection
                        // listeners never see a disposed item.
                        this.Remove(conversation);
                        conversation.Dispose();
                        
                        // Sent once for each removed conversation, always carrying the requested
                        // id rather than that conversation's own id. A plain manual close sends
                        // nothing.
                        if (automaticalyClose || forceToClose)
                        {
                            Messenger.Default.Send(new NotificationMessage<String>(conversationGuid, conversationGuid), "DeleteConversations");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, so any remaining conversations in the array stay in
                // the list.
                CLogger.Error(ex);
            }
        }

        //================================================================
        private void saveChatMessages(ObservableCollection<CRoomMessage> messages, CContactExt contact)
        {
            //**************************************************************
            // save messages
            CDocument document = new CDocument();
            // The local user owns the document. OwnerPicture is taken from the contact, as is
            // ToPicture.
            document.OwnerGuid = ViewModelLocator.MyContact.Guid;
            document.OwnerLastName = ViewModelLocator.MyContact.Lastname;
            document.OwnerFirstName = ViewModelLocator.MyContact.Firstname;
            document.OwnerPicture = contact.Picture;
            document.ActionType = EActionType.AddMessage;
            document.CreateOn = DateTime.Now;

            document.ToFirstName = contact.Firstname;
            document.ToLastName = contact.Lastname;
            document.ToPicture = contact.Picture;
            document.ToGuid = contact.PersonGuid;

            // The access list holds only the local user's guid.
            document.Acls = new ObservableCollection<String>();
            document.Acls.Add(ViewModelLocator.MyContact.Guid);

            ObservableCollection<CMessage> docMessages = new ObservableCollection<CMessage>();
            foreach (CRoomMessage cRoomMessage in messages)
            {
                // Only entries of type "MESSAGE" are copied. Entries of any other type are left
                // out of the saved document.
                if (cRoomMessage.Type == "MESSAGE")
                {
                    CMessage cMessage = new CMessage()
                    {
                        Firstname = cRoomMessage.Firstname,
                        Lastname = cRoomMessage.Lastname,
                        Picture = cRoomMessage.Picture,
                        UserGuid = cRoomMessage.UserGuid,
                        DateTime = cRoomMessage.DateTime,
                        Message = cRoomMessage.Message
                    };
                    docMessages.Add(cMessage);
                }
            }

            document.Messages = docMessages;
            // An empty conversation, or one with no "MESSAGE" entries, saves nothing.
            if (docMessages.Count > 0)
            {
                CWebServicesManager.Instance.SocialCollaboration.TWS_SaveDocument(document);
            }
        }

        //================================================================
        internal void TreatCall(CGenericCCo genericCCo)
        {
            // Call updates may arrive on any thread. Off the UI thread the work is queued with
            // BeginInvoke and this method returns before it runs.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                treatCall(genericCCo);
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    treatCall(genericCCo);
                });
            }
        }

        //================================================================
        // Methods
        //================================================================
        //================================================================
        private void treatCall(CGenericCCo genericCCo)
        {
            try
            {
                // Serialises call handling across instances. It is held for the per-piece work
                // only, not for the button and sidebar refresh that follows.
                lock (locker)
                {
                    // If splitCCo fails it returns null. The foreach then throws, the outer catch
                    // logs it, and the contact and sidebar refresh below are skipped.
                    CGenericCCo[] spltedGenericCco = splitCCo(genericCCo);
                    foreach (CGenericCCo cco in spltedGenericCco)
                    {
                        CConversation conversation = CCtiConversation.GetConversation(cco);

                        if (conversation != null)
                        {
                            // Each matched conversation receives the original unsplit object, not
                            // the single-connection piece it was matched by.
                            conversation.ConnectionState.GenericCCo = genericCCo;

                            // Call-bar locking is applied only when the monitored device is a
                            // phone.
                            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.PHONE)
                            {
                                ViewModelLocator.Instance.Conversations.ForEach(u =>
                                {
                                    if (conversation.ConnectionState.CurrentConnection.m_currentState == EConnectionState.RINGING
                                        && conversation.ConnectionState.CurrentConnection.m_connectionDirection == EConnectionDirection.INBOUND)
                                    {
                                        if (u.ConversationId != conversation.ConversationId)
                                        {
                                            u.DisableCallBar = true;
                                        }
                                        else
                                        {
                                            u.MasterCallBarDisable = true;
                                        }
                                    }
                                    else if (conversation.ConnectionState.CurrentConnection.m_currentState == EConnectionState.DISCONNECTED
                                          || conversation.ConnectionState.CurrentConnection.m_currentState == EConnectionState.UNKNOWN)
                                    {
                                        u.DisableCallBar = false;
                                    }
                                    else if (conversation.MasterCallBarDisable)
                                    {
                                        u.DisableCallBar = false;
                                    }
                                });

                                // Any state other than inbound ringing ends the master role, so
                                // the next inbound call can claim it.
                                if (conversation.ConnectionState.CurrentConnection.m_currentState != EConnectionState.RINGING
                                    || conversation.ConnectionState.CurrentConnection.m_connectionDirection != EConnectionDirection.INBOUND)
                                {
                                    if (conversation.MasterCallBarDisable)
                                    {
                                        conversation.MasterCallBarDisable = false;
                                    }
                                }
                            }

                            // Stays true only when no participant has an active call. It then
                            // drives both the video shutdown and the possible close below.
                            bool activeIfWindowIsNotActive = true;
                            foreach (CParticipant _participant in conversation.Participants)
                            {
                                if (_participant.PhoneState.IsEnabledActiveCall)
                                {
                                    // Chat is turned off and hidden for a call with a contact that
                                    // is not a user.
                                    if (!_participant.Contact.IsUser)
                                    {
                                        conversation.ConversationWindow.IsActivatedChat = false;
                                        conversation.ConversationWindow.IsVisibleChatButton = false;
                                    }

                                    CEventTraces.AddTrace("Try-ActiveConversation", "");
                                    // Called once for each participant with an active call. After
                                    // the first call the conversation is listed, so later calls
                                    // only send "ActiveConversations".
                                    ActiveConversation(conversation);
                                    activeIfWindowIsNotActive = false;
                                }
                            }

                            if (activeIfWindowIsNotActive)
                            {
                                // With no active call, a conversation that had video on first
                                // returns the webcam to the windows, then has video turned off and
                                // its button hidden.
                                if (conversation.ConversationWindow.IsActivatedVideo)
                                {
                                    ViewModelLocator.Instance.Caller.DisplayWebCamInWindows(true);
                                }
                                conversation.ConversationWindow.IsVisibleVideoButton = false;
                                conversation.ConversationWindow.IsActivatedVideo = false;
                            }

                            foreach (CGenericConnection connection in cco.m_Connections)
                            {
                                if (connection.m_currentState == EConnectionState.DISCONNECTED
                                 || connection.m_currentState == EConnectionState.HELD)
                                {
                                    // For a disconnected or held connection, a conversation linked
                                    // to a video call gets a ClearCall message for that call id,
                                    // serialised to XML and sent to the plugin.
                                    if (!String.IsNullOrEmpty(conversation.associateVideoCallId))
                                    {
                                        PlugIn.ClearCall clearCall = new PlugIn.ClearCall();
                                        clearCall.AccountId = "1";
                                        clearCall.Cid = conversation.associateVideoCallId;
                                        String message = CTools.XmlSerialize(clearCall);
                                        CEventPlugin.Instance.SendMessage(message);
                                    }
                                }
                            }


                            // Counted over every listed conversation, not just the matched one.
                            // Only when no call remains is the blacklist rebuilt to hold the local
                            // number under "MYNUMBER".
                            int call_established_countWap = this.Count(u => u.ConnectionState.IsEnabledActiveCall);
                            if (call_established_countWap == 0)
                            {
                                CBlacklist.Clear();
                                String myNumber = String.Empty;
                                // Falls back to the first device of the local contact when the
                                // monitored device has no number. An empty device list throws here
                                // and the outer catch logs it.
                                if (String.IsNullOrEmpty(ViewModelLocator.Instance.Datas.myMonitoredDevice.Number))
                                {
                                    myNumber = ViewModelLocator.MyContact.Devices[0].Number;
                                }
                                else
                                {
                                    myNumber = ViewModelLocator.Instance.Datas.myMonitoredDevice.Number;
                                }
                                CBlacklist.Add("MYNUMBER", myNumber);
                            }

                            // Only conversations without an active call and without chat open are
                            // closed. A conversation with chat open survives the call ending.
                            if (activeIfWindowIsNotActive && conversation.ConversationWindow.IsActivatedChat == false)
                            {
                                // A deleted call whose first connection ends with a reason listed
                                // in FreeMessages is closed after a delay, with the reason stored
                                // so the message can be shown. Any other case closes at once as an
                                // automatic close.
                                if (cco.m_ccoState == ECCoState.DELETED && conversation.ConnectionState != null && conversation.ConnectionState.FreeMessages.Contains(cco.m_Connections[0].m_currentReason))
                                {
                                    conversation.ConnectionState.CurrentConnection.m_currentReason = cco.m_Connections[0].m_currentReason;

                                    // A separate thread carries the wait, so the UI dispatcher is
                                    // not blocked while the message is shown.
                                    Thread closeThread = new Thread(onCloseConversation);
                                    closeThread.Start(conversation);
                                }
                                else
                                {
                                    CloseConversation(conversation.ConversationId, true);
                                }
                            }
                        }
                        else
                        {
                            CLogger.Warn("Impossible to get Conversation by cco : " + cco.m_ccoId);
                        }
                    }
                }

                DisplayButtonInContacts();

                // With call control in the sidebar, the communications summary is updated.
                // Otherwise it is emptied, and conversations whose window is hidden are forced
                // open.
                if (ViewModelLocator.Preferences.General.DisplayCallControlInSidebar)
                {
                    this.Communications.Update();
                }
                else
                {
                    this.Communications.Clear();
                    foreach (CConversation conversation in this.Where(u => u.HideWindow))
                    {
                        conversation.ForceOpenConversation();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        //================================================================
        private void onCloseConversation(Object parameter)
        {
            // Runs on a worker thread, so both steps that touch the conversation are posted to the
            // dispatcher. The first step shows the free message if the conversation has not been
            // torn down already.
            CConversation conversation = parameter as CConversation;
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (conversation.ConnectionState != null)
                {
                    conversation.ConnectionState.DisplayFreeMessage = true;
                }
            });

            // Thread.Sleep takes milliseconds, so the message stays up for ten seconds.
            Thread.Sleep(10000);
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // Runs as an automatic close, so it is skipped if chat, call log or document was
                // activated during the wait. If the conversation was already removed, its id
                // matches nothing.
                CloseConversation(conversation.ConversationId, true);
            });
        }

        //================================================================
        static CGenericCCo[] splitCCo(CGenericCCo cco)
        {
            try
            {
                List<CGenericCCo> list = new List<CGenericCCo>();
                CConversation conversation = null;
                bool add = true;

                // Internal and external calls are split per connection. For example, connections
                // c1 ESTABLISHED and c2 DISCONNECTED, with no conversation tracking c2, yield only
                // the c1 piece.
                if (cco.m_ccoType == ECCoType.INTERNAL || cco.m_ccoType == ECCoType.EXTERNAL)
                {
                    foreach (CGenericConnection connection in cco.m_Connections)
                    {
                        // Non-fax connections are deduplicated by id, so one connection listed
                        // twice yields one piece.
                        if (connection.m_mediaType != EMediaType.FAX)
                        {
                            add = true;
                            CGenericCCo myCco = new CGenericCCo
                            {
                                m_ccoId = connection.m_connectionId,
                                m_ccoState = cco.m_ccoState,
                                m_ccoType = cco.m_ccoType,
                                m_Connections = new CGenericConnection[] { connection }
                            };

                            if (connection.m_currentState == EConnectionState.DISCONNECTED)
                            {
                                myCco.m_ccoState = ECCoState.DELETED;
                                myCco.m_ccoType = ECCoType.UNKNOWN;
                                conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CcoId == connection.m_connectionId);
                                if (conversation == null)
                                {
                                    add = false;
                                }
                            }

                            if (add && list.Count(u => u.m_ccoId == myCco.m_ccoId) == 0)
                            {
                                list.Add(myCco);
                            }
                        }
                        else
                        {
                            // Fax connections are always added as their own piece, with no
                            // disconnect check and no deduplication.
                            add = true;
                            CGenericCCo myCco = new CGenericCCo
                            {
                                m_ccoId = connection.m_connectionId,
                                m_ccoState = cco.m_ccoState,
                                m_ccoType = cco.m_ccoType,
                                m_Connections = new CGenericConnection[] { connection }
                            };
                            list.Add(myCco);
                        }
                    }
                }
                else if (cco.m_ccoType == ECCoType.UNKNOWN)
                {
                    // An unknown-type call already tracked by a conversation with at most one
                    // connection is marked deleted in place. This changes the caller's object,
                    // which treatCall later stores on the conversation.
                    conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CcoId == cco.m_ccoId);

                    if (conversation != null && cco.m_Connections.Length <= 1)
                    {
                        cco.m_ccoState = ECCoState.DELETED;
                        cco.m_ccoType = ECCoType.UNKNOWN;
                        list.Add(cco);
                    }
                    else
                    {
                        // Reached when the call is untracked or has several connections. A tracked
                        // call with several connections is passed through whole; an untracked one
                        // is split per connection as above.
                        conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CcoId == cco.m_ccoId);
                        if (conversation != null)
                        {
                            list.Add(cco);
                        }
                        else
                        {
                            foreach (CGenericConnection connection in cco.m_Connections)
                            {
                                add = true;
                                CGenericCCo myCco = new CGenericCCo
                                {
                                    m_ccoId = connection.m_connectionId,
                                    m_ccoState = cco.m_ccoState,
                                    m_ccoType = cco.m_ccoType,
                                    m_Connections = new CGenericConnection[] { connection }
                                };

                                if (connection.m_currentState == EConnectionState.DISCONNECTED)
                                {
                                    myCco.m_ccoState = ECCoState.DELETED;
                                    myCco.m_ccoType = ECCoType.UNKNOWN;
                                    conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CcoId == connection.m_connectionId);
                                    if (conversation == null)
                                    {
                                        add = false;
                                    }
                                }

                                if (add && list.Count(u => u.m_ccoId == myCco.m_ccoId) == 0)
                                {
                                    list.Add(myCco);
                                }
                            }
                        }
                    }
                }
                else if (cco.m_ccoType == ECCoType.VIDEO_CONFERENCE)
                {
                    // A video conference that is still live is passed through whole without
                    // splitting.
                    if (cco.m_ccoState != ECCoState.DELETED)
                    {
                        list.Add(cco);
                    }
                    else
                    {
                        // A deleted conference tracked by a conversation is also passed through
                        // whole, so that conversation can tear it down.
                        conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CcoId == cco.m_ccoId);
                        if (conversation != null)
                        {
                            list.Add(cco);
                        }
                        else
                        {
                            foreach (CGenericConnection connection in cco.m_Connections)
                            {
                                add = true;
                                CGenericCCo myCco = new CGenericCCo
                                {
                                    m_ccoId = connection.m_connectionId,
                                    m_ccoState = cco.m_ccoState,
                                    m_ccoType = cco.m_ccoType,
                                    m_Connections = new CGenericConnection[] { connection }
                                };

                                if (connection.m_currentState == EConnectionState.DISCONNECTED)
                                {
                                    myCco.m_ccoState = ECCoState.DELETED;
                                    myCco.m_ccoType = ECCoType.UNKNOWN;
                                    conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CcoId == connection.m_connectionId);
                                    // A disconnected piece that no conversation tracks by its own
                                    // id falls back to the conference id. If that id is tracked,
                                    // the piece takes it.
                                    if (conversation == null)
                                    {
                                        conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CcoId == cco.m_ccoId);
                                        if (conversation == null)
                                        {
                                            add = false;
                                        }
                                        else
                                        {
                                            myCco.m_ccoId = cco.m_ccoId;
                                        }
                                    }
                                }
                                if (add && list.Count(u => u.m_ccoId == myCco.m_ccoId) == 0)
                                {
                                    list.Add(myCco);
                                }
                            }
                        }
                    }
                }

                return (list.ToArray());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return (null);
            }
        }

        //================================================================
        internal void TreatChat(CRoom room)
        {
            // Reschedules itself on the dispatcher when called from another thread, so
            // CChatManager always runs on the UI thread.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                CChatManager.GetConversation(this, room);
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    TreatChat(room);
                });
            }
        }

        //================================================================
        public void DisplayButtonInContacts()
        {
            try
            {
                // Considers only established or ringing conversations. One such conversation is
                // used as is. Among several, the first established one wins. For example, one
                // ringing and one established gives the established one, while two ringing give
                // none.
                CConversation[] connectedCallConvs = ViewModelLocator.Instance.Conversations.Where(u => u.ConnectionState.CurrentConnection.m_currentState == EConnectionState.ESTABLISHED || u.ConnectionState.CurrentConnection.m_currentState == EConnectionState.RINGING).ToArray();

                CConversation conversation = null;
                if (connectedCallConvs.Length == 1)
                {
                    conversation = connectedCallConvs[0];
                }
                else if (connectedCallConvs.Length > 1)
                {
                    conversation = connectedCallConvs.FirstOrDefault(u => u.ConnectionState.CurrentConnection.m_currentState == EConnectionState.ESTABLISHED);
                }

                // With no chosen conversation, every target receives DELETED, UNKNOWN and a null
                // connection, which describes an idle line.
                ECCoState cco_stat = ECCoState.DELETED;
                ECCoType cco_type = ECCoType.UNKNOWN;
                CGenericConnection conne = null;
                if (conversation != null)
                {
                    cco_stat = conversation.ConnectionState.CcoState;
                    cco_type = conversation.ConnectionState.CcoType;
                    conne = conversation.ConnectionState.CurrentConnection;
                }

                // The same state is pushed to every conversation's search view and to every
                // contact in People, so all call buttons agree.
                foreach (CConversation conv in this)
                {
                    conv.Search.SetConnection(cco_stat, cco_type, conne);
                }

                foreach (CContactExt contactsViewModels in ViewModelLocator.Instance.Datas.People)
                {
                    contactsViewModels.SetConnection(cco_stat, cco_type, conne);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        //================================================================
        public static CConversation GetConversationById(String conversationId)
        {
            // Returns the first match or null. It uses the shared instance, not a particular list.
            CConversation conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConversationId == conversationId);
            return conversation;
        }

        //================================================================
        public void SetMicro(Boolean state)
        {
            // Moves itself onto the dispatcher when needed, then applies the same microphone state
            // to every listed conversation.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                foreach (CConversation conversation in this)
                {
                    conversation.IsActivatedMicro = state;
                }
            }
            else
            {

                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    SetMicro(state);
                });
            }
        }

        //================================================================
        #region  Application Sharing
        //================================================================
        private void initApplicationSharing()
        {
            // Weak subscription to the event declared on CApplicationSharingPluginController. With
            // a null source, no controller instance is held.
            WeakEventListener<ConversationsViewModel, CApplicationSharingPluginController, ChangedEventArgs>.SubscribeToWeakGenericEvent(this, null, "OnChanged", this.CApplicationSharingPluginController_OnChanged);
        }

        //================================================================
        public void CApplicationSharingPluginController_OnChanged(Object sender, ChangedEventArgs e)
        {
            try
            {
                String applicationSharingType = e.Type;
                Boolean applicationSharingIsStart = e.IsStart;
                // Both flags are cleared first, so any combination the branches below do not cover
                // leaves both false.
                CanStartApplicationSharing = false;
                CanStopApplicationSharing = false;

                // A stop event of any type allows starting again. A start allows stopping only
                // when the type is "Sender". A start of any other type leaves both buttons
                // disabled.
                if (!applicationSharingIsStart)
                {
                    CanStartApplicationSharing = true;
                }
                else if (applicationSharingType == "Sender")
                {
                    if (applicationSharingIsStart)
                    {
                        CanStopApplicationSharing = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        //================================================================
        public bool CanStartApplicationSharing
        {
            get
            {
                return _canStartApplicationSharing;
            }
            set
            {
                _canStartApplicationSharing = value;
                // Raises the notification on every assignment, even when the value is unchanged.
                RaisePropertyChanged("CanStartApplicationSharing");
            }
        }

        //================================================================
        public bool CanStopApplicationSharing
        {
            get
            {
                return _canStopApplicationSharing;
            }
            set
            {
                _canStopApplicationSharing = value;
                // Same pattern as CanStartApplicationSharing. The notification goes through this
                // class's own PropertyChanged event.
                RaisePropertyChanged("CanStopApplicationSharing");
            }
        }

        //================================================================
        #endregion  Application Sharing
        //================================================================
        #region Implementation of INotifyPropertyChanged
        //================================================================

        //================================================================
        public event PropertyChangedEventHandler PropertyChanged;

        //================================================================
        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Implementation of INotifyPropertyChanged
        //================================================================
    }
}
