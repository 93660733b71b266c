namespace TWS_Constants
{
    /// <summary>
    /// Database a stored record belongs to (one MongoDB database each). Values 0-4 are
    /// those of the web service contracts.
    /// </summary>
    public enum ETwsDatabase
    {
        TWS_ADMIN = 0,
        TWS_USER = 1,
        TWS_CONTACTS = 2,
        TWS_COLLABORATION = 3,
        TWS_STATS = 4,
        CloudConnectDB,
        CloudManager,
        Payment,
        technique
    }
}
