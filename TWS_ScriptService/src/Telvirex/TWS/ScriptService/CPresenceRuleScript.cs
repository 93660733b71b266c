/*
 * Switches users' rules on or off from two triggers: presence arrays passed to
 * ActivateRulesOnPresence, and a shared 15-minute timer that toggles rules whose schedule interval
 * starts or ends at the current time. Both paths change rule states through the rules controller
 * in CContext, then send one ModifyRule event per affected user through a socket client held in a
 * static field. The event client, accepted domain list, duplicate-presence filter and timer are
 * static, so all instances share them, and each new constructor call replaces the client and the
 * domain list. The timer fires once immediately on creation and re-aligns itself to the quarter
 * hour after each run; Stop halts and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq;
using System.Threading;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

using TWS_Logger;
using Prironor.Trace;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using TWS_Sockets;

namespace Telvirex.TWS.ScriptService
{
    /// <summary>
    /// Manage activation or not of rules of user.
    /// 
    /// Rules are activated or disabled:
    ///  - on presence events received for a user
    ///  - every 15 minutes, for rules whose schedule date interval begins or ends
    /// 
    /// A rule modification event is sent for each concerned user.
    /// </summary>
    /// <category>Rules</category>
    internal class CPresenceRuleScript
    {
        private Dictionary<string, object> _dicList = null;
        /// <summary>
        /// Shared sender of ModifyRule events; set by the constructor, or created on demand in
        /// SendRuleActivationEvents when it is still null.
        /// </summary>
        private static CGenericSocketClient _genericSendEventProvider = null;
        /// <summary>
        /// Domain guids handled by this instance; when null or empty, ActivateRulesOnPresence lets
        /// contacts from any domain through.
        /// </summary>
        private static List<string> _domainsGuidInstance = new List<string>();
        /// <summary>
        /// Filter created once for the process; ActivateRulesOnPresence asks it whether each
        /// presence may be processed.
        /// </summary>
        private static DoublePresenceEvtsList _verificationDblePresList;
        /// <summary>
        /// Single schedule timer created by the first constructor call and re-armed from its own
        /// callback after each run.
        /// </summary>
        private static System.Threading.Timer _timerRulesDate;

        /// <summary>
        /// Initialize the event sender, the accepted domains and the schedule timer
        /// </summary>
        public CPresenceRuleScript(
                CGenericSocketClient genericSendEventProvider
                , List<string> domainsGuidInstance )
        {
            // Failures during construction are only logged, so the object is still created even if
            // a step throws.
            try
            {
                // The null checks keep one filter and one timer for the whole process, while the
                // sender and the domain list are overwritten by every new instance.
                if (_verificationDblePresList == null)
                    _verificationDblePresList = new DoublePresenceEvtsList();
                
                _genericSendEventProvider = genericSendEventProvider;
                _domainsGuidInstance = domainsGuidInstance;
                _dicList = new Dictionary<string, object>();

                // A due time of 0 runs the first schedule check right away on a pool thread;
                // 900000 ms is the 15-minute period, which TimerRulesDateElapsed later re-aligns.
                if (_timerRulesDate == null)
                    _timerRulesDate = new System.Threading.Timer(
                                        TimerRulesDateElapsed
                                        , null
                                        , 0
                                        , 900000);       // 15 minutes range

            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
        }


        /// <summary>
        /// Stopping the common timer.
        /// </summary>
        public void Stop()
        {
            if (_timerRulesDate != null)
            {
                // Setting both times to Infinite stops further callbacks before Dispose; since the
                // timer is static, this ends the schedule for every instance.
                _timerRulesDate.Change(Timeout.Infinite, Timeout.Infinite);
                _timerRulesDate.Dispose();
            }
        }
        
        /// <summary>
        /// Runs the schedule check, then re-arms the timer so the next tick falls a few seconds
        /// after the next quarter-hour boundary of the clock.
        /// </summary>
        private void TimerRulesDateElapsed(object sender)
        {
            DateTime dtBeginLaunch = DateTime.Now;
            ActivateOrNotRulesWithGoodorBadDateTimeInterval(dtBeginLaunch);
            DateTime dtEndLaunch = DateTime.Now;
            // Seconds since the start of the hour; taking it modulo 900 gives the position inside
            // the current quarter hour, from 0 to 899.
            int secondOnActualHour = ((dtEndLaunch.Minute * 60) + dtEndLaunch.Second);
            int knownRemainingSecondOnActual15Minutes = secondOnActualHour % 900;
            double totalMinutesForCalculation = (dtEndLaunch - dtBeginLaunch).TotalMinutes;
            // Example: a run ending at 10:07:30 gives 450 seconds into the hour, 450 % 900 = 450,
            // so 450 seconds remain; a run lasting 15 minutes or more gives 0 instead.
            int knownRemainingSecondforTimer = totalMinutesForCalculation < 15 ? 900 - knownRemainingSecondOnActual15Minutes : 0;
            int timerSchedule;
            // A new timer gets a 15-second margin past the boundary; the existing one gets 10
            // seconds, so 450 remaining seconds become Change(460000, 900000) and the next tick
            // comes at 10:15:10.
            if (_timerRulesDate == null)
            {
                timerSchedule = (knownRemainingSecondforTimer + 15) * 1000;
                _timerRulesDate = new System.Threading.Timer(
                                        TimerRulesDateElapsed
                                        , null
                                        , timerSchedule
                                        , 900000);       // 15 minutes range
            }
            else
            {
                timerSchedule = (knownRemainingSecondforTimer + 10) * 1000;
                _timerRulesDate.Change(timerSchedule, 900000);
            }
        }

        /// <summary>
        /// Gets the rules whose date interval begins or ends at now, flips each one's state,
        /// collects the distinct user guids, and only after all states are set sends one event per
        /// user.
        /// </summary>
        private void ActivateOrNotRulesWithGoodorBadDateTimeInterval(DateTime now)
        {
            CResult<CRule[]> rules;
            List<string> userGuids = new List<string>();
            try
            {
                rules = CContext.Controllers.Rules.GetAllRulesToActivateOrNotWithGoodOrBadDateTimeInterval(now);
                if (rules.Ok && rules.Result != null &&  rules.Result.Length > 0)
                {
                    ClTrace.WriteLine(@"{0} found", rules.Result.Length);
                    List<CRule> rulesList = rules.Result.ToList<CRule>();
                    rulesList.ForEach(r =>
                    {
                        // Starting from RuleEnable means a rule in any state other than Enable or
                        // Disable is set to enabled; Disable becomes Enable, and Enable becomes
                        // Disable.
                        ERuleActivationState state = ERuleActivationState.RuleEnable;
                        if (r.ActivationState == ERuleActivationState.RuleDisable)
                            state = ERuleActivationState.RuleEnable;
                        else if (r.ActivationState == ERuleActivationState.RuleEnable)
                            state = ERuleActivationState.RuleDisable;
                        // The state change is recorded under the CAL application guid, with an
                        // empty second argument.
                        CContext.Controllers.Rules.SetActivationState(CTwsApplicationsGuids.CAL, string.Empty, r.UserGuid, r.Guid, state);
                        // The Contains check keeps one entry per user, so a user with several
                        // toggled rules gets a single event.
                        if (!userGuids.Contains(r.UserGuid))
                            userGuids.Add(r.UserGuid);
                    });
                }
                // If the controller call or any state change throws, the catch logs it and no
                // events are sent, even for users already collected.
                if(userGuids != null)
                {
                    if (userGuids.Count > 0)
                        userGuids.ForEach(u => SendRuleActivationEvents(u, string.Empty));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Only User and UserSip presences yield their ObjectGuid; any other type returns an empty
        /// string, which ActivateRulesOnPresence treats as no user.
        /// </summary>
        private string GetUserGuidFromPresence(CGenericPresence presence)
        {
            string userGuid = string.Empty;
            if (presence.PresenceType == EPresenceType.User || presence.PresenceType == EPresenceType.UserSip)
                userGuid = presence.ObjectGuid;
            return userGuid;
        }

        /// <summary>
        /// Runs the controller's rule and PBX forward verification for every user authorized for
        /// CAL, pausing 300 ms between users; the first exception is logged and stops the loop.
        /// </summary>
        private void MasterVerificationActiveRules()
        {
            try
            {
                string[] calUsersGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(CTwsApplicationsGuids.CAL, EGuidType.CompleteObject);
                foreach (string u in calUsersGuids)
                {
                    CContext.Controllers.Rules.VerifyUserRulesAndPBXForwardSetAndCreate(u, null, string.Empty, null);
                    System.Threading.Thread.Sleep(300);
                }

            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Activates or disables the rules of the user concerned by the received presences
        /// </summary>
        /// <param name="objPresences"></param>
        /// <category>Rules</category>
        public void ActivateRulesOnPresence(object objPresences)
        {
            try
            {
                CGenericPresence[] presences = null;
                // Any argument that is not a CGenericPresence[] makes the method return without
                // doing anything.
                if (objPresences is CGenericPresence[])
                    presences = objPresences as CGenericPresence[];
                else
                    return;
                string userGuid = string.Empty;
                if (presences != null && presences.Length > 0)
                {
                    // The user guid comes only from the first presence and is applied to every
                    // element; if the first is not a user presence, each element later stops at
                    // the "no user" check.
                    userGuid = GetUserGuidFromPresence(presences[0]);
                    ClTrace.WriteLine(@"presence.length = {0} - userguid={1}", presences.Length, userGuid);
                }
                // concernedContact and the two concerned flags cache the last contact and its CAL
                // and RUL authorizations, so later presences for the same user skip the database
                // and authorization lookups.
                CContact concernedContact = null;
                bool isAuthorizedForCAL = false;
                bool isAuthorizedForRUL = false;
                bool concernedAuthorizedForCAL = false;
                bool concernedAuthorizedForRUL = false;
                bool rulesWasActivated = false;
                for (int i = 0; presences != null && i < presences.Length; i++)
                {
                    CGenericPresence currentPresence = presences[i];
                    // Presences whose Updated is not "1" are skipped, unless the array starts with
                    // UserSip, holds more than one element, and this element is also UserSip with
                    // a non-blank Updated value.
                    if (currentPresence.Updated != "1")
                    {
                        //wait and see beyond the next...
                        if (presences[0].PresenceType == EPresenceType.UserSip && presences.Length > 1 && currentPresence.PresenceType == EPresenceType.UserSip && !string.IsNullOrWhiteSpace(currentPresence.Updated))
                        {
                            //okay next...
                        }
                        else
                        {
                            ClTrace.WriteLine("no presence update");
                            continue;
                        }
                    }
                    // Presences the shared filter rejects are only traced and take no part in rule
                    // changes.
                    if (!_verificationDblePresList.Authorized(currentPresence))
                        ClTrace.WriteLine("DblePresList not authorized - pres.Type={0} - status={1}", currentPresence.PresenceType, currentPresence.StatusBusy);
                    else
                    {
                        ClTrace.WriteLine("pres.Type={0} - status={1}", currentPresence.PresenceType, currentPresence.StatusBusy);
                        if (string.IsNullOrWhiteSpace(userGuid))
                        {
                            ClTrace.WriteLine("no user");
                            continue;
                        }
                        CContact contact;
                        if (concernedContact != null && concernedContact.Guid == userGuid)
                        {
                            contact = concernedContact;
                            isAuthorizedForRUL = concernedAuthorizedForRUL;
                            isAuthorizedForCAL = concernedAuthorizedForCAL;
                        }
                        else
                        {
                            // Cache miss: loads the contact by guid and queries both
                            // authorizations; an unknown contact skips the presence.
                            contact = CContext.Database.Queryable<CContact>().FirstOrDefault((CContact obj) => obj.Guid == userGuid);
                            if (contact == null)
                            {
                                ClTrace.WriteLine("no user");
                                continue;
                            }
                            isAuthorizedForRUL = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.RUL, userGuid);
                            isAuthorizedForCAL = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.CAL, userGuid);
                        }
                        // With a non-empty domain list, contacts from other domains are traced and
                        // skipped.
                        if (_domainsGuidInstance != null && _domainsGuidInstance.Count > 0 && !_domainsGuidInstance.Contains(contact.DomainGuid))
                            ClTrace.WriteLine("domain {0} rejected because of instance", contact.DomainGuid);
                        else
                        {
                            // The user needs at least one of the RUL or CAL authorizations to have
                            // rules changed.
                            if (!isAuthorizedForRUL && !isAuthorizedForCAL)
                            {
                                ClTrace.WriteLine("no rules and no caller");
                                continue;
                            }
                            int rulesListInstant = CContext.Controllers.Rules.GetInstantIntByPresenceString(currentPresence.PresenceType, currentPresence.StatusBusy);
                            // A negative instant means the presence type and busy status match no
                            // rule instant, so nothing changes.
                            if (rulesListInstant < 0)
                                ClTrace.WriteLine("presence dont exist");
                            else
                            {
                                // A calendar event in progress disables the user's rules for that
                                // instant; every other presence activates them.
                                if (currentPresence.PresenceType == TWS_Constants.EPresenceType.CalendarEvent && currentPresence.Status == Enum.GetName(typeof(ECalendarEventState), ECalendarEventState.InProgress))
                                {
                                    if (CContext.Controllers.Rules.DisableUserRulesOnPresence(userGuid, rulesListInstant).Ok)
                                    {
                                        ClTrace.WriteLine("CALENDAR event disabled");
                                        rulesWasActivated = true;
                                    }
                                }
                                else
                                {
                                    if (CContext.Controllers.Rules.ActivateRulesOnPresence(userGuid, rulesListInstant).Ok)
                                        rulesWasActivated = true;
                                    // The contact is cached after the activation call whether or
                                    // not it succeeded; the calendar branch does not update the
                                    // cache.
                                    concernedContact = contact;
                                    concernedAuthorizedForRUL = isAuthorizedForRUL;
                                    concernedAuthorizedForCAL = isAuthorizedForCAL;
                                }
                            }
                        }
                    }
                }
                // At most one event is sent per call, and only when some controller call returned
                // Ok.
                if (presences != null && presences.Length > 0 && !string.IsNullOrEmpty(userGuid) && rulesWasActivated)
                    SendRuleActivationEvents(userGuid, string.Empty);
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("Exception:{0}", e.Message);
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Builds a ModifyRule event for the user with UpdateAll set, so it covers the user's rules
        /// as a whole; ruleGuid is only written to the trace, and the result is always Success.
        /// </summary>
        private EError SendRuleActivationEvents(string userGuid, string ruleGuid)
        {
            EError error = EError.Success;
            // A client is created here only when none was supplied, so events can be sent even if
            // the constructor received null.
            if (_genericSendEventProvider == null) _genericSendEventProvider = new CGenericSocketClient("4BCBA9C6-0003-ffff-ffff-ffffffffffff", null, false, true, ESocketServerType.Event);
            CGenericRuleEvent info = new CGenericRuleEvent();
            info.UserGuid = userGuid;
            info.UpdateAll = true;
            CGenericEvent evt = new CGenericEvent(EEventType.ModifyRule, userGuid, string.Empty, string.Empty, info);
            _genericSendEventProvider.SendGenericEvent(evt);
            ClTrace.WriteLine("(userGuid={0}, ruleGuid={1}) - event SENT", userGuid, ruleGuid);
            return error;
        }


    }
}
