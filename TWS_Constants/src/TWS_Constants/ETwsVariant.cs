namespace TWS_Constants
{
    /// <summary>
    /// Product variant (branding) the server is installed as.
    /// </summary>
    public enum ETwsVariant
    {
        NetPhone,
        TelvirexTWS,
        Tws,
        TwsAdmin,
        Zenvodor
    }
}
