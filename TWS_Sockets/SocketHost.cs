/*
 * Holds the settings a server or client shares, the open connections keyed by their id, and the
 * creators (listeners or connectors) that make those connections. Start and Stop switch a running
 * flag under a lock, then start or stop each creator outside the lock. Connections add themselves
 * through Register as they open and leave through Unregister; Stop closes every connection still
 * in the table. A timer that fires once a second, made only when a timeout is positive, asks each
 * connection to check its own timeouts. A creator added while the host runs starts at once, and a
 * connection registered after Stop is closed straight away.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace TWS_Sockets
{
    /// <summary>
    /// What SocketServer and SocketClient share: the service, the framing, the timeouts and the
    /// open connections.
    /// </summary>
    public abstract class SocketHost : IDisposable
    {
        /// <summary>
        /// Concurrent because socket callbacks register and unregister connections while Stop and
        /// the timer walk the table.
        /// </summary>
        private readonly ConcurrentDictionary<long, SocketConnection> m_connections = new ConcurrentDictionary<long, SocketConnection>();
        private readonly List<SocketCreator> m_creators = new List<SocketCreator>();
        /// <summary>
        /// Guards m_running, m_timeoutTimer and m_creators together; creators are started and
        /// stopped outside it, so a slow bind does not hold the lock.
        /// </summary>
        private readonly object m_sync = new object();
        private Timer m_timeoutTimer;
        /// <summary>
        /// Volatile so that Register and IsRunning can read it without taking the lock.
        /// </summary>
        private volatile bool m_running;

        internal SocketHost(HostType hostType, BaseSocketService socketService, DelimiterType delimiterType, byte[] delimiter,
            byte[] auditBuffer, int bufferSize, int bufferPoolSize, int transmitTimeout, int receiveTimeout)
        {
            if (socketService == null) throw new ArgumentNullException("socketService");
            HostType = hostType;
            Service = socketService;
            DelimiterType = delimiterType;
            // A null delimiter becomes an empty array, so later code never has to check for null.
            Delimiter = delimiter ?? new byte[0];
            AuditBuffer = auditBuffer;
            // A size of 0 or less falls back to 8192 bytes.
            BufferSize = bufferSize > 0 ? bufferSize : 8192;
            BufferPoolSize = bufferPoolSize;
            TransmitTimeout = transmitTimeout;
            ReceiveTimeout = receiveTimeout;
        }

        public HostType HostType { get; private set; }

        internal BaseSocketService Service { get; private set; }
        internal DelimiterType DelimiterType { get; private set; }
        internal byte[] Delimiter { get; private set; }
        internal byte[] AuditBuffer { get; private set; }
        internal int BufferSize { get; private set; }
        internal int BufferPoolSize { get; private set; }
        internal int TransmitTimeout { get; private set; }
        internal int ReceiveTimeout { get; private set; }

        internal bool IsRunning
        {
            get { return m_running; }
        }

        /// <summary>
        /// Opens the listeners (server) or starts connecting (client). A listener that cannot
        /// bind throws here.
        /// </summary>
        public void Start()
        {
            SocketCreator[] creators;
            lock (m_sync)
            {
                // Calling Start a second time does nothing.
                if (m_running) return;
                m_running = true;
                if (TransmitTimeout > 0 || ReceiveTimeout > 0)
                {
                    // The first check runs after 1000 ms and then every 1000 ms, so timeouts are
                    // only checked once a second; with no timeout set, no timer exists.
                    m_timeoutTimer = new Timer(CheckTimeouts, null, 1000, 1000);
                }
                // The list is copied under the lock so that each creator can be started after the
                // lock is released.
                creators = m_creators.ToArray();
            }
            foreach (SocketCreator creator in creators)
            {
                creator.Start();
            }
        }

        /// <summary>
        /// Closes the listeners, stops connecting and closes every connection (each raises
        /// OnDisconnected).
        /// </summary>
        public void Stop()
        {
            SocketCreator[] creators;
            lock (m_sync)
            {
                if (!m_running) return;
                m_running = false;
                if (m_timeoutTimer != null)
                {
                    m_timeoutTimer.Dispose();
                    m_timeoutTimer = null;
                }
                creators = m_creators.ToArray();
            }
            foreach (SocketCreator creator in creators)
            {
                // An exception from one creator is ignored, so the remaining creators and all
                // connections are still stopped.
                try { creator.Stop(); } catch (Exception) { }
            }
            // Walking a ConcurrentDictionary does not throw when entries are removed during the
            // walk.
            foreach (SocketConnection connection in m_connections.Values)
            {
                connection.Close(null);
            }
        }

        public void Dispose()
        {
            Stop();
        }

        internal void AddCreator(SocketCreator creator)
        {
            bool startNow;
            lock (m_sync)
            {
                m_creators.Add(creator);
                // The flag is read under the same lock as the add, so exactly one of Start or
                // AddCreator starts the new creator: never both, never neither.
                startNow = m_running;
            }
            if (startNow)
            {
                creator.Start();
            }
        }

        internal void Register(SocketConnection connection)
        {
            // The connection is stored before the flag is checked, so a Stop that runs at the same
            // time either closes it in its own loop or it is closed here.
            m_connections[connection.ConnectionId] = connection;
            if (!m_running)
            {
                connection.Close(null);
            }
        }

        internal void Unregister(SocketConnection connection)
        {
            SocketConnection removed;
            m_connections.TryRemove(connection.ConnectionId, out removed);
        }

        /// <summary>An error that belongs to no connection (a connector that gave up).</summary>
        internal void RaiseException(Exception exception)
        {
            // The handler runs on a thread-pool thread so the calling socket callback is not
            // blocked, and any exception the handler throws is ignored.
            ThreadPool.QueueUserWorkItem(state =>
            {
                try { Service.OnException(new ExceptionEventArgs(null, exception)); }
                catch (Exception) { }
            });
        }

        private void CheckTimeouts(object state)
        {
            foreach (SocketConnection connection in m_connections.Values)
            {
                connection.CheckTimeouts(TransmitTimeout, ReceiveTimeout);
            }
        }
    }
}
