namespace Telvirex.TWS.Server
{
    /// <summary>
    /// A server monitor as the application object keeps it (CApplication.m_Monitor).
    /// </summary>
    public interface IMonitor
    {
    }
}
