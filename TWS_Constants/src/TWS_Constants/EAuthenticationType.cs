namespace TWS_Constants
{
    public enum EAuthenticationType
    {
        IP = 0,
        STANDARD = 1,
        WINDOWS = 2
    }
}
