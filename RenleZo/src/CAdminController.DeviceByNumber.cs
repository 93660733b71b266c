/*
 * Looks up a device by its number within one domain, searching only the kind of owner the caller
 * names. The short overload forwards to the full one with Contact as the owner kind. Each case
 * queries the shared database context for owners in the domain that hold the number and returns
 * the first matching device. The Other case chains three of these lookups. No match and any error
 * both give null.
 */
using System;
using System.Linq;
using System.Timers;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Security.Principal;
using System.Management;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using TWS_Interfaces;
using System.Windows.Forms;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDevice GetDeviceByNumber(String deviceNumber, String guidDomain)
        {
            // Because the owner kind defaults to Contact, this overload finds only devices of user
            // contacts, never those of queues or groups.
            return this.GetDeviceByNumber(deviceNumber, guidDomain, EGuidType.Contact);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDevice GetDeviceByNumber(String deviceNumber, String guidDomain, EGuidType deviceParent)
        {
            // Any exception is logged and turned into null, so callers cannot tell a failed query
            // from a number that does not exist.
            try
            {
                // Stays null when nothing matches, or when deviceParent has no case in the switch
                // below.
                CDevice device = null;
                switch (deviceParent)
                {
                    case EGuidType.Contact:
                        // Selects user contacts in guidDomain that own a device with this number,
                        // loads their device collections with ToList, then flattens them. The
                        // number filter is repeated because each contact's list also holds its
                        // other devices. If several contacts share the number, the first match in
                        // the returned order wins.
                        device = SelleNia.CContext.Database.Queryable<CContact>()
                                                              .Where(c => c.IsUser == true && c.Devices.Any(d => d.Number == deviceNumber) && c.DomainGuid == guidDomain)
                                                              .Select(c => c.Devices)
                                                              .ToList()
                                                              .SelectMany(devices => devices)
                                                              .Where(d => d.Number == deviceNumber)
                                                              .FirstOrDefault();
                        break;
                    case EGuidType.PhoneQueue:
                        // A queue has a single Device, so the match is projected straight from the
                        // query without loading any collections.
                        device = SelleNia.CContext.Database.Queryable<CPhoneQueue>()
                                                              .Where(q => q.Device.Number == deviceNumber && q.DomainGuid == guidDomain)
                                                              .Select(q => q.Device)
                                                              .FirstOrDefault();
                        break;
                    case EGuidType.AudioboosterGroup:
                        // Follows the same owner-then-flatten pattern as the contact case, over
                        // bot groups and without the IsUser condition.
                        device = SelleNia.CContext.Database.Queryable<CBotsGroup>()
                                                              .Where(c => c.Devices.Any(d => d.Number == deviceNumber) && c.DomainGuid == guidDomain)
                                                              .Select(c => c.Devices)
                                                              .ToList()
                                                              .SelectMany(devices => devices)
                                                              .Where(d => d.Number == deviceNumber)
                                                              .FirstOrDefault();
                        break;
                    case EGuidType.IntercomGroup:
                        // Follows the same pattern over intercom groups.
                        device = SelleNia.CContext.Database.Queryable<CIntercomGroup>()
                                                              .Where(c => c.Devices.Any(d => d.Number == deviceNumber) && c.DomainGuid == guidDomain)
                                                              .Select(c => c.Devices)
                                                              .ToList()
                                                              .SelectMany(devices => devices)
                                                              .Where(d => d.Number == deviceNumber)
                                                              .FirstOrDefault();
                        break;
                    case EGuidType.CallbackGroup:
                        // Follows the same pattern over callback groups.
                        device = SelleNia.CContext.Database.Queryable<CCallbackGroup>()
                                                              .Where(c => c.Devices.Any(d => d.Number == deviceNumber) && c.DomainGuid == guidDomain)
                                                              .Select(c => c.Devices)
                                                              .ToList()
                                                              .SelectMany(devices => devices)
                                                              .Where(d => d.Number == deviceNumber)
                                                              .FirstOrDefault();
                        break;
                    case EGuidType.Other:
                        // Searches in a fixed order and stops at the first hit: phone queues, then
                        // intercom groups, then user contacts. Bot groups and callback groups are
                        // not searched. Each step has its own try/catch, so an error in one step
                        // is logged and the search moves on to the next.
                        device = this.GetDeviceByNumber(deviceNumber, guidDomain, EGuidType.PhoneQueue);
                        if (device == null)
                        {
                            device = this.GetDeviceByNumber(deviceNumber, guidDomain, EGuidType.IntercomGroup);
                        }
                        if (device == null)
                        {
                            device = this.GetDeviceByNumber(deviceNumber, guidDomain, EGuidType.Contact);
                        }
                        break;
                }
                return device;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }
    }
}
