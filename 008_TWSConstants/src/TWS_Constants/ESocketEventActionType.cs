namespace TWS_Constants
{
    /// <summary>
    /// Kind of socket event written to the event server's traces.
    /// </summary>
    public enum ESocketEventActionType
    {
        AllowInput,
        Connect,
        Connected,
        Disconnect,
        Disconnected,
        Error,
        Exception,
        Receive,
        Received,
        Request,
        Sent
    }
}
