// Part of the PBX stand-in (see Program.cs): one client connection (a CTI link). Reads PDUs in the
// stand-in BER form (0x30, 4-byte big-endian length, body), each optionally preceded by a 2-byte
// big-endian length header, and answers in the framing the client used. The first PDU is expected
// to be the ACSE association request; the PBX accepts any.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Unigone.Asn1RT;
using Unigone.Asn1RT.Type;
using ROS2 = CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS;

namespace PbxCsta
{
    public class PbxSession : IEventSink
    {
        private const byte Tag = 0x30;

        private readonly TcpClient m_Client;
        private readonly NetworkStream m_Stream;
        private readonly CallModel m_Model;
        private readonly object m_SendLock = new object();
        private readonly string m_Name;
        private bool m_LengthHeader;
        private long m_InvokeId = 1000;

        public bool Associated { get; private set; }

        public PbxSession(TcpClient client, CallModel model)
        {
            m_Client = client;
            m_Stream = client.GetStream();
            m_Model = model;
            m_Name = client.Client.RemoteEndPoint.ToString();
        }

        public void Run()
        {
            Console.WriteLine("PBX: link {0} connected", m_Name);
            try
            {
                byte[] pdu;
                while ((pdu = ReadPdu()) != null)
                {
                    try
                    {
                        Handle(pdu);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("PBX: {0}: PDU not understood ({1})", m_Name, e.Message);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                m_Model.RemoveSink(this);
                m_Client.Close();
                Console.WriteLine("PBX: link {0} closed", m_Name);
            }
        }

        private void Handle(byte[] pdu)
        {
            string top = TopName(pdu);
            if (top == "ACSE_apdu" || top == "Aarq" || top == "AARQ_apdu")
            {
                Associate(pdu);
                return;
            }
            ROS2 ros = new ROS2();
            CSTAp2V3.CSTAp2Factory.CreateDecoder().Decode(pdu, ros);
            if (ros.IsInvoke())
            {
                List<CallEvent> events = new List<CallEvent>();
                ROS2 answer = Phase2.Handle(ros.Invoke, this, m_Model, events);
                Send(answer);
                m_Model.Dispatch(events);
            }
            // results, errors and rejects of the client need no answer
        }

        /// <summary>Accepts the association: answers with an ACSE_apdu holding an accepting AARE when
        /// the stand-in classes have one, else with the request itself.</summary>
        private void Associate(byte[] pdu)
        {
            CSTAp3V3.ACSE_1.ACSE_apdu request = new CSTAp3V3.ACSE_1.ACSE_apdu();
            CSTAp3V3.CSTAp3Factory.CreateDecoder().Decode(pdu, request);
            Asn1Type answer = request;
            PropertyInfo aare = typeof(CSTAp3V3.ACSE_1.ACSE_apdu).GetProperty("Aare");
            if (aare != null)
            {
                CSTAp3V3.ACSE_1.ACSE_apdu accepted = new CSTAp3V3.ACSE_1.ACSE_apdu();
                object value = Activator.CreateInstance(aare.PropertyType);
                PropertyInfo result = aare.PropertyType.GetProperty("Result");
                if (result != null && result.PropertyType == typeof(int))
                    result.SetValue(value, 0, null);
                aare.SetValue(accepted, value, null);
                answer = accepted;
            }
            Associated = true;
            Console.WriteLine("PBX: link {0} associated", m_Name);
            Send(answer);
        }

        public void Send(Monitor monitor, CallEvent evt)
        {
            long id = Interlocked.Increment(ref m_InvokeId);
            Console.WriteLine("PBX: event {0} call {1} ({2}) to monitor of {3}", evt.Kind, evt.Call.Id, evt.Subject.Device, monitor.Device);
            Send(Phase2.EventReport(id, monitor, evt));
        }

        private void Send(Asn1Type pdu)
        {
            IEncoder encoder = CSTAp2V3.CSTAp2Factory.CreateEncoder();
            encoder.Encode(pdu);
            byte[] data = (byte[])encoder.Data;
            lock (m_SendLock)
            {
                if (m_LengthHeader)
                    m_Stream.Write(new[] { (byte)(data.Length >> 8), (byte)data.Length }, 0, 2);
                m_Stream.Write(data, 0, data.Length);
                m_Stream.Flush();
            }
        }

        /// <summary>Reads one PDU; null at the end of the stream.</summary>
        private byte[] ReadPdu()
        {
            byte[] first = ReadExactly(1);
            if (first == null)
                return null;
            if (first[0] != Tag)
            {
                // a 2-byte length header precedes the PDU
                byte[] second = ReadExactly(1);
                if (second == null)
                    return null;
                m_LengthHeader = true;
                int length = (first[0] << 8) | second[0];
                return ReadExactly(length);
            }
            byte[] head = ReadExactly(4);
            if (head == null)
                return null;
            int bodyLength = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
            byte[] body = ReadExactly(bodyLength);
            if (body == null)
                return null;
            byte[] pdu = new byte[5 + bodyLength];
            pdu[0] = Tag;
            Array.Copy(head, 0, pdu, 1, 4);
            Array.Copy(body, 0, pdu, 5, bodyLength);
            return pdu;
        }

        private byte[] ReadExactly(int count)
        {
            byte[] data = new byte[count];
            int done = 0;
            while (done < count)
            {
                int read = m_Stream.Read(data, done, count - done);
                if (read <= 0)
                    return null;
                done += read;
            }
            return data;
        }

        /// <summary>Name of the outermost value of a stand-in PDU (its type, or the chosen
        /// alternative of a CHOICE such as "Invoke").</summary>
        public static string TopName(byte[] pdu)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(pdu, 5, pdu.Length - 5), Encoding.UTF8))
                return reader.ReadBoolean() ? reader.ReadString() : null;
        }
    }
}
