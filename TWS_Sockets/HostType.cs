namespace TWS_Sockets
{
    /// <summary>
    /// Whether a connection was accepted by a SocketServer or opened by a SocketClient.
    /// </summary>
    public enum HostType
    {
        Server,
        Client
    }
}
