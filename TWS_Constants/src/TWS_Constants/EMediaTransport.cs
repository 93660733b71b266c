namespace TWS_Constants
{
    public enum EMediaTransport
    {
        RTP_AVP = 0,
        SECURE = 1
    }
}
