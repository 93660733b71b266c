namespace TWS_ToolkitService
{
    /// <summary>
    /// Client side of the IToolkitWebSvc contract: the operations ToolkitWebSvcClient calls, each with its
    /// task-returning twin (same operation, same action).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "TWS_ToolkitService.IToolkitWebSvc")]
    public interface IToolkitWebSvc
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetProvidersState", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetProvidersStateResponse")]
        TWS_Database.CProviderInfos[] TWS_GetProvidersState(string domainGuid, TWS_Constants.EProtocol protocol);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetProvidersState", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetProvidersStateResponse")]
        System.Threading.Tasks.Task<TWS_Database.CProviderInfos[]> TWS_GetProvidersStateAsync(string domainGuid, TWS_Constants.EProtocol protocol);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetDevicesState", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetDevicesStateResponse")]
        TWS_Database.CDeviceInfos[] TWS_GetDevicesState(string domainGuid, TWS_Constants.EProtocol protocol, string firstNumber, string lastNumber);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetDevicesState", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetDevicesStateResponse")]
        System.Threading.Tasks.Task<TWS_Database.CDeviceInfos[]> TWS_GetDevicesStateAsync(string domainGuid, TWS_Constants.EProtocol protocol, string firstNumber, string lastNumber);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SendMessageEvent", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SendMessageEventResponse")]
        void TWS_SendMessageEvent(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SendMessageEvent", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SendMessageEventResponse")]
        System.Threading.Tasks.Task TWS_SendMessageEventAsync(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallByDefaultDeviceResponse")]
        int TWS_OpenMakeCallByDefaultDevice(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_OpenMakeCallByDefaultDeviceAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallResponse")]
        int TWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallResponse")]
        System.Threading.Tasks.Task<int> TWS_OpenMakeCallAsync(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_Make2CallTransferInGroup", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_Make2CallTransferInGroupResponse")]
        int TWS_Make2CallTransferInGroup(string DomainName, string GroupName, string FirstCall, string SecondCall);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_Make2CallTransferInGroup", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_Make2CallTransferInGroupResponse")]
        System.Threading.Tasks.Task<int> TWS_Make2CallTransferInGroupAsync(string DomainName, string GroupName, string FirstCall, string SecondCall);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConnectToEventService", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConnectToEventServiceResponse")]
        string TWS_ConnectToEventService(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConnectToEventService", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConnectToEventServiceResponse")]
        System.Threading.Tasks.Task<string> TWS_ConnectToEventServiceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DisconnectFromEventService", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DisconnectFromEventServiceResponse")]
        int TWS_DisconnectFromEventService(string eventId);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DisconnectFromEventService", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DisconnectFromEventServiceResponse")]
        System.Threading.Tasks.Task<int> TWS_DisconnectFromEventServiceAsync(string eventId);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetEvent", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetEventResponse")]
        Telvirex.TWS.GenericClass.CTLKGenericEvent TWS_GetEvent(string eventId);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetEvent", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetEventResponse")]
        System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CTLKGenericEvent> TWS_GetEventAsync(string eventId);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetUserPresence", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetUserPresenceResponse")]
        TWS_Database.CMiniPresence TWS_GetUserPresence(string username_or_email);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetUserPresence", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetUserPresenceResponse")]
        System.Threading.Tasks.Task<TWS_Database.CMiniPresence> TWS_GetUserPresenceAsync(string username_or_email);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetApiKeys", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetApiKeysResponse")]
        TWS_Database.CResult<TWS_Database.CApiKey[]> TWS_GetApiKeys(string guidCompany);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetApiKeys", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetApiKeysResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CApiKey[]>> TWS_GetApiKeysAsync(string guidCompany);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_CreateApiKey", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_CreateApiKeyResponse")]
        TWS_Database.CApiKey TWS_CreateApiKey(string servername, string guidCompany, string ownerguid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_CreateApiKey", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_CreateApiKeyResponse")]
        System.Threading.Tasks.Task<TWS_Database.CApiKey> TWS_CreateApiKeyAsync(string servername, string guidCompany, string ownerguid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DeleteApiKey", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DeleteApiKeyResponse")]
        TWS_Database.CResult TWS_DeleteApiKey(string apiKeyGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DeleteApiKey", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DeleteApiKeyResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> TWS_DeleteApiKeyAsync(string apiKeyGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionActiveResponse")]
        int TWS_CallbackConnectionActive(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_CallbackConnectionActiveAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnection", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionResponse")]
        int TWS_ClearConnection(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnection", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionResponse")]
        System.Threading.Tasks.Task<int> TWS_ClearConnectionAsync(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceClearConnection", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceClearConnectionResponse")]
        int TWS_ConferenceClearConnection(string tokenGuid, string szCall, string szDevice, string szotherDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceClearConnection", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceClearConnectionResponse")]
        System.Threading.Tasks.Task<int> TWS_ConferenceClearConnectionAsync(string tokenGuid, string szCall, string szDevice, string szotherDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveResponse")]
        int TWS_ClearConnectionActive(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_ClearConnectionActiveAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ClearActiveCallByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ClearActiveCallByDefaultDeviceResponse")]
        int TWS_ClearActiveCallByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ClearActiveCallByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ClearActiveCallByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_ClearActiveCallByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveByDefaultDeviceResponse")]
        int TWS_ClearConnectionActiveByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_ClearConnectionActiveByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallResponse")]
        int TWS_ConferenceCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallResponse")]
        System.Threading.Tasks.Task<int> TWS_ConferenceCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveResponse")]
        int TWS_ConferenceCallActive(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_ConferenceCallActiveAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveByDefaultDeviceResponse")]
        int TWS_ConferenceCallActiveByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_ConferenceCallActiveByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallResponse")]
        int TWS_ConsultationCall(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallResponse")]
        System.Threading.Tasks.Task<int> TWS_ConsultationCallAsync(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveResponse")]
        int TWS_ConsultationCallActive(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_ConsultationCallActiveAsync(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveByDefaultDeviceResponse")]
        int TWS_ConsultationCallActiveByDefaultDevice(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_ConsultationCallActiveByDefaultDeviceAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallResponse")]
        int TWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallResponse")]
        System.Threading.Tasks.Task<int> TWS_DivertCallAsync(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueue", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueueResponse")]
        int TWS_DivertCallFromQueue(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueue", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueueResponse")]
        System.Threading.Tasks.Task<int> TWS_DivertCallFromQueueAsync(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallActiveResponse")]
        int TWS_DivertCallActive(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_DivertCallActiveAsync(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueued", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedResponse")]
        int TWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueued", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedResponse")]
        System.Threading.Tasks.Task<int> TWS_DivertCallQueuedAsync(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedByDefaultDeviceResponse")]
        int TWS_DivertCallQueuedByDefaultDevice(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_DivertCallQueuedByDefaultDeviceAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertQueueCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertQueueCallResponse")]
        int TWS_DivertQueueCall(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_DivertQueueCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_DivertQueueCallResponse")]
        System.Threading.Tasks.Task<int> TWS_DivertQueueCallAsync(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallResponse")]
        int TWS_HoldCall(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallResponse")]
        System.Threading.Tasks.Task<int> TWS_HoldCallAsync(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveResponse")]
        int TWS_HoldCallActive(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_HoldCallActiveAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveByDefaultDeviceResponse")]
        int TWS_HoldCallActiveByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_HoldCallActiveByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_InterceptCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallResponse")]
        int TWS_InterceptCall(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_InterceptCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallResponse")]
        System.Threading.Tasks.Task<int> TWS_InterceptCallAsync(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallByDefaultDeviceResponse")]
        int TWS_InterceptCallByDefaultDevice(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_InterceptCallByDefaultDeviceAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallResponse")]
        int TWS_MakeCall(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallResponse")]
        System.Threading.Tasks.Task<int> TWS_MakeCallAsync(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallByDefaultDeviceResponse")]
        int TWS_MakeCallByDefaultDevice(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_MakeCallByDefaultDeviceAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallbackByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallbackByDefaultDeviceResponse")]
        int TWS_MakeCallbackByDefaultDevice(string tokenGuid, string szNum1, string szNum2);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallbackByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_MakeCallbackByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_MakeCallbackByDefaultDeviceAsync(string tokenGuid, string szNum1, string szNum2);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceResponse")]
        int TWS_QueryDevice(string tokenGuid, string userGuid, short f);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_QueryDeviceAsync(string tokenGuid, string userGuid, short f);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfo", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoResponse")]
        TWS_Database.CForwardInfo TWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfo", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoResponse")]
        System.Threading.Tasks.Task<TWS_Database.CForwardInfo> TWS_QueryDeviceForwardInfoAsync(string tokenGuid, string userGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoByDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoByDeviceResponse")]
        TWS_Database.CForwardInfo TWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoByDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoByDeviceResponse")]
        System.Threading.Tasks.Task<TWS_Database.CForwardInfo> TWS_QueryDeviceForwardInfoByDeviceAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOn", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnResponse")]
        int TWS_SetForwardOn(string tokenGuid, string userGuid, string szTo, short intType);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOn", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnResponse")]
        System.Threading.Tasks.Task<int> TWS_SetForwardOnAsync(string tokenGuid, string userGuid, string szTo, short intType);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnByDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnByDeviceResponse")]
        int TWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnByDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnByDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_SetForwardOnByDeviceAsync(string tokenGuid, string szDevice, string szTo, short intType);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOff", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffResponse")]
        int TWS_SetForwardOff(string tokenGuid, string userGuid, short intType);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOff", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffResponse")]
        System.Threading.Tasks.Task<int> TWS_SetForwardOffAsync(string tokenGuid, string userGuid, short intType);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffByDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffByDeviceResponse")]
        int TWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffByDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffByDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_SetForwardOffByDeviceAsync(string tokenGuid, string szDevice, short intType);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetAllForwards", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetAllForwardsResponse")]
        TWS_Database.CForwardInfo TWS_SetAllForwards(string tokenGuid, string userGuid, TWS_Database.CForwardInfo fwdToDelete, TWS_Database.CForwardInfo fwdToSet);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetAllForwards", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetAllForwardsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CForwardInfo> TWS_SetAllForwardsAsync(string tokenGuid, string userGuid, TWS_Database.CForwardInfo fwdToDelete, TWS_Database.CForwardInfo fwdToSet);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ForwardUpdate", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ForwardUpdateResponse")]
        int TWS_ForwardUpdate(string tokenGuid, string userGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ForwardUpdate", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ForwardUpdateResponse")]
        System.Threading.Tasks.Task<int> TWS_ForwardUpdateAsync(string tokenGuid, string userGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetMessageLight", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetMessageLightResponse")]
        int TWS_SetMessageLight(string tokenGuid, string userGuid, bool bState);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetMessageLight", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetMessageLightResponse")]
        System.Threading.Tasks.Task<int> TWS_SetMessageLightAsync(string tokenGuid, string userGuid, bool bState);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SnapshotDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SnapshotDeviceResponse")]
        int TWS_SnapshotDevice(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SnapshotDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SnapshotDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_SnapshotDeviceAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallResponse")]
        int TWS_ReconnectCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallResponse")]
        System.Threading.Tasks.Task<int> TWS_ReconnectCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveResponse")]
        int TWS_ReconnectCallActive(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_ReconnectCallActiveAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveByDefaultDeviceResponse")]
        int TWS_ReconnectCallActiveByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_ReconnectCallActiveByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallResponse")]
        int TWS_RetrieveCall(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallResponse")]
        System.Threading.Tasks.Task<int> TWS_RetrieveCallAsync(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeld", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldResponse")]
        int TWS_RetrieveCallHeld(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeld", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldResponse")]
        System.Threading.Tasks.Task<int> TWS_RetrieveCallHeldAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldByDefaultDeviceResponse")]
        int TWS_RetrieveCallHeldByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_RetrieveCallHeldByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTrans", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransResponse")]
        int TWS_SingleStepTrans(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTrans", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransResponse")]
        System.Threading.Tasks.Task<int> TWS_SingleStepTransAsync(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveResponse")]
        int TWS_SingleStepTransActive(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_SingleStepTransActiveAsync(string tokenGuid, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveByDefaultDeviceResponse")]
        int TWS_SingleStepTransActiveByDefaultDevice(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_SingleStepTransActiveByDefaultDeviceAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallResponse")]
        int TWS_TransferCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallResponse")]
        System.Threading.Tasks.Task<int> TWS_TransferCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallTransActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallTransActiveResponse")]
        int TWS_TransferCallTransActive(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallTransActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallTransActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_TransferCallTransActiveAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallActiveByDefaultDeviceResponse")]
        int TWS_TransferCallActiveByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_TransferCallActiveByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_TransferCallActiveByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ParkCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ParkCallResponse")]
        int TWS_ParkCall(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ParkCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ParkCallResponse")]
        System.Threading.Tasks.Task<int> TWS_ParkCallAsync(string tokenGuid, string szCall, string szDevice, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ParkCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ParkCallActiveByDefaultDeviceResponse")]
        int TWS_ParkCallActiveByDefaultDevice(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ParkCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ParkCallActiveByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_ParkCallActiveByDefaultDeviceAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SendFacility", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SendFacilityResponse")]
        int TWS_SendFacility(string tokenGuid, string szPrefix, string szArg);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SendFacility", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SendFacilityResponse")]
        System.Threading.Tasks.Task<int> TWS_SendFacilityAsync(string tokenGuid, string szPrefix, string szArg);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetAgentState", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetAgentStateResponse")]
        int TWS_SetAgentState(string tokenGuid, string agentId, int state);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetAgentState", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetAgentStateResponse")]
        System.Threading.Tasks.Task<int> TWS_SetAgentStateAsync(string tokenGuid, string agentId, int state);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AgentLogin", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AgentLoginResponse")]
        int TWS_AgentLogin(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AgentLogin", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AgentLoginResponse")]
        System.Threading.Tasks.Task<int> TWS_AgentLoginAsync(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AgentLogout", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AgentLogoutResponse")]
        int TWS_AgentLogout(string tokenGuid, string szDevice, string agentID, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AgentLogout", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AgentLogoutResponse")]
        System.Threading.Tasks.Task<int> TWS_AgentLogoutAsync(string tokenGuid, string szDevice, string agentID, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentState", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateResponse")]
        int TWS_QueryAgentState(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentState", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateResponse")]
        System.Threading.Tasks.Task<int> TWS_QueryAgentStateAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateByDefaultDeviceResponse")]
        int TWS_QueryAgentStateByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_QueryAgentStateByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetMyDeviceSetList", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetMyDeviceSetListResponse")]
        Telvirex.TWS.GenericClass.CGenericDeviceSet[] TWS_GetMyDeviceSetList(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetMyDeviceSetList", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetMyDeviceSetListResponse")]
        System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericDeviceSet[]> TWS_GetMyDeviceSetListAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSet", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetResponse")]
        int TWS_SetMyActiveDeviceSet(string tokenGuid, string szDevice, string szId);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSet", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetResponse")]
        System.Threading.Tasks.Task<int> TWS_SetMyActiveDeviceSetAsync(string tokenGuid, string szDevice, string szId);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetByName", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetByNameResponse")]
        int TWS_SetMyActiveDeviceSetByName(string tokenGuid, string szDevice, string szName);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetByName", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetByNameResponse")]
        System.Threading.Tasks.Task<int> TWS_SetMyActiveDeviceSetByNameAsync(string tokenGuid, string szDevice, string szName);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetCallData", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetCallDataResponse")]
        int TWS_SetCallData(string key, string data, bool add);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SetCallData", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SetCallDataResponse")]
        System.Threading.Tasks.Task<int> TWS_SetCallDataAsync(string key, string data, bool add);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetCallData", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetCallDataResponse")]
        string TWS_GetCallData(string key);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetCallData", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetCallDataResponse")]
        System.Threading.Tasks.Task<string> TWS_GetCallDataAsync(string key);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ChangeKeyCallData", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ChangeKeyCallDataResponse")]
        int TWS_ChangeKeyCallData(string oldkey, string newkey);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ChangeKeyCallData", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ChangeKeyCallDataResponse")]
        System.Threading.Tasks.Task<int> TWS_ChangeKeyCallDataAsync(string oldkey, string newkey);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWs_WaitForGenricEvent", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWs_WaitForGenricEventResponse")]
        Telvirex.TWS.GenericClass.CGenericEvent TWs_WaitForGenricEvent();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWs_WaitForGenricEvent", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWs_WaitForGenricEventResponse")]
        System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericEvent> TWs_WaitForGenricEventAsync();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetCGenericConnectionTest", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetCGenericConnectionTestResponse")]
        Telvirex.TWS.GenericClass.CGenericConnection TWS_GetCGenericConnectionTest();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetCGenericConnectionTest", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetCGenericConnectionTestResponse")]
        System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericConnection> TWS_GetCGenericConnectionTestAsync();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetErrorMsg", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetErrorMsgResponse")]
        string TWS_GetErrorMsg(int error);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetErrorMsg", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetErrorMsgResponse")]
        System.Threading.Tasks.Task<string> TWS_GetErrorMsgAsync(int error);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_IsMyDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_IsMyDeviceResponse")]
        bool TWS_IsMyDevice(string tokenGuid, string Device);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_IsMyDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_IsMyDeviceResponse")]
        System.Threading.Tasks.Task<bool> TWS_IsMyDeviceAsync(string tokenGuid, string Device);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_Resolve", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveResponse")]
        TWS_Database.CContact TWS_Resolve(string tokenGuid, string number);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_Resolve", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact> TWS_ResolveAsync(string tokenGuid, string number);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForCallResponse")]
        Telvirex.TWS.GenericClass.CGenericUser TWS_ResolveForCall(string tokenGuid, string number);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForCallResponse")]
        System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericUser> TWS_ResolveForCallAsync(string tokenGuid, string number);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForSupervistion", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForSupervistionResponse")]
        TWS_Database.CContact TWS_ResolveForSupervistion(string tokenGuid, string supervisedNumber, string searchNumber);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForSupervistion", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForSupervistionResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact> TWS_ResolveForSupervistionAsync(string tokenGuid, string supervisedNumber, string searchNumber);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/Resolve", ReplyAction = "http://tempuri.org/IToolkitWebSvc/ResolveResponse")]
        TWS_Database.CContact Resolve(string tokenGuid, string number);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/Resolve", ReplyAction = "http://tempuri.org/IToolkitWebSvc/ResolveResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact> ResolveAsync(string tokenGuid, string number);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_NormalizeNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_NormalizeNumberResponse")]
        string TWS_NormalizeNumber(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_NormalizeNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_NormalizeNumberResponse")]
        System.Threading.Tasks.Task<string> TWS_NormalizeNumberAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_NormalizeSMSNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_NormalizeSMSNumberResponse")]
        string TWS_NormalizeSMSNumber(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_NormalizeSMSNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_NormalizeSMSNumberResponse")]
        System.Threading.Tasks.Task<string> TWS_NormalizeSMSNumberAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberResponse")]
        string TWS_ResolveNumber(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberResponse")]
        System.Threading.Tasks.Task<string> TWS_ResolveNumberAsync(string tokenGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberByUserGuid", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberByUserGuidResponse")]
        string TWS_ResolveNumberByUserGuid(string tokenGuid, string userGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberByUserGuid", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberByUserGuidResponse")]
        System.Threading.Tasks.Task<string> TWS_ResolveNumberByUserGuidAsync(string tokenGuid, string userGuid, string szTo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StartSysLog", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StartSysLogResponse")]
        void TWS_StartSysLog(string domainGuid, string protocol, string Ip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StartSysLog", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StartSysLogResponse")]
        System.Threading.Tasks.Task TWS_StartSysLogAsync(string domainGuid, string protocol, string Ip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StopSysLog", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StopSysLogResponse")]
        void TWS_StopSysLog(string domainGuid, string protocol);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StopSysLog", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StopSysLogResponse")]
        System.Threading.Tasks.Task TWS_StopSysLogAsync(string domainGuid, string protocol);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StartPduTrace", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StartPduTraceResponse")]
        void TWS_StartPduTrace(string domainGuid, string protocol, string device);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StartPduTrace", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StartPduTraceResponse")]
        System.Threading.Tasks.Task TWS_StartPduTraceAsync(string domainGuid, string protocol, string device);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StopPduTrace", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StopPduTraceResponse")]
        void TWS_StopPduTrace(string domainGuid, string protocol);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StopPduTrace", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StopPduTraceResponse")]
        System.Threading.Tasks.Task TWS_StopPduTraceAsync(string domainGuid, string protocol);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StartRawPduTrace", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StartRawPduTraceResponse")]
        void TWS_StartRawPduTrace();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StartRawPduTrace", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StartRawPduTraceResponse")]
        System.Threading.Tasks.Task TWS_StartRawPduTraceAsync();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StopRawPduTrace", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StopRawPduTraceResponse")]
        void TWS_StopRawPduTrace();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StopRawPduTrace", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StopRawPduTraceResponse")]
        System.Threading.Tasks.Task TWS_StopRawPduTraceAsync();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryCCosByDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryCCosByDeviceResponse")]
        Telvirex.TWS.GenericClass.CGenericCCo[] TWS_QueryCCosByDevice(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_QueryCCosByDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_QueryCCosByDeviceResponse")]
        System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericCCo[]> TWS_QueryCCosByDeviceAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetDevicevmNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetDevicevmNumberResponse")]
        string TWS_GetDevicevmNumber(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetDevicevmNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetDevicevmNumberResponse")]
        System.Threading.Tasks.Task<string> TWS_GetDevicevmNumberAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SendUdpMessage", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SendUdpMessageResponse")]
        bool TWS_SendUdpMessage(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_SendUdpMessage", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_SendUdpMessageResponse")]
        System.Threading.Tasks.Task<bool> TWS_SendUdpMessageAsync(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebStartMonitor", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebStartMonitorResponse")]
        int TWS_WebStartMonitor(string tokenGuid, string szApp, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebStartMonitor", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebStartMonitorResponse")]
        System.Threading.Tasks.Task<int> TWS_WebStartMonitorAsync(string tokenGuid, string szApp, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebStopMonitor", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebStopMonitorResponse")]
        int TWS_WebStopMonitor(string tokenGuid, string szApp, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebStopMonitor", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebStopMonitorResponse")]
        System.Threading.Tasks.Task<int> TWS_WebStopMonitorAsync(string tokenGuid, string szApp, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StopMonitor", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StopMonitorResponse")]
        bool TWS_StopMonitor(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_StopMonitor", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_StopMonitorResponse")]
        System.Threading.Tasks.Task<bool> TWS_StopMonitorAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebResetDeviceMonitor", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebResetDeviceMonitorResponse")]
        int TWS_WebResetDeviceMonitor(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebResetDeviceMonitor", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebResetDeviceMonitorResponse")]
        System.Threading.Tasks.Task<int> TWS_WebResetDeviceMonitorAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebRegisterVirtualSip", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebRegisterVirtualSipResponse")]
        int TWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebRegisterVirtualSip", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebRegisterVirtualSipResponse")]
        System.Threading.Tasks.Task<int> TWS_WebRegisterVirtualSipAsync(string tokenGuid, string szApp, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebUnRegisterVirtualSip", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebUnRegisterVirtualSipResponse")]
        int TWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebUnRegisterVirtualSip", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebUnRegisterVirtualSipResponse")]
        System.Threading.Tasks.Task<int> TWS_WebUnRegisterVirtualSipAsync(string tokenGuid, string szApp, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ActionSendDTMFActiveCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ActionSendDTMFActiveCallResponse")]
        int TWS_ActionSendDTMFActiveCall(string tokenGuid, string szDevice, string szDTMF);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ActionSendDTMFActiveCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ActionSendDTMFActiveCallResponse")]
        System.Threading.Tasks.Task<int> TWS_ActionSendDTMFActiveCallAsync(string tokenGuid, string szDevice, string szDTMF);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AcceptOfferingCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AcceptOfferingCallResponse")]
        int TWS_AcceptOfferingCall(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AcceptOfferingCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AcceptOfferingCallResponse")]
        System.Threading.Tasks.Task<int> TWS_AcceptOfferingCallAsync(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallResponse")]
        int TWS_AlternateCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallResponse")]
        System.Threading.Tasks.Task<int> TWS_AlternateCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveResponse")]
        int TWS_AlternateCallActive(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActive", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveResponse")]
        System.Threading.Tasks.Task<int> TWS_AlternateCallActiveAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveByDefaultDeviceResponse")]
        int TWS_AlternateCallActiveByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_AlternateCallActiveByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetBisNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetBisNumberResponse")]
        string TWS_GetBisNumber(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_GetBisNumber", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_GetBisNumberResponse")]
        System.Threading.Tasks.Task<string> TWS_GetBisNumberAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_Bis", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_BisResponse")]
        int TWS_Bis(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_Bis", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_BisResponse")]
        System.Threading.Tasks.Task<int> TWS_BisAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_BisByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_BisByDefaultDeviceResponse")]
        int TWS_BisByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_BisByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_BisByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_BisByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallResponse")]
        int TWS_AnswerCall(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCall", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallResponse")]
        System.Threading.Tasks.Task<int> TWS_AnswerCallAsync(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueued", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedResponse")]
        int TWS_AnswerCallQueued(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueued", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedResponse")]
        System.Threading.Tasks.Task<int> TWS_AnswerCallQueuedAsync(string tokenGuid, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedByDefaultDeviceResponse")]
        int TWS_AnswerCallQueuedByDefaultDevice(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_AnswerCallQueuedByDefaultDeviceAsync(string tokenGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFrom", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromResponse")]
        int TWS_AutoAnswerCallFrom(string tokenGuid, string szDevice, string szFrom);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFrom", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromResponse")]
        System.Threading.Tasks.Task<int> TWS_AutoAnswerCallFromAsync(string tokenGuid, string szDevice, string szFrom);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromByDefaultDeviceResponse")]
        int TWS_AutoAnswerCallFromByDefaultDevice(string tokenGuid, string szFrom);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromByDefaultDevice", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromByDefaultDeviceResponse")]
        System.Threading.Tasks.Task<int> TWS_AutoAnswerCallFromByDefaultDeviceAsync(string tokenGuid, string szFrom);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnection", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionResponse")]
        int TWS_CallbackConnection(string tokenGuid, string szCall, string szDevice);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnection", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionResponse")]
        System.Threading.Tasks.Task<int> TWS_CallbackConnectionAsync(string tokenGuid, string szCall, string szDevice);
    }
}
