namespace TWS_Constants
{
    public enum EEventReason
    {
        NONE = 0,
        AFTER_FAILURE = 1,
        AFTER_LEAVE = 2,
        EER_EventBlind = 3,
        EER_None = 4,
        EEventReason_Complete = 5,
        EEventReason_Normal = 6,
        FORCE_SYNCHRONIZATION = 7,
        MSG_OK = 8,
        RESET_DEVICE = 9
    }
}
