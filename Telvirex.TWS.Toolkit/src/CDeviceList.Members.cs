using Telvirex.TWS.GenericClass;
using TWS_Database;

namespace Telvirex.TWS.Toolkit
{
    public partial class CDeviceList
    {
        /// <summary>
        /// Device of a user (CGenericMonitor.WebStartCTIMonitorUserOneDevice): built, then added
        /// to this list, as the overload by number does.
        /// </summary>
        public IGenericDevice createDevice(CContact user, TWS_Database.CDevice device, CDomain domain, ref CGenericApplication genericApplication)
        {
            IGenericDevice newDevice = new CDevice(user, device, domain, ref genericApplication);
            this.Add(newDevice);
            return newDevice;
        }
    }
}
