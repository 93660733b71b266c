namespace TWS_Sockets
{
    /// <summary>
    /// Encryption of a listener's or connector's connections. Every caller uses plain TCP.
    /// </summary>
    public enum EncryptType
    {
        None
    }
}
