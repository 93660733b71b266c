namespace TWS_Constants
{
    public enum EMailMessageState
    {
        DELETED = 0,
        New = 1,
        Processed = 2,
        RECEIVED_CONFIRMED = 3
    }
}
