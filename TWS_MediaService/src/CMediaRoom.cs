using System;
using System.Collections.Generic;

using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server
{
    /// <summary>
    /// One media channel of a bot device: the call it holds (if any), its booking by an
    /// application, its conference and the providers of its voice-mail and conference events.
    /// The SIP media engine is not in the repository, so a room never gets a call.
    /// </summary>
    public class CMediaRoom
    {
        /// <summary>Media device numbers per domain guid, shared by every room.</summary>
        public static Dictionary<string, List<string>> MediaDevicesList;

        public CDevice _device;
        public CSipMediaMonitor _monitor;
        public int _channel;
        public string _deviceNumber;
        public EPbxType _pbxType;
        public string _app;
        /// <summary>Application that booked the room; empty when free.</summary>
        public string _tmpApp;
        public string _rtpIp;
        public int _rtpPort;
        public string _codec;
        public EProtocol _protocolType;
        public CMediaControl _mediaControl;
        public string _conferenceId;
        public string _monitorUserGuid;

        private readonly CGenericEventProvider _vmEventProvider;
        private readonly CGenericEventProvider _conferenceEventProvider;
        private CGenericCCo _currentCco;

        public CMediaRoom(CDevice device, CSipMediaMonitor monitor, int channel, CGenericEventProvider vmEventProvider, CGenericEventProvider conferenceEventProvider)
        {
            if (device == null)
                throw new ArgumentNullException("device");
            _device = device;
            _monitor = monitor;
            _channel = channel;
            _deviceNumber = device.Number;
            _vmEventProvider = vmEventProvider;
            _conferenceEventProvider = conferenceEventProvider;
        }

        /// <summary>The call of the room, or null.</summary>
        public CGenericCCo GetCurrentCco()
        {
            return _currentCco;
        }

        /// <summary>True when the room holds no call (or an idle one).</summary>
        public bool IsCurrentCCOFree
        {
            get { return _currentCco == null || _currentCco.m_ccoState == ECCoState.IDLE || _currentCco.m_ccoState == ECCoState.NONE; }
        }

        /// <summary>True when the room holds no call and no application booked it.</summary>
        public bool IsFree
        {
            get { return IsCurrentCCOFree && string.IsNullOrEmpty(_tmpApp); }
        }

        public EError ClearConnectionActive()
        {
            if (_currentCco == null)
                return EError.EError_UnknownCall;
            _currentCco = null;
            return EError.NoError;
        }

        public void ShutDown()
        {
            _currentCco = null;
            _tmpApp = "";
            _conferenceId = null;
            _monitorUserGuid = null;
        }
    }
}
