namespace TWS_MediaService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MediaServiceClient : System.ServiceModel.ClientBase<IMediaService>, IMediaService {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MediaServiceClient() {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MediaServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MediaServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MediaServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MediaServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StopWaitingForAllCallConferenceEvent(string conferenceId, bool doItForAllEvents) {
            base.Channel.StopWaitingForAllCallConferenceEvent(conferenceId, doItForAllEvents);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task StopWaitingForAllCallConferenceEventAsync(string conferenceId, bool doItForAllEvents) {
            return base.Channel.StopWaitingForAllCallConferenceEventAsync(conferenceId, doItForAllEvents);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TWS_IsDeviceInConference(string Id) {
            return base.Channel.TWS_IsDeviceInConference(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<bool> TWS_IsDeviceInConferenceAsync(string Id) {
            return base.Channel.TWS_IsDeviceInConferenceAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_StartDeviceMonitorEvent(string Id, string userGuid) {
            return base.Channel.TWS_StartDeviceMonitorEvent(Id, userGuid);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_StartDeviceMonitorEventAsync(string Id, string userGuid) {
            return base.Channel.TWS_StartDeviceMonitorEventAsync(Id, userGuid);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_StopDeviceMonitorEvent(string Id) {
            return base.Channel.TWS_StopDeviceMonitorEvent(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_StopDeviceMonitorEventAsync(string Id) {
            return base.Channel.TWS_StopDeviceMonitorEventAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_CancelBookingDevice(string Id) {
            return base.Channel.TWS_CancelBookingDevice(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_CancelBookingDeviceAsync(string Id) {
            return base.Channel.TWS_CancelBookingDeviceAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_CountMediaRoomFree(string domainGuid, string app) {
            return base.Channel.TWS_CountMediaRoomFree(domainGuid, app);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_CountMediaRoomFreeAsync(string domainGuid, string app) {
            return base.Channel.TWS_CountMediaRoomFreeAsync(domainGuid, app);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_GetFreeChannelSessionId(string domainGuid, string app) {
            return base.Channel.TWS_GetFreeChannelSessionId(domainGuid, app);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_GetFreeChannelSessionIdAsync(string domainGuid, string app) {
            return base.Channel.TWS_GetFreeChannelSessionIdAsync(domainGuid, app);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TWS_SetDeviceScript(string Id, int ScriptEvent, int ScriptType, string ScriptFile) {
            return base.Channel.TWS_SetDeviceScript(Id, ScriptEvent, ScriptType, ScriptFile);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<bool> TWS_SetDeviceScriptAsync(string Id, int ScriptEvent, int ScriptType, string ScriptFile) {
            return base.Channel.TWS_SetDeviceScriptAsync(Id, ScriptEvent, ScriptType, ScriptFile);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MoveFile(string source, string destination) {
            return base.Channel.TWS_MoveFile(source, destination);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MoveFileAsync(string source, string destination) {
            return base.Channel.TWS_MoveFileAsync(source, destination);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_CopyFile(string source, string destination) {
            return base.Channel.TWS_CopyFile(source, destination);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_CopyFileAsync(string source, string destination) {
            return base.Channel.TWS_CopyFileAsync(source, destination);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ResetDevice(string domainGuid, string szDevice) {
            return base.Channel.TWS_ResetDevice(domainGuid, szDevice);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ResetDeviceAsync(string domainGuid, string szDevice) {
            return base.Channel.TWS_ResetDeviceAsync(domainGuid, szDevice);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_AcceptCallFrom(string Id, string from, string from2) {
            return base.Channel.TWS_AcceptCallFrom(Id, from, from2);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AcceptCallFromAsync(string Id, string from, string from2) {
            return base.Channel.TWS_AcceptCallFromAsync(Id, from, from2);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_AnswerCallQueued(string Id) {
            return base.Channel.TWS_AnswerCallQueued(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AnswerCallQueuedAsync(string Id) {
            return base.Channel.TWS_AnswerCallQueuedAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_AnswerCallQueuedAndWaitForEstablished(string Id) {
            return base.Channel.TWS_AnswerCallQueuedAndWaitForEstablished(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_AnswerCallQueuedAndWaitForEstablishedAsync(string Id) {
            return base.Channel.TWS_AnswerCallQueuedAndWaitForEstablishedAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ClearConnectionActive(string Id) {
            return base.Channel.TWS_ClearConnectionActive(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ClearConnectionActiveAsync(string Id) {
            return base.Channel.TWS_ClearConnectionActiveAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_HoldCallActive(string Id) {
            return base.Channel.TWS_HoldCallActive(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_HoldCallActiveAsync(string Id) {
            return base.Channel.TWS_HoldCallActiveAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_IntrudeConnectionActive(string Id) {
            return base.Channel.TWS_IntrudeConnectionActive(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_IntrudeConnectionActiveAsync(string Id) {
            return base.Channel.TWS_IntrudeConnectionActiveAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_IntrudeConnectionActiveWaitForEstablished(string Id) {
            return base.Channel.TWS_IntrudeConnectionActiveWaitForEstablished(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_IntrudeConnectionActiveWaitForEstablishedAsync(string Id) {
            return base.Channel.TWS_IntrudeConnectionActiveWaitForEstablishedAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MakeCallWaitForEstablished(string Id, string szTo, int TimeOut) {
            return base.Channel.TWS_MakeCallWaitForEstablished(Id, szTo, TimeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MakeCallWaitForEstablishedAsync(string Id, string szTo, int TimeOut) {
            return base.Channel.TWS_MakeCallWaitForEstablishedAsync(Id, szTo, TimeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MakeCallWaitForDelivered(string Id, string szTo, int TimeOut) {
            return base.Channel.TWS_MakeCallWaitForDelivered(Id, szTo, TimeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MakeCallWaitForDeliveredAsync(string Id, string szTo, int TimeOut) {
            return base.Channel.TWS_MakeCallWaitForDeliveredAsync(Id, szTo, TimeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MakeCallWaitForNotified(string Id, string szTo, int TimeOut) {
            return base.Channel.TWS_MakeCallWaitForNotified(Id, szTo, TimeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MakeCallWaitForNotifiedAsync(string Id, string szTo, int TimeOut) {
            return base.Channel.TWS_MakeCallWaitForNotifiedAsync(Id, szTo, TimeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MakeCallFromFreeDeviceWaitForDelivered(string domainGuid, string app, string szTo, int TimeOut) {
            return base.Channel.TWS_MakeCallFromFreeDeviceWaitForDelivered(domainGuid, app, szTo, TimeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MakeCallFromFreeDeviceWaitForDeliveredAsync(string domainGuid, string app, string szTo, int TimeOut) {
            return base.Channel.TWS_MakeCallFromFreeDeviceWaitForDeliveredAsync(domainGuid, app, szTo, TimeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MakeCallNoWait(string Id, string szTo) {
            return base.Channel.TWS_MakeCallNoWait(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MakeCallNoWaitAsync(string Id, string szTo) {
            return base.Channel.TWS_MakeCallNoWaitAsync(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_RetrieveCallHeld(string Id) {
            return base.Channel.TWS_RetrieveCallHeld(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_RetrieveCallHeldAsync(string Id) {
            return base.Channel.TWS_RetrieveCallHeldAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ReconnectCallActive(string Id) {
            return base.Channel.TWS_ReconnectCallActive(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ReconnectCallActiveAsync(string Id) {
            return base.Channel.TWS_ReconnectCallActiveAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ReconnectCallActiveAndWaitForEstablished(string Id, int timeout) {
            return base.Channel.TWS_ReconnectCallActiveAndWaitForEstablished(Id, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ReconnectCallActiveAndWaitForEstablishedAsync(string Id, int timeout) {
            return base.Channel.TWS_ReconnectCallActiveAndWaitForEstablishedAsync(Id, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_SingleStepTransferActive(string Id, string szTo) {
            return base.Channel.TWS_SingleStepTransferActive(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SingleStepTransferActiveAsync(string Id, string szTo) {
            return base.Channel.TWS_SingleStepTransferActiveAsync(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ConsultationCallActive(string Id, string szTo) {
            return base.Channel.TWS_ConsultationCallActive(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConsultationCallActiveAsync(string Id, string szTo) {
            return base.Channel.TWS_ConsultationCallActiveAsync(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ConsultationCallActiveAndWaitForEstablished(string Id, string szTo, int timeout) {
            return base.Channel.TWS_ConsultationCallActiveAndWaitForEstablished(Id, szTo, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConsultationCallActiveAndWaitForEstablishedAsync(string Id, string szTo, int timeout) {
            return base.Channel.TWS_ConsultationCallActiveAndWaitForEstablishedAsync(Id, szTo, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ConsultationCallActiveAndWaitForDelivered(string Id, string szTo, int timeout) {
            return base.Channel.TWS_ConsultationCallActiveAndWaitForDelivered(Id, szTo, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_ConsultationCallActiveAndWaitForDeliveredAsync(string Id, string szTo, int timeout) {
            return base.Channel.TWS_ConsultationCallActiveAndWaitForDeliveredAsync(Id, szTo, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_DivertCallQueued(string Id, string szTo) {
            return base.Channel.TWS_DivertCallQueued(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_DivertCallQueuedAsync(string Id, string szTo) {
            return base.Channel.TWS_DivertCallQueuedAsync(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_DivertCallActive(string Id, string szTo) {
            return base.Channel.TWS_DivertCallActive(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_DivertCallActiveAsync(string Id, string szTo) {
            return base.Channel.TWS_DivertCallActiveAsync(Id, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_TransferCallActive(string Id) {
            return base.Channel.TWS_TransferCallActive(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_TransferCallActiveAsync(string Id) {
            return base.Channel.TWS_TransferCallActiveAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MakeCallWithFreeDevice(string domainGuid, string app, string szTo) {
            return base.Channel.TWS_MakeCallWithFreeDevice(domainGuid, app, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MakeCallWithFreeDeviceAsync(string domainGuid, string app, string szTo) {
            return base.Channel.TWS_MakeCallWithFreeDeviceAsync(domainGuid, app, szTo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericCCo TWS_QueryCCo(string Id) {
            return base.Channel.TWS_QueryCCo(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericCCo> TWS_QueryCCoAsync(string Id) {
            return base.Channel.TWS_QueryCCoAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] TWS_GetMediaDeviceNumberListByDomain(string domainGuid) {
            return base.Channel.TWS_GetMediaDeviceNumberListByDomain(domainGuid);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string[]> TWS_GetMediaDeviceNumberListByDomainAsync(string domainGuid) {
            return base.Channel.TWS_GetMediaDeviceNumberListByDomainAsync(domainGuid);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_GetDeviceNumber(string Id) {
            return base.Channel.TWS_GetDeviceNumber(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_GetDeviceNumberAsync(string Id) {
            return base.Channel.TWS_GetDeviceNumberAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_GetDeviceNumberToCall(string Id) {
            return base.Channel.TWS_GetDeviceNumberToCall(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_GetDeviceNumberToCallAsync(string Id) {
            return base.Channel.TWS_GetDeviceNumberToCallAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Constants.ECCoState TWS_GetDeviceState(string Id) {
            return base.Channel.TWS_GetDeviceState(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Constants.ECCoState> TWS_GetDeviceStateAsync(string Id) {
            return base.Channel.TWS_GetDeviceStateAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TWS_IsThisAMediaDevice(string domainGuid, string number) {
            return base.Channel.TWS_IsThisAMediaDevice(domainGuid, number);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<bool> TWS_IsThisAMediaDeviceAsync(string domainGuid, string number) {
            return base.Channel.TWS_IsThisAMediaDeviceAsync(domainGuid, number);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaConferenceEvent[] TWS_WaitForAllCallConferenceEvent(string conferenceId, int timeOut) {
            return base.Channel.TWS_WaitForAllCallConferenceEvent(conferenceId, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaConferenceEvent[]> TWS_WaitForAllCallConferenceEventAsync(string conferenceId, int timeOut) {
            return base.Channel.TWS_WaitForAllCallConferenceEventAsync(conferenceId, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] TWS_WaitForCallConferenceEvent(string Id, int timeOut) {
            return base.Channel.TWS_WaitForCallConferenceEvent(Id, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[]> TWS_WaitForCallConferenceEventAsync(string Id, int timeOut) {
            return base.Channel.TWS_WaitForCallConferenceEventAsync(Id, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] TWS_WaitForCallEvent(string Id, int timeOut) {
            return base.Channel.TWS_WaitForCallEvent(Id, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[]> TWS_WaitForCallEventAsync(string Id, int timeOut) {
            return base.Channel.TWS_WaitForCallEventAsync(Id, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] TWS_WaitForCallEventInternal(string Id, int timeOut) {
            return base.Channel.TWS_WaitForCallEventInternal(Id, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[]> TWS_WaitForCallEventInternalAsync(string Id, int timeOut) {
            return base.Channel.TWS_WaitForCallEventInternalAsync(Id, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] TWS_WaitForACallEvent(string Id, TWS_Constants.EConnectionState state, int timeOut) {
            return base.Channel.TWS_WaitForACallEvent(Id, state, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[]> TWS_WaitForACallEventAsync(string Id, TWS_Constants.EConnectionState state, int timeOut) {
            return base.Channel.TWS_WaitForACallEventAsync(Id, state, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] TWS_WaitForAnyEvent(string Id, int timeOut) {
            return base.Channel.TWS_WaitForAnyEvent(Id, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[]> TWS_WaitForAnyEventAsync(string Id, int timeOut) {
            return base.Channel.TWS_WaitForAnyEventAsync(Id, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] TWS_WaitForVoiceEvent(string Id, TWS_Constants.EGenericVoiceEvent voiceEvent, int timeOut) {
            return base.Channel.TWS_WaitForVoiceEvent(Id, voiceEvent, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[]> TWS_WaitForVoiceEventAsync(string Id, TWS_Constants.EGenericVoiceEvent voiceEvent, int timeOut) {
            return base.Channel.TWS_WaitForVoiceEventAsync(Id, voiceEvent, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] TWS_WaitForVoiceEventInternal(string Id, TWS_Constants.EGenericVoiceEvent voiceEvent, int timeOut) {
            return base.Channel.TWS_WaitForVoiceEventInternal(Id, voiceEvent, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[]> TWS_WaitForVoiceEventInternalAsync(string Id, TWS_Constants.EGenericVoiceEvent voiceEvent, int timeOut) {
            return base.Channel.TWS_WaitForVoiceEventInternalAsync(Id, voiceEvent, timeOut);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] TWS_WaitForDTMFAsync(string Id, int term, int timeout) {
            return base.Channel.TWS_WaitForDTMFAsync(Id, term, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[]> TWS_WaitForDTMFAsyncAsync(string Id, int term, int timeout) {
            return base.Channel.TWS_WaitForDTMFAsyncAsync(Id, term, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[] TWS_WaitForIdle(string Id, int timeout) {
            return base.Channel.TWS_WaitForIdle(Id, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<Telvirex.TWS.GenericClass.CGenericMediaDeviceEvent[]> TWS_WaitForIdleAsync(string Id, int timeout) {
            return base.Channel.TWS_WaitForIdleAsync(Id, timeout);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_StartPlay(string Id, string strFileName) {
            return base.Channel.TWS_StartPlay(Id, strFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_StartPlayAsync(string Id, string strFileName) {
            return base.Channel.TWS_StartPlayAsync(Id, strFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_StartPlayAndStopWhenReceivingADTMF(string Id, string strFileName) {
            return base.Channel.TWS_StartPlayAndStopWhenReceivingADTMF(Id, strFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_StartPlayAndStopWhenReceivingADTMFAsync(string Id, string strFileName) {
            return base.Channel.TWS_StartPlayAndStopWhenReceivingADTMFAsync(Id, strFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_StopPlay(string Id) {
            return base.Channel.TWS_StopPlay(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_StopPlayAsync(string Id) {
            return base.Channel.TWS_StopPlayAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_StartRecord(string Id, string strFileName) {
            return base.Channel.TWS_StartRecord(Id, strFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_StartRecordAsync(string Id, string strFileName) {
            return base.Channel.TWS_StartRecordAsync(Id, strFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_StartRecordMedia(string Id, string mediaFileType, string strFileName) {
            return base.Channel.TWS_StartRecordMedia(Id, mediaFileType, strFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_StartRecordMediaAsync(string Id, string mediaFileType, string strFileName) {
            return base.Channel.TWS_StartRecordMediaAsync(Id, mediaFileType, strFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_StopRecord(string Id) {
            return base.Channel.TWS_StopRecord(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_StopRecordAsync(string Id) {
            return base.Channel.TWS_StopRecordAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_StartRecordForRecIntrusion(string domainGuid, string app, string deviceToRecord, string audioFileName) {
            return base.Channel.TWS_StartRecordForRecIntrusion(domainGuid, app, deviceToRecord, audioFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_StartRecordForRecIntrusionAsync(string domainGuid, string app, string deviceToRecord, string audioFileName) {
            return base.Channel.TWS_StartRecordForRecIntrusionAsync(domainGuid, app, deviceToRecord, audioFileName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public long TWS_GetRecordTime(string Id) {
            return base.Channel.TWS_GetRecordTime(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<long> TWS_GetRecordTimeAsync(string Id) {
            return base.Channel.TWS_GetRecordTimeAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_StartScript(string Id, string domainGuid, string app, TWS_Constants.EScriptType ScriptType, string ScriptFile, string ScriptParameters) {
            return base.Channel.TWS_StartScript(Id, domainGuid, app, ScriptType, ScriptFile, ScriptParameters);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_StartScriptAsync(string Id, string domainGuid, string app, TWS_Constants.EScriptType ScriptType, string ScriptFile, string ScriptParameters) {
            return base.Channel.TWS_StartScriptAsync(Id, domainGuid, app, ScriptType, ScriptFile, ScriptParameters);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MuteMicrophone(string Id, bool bMute) {
            return base.Channel.TWS_MuteMicrophone(Id, bMute);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MuteMicrophoneAsync(string Id, bool bMute) {
            return base.Channel.TWS_MuteMicrophoneAsync(Id, bMute);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MuteSpeaker(string Id, bool bMute) {
            return base.Channel.TWS_MuteSpeaker(Id, bMute);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MuteSpeakerAsync(string Id, bool bMute) {
            return base.Channel.TWS_MuteSpeakerAsync(Id, bMute);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MuteChannel(string Id, bool bMute) {
            return base.Channel.TWS_MuteChannel(Id, bMute);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_MuteChannelAsync(string Id, bool bMute) {
            return base.Channel.TWS_MuteChannelAsync(Id, bMute);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_JoinConference(string Id, string conferenceId) {
            return base.Channel.TWS_JoinConference(Id, conferenceId);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_JoinConferenceAsync(string Id, string conferenceId) {
            return base.Channel.TWS_JoinConferenceAsync(Id, conferenceId);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_SetConferenceId(string Id, string conferenceId) {
            return base.Channel.TWS_SetConferenceId(Id, conferenceId);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_SetConferenceIdAsync(string Id, string conferenceId) {
            return base.Channel.TWS_SetConferenceIdAsync(Id, conferenceId);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_GetConferenceId(string Id) {
            return base.Channel.TWS_GetConferenceId(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> TWS_GetConferenceIdAsync(string Id) {
            return base.Channel.TWS_GetConferenceIdAsync(Id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_LeaveConference(string Id, string conferenceId, bool clearConnection) {
            return base.Channel.TWS_LeaveConference(Id, conferenceId, clearConnection);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> TWS_LeaveConferenceAsync(string Id, string conferenceId, bool clearConnection) {
            return base.Channel.TWS_LeaveConferenceAsync(Id, conferenceId, clearConnection);
        }
    }
}
