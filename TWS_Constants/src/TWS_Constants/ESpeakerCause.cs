namespace TWS_Constants
{
    /// <summary>
    /// State of a call party as shown to the user.
    /// </summary>
    public enum ESpeakerCause
    {
        BUSY,
        CONNECTED,
        DISCONNECTED,
        ESpeakerCause_Forward,
        ESpeakerCause_Redirection,
        HELD,
        HOLD,
        INITIATING,
        RETRIEVE,
        RINGING,
        TALKING,
        TERMINATED
    }
}
