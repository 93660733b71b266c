/*
 * Declares the WCF service contract that the web service class implements, plus two delegate
 * types. Members marked [OperationContract] are what remote clients can invoke. Nearly all of them
 * also carry [WebInvoke(Method = "GET")]; one uses POST with a wrapped body, and one is an
 * asynchronous Begin/End pair. Members without [OperationContract] are left out of the contract,
 * so only code holding the implementing object can call them. Most exposed operations take a
 * tokenGuid first, and several unexposed members, such as IsMyDevice and NormalizeNumber, mirror
 * an exposed one without it.
 */
using System;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.ServiceModel.Activation;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using Telvirex.TWS.GenericClass;
using TWS_Database;
using TWS_Constants;
using TWS_Logger;
using TWS_Sockets;
using TWS_Interfaces;
using Telvirex.TWS.GenericClass;
using TWS_Factory;

namespace SytaTec
{
    /// <summary>
    /// WCF enpoint Interface implemented by the WebService.
    /// </summary>
    [ServiceContract]
    public interface IToolkitWebSvc
    {
        /// <summary>
        /// Not a service operation, since it lacks [OperationContract]. Omitting
        /// allSoftphoneCallAndAnswerFromCaller passes false. C# takes default values from the
        /// declaration a call is compiled against, so a call through an IToolkitWebSvc reference
        /// uses this false even if the implementing class declares another default.
        /// </summary>
        CResult InitContext(string tokenGuid, bool withMonitor, bool allSoftphoneCallAndAnswerFromCaller = false);
        
        /// <summary>
        /// Unlike InitContext it returns nothing, so the caller gets no CResult to check.
        /// </summary>
        void InitContextByUserGuid(string userGuid);
        
        /// <summary>
        /// This and the next member share a name. That works only because neither is an operation:
        /// WCF rejects a contract with two operations of the same name unless [OperationContract]
        /// gives one a different Name. Keep this in mind before exposing either.
        /// </summary>
        CResult InitDeviceContext(string deviceNumber, EGuidType deviceType);
        
        /// <summary>
        /// Both trailing parameters are optional; leaving out userFound passes null, and leaving
        /// out the flag passes false.
        /// </summary>
        CResult InitDeviceContext(string domainGuid, string deviceNumber, bool allSoftphoneCallAndAnswerFromCaller = false, CContact userFound = null);
        
        /// <summary>
        /// Selects by the EProtocol enum, while the next member takes the protocol as a string;
        /// both are in-process only and return the IGenericMonitor interface.
        /// </summary>
        IGenericMonitor getGenericMonitor(EProtocol protocol, string domainGuid);
        
        IGenericMonitor getGenericMonitorByString(string protocol, string domainGuid);
        
        /// <summary>
        /// Exposed, but with no WebGet or WebInvoke attribute, so on a webHttp endpoint it falls
        /// back to the default method, POST, unlike its GET neighbours. It takes no token, unlike
        /// the string-returning TWS_WaitForGenericEvent further down, which is not exposed.
        /// </summary>
        [OperationContract]
        CGenericEvent TWs_WaitForGenricEvent();
        
        /// <summary>
        /// Takes no parameters. Like every type an operation returns or accepts, CGenericConnection
        /// must be serializable by the endpoint's formatter, or the reply cannot be written.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CGenericConnection TWS_GetCGenericConnectionTest();
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        String TWS_GetErrorMsg(int error);

        
        /// <summary>
        /// In-process counterpart of TWS_IsMyDevice, taking only the device and no tokenGuid.
        /// </summary>
        bool IsMyDevice(string Device);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        bool TWS_IsMyDevice(string tokenGuid, string Device);
        
        /// <summary>
        /// Takes a userGuid, while the exposed TWS_GetDevicevmNumber takes a token and a device.
        /// </summary>
        string getMyvmNumber(string userGuid);
        
