/*
 * Detaches the devices whose GUIDs are given from every entity that references them: user
 * contacts, phone queues, intercom groups, bot groups and callback groups. Each kind of entity is
 * queried, edited in memory and then saved in turn, and any exception is reported through the
 * returned result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        public CResult DeleteDevices(String[] guidsDevices)
        {
            // A result with no ErrorMessage set signals success.
            CResult result = new CResult();

            try
            {
                var userContact = CContext.Database.Queryable<CContact>().Where(c => c.IsUser && c.Devices.Any(d => guidsDevices.Contains(d.Guid))).ToList();
                // The matching devices are first copied with ToList so the Devices collection is
                // not changed while it is being enumerated. For GUIDs {"a"}, a contact holding
                // devices a and b keeps only b.
                userContact.ForEach(c => c.Devices.Where(d => guidsDevices.Contains(d.Guid)).ToList().ForEach(d => c.Devices.Remove(d)));
                userContact.ForEach(c => CContext.Database.Update(c));

                var phonesQueue = CContext.Database.Queryable<CPhoneQueue>().Where(p => guidsDevices.Contains(p.Device.Guid)).ToList();
                // Queue entries are kept but lose their device reference instead of being removed.
                phonesQueue.ForEach(p => p.Device = null);
                phonesQueue.ForEach(PersistPhoneQueue);

                var interComGoups = CContext.Database.Queryable<CIntercomGroup>().Where(i => i.Devices.Any(d => guidsDevices.Contains(d.Guid))).ToList();
                interComGoups.ForEach(i => i.Devices.Where(d => guidsDevices.Contains(d.Guid)).ToList().ForEach(d => i.Devices.Remove(d)));
                interComGoups.ForEach(PersistIntercomGroup);

                var botsGoups = CContext.Database.Queryable<CBotsGroup>().Where(b => b.Devices.Any(d => guidsDevices.Contains(d.Guid))).ToList();
                botsGoups.ForEach(b => b.Devices.Where(d => guidsDevices.Contains(d.Guid)).ToList().ForEach(d => b.Devices.Remove(d)));
                botsGoups.ForEach(PersistBotsGroup);

                var callbackGroups = CContext.Database.Queryable<CCallbackGroup>().Where(c => c.Devices.Any(d => guidsDevices.Contains(d.Guid))).ToList();
                callbackGroups.ForEach(c => c.Devices.Where(d => guidsDevices.Contains(d.Guid)).ToList().ForEach(d => c.Devices.Remove(d)));
                callbackGroups.ForEach(PersistCallbackGroup);
            }
            catch (Exception ex)
            {
                // An exception skips all later steps, while updates already issued stay issued.
                result.ErrorMessage =  ex.Message;
                CLogger.Error(ex);
            }
               
            return result;
        }
    }
}
