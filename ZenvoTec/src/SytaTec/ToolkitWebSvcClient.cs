namespace SytaTec {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>, SytaTec.IToolkitWebSvc {
        
        private BeginOperationDelegate onBeginSELDAREX_InterceptCallByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_InterceptCallByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_InterceptCallByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_MakeCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_MakeCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MakeCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_MakeCallByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_MakeCallByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MakeCallByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_MakeCallbackByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_MakeCallbackByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_MakeCallbackByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_QueryDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_QueryDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_QueryDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_QueryDeviceForwardInfoDelegate;
        
        private EndOperationDelegate onEndSELDAREX_QueryDeviceForwardInfoDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_QueryDeviceForwardInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_QueryDeviceForwardInfoByDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_QueryDeviceForwardInfoByDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_QueryDeviceForwardInfoByDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetForwardOnDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetForwardOnDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetForwardOnCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetForwardOnByDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetForwardOnByDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetForwardOnByDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetForwardOffDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetForwardOffDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetForwardOffCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetForwardOffByDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetForwardOffByDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetForwardOffByDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetAllForwardsDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetAllForwardsDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetAllForwardsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ForwardUpdateDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ForwardUpdateDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ForwardUpdateCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetMessageLightDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetMessageLightDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetMessageLightCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SnapshotDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SnapshotDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SnapshotDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ReconnectCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ReconnectCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ReconnectCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ReconnectCallActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ReconnectCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ReconnectCallActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ReconnectCallActiveByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ReconnectCallActiveByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ReconnectCallActiveByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_RetrieveCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_RetrieveCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_RetrieveCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_RetrieveCallHeldDelegate;
        
        private EndOperationDelegate onEndSELDAREX_RetrieveCallHeldDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_RetrieveCallHeldCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_RetrieveCallHeldByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_RetrieveCallHeldByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_RetrieveCallHeldByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SingleStepTransDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SingleStepTransDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SingleStepTransCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SingleStepTransActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SingleStepTransActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SingleStepTransActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SingleStepTransActiveByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SingleStepTransActiveByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SingleStepTransActiveByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_TransferCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_TransferCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_TransferCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_TransferCallTransActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_TransferCallTransActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_TransferCallTransActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_TransferCallActiveByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_TransferCallActiveByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_TransferCallActiveByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ParkCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ParkCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ParkCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ParkCallActiveByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ParkCallActiveByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ParkCallActiveByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SendFacilityDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SendFacilityDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SendFacilityCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetAgentStateDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetAgentStateDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetAgentStateCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AgentLoginDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AgentLoginDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AgentLoginCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AgentLogoutDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AgentLogoutDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AgentLogoutCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_QueryAgentStateDelegate;
        
        private EndOperationDelegate onEndSELDAREX_QueryAgentStateDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_QueryAgentStateCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_QueryAgentStateByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_QueryAgentStateByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_QueryAgentStateByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetMyDeviceSetListDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetMyDeviceSetListDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetMyDeviceSetListCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetMyActiveDeviceSetDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetMyActiveDeviceSetDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetMyActiveDeviceSetCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetMyActiveDeviceSetByNameDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetMyActiveDeviceSetByNameDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetMyActiveDeviceSetByNameCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SetCallDataDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SetCallDataDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SetCallDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetCallDataDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetCallDataDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetCallDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ChangeKeyCallDataDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ChangeKeyCallDataDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ChangeKeyCallDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetProvidersStateDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetProvidersStateDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetProvidersStateCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetDevicesStateDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetDevicesStateDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetDevicesStateCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SendMessageEventDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SendMessageEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SendMessageEventCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_OpenMakeCallByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_OpenMakeCallByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_OpenMakeCallByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_OpenMakeCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_OpenMakeCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_OpenMakeCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_Make2CallTransferInGroupDelegate;
        
        private EndOperationDelegate onEndSELDAREX_Make2CallTransferInGroupDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_Make2CallTransferInGroupCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ConnectToEventServiceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ConnectToEventServiceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConnectToEventServiceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_DisconnectFromEventServiceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_DisconnectFromEventServiceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DisconnectFromEventServiceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetEventDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetEventDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetEventCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetUserPresenceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetUserPresenceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetUserPresenceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetApiKeysDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetApiKeysDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetApiKeysCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_CreateApiKeyDelegate;
        
        private EndOperationDelegate onEndSELDAREX_CreateApiKeyDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_CreateApiKeyCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_DeleteApiKeyDelegate;
        
        private EndOperationDelegate onEndSELDAREX_DeleteApiKeyDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DeleteApiKeyCompletedDelegate;
        
        private BeginOperationDelegate onBeginSeldaRex_WaitForGenricEventDelegate;
        
        private EndOperationDelegate onEndSeldaRex_WaitForGenricEventDelegate;
        
        private System.Threading.SendOrPostCallback onSeldaRex_WaitForGenricEventCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetCGenericConnectionTestDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetCGenericConnectionTestDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetCGenericConnectionTestCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetErrorMsgDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetErrorMsgDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetErrorMsgCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_IsMyDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_IsMyDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_IsMyDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ResolveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ResolveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ResolveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ResolveForCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ResolveForCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ResolveForCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ResolveForSupervistionDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ResolveForSupervistionDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ResolveForSupervistionCompletedDelegate;

        private BeginOperationDelegate onBeginResolveDelegate;
        
        private EndOperationDelegate onEndResolveDelegate;
        
        private System.Threading.SendOrPostCallback onResolveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_NormalizeNumberDelegate;
        
        private EndOperationDelegate onEndSELDAREX_NormalizeNumberDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_NormalizeNumberCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_NormalizeSMSNumberDelegate;
        
        private EndOperationDelegate onEndSELDAREX_NormalizeSMSNumberDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_NormalizeSMSNumberCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ResolveNumberDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ResolveNumberDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ResolveNumberCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ResolveNumberByUserGuidDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ResolveNumberByUserGuidDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ResolveNumberByUserGuidCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_StartSysLogDelegate;
        
        private EndOperationDelegate onEndSELDAREX_StartSysLogDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartSysLogCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_StopSysLogDelegate;
        
        private EndOperationDelegate onEndSELDAREX_StopSysLogDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StopSysLogCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_StartPduTraceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_StartPduTraceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartPduTraceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_StopPduTraceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_StopPduTraceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StopPduTraceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_StartRawPduTraceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_StartRawPduTraceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StartRawPduTraceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_StopRawPduTraceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_StopRawPduTraceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StopRawPduTraceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_QueryCCosByDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_QueryCCosByDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_QueryCCosByDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetDevicevmNumberDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetDevicevmNumberDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetDevicevmNumberCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_SendUdpMessageDelegate;
        
        private EndOperationDelegate onEndSELDAREX_SendUdpMessageDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_SendUdpMessageCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_WebStartMonitorDelegate;
        
        private EndOperationDelegate onEndSELDAREX_WebStartMonitorDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WebStartMonitorCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_WebStopMonitorDelegate;
        
        private EndOperationDelegate onEndSELDAREX_WebStopMonitorDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WebStopMonitorCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_StopMonitorDelegate;
        
        private EndOperationDelegate onEndSELDAREX_StopMonitorDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_StopMonitorCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_WebResetDeviceMonitorDelegate;
        
        private EndOperationDelegate onEndSELDAREX_WebResetDeviceMonitorDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WebResetDeviceMonitorCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_WebRegisterVirtualSipDelegate;
        
        private EndOperationDelegate onEndSELDAREX_WebRegisterVirtualSipDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WebRegisterVirtualSipCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_WebUnRegisterVirtualSipDelegate;
        
        private EndOperationDelegate onEndSELDAREX_WebUnRegisterVirtualSipDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_WebUnRegisterVirtualSipCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ActionSendDTMFActiveCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ActionSendDTMFActiveCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ActionSendDTMFActiveCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AcceptOfferingCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AcceptOfferingCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AcceptOfferingCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AlternateCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AlternateCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AlternateCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AlternateCallActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AlternateCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AlternateCallActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AlternateCallActiveByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AlternateCallActiveByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AlternateCallActiveByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_GetBisNumberDelegate;
        
        private EndOperationDelegate onEndSELDAREX_GetBisNumberDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_GetBisNumberCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_BisDelegate;
        
        private EndOperationDelegate onEndSELDAREX_BisDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_BisCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_BisByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_BisByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_BisByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AnswerCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AnswerCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AnswerCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AnswerCallQueuedDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AnswerCallQueuedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AnswerCallQueuedCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AnswerCallQueuedByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AnswerCallQueuedByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AnswerCallQueuedByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AutoAnswerCallFromDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AutoAnswerCallFromDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AutoAnswerCallFromCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_AutoAnswerCallFromByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_AutoAnswerCallFromByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_AutoAnswerCallFromByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_CallbackConnectionDelegate;
        
        private EndOperationDelegate onEndSELDAREX_CallbackConnectionDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_CallbackConnectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_CallbackConnectionActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_CallbackConnectionActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_CallbackConnectionActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ClearConnectionDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ClearConnectionDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ClearConnectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ClearConnectionActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ClearConnectionActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ClearConnectionActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ClearActiveCallByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ClearActiveCallByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ClearActiveCallByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ClearConnectionActiveByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ClearConnectionActiveByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ClearConnectionActiveByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ConferenceCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ConferenceCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConferenceCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ConferenceCallActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ConferenceCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConferenceCallActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ConferenceCallActiveByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ConferenceCallActiveByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConferenceCallActiveByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ConsultationCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ConsultationCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConsultationCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ConsultationCallActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ConsultationCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConsultationCallActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_ConsultationCallActiveByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_ConsultationCallActiveByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_ConsultationCallActiveByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_DivertCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_DivertCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DivertCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_DivertCallFromQueueDelegate;
        
        private EndOperationDelegate onEndSELDAREX_DivertCallFromQueueDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DivertCallFromQueueCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_DivertCallActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_DivertCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DivertCallActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_DivertCallQueuedDelegate;
        
        private EndOperationDelegate onEndSELDAREX_DivertCallQueuedDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DivertCallQueuedCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_DivertCallQueuedByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_DivertCallQueuedByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DivertCallQueuedByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_DivertQueueCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_DivertQueueCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_DivertQueueCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_HoldCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_HoldCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_HoldCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_HoldCallActiveDelegate;
        
        private EndOperationDelegate onEndSELDAREX_HoldCallActiveDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_HoldCallActiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_HoldCallActiveByDefaultDeviceDelegate;
        
        private EndOperationDelegate onEndSELDAREX_HoldCallActiveByDefaultDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_HoldCallActiveByDefaultDeviceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSELDAREX_InterceptCallDelegate;
        
        private EndOperationDelegate onEndSELDAREX_InterceptCallDelegate;
        
        private System.Threading.SendOrPostCallback onSELDAREX_InterceptCallCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public event System.EventHandler<SELDAREX_InterceptCallByDefaultDeviceCompletedEventArgs> SELDAREX_InterceptCallByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_MakeCallCompletedEventArgs> SELDAREX_MakeCallCompleted;
        
        public event System.EventHandler<SELDAREX_MakeCallByDefaultDeviceCompletedEventArgs> SELDAREX_MakeCallByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_MakeCallbackByDefaultDeviceCompletedEventArgs> SELDAREX_MakeCallbackByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_QueryDeviceCompletedEventArgs> SELDAREX_QueryDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_QueryDeviceForwardInfoCompletedEventArgs> SELDAREX_QueryDeviceForwardInfoCompleted;
        
        public event System.EventHandler<SELDAREX_QueryDeviceForwardInfoByDeviceCompletedEventArgs> SELDAREX_QueryDeviceForwardInfoByDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_SetForwardOnCompletedEventArgs> SELDAREX_SetForwardOnCompleted;
        
        public event System.EventHandler<SELDAREX_SetForwardOnByDeviceCompletedEventArgs> SELDAREX_SetForwardOnByDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_SetForwardOffCompletedEventArgs> SELDAREX_SetForwardOffCompleted;
        
        public event System.EventHandler<SELDAREX_SetForwardOffByDeviceCompletedEventArgs> SELDAREX_SetForwardOffByDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_SetAllForwardsCompletedEventArgs> SELDAREX_SetAllForwardsCompleted;
        
        public event System.EventHandler<SELDAREX_ForwardUpdateCompletedEventArgs> SELDAREX_ForwardUpdateCompleted;
        
        public event System.EventHandler<SELDAREX_SetMessageLightCompletedEventArgs> SELDAREX_SetMessageLightCompleted;
        
        public event System.EventHandler<SELDAREX_SnapshotDeviceCompletedEventArgs> SELDAREX_SnapshotDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_ReconnectCallCompletedEventArgs> SELDAREX_ReconnectCallCompleted;
        
        public event System.EventHandler<SELDAREX_ReconnectCallActiveCompletedEventArgs> SELDAREX_ReconnectCallActiveCompleted;
        
        public event System.EventHandler<SELDAREX_ReconnectCallActiveByDefaultDeviceCompletedEventArgs> SELDAREX_ReconnectCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_RetrieveCallCompletedEventArgs> SELDAREX_RetrieveCallCompleted;
        
        public event System.EventHandler<SELDAREX_RetrieveCallHeldCompletedEventArgs> SELDAREX_RetrieveCallHeldCompleted;
        
        public event System.EventHandler<SELDAREX_RetrieveCallHeldByDefaultDeviceCompletedEventArgs> SELDAREX_RetrieveCallHeldByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_SingleStepTransCompletedEventArgs> SELDAREX_SingleStepTransCompleted;
        
        public event System.EventHandler<SELDAREX_SingleStepTransActiveCompletedEventArgs> SELDAREX_SingleStepTransActiveCompleted;
        
        public event System.EventHandler<SELDAREX_SingleStepTransActiveByDefaultDeviceCompletedEventArgs> SELDAREX_SingleStepTransActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_TransferCallCompletedEventArgs> SELDAREX_TransferCallCompleted;
        
        public event System.EventHandler<SELDAREX_TransferCallTransActiveCompletedEventArgs> SELDAREX_TransferCallTransActiveCompleted;
        
        public event System.EventHandler<SELDAREX_TransferCallActiveByDefaultDeviceCompletedEventArgs> SELDAREX_TransferCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_ParkCallCompletedEventArgs> SELDAREX_ParkCallCompleted;
        
        public event System.EventHandler<SELDAREX_ParkCallActiveByDefaultDeviceCompletedEventArgs> SELDAREX_ParkCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_SendFacilityCompletedEventArgs> SELDAREX_SendFacilityCompleted;
        
        public event System.EventHandler<SELDAREX_SetAgentStateCompletedEventArgs> SELDAREX_SetAgentStateCompleted;
        
        public event System.EventHandler<SELDAREX_AgentLoginCompletedEventArgs> SELDAREX_AgentLoginCompleted;
        
        public event System.EventHandler<SELDAREX_AgentLogoutCompletedEventArgs> SELDAREX_AgentLogoutCompleted;
        
        public event System.EventHandler<SELDAREX_QueryAgentStateCompletedEventArgs> SELDAREX_QueryAgentStateCompleted;
        
        public event System.EventHandler<SELDAREX_QueryAgentStateByDefaultDeviceCompletedEventArgs> SELDAREX_QueryAgentStateByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_GetMyDeviceSetListCompletedEventArgs> SELDAREX_GetMyDeviceSetListCompleted;
        
        public event System.EventHandler<SELDAREX_SetMyActiveDeviceSetCompletedEventArgs> SELDAREX_SetMyActiveDeviceSetCompleted;
        
        public event System.EventHandler<SELDAREX_SetMyActiveDeviceSetByNameCompletedEventArgs> SELDAREX_SetMyActiveDeviceSetByNameCompleted;
        
        public event System.EventHandler<SELDAREX_SetCallDataCompletedEventArgs> SELDAREX_SetCallDataCompleted;
        
        public event System.EventHandler<SELDAREX_GetCallDataCompletedEventArgs> SELDAREX_GetCallDataCompleted;
        
        public event System.EventHandler<SELDAREX_ChangeKeyCallDataCompletedEventArgs> SELDAREX_ChangeKeyCallDataCompleted;
        
        public event System.EventHandler<SELDAREX_GetProvidersStateCompletedEventArgs> SELDAREX_GetProvidersStateCompleted;
        
        public event System.EventHandler<SELDAREX_GetDevicesStateCompletedEventArgs> SELDAREX_GetDevicesStateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SELDAREX_SendMessageEventCompleted;
        
        public event System.EventHandler<SELDAREX_OpenMakeCallByDefaultDeviceCompletedEventArgs> SELDAREX_OpenMakeCallByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_OpenMakeCallCompletedEventArgs> SELDAREX_OpenMakeCallCompleted;
        
        public event System.EventHandler<SELDAREX_Make2CallTransferInGroupCompletedEventArgs> SELDAREX_Make2CallTransferInGroupCompleted;
        
        public event System.EventHandler<SELDAREX_ConnectToEventServiceCompletedEventArgs> SELDAREX_ConnectToEventServiceCompleted;
        
        public event System.EventHandler<SELDAREX_DisconnectFromEventServiceCompletedEventArgs> SELDAREX_DisconnectFromEventServiceCompleted;
        
        public event System.EventHandler<SELDAREX_GetEventCompletedEventArgs> SELDAREX_GetEventCompleted;
        
        public event System.EventHandler<SELDAREX_GetUserPresenceCompletedEventArgs> SELDAREX_GetUserPresenceCompleted;
        
        public event System.EventHandler<SELDAREX_GetApiKeysCompletedEventArgs> SELDAREX_GetApiKeysCompleted;
        
        public event System.EventHandler<SELDAREX_CreateApiKeyCompletedEventArgs> SELDAREX_CreateApiKeyCompleted;
        
        public event System.EventHandler<SELDAREX_DeleteApiKeyCompletedEventArgs> SELDAREX_DeleteApiKeyCompleted;
        
        public event System.EventHandler<SeldaRex_WaitForGenricEventCompletedEventArgs> SeldaRex_WaitForGenricEventCompleted;
        
        public event System.EventHandler<SELDAREX_GetCGenericConnectionTestCompletedEventArgs> SELDAREX_GetCGenericConnectionTestCompleted;
        
        public event System.EventHandler<SELDAREX_GetErrorMsgCompletedEventArgs> SELDAREX_GetErrorMsgCompleted;
        
        public event System.EventHandler<SELDAREX_IsMyDeviceCompletedEventArgs> SELDAREX_IsMyDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_ResolveCompletedEventArgs> SELDAREX_ResolveCompleted;
        
        public event System.EventHandler<SELDAREX_ResolveForCallCompletedEventArgs> SELDAREX_ResolveForCallCompleted;
        
        public event System.EventHandler<SELDAREX_ResolveForSupervistionCompletedEventArgs> SELDAREX_ResolveForSupervistionCompleted;
        
        public event System.EventHandler<ResolveCompletedEventArgs> ResolveCompleted;
        
        public event System.EventHandler<SELDAREX_NormalizeNumberCompletedEventArgs> SELDAREX_NormalizeNumberCompleted;
        
        public event System.EventHandler<SELDAREX_NormalizeSMSNumberCompletedEventArgs> SELDAREX_NormalizeSMSNumberCompleted;
        
        public event System.EventHandler<SELDAREX_ResolveNumberCompletedEventArgs> SELDAREX_ResolveNumberCompleted;
        
        public event System.EventHandler<SELDAREX_ResolveNumberByUserGuidCompletedEventArgs> SELDAREX_ResolveNumberByUserGuidCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SELDAREX_StartSysLogCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SELDAREX_StopSysLogCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SELDAREX_StartPduTraceCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SELDAREX_StopPduTraceCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SELDAREX_StartRawPduTraceCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SELDAREX_StopRawPduTraceCompleted;
        
        public event System.EventHandler<SELDAREX_QueryCCosByDeviceCompletedEventArgs> SELDAREX_QueryCCosByDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_GetDevicevmNumberCompletedEventArgs> SELDAREX_GetDevicevmNumberCompleted;
        
        public event System.EventHandler<SELDAREX_SendUdpMessageCompletedEventArgs> SELDAREX_SendUdpMessageCompleted;
        
        public event System.EventHandler<SELDAREX_WebStartMonitorCompletedEventArgs> SELDAREX_WebStartMonitorCompleted;
        
        public event System.EventHandler<SELDAREX_WebStopMonitorCompletedEventArgs> SELDAREX_WebStopMonitorCompleted;
        
        public event System.EventHandler<SELDAREX_StopMonitorCompletedEventArgs> SELDAREX_StopMonitorCompleted;
        
        public event System.EventHandler<SELDAREX_WebResetDeviceMonitorCompletedEventArgs> SELDAREX_WebResetDeviceMonitorCompleted;
        
        public event System.EventHandler<SELDAREX_WebRegisterVirtualSipCompletedEventArgs> SELDAREX_WebRegisterVirtualSipCompleted;
        
        public event System.EventHandler<SELDAREX_WebUnRegisterVirtualSipCompletedEventArgs> SELDAREX_WebUnRegisterVirtualSipCompleted;
        
        public event System.EventHandler<SELDAREX_ActionSendDTMFActiveCallCompletedEventArgs> SELDAREX_ActionSendDTMFActiveCallCompleted;
        
        public event System.EventHandler<SELDAREX_AcceptOfferingCallCompletedEventArgs> SELDAREX_AcceptOfferingCallCompleted;
        
        public event System.EventHandler<SELDAREX_AlternateCallCompletedEventArgs> SELDAREX_AlternateCallCompleted;
        
        public event System.EventHandler<SELDAREX_AlternateCallActiveCompletedEventArgs> SELDAREX_AlternateCallActiveCompleted;
        
        public event System.EventHandler<SELDAREX_AlternateCallActiveByDefaultDeviceCompletedEventArgs> SELDAREX_AlternateCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_GetBisNumberCompletedEventArgs> SELDAREX_GetBisNumberCompleted;
        
        public event System.EventHandler<SELDAREX_BisCompletedEventArgs> SELDAREX_BisCompleted;
        
        public event System.EventHandler<SELDAREX_BisByDefaultDeviceCompletedEventArgs> SELDAREX_BisByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_AnswerCallCompletedEventArgs> SELDAREX_AnswerCallCompleted;
        
        public event System.EventHandler<SELDAREX_AnswerCallQueuedCompletedEventArgs> SELDAREX_AnswerCallQueuedCompleted;
        
        public event System.EventHandler<SELDAREX_AnswerCallQueuedByDefaultDeviceCompletedEventArgs> SELDAREX_AnswerCallQueuedByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_AutoAnswerCallFromCompletedEventArgs> SELDAREX_AutoAnswerCallFromCompleted;
        
        public event System.EventHandler<SELDAREX_AutoAnswerCallFromByDefaultDeviceCompletedEventArgs> SELDAREX_AutoAnswerCallFromByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_CallbackConnectionCompletedEventArgs> SELDAREX_CallbackConnectionCompleted;
        
        public event System.EventHandler<SELDAREX_CallbackConnectionActiveCompletedEventArgs> SELDAREX_CallbackConnectionActiveCompleted;
        
        public event System.EventHandler<SELDAREX_ClearConnectionCompletedEventArgs> SELDAREX_ClearConnectionCompleted;
        
        public event System.EventHandler<SELDAREX_ClearConnectionActiveCompletedEventArgs> SELDAREX_ClearConnectionActiveCompleted;
        
        public event System.EventHandler<SELDAREX_ClearActiveCallByDefaultDeviceCompletedEventArgs> SELDAREX_ClearActiveCallByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_ClearConnectionActiveByDefaultDeviceCompletedEventArgs> SELDAREX_ClearConnectionActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_ConferenceCallCompletedEventArgs> SELDAREX_ConferenceCallCompleted;
        
        public event System.EventHandler<SELDAREX_ConferenceCallActiveCompletedEventArgs> SELDAREX_ConferenceCallActiveCompleted;
        
        public event System.EventHandler<SELDAREX_ConferenceCallActiveByDefaultDeviceCompletedEventArgs> SELDAREX_ConferenceCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_ConsultationCallCompletedEventArgs> SELDAREX_ConsultationCallCompleted;
        
        public event System.EventHandler<SELDAREX_ConsultationCallActiveCompletedEventArgs> SELDAREX_ConsultationCallActiveCompleted;
        
        public event System.EventHandler<SELDAREX_ConsultationCallActiveByDefaultDeviceCompletedEventArgs> SELDAREX_ConsultationCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_DivertCallCompletedEventArgs> SELDAREX_DivertCallCompleted;
        
        public event System.EventHandler<SELDAREX_DivertCallFromQueueCompletedEventArgs> SELDAREX_DivertCallFromQueueCompleted;
        
        public event System.EventHandler<SELDAREX_DivertCallActiveCompletedEventArgs> SELDAREX_DivertCallActiveCompleted;
        
        public event System.EventHandler<SELDAREX_DivertCallQueuedCompletedEventArgs> SELDAREX_DivertCallQueuedCompleted;
        
        public event System.EventHandler<SELDAREX_DivertCallQueuedByDefaultDeviceCompletedEventArgs> SELDAREX_DivertCallQueuedByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_DivertQueueCallCompletedEventArgs> SELDAREX_DivertQueueCallCompleted;
        
        public event System.EventHandler<SELDAREX_HoldCallCompletedEventArgs> SELDAREX_HoldCallCompleted;
        
        public event System.EventHandler<SELDAREX_HoldCallActiveCompletedEventArgs> SELDAREX_HoldCallActiveCompleted;
        
        public event System.EventHandler<SELDAREX_HoldCallActiveByDefaultDeviceCompletedEventArgs> SELDAREX_HoldCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_InterceptCallCompletedEventArgs> SELDAREX_InterceptCallCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
    }
}
