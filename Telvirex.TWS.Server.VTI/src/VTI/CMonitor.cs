using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Prironor.Trace;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Database;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// VTI monitor of one domain: one POPC provider per TAPI-tagged PBX link, the VTI devices of
    /// the domain, and the dispatch of the exchange's notifications (service connection and
    /// release, pre-telcom, telcom, voice orders, server facilities) to the device they name.
    /// </summary>
    public class CMonitor : CGenericMonitor, IMonitor, IGenericMonitor
    {
        /// <summary>With the SIP display layout the monitored set numbers are shifted by 100.</summary>
        public bool m_sipDisplayLayout;

        public CMonitor(EMonitorType monitorType) : base(monitorType)
        {
            Devices = new CDeviceList();
        }

        /// <summary>
        /// Creates one provider per link, stored under the link's Guid; returns the number of
        /// links. The monitored devices are saved to a file per domain beside the program.
        /// </summary>
        public int Init(CGenericEventProvider genericEventProvider, CDomain domain, CPbxLink[] pbxLinks)
        {
            base.Init(genericEventProvider, domain);
            m_SerFileName = AppDomain.CurrentDomain.BaseDirectory + "VTI_" + domain.Name + "_" + domain.Guid + ".devices";
            m_ProviderLength = pbxLinks.Length;
            genericProvider = new Hashtable();
            foreach (CPbxLink pbxLink in pbxLinks)
            {
                try
                {
                    CProvider provider = new CProvider(pbxLink.Guid, pbxLink, domain);
                    genericProvider.Add(pbxLink.Guid, provider);
                    provider.ProviderEvent += new ProviderEventHandler(OnProviderEvent);
                    provider.m_DisconnectedEvent += new DisconnectedEvent(base.Disconnected);
                }
                catch (Exception ex)
                {
                    ClTrace.WriteLine("VTI CMonitor.Init {0}: {1}", pbxLink.Guid, ex.Message);
                }
            }
            return m_ProviderLength;
        }

        /// <summary>Starts the providers; with RestoreMonitor, monitors again the devices saved
        /// by SaveMonitoredDevice.</summary>
        public override bool Start(bool RestoreMonitor, string pbxLinkGuid = "")
        {
            bool started = base.Start(RestoreMonitor, pbxLinkGuid);
            if (RestoreMonitor && File.Exists(m_SerFileName))
            {
                foreach (string line in File.ReadAllLines(m_SerFileName))
                {
                    if (line.Trim().Length > 0)
                        WebStartCTIMonitor("VTI", line.Trim());
                }
            }
            return started;
        }

        public override object getDeviceByNumber(string deviceNumber)
        {
            return Devices[deviceNumber];
        }

        /// <summary>Gives the device the domain's provider (the first one that is open, else the
        /// first one) and returns its id.</summary>
        public string GetMyProvider(IGenericDevice genericDevice, bool bInit)
        {
            if (genericProvider == null || genericProvider.Count == 0)
                return null;
            IGenericProvider chosen = null;
            foreach (IGenericProvider provider in genericProvider.Values)
            {
                if (chosen == null || (chosen.m_Status != EProviderStatus.eProvOpen && provider.m_Status == EProviderStatus.eProvOpen))
                    chosen = provider;
            }
            ((CGenericDevice)genericDevice).m_provider = chosen;
            return chosen.m_Id;
        }

        /// <summary>Writes the numbers of the monitored devices, one a line, to the domain's file.</summary>
        public void SaveMonitoredDevice()
        {
            try
            {
                List<string> numbers = new List<string>();
                lock (Devices.SyncRoot)
                {
                    foreach (DictionaryEntry entry in (IDictionary)Devices)
                        numbers.Add((string)entry.Key);
                }
                File.WriteAllLines(m_SerFileName, numbers.ToArray());
                ClTrace.WriteLine("VTI CMonitor.SaveMonitoredDevice {0}: {1} device(s)", m_SerFileName, numbers.Count);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("VTI CMonitor.SaveMonitoredDevice: {0}", ex.Message);
            }
        }

        EError IGenericMonitor.RestoreSoftphoneMonitor(string szDevice) { return EError.EE_NotSupported; }
        CProviderInfos[] IGenericMonitor.GetProvidersState() { return new CProviderInfos[0]; }
        CDeviceInfos[] IGenericMonitor.GetDevicesState(string firstNumber, string lastNumber) { return new CDeviceInfos[0]; }
        void IGenericMonitor.StartSysLog(string Ip) { }
        void IGenericMonitor.StopSysLog() { }

        void IGenericMonitor.TWS_StartPduTrace(string device)
        {
            m_pduDeviceToTrace = device;
            bPduTrace = true;
        }

        void IGenericMonitor.TWS_StopPduTrace()
        {
            bPduTrace = false;
        }

        void IGenericMonitor.TWS_StartRawPduTrace() { bRawPduTrace = true; }
        void IGenericMonitor.TWS_StopRawPduTrace() { bRawPduTrace = false; }

        /// <summary>Hands a decoded PDU of the exchange to the device whose number it carries.</summary>
        public void OnProviderEvent(object sender, ProviderEventArgs e)
        {
            ROS ros = e.objPDU as ROS;
            if (ros == null || !ros.IsInvoke())
                return;
            object argument = ros.Invoke.argument().Value;
            try
            {
                TelComArgument telCom = argument as TelComArgument;
                if (telCom != null)
                {
                    Device device = FindDevice(telCom.directoryNumber());
                    if (device != null)
                        device.onTelCom(telCom, device.m_DeviceType);
                    return;
                }
                PreTelComArgument preTelCom = argument as PreTelComArgument;
                if (preTelCom != null)
                {
                    Device device = FindDevice(preTelCom.directoryNumber());
                    if (device != null)
                        device.onPretelCom(preTelCom);
                    return;
                }
                VoiceOrdersArgument voiceOrder = argument as VoiceOrdersArgument;
                if (voiceOrder != null)
                {
                    Device device = FindDevice(voiceOrder.directoryNumber());
                    if (device != null)
                        device.onVoiceOrder(voiceOrder);
                    return;
                }
                ServiceCxArgument serviceCx = argument as ServiceCxArgument;
                if (serviceCx != null)
                {
                    Device device = FindDevice(serviceCx.directoryNumber());
                    if (device != null)
                        device.onServiceCx(serviceCx);
                    return;
                }
                ServiceLibArgument serviceLib = argument as ServiceLibArgument;
                if (serviceLib != null)
                {
                    Device device = FindDevice(serviceLib.directoryNumber());
                    if (device != null)
                        device.onServiceLib(serviceLib);
                    return;
                }
                ServerArgument server = argument as ServerArgument;
                if (server != null)
                {
                    Device device = FindDevice(server.directoryNumber());
                    if (device != null)
                        device.onServerArgument(server);
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "OnProviderEvent", "");
            }
        }

        private Device FindDevice(DirectoryNumber number)
        {
            byte[] bytes = number != null ? number.InternalNumber : null;
            if (bytes == null)
                return null;
            string szDevice;
            ToolsBox.ByteToString(out szDevice, ref bytes);
            return Devices[szDevice] as Device;
        }
    }
}
