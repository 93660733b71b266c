namespace TWS_Constants
{
    public enum EMailMessageAction
    {
        RECEIVED = 0,
        SENT = 1
    }
}
