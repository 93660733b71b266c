/*
 * Keeps presence-driven and schedule-driven rule activation in step, and tells the scripts manager
 * over a socket whenever rule states change. A shared timer, started by the first instance, runs a
 * pass that flips the activation state of each rule returned for the current time. Each pass then
 * re-arms the timer for just after the next quarter hour. OnPresenceChanged takes a batch of
 * presence records keyed to the user of the first record, filters them, and activates or disables
 * that user's rules through the rules controller. Both paths end in PushRuleCALEvent, which sends
 * one edited-rule event per affected user over a socket client held in static state.
 */
using System;
using Telvirex.TWS.GenericClass;
using System.Collections.Generic;
using SelleNia;
using Telvirex.TWS.ScriptService;
using System.Threading;
using TWS_Logger;
using System.Linq;
using log = Prironor.Trace.ClTrace;
using TWS_Sockets;
using TWS_Interfaces;
using TWS_Constants;
using TWS_Database;
using TWS_ScriptRUL;

namespace PresenceRuleSync
{
    class PresenceRuleSyncService
    {
        /// <summary>
        /// Created once and shared by all instances; OnPresenceChanged asks it whether each
        /// presence record may act on rules.
        /// </summary>
        static DoublePresenceEvtsList _presenceEvents;
        /// <summary>
        /// Static, so each new instance replaces the client used by all of them; PushRuleCALEvent
        /// creates one if it is still null.
        /// </summary>
        static CGenericSocketClient MyEventsSocketClient4PushRule;
        /// <summary>
        /// Domain filter for OnPresenceChanged, where null or empty lets every domain through; each
        /// constructor call replaces it.
        /// </summary>
        static List<string> _Domains = new List<string>();
        /// <summary>
        /// Single timer shared by all instances; it stays bound to the callback of the instance
        /// that created it.
        /// </summary>
        static Timer _activationtimer;
        Dictionary<string, Object> _domUsersCache;

