#pragma warning disable 1591
namespace TWS_ToolkitService {
    using System.Runtime.CompilerServices;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ToolkitWebSvcClient : System.ServiceModel.ClientBase<TWS_ToolkitService.IToolkitWebSvc>, TWS_ToolkitService.IToolkitWebSvc {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolkitWebSvcClient() {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolkitWebSvcClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolkitWebSvcClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolkitWebSvcClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolkitWebSvcClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CProviderInfos[] TWS_GetProvidersState(string domainGuid, TWS_Constants.EProtocol protocol) {
            return base.Channel.TWS_GetProvidersState(domainGuid, protocol);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CProviderInfos[]> TWS_GetProvidersStateAsync(string domainGuid, TWS_Constants.EProtocol protocol) {
            return base.Channel.TWS_GetProvidersStateAsync(domainGuid, protocol);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CDeviceInfos[] TWS_GetDevicesState(string domainGuid, TWS_Constants.EProtocol protocol, string firstNumber, string lastNumber) {
            return base.Channel.TWS_GetDevicesState(domainGuid, protocol, firstNumber, lastNumber);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CDeviceInfos[]> TWS_GetDevicesStateAsync(string domainGuid, TWS_Constants.EProtocol protocol, string firstNumber, string lastNumber) {
            return base.Channel.TWS_GetDevicesStateAsync(domainGuid, protocol, firstNumber, lastNumber);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_SendMessageEvent(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent) {
            base.Channel.TWS_SendMessageEvent(tokenGuid, _userGuid, _class, _application, _xmlEvent);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task TWS_SendMessageEventAsync(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent) {
            return base.Channel.TWS_SendMessageEventAsync(tokenGuid, _userGuid, _class, _application, _xmlEvent);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_OpenMakeCallByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_OpenMakeCallByDefaultDevice(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_OpenMakeCallByDefaultDeviceAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_OpenMakeCallByDefaultDeviceAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_OpenMakeCall(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_OpenMakeCallAsync(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_OpenMakeCallAsync(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_Make2CallTransferInGroup(string DomainName, string GroupName, string FirstCall, string SecondCall) {
            return base.Channel.TWS_Make2CallTransferInGroup(DomainName, GroupName, FirstCall, SecondCall);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_Make2CallTransferInGroupAsync(string DomainName, string GroupName, string FirstCall, string SecondCall) {
            return base.Channel.TWS_Make2CallTransferInGroupAsync(DomainName, GroupName, FirstCall, SecondCall);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_ConnectToEventService(string tokenGuid) {
            return base.Channel.TWS_ConnectToEventService(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_ConnectToEventServiceAsync(string tokenGuid) {
            return base.Channel.TWS_ConnectToEventServiceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DisconnectFromEventService(string eventId) {
            return base.Channel.TWS_DisconnectFromEventService(eventId);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_DisconnectFromEventServiceAsync(string eventId) {
            return base.Channel.TWS_DisconnectFromEventServiceAsync(eventId);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CTLKGenericEvent TWS_GetEvent(string eventId) {
            return base.Channel.TWS_GetEvent(eventId);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CTLKGenericEvent> TWS_GetEventAsync(string eventId) {
            return base.Channel.TWS_GetEventAsync(eventId);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CMiniPresence TWS_GetUserPresence(string username_or_email) {
            return base.Channel.TWS_GetUserPresence(username_or_email);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CMiniPresence> TWS_GetUserPresenceAsync(string username_or_email) {
            return base.Channel.TWS_GetUserPresenceAsync(username_or_email);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CApiKey[]> TWS_GetApiKeys(string guidCompany) {
            return base.Channel.TWS_GetApiKeys(guidCompany);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CApiKey[]>> TWS_GetApiKeysAsync(string guidCompany) {
            return base.Channel.TWS_GetApiKeysAsync(guidCompany);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CApiKey TWS_CreateApiKey(string servername, string guidCompany, string ownerguid) {
            return base.Channel.TWS_CreateApiKey(servername, guidCompany, ownerguid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CApiKey> TWS_CreateApiKeyAsync(string servername, string guidCompany, string ownerguid) {
            return base.Channel.TWS_CreateApiKeyAsync(servername, guidCompany, ownerguid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CResult TWS_DeleteApiKey(string apiKeyGuid) {
            return base.Channel.TWS_DeleteApiKey(apiKeyGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> TWS_DeleteApiKeyAsync(string apiKeyGuid) {
            return base.Channel.TWS_DeleteApiKeyAsync(apiKeyGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_CallbackConnectionActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_CallbackConnectionActive(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_CallbackConnectionActiveAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_CallbackConnectionActiveAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ClearConnection(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_ClearConnection(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ClearConnectionAsync(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_ClearConnectionAsync(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConferenceClearConnection(string tokenGuid, string szCall, string szDevice, string szotherDevice) {
            return base.Channel.TWS_ConferenceClearConnection(tokenGuid, szCall, szDevice, szotherDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConferenceClearConnectionAsync(string tokenGuid, string szCall, string szDevice, string szotherDevice) {
            return base.Channel.TWS_ConferenceClearConnectionAsync(tokenGuid, szCall, szDevice, szotherDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ClearConnectionActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_ClearConnectionActive(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ClearConnectionActiveAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_ClearConnectionActiveAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ClearActiveCallByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_ClearActiveCallByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ClearActiveCallByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_ClearActiveCallByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ClearConnectionActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_ClearConnectionActiveByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ClearConnectionActiveByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_ClearConnectionActiveByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConferenceCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev) {
            return base.Channel.TWS_ConferenceCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConferenceCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev) {
            return base.Channel.TWS_ConferenceCallAsync(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConferenceCallActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_ConferenceCallActive(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConferenceCallActiveAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_ConferenceCallActiveAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConferenceCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_ConferenceCallActiveByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConferenceCallActiveByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_ConferenceCallActiveByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConsultationCall(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_ConsultationCall(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConsultationCallAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_ConsultationCallAsync(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConsultationCallActive(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_ConsultationCallActive(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConsultationCallActiveAsync(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_ConsultationCallActiveAsync(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConsultationCallActiveByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_ConsultationCallActiveByDefaultDevice(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConsultationCallActiveByDefaultDeviceAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_ConsultationCallActiveByDefaultDeviceAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCall(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_DivertCallAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallAsync(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCallFromQueue(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallFromQueue(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_DivertCallFromQueueAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallFromQueueAsync(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCallActive(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallActive(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_DivertCallActiveAsync(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallActiveAsync(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallQueued(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_DivertCallQueuedAsync(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallQueuedAsync(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCallQueuedByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_DivertCallQueuedByDefaultDevice(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_DivertCallQueuedByDefaultDeviceAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_DivertCallQueuedByDefaultDeviceAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertQueueCall(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_DivertQueueCall(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_DivertQueueCallAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_DivertQueueCallAsync(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_HoldCall(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_HoldCall(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_HoldCallAsync(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_HoldCallAsync(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_HoldCallActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_HoldCallActive(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_HoldCallActiveAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_HoldCallActiveAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_HoldCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_HoldCallActiveByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_HoldCallActiveByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_HoldCallActiveByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_InterceptCall(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_InterceptCall(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_InterceptCallAsync(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_InterceptCallAsync(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_InterceptCallByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_InterceptCallByDefaultDevice(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_InterceptCallByDefaultDeviceAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_InterceptCallByDefaultDeviceAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_MakeCall(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_MakeCall(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MakeCallAsync(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_MakeCallAsync(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_MakeCallByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_MakeCallByDefaultDevice(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MakeCallByDefaultDeviceAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_MakeCallByDefaultDeviceAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_MakeCallbackByDefaultDevice(string tokenGuid, string szNum1, string szNum2) {
            return base.Channel.TWS_MakeCallbackByDefaultDevice(tokenGuid, szNum1, szNum2);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MakeCallbackByDefaultDeviceAsync(string tokenGuid, string szNum1, string szNum2) {
            return base.Channel.TWS_MakeCallbackByDefaultDeviceAsync(tokenGuid, szNum1, szNum2);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_QueryDevice(string tokenGuid, string userGuid, short f) {
            return base.Channel.TWS_QueryDevice(tokenGuid, userGuid, f);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_QueryDeviceAsync(string tokenGuid, string userGuid, short f) {
            return base.Channel.TWS_QueryDeviceAsync(tokenGuid, userGuid, f);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CForwardInfo TWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid) {
            return base.Channel.TWS_QueryDeviceForwardInfo(tokenGuid, userGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CForwardInfo> TWS_QueryDeviceForwardInfoAsync(string tokenGuid, string userGuid) {
            return base.Channel.TWS_QueryDeviceForwardInfoAsync(tokenGuid, userGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CForwardInfo TWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice) {
            return base.Channel.TWS_QueryDeviceForwardInfoByDevice(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CForwardInfo> TWS_QueryDeviceForwardInfoByDeviceAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_QueryDeviceForwardInfoByDeviceAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SetForwardOn(string tokenGuid, string userGuid, string szTo, short intType) {
            return base.Channel.TWS_SetForwardOn(tokenGuid, userGuid, szTo, intType);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetForwardOnAsync(string tokenGuid, string userGuid, string szTo, short intType) {
            return base.Channel.TWS_SetForwardOnAsync(tokenGuid, userGuid, szTo, intType);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType) {
            return base.Channel.TWS_SetForwardOnByDevice(tokenGuid, szDevice, szTo, intType);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetForwardOnByDeviceAsync(string tokenGuid, string szDevice, string szTo, short intType) {
            return base.Channel.TWS_SetForwardOnByDeviceAsync(tokenGuid, szDevice, szTo, intType);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SetForwardOff(string tokenGuid, string userGuid, short intType) {
            return base.Channel.TWS_SetForwardOff(tokenGuid, userGuid, intType);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetForwardOffAsync(string tokenGuid, string userGuid, short intType) {
            return base.Channel.TWS_SetForwardOffAsync(tokenGuid, userGuid, intType);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType) {
            return base.Channel.TWS_SetForwardOffByDevice(tokenGuid, szDevice, intType);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetForwardOffByDeviceAsync(string tokenGuid, string szDevice, short intType) {
            return base.Channel.TWS_SetForwardOffByDeviceAsync(tokenGuid, szDevice, intType);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CForwardInfo TWS_SetAllForwards(string tokenGuid, string userGuid, TWS_Database.CForwardInfo fwdToDelete, TWS_Database.CForwardInfo fwdToSet) {
            return base.Channel.TWS_SetAllForwards(tokenGuid, userGuid, fwdToDelete, fwdToSet);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CForwardInfo> TWS_SetAllForwardsAsync(string tokenGuid, string userGuid, TWS_Database.CForwardInfo fwdToDelete, TWS_Database.CForwardInfo fwdToSet) {
            return base.Channel.TWS_SetAllForwardsAsync(tokenGuid, userGuid, fwdToDelete, fwdToSet);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ForwardUpdate(string tokenGuid, string userGuid) {
            return base.Channel.TWS_ForwardUpdate(tokenGuid, userGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ForwardUpdateAsync(string tokenGuid, string userGuid) {
            return base.Channel.TWS_ForwardUpdateAsync(tokenGuid, userGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SetMessageLight(string tokenGuid, string userGuid, bool bState) {
            return base.Channel.TWS_SetMessageLight(tokenGuid, userGuid, bState);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetMessageLightAsync(string tokenGuid, string userGuid, bool bState) {
            return base.Channel.TWS_SetMessageLightAsync(tokenGuid, userGuid, bState);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SnapshotDevice(string tokenGuid, string szDevice) {
            return base.Channel.TWS_SnapshotDevice(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SnapshotDeviceAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_SnapshotDeviceAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ReconnectCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice) {
            return base.Channel.TWS_ReconnectCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ReconnectCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice) {
            return base.Channel.TWS_ReconnectCallAsync(tokenGuid, szCall, szDevice, szHeldCall, szHeldDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ReconnectCallActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_ReconnectCallActive(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ReconnectCallActiveAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_ReconnectCallActiveAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ReconnectCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_ReconnectCallActiveByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ReconnectCallActiveByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_ReconnectCallActiveByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_RetrieveCall(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_RetrieveCall(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_RetrieveCallAsync(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_RetrieveCallAsync(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_RetrieveCallHeld(string tokenGuid, string szDevice) {
            return base.Channel.TWS_RetrieveCallHeld(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_RetrieveCallHeldAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_RetrieveCallHeldAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_RetrieveCallHeldByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_RetrieveCallHeldByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_RetrieveCallHeldByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_RetrieveCallHeldByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SingleStepTrans(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_SingleStepTrans(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SingleStepTransAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_SingleStepTransAsync(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SingleStepTransActive(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_SingleStepTransActive(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SingleStepTransActiveAsync(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_SingleStepTransActiveAsync(tokenGuid, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SingleStepTransActiveByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_SingleStepTransActiveByDefaultDevice(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SingleStepTransActiveByDefaultDeviceAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_SingleStepTransActiveByDefaultDeviceAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_TransferCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev) {
            return base.Channel.TWS_TransferCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDev);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_TransferCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev) {
            return base.Channel.TWS_TransferCallAsync(tokenGuid, szCall, szDevice, szHeldCall, szHeldDev);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_TransferCallTransActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_TransferCallTransActive(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_TransferCallTransActiveAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_TransferCallTransActiveAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_TransferCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_TransferCallActiveByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_TransferCallActiveByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_TransferCallActiveByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ParkCall(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_ParkCall(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ParkCallAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_ParkCallAsync(tokenGuid, szCall, szDevice, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ParkCallActiveByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_ParkCallActiveByDefaultDevice(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ParkCallActiveByDefaultDeviceAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_ParkCallActiveByDefaultDeviceAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SendFacility(string tokenGuid, string szPrefix, string szArg) {
            return base.Channel.TWS_SendFacility(tokenGuid, szPrefix, szArg);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SendFacilityAsync(string tokenGuid, string szPrefix, string szArg) {
            return base.Channel.TWS_SendFacilityAsync(tokenGuid, szPrefix, szArg);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SetAgentState(string tokenGuid, string agentId, int state) {
            return base.Channel.TWS_SetAgentState(tokenGuid, agentId, state);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetAgentStateAsync(string tokenGuid, string agentId, int state) {
            return base.Channel.TWS_SetAgentStateAsync(tokenGuid, agentId, state);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AgentLogin(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password) {
            return base.Channel.TWS_AgentLogin(tokenGuid, szDevice, agentDevice, agentID, agentGroup, password);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AgentLoginAsync(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password) {
            return base.Channel.TWS_AgentLoginAsync(tokenGuid, szDevice, agentDevice, agentID, agentGroup, password);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AgentLogout(string tokenGuid, string szDevice, string agentID, string password) {
            return base.Channel.TWS_AgentLogout(tokenGuid, szDevice, agentID, password);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AgentLogoutAsync(string tokenGuid, string szDevice, string agentID, string password) {
            return base.Channel.TWS_AgentLogoutAsync(tokenGuid, szDevice, agentID, password);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_QueryAgentState(string tokenGuid, string szDevice) {
            return base.Channel.TWS_QueryAgentState(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_QueryAgentStateAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_QueryAgentStateAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_QueryAgentStateByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_QueryAgentStateByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_QueryAgentStateByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_QueryAgentStateByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericDeviceSet[] TWS_GetMyDeviceSetList(string tokenGuid, string szDevice) {
            return base.Channel.TWS_GetMyDeviceSetList(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericDeviceSet[]> TWS_GetMyDeviceSetListAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_GetMyDeviceSetListAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SetMyActiveDeviceSet(string tokenGuid, string szDevice, string szId) {
            return base.Channel.TWS_SetMyActiveDeviceSet(tokenGuid, szDevice, szId);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetMyActiveDeviceSetAsync(string tokenGuid, string szDevice, string szId) {
            return base.Channel.TWS_SetMyActiveDeviceSetAsync(tokenGuid, szDevice, szId);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SetMyActiveDeviceSetByName(string tokenGuid, string szDevice, string szName) {
            return base.Channel.TWS_SetMyActiveDeviceSetByName(tokenGuid, szDevice, szName);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetMyActiveDeviceSetByNameAsync(string tokenGuid, string szDevice, string szName) {
            return base.Channel.TWS_SetMyActiveDeviceSetByNameAsync(tokenGuid, szDevice, szName);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_SetCallData(string key, string data, bool add) {
            return base.Channel.TWS_SetCallData(key, data, add);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetCallDataAsync(string key, string data, bool add) {
            return base.Channel.TWS_SetCallDataAsync(key, data, add);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_GetCallData(string key) {
            return base.Channel.TWS_GetCallData(key);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_GetCallDataAsync(string key) {
            return base.Channel.TWS_GetCallDataAsync(key);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ChangeKeyCallData(string oldkey, string newkey) {
            return base.Channel.TWS_ChangeKeyCallData(oldkey, newkey);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ChangeKeyCallDataAsync(string oldkey, string newkey) {
            return base.Channel.TWS_ChangeKeyCallDataAsync(oldkey, newkey);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericEvent TWs_WaitForGenricEvent() {
            return base.Channel.TWs_WaitForGenricEvent();

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericEvent> TWs_WaitForGenricEventAsync() {
            return base.Channel.TWs_WaitForGenricEventAsync();

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericConnection TWS_GetCGenericConnectionTest() {
            return base.Channel.TWS_GetCGenericConnectionTest();

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericConnection> TWS_GetCGenericConnectionTestAsync() {
            return base.Channel.TWS_GetCGenericConnectionTestAsync();

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_GetErrorMsg(int error) {
            return base.Channel.TWS_GetErrorMsg(error);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_GetErrorMsgAsync(int error) {
            return base.Channel.TWS_GetErrorMsgAsync(error);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TWS_IsMyDevice(string tokenGuid, string Device) {
            return base.Channel.TWS_IsMyDevice(tokenGuid, Device);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<bool> TWS_IsMyDeviceAsync(string tokenGuid, string Device) {
            return base.Channel.TWS_IsMyDeviceAsync(tokenGuid, Device);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CContact TWS_Resolve(string tokenGuid, string number) {
            return base.Channel.TWS_Resolve(tokenGuid, number);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact> TWS_ResolveAsync(string tokenGuid, string number) {
            return base.Channel.TWS_ResolveAsync(tokenGuid, number);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericUser TWS_ResolveForCall(string tokenGuid, string number) {
            return base.Channel.TWS_ResolveForCall(tokenGuid, number);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericUser> TWS_ResolveForCallAsync(string tokenGuid, string number) {
            return base.Channel.TWS_ResolveForCallAsync(tokenGuid, number);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CContact TWS_ResolveForSupervistion(string tokenGuid, string supervisedNumber, string searchNumber) {
            return base.Channel.TWS_ResolveForSupervistion(tokenGuid, supervisedNumber, searchNumber);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact> TWS_ResolveForSupervistionAsync(string tokenGuid, string supervisedNumber, string searchNumber) {
            return base.Channel.TWS_ResolveForSupervistionAsync(tokenGuid, supervisedNumber, searchNumber);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Database.CContact Resolve(string tokenGuid, string number) {
            return base.Channel.Resolve(tokenGuid, number);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact> ResolveAsync(string tokenGuid, string number) {
            return base.Channel.ResolveAsync(tokenGuid, number);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_NormalizeNumber(string tokenGuid, string szTo) {
            return base.Channel.TWS_NormalizeNumber(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_NormalizeNumberAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_NormalizeNumberAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_NormalizeSMSNumber(string tokenGuid, string szTo) {
            return base.Channel.TWS_NormalizeSMSNumber(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_NormalizeSMSNumberAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_NormalizeSMSNumberAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_ResolveNumber(string tokenGuid, string szTo) {
            return base.Channel.TWS_ResolveNumber(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_ResolveNumberAsync(string tokenGuid, string szTo) {
            return base.Channel.TWS_ResolveNumberAsync(tokenGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_ResolveNumberByUserGuid(string tokenGuid, string userGuid, string szTo) {
            return base.Channel.TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_ResolveNumberByUserGuidAsync(string tokenGuid, string userGuid, string szTo) {
            return base.Channel.TWS_ResolveNumberByUserGuidAsync(tokenGuid, userGuid, szTo);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StartSysLog(string domainGuid, string protocol, string Ip) {
            base.Channel.TWS_StartSysLog(domainGuid, protocol, Ip);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task TWS_StartSysLogAsync(string domainGuid, string protocol, string Ip) {
            return base.Channel.TWS_StartSysLogAsync(domainGuid, protocol, Ip);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StopSysLog(string domainGuid, string protocol) {
            base.Channel.TWS_StopSysLog(domainGuid, protocol);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task TWS_StopSysLogAsync(string domainGuid, string protocol) {
            return base.Channel.TWS_StopSysLogAsync(domainGuid, protocol);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StartPduTrace(string domainGuid, string protocol, string device) {
            base.Channel.TWS_StartPduTrace(domainGuid, protocol, device);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task TWS_StartPduTraceAsync(string domainGuid, string protocol, string device) {
            return base.Channel.TWS_StartPduTraceAsync(domainGuid, protocol, device);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StopPduTrace(string domainGuid, string protocol) {
            base.Channel.TWS_StopPduTrace(domainGuid, protocol);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task TWS_StopPduTraceAsync(string domainGuid, string protocol) {
            return base.Channel.TWS_StopPduTraceAsync(domainGuid, protocol);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StartRawPduTrace() {
            base.Channel.TWS_StartRawPduTrace();

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task TWS_StartRawPduTraceAsync() {
            return base.Channel.TWS_StartRawPduTraceAsync();

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StopRawPduTrace() {
            base.Channel.TWS_StopRawPduTrace();

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task TWS_StopRawPduTraceAsync() {
            return base.Channel.TWS_StopRawPduTraceAsync();

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericCCo[] TWS_QueryCCosByDevice(string tokenGuid, string szDevice) {
            return base.Channel.TWS_QueryCCosByDevice(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericCCo[]> TWS_QueryCCosByDeviceAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_QueryCCosByDeviceAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_GetDevicevmNumber(string tokenGuid, string szDevice) {
            return base.Channel.TWS_GetDevicevmNumber(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_GetDevicevmNumberAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_GetDevicevmNumberAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TWS_SendUdpMessage(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp) {
            return base.Channel.TWS_SendUdpMessage(tokenGuid, szDevice, szSender, szMessage, szApp);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<bool> TWS_SendUdpMessageAsync(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp) {
            return base.Channel.TWS_SendUdpMessageAsync(tokenGuid, szDevice, szSender, szMessage, szApp);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_WebStartMonitor(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebStartMonitor(tokenGuid, szApp, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_WebStartMonitorAsync(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebStartMonitorAsync(tokenGuid, szApp, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_WebStopMonitor(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebStopMonitor(tokenGuid, szApp, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_WebStopMonitorAsync(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebStopMonitorAsync(tokenGuid, szApp, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TWS_StopMonitor(string tokenGuid, string szDevice) {
            return base.Channel.TWS_StopMonitor(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<bool> TWS_StopMonitorAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_StopMonitorAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_WebResetDeviceMonitor(string tokenGuid, string szDevice) {
            return base.Channel.TWS_WebResetDeviceMonitor(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_WebResetDeviceMonitorAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_WebResetDeviceMonitorAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebRegisterVirtualSip(tokenGuid, szApp, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_WebRegisterVirtualSipAsync(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebRegisterVirtualSipAsync(tokenGuid, szApp, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebUnRegisterVirtualSip(tokenGuid, szApp, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_WebUnRegisterVirtualSipAsync(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebUnRegisterVirtualSipAsync(tokenGuid, szApp, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ActionSendDTMFActiveCall(string tokenGuid, string szDevice, string szDTMF) {
            return base.Channel.TWS_ActionSendDTMFActiveCall(tokenGuid, szDevice, szDTMF);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ActionSendDTMFActiveCallAsync(string tokenGuid, string szDevice, string szDTMF) {
            return base.Channel.TWS_ActionSendDTMFActiveCallAsync(tokenGuid, szDevice, szDTMF);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AcceptOfferingCall(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_AcceptOfferingCall(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AcceptOfferingCallAsync(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_AcceptOfferingCallAsync(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AlternateCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev) {
            return base.Channel.TWS_AlternateCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AlternateCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev) {
            return base.Channel.TWS_AlternateCallAsync(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AlternateCallActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_AlternateCallActive(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AlternateCallActiveAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_AlternateCallActiveAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AlternateCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_AlternateCallActiveByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AlternateCallActiveByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_AlternateCallActiveByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_GetBisNumber(string tokenGuid, string szDevice) {
            return base.Channel.TWS_GetBisNumber(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_GetBisNumberAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_GetBisNumberAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_Bis(string tokenGuid, string szDevice) {
            return base.Channel.TWS_Bis(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_BisAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_BisAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_BisByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_BisByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_BisByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_BisByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AnswerCall(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_AnswerCall(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AnswerCallAsync(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_AnswerCallAsync(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AnswerCallQueued(string tokenGuid, string szDevice) {
            return base.Channel.TWS_AnswerCallQueued(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AnswerCallQueuedAsync(string tokenGuid, string szDevice) {
            return base.Channel.TWS_AnswerCallQueuedAsync(tokenGuid, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AnswerCallQueuedByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_AnswerCallQueuedByDefaultDevice(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AnswerCallQueuedByDefaultDeviceAsync(string tokenGuid) {
            return base.Channel.TWS_AnswerCallQueuedByDefaultDeviceAsync(tokenGuid);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AutoAnswerCallFrom(string tokenGuid, string szDevice, string szFrom) {
            return base.Channel.TWS_AutoAnswerCallFrom(tokenGuid, szDevice, szFrom);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AutoAnswerCallFromAsync(string tokenGuid, string szDevice, string szFrom) {
            return base.Channel.TWS_AutoAnswerCallFromAsync(tokenGuid, szDevice, szFrom);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AutoAnswerCallFromByDefaultDevice(string tokenGuid, string szFrom) {
            return base.Channel.TWS_AutoAnswerCallFromByDefaultDevice(tokenGuid, szFrom);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AutoAnswerCallFromByDefaultDeviceAsync(string tokenGuid, string szFrom) {
            return base.Channel.TWS_AutoAnswerCallFromByDefaultDeviceAsync(tokenGuid, szFrom);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_CallbackConnection(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_CallbackConnection(tokenGuid, szCall, szDevice);

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_CallbackConnectionAsync(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_CallbackConnectionAsync(tokenGuid, szCall, szDevice);

        }
    }
}
#pragma warning restore 1591
