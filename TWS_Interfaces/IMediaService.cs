/*
 * Declares a WCF service contract for call control on media channels, where each operation names
 * its channel by a string Id. Operations cover monitoring, placing, answering, holding,
 * transferring, diverting and clearing calls, playing and recording files, scripts, muting and
 * conferences. A second group blocks for up to a timeout and returns the device or conference
 * events seen. Most operations return an int, and a few pick a free channel by domain Guid and app
 * instead of taking an Id.
 */
using System;
using System.ServiceModel;

using Telvirex.TWS.GenericClass;
using TWS_Constants;

namespace TWS_Interfaces
{
    /// <summary>
    /// Contrat du service média (BelmeVo) : canaux média (lecture, enregistrement, DTMF,
    /// conférences) pilotés par identifiant de session.
    /// Its data types (CGenericCCo, CGenericMediaDeviceEvent, CGenericMediaConferenceEvent) belong to
    /// Telvirex.TWS.GenericClass.
    /// </summary>
    [ServiceContract]
    public interface IMediaService
    {
        /// <summary>
        /// Keyed by the same conferenceId as TWS_WaitForAllCallConferenceEvent; doItForAllEvents is
        /// a flag the caller sets.
        /// </summary>
        [OperationContract]
        void StopWaitingForAllCallConferenceEvent(string conferenceId, bool doItForAllEvents);

        [OperationContract]
        bool TWS_IsDeviceInConference(string Id);

        /// <summary>
        /// Takes the user Guid as well as the channel Id; the matching stop operation takes the Id
        /// alone.
        /// </summary>
        [OperationContract]
        int TWS_StartDeviceMonitorEvent(string Id, string userGuid);

        [OperationContract]
        int TWS_StopDeviceMonitorEvent(string Id);

        [OperationContract]
        int TWS_CancelBookingDevice(string Id);

        /// <summary>
        /// This method and TWS_GetFreeChannelSessionId select by domain Guid and app instead of a
        /// channel Id; the latter returns a string rather than an int.
        /// </summary>
        [OperationContract]
        int TWS_CountMediaRoomFree(string domainGuid, string app);

        [OperationContract]
        string TWS_GetFreeChannelSessionId(string domainGuid, string app);

        /// <summary>
        /// ScriptEvent and ScriptType are plain ints here, whereas TWS_StartScript takes an
        /// EScriptType.
        /// </summary>
        [OperationContract]
        bool TWS_SetDeviceScript(string Id, int ScriptEvent, int ScriptType, string ScriptFile);

        /// <summary>
        /// This method and TWS_CopyFile work on two path strings and take no channel Id.
        /// </summary>
        [OperationContract]
        int TWS_MoveFile(string source, string destination);

        [OperationContract]
        int TWS_CopyFile(string source, string destination);

        /// <summary>
        /// Names the device by domain Guid and device string, not by channel Id.
        /// </summary>
        [OperationContract]
        int TWS_ResetDevice(string domainGuid, string szDevice);

        /// <summary>
        /// Takes two separate caller values, from and from2.
        /// </summary>
        [OperationContract]
        int TWS_AcceptCallFrom(string Id, string from, string from2);

        [OperationContract]
        int TWS_AnswerCallQueued(string Id);

        [OperationContract]
        int TWS_AnswerCallQueuedAndWaitForEstablished(string Id);

        [OperationContract]
        int TWS_ClearConnectionActive(string Id);

        [OperationContract]
        int TWS_HoldCallActive(string Id);

        [OperationContract]
        int TWS_IntrudeConnectionActive(string Id);

        [OperationContract]
        int TWS_IntrudeConnectionActiveWaitForEstablished(string Id);

        /// <summary>
        /// This method and the two that follow share one signature and differ only by the call
        /// stage each name waits for, within TimeOut; TWS_MakeCallNoWait has no timeout.
        /// </summary>
        [OperationContract]
        int TWS_MakeCallWaitForEstablished(string Id, string szTo, int TimeOut);

        [OperationContract]
        int TWS_MakeCallWaitForDelivered(string Id, string szTo, int TimeOut);

        [OperationContract]
        int TWS_MakeCallWaitForNotified(string Id, string szTo, int TimeOut);

        /// <summary>
        /// Chooses a free channel from the domain and app rather than taking an Id, as does
        /// TWS_MakeCallWithFreeDevice.
        /// </summary>
        [OperationContract]
        int TWS_MakeCallFromFreeDeviceWaitForDelivered(string domainGuid, string app, string szTo, int TimeOut);

        [OperationContract]
        int TWS_MakeCallNoWait(string Id, string szTo);

        [OperationContract]
        int TWS_RetrieveCallHeld(string Id);

        [OperationContract]
        int TWS_ReconnectCallActive(string Id);

        [OperationContract]
        int TWS_ReconnectCallActiveAndWaitForEstablished(string Id, int timeout);

        [OperationContract]
        int TWS_SingleStepTransferActive(string Id, string szTo);

        [OperationContract]
        int TWS_ConsultationCallActive(string Id, string szTo);

