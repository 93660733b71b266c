using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Database;

namespace Telvirex.TWS.Toolkit
{
    /// <summary>
    /// The constructors the device list calls: a device by number (StartSIPMonitor) and a
    /// user's device (monitoring by user). Both leave the set-up to CGenericDevice.
    /// </summary>
    public partial class CDevice
    {
        /// <summary>Start of the trace lines of StartMonitor; {0} is the device number.</summary>
        private const string MDebugPrefix = "Toolkit - CDevice - StartMonitor - device={0} ";

        public CDevice(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
            : base(szDevice, domain, deviceType, ref genericApplication)
        {
        }

        public CDevice(CContact user, TWS_Database.CDevice device, CDomain domain, ref CGenericApplication genericApplication)
            : base(user, device, domain, ref genericApplication)
        {
        }
    }
}
