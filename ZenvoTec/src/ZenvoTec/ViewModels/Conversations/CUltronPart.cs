/*
 * Holds one call group built by CCommunications.onUpdate: the conversation and CCO id it came
 * from, its ECom state, and its participants. InsertParticipant wraps a participant and its
 * conversation's state in a CPalronParticipant. It places the entry in slot 0, in slot 1 or after
 * them, always on the UI thread.
 */
using System;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using System.Windows;

using TWS_Logger;

namespace ZenvoTec.ViewModels.Conversations
{
        public class CUltronPart : ViewModelBase
        {         
            #region Members
            private string _conversationId;

            #region ConversationId
            /// <summary>
            /// The setter raises no notification; onUpdate sets this once, when it creates the
            /// part.
            /// </summary>
            public string ConversationId
            {
                get { return _conversationId; }
                set { _conversationId = value; }
            }
            #endregion

            /// <summary>
            /// Created on the first read. The first insertion pads it with two null entries, so
            /// indexes 0 and 1 exist once anything has been inserted, and readers must skip the
            /// nulls.
            /// </summary>
            private ObservableCollection<CPalronParticipant> _participants;

            #region Participants
            public ObservableCollection<CPalronParticipant> Participants
            {
                get 
                {
                    if(_participants == null)
                        _participants = new ObservableCollection<CPalronParticipant>();
                    return _participants; 
                }
                set 
                { 
                    _participants = value; 
                    RaisePropertyChanged("Participants"); 
                }
            }
            #endregion
            private string _originalCcoId;

            #region OriginalCcoId
            public string OriginalCcoId
            {
                get { return _originalCcoId; }
                set {  _originalCcoId = value; RaisePropertyChanged("OriginalCcoId"); }
            }
            #endregion

            private ECom _ecom;

            #region Ecom
            public ECom Ecom
            {
                get { return _ecom; }
                set 
                { 
                    _ecom = value;
                    RaisePropertyChanged("Ecom"); 
                }
            }
            #endregion

            #endregion
            
            #region Methods

            /// <summary>
            /// Off the UI thread, the call is posted to the dispatcher and returns at once, so the
            /// insertion happens later. FIRST always overwrites slot 0 and SECOND always overwrites
            /// slot 1. Because &amp;&amp; binds tighter than ||, any other position whose numeric
            /// value is 0 takes slot 0 if it is empty, else slot 1 if that is empty. Any remaining
            /// position, or a numeric-0 position with both slots filled, is appended from index 2.
            /// Errors are logged, not thrown.
            /// </summary>
            public void InsertParticipant(EPos position, CParticipant participant,CConversation conversation)
            {
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    try 
                    {
                        if (Participants.Count == 0)
                        {
                            Participants.Add(null);
                            Participants.Add(null);
                        }
                        // Each insertion creates a new entry that carries the participant together
                        // with its conversation's id, connection state, call-button display and
                        // transfer and conference targets.
                        CPalronParticipant _participant = new CPalronParticipant() 
                        { 
                            ConversationId = conversation.ConversationId,
                            Participant = participant,
                            ConnectionState = conversation.ConnectionState,
                            CallButtonDisplay = conversation.DisplayCallButtons,
                            ConversationToTransfer = conversation.ConversationToTransfer,
                            ConversationToConference=conversation.ConversationToConference
                        };

                        if (position == EPos.FIRST || (int)position == 0 && Participants[0]==null)
                        {
                            Participants[0] = _participant;
                        }
                        else if (position == EPos.SECOND || (int)position == 0 && Participants[1] == null)
                        {
                            Participants[1] = _participant;
                        }
                        else
                        {
                            Participants.Add(_participant);
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() => { InsertParticipant(position, participant, conversation); });
                }
            }
                        
            #endregion
        }
}
