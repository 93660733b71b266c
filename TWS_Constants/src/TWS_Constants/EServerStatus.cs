namespace TWS_Constants
{
    /// <summary>
    /// Running state of a CTI server or a service.
    /// </summary>
    public enum EServerStatus
    {
        ESS_RUNNING,
        ESS_STARTED,
        ESS_STOPPED,
        eStarted,
        eStarting,
        eStopped,
        SERVER_LOADED,
        SERVER_STARTED,
        Stopping
    }
}
