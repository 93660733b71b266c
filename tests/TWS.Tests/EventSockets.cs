using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Telvirex.TWS.GenericClass;
using TWS_Sockets;

namespace TWS.Tests
{
    /// <summary>
    /// The event server's framings on the test side: servers' frames (delimiter, 3-byte total
    /// length, body) and clients' zero-ended messages; and a CTI server's event provider as the
    /// monitor hosts connect it.
    /// </summary>
    static class EventSockets
    {
        static readonly byte[] Delimiter = { 0x0D, 0x0A, 0x0D, 0x0A };

        public static void Push(NetworkStream stream, string body)
        {
            byte[] payload = Encoding.UTF8.GetBytes(body);
            int length = payload.Length + 7;
            stream.Write(Delimiter.Concat(new[] { (byte)(length >> 16), (byte)(length >> 8), (byte)length }).Concat(payload).ToArray(), 0, length);
        }

        public static string ReadFrame(TcpClient client)
        {
            var header = new byte[7];
            for (int read = 0; read < header.Length; )
                read += client.GetStream().Read(header, read, header.Length - read);
            var body = new byte[(header[4] << 16) + (header[5] << 8) + header[6] - 7];
            for (int read = 0; read < body.Length; )
                read += client.GetStream().Read(body, read, body.Length - read);
            return Encoding.UTF8.GetString(body);
        }

        /// <summary>A client of 9000/8100 as 042's CEventManager connects: token, then zero-ended messages.</summary>
        public static TcpClient ConnectClient(int port, string token)
        {
            var client = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 10000 };
            byte[] request = Encoding.UTF8.GetBytes("<TWS_WaitForGenericEvent><tokenGuid>" + token + "</tokenGuid></TWS_WaitForGenericEvent>");
            client.GetStream().Write(request.Concat(Delimiter).Concat(new byte[] { 0 }).ToArray(), 0, request.Length + 5);
            ReadZeroEnded(client);
            return client;
        }

        public static string ReadZeroEnded(TcpClient client)
        {
            var message = new MemoryStream();
            int b;
            while ((b = client.GetStream().ReadByte()) > 0)
                message.WriteByte((byte)b);
            return Encoding.UTF8.GetString(message.ToArray());
        }

        /// <summary>The event provider of a CTI server, connected to the event server on 9001.</summary>
        public static SocketClient ConnectProvider(CGenericEventProvider eventProvider)
        {
            var socketClient = new SocketClient(eventProvider, DelimiterType.String, CDelimiter.STATICDELIMITER, 2048, 65535, 20 * 60 * 1000);
            socketClient.AddConnector("TWS_EventServices", new IPEndPoint(IPAddress.Loopback, 9001), EncryptType.None, CompressionType.None, null, 65000, 30000);
            socketClient.Start();
            return socketClient;
        }
    }
}
