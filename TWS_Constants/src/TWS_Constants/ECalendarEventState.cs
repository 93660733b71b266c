namespace TWS_Constants
{
    public enum ECalendarEventState
    {
        ACCEPTED = 0,
        InProgress = 1
    }
}
