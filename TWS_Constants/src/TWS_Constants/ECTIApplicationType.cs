namespace TWS_Constants
{
    public enum ECTIApplicationType
    {
        TWF = 0
    }
}
