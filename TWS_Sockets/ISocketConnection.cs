using System.Net;

namespace TWS_Sockets
{
    /// <summary>
    /// One TCP connection of a SocketServer or SocketClient.
    /// </summary>
    public interface ISocketConnection
    {
        /// <summary>Unique in the process for as long as it runs.</summary>
        long ConnectionId { get; }

        /// <summary>The SocketServer or SocketClient that owns the connection.</summary>
        SocketHost Host { get; }

        /// <summary>The listener that accepted it or the connector that opened it.</summary>
        SocketCreator Creator { get; }

        IPEndPoint RemoteEndPoint { get; }

        IPEndPoint LocalEndPoint { get; }

        /// <summary>Queues one message; it is framed (and compressed) and sent in order.</summary>
        void BeginSend(byte[] buffer);

        /// <summary>Same as BeginSend: queues the message behind those already queued.</summary>
        void Send(byte[] buffer);

        /// <summary>Asks for the next message; OnReceived is raised once it is there.</summary>
        void BeginReceive();

        /// <summary>Closes the connection once the queued messages are sent.</summary>
        void BeginDisconnect();

        /// <summary>The connection as a client connection, or null for an accepted one.</summary>
        IClientSocketConnection AsClientConnection();
    }

    /// <summary>
    /// A connection opened by a SocketClient's connector.
    /// </summary>
    public interface IClientSocketConnection : ISocketConnection
    {
        /// <summary>
        /// Lets the connector open a new connection (with a new ConnectionId) after its reconnect
        /// interval, retrying up to its reconnect attempts.
        /// </summary>
        void BeginReconnect();
    }
}
