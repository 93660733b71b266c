using System;

using TWS_Constants;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// CTI monitor of one domain: call control, forwarding, agent and monitoring requests on the
    /// domain's devices. Implemented by CGenericMonitor's subclasses (CTI, VTI, toolkit).
    /// </summary>
    public interface IGenericMonitor
    {
        void PrintPdu(string szDevice, object pdu, string inOut, string providerId);
        object getDeviceByNumber(string deviceNumber);
        EError AlternateCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);
        EError AlternateCallActive(string szDevice);
        EError AcceptOfferingCall(string szCall, string szDevice);
        EError AcceptOfferingCallWithForwardInfo(string szCall, string szDevice, string szForwardNumber, int delay);
        EError AnswerCall(string szCall, string szDevice);
        EError AnswerCallQueued(string szDevice);
        EError AutoAnswerCallFrom(string szDevice, string szFrom);
        EError ClearConnectionActive(string szDevice);
        EError ClearConnection(string szCall, string szDevice);
        EError ConferenceClearConnection(string szCall, string szDevice, string szOtherDevice);
        EError ConferenceCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);
        EError ConferenceCallActive(string szDevice);
        EError ConsultationCall(string szCall, string szDevice, string szTo);
        EError ConsultationCallActive(string szDevice, string szTo);
        EError DivertCall(string szCall, string szDevice, string szTo);
        EError DivertCallActive(string szDevice, string szTo);
        EError DivertCallQueued(string szDevice, string szTo);
        EError IntrudeConnectionActive(string szDevice);
        EError IntrudeConnection(string szCall, string szDevice);
        EError HoldCall(string szCall, string szDevice);
        EError HoldCallActive(string szDevice);
        EError MakeCallTovmNumber(string szDevice);
        EError MakeCall(string szDevice, string szTo);
        EError MakeCallWithID(string szDevice, string szTo, string id);
        EError OpenMakeCall(string szDevice, string szTo);
        int Make2CallTransfer(string device, string num1, string num2);
        EError Bis(string szDevice);
        string GetBisNumber(string szDevice);
        EError InterceptCall(string szDevice, string szTo);
        EError ReconnectCall(string szCall, string szDevice);
        EError ReconnectCallActive(string szDevice);
        EError RetrieveCall(string szCall, string szDevice);
        EError RetrieveCallHeld(string szDevice);
        EError RejectOfferingCall(string szCall, string szDevice);
        EError SingleStepTransfer(string szCall, string szDevice, string szTo);
        EError SingleStepTransferActive(string szDevice, string szTo);
        EError TransferCall(string szCall, string szDevice, string szHeldCall, string szHeldDevice);
        EError TransferCallActive(string szDevice);
        EError ParkCall(string szCall, string szDevice, string szTo);
        EError ParkCallActive(string szDevice, string szTo);
        EError SendFacility(string szDevice, string prefix, string szArg);
        EError SetAgentState(string szDevice, string agentID, int p);
        EError AgentLogin(string szDevice, string agentDevice, string agentID, string agentGroup, string password);
        EError AgentLogout(string szDevice, string agentID, string password);
        EError SnapshotDevice(string szDevice);
        CGenericCCo GetActiveCCo(string szDevice);
        CGenericConnection GetActiveConnection(string szDevice);
        CGenericCCo[] QueryGenericCCosByDevice(string szDevice);
        EError waitResponseEvent(long requestId);
        EError DivertCallFromQueue(string szCall, string szDevice, string szTo);
        EError QueryDevice(string szDevice, short intFeature, out long Id);
        CForwardInfo QueryDeviceForwardInfo(string szDevice);
        EError SetForward(string szDevice, short intFeature, short intForwardType, string szForwardNum, out long Id);
        CForwardInfo SetAllForwards(string szDevice, CForwardInfo fwdToDelete, CForwardInfo fwdToSet);
        EError ForwardUpdate(string szDevice);
        EError SetMessageLight(string szDevice, bool bState);
        int QueryAgentState(string szDevice);
        string GetDevicevmNumber(string szDevice);
        void WebClientSendUdpMessage(string szDevice, string szSender, string szMessage, string App);
        EError ActionSendDTMFCallActive(string szDevice, string szDTMF);
        EError CallbackConnection(string szCall, string szDevice);
        EError CallbackConnectionActive(string szDevice);
        EError StartMonitor(IGenericDevice device);
        EError StartMonitorOnly(IGenericDevice device);
        EError StartAdminMonitor(IGenericDevice genericDevice, string pbxLinkGuid = "");
        EError StopMonitor(IGenericDevice device);
        EError ResetMonitor(IGenericDevice genericDevice);
        EError WebStartCTIMonitor(string szApp, string szDevice);
        EError WebStartCTIMonitorByToken(string szApp, string tokenGuid);
        EError WebStopCTIMonitorByToken(string szApp, string tokenGuid);
        EError WebResetCTIMonitorByToken(string szApp, string tokenGuid);
        EError WebStopCTIMonitor(string szApp, string szDevice);
        EError WebRegisterVirtualSip(string szApp, string szDevice);
        EError WebUnRegisterVirtualSip(string szApp, string szDevice);
        EError WebStartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec, int frameRate);
        void SendMessageEvent(string userGuid, string Class, string Application, string xmlEvent);
        void StartWatchDogCallThread();
        void addConversationInCallLogQueue(CGenericConnection genericConnexion);
        void addConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion);
        void addQueueConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion);
        EError SetNextActionCall(string szCall, string szDevice, string szAction);
        EError SetNextActionCallActive(string szDevice, string szAction);
        string GetNextActionCall(string szCall, string szDevice);
        string GetNextActionCallActive(string szDevice);
        EError WebStartCTIMonitor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType);
        EError WebStopVTIMonitor(string szApp, string szDevice, string szIpClient, int iPort);
        EError StopMonitor(string genericDevice);
        EError WebResetDeviceMonitor(string szDevice);
        void Shutdown();
        EMonitorType MonitorType { get; set; }
        CGenericDeviceSet[] getMyDeviceSetList(string szDevice);
        EError setMyActiveDeviceSet(string device, string szId);
        EError setMyActiveDeviceSetByName(string device, string szName);
        string GetMyProvider(IGenericDevice genericDevice, bool bInit);
        EError RestoreSoftphoneMonitor(string szDevice);
        CProviderInfos[] GetProvidersState();
        CDeviceInfos[] GetDevicesState(string firstNumber, string lastNumber);
        void SaveMonitoredDevice();
        void StartSysLog(string Ip);
        void StopSysLog();
        void TWS_StartPduTrace(string device);
        void TWS_StopPduTrace();
        void TWS_StartRawPduTrace();
        void TWS_StopRawPduTrace();
    }
}
