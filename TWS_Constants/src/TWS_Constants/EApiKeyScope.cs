namespace TWS_Constants
{
    public enum EApiKeyScope
    {
        Default = 0,
        Account = 1,
        Dashboard = 2,
        Server = 3
    }
}
