/*
 * Gives the media-service client a separate completion event for each of its operations, from the
 * waits on call, voice, DTMF, any and idle events through play, record, record time, script and
 * mute requests. Every member here is a field-like event of EventHandler<T>, where T is that
 * operation's own completed-args type, so a subscriber reads the result in a form typed for that
 * one operation. The events hold no shared state: each keeps its own handler list, and subscribing
 * to one has no effect on the others. Nothing in these declarations fixes an order of
 * subscription.
 */
namespace BelmeVo {
    using System;
    
    public partial class MediaServiceClient : System.ServiceModel.ClientBase<IMediaService>, IMediaService {
        
        #region TWS_WaitForCallConferenceEvent
        /// <summary>
        /// As a field-like event, it is backed by a compiler-generated delegate field that stays
        /// null until the first handler is added; += and -= replace that field atomically, so
        /// handlers can be added from several threads.
        /// </summary>
        public event System.EventHandler<TWS_WaitForCallConferenceEventCompletedEventArgs> TWS_WaitForCallConferenceEventCompleted;
        #endregion // TWS_WaitForCallConferenceEvent

        #region TWS_WaitForCallEvent
        /// <summary>
        /// This event is separate from the conference and internal variants around it, so a handler
        /// added here is attached only to this event and not to those.
        /// </summary>
        public event System.EventHandler<TWS_WaitForCallEventCompletedEventArgs> TWS_WaitForCallEventCompleted;
        #endregion // TWS_WaitForCallEvent

        #region TWS_WaitForCallEventInternal
        public event System.EventHandler<TWS_WaitForCallEventInternalCompletedEventArgs> TWS_WaitForCallEventInternalCompleted;
        #endregion // TWS_WaitForCallEventInternal

        #region TWS_WaitForACallEvent
        public event System.EventHandler<TWS_WaitForACallEventCompletedEventArgs> TWS_WaitForACallEventCompleted;
        #endregion // TWS_WaitForACallEvent

        #region TWS_WaitForAnyEvent
        public event System.EventHandler<TWS_WaitForAnyEventCompletedEventArgs> TWS_WaitForAnyEventCompleted;
        #endregion // TWS_WaitForAnyEvent

        #region TWS_WaitForVoiceEvent
        public event System.EventHandler<TWS_WaitForVoiceEventCompletedEventArgs> TWS_WaitForVoiceEventCompleted;
        #endregion // TWS_WaitForVoiceEvent

        #region TWS_WaitForVoiceEventInternal
        public event System.EventHandler<TWS_WaitForVoiceEventInternalCompletedEventArgs> TWS_WaitForVoiceEventInternalCompleted;
        #endregion // TWS_WaitForVoiceEventInternal

        #region TWS_WaitForDTMFAsync
        public event System.EventHandler<TWS_WaitForDTMFAsyncCompletedEventArgs> TWS_WaitForDTMFAsyncCompleted;
        #endregion // TWS_WaitForDTMFAsync

        #region TWS_WaitForIdle
        public event System.EventHandler<TWS_WaitForIdleCompletedEventArgs> TWS_WaitForIdleCompleted;
        #endregion // TWS_WaitForIdle

        #region TWS_StartPlay
        public event System.EventHandler<TWS_StartPlayCompletedEventArgs> TWS_StartPlayCompleted;
        #endregion // TWS_StartPlay

        #region TWS_StartPlayAndStopWhenReceivingADTMF
        public event System.EventHandler<TWS_StartPlayAndStopWhenReceivingADTMFCompletedEventArgs> TWS_StartPlayAndStopWhenReceivingADTMFCompleted;
        #endregion // TWS_StartPlayAndStopWhenReceivingADTMF

        #region TWS_StopPlay
        /// <summary>
        /// Stopping playback has its own event, distinct from the start events above, so code that
        /// tracks both start and stop results must subscribe to each.
        /// </summary>
        public event System.EventHandler<TWS_StopPlayCompletedEventArgs> TWS_StopPlayCompleted;
        #endregion // TWS_StopPlay
        
        #region TWS_StartRecord
        public event System.EventHandler<TWS_StartRecordCompletedEventArgs> TWS_StartRecordCompleted;
        #endregion // TWS_StartRecord

        #region TWS_StartRecordMedia
        public event System.EventHandler<TWS_StartRecordMediaCompletedEventArgs> TWS_StartRecordMediaCompleted;
        #endregion // TWS_StartRecordMedia

        #region TWS_StopRecord
        public event System.EventHandler<TWS_StopRecordCompletedEventArgs> TWS_StopRecordCompleted;
        #endregion // TWS_StopRecord

        #region TWS_StartRecordForRecIntrusion
        public event System.EventHandler<TWS_StartRecordForRecIntrusionCompletedEventArgs> TWS_StartRecordForRecIntrusionCompleted;
        #endregion // TWS_StartRecordForRecIntrusion

        #region TWS_GetRecordTime
        public event System.EventHandler<TWS_GetRecordTimeCompletedEventArgs> TWS_GetRecordTimeCompleted;
        #endregion // TWS_GetRecordTime

        #region TWS_StartScript
        public event System.EventHandler<TWS_StartScriptCompletedEventArgs> TWS_StartScriptCompleted;
        #endregion // TWS_StartScript

        #region TWS_MuteMicrophone
        public event System.EventHandler<TWS_MuteMicrophoneCompletedEventArgs> TWS_MuteMicrophoneCompleted;
        #endregion // TWS_MuteMicrophone

        #region TWS_MuteSpeaker
        public event System.EventHandler<TWS_MuteSpeakerCompletedEventArgs> TWS_MuteSpeakerCompleted;
        #endregion // TWS_MuteSpeaker

        #region TWS_MuteChannel
        /// <summary>
        /// Removing a handler with -= drops only the last matching delegate, so a handler that was
        /// added twice stays subscribed once after a single removal.
        /// </summary>
        public event System.EventHandler<TWS_MuteChannelCompletedEventArgs> TWS_MuteChannelCompleted;
        #endregion // TWS_MuteChannel

    }
}
