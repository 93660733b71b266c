namespace TWS_Constants
{
    /// <summary>
    /// Whether a rule filter includes or excludes the callers it names.
    /// </summary>
    public enum ERuleFilterType
    {
        Include = 0,
        Exclude = 1
    }
}
