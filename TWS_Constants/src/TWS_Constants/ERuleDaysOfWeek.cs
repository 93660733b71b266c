namespace TWS_Constants
{
    /// <summary>
    /// Day of the week of a rule's time window, Sunday first as in System.DayOfWeek.
    /// </summary>
    public enum ERuleDaysOfWeek
    {
        sun = 0,
        mon = 1,
        tue = 2,
        wed = 3,
        thur = 4,
        fri = 5,
        sat = 6
    }
}
