namespace TWS_Constants
{
    /// <summary>
    /// Reserved names used as forward numbers or parameter names; callers use their
    /// ToString() text.
    /// </summary>
    public enum ETWSGlobalName
    {
        RESERVED_FOR_HISTORIC_RECORDING,
        TWSMessage,
        TWSToken,
        VMNUMBER,
        Voicemail,
        VoiceMail
    }
}
