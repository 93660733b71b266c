/*
 * Defines a two-value connection selector and two delegate types with the same sender and
 * VTIMonitorEventArgs signature.
 */
namespace Telvirex.TWS.Server.VTI
{
    public enum EConnectionNumber
    {
        Connection1,
        Connection2,
        /// <summary>
        /// Aliases share values with Connection1 (0) and Connection2 (1), so either name parses and
        /// compares equal.
        /// </summary>
        c1 = Connection1,
        c2 = Connection2
    }

    public delegate void VTIMonitorEventHandler(object sender, VTIMonitorEventArgs e);
    public delegate void VTIMonitorEventCallBack(object sender, VTIMonitorEventArgs e);
}
