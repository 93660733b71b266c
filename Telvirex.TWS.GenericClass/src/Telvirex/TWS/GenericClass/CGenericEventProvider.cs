using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using TWS_Sockets;
using TWS_Logger;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Socket service of a connection to the event server (TCP, port 9001 for the monitors and
    /// services). On connection it names itself with its name token; generic events go out in
    /// the serializer's JSON form, which carries the marker the event server parses and routes
    /// by. The socket client adds the delimiter. Received messages are handed to the event
    /// delegate as text.
    /// </summary>
    public class CGenericEventProvider : BaseSocketService, IGenericEventProvider
    {
        private readonly string m_nameToken;
        private readonly OnEventDelegate m_eventDelegate;
        private readonly OnEventDelegate m_connectionDelegate;
        private readonly bool m_doPolling;
        private readonly bool m_zeroDelimiterStreamReader;
        private readonly CGenericEventSerializer m_serializer = new CGenericEventSerializer();
        /// <summary>Messages kept while not connected, sent on connection.</summary>
        private readonly Queue<byte[]> m_pending = new Queue<byte[]>();
        private readonly object m_lock = new object();
        private ISocketConnection m_connection;
        private Timer m_pollingTimer;

        public CGenericEventProvider(string nameToken)
            : this(nameToken, null, null, false, false)
        {
        }

        public CGenericEventProvider(string nameToken, OnEventDelegate eventDelegate, bool doPolling, bool zeroDelimiterStreamReader)
            : this(nameToken, eventDelegate, null, doPolling, zeroDelimiterStreamReader)
        {
        }

        /// <param name="connectionDelegate">Told "CONNECTED" and "DISCONNECTED" when the link changes; may be null.</param>
        public CGenericEventProvider(string nameToken, OnEventDelegate eventDelegate, OnEventDelegate connectionDelegate, bool doPolling, bool zeroDelimiterStreamReader)
            : base()
        {
            m_nameToken = nameToken;
            m_eventDelegate = eventDelegate;
            m_connectionDelegate = connectionDelegate;
            m_doPolling = doPolling;
            m_zeroDelimiterStreamReader = zeroDelimiterStreamReader;
        }

        public string NameToken => m_nameToken;

        public bool IsConnected => m_connection != null;

        /// <summary>
        /// Sends the event. While not connected it is kept for the next connection when
        /// keepIfDisconnected is set, and dropped otherwise.
        /// </summary>
        public void sendGenericEvent(CGenericEvent genericEvent, bool keepIfDisconnected)
        {
            if (genericEvent == null)
                return;
            sendData(m_serializer.serializeGenericEventToJSONBytesFromObject(genericEvent), keepIfDisconnected);
        }

        public void sendData(byte[] bytes, bool keepIfDisconnected)
        {
            if (bytes == null)
                return;
            lock (m_lock)
            {
                if (m_connection != null)
                {
                    m_connection.BeginSend(bytes);
                }
                else if (keepIfDisconnected)
                {
                    m_pending.Enqueue(bytes);
                }
            }
        }

        public override void OnConnected(ConnectionEventArgs e)
        {
            if (e == null || e.Connection == null)
                return;
            lock (m_lock)
            {
                m_connection = e.Connection;
                // The event server takes the first message carrying a token as the sender's name.
                if (!String.IsNullOrEmpty(m_nameToken))
                {
                    m_connection.BeginSend(Encoding.UTF8.GetBytes("<TWS_WaitForGenericEvent><tokenGuid>" + m_nameToken + "</tokenGuid></TWS_WaitForGenericEvent>"));
                }
                while (m_pending.Count > 0)
                {
                    m_connection.BeginSend(m_pending.Dequeue());
                }
                if (m_doPolling)
                {
                    // Keep-alive: the event server drops the audit buffer without relaying it.
                    if (m_pollingTimer == null)
                        m_pollingTimer = new Timer(OnPolling);
                    m_pollingTimer.Change(30000, 30000);
                }
            }
            CLogger.Info("CGenericEventProvider({0}) connected to {1}", m_nameToken, e.Connection.RemoteEndPoint);
            m_connectionDelegate?.Invoke("CONNECTED");
            e.Connection.BeginReceive();
        }

        private void OnPolling(object state)
        {
            lock (m_lock)
            {
                if (m_connection != null)
                    m_connection.BeginSend(CDelimiter.AUDITBUFFER);
            }
        }

        public override void OnSent(MessageEventArgs e)
        {
        }

        public override void OnReceived(MessageEventArgs e)
        {
            if (e == null || e.Connection == null)
                return;
            try
            {
                if (e.Buffer != null && e.Buffer.Length > 0 && m_eventDelegate != null)
                {
                    string message = Encoding.UTF8.GetString(e.Buffer);
                    if (m_zeroDelimiterStreamReader)
                        message = message.Trim('\0');
                    if (message.Length > 0)
                        m_eventDelegate(message);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            e.Connection.BeginReceive();
        }

        public override void OnDisconnected(ConnectionEventArgs e)
        {
            lock (m_lock)
            {
                m_connection = null;
                if (m_pollingTimer != null)
                    m_pollingTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            CLogger.Info("CGenericEventProvider({0}) disconnected", m_nameToken);
            m_connectionDelegate?.Invoke("DISCONNECTED");
        }

        public override void OnException(ExceptionEventArgs e)
        {
            if (e != null && e.Exception != null)
                CLogger.Error(e.Exception);
        }
    }
}
