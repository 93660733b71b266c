using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using SelleNia;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Members of CGenericDevice that its other pieces and the monitors call but no piece holds:
    /// the lookup of the device's user, the trace of errors, and the base versions of requests
    /// that only some PBXs serve (subclasses override them).
    /// </summary>
    public partial class CGenericDevice
    {
        /// <summary>
        /// Looks up the user of the domain who owns this device number and takes the identity
        /// of the user and of the device record from there. Nothing changes when no user has it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void getMyProperties()
        {
            try
            {
                string number = m_Device;
                string domainGuid = m_domainGuid;
                CContact user = CContext.Database.Queryable<CContact>()
                    .Where(c => c.DomainGuid == domainGuid).ToList()
                    .FirstOrDefault(c => c.Devices != null && c.Devices.Any(d => d.Number == number));
                if (user != null)
                {
                    getMyProperties(user, user.Devices.First(d => d.Number == number));
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "getMyProperties");
            }
        }

        /// <summary>
        /// Takes the identity of the user and of the device record given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void getMyProperties(CContact user, CDevice device)
        {
            m_user = user;
            if (user != null)
            {
                m_UserGuid = user.Guid;
                // Same test as WebStartCTIMonitorUserOneDevice: a user whose account is disabled
                // gets no monitor.
                m_UserEnabled = !(user.IsUser && user.UserInfos != null && !user.UserInfos.Enabled);
            }
            if (device != null)
            {
                m_DeviceGuid = device.Guid;
                if (!String.IsNullOrEmpty(device.PbxLinkGuid))
                    m_cpNumber = device.PbxLinkGuid;
            }
        }

        /// <summary>
        /// The provider is given to the device by its monitor (m_provider); PBX-specific devices
        /// override this to pick one themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void getMyProvider()
        {
        }

        /// <summary>Voice mail number of the device.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getMyVoiceMail()
        {
            return m_vmNumber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ForwardUpdate()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PrepareVirtualSipDevice(CGenericDevice device)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetVirtualSipRegister()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UnsetVirtualSipRegister()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UnRegisterVirtualSip()
        {
        }

        /// <summary>
        /// Writes the error to the trace and to the event log, with the device number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void writeException(Exception ex, string source)
        {
            ClTrace.WriteLine(source + ": Error for {0}, {1}", m_Device, ex.Message);
            ClTraceEvt.WriteEvt(source + ": Error for {0}, {1}", EventLogEntryType.Error, m_Device, ex.Message, ex.Source, ex.StackTrace);
        }
    }
}
