/*
 * Builds the summary of all current calls. Update runs onUpdate on a new thread. onUpdate walks
 * every connected participant of every conversation, groups them into one CUltronPart per CCO id
 * and gives each group an ECom state. It then splits the groups into the com, held and incoming
 * lists that bindings read, and raises their change notifications on the UI dispatcher through
 * onRaise. It also broadcasts the full list over the MVVM Light messenger. A static lock keeps
 * onUpdate and Clear from running at the same time, and the open-conversation command acts on
 * whatever ParticipantsOnCom held after the last update.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using System.Windows;

using TWS_Logger;
using ZenvoTec.Utils;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;

namespace ZenvoTec.ViewModels.Conversations
{
        public class CCommunications : ViewModelBase
        {              
            #region ParticipantsOnCom
            /// <summary>
            /// Each update replaces this collection, and the two lists below, with a new instance
            /// instead of editing it in place, so bindings see the new contents only through the
            /// notification raised in onRaise.
            /// </summary>
            public ObservableCollection<CUltronPart> ParticipantsOnCom
            {
                get { return _participantsOnCom; }
            }
            #endregion

            #region ParticipantsOnIncoming
            public ObservableCollection<CUltronPart> ParticipantsOnIncoming
            {
                get { return _participantsOnIncoming; }
            }
            #endregion

            #region ParticipantsOnHeld
            public ObservableCollection<CUltronPart> ParticipantsOnHeld
            {
                get { return _participantsOnHeld; }
            }
            #endregion

            #region Communicating
            public bool Communicating
            {
                get
                { 
                    // True when at least one of the three lists is non-empty; parts whose state
                    // none of the three filters accepts are in no list and do not make this true.
                    return !(ParticipantsOnCom.Count+ParticipantsOnIncoming.Count+ParticipantsOnHeld.Count==0);
                } 
            }
            #endregion 

            #region Members
            /// <summary>
            /// Holds every part found by the last update, including parts that are in no filtered
            /// list; this same instance is cleared at the start of each update and is the one sent
            /// to "CallControl" listeners.
            /// </summary>
            private ObservableCollection<CUltronPart> _allParticipants = new ObservableCollection<CUltronPart>();
            private ObservableCollection<CUltronPart> _participantsOnCom = new ObservableCollection<CUltronPart>();
            private ObservableCollection<CUltronPart> _participantsOnIncoming = new ObservableCollection<CUltronPart>();
            private ObservableCollection<CUltronPart> _participantsOnHeld = new ObservableCollection<CUltronPart>();
            /// <summary>
            /// Static, so one lock is shared by every instance: two updates, or an update and
            /// Clear, never rebuild the lists at the same time, even when they run on different
            /// objects.
            /// </summary>
            private static readonly object _locker = new object();
            #endregion

            #region Methods
            /// <summary>
            /// Returns at once; each call starts a fresh thread, and calls that overlap wait on the
            /// lock inside onUpdate.
            /// </summary>
            public void Update()
            {
                Thread excuteUpdate = new Thread(onUpdate);
                excuteUpdate.Start();                
            }

            /// <summary>
            /// Rebuilds everything from ViewModelLocator.Instance.Conversations; an exception is
            /// logged and the remaining steps of that run, including notifications and the
            /// broadcast, are skipped.
            /// </summary>
            public void onUpdate()
            {
                try
                {
                    lock (_locker)
                    {
                        DateTime _d1 = DateTime.Now;
                        _allParticipants.Clear();

                        foreach (CConversation conversation in ViewModelLocator.Instance.Conversations)
                        {
                            foreach (CParticipant participant in conversation.Participants)
                            {
                                // Participants without a connection are ignored and never cause a
                                // part to be created.
                                if (participant.PhoneState.Connection != null)
                                {
                                    // Parts are keyed by the conversation's CCO id, so all
                                    // connected participants of conversations that share that id
                                    // end up in one part; each matching participant overwrites
                                    // Ecom, so the state from the last one processed is kept.
                                    CUltronPart _ultronPart = _allParticipants.FirstOrDefault(u => u.OriginalCcoId == conversation.ConnectionState.GenericCCo.m_ccoId);

                                    // Create an UltronPart if not exitst.
                                    if (_ultronPart == null)
                                    {
                                        _ultronPart = new CUltronPart() { ConversationId = conversation.ConversationId, OriginalCcoId = conversation.ConnectionState.GenericCCo.m_ccoId };
                                        _allParticipants.Add(_ultronPart);
                                    }


                                    //  Calling

                                    if (participant.PhoneState.Connection.m_currentState == TWS_Constants.EConnectionState.eRinging && participant.PhoneState.Connection.m_connectionDirection == TWS_Constants.EConnectionDirection.eIncoming)
                                    {
                                        // The incoming-ringing test runs first and applies
                                        // whatever the CCO type, so such a connection never
                                        // reaches the rules below.
                                        _ultronPart.Ecom = ECom.INCOMING;
                                        _ultronPart.InsertParticipant(EPos.FIRST, participant, conversation);
                                    }
                                    else
                                    {

                                        // Simple CCO
                                        if (conversation.ConnectionState.CcoType == TWS_Constants.ECCoType.SimpleCCo)
                                        {
                                            // For a simple CCO, a connection that is in
                                            // conversation, reconnecting, or ringing outward
                                            // counts as an active call; continue skips the
                                            // remaining rules for this participant.
                                            if ((participant.PhoneState.Connection.m_currentState == TWS_Constants.EConnectionState.eConversation || (participant.PhoneState.Connection.m_currentState == TWS_Constants.EConnectionState.eReconnect) ||
                                                (participant.PhoneState.Connection.m_currentState == TWS_Constants.EConnectionState.eRinging && participant.PhoneState.Connection.m_connectionDirection == TWS_Constants.EConnectionDirection.eOutgoing)))
                                            {
                                                _ultronPart.Ecom = ECom.COM;
                                                _ultronPart.InsertParticipant(EPos.FIRST, participant, conversation);
                                                continue;
                                            }
                                        }

                                        // A simple CCO that was terminated with a busy reason is
                                        // tagged BUSY, and the filter below places it with the
                                        // active calls.
                                        if (conversation.ConnectionState.CcoType == TWS_Constants.ECCoType.SimpleCCo && (participant.PhoneState.Connection.m_currentState == TWS_Constants.EConnectionState.eTerminate && participant.PhoneState.Connection.m_currentReason == TWS_Constants.EStateReason.eBusy))
                                        {
                                            _ultronPart.Ecom = ECom.BUSY;
                                            _ultronPart.InsertParticipant(EPos.FIRST, participant, conversation);
                                            continue;
                                        }

                                        // A held simple call is tagged HELD and ends up in
                                        // ParticipantsOnHeld.
                                        if (conversation.ConnectionState.CcoType == TWS_Constants.ECCoType.SimpleCCo && participant.PhoneState.Connection.m_currentState == TWS_Constants.EConnectionState.eHeld)
                                        {
                                            _ultronPart.Ecom = ECom.HELD;
                                            _ultronPart.InsertParticipant(EPos.FIRST, participant, conversation);
                                            continue;
                                        }

                                        // For a transfer CCO in the com state, a held leg goes to
                                        // slot 1 and a leg in any other state goes to slot 0; when
                                        // the whole CCO is held, each leg is inserted at UNDEF
                                        // instead.
                                        if (conversation.ConnectionState.CcoType == TWS_Constants.ECCoType.TransferCCo)
                                        {
                                            // Transfer Com
                                            if (conversation.ConnectionState.CcoState == TWS_Constants.ECCoState.eCom)
                                            {
                                                _ultronPart.Ecom = ECom.COM;

                                                if (participant.PhoneState.Connection.m_currentState == TWS_Constants.EConnectionState.eHeld)
                                                {
                                                    _ultronPart.InsertParticipant(EPos.SECOND, participant, conversation);
                                                    continue;
                                                }
                                                else
                                                {
                                                    _ultronPart.InsertParticipant(EPos.FIRST, participant, conversation);
                                                    continue;
                                                }
                                            }

                                            // Transfer Held
                                            if (conversation.ConnectionState.CcoState == TWS_Constants.ECCoState.eHeld)
                                            {
                                                _ultronPart.Ecom = ECom.HELD;
                                                _ultronPart.InsertParticipant(EPos.UNDEF, participant, conversation);
                                                continue;
                                            }
                                        }

                                        // A conference CCO maps com to CONFERENCE and held to
                                        // CONFHELD, with every participant inserted at UNDEF. A
                                        // participant that matches no rule still leaves its part
                                        // in _allParticipants, keeping whatever Ecom the part
                                        // already had.
                                        if (conversation.ConnectionState.CcoType == TWS_Constants.ECCoType.ConferenceCCo)
                                        {
                                            // Conference Com
                                            if (conversation.ConnectionState.CcoState == TWS_Constants.ECCoState.eCom)
                                            {
                                                _ultronPart.Ecom = ECom.CONFERENCE;
                                                _ultronPart.InsertParticipant(EPos.UNDEF, participant, conversation);
                                                continue;
                                            }

                                            // Conference Held
                                            if (conversation.ConnectionState.CcoState == TWS_Constants.ECCoState.eHeld)
                                            {
                                                _ultronPart.Ecom = ECom.CONFHELD;
                                                _ultronPart.InsertParticipant(EPos.UNDEF, participant, conversation);
                                                continue;
                                            }
                                        }
                                    }
                                }
                                
                            }
                        }

                        // Copy from all participants on Com state
                        _participantsOnCom = _allParticipants.Where(u => u.Ecom == ECom.COM||u.Ecom==ECom.CONFERENCE||u.Ecom==ECom.BUSY).ToObservableCollection();
                        // Held and conference-held parts form the held list; the line above puts
                        // COM, CONFERENCE and BUSY together as the active list.
                        _participantsOnHeld = _allParticipants.Where(u => u.Ecom == ECom.HELD || u.Ecom == ECom.CONFHELD).ToObservableCollection();
                        // Incoming parts get a list of their own.
                        _participantsOnIncoming = _allParticipants.Where(u => u.Ecom == ECom.INCOMING).ToObservableCollection();

                        // The lock is still held during this one-second pause, so the elapsed time
                        // traced below includes it, and Clear or another update waits at least
                        // that long.
                        Thread.Sleep(1000);

                        // Notifications are raised only after all three fields have been
                        // reassigned, so bindings read the new collections when they are notified.
                        onRaise();

                        TimeSpan span = DateTime.Now - _d1;
                        CLogger.Trace("Update ESO Communications : " + ((int)span.TotalMilliseconds).ToString() + " ms");
                        // Sends _allParticipants itself, not a new list, to recipients registered
                        // with the "CallControl" token; the next update clears and refills this
                        // same instance.
                        Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage<ObservableCollection<CUltronPart>>(_allParticipants, string.Empty), "CallControl");
                    }

                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }

            /// <summary>
            /// Must run on the UI thread. When called from the update thread it re-posts itself
            /// through the dispatcher and returns, so the notifications arrive later and
            /// asynchronously.
            /// </summary>
            private void onRaise()
            {
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    DateTime _d1 = DateTime.Now;
                    RaisePropertyChanged("ParticipantsOnCom");
                    RaisePropertyChanged("ParticipantsOnHeld");
                    RaisePropertyChanged("ParticipantsOnIncoming");
                    // Communicating is derived from the three lists, so it is announced together
                    // with them.
                    RaisePropertyChanged("Communicating");
                    TimeSpan span = DateTime.Now - _d1;
                    CLogger.Trace("OnRaise ESO Communications : " + ((int)span.TotalMilliseconds).ToString() + " ms");
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() => { onRaise();  });
                }
            }
                       
            #endregion

            #region Commands

            #region Command_OpenConversation

            /// <summary>
            /// Command getter.
            /// </summary>
            private RelayCommand _command_OpenConversation;

            /// <summary>
            /// Created on the first read and reused afterwards, so every binding shares one
            /// command; it has no can-execute check.
            /// </summary>
            public RelayCommand Command_OpenConversation
            {
                get
                {
                    if (_command_OpenConversation == null)
                    {
                        _command_OpenConversation = new RelayCommand(onOpenConversation);
                    }
                    return _command_OpenConversation;
                }
            }

            /// <summary>
            /// Function Open Conversation.
            /// </summary>
            private void onOpenConversation()
            {
                // Forces open the conversation behind every participant of every active part. The
                // null placeholders that fill a part's two fixed slots are skipped, and
                // participants whose conversation id matches no current conversation are ignored.
                if (ParticipantsOnCom.Count > 0)
                {
                    foreach (CUltronPart part in ParticipantsOnCom)
                    {
                        foreach (CPalronParticipant participant in part.Participants)
                        {
                            if (participant != null)
                            {
                                CConversation _conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConversationId == participant.ConversationId);
                                if (_conversation != null)
                                    _conversation.ForceOpenConversation();
                            }
                        }
                        
                    }
                }
            }
            #endregion

            #endregion

            #region Clear
            /// <summary>
            /// Must run on the UI thread; from any other thread it posts itself to the dispatcher
            /// and returns before anything is cleared. Unlike onUpdate, it empties the existing
            /// list instances in place, then notifies.
            /// </summary>
            public void Clear()
            {
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    lock (_locker)
                    {
                        _allParticipants.Clear();
                        _participantsOnCom.Clear();
                        _participantsOnHeld.Clear();
                        _participantsOnIncoming.Clear();

                        onRaise();
                    }
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() => { Clear(); });
                }
            }
            #endregion
        }
}