        /// <summary>
        /// Attribute order has no effect; [WebInvoke] before [OperationContract] behaves the same
        /// as the reverse order used elsewhere.
        /// </summary>
        [WebInvoke(Method = "GET")]
        [OperationContract]
        CContact TWS_Resolve(string tokenGuid, string number);
        
        /// <summary>
        /// Same inputs as TWS_Resolve, but returns a CGenericUser instead of a CContact.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CGenericUser TWS_ResolveForCall(string tokenGuid, string number);

        /// <summary>
        /// Takes two numbers, supervisedNumber and searchNumber, in place of the single number of
        /// TWS_Resolve.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CContact TWS_ResolveForSupervistion(string tokenGuid, string supervisedNumber, string searchNumber);

        /// <summary>
        /// Begin half of the WCF asynchronous pattern: WCF drops the Begin prefix and exposes one
        /// operation named Resolve, whose message carries only tokenGuid and number. The callback
        /// and asyncState are not part of the message; the dispatcher supplies them to learn when
        /// the work completes.
        /// </summary>
        [WebInvoke(Method = "GET")]
        [OperationContractAttribute(AsyncPattern = true)]
        IAsyncResult BeginResolve(string tokenGuid, string number, AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Needs no attributes of its own. WCF pairs it with BeginResolve by name and calls it with
        /// the IAsyncResult that BeginResolve returned. The CContact it returns becomes the reply.
        /// </summary>
        CContact EndResolve(IAsyncResult result);

        [WebInvoke(Method = "GET")]
        [OperationContract]
        string TWS_NormalizeNumber(string tokenGuid, string szTo);
        
        /// <summary>
        /// Not exposed; the exposed TWS_NormalizeNumber is the same call with a tokenGuid in front.
        /// </summary>
        string NormalizeNumber(string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        string TWS_NormalizeSMSNumber(string tokenGuid, string szTo);
        
        /// <summary>
        /// Takes guidDomain where the exposed TWS_NormalizeSMSNumber takes a tokenGuid.
        /// </summary>
        string NormalizeSMSNumber(string guidDomain, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        string TWS_ResolveNumber(string tokenGuid, string szTo);
        
        [WebInvoke(Method = "GET")]
        [OperationContract]
        string TWS_ResolveNumberByUserGuid(string tokenGuid, string userGuid, string szTo);
        
        /// <summary>
        /// Overloads the exposed TWS_ResolveNumber. Adding [OperationContract] here would give the
        /// contract two operations of one name, which WCF refuses unless a distinct Name is set.
        /// </summary>
        string TWS_ResolveNumber(string szTo);

        /// <summary>
        /// The tracing operations take domainGuid and protocol as strings. Only the start
        /// operations add a target, Ip here and device for the PDU trace; the stop operations take
        /// none.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        void TWS_StartSysLog(string domainGuid, string protocol, string Ip);
        
        [WebInvoke(Method = "GET")]
        [OperationContract]
        void TWS_StopSysLog(string domainGuid, string protocol);
        
        [WebInvoke(Method = "GET")]
        [OperationContract]
        void TWS_StartPduTrace(string domainGuid, string protocol, string device);
        
        [WebInvoke(Method = "GET")]
        [OperationContract]
        void TWS_StopPduTrace(string domainGuid, string protocol);
        
        /// <summary>
        /// The raw PDU trace pair takes no arguments, so it names no domain or protocol.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        void TWS_StartRawPduTrace();
        
        [WebInvoke(Method = "GET")]
        [OperationContract]
        void TWS_StopRawPduTrace();

        /// <summary>
        /// From here through TWS_ExecNextActionCallActive, only TWS_QueryCCosByDevice and
        /// TWS_GetDevicevmNumber are service operations; the rest lack [OperationContract].
        /// </summary>
        string TWS_WaitForGenericEvent(string tokenGuid);

        CGenericConnection TWS_QueryConnection(string tokenGuid, string szDevice, string szCall);
        
        /// <summary>
        /// The only connection query here that takes neither a token nor a call id, just the
        /// device.
        /// </summary>
        CGenericConnection TWS_QueryConnectionActiveFromAllDomain(string szDevice);
        
        /// <summary>
        /// Returns an array of connections for the device, where TWS_QueryConnection returns one
        /// connection for a given szCall.
        /// </summary>
        CGenericConnection[] TWS_QueryConnectionsByDevice(string togenGuid, string szDevice);

        [WebInvoke(Method = "GET")]
        [OperationContract]
        CGenericCCo[] TWS_QueryCCosByDevice(string tokenGuid, string szDevice);
        
        /// <summary>
        /// Takes only the token; no device is passed, unlike TWS_QueryCCosByDevice.
        /// </summary>
        CGenericCCo[] TWS_QueryCCosByDefaultDevice(string tokenGuid);
        
        CGenericConnection TWS_GetActiveConnection(string tokenGuid, string szDevice);
        
        CGenericCCo TWS_GetActiveCCo(string tokenGuid, string szDevice);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        string TWS_GetDevicevmNumber(string tokenGuid, string szDevice);
        
        /// <summary>
        /// Each next-action method comes in two forms: one names the call with szCall, and an
        /// Active form takes only the device. The Set pair takes szAction, while the Exec pair
        /// takes a target szTo.
        /// </summary>
        bool TWS_SetNextActionCall(string tokenGuid, string szCall, string szDevice, string szAction);
        
        bool TWS_SetNextActionCallActive(string tokenGuid, string szDevice, string szAction);
        
        bool TWS_ExecNextActionCall(string tokenGuid, string szCall, string szDevice, string szTo);
        
        bool TWS_ExecNextActionCallActive(string tokenGuid, string szDevice, string szTo);


        /// <summary>
        /// Returns bool, unlike the neighbouring monitor and SIP operations, which return int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        bool TWS_SendUdpMessage(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp);
        
        /// <summary>
        /// The start and stop pair take the same token, application and device arguments.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_WebStartMonitor(string tokenGuid, string szApp, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_WebStopMonitor(string tokenGuid, string szApp, string szDevice);
        
        /// <summary>
        /// Takes no szApp, unlike TWS_WebStopMonitor, and returns bool rather than int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        bool TWS_StopMonitor(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_WebResetDeviceMonitor(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice);

        /// <summary>
        /// Takes the DTMF string and a device but no call id, unlike TWS_AcceptOfferingCall below.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ActionSendDTMFActiveCall(string tokenGuid, string szDevice, string szDTMF);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AcceptOfferingCall(string tokenGuid, string szCall, string szDevice);

        /// <summary>
        /// Many call actions come in up to three shapes. The explicit form names call ids and
        /// devices, the Active form takes only szDevice, and the ByDefaultDevice form takes only
        /// tokenGuid. The alternate, conference, reconnect and transfer actions name both a first
        /// and a held call in their explicit form.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AlternateCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);

        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AlternateCallActive(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AlternateCallActiveByDefaultDevice(string tokenGuid);

        /// <summary>
        /// Returns a string for the device, while the two TWS_Bis operations below return int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        string TWS_GetBisNumber(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_Bis(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_BisByDefaultDevice(string tokenGuid);

        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AnswerCall(string tokenGuid, string szCall, string szDevice);

        /// <summary>
        /// Takes a device but no call id, and returns int like the explicit TWS_AnswerCall.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AnswerCallQueued(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AnswerCallQueuedByDefaultDevice(string tokenGuid);

        /// <summary>
        /// szFrom is a number rather than a call id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AutoAnswerCallFrom(string tokenGuid, string szDevice, string szFrom);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AutoAnswerCallFromByDefaultDevice(string tokenGuid, string szFrom);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_CallbackConnection(string tokenGuid, string szCall, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_CallbackConnectionActive(string tokenGuid, string szDevice);

        /// <summary>
        /// The conference form adds szotherDevice to the call and device of TWS_ClearConnection.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ClearConnection(string tokenGuid, string szCall, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ConferenceClearConnection(string tokenGuid, string szCall, string szDevice, string szotherDevice);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ClearConnectionActive(string tokenGuid, string szDevice);

        /// <summary>
        /// This and the next operation both take only tokenGuid and differ only by name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ClearActiveCallByDefaultDevice(string tokenGuid);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ClearConnectionActiveByDefaultDevice(string tokenGuid);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ConferenceCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ConferenceCallActive(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ConferenceCallActiveByDefaultDevice(string tokenGuid);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ConsultationCall(string tokenGuid, string szCall, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ConsultationCallActive(string tokenGuid, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ConsultationCallActiveByDefaultDevice(string tokenGuid, string szTo);

        /// <summary>
        /// TWS_DivertCall, TWS_DivertCallFromQueue and TWS_DivertQueueCall share the same four
        /// parameters; only their names tell them apart.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_DivertCallFromQueue(string tokenGuid, string szCall, string szDevice, string szTo);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_DivertCallActive(string tokenGuid, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_DivertCallQueuedByDefaultDevice(string tokenGuid, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_DivertQueueCall(string tokenGuid, string szCall, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_HoldCall(string tokenGuid, string szCall, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_HoldCallActive(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_HoldCallActiveByDefaultDevice(string tokenGuid);

        /// <summary>
        /// Takes a device and a target but no call id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_InterceptCall(string tokenGuid, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_InterceptCallByDefaultDevice(string tokenGuid, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_MakeCall(string tokenGuid, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_MakeCallByDefaultDevice(string tokenGuid, string szTo);

        /// <summary>
        /// Takes two numbers, szNum1 and szNum2, and no device.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_MakeCallbackByDefaultDevice(string tokenGuid, string szNum1, string szNum2);

        /// <summary>
        /// Identifies the user by userGuid rather than by device, with a short f.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_QueryDevice(string tokenGuid, string userGuid, short f);

        /// <summary>
        /// Forward info can be read by userGuid or, in the next operation, by szDevice; the set-on
        /// and set-off operations follow the same split.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CForwardInfo TWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CForwardInfo TWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice);

        /// <summary>
        /// intType is a short; the set-off operations take the same type but no target number.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SetForwardOn(string tokenGuid, string userGuid, string szTo, short intType);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SetForwardOff(string tokenGuid, string userGuid, short intType);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType);

        /// <summary>
        /// The only POST operation. WrappedRequest makes WCF read all four parameters from one body
        /// object whose members are named after the parameters, so two CForwardInfo values can
        /// arrive in one request. It returns a CForwardInfo rather than an int.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [OperationContract]
        CForwardInfo TWS_SetAllForwards(string tokenGuid, string userGuid, CForwardInfo fwdToDelete, CForwardInfo fwdToSet);

        [WebInvoke(Method = "GET")]
        [OperationContract]
        int TWS_ForwardUpdate(string tokenGuid, string userGuid);

        /// <summary>
        /// bState arrives as a bool in the GET request.
        /// </summary>
        [WebInvoke(Method = "GET")]
        [OperationContract]
        int TWS_SetMessageLight(string tokenGuid, string userGuid, bool bState);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SnapshotDevice(string tokenGuid, string szDevice);


        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ReconnectCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ReconnectCallActive(string tokenGuid, string szDevice);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ReconnectCallActiveByDefaultDevice(string tokenGuid);


        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_RetrieveCall(string tokenGuid, string szCall, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_RetrieveCallHeld(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_RetrieveCallHeldByDefaultDevice(string tokenGuid);


        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SingleStepTrans(string tokenGuid, string szCall, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SingleStepTransActive(string tokenGuid, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SingleStepTransActiveByDefaultDevice(string tokenGuid, string szTo);


        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_TransferCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_TransferCallTransActive(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_TransferCallActiveByDefaultDevice(string tokenGuid);

        /// <summary>
        /// Park comes only in explicit and ByDefaultDevice forms; there is no Active form that
        /// takes just a device.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ParkCall(string tokenGuid, string szCall, string szDevice, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ParkCallActiveByDefaultDevice(string tokenGuid, string szTo);


        /// <summary>
        /// Takes a prefix and an argument but no device.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SendFacility(string tokenGuid, string szPrefix, string szArg);

        /// <summary>
        /// Addresses the agent by agentId with an int state and no device.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SetAgentState(string tokenGuid, string agentId, int state);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AgentLogin(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_AgentLogout(string tokenGuid, string szDevice, string agentID, string password);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_QueryAgentState(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_QueryAgentStateByDefaultDevice(string tokenGuid);


        /// <summary>
        /// Returns an array of device sets; the next two operations select one by szId or by
        /// szName.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CGenericDeviceSet[] TWS_GetMyDeviceSetList(string tokenGuid, string szDevice);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SetMyActiveDeviceSet(string tokenGuid, string szDevice, string szId);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SetMyActiveDeviceSetByName(string tokenGuid, string szDevice, string szName);


        /// <summary>
        /// Not exposed; its type is a string, while the exposed forward operations use a short
        /// intType.
        /// </summary>
        int TWS_SetForwardByFacility(string szTo, string szType);

        /// <summary>
        /// The call-data operations take a string key and no tokenGuid; add is a bool flag sent
        /// with the data.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_SetCallData(String key, String data, bool add);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        String TWS_GetCallData(String key);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_ChangeKeyCallData(String oldkey, String newkey);

        /// <summary>
        /// Neither vm method is exposed.
        /// </summary>
        int TWS_vmExecByDefaulDevice(String vmProfile, String szSequence);

        String TWS_vmGetMyProfil(String vmNumber);

        /// <summary>
        /// Takes EProtocol as a GET parameter; both state queries return arrays.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CProviderInfos[] TWS_GetProvidersState(string domainGuid, EProtocol protocol);

        /// <summary>
        /// The range is given as two strings, firstNumber and lastNumber.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CDeviceInfos[] TWS_GetDevicesState(string domainGuid, EProtocol protocol, string firstNumber, string lastNumber);

        /// <summary>
        /// Returns void; the event body arrives as a string in _xmlEvent, together with a class and
        /// an application name.
        /// </summary>
        [WebInvoke(Method = "GET")]
        [OperationContract]
        void TWS_SendMessageEvent(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent);

        /// <summary>
        /// The Open variants take the same arguments as TWS_MakeCallByDefaultDevice and
        /// TWS_MakeCall.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_OpenMakeCallByDefaultDevice(string tokenGuid, string szTo);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo);

        /// <summary>
        /// Takes domain and group names instead of a token, plus two call arguments.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_Make2CallTransferInGroup(string DomainName, string GroupName,
                                         string FirstCall, string SecondCall);

        /// <summary>
        /// Returns a string, and the disconnect and get-event operations that follow each take a
        /// string eventId instead of a token.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        string TWS_ConnectToEventService(string tokenGuid);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_DisconnectFromEventService(string eventId);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CTLKGenericEvent TWS_GetEvent(string eventId);
        
        /// <summary>
        /// Takes a single string, username_or_email, and no token.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CMiniPresence TWS_GetUserPresence(string username_or_email);

        /// <summary>
        /// The three key operations return different shapes: a generic CResult wrapping an array, a
        /// bare CApiKey, and a non-generic CResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CApiKey[]> TWS_GetApiKeys(string guidCompany);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CApiKey TWS_CreateApiKey(string servername, string guidCompany, string ownerguid);
        
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult TWS_DeleteApiKey(string apiKeyGuid);
    }


    /// <summary>
    /// Its parameters and CContact result match the service inputs and reply of the Resolve pair,
    /// so it can hold a method with that shape.
    /// </summary>
    public delegate CContact ResolveProcedureAsyncStub(string tokenGuid, string number);

    /// <summary>
    /// Takes one string and returns a CTLKGenericEvent, the same shape as TWS_GetEvent.
    /// </summary>
    public delegate CTLKGenericEvent GetEventProcedureAsyncStub(string idEventGuid);
}
