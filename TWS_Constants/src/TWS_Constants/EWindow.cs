namespace TWS_Constants
{
    /// <summary>
    /// Windows of the client that can be opened by name.
    /// </summary>
    public enum EWindow
    {
        CONTACTS_MANAGER,
        EVENTLOG
    }
}
