using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;

using Prironor.Trace;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server;
using TWS_Constants;
using TWS_Factory;
using TWS_Interfaces;
using TWS_Logger;

namespace Telvirex.TWS.MediaService
{
    /// <summary>
    /// Media web service (BelmeVo, /tws/BelmeVo/BelmeVo.svc): the media channels (rooms) of the
    /// media manager, addressed by session id ("&lt;device guid&gt;:&lt;channel&gt;"). Results are
    /// EError codes, 0 for success. Room lists, booking, device numbers, states, conference ids and
    /// file moves are served here; calls, play, record and DTMF need a call on the room, which the
    /// missing SIP media engine never gives, so they answer EError_UnknownCall (or
    /// EE_DeviceNotAvailable to place a call).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MediaWebSvc : IMediaService
    {
        private static readonly object _locker = new object();
        private static CMediaManager _mediaManager;

        /// <summary>
        /// The media manager of this process: created and started on first use, unless a host set
        /// it before.
        /// </summary>
        public static CMediaManager MediaManager
        {
            get
            {
                lock (_locker)
                {
                    if (_mediaManager == null)
                    {
                        CFactory.Init();
                        _mediaManager = new CMediaManager();
                        _mediaManager.Start();
                    }
                    return _mediaManager;
                }
            }
            set
            {
                lock (_locker)
                    _mediaManager = value;
            }
        }

        #region rooms

        private CMediaRoom Room(string Id)
        {
            CMediaRoom room = MediaManager.GetMediaRoom(Id);
            if (room == null)
                ClTrace.WriteLine("unknown session {0}", Id);
            return room;
        }

        private bool IsRoomOf(CMediaRoom room, string domainGuid, string app)
        {
            return room._device.DomainGuid == domainGuid && (string.IsNullOrEmpty(app) || room._app == app);
        }

        /// <summary>Operations that act on the call of the room.</summary>
        private int OnCall(string Id)
        {
            CMediaRoom room = Room(Id);
            if (room == null)
                return (int)EError.ETWS_SESSION_INVALID;
            return room.GetCurrentCco() == null ? (int)EError.EError_UnknownCall : (int)EError.EE_NotSupported;
        }

        /// <summary>Operations that place a call from the room.</summary>
        private int NewCall(string Id, string szTo)
        {
            if (Room(Id) == null)
                return (int)EError.ETWS_SESSION_INVALID;
            if (string.IsNullOrEmpty(szTo))
                return (int)EError.EmptyNumber;
            return (int)EError.EE_DeviceNotAvailable;
        }

        private CGenericMediaDeviceEvent[] NoEvent(string Id, int timeOut)
        {
            if (Room(Id) != null && timeOut > 0)
                Thread.Sleep(timeOut);
            return new CGenericMediaDeviceEvent[0];
        }

        public int TWS_CountMediaRoomFree(string domainGuid, string app)
        {
            return MediaManager.MediaRooms.Count(r => IsRoomOf(r.Value, domainGuid, app) && r.Value.IsFree);
        }

        /// <summary>Books the first free room of the domain and application and returns its session id ("" when none).</summary>
        public string TWS_GetFreeChannelSessionId(string domainGuid, string app)
        {
            lock (_locker)
            {
                foreach (var room in MediaManager.MediaRooms)
                {
                    if (IsRoomOf(room.Value, domainGuid, app) && room.Value.IsFree)
                    {
                        room.Value._tmpApp = string.IsNullOrEmpty(app) ? room.Value._app : app;
                        return room.Key;
                    }
                }
            }
            ClTrace.WriteLine("no free room for {0} {1}", domainGuid, app);
            return string.Empty;
        }

        public int TWS_CancelBookingDevice(string Id)
        {
            CMediaRoom room = Room(Id);
            if (room == null)
                return (int)EError.ETWS_SESSION_INVALID;
            room._tmpApp = "";
            return (int)EError.NoError;
        }

        public int TWS_ResetDevice(string domainGuid, string szDevice)
        {
            var rooms = MediaManager.MediaRooms.Where(r => r.Value._device.DomainGuid == domainGuid && r.Value._deviceNumber == szDevice).Select(r => r.Value).ToList();
            if (rooms.Count == 0)
                return (int)EError.DEVICE_NOT_FOUND;
            foreach (CMediaRoom room in rooms)
            {
                room.ClearConnectionActive();
                room.ShutDown();
            }
            return (int)EError.NoError;
        }

        public string[] TWS_GetMediaDeviceNumberListByDomain(string domainGuid)
        {
            return MediaManager.GetMediaDeviceNumbers(domainGuid);
        }

        public bool TWS_IsThisAMediaDevice(string domainGuid, string number)
        {
            return !string.IsNullOrEmpty(number) && MediaManager.GetMediaDeviceNumbers(domainGuid).Contains(number);
        }

        public string TWS_GetDeviceNumber(string Id)
        {
            CMediaRoom room = Room(Id);
            return room == null ? string.Empty : room._deviceNumber;
        }

        public string TWS_GetDeviceNumberToCall(string Id)
        {
            return TWS_GetDeviceNumber(Id);
        }

        public ECCoState TWS_GetDeviceState(string Id)
        {
            CMediaRoom room = Room(Id);
            if (room == null)
                return ECCoState.Unknown;
            return room.GetCurrentCco() == null ? ECCoState.IDLE : room.GetCurrentCco().m_ccoState;
        }

        public CGenericCCo TWS_QueryCCo(string Id)
        {
            CMediaRoom room = Room(Id);
            return room == null ? null : room.GetCurrentCco();
        }

        public int TWS_StartDeviceMonitorEvent(string Id, string userGuid)
        {
            CMediaRoom room = Room(Id);
            if (room == null)
                return (int)EError.ETWS_SESSION_INVALID;
            room._monitorUserGuid = userGuid;
            return (int)EError.NoError;
        }

        public int TWS_StopDeviceMonitorEvent(string Id)
        {
            CMediaRoom room = Room(Id);
            if (room == null)
                return (int)EError.ETWS_SESSION_INVALID;
            room._monitorUserGuid = null;
            return (int)EError.NoError;
        }

        public bool TWS_SetDeviceScript(string Id, int ScriptEvent, int ScriptType, string ScriptFile)
        {
            // Scripts run on the call of a room.
            return OnCall(Id) == (int)EError.NoError;
        }

        public string TWS_StartScript(string Id, string domainGuid, string app, EScriptType ScriptType, string ScriptFile, string ScriptParameters)
        {
            return OnCall(Id) == (int)EError.NoError ? Id : string.Empty;
        }

        #endregion

        #region files

        public int TWS_MoveFile(string source, string destination)
        {
            try
            {
                if (!File.Exists(source))
                    return (int)EError.FileNotFound;
                if (File.Exists(destination))
                    File.Delete(destination);
                File.Move(source, destination);
                return (int)EError.NoError;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return (int)EError.TWS_ERROR_GENERAL;
            }
        }

        public int TWS_CopyFile(string source, string destination)
        {
            try
            {
                if (!File.Exists(source))
                    return (int)EError.FileNotFound;
                File.Copy(source, destination, true);
                return (int)EError.NoError;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return (int)EError.TWS_ERROR_GENERAL;
            }
        }

        #endregion

        #region call control

        public int TWS_AcceptCallFrom(string Id, string from, string from2) { return OnCall(Id); }
        public int TWS_AnswerCallQueued(string Id) { return OnCall(Id); }
        public int TWS_AnswerCallQueuedAndWaitForEstablished(string Id) { return OnCall(Id); }
        public int TWS_HoldCallActive(string Id) { return OnCall(Id); }
        public int TWS_IntrudeConnectionActive(string Id) { return OnCall(Id); }
        public int TWS_IntrudeConnectionActiveWaitForEstablished(string Id) { return OnCall(Id); }
        public int TWS_RetrieveCallHeld(string Id) { return OnCall(Id); }
        public int TWS_ReconnectCallActive(string Id) { return OnCall(Id); }
        public int TWS_ReconnectCallActiveAndWaitForEstablished(string Id, int timeout) { return OnCall(Id); }
        public int TWS_SingleStepTransferActive(string Id, string szTo) { return OnCall(Id); }
        public int TWS_ConsultationCallActive(string Id, string szTo) { return OnCall(Id); }
        public int TWS_ConsultationCallActiveAndWaitForEstablished(string Id, string szTo, int timeout) { return OnCall(Id); }
        public int TWS_ConsultationCallActiveAndWaitForDelivered(string Id, string szTo, int timeout) { return OnCall(Id); }
        public int TWS_DivertCallQueued(string Id, string szTo) { return OnCall(Id); }
        public int TWS_DivertCallActive(string Id, string szTo) { return OnCall(Id); }
        public int TWS_TransferCallActive(string Id) { return OnCall(Id); }

        public int TWS_ClearConnectionActive(string Id)
        {
            CMediaRoom room = Room(Id);
            if (room == null)
                return (int)EError.ETWS_SESSION_INVALID;
            return (int)room.ClearConnectionActive();
        }

        public int TWS_MakeCallWaitForEstablished(string Id, string szTo, int TimeOut) { return NewCall(Id, szTo); }
        public int TWS_MakeCallWaitForDelivered(string Id, string szTo, int TimeOut) { return NewCall(Id, szTo); }
        public int TWS_MakeCallWaitForNotified(string Id, string szTo, int TimeOut) { return NewCall(Id, szTo); }
        public int TWS_MakeCallNoWait(string Id, string szTo) { return NewCall(Id, szTo); }

        public int TWS_MakeCallFromFreeDeviceWaitForDelivered(string domainGuid, string app, string szTo, int TimeOut)
        {
            return TWS_MakeCallWithFreeDevice(domainGuid, app, szTo);
        }

        public int TWS_MakeCallWithFreeDevice(string domainGuid, string app, string szTo)
        {
            string id = TWS_GetFreeChannelSessionId(domainGuid, app);
            if (string.IsNullOrEmpty(id))
                return (int)EError.EE_DeviceNotAvailable;
            int result = NewCall(id, szTo);
            if (result != (int)EError.NoError)
                TWS_CancelBookingDevice(id);
            return result;
        }

        public string TWS_StartRecordForRecIntrusion(string domainGuid, string app, string deviceToRecord, string audioFileName)
        {
            string id = TWS_GetFreeChannelSessionId(domainGuid, app);
            if (string.IsNullOrEmpty(id))
                return string.Empty;
            if (NewCall(id, deviceToRecord) != (int)EError.NoError)
            {
                TWS_CancelBookingDevice(id);
                return string.Empty;
            }
            return id;
        }

        #endregion

        #region events

        public void StopWaitingForAllCallConferenceEvent(string conferenceId, bool doItForAllEvents)
        {
        }

        public CGenericMediaConferenceEvent[] TWS_WaitForAllCallConferenceEvent(string conferenceId, int timeOut)
        {
            if (timeOut > 0)
                Thread.Sleep(timeOut);
            return new CGenericMediaConferenceEvent[0];
        }

        public CGenericMediaDeviceEvent[] TWS_WaitForCallConferenceEvent(string Id, int timeOut) { return NoEvent(Id, timeOut); }
        public CGenericMediaDeviceEvent[] TWS_WaitForCallEvent(string Id, int timeOut) { return NoEvent(Id, timeOut); }
        public CGenericMediaDeviceEvent[] TWS_WaitForCallEventInternal(string Id, int timeOut) { return NoEvent(Id, timeOut); }
        public CGenericMediaDeviceEvent[] TWS_WaitForACallEvent(string Id, EConnectionState state, int timeOut) { return NoEvent(Id, timeOut); }
        public CGenericMediaDeviceEvent[] TWS_WaitForAnyEvent(string Id, int timeOut) { return NoEvent(Id, timeOut); }
        public CGenericMediaDeviceEvent[] TWS_WaitForVoiceEvent(string Id, EGenericVoiceEvent voiceEvent, int timeOut) { return NoEvent(Id, timeOut); }
        public CGenericMediaDeviceEvent[] TWS_WaitForVoiceEventInternal(string Id, EGenericVoiceEvent voiceEvent, int timeOut) { return NoEvent(Id, timeOut); }
        public CGenericMediaDeviceEvent[] TWS_WaitForDTMFAsync(string Id, int term, int timeout) { return NoEvent(Id, timeout); }
        public CGenericMediaDeviceEvent[] TWS_WaitForIdle(string Id, int timeout)
        {
            // A room without a call is idle at once.
            return new CGenericMediaDeviceEvent[0];
        }

        #endregion

        #region voice

        /// <summary>Play a file on the call of the room; an unknown file is refused first.</summary>
        public int TWS_StartPlay(string Id, string strFileName)
        {
            if (Room(Id) == null)
                return (int)EError.ETWS_SESSION_INVALID;
            if (string.IsNullOrEmpty(strFileName) || !File.Exists(strFileName))
                return (int)EError.FileNotFound;
            return OnCall(Id);
        }

        public int TWS_StartPlayAndStopWhenReceivingADTMF(string Id, string strFileName) { return TWS_StartPlay(Id, strFileName); }
        public int TWS_StopPlay(string Id) { return OnCall(Id); }
        public int TWS_StartRecord(string Id, string strFileName) { return OnCall(Id); }
        public int TWS_StartRecordMedia(string Id, string mediaFileType, string strFileName) { return OnCall(Id); }
        public int TWS_StopRecord(string Id) { return OnCall(Id); }
        public long TWS_GetRecordTime(string Id) { return 0; }
        public int TWS_MuteMicrophone(string Id, bool bMute) { return OnCall(Id); }
        public int TWS_MuteSpeaker(string Id, bool bMute) { return OnCall(Id); }
        public int TWS_MuteChannel(string Id, bool bMute) { return OnCall(Id); }

        #endregion

        #region conference

        public bool TWS_IsDeviceInConference(string Id)
        {
            CMediaRoom room = Room(Id);
            return room != null && room.GetCurrentCco() != null && !string.IsNullOrEmpty(room._conferenceId);
        }

        public int TWS_JoinConference(string Id, string conferenceId) { return OnCall(Id); }

        public int TWS_LeaveConference(string Id, string conferenceId, bool clearConnection)
        {
            int result = OnCall(Id);
            if (result == (int)EError.EError_UnknownCall)
                Room(Id)._conferenceId = null;
            return result;
        }

        public int TWS_SetConferenceId(string Id, string conferenceId)
        {
            CMediaRoom room = Room(Id);
            if (room == null)
                return (int)EError.ETWS_SESSION_INVALID;
            room._conferenceId = conferenceId;
            return (int)EError.NoError;
        }

        public string TWS_GetConferenceId(string Id)
        {
            CMediaRoom room = Room(Id);
            return room == null ? string.Empty : room._conferenceId;
        }

        #endregion
    }
}
