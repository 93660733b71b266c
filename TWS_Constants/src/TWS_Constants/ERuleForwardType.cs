namespace TWS_Constants
{
    /// <summary>
    /// Kind of forward a rule sets.
    /// </summary>
    public enum ERuleForwardType
    {
        CUSTOM,
        DND
    }
}