        public PresenceRuleSyncService(CGenericSocketClient c, List<string> domains)
        {
            try
            {
                // Only the first instance creates the event list and the timer; later instances
                // just overwrite the socket client and the domain list.
                if (_presenceEvents == null)
                {
                    _presenceEvents = new DoublePresenceEvtsList();
                }
                MyEventsSocketClient4PushRule = c;
                _Domains = domains;

                _domUsersCache = new Dictionary<string, Object>();

                if (_activationtimer == null)
                {
                    // Due time 0 runs the first pass at once; the 900000 ms (15 minute) period is
                    // only a fallback, since every callback sets the next due time itself.
                    _activationtimer = new Timer(this.ActivationTimerCallback, null, 0, 900000);
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        public void StopRefreshTimer()
        {
            if (_activationtimer != null)
            {
                // An infinite due time and period stop the timer before Dispose without a last
                // run. The field is not cleared, so a callback already in flight still finds a
                // non-null timer and calls Change on it.
                _activationtimer.Change(Timeout.Infinite, Timeout.Infinite);
                _activationtimer.Dispose();
            }
        }

        private void ActivationTimerCallback(Object callback)
        {
            // The start time is taken before the pass so the rule query and the run-length check
            // below both use it.
            DateTime now = DateTime.Now;
            // désactivation des règles
            DisableRulesOnTimeInterval(now);

            System.DateTime finished = DateTime.Now;
            // This counts seconds past the hour (minutes times 60 plus seconds),
            // so dividing by 900 gives the position inside the current fifteen-minute slot.
            int secondsPastHour = finished.Minute * 60 + finished.Second;
            int secondsIntoQuarter = secondsPastHour % 900;

            // Example: a pass ending at 10:07:30 gives 450 seconds into the quarter, so
            // delaySeconds is 450 and, with the ten extra seconds below, the next run is due at
            // 10:15:10. Ending exactly at 10:15:00 gives 0 into the quarter and a full 900-second
            // wait. A pass lasting 15 minutes or more sets the delay to 0.
            int delaySeconds = (finished - now).TotalMinutes >= 15 ? 0 : 900 - secondsIntoQuarter;
            // The extra ten or fifteen seconds move the next run just past the quarter-hour
            // boundary; Change keeps the 15 minute period, but each run replaces the due time
            // again.
            if (_activationtimer == null) _activationtimer = new Timer(this.ActivationTimerCallback, null, (delaySeconds + 15) * 1000, 900000);
            else _activationtimer.Change((delaySeconds + 10) * 1000, 900000);
        }

        /// <summary>
        /// Flips each returned rule's activation state, then pushes one update per distinct user.
        /// An exception at any point skips the remaining rules and all pushes, since the push loop
        /// runs after the toggles inside the same try.
        /// </summary>
        private void DisableRulesOnTimeInterval(DateTime now)
        {
            List<string> userGuids = new List<string>();
            try
            {
                CResult<CRule[]> result = CContext.Controllers.Rules.GetAllRulesToActivateOrNotWithGoodOrBadDateTimeInterval(now);
                if (result.Ok && result.Result != null && result.Result.Length > 0)
                {
                    log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19674), result.Result.Length);
                    result.Result.ToList().ForEach(delegate (CRule r)
                    {
                        // States other than Active and Inactive fall through to Active.
                        ERuleActivationState state = ERuleActivationState.Active;

                        if (r.ActivationState == ERuleActivationState.Inactive)
                        {
                            state = ERuleActivationState.Active;
                        }
                        else if (r.ActivationState == ERuleActivationState.Active)
                        {
                            state = ERuleActivationState.Inactive;
                        }

                        SelleNia.CContext.Controllers.Rules.SetActivationState(TWS_Constants.CTwsApplicationsGuids.CAL, string.Empty, r.UserGuid, r.Guid, state);

                        // récupération + enregistrement de tous les uuid de regles updated pour un push socket
                        if (!userGuids.Contains(r.UserGuid)) userGuids.Add(r.UserGuid);
                    });
                }


                if (userGuids != null && userGuids.Count > 0)
                {
                    userGuids.ForEach(item =>
                    {
                        PushUserGuidToCAL(item);
                    });
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Only application and user presences carry the user's guid in ObjectGuid; any other type
        /// yields an empty string, which makes OnPresenceChanged skip every record of the batch.
        /// </summary>
        private string GetEventUserGuid(CGenericPresence presence)
        {
            string ret = string.Empty;
            if (presence.PresenceType == EPresenceType.APPLICATION || presence.PresenceType == EPresenceType.USER)
            {
                ret = presence.ObjectGuid;
            }

            return ret;
        }

        private void PushUserGuidToCAL(string userUuid)
        {
            PushRuleCALEvent(userUuid, string.Empty);
        }


        /// <summary>
        /// Expects a CGenericPresence[]; any other state, including null, returns without work. The
        /// user guid comes from the first record and is used for every record, so the whole batch
        /// acts on one user. Successful rule changes only set pushNeeded, and a single event is
        /// pushed after the loop.
        /// </summary>
        public void OnPresenceChanged(object state)
        {
            CGenericPresence[] presences = null;

            CContact subscriberdomuser = null;
            CContact oldsubscriberdomuser = null;

            int instantInt = 0;
            string userguid = string.Empty;

            bool isAuthorizedToRUL = false;
            bool oldIsAuthorizedToRUL = false;
            bool isAuthorizedToCAL = false;
            bool oldIsAuthorizedToCAL = false;

            bool pushNeeded = false;
            try
            {
                if (state is CGenericPresence[])
                {
                    presences = (CGenericPresence[])state;
                }
                else
                {
                    return;
                }

                if (presences != null && presences.Length > 0)
                {
                    userguid = GetEventUserGuid(presences[0]);
                    log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19696), presences.Length, userguid);
                }
                // On parcours les évènements, on récupère le status DND ou busy et on passe les règles à ce statut
                for (int i = 0; presences != null && i < presences.Length; i++)
                {
                    
                    CGenericPresence p = presences[i];

                    // A record passes only if its Updated value matches the looked-up marker, or
                    // if it is an application record with blank Updated that follows a user record
                    // in a batch of more than one.
                    if (p.Updated != LocalizedStrings.StringLookup.DsHyLvDxOg(19772) && !(presences[0].PresenceType == EPresenceType.USER && presences.Length > 1 && p.PresenceType == EPresenceType.APPLICATION && string.IsNullOrWhiteSpace(p.Updated)))
                    {
                        log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19778));
                        // create, edit, or delete we do nothing
                        continue;
                    }

                    if (!_presenceEvents.Authorized(p))
                    {
                        log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19818), p.PresenceType, p.StatusBusy);
                        continue;
                    }

                    log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19934), p.PresenceType, p.StatusBusy);
                    if (string.IsNullOrWhiteSpace(userguid))
                    {
                        log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19990));
                        // no user guid no push -rule can be triggered
                        continue;
                    }

                    // Because userguid never changes inside the loop, the contact and both
                    // authorization results are reused once a record has finished the loop body.
                    // Records that leave early with continue don't fill this cache, so the next
                    // record looks them up again.
                    if (oldsubscriberdomuser != null && oldsubscriberdomuser.Guid == userguid)
                    {
                        subscriberdomuser = oldsubscriberdomuser;
                        isAuthorizedToRUL = oldIsAuthorizedToRUL;
                        isAuthorizedToCAL = oldIsAuthorizedToCAL;
                    }
                    else
                    {
                        subscriberdomuser = CContext.Database.Queryable<CContact>().FirstOrDefault(t => t.Guid == userguid);
                        if(subscriberdomuser == null)
                        {
                            log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19990));
                            // no user guid no push -rule can be triggered
                            continue;
                        }

                        isAuthorizedToRUL = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.RUL, userguid);
                        isAuthorizedToCAL = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.CAL, userguid);
                    }
                    

                    // A null or empty domain list turns this filter off.
                    if (_Domains != null && _Domains.Count > 0 && !_Domains.Contains(subscriberdomuser.DomainGuid))
                    {
                        // on client side we don't need to receive other domains users events dont really need
                        // to check because filter already applied on EventService server side
                        log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(20008), subscriberdomuser.DomainGuid);
                        continue;
                    }

                    instantInt = CContext.Controllers.Rules.GetInstantIntByPresenceString(p.PresenceType, p.StatusBusy);
                    int ePS_BUSYInstantInt = CContext.Controllers.Rules.GetInstantInt(EPresenceType.USER, ETWSState.BUSY);
                    // The user needs either the RUL or the CAL application before any rule is
                    // changed.
                    if (!isAuthorizedToRUL && !isAuthorizedToCAL)
                    {
                        log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(20090));
                        continue;
                    }

                    // we get the instantint to convert detailed presence statusbusy into a more detailed value afterwards
                    if (instantInt < 0)
                    {
                        log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(20138));
                        continue;
                    }

                    if (p.PresenceType == EPresenceType.APPLICATION)
                    {
                        // An accepted application record disables rules for its instant value
                        // instead of activating them, and always moves on to the next record,
                        // whether or not the disable succeeded.
                        if (p.Status == ECalendarEventState.ACCEPTED.ToString())
                        {
                            if (CContext.Controllers.Rules.DisableUserRulesOnPresence(userguid, instantInt).Ok)
                            {
                                log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(20180));
                                pushNeeded = true;
                            }
                            continue;
                        }
                    }

                    int ePS_ACCEPTEDInstantInt = CContext.Controllers.Rules.GetInstantInt(EPresenceType.USER, ETWSState.ACCEPTED);
                    // The third argument is true only when the presence maps to the user ACCEPTED
                    // instant value and its Status matches the looked-up text.
                    if (CContext.Controllers.Rules.ActivateRulesOnPresence(userguid, instantInt, instantInt == ePS_ACCEPTEDInstantInt && p.Status == LocalizedStrings.StringLookup.DsHyLvDxOg(20230)).Ok)
                    {
                        pushNeeded = true;

                    }

                    // line update
                    
                    oldsubscriberdomuser = subscriberdomuser;
                    // These are stored only when a record reaches this point, and they feed the
                    // reuse check near the top of the loop.
                    oldIsAuthorizedToRUL = isAuthorizedToRUL;
                    oldIsAuthorizedToCAL = isAuthorizedToCAL;
                }

                // One push per batch, sent only if at least one controller call returned Ok.
                if (presences != null && presences.Length > 0 && !string.IsNullOrEmpty(userguid) && pushNeeded)
                {
                    PushRuleCALEvent(userguid, string.Empty);
                }
            }
            catch (Exception ex)
            {
                // The message goes to the trace log and the full exception to the error log.
                log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(20266), ex.Message);
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Wraps a rule event with UpdateAll set in an EVENT_EDITED event for the user, so the
        /// receiver refreshes all of that user's rules. id is only used in the log line, and NONE
        /// is returned on every path shown.
        /// </summary>
        private EError PushRuleCALEvent(string userUuid, string id)
        {
            EError ret = EError.NONE;

            if (MyEventsSocketClient4PushRule == null)
            {
                // Created lazily when no instance supplied a client; it is kept in the static
                // field and reused by later pushes.
                MyEventsSocketClient4PushRule = new CGenericSocketClient(LocalizedStrings.StringLookup.DsHyLvDxOg(5470), null, false, true, ESocketServerType.SCRIPTS_MANAGER, null, 0);
            }

            CGenericRuleEvent data = new CGenericRuleEvent();
            data.UserGuid = userUuid;
            data.UpdateAll = true;
            CGenericEvent evt = new CGenericEvent(EEventType.EVENT_EDITED, userUuid, string.Empty, string.Empty, data);

            MyEventsSocketClient4PushRule.SendGenericEvent(evt);

            log.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(20296), userUuid, id);

            return ret;
        }
    }
}
