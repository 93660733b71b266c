/*
 * Repairs users' forward and presence rules, both in response to forward and server events and in
 * a delayed sweep over every user of the known domains. All instances share static state: the
 * event sender and domain list set by the constructor, and a dictionary of users whose forward
 * events are paused. A logout server event pauses a user. Forward events for a paused user are
 * then ignored, and a later session-creation failure unpauses that user after a configurable
 * delay. When a rule verification succeeds, an update-all forward rule event for that user is sent
 * through the shared sender.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using TWS_Logger;
using Prironor.Trace;
using SelleNia;
using TWS_Database;
using TWS_Constants;

using System.Threading;
using System.Collections.Concurrent;

namespace Telvirex.TWS.ScriptService
{
    public class CManualRuleScript
    {
        /// <summary>
        /// Read lazily from the QuickDisableForwardInterval parameter on first access, with -1 in
        /// the backing field meaning not yet loaded; defaults to 2000 ms. It sets how long a user
        /// stays paused after a session-creation failure.
        /// </summary>
        public static int DisableForwardEventTimeout
        {
            get
            {
                if (_disableForwardEventTimeout == -1)
                {
                    _disableForwardEventTimeout = CContext.Controllers.Parameters.GetValue<int>("QuickDisableForwardInterval", 2000);
                }
                return CManualRuleScript._disableForwardEventTimeout;
            }
        }
        /// <summary>
        /// Loaded lazily like DisableForwardEventTimeout; the default 1000 * 60 * 3 is 180000 ms,
        /// three minutes, which is the wait before the sweep in VerifyAllUserForwards starts.
        /// </summary>
        public static int DelayVerifyAllUserForwards
        {
            get
            {
                if (_delayVerifyAllUserForwards == -1)
                {
                    _delayVerifyAllUserForwards = CContext.Controllers.Parameters.GetValue<int>("DelayVerifyAllUserForwards", 1000 * 60 * 3);
                }
                return CManualRuleScript._delayVerifyAllUserForwards;
            }
        }

        /// <summary>
        /// Blocks the calling thread for the configured delay, then checks every user of every
        /// known domain. Only users who are authorized for the CAL application, are enabled, and
        /// have a first device using TAPI or SIP are examined. If the toolkit reports that device
        /// as not registered, route rules and then presence rules are re-verified, and an update
        /// event is sent if either succeeded. Any exception ends the whole sweep and is logged.
        /// </summary>
        public void VerifyAllUserForwards()
        {
            try
            {
                Thread.Sleep(DelayVerifyAllUserForwards);

                List<string> domainGuids = new List<string>();

                List<CContact> allUsers = new List<CContact>();
                // When no domains were supplied, the list is built from every company's domains
                // and filled in place, so the shared static list keeps them for later sweeps and
                // for StartScriptOnForwardEvent.
                if ((_domainsGuidInstance == null || _domainsGuidInstance.Count == 0))
                {
                    if (_domainsGuidInstance == null)
                    {
                        _domainsGuidInstance = new List<string>();
                    }
                    CCompany[] companies = CContext.Controllers.Admin.GetCompanies();
                    if (companies != null)
                    {
                        companies.ToList().ForEach(c =>
                        {
                            _domainsGuidInstance.AddRange(
                                            CContext.Controllers.Admin.GetDomainsByCompany(c.Guid).ToList()
                                                    .Select(d => d.Guid)

                                        );
                        });
                    }
                }
                domainGuids = _domainsGuidInstance;
                if (domainGuids != null && domainGuids.Count > 0)
                {
                    domainGuids.ForEach(domain =>
                    {
                        allUsers.AddRange(
                            CContext.Controllers.Contacts.GetByDomain(domain, true)
                            );
                    });
                }
                foreach (CContact user in allUsers)
                {
                    bool cannotpingline = false;
                    bool isCorrected = false;
                    if (
                           CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.CAL, user.Guid) == true
                        && user.UserInfos != null
                        && user.UserInfos.Enabled == true
                    )
                    {
                        EProtocol userDeviceProtocole = EProtocol.NotDefined;
                        // Only the first device is considered; a user with no devices keeps
                        // NotDefined and is skipped by the protocol check below.
                        if (
                                user.Devices != null
                             && user.Devices.Count() > 0
                             && user.Devices[0] != null
                        )
                        {
                            userDeviceProtocole = user.Devices[0].Protocole;
                        }
                        if (
                                userDeviceProtocole == EProtocol.Tapi
                             || userDeviceProtocole == EProtocol.Sip
                        )
                        {
                            CDeviceInfos[] deviceInfo = CContext.Services.Toolkit(user.DomainGuid).TWS_GetDevicesState(user.DomainGuid, userDeviceProtocole, user.Devices[0].Number, user.Devices[0].Number);
                            if (deviceInfo != null && deviceInfo.Length > 0)
                            {
                                // The reported state is compared with the DeviceNotRegistered enum
                                // name case-insensitively, so only a device the toolkit reports as
                                // unregistered triggers correction.
                                if (deviceInfo[0].State.ToLower() == EServerError.DeviceNotRegistered.ToString().ToLower())
                                {
                                    // Route rules are verified first, with no object GUID and no
                                    // forward info, then presence rules after a 100 ms pause.
                                    // isCorrected ORs both results, so one success is enough to
                                    // send the update event.
                                    CResult result = CContext.Controllers.Rules.VerifyUserRulesAndPBXForwardSetAndCreate(user.Guid, user, string.Empty, null);
                                    isCorrected |= result.Ok;
                                    Prironor.Trace.ClTrace.WriteLine("[{0}] Route correction (verify): {1}", user.UserInfos.Username, result.ErrorMessage ?? string.Empty);
                                    Thread.Sleep(100);
                                    result = CContext.Controllers.Rules.VerifyUserPresenceRulesAndSet(user.Guid, user);
                                    isCorrected |= result.Ok;
                                    Prironor.Trace.ClTrace.WriteLine("[{0}] Presence correction (verify): {1}", user.UserInfos.Username, result.ErrorMessage ?? string.Empty);
                                    // Each unregistered user adds about 1.1 s of sleep to the
                                    // sweep, on top of the initial delay.
                                    Thread.Sleep(1000);
                                    if (isCorrected)
                                    {
                                        SendUpdateAllForwardRuleEvent(user.Guid);
                                    }

                                    cannotpingline = true;
                                }
                            }
                        }
                    }

                    // cannotpingline is set only when an unregistered device was found. Every
                    // other user with UserInfos, including unauthorized or disabled ones, is
                    // therefore logged as no ping.
                    if (!cannotpingline && user.UserInfos != null)
                    {
                        CLogger.Info("No ping ---> [{0}] ", user.UserInfos.Username + "| User GUID: " + user.Guid);
                    }
                }
            }

            catch (Exception E)
            {
                CLogger.Error(E);
            }

        }

        private static CGenericSocketClient _genericSendEventProvider       = null;
        private static List<string> _domainsGuidInstance                    = new List<string>();
        /// <summary>
        /// Users paused after a web API logout; only the keys matter, since the stored value is
        /// always false.
        /// </summary>
        private static ConcurrentDictionary<string, bool> _quickDisabledForwardUsers   = new ConcurrentDictionary<string, bool>();
        /// <summary>
        /// -1 marks these values as not yet loaded for the lazy properties above.
        /// </summary>
        public static int _disableForwardEventTimeout = -1;
        public static int _delayVerifyAllUserForwards = -1;


        /// <summary>
        /// The constructor writes static fields, so creating another instance replaces the sender
        /// and domain list for all instances. A null or empty domain list makes
        /// StartScriptOnForwardEvent drop every event and makes the sweep build the list from
        /// companies.
        /// </summary>
        public CManualRuleScript(CGenericSocketClient genericSendEventProvider, List<string> domainsGuidInstance)
        {
            _genericSendEventProvider  = genericSendEventProvider;
            _domainsGuidInstance       = domainsGuidInstance;
        }

        /// <summary>
        /// Accepts an untyped object. A CGenericEvent carrying genericForwardEvent is handled as a
        /// forward event; otherwise one carrying genericServerEvent is handled as a server event;
        /// anything else does nothing. Exceptions are logged, not rethrown.
        /// </summary>
        public void StartScriptOnForwardEvent(object forwardEventObject)
        {
            CGenericEvent forwardEvent = null;
            CGenericEvent serverEvent  = null;
            if (forwardEventObject is CGenericEvent && ((CGenericEvent)forwardEventObject).genericForwardEvent != null)
            {
                forwardEvent = (CGenericEvent)forwardEventObject;
            }
            else if (forwardEventObject is CGenericEvent && ((CGenericEvent)forwardEventObject).genericServerEvent != null)
            {
                serverEvent = (CGenericEvent)forwardEventObject;
            }

            string forwarDnumber = string.Empty;

            try
            {
                if (       
                        forwardEvent != null 
                    && !string.IsNullOrWhiteSpace(forwardEvent.userGuid)
                    && forwardEvent.genericForwardEvent != null
                )
                {
                    CContact foundUser = null;
                    // A user must exist, be flagged IsUser and belong to one of the known domains.
                    // With an empty domain list no lookup happens, so foundUser stays null and the
                    // next check drops the event.
                    if (_domainsGuidInstance != null && _domainsGuidInstance.Count > 0 )
                    {
                        foundUser = CContext.Database.Queryable<CContact>()
                                                    .FirstOrDefault(u => u.Guid == forwardEvent.userGuid && u.IsUser);
                        if (foundUser == null || _domainsGuidInstance.Contains(foundUser.DomainGuid) == false)
                        {
                            return;
                        }
                        else
                        {
                            forwarDnumber = foundUser.DomainGuid;
                        }
                    }
                    if (foundUser == null || foundUser.UserInfos == null || foundUser.UserInfos.Enabled == false)
                    {                        
                        
                        ClTrace.WriteLine("User was not found or user presence or forward rule manager not activated");
                        return;
                    }
                    else if(_quickDisabledForwardUsers.ContainsKey(foundUser.Guid) == true)
                    {
                        ClTrace.WriteLine("User has been verified some moment ago and should be in proper condition now!!", foundUser.Guid);
                        return;
                    }
                    else
                    {
                        
                        // Unlike the sweep, this passes the event's object GUID and forward info;
                        // the update-all event is sent only on success, and a failure is only
                        // logged.
                        CResult verifyResult = CContext.Controllers.Rules.VerifyUserRulesAndPBXForwardSetAndCreate(forwardEvent.userGuid, foundUser, forwardEvent.objectGuid, forwardEvent.genericForwardEvent.ForwardInfo);
                        if (verifyResult.Ok)
                        {
                            SendUpdateAllForwardRuleEvent(forwardEvent.userGuid);
                        }
                        else
                        {
                            
                            CLogger.Info( "Forward delete error: " + verifyResult.ErrorMessage);
                        }
                    }
                }
                if (
                                serverEvent != null
                           && !string.IsNullOrWhiteSpace(serverEvent.userGuid)
                           && serverEvent.genericServerEvent != null
                       )
                {
                    CContact user = null;
                    if (_domainsGuidInstance != null && _domainsGuidInstance.Count > 0)
                    {
                        user = CContext.Database.Queryable<CContact>()
                                                            .FirstOrDefault(u => u.Guid == serverEvent.userGuid && u.IsUser);
                        if (user == null || _domainsGuidInstance.Contains(user.DomainGuid) == false)
                        {
                            return;
                        }
                        else
                        {
                            forwarDnumber = user.DomainGuid;
                        }
                    }
                    if (user == null || user.UserInfos == null || user.UserInfos.Enabled == false)
                    {                        
                        ClTrace.WriteLine("User was not found or user presence or forward rule manager not activated");
                        return;
                    }
                    else { 
                    
                        // Message matching is case-insensitive; a null message throws here and is
                        // logged by the catch.
                        if (serverEvent.genericServerEvent.message.ToLower() == "webapilogout")
                        {
                            // Marks the user as paused; repeated logouts just overwrite the same
                            // false value.
                            _quickDisabledForwardUsers.AddOrUpdate(user.Guid, false, (key, val) => false);
                        }

                        // A session failure unpauses only a user who is already paused. It does so
                        // in a continuation that runs after DisableForwardEventTimeout, 2000 ms by
                        // default, and this method returns without waiting for it.
                        if (
                                serverEvent.genericServerEvent.message.ToLower() == "failcreatesession"
                             && _quickDisabledForwardUsers.ContainsKey(user.Guid) == true
                        )
                        {
                            bool curvalue = false;
                            Task.Delay(DisableForwardEventTimeout).ContinueWith(d => 
                            {
                                _quickDisabledForwardUsers.TryRemove(user.Guid, out curvalue);
                                CLogger.Info("Worked forward script allowed for: " + user.Guid );;
                            });
                        }
                    }
                }
            }
            catch (Exception E)
            {
                CLogger.Error(E);
            }
        }

        /// <summary>
        /// SEND UPDATEALLFORWARDRULE
        /// </summary>
        private void SendUpdateAllForwardRuleEvent(string c)
        {
            // c is used as the user GUID in both the rule event and the generic event, and the
            // event goes out through the static sender set by the most recent constructor call.
            CGenericRuleEvent forwardEvent = new CGenericRuleEvent();
            forwardEvent.UserGuid = c;
            forwardEvent.UpdateAll = true;
            CGenericEvent genericEvent = new CGenericEvent(EEventType.SomeForwardUpdateEvent, c, string.Empty, string.Empty, forwardEvent);

            _genericSendEventProvider.SendGenericEvent(genericEvent);
        }

        
    }
}
