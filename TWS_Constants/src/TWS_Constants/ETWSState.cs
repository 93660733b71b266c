namespace TWS_Constants
{
    /// <summary>
    /// State of a user session or of an operation as the client sees it.
    /// </summary>
    public enum ETWSState
    {
        Undefined = 0,
        ABSENT,
        ACCEPTED,
        BUSY,
        Cancelled,
        Error,
        OFFLINE,
        Ok,
        ONLINE,
        Ready,
        Running,
        TWS_STATE_OVER
    }
}
