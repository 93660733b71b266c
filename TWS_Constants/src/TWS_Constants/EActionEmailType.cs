namespace TWS_Constants
{
    public enum EActionEmailType
    {
        Message = 0,
        MissedCall = 1,
        NewMessage = 2,
        NewMissedCall = 3
    }
}
