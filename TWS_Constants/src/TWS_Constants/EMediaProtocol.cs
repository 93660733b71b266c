namespace TWS_Constants
{
    public enum EMediaProtocol
    {
        AUTO = 0,
        EMDP_RTP = 1,
        IP = 2,
        RTP = 3,
        SIP = 4,
        SoftPhone = 5,
        VIRTUAL = 6
    }
}
