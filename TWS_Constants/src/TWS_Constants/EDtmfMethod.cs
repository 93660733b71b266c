namespace TWS_Constants
{
    public enum EDtmfMethod
    {
        Info = 0
    }
}
