using System;
using System.IO;
using System.Net.Sockets;
using Prironor.Trace;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Database;
using Unigone.Asn1RT;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// Link to one Alcatel exchange over POPC: a TCP connection to the PBX link's address on which
    /// ROS PDUs are exchanged, encoded by the PopcV3 runtime's BER encoder. Each PDU received is
    /// decoded and handed to the monitor through ProviderEvent (objPDU holds the ROS).
    /// </summary>
    public class CProvider : CGenericProvider, IProvider
    {
        private readonly object m_sendLock = new object();

        public CProvider(string id, CPbxLink pbxLink, CDomain domain)
            : base(id, pbxLink, domain)
        {
        }

        /// <summary>Server group of the exchange.</summary>
        public string m_szSiteGrappe { get; set; }

        /// <summary>Once connected, the POPC service is open: devices may send their service
        /// connection requests.</summary>
        public override void Login()
        {
            m_Status = EProviderStatus.eProvOpen;
            base.Login();
        }

        /// <summary>Start marks the provider started once its connect loop ends; the service stays
        /// open.</summary>
        public override void DelayedLogin()
        {
            m_Status = EProviderStatus.eProvOpen;
        }

        /// <summary>Encodes and sends one ROS PDU. Returns 0 when sent, -1 otherwise.</summary>
        public override long SendPDU(object m_pdu)
        {
            ROS ros = m_pdu as ROS;
            if (ros == null || s == null || !s.Connected)
                return -1;
            try
            {
                BerEncoder encoder = new BerEncoder();
                encoder.Encode(ros);
                byte[] data = (byte[])encoder.Data;
                lock (m_sendLock)
                {
                    s.Send(data);
                }
                return 0;
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("VTI CProvider.SendPDU {0}: {1}", m_szId, e.Message);
                return -1;
            }
        }

        public override long SendAdminPDU(object m_pdu)
        {
            return SendPDU(m_pdu);
        }

        /// <summary>Reads PDUs until the connection closes, then raises the disconnection.</summary>
        public override void ReceivePdu()
        {
            try
            {
                byte[] header = new byte[5];
                while (s != null && s.Connected)
                {
                    if (!ReadExactly(header, 0, 5))
                        break;
                    int length = System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt32(header, 1));
                    byte[] pdu = new byte[5 + length];
                    Array.Copy(header, pdu, 5);
                    if (!ReadExactly(pdu, 5, length))
                        break;
                    ROS ros = new ROS();
                    new BerDecoder().Decode(pdu, ros);
                    ProviderEventArgs e = new ProviderEventArgs(m_Id, m_pbxType, remoteIp, pdu, pdu.Length);
                    e.objPDU = ros;
                    OnEvent(e);
                }
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("VTI CProvider.ReceivePdu {0}: {1}", m_szId, e.Message);
            }
            m_Status = EProviderStatus.STATE_STOPPED;
            ClTrace.WriteLine("VTI CProvider {0} disconnected", m_szId);
        }

        private bool ReadExactly(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int read = s.Receive(buffer, offset, count, SocketFlags.None);
                if (read <= 0)
                    return false;
                offset += read;
                count -= read;
            }
            return true;
        }
    }
}
