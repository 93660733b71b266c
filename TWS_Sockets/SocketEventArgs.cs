using System;

namespace TWS_Sockets
{
    /// <summary>
    /// Arguments of BaseSocketService.OnConnected and OnDisconnected.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(ISocketConnection connection)
        {
            Connection = connection;
        }

        public ISocketConnection Connection { get; private set; }
    }

    /// <summary>
    /// Arguments of BaseSocketService.OnReceived (one whole message, framing removed and
    /// decompressed) and OnSent (the bytes given to BeginSend).
    /// </summary>
    public class MessageEventArgs : ConnectionEventArgs
    {
        public MessageEventArgs(ISocketConnection connection, byte[] buffer)
            : base(connection)
        {
            Buffer = buffer;
        }

        public byte[] Buffer { get; private set; }
    }

    /// <summary>
    /// Arguments of BaseSocketService.OnException. Connection is null when a connector fails to
    /// connect and has no attempts left.
    /// </summary>
    public class ExceptionEventArgs : ConnectionEventArgs
    {
        public ExceptionEventArgs(ISocketConnection connection, Exception exception)
            : base(connection)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
