/*
 * Subclasses CGenericMonitors without adding members, so it behaves exactly like its base.
 */
namespace Telvirex.TWS.GenericClass
{
    public class CASTARIMonitors : CGenericMonitors
    {
    }
}
