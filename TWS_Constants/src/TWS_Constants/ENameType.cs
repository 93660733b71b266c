namespace TWS_Constants
{
    public enum ENameType
    {
        Description = 0
    }
}
