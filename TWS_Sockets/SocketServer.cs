using System;
using System.Net;
using System.Net.Sockets;

namespace TWS_Sockets
{
    /// <summary>
    /// Accepts TCP connections on its listeners and hands their events to the service.
    /// </summary>
    public class SocketServer : SocketHost
    {
        /// <param name="socketService">Receives the connections' events.</param>
        /// <param name="delimiterType">Framing of the messages.</param>
        /// <param name="delimiter">Delimiter bytes of the framing.</param>
        /// <param name="bufferSize">Socket buffer and read size.</param>
        /// <param name="bufferPoolSize">Largest message accepted (MessageLengthException above).</param>
        /// <param name="transmitTimeout">Milliseconds a send may take before the connection is closed; 0 or less: none.</param>
        /// <param name="receiveTimeout">Milliseconds without a received byte before the connection is closed; 0 or less: none.</param>
        public SocketServer(BaseSocketService socketService, DelimiterType delimiterType, byte[] delimiter,
            int bufferSize, int bufferPoolSize, int transmitTimeout, int receiveTimeout)
            : this(socketService, delimiterType, delimiter, null, bufferSize, bufferPoolSize, transmitTimeout, receiveTimeout)
        {
        }

        /// <param name="auditBuffer">
        /// Keep-alive message: a received message equal to it (alone, or followed by the
        /// delimiter) keeps the connection alive and is not raised to the service.
        /// </param>
        public SocketServer(BaseSocketService socketService, DelimiterType delimiterType, byte[] delimiter, byte[] auditBuffer,
            int bufferSize, int bufferPoolSize, int transmitTimeout, int receiveTimeout)
            : base(HostType.Server, socketService, delimiterType, delimiter, auditBuffer, bufferSize, bufferPoolSize, transmitTimeout, receiveTimeout)
        {
        }

        public void AddListener(string name, IPEndPoint localEndPoint)
        {
            AddListener(name, localEndPoint, EncryptType.None, CompressionType.None, null);
        }

        /// <param name="cryptoService">Not used: every listener is plain TCP (EncryptType.None).</param>
        public void AddListener(string name, IPEndPoint localEndPoint, EncryptType encryptType, CompressionType compressionType, object cryptoService)
        {
            if (localEndPoint == null) throw new ArgumentNullException("localEndPoint");
            AddCreator(new SocketListener(this, name, localEndPoint, encryptType, compressionType));
        }

        private sealed class SocketListener : SocketCreator
        {
            private readonly IPEndPoint m_localEndPoint;
            private Socket m_socket;

            public SocketListener(SocketHost host, string name, IPEndPoint localEndPoint, EncryptType encryptType, CompressionType compressionType)
                : base(host, name, encryptType, compressionType)
            {
                m_localEndPoint = localEndPoint;
            }

            internal override void Start()
            {
                Socket socket = new Socket(m_localEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    socket.Bind(m_localEndPoint);
                    socket.Listen(100);
                }
                catch (Exception)
                {
                    socket.Close();
                    throw;
                }
                m_socket = socket;
                Accept(socket);
            }

            internal override void Stop()
            {
                Socket socket = m_socket;
                m_socket = null;
                if (socket != null) socket.Close();
            }

            private void Accept(Socket listener)
            {
                try
                {
                    listener.BeginAccept(OnAccept, listener);
                }
                catch (ObjectDisposedException)
                {
                }
                catch (Exception ex)
                {
                    if (m_socket == listener) Host.RaiseException(ex);
                }
            }

            private void OnAccept(IAsyncResult ar)
            {
                Socket listener = (Socket)ar.AsyncState;
                Socket accepted;
                try
                {
                    accepted = listener.EndAccept(ar);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException ex)
                {
                    if (m_socket != listener) return;
                    Host.RaiseException(ex);
                    Accept(listener);
                    return;
                }

                if (ar.CompletedSynchronously)
                    System.Threading.ThreadPool.QueueUserWorkItem(state => Accept(listener));
                else
                    Accept(listener);
                SocketConnection connection;
                try
                {
                    connection = new SocketConnection(Host, this, accepted, null);
                }
                catch (Exception ex)
                {
                    // Reset before it could be set up.
                    accepted.Close();
                    Host.RaiseException(ex);
                    return;
                }
                connection.Open();
            }
        }
    }
}
