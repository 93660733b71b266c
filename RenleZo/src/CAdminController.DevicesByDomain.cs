/*
 * Collects the devices attached to one domain's phone queues, intercom groups, bot groups and
 * callback groups. Each device is marked with the kind of group it came from, and all are returned
 * in one array sorted by device guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenleZo
{
    using TWS_Constants;
    using TWS_Database;
    using TWS_Logger;
    using SelleNia;
    using Interfaces = TWS_Interfaces;

    public partial class CAdminController : Interfaces.IAdminController
    {
        public CDevice[] GetDevicesByDomain(string guidDomain)
        {
            try
            {
                List<CDevice> lstDevices = new List<CDevice>();
                // ToList runs the query first, so the null check on each queue's single device is
                // done in memory.
                CDevice[] devicesFromQueue = CContext.Database.Queryable<CPhoneQueue>().Where(m => m.DomainGuid == guidDomain).Select(m => m.Device).ToList().Where(d => d != null).ToArray();
                CDevice[] devicesFromIntercoms = CContext.Database.Queryable<CIntercomGroup>().Where(m => m.DomainGuid == guidDomain).Select(m => m.Devices).ToList().SelectMany(m => m).ToArray();
                CDevice[] devicesFromBots = CContext.Database.Queryable<CBotsGroup>().Where(m => m.DomainGuid == guidDomain).Select(m => m.Devices).ToList().SelectMany(m => m).ToArray();
                CDevice[] devicesFromCallbacks = CContext.Database.Queryable<CCallbackGroup>().Where(m => m.DomainGuid == guidDomain).Select(m => m.Devices).ToList().SelectMany(m => m).ToArray();
                // Parent is set on the loaded device objects themselves, recording which group
                // type each came from.
                foreach (CDevice device in devicesFromQueue)
                    device.Parent = EGuidType.PHONE_QUEUE_UNIT;
                foreach (CDevice device in devicesFromIntercoms)
                    device.Parent = EGuidType.INTERCOM_GROUP;
                foreach (CDevice device in devicesFromBots)
                    device.Parent = EGuidType.BOT_GROUP;
                foreach (CDevice device in devicesFromCallbacks)
                    device.Parent = EGuidType.CALLBACK_GROUP;
                lstDevices.AddRange(devicesFromQueue);
                lstDevices.AddRange(devicesFromIntercoms);
                lstDevices.AddRange(devicesFromBots);
                lstDevices.AddRange(devicesFromCallbacks);
                // OrderBy is stable, so devices with equal guids keep the queue, intercom, bot,
                // callback order.
                return lstDevices.OrderBy(m => m.GuidDevice).ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            // Reached only when the try block threw, so callers get null rather than an empty
            // array.
            return null;
        }
    }
}
