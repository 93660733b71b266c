using System;

using TWS_Constants;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// One monitored device (CGenericDevice and its subclasses): its identity and state, and the
    /// call control requests on it.
    /// </summary>
    public interface IGenericDevice
    {
        string m_Device { get; set; }
        string m_DeviceGuid { get; set; }
        string m_UserGuid { get; set; }
        string m_domainGuid { get; set; }
        string m_cpNumber { get; set; }
        string m_lastCalledNumber { get; set; }
        string m_autoAnswerFrom { get; set; }
        string queueGuid { get; set; }
        string supervisorGuid { get; set; }
        EServiceDeviceType m_DeviceType { get; set; }
        EPbxType m_pbxType { get; set; }
        EProtocol m_ProtocolType { get; set; }
        EServerError m_LastError { get; set; }
        EDeviceAction m_currentAction { get; set; }
        CForwardInfo m_ForwardInfo { get; }
        CGenericWebClientList m_WebClients { get; set; }
        CGenericApplication m_genericApplication { get; set; }
        bool m_VMTWSFIRST { get; set; }
        int m_agentState { get; set; }
        int m_vmNumberOfMessage { get; set; }

        void getMyProperties();
        string getMyVoiceMail();
        void ResetConnections();
        void StartMonitor(bool allwaysSend);
        void StartMonitorOnly(bool allwaysSend);
        void StopMonitor();
        void ResetMonitor();
        void WebClientSendServerErrorEvent(EServerError Error);
        void WebClientSendUdpMessage(string szSender, string szMessage, string App);
        CGenericDeviceSet[] getMyDeviceSetList();
        EError setMyActiveDeviceSet(string szId);
        EError setMyActiveDeviceSetByName(string szName);
        EError SetNextActionCall(string szCall, string szAction);
        EError SetNextActionCallActive(string szAction);
        string GetNextActionCall(string szCall);
        string GetNextActionCallActive();

        EError AcceptOfferingCall(string szCall);
        EError AcceptOfferingCallWithForwardInfo(string szCall, string szForwardNumber, int delay);
        EError ActionSendDTMFCallActive(string szDTMF);
        EError AgentLogin(string agentDevice, string agentID, string agentGroup, string password);
        EError AgentLogout(string agentID, string password);
        EError AlternateCall(string szActiveCall, string szHeldCall);
        EError AlternateCallActive();
        EError AnswerCall(string szCall);
        EError AnswerCall(string szCall, bool enablevideo);
        EError AnswerCallQueued();
        EError AutoAnswerCallFrom(string szFrom);
        EError Bis();
        EError ConferenceAnswerCall(string conferenceId, string szCall);
        EError CallbackConnection(string szCall);
        EError CallbackConnectionActive();
        EError ClearConnection(string szCall);
        EError ClearConnectionActive();
        EError ConferenceCall(string szActiveCall, string szHeldCall);
        EError ConferenceCallActive();
        EError ConferenceClearConnection(string szCall, string szOtherDevice);
        EError ConsultationCall(string szCall, string szTo, bool isTransfer = false);
        EError ConsultationCallActive(string szTo);
        EError DivertCall(string szCall, string szTo);
        EError DivertCallActive(string szTo);
        EError DivertCallFromQueue(string szCall, string szTo);
        EError DivertCallQueued(string szTo);
        EError ForwardUpdate();
        EError HoldCall(string szCall);
        EError HoldCallActive();
        EError InterceptCall(string szTo);
        EError IntrudeConnection(string szCall);
        EError IntrudeConnectionActive();
        EError MakeCall(string szTo);
        EError MakeCallWithID(string szTo, string id);
        EError MakeCallVideo(string szTo, int type, string ipAddress, string id);
        EError MakeCall2ForConference(string szTo, bool enableMerge);
        EError MakeCall2WithIDForConference(string szTo, string id, bool enableMerge);
        EError MakeCallTovmNumber();
        EError OpenMakeCall(string szTo);
        EError ParkCall(string szCall, string szTo);
        EError ParkCallActive(string szTo);
        int QueryAgentState();
        EError QueryDevice(short intFeature, ref long Id);
        EError ReconnectCall(string szCall);
        EError ReconnectCallActive();
        EError RejectOfferingCall(string szCall);
        EError RetrieveCall(string szCall);
        EError RetrieveCallHeld();
        EError SendFacility(string prefix, string szArg);
        EError SetAgentState(string agetnID, int p);
        CForwardInfo SetAllForwards(CForwardInfo fwdToDelete, CForwardInfo fwdToSet);
        EError SetForward(short intFeature, short intForwardType, string szForwardNum, ref long Id);
        EError SetMessageLight(bool bState);
        EError SingleStepTransfer(string szCall, string szTo);
        EError SingleStepTransferActive(string szTo);
        EError SnapshotDevice();
        EError TransferCall(string szCall, string szHeldCall);
        EError TransferCallActive();
    }
}
