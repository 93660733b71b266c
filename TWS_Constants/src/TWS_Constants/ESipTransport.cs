namespace TWS_Constants
{
    /// <summary>
    /// SIP transport of a SIP account. Auto/TCP/UDP/TLS keep the values of the web service contracts.
    /// </summary>
    public enum ESipTransport
    {
        UDP = 2,
        TLS = 3,
        StTls
    }
}
