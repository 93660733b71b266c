namespace TWS_Constants
{
    /// <summary>
    /// Which side of a call a rule search looks at.
    /// </summary>
    public enum ERuleSearchType
    {
        DestOnly,
        SenderAndDest,
        SenderOnly
    }
}
