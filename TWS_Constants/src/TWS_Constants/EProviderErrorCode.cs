namespace TWS_Constants
{
    /// <summary>
    /// Error code returned by a provider to a request.
    /// </summary>
    public enum EProviderErrorCode
    {
        eBadRosId
    }
}
