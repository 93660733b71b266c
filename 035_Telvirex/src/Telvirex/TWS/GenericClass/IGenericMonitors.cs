namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// The table of monitors by domain (CGenericMonitors), as it is published to other processes.
    /// </summary>
    public interface IGenericMonitors
    {
    }
}
