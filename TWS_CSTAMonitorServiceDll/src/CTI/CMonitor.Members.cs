using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using Unigone.Asn1RT;

namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// The members of the CTI monitor that its other pieces call: the device list typed as the
    /// monitor's own, the pending requests, the provider events and their decoding, the ACSE
    /// association requests, the audit of the links and the IGenericMonitor members the generic
    /// monitor leaves to it.
    /// </summary>
    public partial class CMonitor
    {
        private readonly Dictionary<long, CRequestQueue> m_requests = new Dictionary<long, CRequestQueue>();

        /// <summary>Lock object shared by the monitors (set by the static constructor).</summary>
        private static object s_monitorsLock;

        /// <summary>
        /// Whether the devices of a user are restored at start even without a presence of the
        /// TWF application: when the monitor restores monitored devices (parameter, default on)
        /// or starts all devices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool shouldStartThisUser(string userGuid)
        {
            return m_restoreMonitoredDevice || m_autoStartAllDevices;
        }

        /// <summary>The monitor's devices (the generic monitor's list, as the CTI device list).</summary>
        protected new CDeviceList Devices
        {
            get { return (CDeviceList)base.Devices; }
            set { base.Devices = value; }
        }

        #region requests

        /// <summary>Remembers the device and action of a request until its answer comes.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addDeviceRequest(long requestId, CGenericDevice device, EDeviceAction action)
        {
            lock (m_requests)
            {
                m_requests[requestId] = new CRequestQueue(requestId, device, action);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void addDeviceRequest(long requestId, CGenericDevice device)
        {
            addDeviceRequest(requestId, device, device != null ? device.m_currentAction : EDeviceAction.NONE);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CRequestQueue findDeviceRequest(long requestId)
        {
            lock (m_requests)
            {
                CRequestQueue request;
                return m_requests.TryGetValue(requestId, out request) ? request : null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object findDeviceRequestObject(long requestId)
        {
            return findDeviceRequest(requestId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void removeDeviceRequest(long requestId)
        {
            lock (m_requests)
            {
                m_requests.Remove(requestId);
            }
        }

        /// <summary>Removes the request answered by the PDU given (traced with it).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void removeDeviceRequest(long requestId, object pdu)
        {
            if (bPduTrace && pdu != null)
                ClTrace.WriteLine("[{0}] answer {1}: {2}", m_domain.Name, requestId, pdu);
            removeDeviceRequest(requestId);
        }

        #endregion

        #region provider events

        /// <summary>
        /// Receives what a provider raised: an encoded APDU of a CSTA link (decoded here with the
        /// link's phase), a CSTA-XML message of an XML link, or a CSTA-XML event or PDU built by a
        /// phone provider for one device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnProviderEvent(object sender, ProviderEventArgs e)
        {
            try
            {
                if (e.objPDU is CSTAp3XMLEd3.PDUS.EventPDU)
                {
                    CSTAp3XMLEd3.PDUS.EventPDU evt = (CSTAp3XMLEd3.PDUS.EventPDU)e.objPDU;
                    if (e.Device != null)
                        DecodeCSTAp3Ed3XmlEvent(e.Id, e.Device, ref evt);
                    else
                        DecodeCSTAp3Ed3XmlInvoke(e.Id, ref evt);
                    return;
                }
                if (e.objPDU is CSTAp3XMLEd3.PDUS.PDU)
                {
                    CSTAp3XMLEd3.PDUS.PDU pdu = (CSTAp3XMLEd3.PDUS.PDU)e.objPDU;
                    if (e.Device != null)
                        DecodeCSTAp3Ed3Xml(e.Id, e.Device, e.SipInvokeId, ref pdu);
                    else
                        DecodeCSTAp3Ed3Xml(e.Id, e.SipInvokeId, ref pdu);
                    return;
                }
                if (e.objPDU is CSTAp3XMLEd4.PDUS.PDU)
                {
                    CSTAp3XMLEd4.PDUS.PDU pdu = (CSTAp3XMLEd4.PDUS.PDU)e.objPDU;
                    DecodeCSTAp3Ed4Xml(e.Id, e.SipInvokeId, ref pdu);
                    return;
                }
                if (e.Pdu == null)
                    return;
                CProvider provider = genericProvider[e.Id] as CProvider;
                if (provider == null)
                    return;
                if (bRawPduTrace)
                    ClTrace.WriteLine("[{0}] PDU {1} bytes from {2}", m_domain.Name, e.lgPdu, e.Id);
                switch (provider.CstaPhase)
                {
                    case 0:
                        DecodeXmlMessage(provider, e);
                        break;
                    case 1:
                        {
                            CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS ros = new CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                            m_cstaP1Decoder.Decode(e.Pdu, ros);
                            if (ros.IsInvoke() || ros.IsReturnResult() || ros.IsReturnError() || ros.IsReject())
                                DecodeCSTAp1(e.Id, ref ros);
                            else
                                DecodeACSE(provider, e.Pdu);
                            break;
                        }
                    case 3:
                        {
                            CSTAp3V3.Remote_Operations_Generic_ROS_PDUs.ROS ros = new CSTAp3V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                            m_cstaP3Decoder.Decode(e.Pdu, ros);
                            if (ros.IsInvoke() || ros.IsReturnResult() || ros.IsReturnError() || ros.IsReject())
                                DecodeCSTAp3(e.Id, ref ros);
                            else
                                DecodeACSE(provider, e.Pdu);
                            break;
                        }
                    default:
                        {
                            CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS ros = new CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                            m_cstaP2Decoder.Decode(e.Pdu, ros);
                            if (ros.IsInvoke() || ros.IsReturnResult() || ros.IsReturnError() || ros.IsReject())
                                DecodeCSTAp2(e.Id, ref ros);
                            else
                                DecodeACSE(provider, e.Pdu);
                            break;
                        }
                }
                // the LCS proxy (037) gets every PDU of the CSTA links as well
                if (lcsDispatchEvent != null)
                    lcsDispatchEvent(sender, e);
            }
            catch (Exception ex)
            {
                ClTraceEvt.WriteEvt(Properties.Resources.EVT003, EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
            }
        }

        /// <summary>
        /// An ACSE answer: an accepted association (AARE, result 0) releases the start of the
        /// provider (m_evtProviderStarted).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DecodeACSE(CProvider provider, byte[] pdu)
        {
            CSTAp3V3.ACSE_1.ACSE_apdu apdu = new CSTAp3V3.ACSE_1.ACSE_apdu();
            CSTAp3V3.CSTAp3Factory.CreateDecoder().Decode(pdu, apdu);
            if (apdu.IsAare())
            {
                ClTrace.WriteLine("[{0}] association answer from {1}: result {2}", m_domain.Name, provider.m_szId, apdu.Aare.Result);
                if (apdu.Aare.Result == 0)
                {
                    provider.m_Status = EProviderStatus.PROVIDER_STATUS_RUNNING;
                    m_evtProviderStarted.Set();
                }
            }
        }

        /// <summary>A CSTA-XML message of an XML link, decoded with the primary XML decoder.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DecodeXmlMessage(CProvider provider, ProviderEventArgs e)
        {
            if (provider.m_pbxType == EPbxType.eXMLEd3)
            {
                CSTAp3XMLEd3.PDUS.PDU pdu = new CSTAp3XMLEd3.PDUS.PDU();
                CSTAp3XMLEd3.CSTAp3XMLEd3Factory.CreateDecoder().Decode(e.Pdu, pdu);
                DecodeCSTAp3Ed3Xml(e.Id, e.SipInvokeId, ref pdu);
            }
            else
            {
                CSTAp3XMLEd4.PDUS.PDU pdu = new CSTAp3XMLEd4.PDUS.PDU();
                m_xmlDecoder.Decode(e.Pdu, pdu);
                DecodeCSTAp3Ed4Xml(e.Id, e.SipInvokeId, ref pdu);
            }
        }

        #endregion

        #region phase I, II and III decoding

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp1invoke(string providerId, ref CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
        {
            Device device = null;
            try
            {
                CSTAp1V3.CSTA_event_report_definitions.CSTAEventReportArgument report = m_pdu.Invoke.Argument as CSTAp1V3.CSTA_event_report_definitions.CSTAEventReportArgument;
                if (report != null)
                {
                    device = Devices.GetByCrossId(providerId, Unigone.Asn1RT.Util.ByteArray.ByteArrayToHexString(report.CrossRefIdentifier, "", -1)) as Device;
                    if (device != null)
                        device.onCSTAp1EventReportArgument(report);
                }
            }
            catch (Exception ex)
            {
                ClTraceEvt.WriteEvt(Properties.Resources.EVT003, EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
            }
            return device;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp1returnResult(string providerId, ref CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
        {
            Device device = null;
            try
            {
                long invokeId = m_pdu.ReturnResult.InvokeId.Present;
                if (m_pdu.ReturnResult.HasResult() && m_pdu.ReturnResult.Result.Result is CSTAp1V3.CSTA_monitor_start.MonitorStartResult)
                {
                    CSTAp1V3.CSTA_monitor_start.MonitorStartResult result = (CSTAp1V3.CSTA_monitor_start.MonitorStartResult)m_pdu.ReturnResult.Result.Result;
                    device = Devices.GetByInvIdProviderId(invokeId, providerId) as Device;
                    if (device != null)
                        device.onMonitorStarted(providerId, result.crossRefIdentifier().HexStringValue);
                    m_evtServiceCx.Set();
                }
                removeDeviceRequest(invokeId, m_pdu);
            }
            catch (Exception ex)
            {
                ClTraceEvt.WriteEvt(Properties.Resources.EVT003, EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
            }
            return device;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp1returnError(string providerId, ref CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
        {
            return onReturnError(providerId, m_pdu.ReturnError.InvokeId.Present, m_pdu.ReturnError.HasParameter() ? m_pdu.ReturnError.Parameter : null);
        }

        /// <summary>
        /// A phase II invoke of the PBX: an event report goes to the device that holds its monitor
        /// cross reference; a system status request is answered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp2invoke(string providerId, ref CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
        {
            Device device = null;
            try
            {
                object argument = m_pdu.Invoke.Argument;
                if (argument is CSTAp2V3.CSTA_event_report_definitions.CSTAEventReportArgument)
                {
                    CSTAp2V3.CSTA_event_report_definitions.CSTAEventReportArgument report = (CSTAp2V3.CSTA_event_report_definitions.CSTAEventReportArgument)argument;
                    string crossId = Unigone.Asn1RT.Util.ByteArray.ByteArrayToHexString(report.CrossRefIdentifier, "", -1);
                    device = Devices.GetByCrossId(providerId, crossId) as Device;
                    if (device != null)
                    {
                        if (bPduTrace && (m_pduDeviceToTrace == null || m_pduDeviceToTrace == device.m_Device))
                            ClTrace.WriteLine("[{0}] event for {1}: {2}", m_domain.Name, device.m_Device, report);
                        device.onCSTAp2EventReportArgument(report);
                    }
                }
                else if (argument is CSTAp2V3.CSTA_system_status.SystemStatusArgument)
                {
                    CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS answer = new CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                    answer.ReturnResult.InvokeId.Present = m_pdu.Invoke.InvokeId.Present;
                    answer.ReturnResult.Result.Opcode.Local = 211;
                    answer.ReturnResult.Result.Result = new CSTAp2V3.CSTA_system_status.SystemStatusResult();
                    ((CProvider)genericProvider[providerId]).SendPDU(answer);
                }
            }
            catch (Exception ex)
            {
                ClTraceEvt.WriteEvt(Properties.Resources.EVT003, EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
            }
            return device;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp2returnError(string providerId, ref CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
        {
            return onReturnError(providerId, m_pdu.ReturnError.InvokeId.Present, m_pdu.ReturnError.HasParameter() ? m_pdu.ReturnError.Parameter : null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp3invoke(string providerId, ref CSTAp3V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
        {
            if (bPduTrace)
                ClTrace.WriteLine("[{0}] phase III invoke from {1}: {2}", m_domain.Name, providerId, m_pdu);
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp3returnError(string providerId, ref CSTAp3V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
        {
            return onReturnError(providerId, m_pdu.ReturnError.InvokeId.Present, m_pdu.ReturnError);
        }

        /// <summary>
        /// A refused request: a refused monitor start leaves the device in error; the request is
        /// dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Device onReturnError(string providerId, long invokeId, object error)
        {
            Device device = null;
            CRequestQueue request = findDeviceRequest(invokeId);
            if (request != null)
                device = request.device as Device;
            if (device == null)
                device = Devices.GetByInvIdProviderId(invokeId, providerId) as Device;
            ClTrace.WriteLine("[{0}] request {1} refused ({2}) for {3}", m_domain.Name, invokeId, error, device != null ? device.m_Device : "?");
            if (device != null)
                device.onRequestRefused(invokeId, request != null ? request.action : EDeviceAction.NONE);
            removeDeviceRequest(invokeId);
            m_evtServiceCx.Set();
            return device;
        }

        #endregion

        #region CSTA-XML decoding

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getCrossRefId(ref CSTAp3XMLEd3.PDUS.EventPDU m_pdu)
        {
            if (m_pdu.IsServiceInitiatedEvent()) return m_pdu.ServiceInitiatedEvent.MonitorCrossRefID;
            if (m_pdu.IsOriginatedEvent()) return m_pdu.OriginatedEvent.MonitorCrossRefID;
            if (m_pdu.IsDeliveredEvent()) return m_pdu.DeliveredEvent.MonitorCrossRefID;
            if (m_pdu.IsEstablishedEvent()) return m_pdu.EstablishedEvent.MonitorCrossRefID;
            if (m_pdu.IsConnectionClearedEvent()) return m_pdu.ConnectionClearedEvent.MonitorCrossRefID;
            if (m_pdu.IsHeldEvent()) return m_pdu.HeldEvent.MonitorCrossRefID;
            if (m_pdu.IsRetrievedEvent()) return m_pdu.RetrievedEvent.MonitorCrossRefID;
            if (m_pdu.IsFailedEvent()) return m_pdu.FailedEvent.MonitorCrossRefID;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp3Ed3XmlreturnResult(string providerId, string device, long invokeId, ref CSTAp3XMLEd3.PDUS.ServiceResponsePDU m_pdu)
        {
            Device owner = ((IDictionary)Devices)[device] as Device;
            removeDeviceRequest(invokeId, m_pdu);
            return owner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp3Ed3XmlreturnResult(string providerId, long invokeId, ref CSTAp3XMLEd3.PDUS.ServiceResponsePDU m_pdu)
        {
            Device device = Devices.GetByInvIdProviderId(invokeId, providerId) as Device;
            removeDeviceRequest(invokeId, m_pdu);
            return device;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp3Ed3XmlreturnResult(string providerId, ref CSTAp3XMLEd3.PDUS.ServiceResponsePDU m_pdu)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp3Ed4XmlreturnResult(string providerId, long invokeId, ref CSTAp3XMLEd4.PDUS.ServiceResponsePDU m_pdu)
        {
            Device device = Devices.GetByInvIdProviderId(invokeId, providerId) as Device;
            removeDeviceRequest(invokeId, m_pdu);
            return device;
        }

        /// <summary>
        /// Clears the connection a failed call leaves on the device (Avaya G3).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void connectionCleanerWorkerThread(object state)
        {
            CSTAp3XMLEd3.PDUS.EventPDU pdu = state as CSTAp3XMLEd3.PDUS.EventPDU;
            if (pdu == null || !pdu.IsFailedEvent())
                return;
            Device device = GetDevice(pdu.FailedEvent.MonitorCrossRefID) ?? Devices.GetByCrossId(null, pdu.FailedEvent.MonitorCrossRefID) as Device;
            if (device != null)
                device.ClearConnectionActive();
        }

        #endregion

        #region association (ACSE)

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SendACSEA800CSTAp3(string cpNumber)
        {
            return SendACSE(cpNumber, 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SendACSEPANASONICCSTAp3(string cpNumber)
        {
            return SendACSE(cpNumber, 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SendACSESIEMENSCSTAp3(string cpNumber)
        {
            return SendACSE(cpNumber, 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SendACSEALCATELOXO(string cpNumber)
        {
            return SendACSE(cpNumber, 2);
        }

        /// <summary>The Alcatel 4400 link speaks CSTA phase II: version bit 1.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SendACSEALCATEL4400(string cpNumber)
        {
            return SendACSE(cpNumber, 1);
        }

        /// <summary>
        /// Sends the association request (AARQ) of a link: CSTA application context
        /// {1 3 12 0 218}, the link's user name and password as calling authentication value
        /// ([0] with two OCTET STRINGs), and the CSTA version bit given (0 phase I, 1 phase II,
        /// 2 phase III). The answer (AARE) is decoded by DecodeACSE. Returns 0, or -1 when the
        /// request could not be built or sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SendACSE(string cpNumber, int versionBit)
        {
            try
            {
                ClTrace.WriteLine("SendACSE called {0} version bit {1}", cpNumber, versionBit);
                CProvider provider = genericProvider[cpNumber] as CProvider;
                CSTAp3V3.ACSE_1.ACSE_apdu apdu = new CSTAp3V3.ACSE_1.ACSE_apdu();
                apdu.Aarq.Protocol_version[0] = true;
                apdu.Aarq.Application_context_name = new int[5] { 1, 3, 12, 0, 218 };
                byte[] user = Encoding.ASCII.GetBytes(provider.m_pbxLink.Username ?? "");
                byte[] password = Encoding.ASCII.GetBytes(provider.m_pbxLink.Password ?? "");
                byte[] value = new byte[6 + user.Length + password.Length];
                value[0] = 0xa0;
                value[1] = (byte)(4 + user.Length + password.Length);
                value[2] = 0x04;
                value[3] = (byte)user.Length;
                Array.Copy(user, 0, value, 4, user.Length);
                value[4 + user.Length] = 0x04;
                value[5 + user.Length] = (byte)password.Length;
                Array.Copy(password, 0, value, 6 + user.Length, password.Length);
                apdu.Aarq.Calling_authentication_value.External.Encoding.Single_ASN1_type.SetValue(value);
                apdu.Aarq.Sender_acse_requirements[0] = true;
                CSTAp3V3.ACSE_1.Association_information._element_ element = apdu.Aarq.User_information.NewElement();
                CSTAp3V3.CSTA_application_context_information_csta3.ACSEUserInformationForCSTA userACSE = new CSTAp3V3.CSTA_application_context_information_csta3.ACSEUserInformationForCSTA();
                ((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAVersion[versionBit] = true;
                element.Encoding.Single_ASN1_type.SetValue(userACSE);
                apdu.Aarq.User_information.Add(element);
                return provider.SendPDU(apdu) > 0 ? 0 : -1;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("SendACSE {0} {1}", cpNumber, ex.Message);
                return -1;
            }
        }

        #endregion

        #region audit

        /// <summary>
        /// Starts, once, the audit of the links: every m_AuditTimer milliseconds each connected
        /// provider sends a system status request; a provider whose unanswered requests pass its
        /// m_AuditLost is restarted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartAuditThread()
        {
            if (m_thAudit != null)
                return;
            m_thAudit = new Thread(new ThreadStart(AuditThread));
            m_thAudit.IsBackground = true;
            m_thAudit.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AuditThread()
        {
            try
            {
                while (true)
                {
                    Thread.Sleep(Math.Max(1000, m_AuditTimer));
                    if (m_Status == EServerStatus.ESS_STOPPED)
                        return;
                    foreach (CProvider provider in genericProvider.Values.OfType<CProvider>().ToArray())
                    {
                        if (!provider.m_Connected || provider.CstaPhase != 2)
                            continue;
                        if (provider.m_AuditLost > 0 && provider.m_SendAudit - provider.m_RecvAudit > provider.m_AuditLost)
                        {
                            ClTrace.WriteLine("[{0}] audit lost on {1}: restart", m_domain.Name, provider.m_szId);
                            provider.m_SendAudit = provider.m_RecvAudit = 0;
                            Thread restart = new Thread(new ThreadStart(provider.Restart));
                            restart.IsBackground = true;
                            restart.Start();
                            continue;
                        }
                        provider.SendAudit();
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        #endregion

        #region IGenericMonitor members of the CTI monitor

        /// <summary>
        /// Gives the device its provider: the link named by the device (m_cpNumber) when this
        /// monitor has it, otherwise the first link with a capacity. With bInit the device is
        /// counted on that link. Returns the link's id, null when the monitor has none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMyProvider(IGenericDevice genericDevice, bool bInit)
        {
            if (genericDevice == null || genericProvider == null)
                return null;
            CProvider provider = null;
            if (genericDevice.m_cpNumber != null)
                provider = genericProvider[genericDevice.m_cpNumber] as CProvider;
            if (provider == null)
                provider = genericProvider.Values.OfType<CProvider>().FirstOrDefault(p => p.m_maxDevices != 0);
            if (provider == null)
                return null;
            CGenericDevice device = (CGenericDevice)genericDevice;
            device.m_provider = provider;
            genericDevice.m_cpNumber = provider.m_Id;
            genericDevice.m_pbxType = provider.m_pbxType;
            device.m_PbxVersion = provider.m_PbxVersion;
            genericDevice.m_ProtocolType = provider.m_ProtocolType;
            if (bInit)
                provider.AddDevice(genericDevice.m_Device);
            return provider.m_Id;
        }

        /// <summary>Starts the monitor of a softphone device again.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError RestoreSoftphoneMonitor(string szDevice)
        {
            IGenericDevice device = GetDevice(szDevice);
            if (device == null)
                return EError.EE_BadParameter;
            return StartMonitor(device);
        }

        /// <summary>One entry per provider of the monitor.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CProviderInfos[] GetProvidersState()
        {
            if (genericProvider == null)
                return new CProviderInfos[0];
            return genericProvider.Values.Cast<object>().Select(p => new CProviderInfos()).ToArray();
        }

        /// <summary>
        /// The state (last error) of the devices whose number lies between the two numbers given
        /// (ordinal comparison; an empty bound is open).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDeviceInfos[] GetDevicesState(string firstNumber, string lastNumber)
        {
            List<CDeviceInfos> states = new List<CDeviceInfos>();
            lock (Devices.SyncRoot)
            {
                foreach (DictionaryEntry entry in Devices)
                {
                    string number = (string)entry.Key;
                    if (!string.IsNullOrEmpty(firstNumber) && string.CompareOrdinal(number, firstNumber) < 0)
                        continue;
                    if (!string.IsNullOrEmpty(lastNumber) && string.CompareOrdinal(number, lastNumber) > 0)
                        continue;
                    states.Add(new CDeviceInfos { State = ((CGenericDevice)entry.Value).m_LastError.ToString() });
                }
            }
            return states.ToArray();
        }

        #endregion

        #region LCS gateway (037)

        /// <summary>CSTA phase of the monitor's first PBX link (0 for CSTA-XML), 2 when it has none.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int getCSTAVersion()
        {
            foreach (object provider in genericProvider.Values)
                if (provider is CProvider)
                    return ((CProvider)provider).CstaPhase;
            return 2;
        }

        /// <summary>
        /// Sends a PDU of the LCS gateway to the PBX through the link of the device (or the
        /// monitor's first link when the device has none).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendCSTAPdu(string szDevice, Unigone.Asn1RT.Type.Asn1Type pdu)
        {
            Device device = GetDevice(szDevice);
            CGenericProvider provider = device != null ? device.m_provider as CGenericProvider : null;
            if (provider == null)
                foreach (object any in genericProvider.Values)
                {
                    provider = any as CGenericProvider;
                    if (provider != null)
                        break;
                }
            if (provider != null)
                provider.SendPDUFromLCS(pdu);
        }

        /// <summary>Monitor cross reference of a device (hex string), null when it is not monitored.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDeviceCrossId(string szDevice)
        {
            Device device = GetDevice(szDevice);
            return device != null ? device.m_CrossId : null;
        }

        #endregion
    }

    /// <summary>
    /// A request sent for a device and not answered yet.
    /// </summary>
    public class CRequestQueue
    {
        public long requestId;
        public CGenericDevice device;
        public EDeviceAction action;
        public DateTime timestamp;

        public CRequestQueue(long requestId, CGenericDevice device, EDeviceAction action)
        {
            this.requestId = requestId;
            this.device = device;
            this.action = action;
            timestamp = DateTime.Now;
        }
    }
}
