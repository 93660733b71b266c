namespace TWS_Constants
{
    /// <summary>
    /// Error or state reported by a CTI server, a provider or a socket. The no-error spellings
    /// all share the value 0.
    /// </summary>
    public enum EServerError
    {
        NO_ERROR = 0,
        No_Error = 0,
        EError_NoError = 0,
        eServerError_NoError = 0,
        ESE_ErrorNone = 0,
        UNKNOWN_ERROR = 1,
        AGENT_CONNECTED,
        DEVICE_PROVIDERERROR_NOPROVIDER,
        DeviceNotRegistered,
        EPCI_OVERFLOW,
        ESE_NoEnoughSecurityThreads,
        ESE_SocketDeconnected,
        ESE_ThreadAbort,
        NETWORK_DISCONNECTED,
        REQUEST_BUILD_ERROR,
        RESOURCE_FREED,
        SERVER_TIMEOUT,
        STATE_OVERFLOW,
        TELEPHONYSERVICE_OPENED,
        UNKNOW,
        WEBSERVICE_ERROR,
        WEBSERVICE_HEARTBEAT
    }
}
