/*
 * Client side of the host. Each connector opens a TCP connection to its remote end point and hands
 * the connected socket to a SocketConnection, which raises OnConnected and runs it. Connect,
 * OnConnect and Failed form one attempt. Schedule delays a new attempt with a one-shot timer,
 * while m_connecting and the single m_retryTimer allow one attempt in flight and one pending retry
 * at a time. A connection can ask for a new attempt through BeginReconnect. Failed attempts count
 * against the reconnect attempts, and the exception reaches the host only once they run out.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TWS_Sockets
{
    /// <summary>
    /// Opens TCP connections through its connectors and hands their events to the service.
    /// </summary>
    public class SocketClient : SocketHost
    {
        /// <param name="socketService">Receives the connections' events.</param>
        /// <param name="delimiterType">Framing of the messages.</param>
        /// <param name="delimiter">Delimiter bytes of the framing.</param>
        /// <param name="bufferSize">Socket buffer and read size.</param>
        /// <param name="bufferPoolSize">Largest message accepted (MessageLengthException above).</param>
        /// <param name="transmitTimeout">Milliseconds a send may take before the connection is closed; 0 or less: none.</param>
        /// <param name="receiveTimeout">Milliseconds without a received byte before the connection is closed; 0 or less: none.</param>
        public SocketClient(BaseSocketService socketService, DelimiterType delimiterType, byte[] delimiter,
            int bufferSize, int bufferPoolSize = 65536, int transmitTimeout = -1, int receiveTimeout = -1)
            : base(HostType.Client, socketService, delimiterType, delimiter, null, bufferSize, bufferPoolSize, transmitTimeout, receiveTimeout)
        {
        }

        /// <param name="cryptoService">Not used: every connector is plain TCP (EncryptType.None).</param>
        /// <param name="reconnectAttempts">How many times a failed connect is tried again.</param>
        /// <param name="reconnectAttemptInterval">Milliseconds between two connects.</param>
        /// <param name="tosValue">IP type-of-service byte of the connection; 0: left as is.</param>
        public void AddConnector(string name, IPEndPoint remoteEndPoint, EncryptType encryptType = EncryptType.None,
            CompressionType compressionType = CompressionType.None, object cryptoService = null,
            int reconnectAttempts = 0, int reconnectAttemptInterval = 0, int tosValue = 0)
        {
            if (remoteEndPoint == null) throw new ArgumentNullException("remoteEndPoint");
            AddCreator(new SocketConnector(this, name, remoteEndPoint, encryptType, compressionType, reconnectAttempts, reconnectAttemptInterval, tosValue));
        }

        internal sealed class SocketConnector : SocketCreator
        {
            private readonly IPEndPoint m_remoteEndPoint;
            private readonly int m_reconnectAttempts;
            private readonly int m_reconnectInterval;
            private readonly int m_tosValue;
            private readonly object m_sync = new object();
            private Timer m_retryTimer;
            private bool m_connecting;
            private int m_failures;

            public SocketConnector(SocketHost host, string name, IPEndPoint remoteEndPoint, EncryptType encryptType,
                CompressionType compressionType, int reconnectAttempts, int reconnectInterval, int tosValue)
                : base(host, name, encryptType, compressionType)
            {
                m_remoteEndPoint = remoteEndPoint;
                // Negative values count as 0: no retries, or a retry timer with no delay.
                m_reconnectAttempts = Math.Max(0, reconnectAttempts);
                m_reconnectInterval = Math.Max(0, reconnectInterval);
                m_tosValue = tosValue;
            }

            internal override void Start()
            {
                lock (m_sync)
                {
                    // Each start gets the full number of reconnect attempts again.
                    m_failures = 0;
                }
                Connect();
            }

            /// <summary>
            /// Only a pending retry is cancelled. A connect already under way closes its socket in
            /// OnConnect once the host is no longer running.
            /// </summary>
            internal override void Stop()
            {
                lock (m_sync)
                {
                    if (m_retryTimer != null)
                    {
                        m_retryTimer.Dispose();
                        m_retryTimer = null;
                    }
                }
            }

            /// <summary>
            /// A reconnect asked for by a connection waits the reconnect interval and is not
            /// counted as a failure.
            /// </summary>
            internal void BeginReconnect()
            {
                Schedule();
            }

            private void Schedule()
            {
                lock (m_sync)
                {
                    // No retry once the host has stopped, while an attempt runs, or while one is
                    // already pending.
                    if (!Host.IsRunning || m_connecting || m_retryTimer != null) return;
                    // One-shot timer that clears itself under the lock before connecting, so a
                    // later failure can schedule a new one.
                    m_retryTimer = new Timer(state =>
                    {
                        lock (m_sync)
                        {
                            if (m_retryTimer != null) m_retryTimer.Dispose();
                            m_retryTimer = null;
                        }
                        Connect();
                    }, null, m_reconnectInterval, Timeout.Infinite);
                }
            }

            private void Connect()
            {
                Socket socket;
                lock (m_sync)
                {
                    // Only one connect attempt runs at a time; m_connecting is cleared in
                    // OnConnect or Failed.
                    if (!Host.IsRunning || m_connecting) return;
                    m_connecting = true;
                }
                try
                {
                    socket = new Socket(m_remoteEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    // The type-of-service option is best effort; a socket that refuses it still
                    // connects.
                    if (m_tosValue > 0)
                    {
                        try { socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService, m_tosValue); }
                        catch (Exception) { }
                    }
                    socket.BeginConnect(m_remoteEndPoint, OnConnect, socket);
                }
                catch (Exception ex)
                {
                    // A socket creation or BeginConnect that throws counts as a failed attempt
                    // too.
                    Failed(ex);
                }
            }

            private void OnConnect(IAsyncResult ar)
            {
                Socket socket = (Socket)ar.AsyncState;
                try
                {
                    socket.EndConnect(ar);
                }
                catch (Exception ex)
                {
                    // Each attempt makes a new socket, so the failed one is closed here.
                    socket.Close();
                    Failed(ex);
                    return;
                }
                lock (m_sync)
                {
                    m_connecting = false;
                    // A successful connect resets the failure count, so a later drop gets the full
                    // attempts again.
                    m_failures = 0;
                }
                // The host may have stopped while the connect was pending.
                if (!Host.IsRunning)
                {
                    socket.Close();
                    return;
                }
                SocketConnection connection;
                try
                {
                    // The connector is passed as both creator and connector, which makes
                    // AsClientConnection and BeginReconnect work on the new connection.
                    connection = new SocketConnection(Host, this, socket, this);
                }
                catch (Exception ex)
                {
                    socket.Close();
                    Failed(ex);
                    return;
                }
                connection.Open();
            }

            private void Failed(Exception exception)
            {
                bool retry;
                lock (m_sync)
                {
                    m_connecting = false;
                    m_failures++;
                    // Example with 2 reconnect attempts: failures 1 and 2 schedule a retry, and
                    // the third raises the exception.
                    retry = m_failures <= m_reconnectAttempts;
                }
                if (retry)
                {
                    Schedule();
                }
                else if (Host.IsRunning)
                {
                    Host.RaiseException(exception);
                }
            }
        }
    }
}
