/*
 * Runs one TCP connection whose state m_sync guards. On the receive side, m_received holds decoded
 * messages, m_wanted counts unanswered BeginReceive calls and m_reading marks the one outstanding
 * read. On the send side, m_sends holds frames sent one after another and m_sending marks the one
 * outstanding send. The closing flags sit alongside. EndRead and EndSend update this state on
 * socket completion and post service callbacks; Post and Dispatch run those one at a time in
 * posting order, ending with OnDisconnected. Close is the one way out, reached from
 * BeginDisconnect, end of stream, socket errors and CheckTimeouts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TWS_Sockets
{
    /// <summary>
    /// One TCP connection. Reads only while the service has asked for a message (BeginReceive),
    /// sends queued messages one after another, and raises the service's events for it one at a
    /// time, in order, on pool threads.
    /// </summary>
    internal sealed class SocketConnection : IClientSocketConnection
    {
        /// <summary>
        /// Shared by every connection; Interlocked.Increment gives each a distinct id without a
        /// lock.
        /// </summary>
        private static long s_lastConnectionId;

        private readonly SocketHost m_host;
        private readonly SocketCreator m_creator;
        private readonly Socket m_socket;
        private readonly SocketClient.SocketConnector m_connector;
        private readonly MessageFramer m_framer;
        private readonly byte[] m_readBuffer;
        private readonly object m_sync = new object();

        private readonly Queue<byte[]> m_received = new Queue<byte[]>();
        private int m_wanted;
        private bool m_reading;

        private readonly Queue<PendingSend> m_sends = new Queue<PendingSend>();
        private bool m_sending;
        private long m_sendStarted;
        private long m_lastReceived;

        private bool m_closing;
        private bool m_closed;

        private readonly Queue<Action> m_callbacks = new Queue<Action>();
        private bool m_dispatching;
        private bool m_finalPosted;

        internal SocketConnection(SocketHost host, SocketCreator creator, Socket socket, SocketClient.SocketConnector connector)
        {
            m_host = host;
            m_creator = creator;
            m_socket = socket;
            m_connector = connector;
            ConnectionId = Interlocked.Increment(ref s_lastConnectionId);
            // Each connection needs its own framer, which keeps partial messages between reads;
            // BufferPoolSize is its message size limit.
            m_framer = new MessageFramer(host.DelimiterType, host.Delimiter, host.BufferPoolSize);
            m_readBuffer = new byte[host.BufferSize];
            RemoteEndPoint = socket.RemoteEndPoint as IPEndPoint;
            LocalEndPoint = socket.LocalEndPoint as IPEndPoint;
            socket.NoDelay = true;
            socket.ReceiveBufferSize = host.BufferSize;
            socket.SendBufferSize = host.BufferSize;
            // The receive timeout counts from the moment the connection is created.
            m_lastReceived = Now;
        }

        public long ConnectionId { get; private set; }

        public SocketHost Host
        {
            get { return m_host; }
        }

        public SocketCreator Creator
        {
            get { return m_creator; }
        }

        public IPEndPoint RemoteEndPoint { get; private set; }

        public IPEndPoint LocalEndPoint { get; private set; }

        private static long Now
        {
            // Stopwatch ticks converted to milliseconds, independent of wall-clock changes.
            get { return Stopwatch.GetTimestamp() * 1000 / Stopwatch.Frequency; }
        }

        internal void Open()
        {
            m_host.Register(this);
            // Registered before OnConnected is posted, and as the first callback posted it reaches
            // the service before any other event of this connection.
            Post(() => m_host.Service.OnConnected(new ConnectionEventArgs(this)), false);
        }

        public IClientSocketConnection AsClientConnection()
        {
            return m_connector != null ? this : null;
        }

        public void BeginReconnect()
        {
            if (m_connector != null)
            {
                m_connector.BeginReconnect();
            }
        }

        /// <summary>
        /// Each call asks for exactly one message. Buffered messages are handed out first, and a
        /// read starts only while more are wanted than buffered. For example, two calls with one
        /// message buffered deliver it and read for the second.
        /// </summary>
        public void BeginReceive()
        {
            lock (m_sync)
            {
                if (m_closing || m_closed) return;
                m_wanted++;
                DeliverLocked();
                ReadLocked();
            }
        }

        public void BeginSend(byte[] buffer)
        {
            if (buffer == null) return;
            byte[] frame;
            try
            {
                // Compression and framing run before the lock. A failure such as
                // MessageLengthException is raised as OnException and the connection stays open.
                byte[] payload = m_framer.IsLengthFramed ? MessageFramer.Compress(buffer, m_creator.CompressionType) : buffer;
                frame = m_framer.Encode(payload);
            }
            catch (Exception ex)
            {
                RaiseException(ex);
                return;
            }

            lock (m_sync)
            {
                if (m_closing || m_closed) return;
                // The caller's buffer is kept for OnSent; the frame is what goes on the wire.
                m_sends.Enqueue(new PendingSend(buffer, frame));
                if (!m_sending)
                {
                    SendLocked();
                }
            }
        }

        public void Send(byte[] buffer)
        {
            BeginSend(buffer);
        }

        public void BeginDisconnect()
        {
            bool closeNow;
            lock (m_sync)
            {
                if (m_closed) return;
                // Later sends and receives are refused. If a send is in flight, EndSend closes
                // once the queue drains.
                m_closing = true;
                closeNow = !m_sending;
            }
            if (closeNow)
            {
                Close(null);
            }
        }

        /// <summary>
        /// Closes the socket at once; an exception given is raised before OnDisconnected.
        /// </summary>
        internal void Close(Exception exception)
        {
            lock (m_sync)
            {
                // Close runs only once; queued sends and undelivered messages are dropped.
                if (m_closed) return;
                m_closed = true;
                m_closing = true;
                m_sends.Clear();
                m_received.Clear();
            }
            // Posted before OnDisconnected, so the service sees the cause first.
            if (exception != null)
            {
                RaiseException(exception);
            }
            try { m_socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            try { m_socket.Close(); } catch (Exception) { }
            m_host.Unregister(this);
            Post(() => m_host.Service.OnDisconnected(new ConnectionEventArgs(this)), true);
        }

        internal void CheckTimeouts(int transmitTimeout, int receiveTimeout)
        {
            Exception timeout = null;
            lock (m_sync)
            {
                if (m_closed) return;
                long now = Now;
                // The send timeout is checked first and wins when both have expired. Only bytes
                // actually read reset the receive clock, and no read runs unless the service has
                // asked for a message.
                if (transmitTimeout > 0 && m_sending && now - m_sendStarted > transmitTimeout)
                {
                    timeout = new TimeoutException("Send not completed within " + transmitTimeout + " ms.");
                }
                else if (receiveTimeout > 0 && now - m_lastReceived > receiveTimeout)
                {
                    timeout = new TimeoutException("Nothing received within " + receiveTimeout + " ms.");
                }
            }
            if (timeout != null)
            {
                // Close is called outside m_sync; it takes the lock itself and posts callbacks.
                Close(timeout);
            }
        }

        private void DeliverLocked()
        {
            // Each delivered message uses up one request; surplus messages wait in m_received.
            while (m_wanted > 0 && m_received.Count > 0)
            {
                byte[] message = m_received.Dequeue();
                m_wanted--;
                Post(() => m_host.Service.OnReceived(new MessageEventArgs(this, message)), false);
            }
        }

        private void ReadLocked()
        {
            // At most one read is outstanding. None starts once closing begins, or when buffered
            // messages already cover the requests.
            if (m_reading || m_closing || m_wanted <= m_received.Count) return;
            m_reading = true;
            try
            {
                m_socket.BeginReceive(m_readBuffer, 0, m_readBuffer.Length, SocketFlags.None, OnRead, null);
            }
            catch (Exception ex)
            {
                m_reading = false;
                // The failure is handled on a pool thread, outside the lock held here.
                ThreadPool.QueueUserWorkItem(state => Fail(ex));
            }
        }

        private void OnRead(IAsyncResult ar)
        {
            // A read that completes at once can call back on the thread that started it, which
            // holds m_sync inside ReadLocked. Moving EndRead to a pool thread keeps it from
            // running there and recursing through ReadLocked.
            if (ar.CompletedSynchronously)
                ThreadPool.QueueUserWorkItem(state => EndRead(ar));
            else
                EndRead(ar);
        }

        private void EndRead(IAsyncResult ar)
        {
            int count;
            try
            {
                count = m_socket.EndReceive(ar);
            }
            catch (Exception ex)
            {
                Fail(ex);
                return;
            }
            // Zero bytes means the peer closed, so the connection ends without an exception.
            if (count <= 0)
            {
                Close(null);
                return;
            }

            List<byte[]> messages = new List<byte[]>();
            List<Exception> errors = new List<Exception>();
            lock (m_sync)
            {
                if (m_closed) return;
                // Every byte read, keep-alives included, resets the receive timeout.
                m_lastReceived = Now;
                m_framer.Decode(m_readBuffer, count, messages, errors);
                // Framing errors are posted before the messages of the same read, and the
                // connection stays open.
                foreach (Exception error in errors)
                {
                    RaiseException(error);
                }
                foreach (byte[] message in messages)
                {
                    byte[] payload;
                    try
                    {
                        // A message that fails to decompress is reported and skipped, and it uses
                        // up no request.
                        payload = m_framer.IsLengthFramed ? MessageFramer.Decompress(message, m_creator.CompressionType) : message;
                    }
                    catch (Exception ex)
                    {
                        RaiseException(ex);
                        continue;
                    }
                    // Keep-alive messages are dropped here, so they never reach OnReceived or use
                    // up a BeginReceive.
                    if (!IsAudit(payload))
                    {
                        m_received.Enqueue(payload);
                    }
                }
                // The read is done: hand out what was asked for, and read again if requests
                // remain.
                m_reading = false;
                DeliverLocked();
                ReadLocked();
            }
        }

        /// <summary>
        /// Matches the host's audit bytes alone or followed by the host delimiter; for example, a
        /// 12-byte audit message with a 4-byte delimiter matches a 16-byte payload. An empty audit
        /// buffer matches nothing.
        /// </summary>
        private bool IsAudit(byte[] payload)
        {
            byte[] audit = m_host.AuditBuffer;
            if (audit == null || audit.Length == 0) return false;
            IStructuralEquatable equatable = payload;
            if (equatable.Equals(audit, StructuralComparisons.StructuralEqualityComparer)) return true;
            byte[] delimiter = m_host.Delimiter;
            if (delimiter.Length == 0 || payload.Length != audit.Length + delimiter.Length) return false;
            for (int i = 0; i < payload.Length; i++)
            {
                byte expected = i < audit.Length ? audit[i] : delimiter[i - audit.Length];
                if (payload[i] != expected) return false;
            }
            return true;
        }

        private void SendLocked()
        {
            // Sends the unsent rest of the head frame, which stays queued until fully sent. Each
            // socket send restarts the transmit timeout.
            PendingSend pending = m_sends.Peek();
            m_sending = true;
            m_sendStarted = Now;
            try
            {
                m_socket.BeginSend(pending.Frame, pending.Offset, pending.Frame.Length - pending.Offset, SocketFlags.None, OnSend, pending);
            }
            catch (Exception ex)
            {
                m_sending = false;
                ThreadPool.QueueUserWorkItem(state => Fail(ex));
            }
        }

        private void OnSend(IAsyncResult ar)
        {
            // A synchronous completion must not run EndSend inside the caller's lock, as with
            // OnRead.
            if (ar.CompletedSynchronously)
                ThreadPool.QueueUserWorkItem(state => EndSend(ar));
            else
                EndSend(ar);
        }

        private void EndSend(IAsyncResult ar)
        {
            PendingSend pending = (PendingSend)ar.AsyncState;
            int sent;
            try
            {
                sent = m_socket.EndSend(ar);
            }
            catch (Exception ex)
            {
                Fail(ex);
                return;
            }

            bool closeNow = false;
            lock (m_sync)
            {
                if (m_closed) return;
                // A socket send may take only part of the frame, and the rest goes from the new
                // offset. For example, 10 of 17 bytes sent resumes at offset 10.
                pending.Offset += sent;
                if (pending.Offset < pending.Frame.Length)
                {
                    SendLocked();
                    return;
                }
                m_sends.Dequeue();
                // OnSent carries the caller's original buffer, not the compressed frame, and is
                // posted only once the whole frame is out.
                Post(() => m_host.Service.OnSent(new MessageEventArgs(this, pending.Payload)), false);
                if (m_sends.Count > 0)
                {
                    SendLocked();
                }
                else
                {
                    m_sending = false;
                    // Once the queue is drained, a BeginDisconnect that waited for it now closes.
                    closeNow = m_closing;
                }
            }
            if (closeNow)
            {
                Close(null);
            }
        }

        /// <summary>
        /// A socket error: a reset or a closed socket ends the connection quietly, anything else
        /// is raised first.
        /// </summary>
        private void Fail(Exception exception)
        {
            SocketException socketException = exception as SocketException;
            // Errors meaning the socket is already gone end the connection without OnException, as
            // does any error once closing has begun.
            bool quiet = exception is ObjectDisposedException
                || (socketException != null && (socketException.SocketErrorCode == SocketError.ConnectionReset
                    || socketException.SocketErrorCode == SocketError.ConnectionAborted
                    || socketException.SocketErrorCode == SocketError.Shutdown));
            lock (m_sync)
            {
                if (m_closed || m_closing) quiet = true;
            }
            Close(quiet ? null : exception);
        }

        private void RaiseException(Exception exception)
        {
            Post(() => m_host.Service.OnException(new ExceptionEventArgs(this, exception)), false);
        }

        /// <summary>
        /// Runs the service's callbacks of this connection one at a time, in order. Nothing is
        /// posted after OnDisconnected.
        /// </summary>
        private void Post(Action callback, bool isFinal)
        {
            lock (m_callbacks)
            {
                // Callbacks posted after the final one are dropped.
                if (m_finalPosted) return;
                if (isFinal) m_finalPosted = true;
                m_callbacks.Enqueue(callback);
                // Only one Dispatch loop runs per connection, and a callback posted meanwhile is
                // picked up by that loop in order.
                if (m_dispatching) return;
                m_dispatching = true;
            }
            ThreadPool.QueueUserWorkItem(Dispatch);
        }

        private void Dispatch(object state)
        {
            while (true)
            {
                Action callback;
                lock (m_callbacks)
                {
                    if (m_callbacks.Count == 0)
                    {
                        // Cleared under the lock Post checks, so a callback posted after this
                        // starts a new loop instead of being stranded.
                        m_dispatching = false;
                        return;
                    }
                    callback = m_callbacks.Dequeue();
                }
                try
                {
                    callback();
                }
                catch (Exception)
                {
                    // The service's own failure; the connection goes on.
                }
            }
        }

        private sealed class PendingSend
        {
            public PendingSend(byte[] payload, byte[] frame)
            {
                Payload = payload;
                Frame = frame;
            }

            public byte[] Payload { get; private set; }
            public byte[] Frame { get; private set; }
            /// <summary>
            /// How many bytes of Frame are already on the wire.
            /// </summary>
            public int Offset { get; set; }
        }
    }
}
