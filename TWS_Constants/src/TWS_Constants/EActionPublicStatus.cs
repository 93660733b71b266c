namespace TWS_Constants
{
    public enum EActionPublicStatus
    {
        PUBLIC = 0
    }
}
