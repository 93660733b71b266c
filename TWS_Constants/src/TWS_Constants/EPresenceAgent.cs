namespace TWS_Constants
{
    /// <summary>
    /// Agent state of a queue member.
    /// </summary>
    public enum EPresenceAgent
    {
        AfterCallWork,
        Disconnected,
        LoggedOut,
        NotReady,
        Ready
    }
}
