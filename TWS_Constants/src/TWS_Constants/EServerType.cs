namespace TWS_Constants
{
    /// <summary>
    /// Kind of outside server (mail, calendar, collaboration, directory...).
    /// </summary>
    public enum EServerType
    {
        CALENDAR,
        CazaRealtimeServer,
        Cloud_Exchange2010,
        Collaboration,
        EMAIL,
        ERP_HOOK,
        EXCHANGE2007,
        EXCHANGE2010,
        ExchangeServer,
        FAX,
        GOOGLEAPPS,
        LDAPServer,
        NOTES,
        Ovise,
        SALESFORCE,
        SMS,
        WIKI,
        Zimbra,
        ZIMBRA
    }
}
