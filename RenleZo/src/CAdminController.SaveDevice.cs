/*
 * Devices with no GUID get a new lowercase one. For any other device, the code finds the first
 * owner of the kind named by device.Parent that holds a device with the same GUID, replaces that
 * stored device with the incoming one, and saves the owner through its own save method. The
 * outcome goes back in a CResult, with either the device or an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelleNia;
using TWS_Constants;
using TWS_Interfaces;
using TWS_Database;
using TWS_Logger;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        public CResult<CDevice> SaveDevice(CDevice device)
        {
            var res = new CResult<CDevice>();
            try
            {
                // A device given a new GUID here is only returned, not attached to any owner or
                // saved.
                if (string.IsNullOrWhiteSpace(device.Guid))
                    device.Guid = Guid.NewGuid().ToString().ToLower();
                else
                {
                    // Parent values without a case save nothing, yet the device is still returned
                    // as Result.
                    switch (device.Parent)
                    {
                        case EGuidType.Contact:
                            // Only contacts flagged IsUser are searched, and the first one holding
                            // this GUID is used.
                            var contact = CContext.Database.Queryable<CContact>().Where(
                                c1 => c1.IsUser && c1.Devices.Any(d1 => d1.Guid == device.Guid)).FirstOrDefault();
                            // ToList copies the matches first so removal doesn't alter the
                            // sequence being enumerated; every entry with the GUID goes before one
                            // is added back.
                            foreach (var oldDevice in contact.Devices.Where(d => d.Guid == device.Guid).ToList())
                                contact.Devices.Remove(oldDevice);
                            contact.Devices.Add(device);
                            CContext.Controllers.Contacts.Save(contact, true);
                            break;
                        case EGuidType.PhoneQueue:
                            var callQueue = CContext.Database.Queryable<CPhoneQueue>().Where
                                (c => c.Device.Guid == device.Guid).FirstOrDefault();
                            // A phone queue holds a single device, so it is replaced outright
                            // rather than edited in a list.
                            callQueue.Device = device;
                            SavePhoneQueue(callQueue);
                            break;
                        case EGuidType.IntercomGroup:
                            var intercomGroup = CContext.Database.Queryable<CIntercomGroup>().Where
                                (c => c.Devices.Any(d => d.Guid == device.Guid)).FirstOrDefault();
                            // The group cases repeat the contact pattern: drop all entries with
                            // the GUID, then append the new one.
                            intercomGroup.Devices.RemoveAll(d => d.Guid == device.Guid);
                            intercomGroup.Devices.Add(device);
                            SaveIntercomGroup(intercomGroup);
                            break;
                        case EGuidType.BotsGroup:
                            var botGroup = CContext.Database.Queryable<CBotsGroup>().Where
                                (c => c.Devices.Any(d => d.Guid == device.Guid)).FirstOrDefault();
                            botGroup.Devices.RemoveAll(d => d.Guid == device.Guid);
                            botGroup.Devices.Add(device);
                            SaveBotsGroup(botGroup);
                            break;
                        case EGuidType.CallbackGroup:
                            var callbackGroup = CContext.Database.Queryable<CCallbackGroup>().Where
                                (c => c.Devices.Any(d => d.Guid == device.Guid)).FirstOrDefault();
                            callbackGroup.Devices.RemoveAll(d => d.Guid == device.Guid);
                            callbackGroup.Devices.Add(device);
                            SaveCallbackGroup(callbackGroup);
                            break;
                    }
                }
                res.Result = device;
            }
            catch (Exception ex)
            {
                // Result is not set on this path, so callers should check ErrorMessage.
                res.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return res;
        }
    }
}
