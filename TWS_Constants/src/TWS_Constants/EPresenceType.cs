namespace TWS_Constants
{
    /// <summary>
    /// Source of a presence state. Values 0-2 are those of the web service contracts.
    /// </summary>
    public enum EPresenceType
    {
        NONE = 0,
        CALENDAR = 1,
        TWS = 2,
        APPLICATION,
        Automatic,
        Break,
        CAL,
        Calendar,
        calendar,
        CalendarEvent,
        DEVICE,
        EMail,
        EOF,
        EPT_CALL,
        EPT_IM,
        EPT_PBX,
        ICS,
        INSTANT,
        Internal,
        Mobile,
        MOBILE,
        ONLINE,
        PHONE,
        PORTABILITY,
        Presence,
        PRESENCE,
        Setting,
        SOCIAL,
        SOFTPHONE,
        STATUS_BUSY,
        Tws,
        // the rule editor's "None" (NONE) is what the rule engine reads as Undefined
        Undefined = NONE,
        User,
        USER,
        UserSip,
        WEAVE_MOBILE,
        Whatever
    }
}
