using System;
using System.Net.Sockets;

namespace Telvirex.TWS.Server.WebSockets
{
    /// <summary>
    /// One identified WebSocket client: its user and the stream its messages are written to.
    /// </summary>
    public class CWsConnection
    {
        private readonly TcpClient m_Client;
        private readonly NetworkStream m_Stream;

        public CWsConnection(TcpClient client, NetworkStream stream)
        {
            m_Client = client;
            m_Stream = stream;
        }

        public string UserGuid { get; set; }

        /// <summary>
        /// Sends one unmasked text frame.
        /// </summary>
        public void SendText(byte[] utf8)
        {
            byte[] head;
            if (utf8.Length < 126)
            {
                head = new byte[] { 0x81, (byte)utf8.Length };
            }
            else if (utf8.Length <= 0xFFFF)
            {
                head = new byte[] { 0x81, 126, (byte)(utf8.Length >> 8), (byte)utf8.Length };
            }
            else
            {
                head = new byte[10];
                head[0] = 0x81;
                head[1] = 127;
                for (int i = 0; i < 8; i++) head[9 - i] = (byte)((long)utf8.Length >> (8 * i));
            }
            lock (this)
            {
                m_Stream.Write(head, 0, head.Length);
                m_Stream.Write(utf8, 0, utf8.Length);
            }
        }
    }
}
