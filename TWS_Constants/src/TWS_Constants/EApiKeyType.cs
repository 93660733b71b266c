namespace TWS_Constants
{
    public enum EApiKeyType
    {
        Default = 0,
        AkyTWSAPI = 1,
        NonTemporary = 2,
        Temporary = 3
    }
}
