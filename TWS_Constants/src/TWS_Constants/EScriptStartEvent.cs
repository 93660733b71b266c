namespace TWS_Constants
{
    /// <summary>
    /// Call event that starts a script.
    /// </summary>
    public enum EScriptStartEvent
    {
        AtIncomingCallStarted,
        AtOutgoingCallStarted,
        NMA,
        ProcessTransfer,
        TNMA
    }
}
