using System.Collections;

using TWS_Constants;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Devices of a monitor keyed by number (a CGenericDeviceList, a sorted list), and the
    /// factory of the monitor's device class.
    /// </summary>
    public interface IGenericDeviceList : IDictionary
    {
        object GetByIndex(int index);
        void Add(object newDev);
        bool AddSupervisor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType);
        IGenericDevice createDevice(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication);
        IGenericDevice createDevice(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication);
    }
}
