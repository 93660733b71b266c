namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// The table of monitors by domain (CGenericMonitors), as it is published to other processes.
    /// </summary>
    public interface IGenericMonitors
    {
        IGenericMonitor getControl(string szDomain);
        bool ContainsKey(string szDomain);
        void Add(string szDomain, IGenericMonitor monitor);
    }
}
