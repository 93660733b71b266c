using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// A VTI device as the device list creates it.
    /// </summary>
    public interface IDevice : IGenericDevice
    {
    }
}
