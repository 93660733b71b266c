namespace TWS_Constants
{
    /// <summary>
    /// Sample rate of a PCM RTP stream.
    /// </summary>
    public enum ERTCPCodecSubType
    {
        PMC_16000,
        PMC_44100,
        PMC_8000
    }
}
