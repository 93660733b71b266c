namespace TWS_Sockets
{
    /// <summary>
    /// Receives the events of a SocketServer's or SocketClient's connections. The calls for one
    /// connection come one at a time and in order (OnConnected first, OnDisconnected last);
    /// calls for different connections may run at the same time on pool threads.
    /// A received message is raised only after BeginReceive was called, one per call.
    /// </summary>
    public abstract class BaseSocketService
    {
        protected BaseSocketService()
        {
        }

        public virtual void OnConnected(ConnectionEventArgs e) { }

        public virtual void OnReceived(MessageEventArgs e) { }

        public virtual void OnSent(MessageEventArgs e) { }

        public virtual void OnDisconnected(ConnectionEventArgs e) { }

        public virtual void OnException(ExceptionEventArgs e) { }
    }
}
