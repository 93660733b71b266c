namespace TWS_Constants
{
    public enum EInformationType
    {
        MESSAGE = 0,
        SMS = 1,
        UPDATE = 2
    }
}
