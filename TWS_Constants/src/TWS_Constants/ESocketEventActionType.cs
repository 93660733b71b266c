namespace TWS_Constants
{
    /// <summary>
    /// Kind of socket event written to the event server's traces. The socket services raise a
    /// connection as Connect/Connected, data as Receive/Received and a loss as
    /// Disconnected; the event server reads them as Request, AllowInput and Disconnect.
    /// </summary>
    public enum ESocketEventActionType
    {
        AllowInput = 0,
        Connect = 1,
        Connected = Connect,
        Disconnect = 2,
        Disconnected = Disconnect,
        Error = 3,
        Exception = 4,
        Receive = AllowInput,
        Received = AllowInput,
        Request = Connect,
        Sent = 5
    }
}
