namespace TWS_Constants
{
    public enum EForwardPBXType
    {
        NoForward = 0,
        ExtendSimpleForward = 1,
        ExtendSimpleForwardDelay = 2,
        ExtendSimpleNoForward = 3,
        PackageForward = 4,
        PackageForwardDelay = 5,
        SimpleForward = 6,
        SimpleForwardDelay = 7,
        SimpleNoForward = 8,
        VoiceMail = 9
    }
}
