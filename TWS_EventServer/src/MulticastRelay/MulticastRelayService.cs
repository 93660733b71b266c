/*
 * Relays data received from socket clients onto a UDP multicast group and reports connection,
 * receive, send, disconnect and exception callbacks to an optional handler as CEventMessage
 * objects. StartMulticast must run before any relaying happens. Until then m_szReceiver is null,
 * and OnReceived only forwards events to the handler. Each callback wraps its work in try/catch
 * and logs failures through CLogger. The server type given to the constructor tags every event
 * message.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Telvirex.TWS.Server.TWS_EventServer;
using Telvirex.TWS.GenericClass;
using TWS_Sockets;

using TWS_Logger;
using TWS_Constants;


namespace MulticastRelay
{
    class MulticastRelayService : BaseSocketService
    {
        /// <summary>
        /// Optional callback that CallOnEventServer skips when null, so a service built with the
        /// default constructor raises no events.
        /// </summary>
        private OnEventServerHandler OnEventServer;
        /// <summary>
        /// Stamped onto every CEventMessage. It keeps the enum's default value when one of the
        /// first two constructors is used.
        /// </summary>
        private ESocketServerType mESocketServerType;

        //	UDP socket bound to the local address and joined to the multicast group
        private Socket m_szSender;
        //	UDP socket connected to the multicast group, used to relay received buffers
        private Socket m_szReceiver;
        //	Background thread started once the multicast sockets are set up
        private Thread m_mlistenThread;
        /// <summary>
        /// The default constructor.
        /// </summary>
        public MulticastRelayService():base()
        {
            OnEventServer = null;
        }
        /// <summary>
        /// Custom constructor.
        /// </summary>
        public MulticastRelayService(OnEventServerHandler e)
            : base()
        {
            OnEventServer = e;
        }
        /// <summary>
        /// Custom constructor
        /// </summary>
        public MulticastRelayService(OnEventServerHandler e, ESocketServerType singletonType)
            : base()
        {
            OnEventServer = e;
            mESocketServerType = singletonType;
        }
        /// <summary>
        /// Method that returns an IP on the PC
        /// </summary>
        public string GetLocalIpAddress()
        {
            string LocalIP = "127.0.0.1";

            // Resolves this machine's own host name and takes the first IPv4 (InterNetwork)
            // address in the list, so on a multi-homed host the result depends on the order the
            // resolver returns.
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                // Compares the enum's string form, which matches only AddressFamily.InterNetwork.
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    LocalIP = ip.ToString();
                    break;
                }
            }
            return LocalIP;
        }
        /// <summary>
        /// Builds two UDP sockets for group sIPAddress:nPort and starts a background thread.
        /// IPAddress.Parse throws FormatException for an address it cannot read.
        /// </summary>
        public void StartMulticast(string sIPAddress, int nPort)
        {
            IPAddress ipaddress = IPAddress.Parse(sIPAddress);

            //	Create a new pairs of sockets	
            //	a UDPSocket waiting for some packets to send back
            m_szReceiver = new Socket(AddressFamily.InterNetwork, SocketType.Dgram,
            ProtocolType.Udp);

            // TTL 64 lets each relayed datagram cross up to 64 router hops.
            m_szReceiver.SetSocketOption(SocketOptionLevel.IP,
                SocketOptionName.MulticastTimeToLive, int.Parse("64"));

            // Loopback on means listeners on this same machine also receive what is relayed.
            m_szReceiver.SetSocketOption(SocketOptionLevel.IP,
                        SocketOptionName.MulticastLoopback, true);

            m_szReceiver.SetSocketOption(SocketOptionLevel.Socket,
            SocketOptionName.ReuseAddress, true);

            IPEndPoint ipep = new IPEndPoint(IPAddress.Parse(sIPAddress), nPort);
            // Connect on a UDP socket only fixes the default destination, so OnReceived can call
            // Send(buffer) without an endpoint. No handshake takes place.
            m_szReceiver.Connect(ipep);

            m_szSender = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            m_szSender.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastLoopback, true);

            // ReuseAddress lets the sender bind the group port while another listener on this
            // machine holds it; it must be set before the Bind below.
            m_szSender.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

            IPEndPoint iep = new IPEndPoint(IPAddress.Parse(GetLocalIpAddress()), nPort);
            m_szSender.Bind(iep);

            IPAddress hostIP = IPAddress.Parse(sIPAddress);
            // Joins the group on the interface that owns that same local address.
            m_szSender.SetSocketOption(SocketOptionLevel.IP,
            SocketOptionName.AddMembership, new MulticastOption(hostIP, IPAddress.Parse(GetLocalIpAddress())));

            m_mlistenThread = new Thread(new ThreadStart(ReceiveLoop));
            // A background thread does not keep the process alive at shutdown.
            m_mlistenThread.IsBackground = true;
            m_mlistenThread.Start();
        }
        private void CallOnEventServer(ISocketConnection connection, CEventMessage e)
        {
            if (OnEventServer != null)
            {
                OnEventServer(connection, e);
            }
        }
        public override void OnConnected(ConnectionEventArgs e)
        {
            try
            {
                if (e != null && e.Connection != null)
                {
                    StringBuilder message = new StringBuilder();
                    // Frames a text of the form SOH "| ConnectionId:<id>," followed by host type,
                    // creator name, encrypt type and compression type, each followed by
                    // COMMAAPPEND, then the remote endpoint and the end-of-text character.
                    message.Append(CDelimiter.DEFAULTSTARTOFHEADINGCHARACTER);
                    message.Append("| ConnectionId:" + e.Connection.ConnectionId + CDelimiter.COMMAAPPEND);
                    message.Append(e.Connection.Host.HostType.ToString() + CDelimiter.COMMAAPPEND);
                    message.Append(e.Connection.Creator.Name + CDelimiter.COMMAAPPEND);
                    message.Append(e.Connection.Creator.EncryptType.ToString() + CDelimiter.COMMAAPPEND);
                    message.Append(e.Connection.Creator.CompressionType.ToString() + CDelimiter.COMMAAPPEND);
                    message.Append(e.Connection.RemoteEndPoint.ToString());
                    message.Append(CDelimiter.DEFAULTENDOFTEXTCHARACTER);

                    CEventMessage eventMsg = new CEventMessage(message.ToString(), this.mESocketServerType, ESocketEventActionType.Connected);
                    CallOnEventServer(e.Connection, eventMsg);
                    // Receive is armed only after the handler has seen Connected, so a Received
                    // event for this connection cannot come first.
                    e.Connection.BeginReceive();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnReceived(MessageEventArgs e)
        {
            try
            {
                if (e != null && e.Connection != null)
                {
                    // Empty buffers, and buffers equal byte for byte to AUDITBUFFER or
                    // AUDITANDDELIMITERBUFFER, are neither reported nor relayed. A structural
                    // comparison is used because Equals on an array compares references.
                    if (e.Buffer != null && e.Buffer.Length > 0
                        && !((IStructuralEquatable)e.Buffer).Equals(CDelimiter.AUDITBUFFER, StructuralComparisons.StructuralEqualityComparer)
                        && !((IStructuralEquatable)e.Buffer).Equals(CDelimiter.AUDITANDDELIMITERBUFFER, StructuralComparisons.StructuralEqualityComparer))
                    {
                        CEventMessage eventMsg = new CEventMessage(e.Buffer, this.mESocketServerType, ESocketEventActionType.Received);
                        CGenericEvent eventMsgGeneric = eventMsg.EventMessageGeneric;
                        if (eventMsgGeneric != null)
                        {
                            // Clients of the event ports read the data contract XML of the event.
                            eventMsg.SerializeGenericEventToEventObject();
                        }
                        // The handler gets the event before the bytes are relayed.
                        CallOnEventServer(e.Connection, eventMsg);

                        if (m_szReceiver != null)
                        {
                            // Relays the raw client bytes unchanged. A failed send is logged
                            // here, and the receive below still runs for this connection.
                            try
                            {
                                m_szReceiver.Send(e.Buffer);
                            }
                            catch (Exception ex)
                            {
                                CLogger.Error(ex, true);
                            }
                        }
                    }
                    // Rearmed for filtered buffers too, so the connection keeps reading. If the
                    // message construction or the handler throws, the outer catch runs and this
                    // line is skipped.
                    e.Connection.BeginReceive();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnSent(MessageEventArgs e)
        {
            try
            {
                if (e != null && e.Connection != null)
                {
                    StringBuilder message = new StringBuilder();
                    // The text "{HostId}" is appended literally and is not filled in here.
                    message.Append("Sent to {HostId}: ConnectionId:" + e.Connection.ConnectionId + " with Connection IP:" + e.Connection.RemoteEndPoint.ToString());
                    CEventMessage eventMsg = new CEventMessage(message.ToString(), this.mESocketServerType, ESocketEventActionType.Sent);
                    CallOnEventServer(e.Connection, eventMsg);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnDisconnected(ConnectionEventArgs e)
        {
            try
            {
                if (e != null && e.Connection != null)
                {
                    StringBuilder message = new StringBuilder();
                    // RemoteEndPoint can be null once the peer is gone, so it is checked before it
                    // is formatted.
                    if (e.Connection.RemoteEndPoint != null)
                    {
                        message.Append("Disconnected with ConnectionId:" + e.Connection.ConnectionId + " with Connection IP:" + e.Connection.RemoteEndPoint.ToString());
                    }
                    else
                    {
                        message.Append("Disconnected with ConnectionId:" + e.Connection.ConnectionId);
                    }

                    CLogger.Info("OnDisconnected - " + message.ToString());

                    CEventMessage eventMsg = new CEventMessage(message.ToString(), this.mESocketServerType, ESocketEventActionType.Disconnected);
                    CallOnEventServer(e.Connection, eventMsg);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnException(ExceptionEventArgs e)
        {

            try
            {
                StringBuilder message = new StringBuilder();

                if (e != null)
                {
                    // The text "{ExceptionMessage}" is appended literally.
                    message.Append("ExceptionMessage:{ExceptionMessage} ");
                    if (e.Connection != null)
                    {
                        message.Append("ConnectionId:" + e.Connection.ConnectionId + " with Connection IP:" + e.Connection.RemoteEndPoint.ToString() + " ");
                    }

                    if (e.Exception != null)
                    {
                        message.Append(" Exception:" + e.Exception.Message + " ");
                        message.Append(CDelimiter.DEFAULTENDOFTEXTCHARACTER);
                    }
                    else
                    {
                        message.Append(" No Exception in Parameter ExceptionEventArgs ");
                        message.Append(CDelimiter.DEFAULTENDOFTEXTCHARACTER);
                    }
                    CLogger.Info("OnException - " + message.ToString());

                    CEventMessage eventMsg = new CEventMessage(message.ToString(), this.mESocketServerType, ESocketEventActionType.Exception);
                    // The handler can receive a null connection here.
                    CallOnEventServer(e.Connection, eventMsg);

                    if (e.Connection != null)
                    {
                        // Length and delimiter exceptions leave the connection open. Any other
                        // exception on a known connection is logged and starts a disconnect.
                        if (!(e.Exception is MessageLengthException) && !(e.Exception is BadDelimiterException))
                        {
                            CLogger.Error(e.Exception, "Connection {connectionId}", e.Connection.ConnectionId.ToString());
                            // Closing the TCP connection if not still closed.                        
                            e.Connection.BeginDisconnect();
                        }
                    }
                }
                else
                {
                    // A null argument is only logged and raises no event.
                    CLogger.Info("OnException -  No Exception in Parameter ExceptionEventArgs");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public void ReceiveLoop()
        {

        }
    }
}
