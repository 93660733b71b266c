namespace TWS_Constants
{
    /// <summary>
    /// Event that triggers rule processing.
    /// </summary>
    public enum ERuleEventType
    {
        ON_DELETION
    }
}
