// Part of the POPC PBX stand-in (see Program.cs): one link of the VTI server. Reads the framed ROS
// invokes (tag 0x30, 4-byte big-endian length, body), hands them to the call model, and writes the
// switch's invokes back.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using Unigone.Asn1RT;

namespace PbxPopc
{
    public class PbxSession
    {
        private readonly TcpClient m_Client;
        private readonly NetworkStream m_Stream;
        private readonly CallModel m_Model;
        private readonly object m_SendLock = new object();
        private long m_InvokeId;

        public PbxSession(TcpClient client, CallModel model)
        {
            m_Client = client;
            m_Stream = client.GetStream();
            m_Model = model;
        }

        public void Run()
        {
            Console.WriteLine("PbxPopc: link from {0}", m_Client.Client.RemoteEndPoint);
            try
            {
                byte[] header = new byte[5];
                while (ReadExactly(header, 0, 5))
                {
                    int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(header, 1));
                    byte[] pdu = new byte[5 + length];
                    Array.Copy(header, pdu, 5);
                    if (!ReadExactly(pdu, 5, length))
                        break;
                    ROS ros = new ROS();
                    new BerDecoder().Decode(pdu, ros);
                    if (ros.IsInvoke())
                        Dispatch(ros.Invoke.opcode().LongValue, ros.Invoke.argument().Value);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("PbxPopc: link error {0}", e.Message);
            }
            m_Model.Unregister(this);
            Console.WriteLine("PbxPopc: link closed");
            m_Client.Close();
        }

        private void Dispatch(long opcode, object argument)
        {
            Console.WriteLine("PbxPopc: received opcode {0} {1}", opcode, argument != null ? argument.GetType().Name : "(none)");
            if (argument is ServiceCxArgument)
                m_Model.ServiceCx(this, PopcPdus.Number(((ServiceCxArgument)argument).directoryNumber()));
            else if (argument is ServiceLibArgument)
                m_Model.ServiceLib(this, PopcPdus.Number(((ServiceLibArgument)argument).directoryNumber()));
            else if (argument is PreTelComArgument)
            {
                PreTelComArgument preTelCom = (PreTelComArgument)argument;
                string device = PopcPdus.Number(preTelCom.directoryNumber());
                if (preTelCom.com1().IsComNum() && preTelCom.com1().ComNum.ActionNumList != null)
                {
                    byte[] dialled = preTelCom.com1().comNum().actionNumList().action_MakeCall().returnValue().ByteArrayValue;
                    if (dialled != null && dialled.Length > 0)
                        m_Model.MakeCall(device, PopcPdus.FromDigits(dialled));
                }
            }
            else if (argument is TelComArgument)
            {
                TelComArgument telCom = (TelComArgument)argument;
                string device = PopcPdus.Number(telCom.directoryNumber());
                if (PopcPdus.HasKey(telCom, PopcPdus.KeyRelease))
                    m_Model.Release(device, telCom.refCCO().LongValue);
                else if (PopcPdus.HasKey(telCom, PopcPdus.KeyHold))
                    m_Model.Hold(device, telCom.refCCO().LongValue);
            }
        }

        /// <summary>Sends one invoke of the switch; false when the link is gone.</summary>
        public bool Send(long opcode, Unigone.Asn1RT.Type.Asn1Type argument)
        {
            try
            {
                lock (m_SendLock)
                {
                    BerEncoder encoder = new BerEncoder();
                    encoder.Encode(PopcPdus.Invoke(++m_InvokeId, opcode, argument));
                    byte[] data = (byte[])encoder.Data;
                    m_Stream.Write(data, 0, data.Length);
                    m_Stream.Flush();
                }
                Console.WriteLine("PbxPopc: sent opcode {0} {1}", opcode, argument.GetType().Name);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("PbxPopc: send error {0}", e.Message);
                return false;
            }
        }

        private bool ReadExactly(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int read = m_Stream.Read(buffer, offset, count);
                if (read <= 0)
                    return false;
                offset += read;
                count -= read;
            }
            return true;
        }
    }
}
