namespace TWS_Constants
{
    /// <summary>
    /// Running state of a CTI provider.
    /// </summary>
    public enum EProviderStatus
    {
        eProvOpen,
        PROVIDER_STATUS_RUNNING,
        PROVIDER_STATUS_STOP,
        STATE_STARTED,
        STATE_STARTING,
        STATE_STOPPED,
        STATE_STOPPING
    }
}
