namespace TWS_Constants
{
    public enum ECallLogType
    {
        All = 0,
        IncomingCalls = 1,
        MissedCalls = 2,
        OutgoingCalls = 3
    }
}
