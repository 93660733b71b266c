namespace TWS_Constants
{
    /// <summary>
    /// Ring tone played for an incoming call.
    /// </summary>
    public enum ERingTone
    {
        NONE = 0,
        RingTone_INT
    }
}
