namespace Telvirex.TWS.Server.CTI
{
    public interface IMonitor
    {
    }
}
