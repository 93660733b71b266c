/*
 * Routes media operations for one device number to the device object stored under that number in a
 * device list shared by every instance. Playing, recording, stopping playback or recording, video
 * and conference requests all follow the same path: look up the device for deviceNber, cast it to
 * the media-control interface, forward the arguments unchanged and return its result. When the
 * lookup yields null, these methods return -4, or -1 for MuteChannelReceiver. The remaining
 * members touch no device and return fixed values. The constructor must run at least once before
 * any forwarding call, because it is the only place that fills the shared list.
 */
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.MediaService;
using System.Collections;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;

namespace Telvirex.TWS.Toolkit
{
    /// <summary>
    /// Each instance forwards to the same device each time, the one stored under the number given
    /// at construction, and it never checks the device's type before casting.
    /// </summary>
    public class CSipTLKControl : IGenericMediaControlInterface
    {
        /// <summary>
        /// Key used for every lookup in Devices; it is set once, in the constructor.
        /// </summary>
        private string deviceNber;

        /// <summary>
        /// Shared by all instances: the first constructor call stores its list, and that list stays
        /// in use even if later instances are given a different one.
        /// </summary>
        public static IGenericDeviceList Devices;

        /// <summary>
        /// The devices argument is ignored once Devices is set, so two instances built with
        /// different lists both use the first list; only deviceNber varies per instance.
        /// </summary>
        public CSipTLKControl(IGenericDeviceList devices, string deviceNber)
        {
            if (Devices == null)
            {
                Devices = devices;
            }
            this.deviceNber = deviceNber;
        }

        /// <summary>
        /// Treats the list as a non-generic IDictionary keyed by device number, so Devices must
        /// implement IDictionary or the cast throws; the result is cast again to IGenericDevice.
        /// </summary>
        private IGenericDevice GetMediaControlDevice(string deviceNber)
        {
            return (IGenericDevice)((IDictionary)Devices)[deviceNber];
        }

        /// <summary>
        /// Returns 0 without doing any work, as do the two overloads below; their arguments are not
        /// used.
        /// </summary>
        public int Open()
        {
            return 0;
        }

        public int Open(string name, int defaultPort)
        {
            return 0;
        }

        public int Open(string ipmName, string voiceName, int defaultPort)
        {
            return 0;
        }

        /// <summary>
        /// The handler is not stored, so no media events reach the caller through this object.
        /// </summary>
        public void SetMediaControlEventHandler(OnMediaEventHandler eventHandler)
        {
        }

        /// <summary>
        /// Returns -1 without touching the device.
        /// </summary>
        public int Shutdown()
        {
            return -1;
        }

        /// <summary>
        /// Ignores every argument and returns 0; nothing is sent to the device.
        /// </summary>
        public int StartMedia(string _distantNetwork, int _distantRTPTsapId, int _distantRTCPTsapId, int _distantcodecType, int _distantcodecSubType, int _distantframesLength)
        {
            return 0;
        }

        public int StopMedia()
        {
            return 0;
        }

        public int PauseMedia()
        {
            return 0;
        }

