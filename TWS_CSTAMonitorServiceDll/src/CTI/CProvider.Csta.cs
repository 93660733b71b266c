using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

using Unigone.Asn1RT;
using Unigone.Asn1RT.Type;

using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// The CSTA link of a provider: one TCP connection to the PBX (opened by CGenericProvider.Connect),
    /// on which every APDU travels behind a 2-byte big-endian length header. Phase I, II and III
    /// links carry the encoded ROS and ACSE APDUs; CSTA-XML links (Ed3, Ed4, Ed5) carry the ECMA-323
    /// form (2 bytes 0, 2-byte total length, 4-digit invoke id, XML). Each APDU received is handed
    /// to the monitor through ProviderEvent, undecoded; the monitor decodes it.
    /// </summary>
    public partial class CProvider
    {
        /// <summary>Audit (system status) period in milliseconds, from the link's Audit seconds.</summary>
        private const int DefaultAuditTimer = 60000;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CProvider(string id, CPbxLink pbxLink, CDomain domain) : base(id, pbxLink, domain)
        {
            s_InstanceCount++;
            m_pbxType = pbxLink.PbxType;
            m_ProtocolType = pbxLink.Protocol;
            m_SyncRoot = new object();
            DataSend = new object();
            m_DialogLock = new object();
            m_InvokeID = 0;
            m_SendQueue = new Queue();
            m_ReceiveQueue = new Queue();
            m_ReceiveBuffer = new byte[65536];
            m_BerEncoder = new BerEncoder();
            switch (CstaPhase)
            {
                case 1: m_Encoder = CSTAp1V3.CSTAp1Factory.CreateEncoder(); break;
                case 3: m_Encoder = CSTAp3V3.CSTAp3Factory.CreateEncoder(); break;
                default: m_Encoder = CSTAp2V3.CSTAp2Factory.CreateEncoder(); break;
            }
            m_SecondaryEncoder = CSTAp3V3.CSTAp3Factory.CreateEncoder();
            m_XerEncoderEd3 = CSTAp3XMLEd3.CSTAp3XMLEd3Factory.CreateEncoder() as ExtendedXerEncoder;
            m_XerEncoderEd4 = CSTAp3XMLEd4.CSTAp3XMLEd4Factory.CreateEncoder() as ExtendedXerEncoder;
            m_XerEncoder = m_pbxType == EPbxType.eXMLEd4 ? m_XerEncoderEd4 : m_XerEncoderEd3;
            auditTimer = pbxLink.Audit > 0 ? pbxLink.Audit * 1000 : DefaultAuditTimer;
            m_Dialogs = new ConcurrentDictionary<string, CSipCSTADialog>();
            m_SortedDialogs = new SortedList<string, CSipCSTADialog>();
        }

        /// <summary>
        /// CSTA phase of the link: 3 for the phase III PBX types, 1 for the Ericsson MD110 and
        /// SDT40 links, 0 for CSTA-XML links, 2 for every other CSTA link.
        /// </summary>
        public int CstaPhase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                switch (m_pbxType)
                {
                    case EPbxType.eXMLEd3:
                    case EPbxType.eXMLEd4:
                    case EPbxType.eXMLEd5:
                        return 0;
                    case EPbxType.eA800CSTAp3:
                    case EPbxType.ePanasonicCSTAp3:
                    case EPbxType.eSiemensCSTAp3:
                    case EPbxType.eAlcatelOXO:
                    case EPbxType.CSTAP3:
                    case EPbxType.EPbxType_AaeCSTA3:
                    case EPbxType.EPbxType_AuraCSTA3:
                        return 3;
                    case EPbxType.PBX_ERICSSON_MD110:
                    case EPbxType.PBX_ERICSSON_LG_SDT40:
                        return 1;
                    default:
                        return 2;
                }
            }
        }

        /// <summary>
        /// Phone and FreeSWITCH links start their own service; every other link connects to the
        /// PBX through CGenericProvider.Start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            switch (m_pbxType)
            {
                case EPbxType.PBX_YEALINK_IP_PHONE:
                    YealinkConfiguration();
                    return;
                case EPbxType.PBX_FREESWITCH:
                    StartFreeswitchProvider();
                    return;
            }
            base.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            switch (m_pbxType)
            {
                case EPbxType.PBX_YEALINK_IP_PHONE:
                    StopYealinkConfiguration();
                    m_Status = EProviderStatus.PROVIDER_STATUS_STOP;
                    return;
                case EPbxType.PBX_FREESWITCH:
                    StopFreeswitchProvider();
                    m_Status = EProviderStatus.PROVIDER_STATUS_STOP;
                    return;
            }
            base.Stop();
        }

        /// <summary>
        /// Invoke ids run from 1 to 32767 and then start again at 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long getNextInvId()
        {
            lock (m_SyncRoot)
            {
                m_InvokeID++;
                if (m_InvokeID > 32767)
                    m_InvokeID = 1;
                return m_InvokeID;
            }
        }

        /// <summary>
        /// Encodes an ASN.1 PDU (ROS or ACSE) with the link's encoder and sends it. Returns the
        /// number of bytes sent, 0 when the link is down or the PDU is not an ASN.1 value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long SendPDU(object m_pdu)
        {
            Asn1Type pdu = m_pdu as Asn1Type;
            if (pdu == null)
                return 0;
            byte[] data;
            lock (m_SyncRoot)
            {
                IEncoder encoder = pdu is CSTAp3V3.ACSE_1.ACSE_apdu ? m_SecondaryEncoder : m_Encoder;
                encoder.Encode(pdu);
                data = (byte[])encoder.Data;
            }
            return SendPDU(data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long SendAdminPDU(object m_pdu)
        {
            return SendPDU(m_pdu);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long SendPDUFromLCS(object m_pdu)
        {
            return SendPDU(m_pdu);
        }

        /// <summary>
        /// Sends an encoded APDU behind its 2-byte big-endian length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long SendPDU(byte[] pduEnc)
        {
            if (pduEnc == null || !m_Connected)
                return 0;
            byte[] frame = new byte[pduEnc.Length + 2];
            frame[0] = (byte)((pduEnc.Length >> 8) & 0xFF);
            frame[1] = (byte)(pduEnc.Length & 0xFF);
            Buffer.BlockCopy(pduEnc, 0, frame, 2, pduEnc.Length);
            return SendFrame(frame);
        }

        private long SendFrame(byte[] frame)
        {
            try
            {
                lock (DataSend)
                {
                    Socket socket = s;
                    if (socket == null)
                        return 0;
                    int sent = 0;
                    while (sent < frame.Length)
                        sent += socket.Send(frame, sent, frame.Length - sent, SocketFlags.None);
                    return sent;
                }
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("CProvider.SendPDU {0} {1}", m_szId, e.Message);
                return 0;
            }
        }

        /// <summary>
        /// Sends a CSTA-XML request (Ed3, Ed4 or Ed5 service) with a new invoke id; returns that id,
        /// or 0 when nothing was sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long SendXmlEd3PDU(object objPdu)
        {
            return SendXml(m_XerEncoderEd3, objPdu as Asn1Type, getNextInvId());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long SendXmlEd4PDU(object objPdu)
        {
            return SendXml(m_XerEncoderEd4, objPdu as Asn1Type, getNextInvId());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long SendXmlEd5PDU(object objPdu)
        {
            return SendXml(m_XerEncoderEd4, objPdu as Asn1Type, getNextInvId());
        }

        /// <summary>
        /// Answers a request of the PBX (system status) under the PBX's own invoke id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long SendRespXmlEd3PDU(long invokeId, object objPdu)
        {
            return SendXml(m_XerEncoderEd3, objPdu as Asn1Type, invokeId);
        }

        private long SendXml(ExtendedXerEncoder encoder, Asn1Type pdu, long invokeId)
        {
            if (pdu == null || encoder == null || !m_Connected)
                return 0;
            byte[] xml;
            lock (m_SyncRoot)
            {
                encoder.Encode(pdu);
                xml = Encoding.UTF8.GetBytes(xmlHeaderUTF8 + (encoder.Data is byte[] ? Encoding.UTF8.GetString((byte[])encoder.Data) : Convert.ToString(encoder.Data)));
            }
            int total = xml.Length + 8;
            byte[] frame = new byte[total];
            frame[2] = (byte)((total >> 8) & 0xFF);
            frame[3] = (byte)(total & 0xFF);
            Encoding.ASCII.GetBytes((invokeId % 10000).ToString("0000")).CopyTo(frame, 4);
            Buffer.BlockCopy(xml, 0, frame, 8, xml.Length);
            return SendFrame(frame) > 0 ? invokeId : 0;
        }

        /// <summary>
        /// Receive loop of the link, started by CGenericProvider.Connect. Each APDU is raised to the
        /// monitor (ProviderEvent). A closed or broken connection ends the loop and restarts the
        /// provider on its own thread (CGenericProvider.Restart: disconnected event, reconnection,
        /// restart event), unless the provider is being stopped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReceivePdu()
        {
            ClTrace.WriteLine("CProvider.ReceivePdu start {0}", m_szId);
            Socket socket = s;
            try
            {
                while (socket != null)
                {
                    byte[] header = ReadExactly(socket, CstaPhase == 0 ? 8 : 2);
                    if (header == null)
                        break;
                    if (CstaPhase == 0)
                    {
                        int total = (header[2] << 8) | header[3];
                        long invokeId;
                        long.TryParse(Encoding.ASCII.GetString(header, 4, 4), out invokeId);
                        byte[] xml = ReadExactly(socket, Math.Max(0, total - 8));
                        if (xml == null)
                            break;
                        ProviderEventArgs args = new ProviderEventArgs(m_Id, m_pbxType, m_pbxLink.Ip, null, invokeId, xml, xml.Length);
                        OnEvent(args);
                    }
                    else
                    {
                        int length = (header[0] << 8) | header[1];
                        byte[] pdu = ReadExactly(socket, length);
                        if (pdu == null)
                            break;
                        if (bBinaryPduTrace)
                            ClTrace.WriteLine("CProvider.ReceivePdu {0} {1} bytes", m_szId, pdu.Length);
                        OnEvent(new ProviderEventArgs(m_Id, m_pbxType, m_pbxLink.Ip, pdu, pdu.Length));
                    }
                }
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("CProvider.ReceivePdu {0} {1}", m_szId, e.Message);
            }
            ClTrace.WriteLine("CProvider.ReceivePdu end {0}", m_szId);
            oThRead = null;
            if (m_Status != EProviderStatus.STATE_STOPPING && m_Status != EProviderStatus.PROVIDER_STATUS_STOP)
            {
                Thread restart = new Thread(new ThreadStart(Restart));
                restart.IsBackground = true;
                restart.Start();
            }
        }

        private static byte[] ReadExactly(Socket socket, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = socket.Receive(buffer, read, count - read, SocketFlags.None);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Audit of the link: sends a system status request (phase II opcode 211, phase III 52)
        /// and counts it in m_SendAudit; the monitor counts the answers in m_RecvAudit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendAudit()
        {
            if (!m_Connected)
                return;
            if (CstaPhase == 2)
            {
                CSTAp2V3.CSTA_system_status.SystemStatusArgument argument = new CSTAp2V3.CSTA_system_status.SystemStatusArgument();
                argument.SystemStatus = 2;
                CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS ros = new CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                ros.Invoke.InvokeId.Present = getNextInvId();
                ros.Invoke.Opcode.Local = 211;
                ros.Invoke.Argument = argument;
                if (SendPDU(ros) > 0)
                    m_SendAudit++;
            }
        }

        /// <summary>
        /// Number of the provider's live phone dialogs (uaCSTA links), for the trace.
        /// </summary>
        public int DialogCount
        {
            get { return m_Dialogs == null ? 0 : m_Dialogs.Count; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TraceReceiveException(Exception e, string text)
        {
            ClTrace.WriteLine("{0} {1} {2}", text, m_szId, e.Message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReceiveSipMessageFromYealinkClient(object sipMessage, myTcpClient tcpClient)
        {
            ClTrace.WriteLine("CProvider.OnReceiveSipMessageFromYealinkClient {0} {1}", m_szId, sipMessage);
        }
    }
}
