namespace BelmeVo
{
    using System.Windows;
    using System.Windows.Browser;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.ComponentModel;
    using System;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class MediaServiceClient : System.ServiceModel.ClientBase<IMediaService>, IMediaService {
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StartDeviceMonitorEventDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StartDeviceMonitorEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartDeviceMonitorEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StopDeviceMonitorEventDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StopDeviceMonitorEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StopDeviceMonitorEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_CancelBookingDeviceDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_CancelBookingDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_CancelBookingDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_CountMediaRoomFreeDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_CountMediaRoomFreeDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_CountMediaRoomFreeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_GetFreeChannelSessionIdDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_GetFreeChannelSessionIdDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetFreeChannelSessionIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_SetDeviceScriptDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_SetDeviceScriptDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetDeviceScriptCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MoveFileDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MoveFileDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MoveFileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_CopyFileDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_CopyFileDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_CopyFileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_ResetDeviceDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_ResetDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ResetDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_AcceptCallFromDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_AcceptCallFromDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AcceptCallFromCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_AnswerCallQueuedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_AnswerCallQueuedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AnswerCallQueuedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_AnswerCallQueuedAndWaitForEstablishedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_AnswerCallQueuedAndWaitForEstablishedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AnswerCallQueuedAndWaitForEstablishedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_ClearConnectionActiveDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_ClearConnectionActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ClearConnectionActiveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_HoldCallActiveDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_HoldCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_HoldCallActiveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_IntrudeConnectionActiveDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_IntrudeConnectionActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_IntrudeConnectionActiveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_IntrudeConnectionActiveWaitForEstablishedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_IntrudeConnectionActiveWaitForEstablishedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_IntrudeConnectionActiveWaitForEstablishedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MakeCallWaitForEstablishedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MakeCallWaitForEstablishedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MakeCallWaitForEstablishedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MakeCallWaitForDeliveredDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MakeCallWaitForDeliveredDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MakeCallWaitForDeliveredCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MakeCallWaitForNotifiedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MakeCallWaitForNotifiedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MakeCallWaitForNotifiedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MakeCallFromFreeDeviceWaitForDeliveredDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MakeCallFromFreeDeviceWaitForDeliveredDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MakeCallFromFreeDeviceWaitForDeliveredCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MakeCallNoWaitDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MakeCallNoWaitDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MakeCallNoWaitCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_RetrieveCallHeldDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_RetrieveCallHeldDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_RetrieveCallHeldCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_ReconnectCallActiveDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_ReconnectCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ReconnectCallActiveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_ReconnectCallActiveAndWaitForEstablishedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_ReconnectCallActiveAndWaitForEstablishedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ReconnectCallActiveAndWaitForEstablishedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_SingleStepTransferActiveDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_SingleStepTransferActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SingleStepTransferActiveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_ConsultationCallActiveDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_ConsultationCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConsultationCallActiveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_ConsultationCallActiveAndWaitForEstablishedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_ConsultationCallActiveAndWaitForEstablishedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConsultationCallActiveAndWaitForEstablishedCompletedDelegate;

        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_ConsultationCallActiveAndWaitForDeliveredDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_ConsultationCallActiveAndWaitForDeliveredDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConsultationCallActiveAndWaitForDeliveredCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_DivertCallQueuedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_DivertCallQueuedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DivertCallQueuedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_DivertCallActiveDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_DivertCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DivertCallActiveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_TransferCallActiveDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_TransferCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_TransferCallActiveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MakeCallWithFreeDeviceDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MakeCallWithFreeDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MakeCallWithFreeDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_QueryCCoDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_QueryCCoDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_QueryCCoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_GetMediaDeviceNumberListByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_GetMediaDeviceNumberListByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetMediaDeviceNumberListByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_GetDeviceNumberDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_GetDeviceNumberDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetDeviceNumberCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_GetDeviceNumberToCallDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_GetDeviceNumberToCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetDeviceNumberToCallCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_GetDeviceStateDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_GetDeviceStateDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetDeviceStateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_IsThisAMediaDeviceDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_IsThisAMediaDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_IsThisAMediaDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForAllCallConferenceEventDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForAllCallConferenceEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForAllCallConferenceEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForCallConferenceEventDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForCallConferenceEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForCallConferenceEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForCallEventDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForCallEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForCallEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForCallEventInternalDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForCallEventInternalDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForCallEventInternalCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForACallEventDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForACallEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForACallEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForAnyEventDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForAnyEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForAnyEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForVoiceEventDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForVoiceEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForVoiceEventCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForVoiceEventInternalDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForVoiceEventInternalDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForVoiceEventInternalCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForDTMFAsyncDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForDTMFAsyncDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForDTMFAsyncCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_WaitForIdleDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_WaitForIdleDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WaitForIdleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StartPlayDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StartPlayDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartPlayCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StartPlayAndStopWhenReceivingADTMFDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StartPlayAndStopWhenReceivingADTMFDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartPlayAndStopWhenReceivingADTMFCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StopPlayDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StopPlayDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StopPlayCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StartRecordDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StartRecordDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartRecordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StartRecordMediaDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StartRecordMediaDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartRecordMediaCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StopRecordDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StopRecordDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StopRecordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StartRecordForRecIntrusionDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StartRecordForRecIntrusionDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartRecordForRecIntrusionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_GetRecordTimeDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_GetRecordTimeDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetRecordTimeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_StartScriptDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_StartScriptDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartScriptCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MuteMicrophoneDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MuteMicrophoneDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MuteMicrophoneCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MuteSpeakerDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MuteSpeakerDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MuteSpeakerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_MuteChannelDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_MuteChannelDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MuteChannelCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_JoinConferenceDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_JoinConferenceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_JoinConferenceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_SetConferenceIdDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_SetConferenceIdDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetConferenceIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_GetConferenceIdDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_GetConferenceIdDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetConferenceIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_LeaveConferenceDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_LeaveConferenceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_LeaveConferenceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginStopWaitingForAllCallConferenceEventDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndStopWaitingForAllCallConferenceEventDelegate;
        
        private System.Threading.SendOrPostCallback onStopWaitingForAllCallConferenceEventCompletedDelegate;

        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginSELDAREX_IsDeviceInConferenceDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndSELDAREX_IsDeviceInConferenceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_IsDeviceInConferenceCompletedDelegate;

        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IMediaService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        private System.EventHandler<SELDAREX_StartDeviceMonitorEventCompletedEventArgs> SELDAREX_StartDeviceMonitorEventCompletedHandler;
        
        private System.EventHandler<SELDAREX_StopDeviceMonitorEventCompletedEventArgs> SELDAREX_StopDeviceMonitorEventCompletedHandler;
        
        private System.EventHandler<SELDAREX_CancelBookingDeviceCompletedEventArgs> SELDAREX_CancelBookingDeviceCompletedHandler;
        
        private System.EventHandler<SELDAREX_CountMediaRoomFreeCompletedEventArgs> SELDAREX_CountMediaRoomFreeCompletedHandler;
        
        private System.EventHandler<SELDAREX_GetFreeChannelSessionIdCompletedEventArgs> SELDAREX_GetFreeChannelSessionIdCompletedHandler;
        
        private System.EventHandler<SELDAREX_SetDeviceScriptCompletedEventArgs> SELDAREX_SetDeviceScriptCompletedHandler;
        
        private System.EventHandler<SELDAREX_MoveFileCompletedEventArgs> SELDAREX_MoveFileCompletedHandler;
        
        private System.EventHandler<SELDAREX_CopyFileCompletedEventArgs> SELDAREX_CopyFileCompletedHandler;
        
        private System.EventHandler<SELDAREX_ResetDeviceCompletedEventArgs> SELDAREX_ResetDeviceCompletedHandler;
        
        private System.EventHandler<SELDAREX_AcceptCallFromCompletedEventArgs> SELDAREX_AcceptCallFromCompletedHandler;
        
        private System.EventHandler<SELDAREX_AnswerCallQueuedCompletedEventArgs> SELDAREX_AnswerCallQueuedCompletedHandler;
        
        private System.EventHandler<SELDAREX_AnswerCallQueuedAndWaitForEstablishedCompletedEventArgs> SELDAREX_AnswerCallQueuedAndWaitForEstablishedCompletedHandler;
        
        private System.EventHandler<SELDAREX_ClearConnectionActiveCompletedEventArgs> SELDAREX_ClearConnectionActiveCompletedHandler;
        
        private System.EventHandler<SELDAREX_HoldCallActiveCompletedEventArgs> SELDAREX_HoldCallActiveCompletedHandler;
        
        private System.EventHandler<SELDAREX_IntrudeConnectionActiveCompletedEventArgs> SELDAREX_IntrudeConnectionActiveCompletedHandler;
        
        private System.EventHandler<SELDAREX_IntrudeConnectionActiveWaitForEstablishedCompletedEventArgs> SELDAREX_IntrudeConnectionActiveWaitForEstablishedCompletedHandler;
        
        private System.EventHandler<SELDAREX_MakeCallWaitForEstablishedCompletedEventArgs> SELDAREX_MakeCallWaitForEstablishedCompletedHandler;
        
        private System.EventHandler<SELDAREX_MakeCallWaitForDeliveredCompletedEventArgs> SELDAREX_MakeCallWaitForDeliveredCompletedHandler;
        
        private System.EventHandler<SELDAREX_MakeCallWaitForNotifiedCompletedEventArgs> SELDAREX_MakeCallWaitForNotifiedCompletedHandler;
        
        private System.EventHandler<SELDAREX_MakeCallFromFreeDeviceWaitForDeliveredCompletedEventArgs> SELDAREX_MakeCallFromFreeDeviceWaitForDeliveredCompletedHandler;
        
        private System.EventHandler<SELDAREX_MakeCallNoWaitCompletedEventArgs> SELDAREX_MakeCallNoWaitCompletedHandler;
        
        private System.EventHandler<SELDAREX_RetrieveCallHeldCompletedEventArgs> SELDAREX_RetrieveCallHeldCompletedHandler;
        
        private System.EventHandler<SELDAREX_ReconnectCallActiveCompletedEventArgs> SELDAREX_ReconnectCallActiveCompletedHandler;
        
        private System.EventHandler<SELDAREX_ReconnectCallActiveAndWaitForEstablishedCompletedEventArgs> SELDAREX_ReconnectCallActiveAndWaitForEstablishedCompletedHandler;
        
        private System.EventHandler<SELDAREX_SingleStepTransferActiveCompletedEventArgs> SELDAREX_SingleStepTransferActiveCompletedHandler;
        
        private System.EventHandler<SELDAREX_ConsultationCallActiveCompletedEventArgs> SELDAREX_ConsultationCallActiveCompletedHandler;
        
        private System.EventHandler<SELDAREX_ConsultationCallActiveAndWaitForEstablishedCompletedEventArgs> SELDAREX_ConsultationCallActiveAndWaitForEstablishedCompletedHandler;
        
        private System.EventHandler<SELDAREX_ConsultationCallActiveAndWaitForDeliveredCompletedEventArgs> SELDAREX_ConsultationCallActiveAndWaitForDeliveredCompletedHandler;
        
        private System.EventHandler<SELDAREX_DivertCallQueuedCompletedEventArgs> SELDAREX_DivertCallQueuedCompletedHandler;
        
        private System.EventHandler<SELDAREX_DivertCallActiveCompletedEventArgs> SELDAREX_DivertCallActiveCompletedHandler;
        
        private System.EventHandler<SELDAREX_TransferCallActiveCompletedEventArgs> SELDAREX_TransferCallActiveCompletedHandler;
        
        private System.EventHandler<SELDAREX_MakeCallWithFreeDeviceCompletedEventArgs> SELDAREX_MakeCallWithFreeDeviceCompletedHandler;

        private System.EventHandler<SELDAREX_QueryCCoCompletedEventArgs> SELDAREX_QueryCCoCompletedHandler;
        
        private System.EventHandler<SELDAREX_GetMediaDeviceNumberListByDomainCompletedEventArgs> SELDAREX_GetMediaDeviceNumberListByDomainCompletedHandler;
        
        private System.EventHandler<SELDAREX_GetDeviceNumberCompletedEventArgs> SELDAREX_GetDeviceNumberCompletedHandler;
        
        private System.EventHandler<SELDAREX_GetDeviceNumberToCallCompletedEventArgs> SELDAREX_GetDeviceNumberToCallCompletedHandler;
        
        private System.EventHandler<SELDAREX_GetDeviceStateCompletedEventArgs> SELDAREX_GetDeviceStateCompletedHandler;
        
        private System.EventHandler<SELDAREX_IsThisAMediaDeviceCompletedEventArgs> SELDAREX_IsThisAMediaDeviceCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForAllCallConferenceEventCompletedEventArgs> SELDAREX_WaitForAllCallConferenceEventCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForCallConferenceEventCompletedEventArgs> SELDAREX_WaitForCallConferenceEventCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForCallEventCompletedEventArgs> SELDAREX_WaitForCallEventCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForCallEventInternalCompletedEventArgs> SELDAREX_WaitForCallEventInternalCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForACallEventCompletedEventArgs> SELDAREX_WaitForACallEventCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForAnyEventCompletedEventArgs> SELDAREX_WaitForAnyEventCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForVoiceEventCompletedEventArgs> SELDAREX_WaitForVoiceEventCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForVoiceEventInternalCompletedEventArgs> SELDAREX_WaitForVoiceEventInternalCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForDTMFAsyncCompletedEventArgs> SELDAREX_WaitForDTMFAsyncCompletedHandler;
        
        private System.EventHandler<SELDAREX_WaitForIdleCompletedEventArgs> SELDAREX_WaitForIdleCompletedHandler;
        
        private System.EventHandler<SELDAREX_StartPlayCompletedEventArgs> SELDAREX_StartPlayCompletedHandler;
        
        private System.EventHandler<SELDAREX_StartPlayAndStopWhenReceivingADTMFCompletedEventArgs> SELDAREX_StartPlayAndStopWhenReceivingADTMFCompletedHandler;
        
        private System.EventHandler<SELDAREX_StopPlayCompletedEventArgs> SELDAREX_StopPlayCompletedHandler;
        
        private System.EventHandler<SELDAREX_StartRecordCompletedEventArgs> SELDAREX_StartRecordCompletedHandler;
        
        private System.EventHandler<SELDAREX_StartRecordMediaCompletedEventArgs> SELDAREX_StartRecordMediaCompletedHandler;
        
        private System.EventHandler<SELDAREX_StopRecordCompletedEventArgs> SELDAREX_StopRecordCompletedHandler;
        
        private System.EventHandler<SELDAREX_StartRecordForRecIntrusionCompletedEventArgs> SELDAREX_StartRecordForRecIntrusionCompletedHandler;
        
        private System.EventHandler<SELDAREX_GetRecordTimeCompletedEventArgs> SELDAREX_GetRecordTimeCompletedHandler;
        
        private System.EventHandler<SELDAREX_StartScriptCompletedEventArgs> SELDAREX_StartScriptCompletedHandler;
        
        private System.EventHandler<SELDAREX_MuteMicrophoneCompletedEventArgs> SELDAREX_MuteMicrophoneCompletedHandler;
        
        private System.EventHandler<SELDAREX_MuteSpeakerCompletedEventArgs> SELDAREX_MuteSpeakerCompletedHandler;
        
        private System.EventHandler<SELDAREX_MuteChannelCompletedEventArgs> SELDAREX_MuteChannelCompletedHandler;
        
        private System.EventHandler<SELDAREX_JoinConferenceCompletedEventArgs> SELDAREX_JoinConferenceCompletedHandler;
        
        private System.EventHandler<SELDAREX_SetConferenceIdCompletedEventArgs> SELDAREX_SetConferenceIdCompletedHandler;
        
        private System.EventHandler<SELDAREX_GetConferenceIdCompletedEventArgs> SELDAREX_GetConferenceIdCompletedHandler;
        
        private System.EventHandler<SELDAREX_LeaveConferenceCompletedEventArgs> SELDAREX_LeaveConferenceCompletedHandler;

        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StopWaitingForAllCallConferenceEventCompletedHandler;

        private System.EventHandler<SELDAREX_IsDeviceInConferenceCompletedEventArgs> SELDAREX_IsDeviceInConferenceCompletedHandler;

        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompletedHandler;
    }
}
