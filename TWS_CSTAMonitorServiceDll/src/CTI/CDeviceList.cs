using System;
using System.Collections;
using System.Runtime.CompilerServices;

using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// The devices of a CTI monitor, keyed by number; creates the monitor's Device objects and
    /// finds a device by its monitor cross reference or by the invoke id of its monitor start.
    /// </summary>
    [Serializable]
    public class CDeviceList : CGenericDeviceList, IGenericDeviceList
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGenericDevice createDevice(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
        {
            Device device = new Device(szDevice, domain, deviceType, ref genericApplication);
            base.Add(device);
            return device;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGenericDevice createDevice(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
        {
            Device dev = new Device(user, device, domain, ref genericApplication);
            base.Add(dev);
            return dev;
        }

        /// <summary>The device with this cross reference; a null provider id matches any link.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IGenericDevice GetByCrossId(string providerId, string szCrossId)
        {
            if (szCrossId == null)
                return null;
            lock (SyncRoot)
            {
                foreach (DictionaryEntry entry in this)
                {
                    Device device = entry.Value as Device;
                    if (device != null && device.m_CrossId == szCrossId && (providerId == null || device.m_cpNumber == null || device.m_cpNumber == providerId))
                        return device;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IGenericDevice GetByInvId(long invId)
        {
            return GetByInvIdProviderId(invId, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IGenericDevice GetByInvIdProviderId(long invId, string providerId)
        {
            lock (SyncRoot)
            {
                foreach (DictionaryEntry entry in this)
                {
                    Device device = entry.Value as Device;
                    if (device != null && device.m_InvId == invId && (providerId == null || device.m_cpNumber == providerId))
                        return device;
                }
            }
            return null;
        }
    }
}