        /// <summary>
        /// The consultation call comes in three forms: no wait, wait for established, and wait for
        /// delivered, the last two bounded by timeout.
        /// </summary>
        [OperationContract]
        int TWS_ConsultationCallActiveAndWaitForEstablished(string Id, string szTo, int timeout);

        [OperationContract]
        int TWS_ConsultationCallActiveAndWaitForDelivered(string Id, string szTo, int timeout);

        [OperationContract]
        int TWS_DivertCallQueued(string Id, string szTo);

        [OperationContract]
        int TWS_DivertCallActive(string Id, string szTo);

        [OperationContract]
        int TWS_TransferCallActive(string Id);

        [OperationContract]
        int TWS_MakeCallWithFreeDevice(string domainGuid, string app, string szTo);

        /// <summary>
        /// Returns the channel's call state as a CGenericCCo from the generic class library.
        /// </summary>
        [OperationContract]
        CGenericCCo TWS_QueryCCo(string Id);

        [OperationContract]
        string[] TWS_GetMediaDeviceNumberListByDomain(string domainGuid);

        [OperationContract]
        string TWS_GetDeviceNumber(string Id);

        [OperationContract]
        string TWS_GetDeviceNumberToCall(string Id);

        [OperationContract]
        ECCoState TWS_GetDeviceState(string Id);

        /// <summary>
        /// Asks whether a number in the given domain belongs to a media channel, with no channel
        /// Id.
        /// </summary>
        [OperationContract]
        bool TWS_IsThisAMediaDevice(string domainGuid, string number);

        /// <summary>
        /// Keyed by conference Id, and returns CGenericMediaConferenceEvent rather than the
        /// CGenericMediaDeviceEvent arrays of the device waits.
        /// </summary>
        [OperationContract]
        CGenericMediaConferenceEvent[] TWS_WaitForAllCallConferenceEvent(string conferenceId, int timeOut);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForCallConferenceEvent(string Id, int timeOut);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForCallEvent(string Id, int timeOut);

        /// <summary>
        /// The Internal variants here and at TWS_WaitForVoiceEventInternal have the same signatures
        /// as their public counterparts.
        /// </summary>
        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForCallEventInternal(string Id, int timeOut);

        /// <summary>
        /// Waits for one given EConnectionState, while TWS_WaitForVoiceEvent waits for one given
        /// EGenericVoiceEvent.
        /// </summary>
        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForACallEvent(string Id, EConnectionState state, int timeOut);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForAnyEvent(string Id, int timeOut);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForVoiceEvent(string Id, EGenericVoiceEvent voiceEvent, int timeOut);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForVoiceEventInternal(string Id, EGenericVoiceEvent voiceEvent, int timeOut);

        /// <summary>
        /// term is an int passed beside the timeout.
        /// </summary>
        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForDTMFAsync(string Id, int term, int timeout);

        [OperationContract]
        CGenericMediaDeviceEvent[] TWS_WaitForIdle(string Id, int timeout);

        [OperationContract]
        int TWS_StartPlay(string Id, string strFileName);

        [OperationContract]
        int TWS_StartPlayAndStopWhenReceivingADTMF(string Id, string strFileName);

        [OperationContract]
        int TWS_StopPlay(string Id);

        [OperationContract]
        int TWS_StartRecord(string Id, string strFileName);

        /// <summary>
        /// mediaFileType is a string here, as in the audio service's conversion call, not an
        /// EMediaFileType.
        /// </summary>
        [OperationContract]
        int TWS_StartRecordMedia(string Id, string mediaFileType, string strFileName);

        [OperationContract]
        int TWS_StopRecord(string Id);

        /// <summary>
        /// Returns a string instead of an int, and takes the domain, app and the device to record
        /// instead of a channel Id.
        /// </summary>
        [OperationContract]
        string TWS_StartRecordForRecIntrusion(string domainGuid, string app, string deviceToRecord, string audioFileName);

        /// <summary>
        /// Returns the record time as a long.
        /// </summary>
        [OperationContract]
        long TWS_GetRecordTime(string Id);

        /// <summary>
        /// Returns a string and takes the script's parameters as one string beside its file and
        /// EScriptType.
        /// </summary>
        [OperationContract]
        string TWS_StartScript(string Id, string domainGuid, string app, EScriptType ScriptType, string ScriptFile, string ScriptParameters);

        /// <summary>
        /// This method and the next two each take a bMute flag that switches muting on or off.
        /// </summary>
        [OperationContract]
        int TWS_MuteMicrophone(string Id, bool bMute);

        [OperationContract]
        int TWS_MuteSpeaker(string Id, bool bMute);

        [OperationContract]
        int TWS_MuteChannel(string Id, bool bMute);

        [OperationContract]
        int TWS_JoinConference(string Id, string conferenceId);

        [OperationContract]
        int TWS_SetConferenceId(string Id, string conferenceId);

        [OperationContract]
        string TWS_GetConferenceId(string Id);

        /// <summary>
        /// Takes a clearConnection flag in addition to the channel and conference Ids.
        /// </summary>
        [OperationContract]
        int TWS_LeaveConference(string Id, string conferenceId, bool clearConnection);
    }
}
