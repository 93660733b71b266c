namespace TWS_Constants
{
    /// <summary>
    /// State of a telephone communication kept by the VTI server.
    /// </summary>
    public enum ETelComStatus
    {
        cConferenced,
        cConnected,
        cOffering,
        cPreOffering
    }
}
