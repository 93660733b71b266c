using System;
using System.Collections.Generic;

using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server
{
    /// <summary>
    /// SIP monitor of the media bots of one domain: registers each bot number on the domain's SIP
    /// link and owns the media control of the domain's rooms. The SIP user agent and the RTP media
    /// engine it drives are not in the repository: registration is kept here, no SIP message is
    /// sent, and the rooms get no call.
    /// </summary>
    public class CSipMediaMonitor : CGenericMonitor, IGenericMonitor
    {
        private CPbxLink[] _pbxLinks;

        /// <summary>Bots registered by StartSIPMonitor, by device guid.</summary>
        private readonly Dictionary<string, string> _registeredBots = new Dictionary<string, string>();

        public CSipMediaMonitor()
            : base(EMonitorType.eSIPMonitor)
        {
        }

        /// <summary>Media control of the domain's rooms.</summary>
        public CMediaControl MediaControl { get; private set; }

        public int Init(CGenericEventProvider genericEventProvider, CDomain domain, CPbxLink[] pbxLinks)
        {
            _pbxLinks = pbxLinks;
            MediaControl = new CMediaControl();
            return base.Init(genericEventProvider, domain);
        }

        public bool Start()
        {
            Prironor.Trace.ClTrace.WriteLine("CSipMediaMonitor::Start {0} SIP link(s)", _pbxLinks == null ? 0 : _pbxLinks.Length);
            return true;
        }

        /// <summary>
        /// Registers a bot: its number, SIP user and password on the registrar "ip:port".
        /// </summary>
        public EError StartSIPMonitor(string number, string sipUser, string displayName, string password, string registrar, string appGuid, string deviceGuid, bool hasPassword)
        {
            if (string.IsNullOrEmpty(number) || string.IsNullOrEmpty(registrar))
                return EError.EE_BadParameter;
            Prironor.Trace.ClTrace.WriteLine("CSipMediaMonitor::StartSIPMonitor {0} on {1} (app {2}, password {3})", number, registrar, appGuid, hasPassword);
            _registeredBots[deviceGuid ?? number] = number;
            return EError.NoError;
        }

        #region IGenericMonitor members a media monitor has no use for (no CTI provider, no phone devices)

        string IGenericMonitor.GetMyProvider(IGenericDevice genericDevice, bool bInit) { return null; }
        EError IGenericMonitor.RestoreSoftphoneMonitor(string szDevice) { return EError.EE_NotSupported; }
        CProviderInfos[] IGenericMonitor.GetProvidersState() { return new CProviderInfos[0]; }
        CDeviceInfos[] IGenericMonitor.GetDevicesState(string firstNumber, string lastNumber) { return new CDeviceInfos[0]; }
        void IGenericMonitor.SaveMonitoredDevice() { }
        void IGenericMonitor.StartSysLog(string Ip) { }
        void IGenericMonitor.StopSysLog() { }
        void IGenericMonitor.TWS_StartPduTrace(string device) { }
        void IGenericMonitor.TWS_StopPduTrace() { }
        void IGenericMonitor.TWS_StartRawPduTrace() { }
        void IGenericMonitor.TWS_StopRawPduTrace() { }

        #endregion
    }
}
