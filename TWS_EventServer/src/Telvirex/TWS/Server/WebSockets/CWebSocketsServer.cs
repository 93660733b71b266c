using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using TWS_Sockets;

namespace Telvirex.TWS.Server.WebSockets
{
    /// <summary>
    /// WebSocket listener of the event server (RFC 6455 over a plain TCP listener). A client
    /// opens the socket, then sends its token as the first text message, in the form the event
    /// port takes (&lt;TWS_WaitForGenericEvent&gt;&lt;tokenGuid&gt;...&lt;/tokenGuid&gt;...);
    /// from then on CWsEventManager sends it the events of its user as JSON text messages. A
    /// client whose token names no user is closed. The SSL port is not opened: no certificate is
    /// configured for it.
    /// </summary>
    public class CWebSocketsServer
    {
        private const string WebSocketGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        private readonly int m_Port;
        private readonly int m_PortSSL;
        private TcpListener m_Listener;

        public CWebSocketsServer(int port, int portSSL)
        {
            m_Port = port;
            m_PortSSL = portSSL;
        }

        public void Start(bool isSSL)
        {
            try
            {
                if (isSSL && m_PortSSL > 0)
                {
                    CLogger.Info("WebSocket SSL port #0 not opened: no certificate", m_PortSSL);
                }
                m_Listener = new TcpListener(IPAddress.Any, m_Port);
                m_Listener.Start();
                Thread acceptThread = new Thread(AcceptLoop);
                acceptThread.IsBackground = true;
                acceptThread.Start();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Thread clientThread = new Thread(() => Serve(client));
                clientThread.IsBackground = true;
                clientThread.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            CWsConnection connection = null;
            try
            {
                NetworkStream stream = client.GetStream();
                if (!Handshake(stream))
                {
                    client.Close();
                    return;
                }
                connection = new CWsConnection(client, stream);

                string text;
                while ((text = ReadTextMessage(stream)) != null)
                {
                    if (connection.UserGuid == null)
                    {
                        string token = CDelimiter.GetTokenGuid(text);
                        CContact user = string.IsNullOrEmpty(token) ? null : CContext.Controllers.Tokens.GetUserByToken(token, false);
                        if (user == null)
                        {
                            break;
                        }
                        connection.UserGuid = user.Guid;
                        CWsEventManager.Add(connection);
                        CLogger.Info("WebSocket client #0 for user #1", client.Client.RemoteEndPoint.ToString(), user.Guid);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Info("WebSocket client closed: #0", ex.Message);
            }
            if (connection != null)
            {
                CWsEventManager.Remove(connection);
            }
            client.Close();
        }

        private static bool Handshake(NetworkStream stream)
        {
            StringBuilder request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0 || request.Length > 8192) return false;
                request.Append((char)b);
            }
            string key = null;
            foreach (string line in request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))
                {
                    key = line.Substring(line.IndexOf(':') + 1).Trim();
                }
            }
            if (key == null) return false;

            string accept;
            using (SHA1 sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + WebSocketGuid)));
            }
            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(response, 0, response.Length);
            return true;
        }

        /// <summary>
        /// Reads frames up to the end of one text message; null when the client closes.
        /// </summary>
        private static string ReadTextMessage(Stream stream)
        {
            MemoryStream message = new MemoryStream();
            while (true)
            {
                byte[] head = ReadExactly(stream, 2);
                bool fin = (head[0] & 0x80) != 0;
                int opcode = head[0] & 0x0F;
                bool masked = (head[1] & 0x80) != 0;
                long length = head[1] & 0x7F;
                if (length == 126)
                {
                    byte[] ext = ReadExactly(stream, 2);
                    length = (ext[0] << 8) | ext[1];
                }
                else if (length == 127)
                {
                    byte[] ext = ReadExactly(stream, 8);
                    length = 0;
                    for (int i = 0; i < 8; i++) length = (length << 8) | ext[i];
                }
                byte[] mask = masked ? ReadExactly(stream, 4) : null;
                byte[] payload = ReadExactly(stream, (int)length);
                for (int i = 0; masked && i < payload.Length; i++) payload[i] ^= mask[i % 4];

                if (opcode == 0x8) return null;
                if (opcode == 0x9 || opcode == 0xA) continue;
                message.Write(payload, 0, payload.Length);
                if (fin) return Encoding.UTF8.GetString(message.ToArray());
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new IOException("connection closed");
                read += n;
            }
            return buffer;
        }
    }
}
