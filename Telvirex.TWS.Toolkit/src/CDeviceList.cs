/*
 * Builds CDevice objects for a domain and keeps them in the inherited generic list; the interface
 * members add nothing of their own and pass adding and supervisor registration straight to the
 * base class.
 */
using System;
using Telvirex.TWS.GenericClass;
using TWS_Database;
using TWS_Constants;


namespace Telvirex.TWS.Toolkit
{
    [Serializable]
    public partial class CDeviceList : CGenericDeviceList, IGenericDeviceList
    {
        public void Add(CDevice newDev)
        {
            base.Add(newDev);
        }

        public IGenericDevice createDevice(string szDevice, CDomain domain, 
            EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
        {
            // genericApplication is passed on by ref, so the CDevice constructor can replace the
            // caller's application object.
            IGenericDevice newDevice = new CDevice(szDevice, domain, deviceType, 
                ref genericApplication);
            this.Add(newDevice);
            return newDevice;
        }

        void IGenericDeviceList.Add(object newDev)
        {
            base.Add(newDev);
        }

        bool IGenericDeviceList.AddSupervisor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
        {
            return base.AddSupervisor(szApp, szDevice, szIpClient, iPort, iAlertType);
        }
    }
}
