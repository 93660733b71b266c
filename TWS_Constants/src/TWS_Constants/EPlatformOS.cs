namespace TWS_Constants
{
    /// <summary>
    /// Operating system the client runs on.
    /// </summary>
    public enum EPlatformOS
    {
        MACOS,
        OS_Windows,
        WINDOWS
    }
}