        /// <summary>
        /// Checks the file name before any lookup, so a null or empty name returns -200 even when
        /// no device is registered for this number.
        /// </summary>
        public EError PlayMedia(string szCall, string audioFileName, int type, bool stopByRecvDTMF)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - PlayMedia - audioFileName={0} type={1}", new object[] { audioFileName, type });
            if (string.IsNullOrEmpty(audioFileName))
            {
                return (EError)(-200);
            }
            // This is a direct cast, not an as-cast: a device that does not implement
            // IGenericMediaControlInterface throws instead of reaching the -4 return.
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.PlayMedia(szCall, audioFileName, type, stopByRecvDTMF);
            }
            return (EError)(-4);
        }

        /// <summary>
        /// Unlike PlayMedia, the file name is not checked here, so a null or empty name goes on to
        /// the device as it is.
        /// </summary>
        public EError Record(string szCall, string audioFileName, int type)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - Record - deviceNber={0} szCall={1} audioFileName={2}", new object[] { deviceNber, szCall, audioFileName });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.Record(szCall, audioFileName, type);
            }
            return (EError)(-4);
        }

        public EError StopCurrentRecord(string szCall)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - StopCurrentRecord - deviceNber={0} szCall={1}", new object[] { deviceNber, szCall });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.StopCurrentRecord(szCall);
            }
            return (EError)(-4);
        }

        public EError StopCurrentPlay(string szCall)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - StopCurrentPlay - deviceNber={0} szCall={1}", new object[] { deviceNber, szCall });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.StopCurrentPlay(szCall);
            }
            return (EError)(-4);
        }

        /// <summary>
        /// Returns -1 without asking the device to stop digit collection.
        /// </summary>
        public EError StopGetDigits(string szCall)
        {
            return (EError)(-1);
        }

        /// <summary>
        /// The term argument is ignored and -1 is returned.
        /// </summary>
        public int WaitForDTMFAsync(int term)
        {
            return -1;
        }

        public EError AddVideoOnCall(string szCall)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - AddVideoOnCall - deviceNber={0} szCall={1}", new object[] { deviceNber, szCall });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.AddVideoOnCall(szCall);
            }
            return (EError)(-4);
        }

        public EError StopVideoOnCall(string szCall)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - StopVideoOnCall - deviceNber={0} szCall={1}", new object[] { deviceNber, szCall });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.StopVideoOnCall(szCall);
            }
            return (EError)(-4);
        }

        /// <summary>
        /// When isPrivateConference is left out, false is passed on to the device.
        /// </summary>
        public EError CreateConference(string conferenceId, bool isPrivateConference = false)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - CreateConference - conferenceId={0} isPrivateConference={1}", new object[] { conferenceId, isPrivateConference });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.CreateConference(conferenceId, isPrivateConference);
            }
            return (EError)(-4);
        }

        public EError DropConference(string conferenceId)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - DropConference - conferenceId=", new object[] { conferenceId });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.DropConference(conferenceId);
            }
            return (EError)(-4);
        }

        public EError JoinConferenceCall(string conferenceId, string callId)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - JoinConferenceCall - conferenceId=", new object[] { conferenceId, callId });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.JoinConferenceCall(conferenceId, callId);
            }
            return (EError)(-4);
        }

        /// <summary>
        /// clear0OrRestore1 is passed on without a range check, so values other than 0 or 1 reach
        /// the device.
        /// </summary>
        public EError LeaveConference(string conferenceId, string callId, int clear0OrRestore1)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - LeaveConference - conferenceId={0} callId={1} clear0OrRestore1={2}", new object[] { conferenceId, callId, clear0OrRestore1 });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.LeaveConference(conferenceId, callId, clear0OrRestore1);
            }
            return (EError)(-4);
        }

        /// <summary>
        /// Returns -1 with no device call, as do MuteSpeaker and MuteChannel below.
        /// </summary>
        public int MuteMicrophone(string conferenceId, bool mute)
        {
            return -1;
        }

        public int MuteSpeaker(string conferenceId, bool mute)
        {
            return -1;
        }

        public int MuteChannel(string conferenceId, bool mute)
        {
            return -1;
        }

        /// <summary>
        /// Returns int rather than EError, so a null lookup gives -1 here instead of the -4 used by
        /// the other forwarding methods.
        /// </summary>
        public int MuteChannelReceiver(string callId, bool mute)
        {
            ClTrace.WriteLine("Toolkit - CSipTLKMonitor - MuteChannelReceiver - callId=", new object[] { callId });
            IGenericMediaControlInterface iGenericMediaControlInterface = (IGenericMediaControlInterface)(GetMediaControlDevice(deviceNber));
            if (iGenericMediaControlInterface != null)
            {
                return iGenericMediaControlInterface.MuteChannelReceiver(callId, mute);
            }
            return -1;
        }

        /// <summary>
        /// The bandwidth value is discarded.
        /// </summary>
        public void SetVideoBW(int bw)
        {
        }

        /// <summary>
        /// Returns -1 without querying the device.
        /// </summary>
        public int GetLocalMediaInfo()
        {
            return -1;
        }
    }
}
