namespace TWS_Constants
{
    /// <summary>
    /// Kind of media carried by an RTP stream.
    /// </summary>
    public enum ERTCPCodecType
    {
        PCM,
        TEXT,
        VIDEO
    }
}
