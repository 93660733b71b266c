namespace TWS_Constants
{
    /// <summary>
    /// Presence state of a user.
    /// </summary>
    public enum EPRESENCE_STATES
    {
        NONE = 0,
        ABSENT,
        OFFLINE,
        ONLINE
    }
}
