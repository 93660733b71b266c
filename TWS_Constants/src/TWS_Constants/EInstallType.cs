namespace TWS_Constants
{
    public enum EInstallType
    {
        Nothing = 0
    }
}
