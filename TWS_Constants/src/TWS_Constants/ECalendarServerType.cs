namespace TWS_Constants
{
    public enum ECalendarServerType
    {
        CARDDAV = 0
    }
}
