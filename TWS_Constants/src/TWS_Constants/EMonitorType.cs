namespace TWS_Constants
{
    public enum EMonitorType
    {
        eSIPMonitor = 0,
        MONITOR_VOCAL = 1,
        TLK_MONITOR = 2,
        VTIXML_SERVER = 3
    }
}
