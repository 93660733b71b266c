namespace TWS_Constants
{
    /// <summary>
    /// Kind of rule. STD/MODEL/ADMIN of the web service contracts is not used here.
    /// </summary>
    public enum ERuleType
    {
        Undefined = 0,
        ADMIN,
        Admin = ADMIN,
        AUTHORIZATION,
        GENERAL,
        Presence,
        rtTimeWindow,
        TYPE,
        User
    }
}
