/*
 * Loads rules and profiles and fills in the data a rule needs before it is used. EnrichRules
 * attaches the contacts and media files a rule points to, fetching each kind with one database
 * query. It then passes every rule through NormalizeRuleSchedule to fill in its date, hour and day
 * flags, and for the ADMIN type it also loads each ADMIN rule's authorization entries.
 * LoadProfileWithRules may first drop AUTHORIZATION rules from all of the user's profiles, holding
 * the lock from GetSyncRoot while it does so. It then sorts the rules, brings the stored profile's
 * RulesGuids in line with them, and splits the rules into active and disabled lists with matching
 * activation states.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Linq;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using Telvirex.TWS.GenericClass;
using TWS_GenericServicesClass;
using Resources = TWS_Localizing.Properties.Resources;
using TWS_Logger;
using System.Reflection;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace RalvaNex
{
    public partial class CRulesController : IRulesController
    {
        #region RULES

        /// <summary>
        /// add default parameters for rule use
        /// </summary>
        /// <param name="rule">rule to set default for days</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NormalizeRuleSchedule(CRule rule)
        {
            // An unfiltered rule is reset to the full date, time and day range; a filtered rule
            // keeps its bounds and only has its three sub-flags worked out from them.
            if (!rule.IsDateFiltered)
            {
                rule.DateStart = CRuleRangeDate.DateMin;
                rule.DateEnd = CRuleRangeDate.DateMax;
                rule.TimeStart = CRuleRangeDate.TimeMinInMSecond;
                rule.TimeEnd = CRuleRangeDate.TimeMaxInMSecond;
                rule.Days = CRuleRangeDate.GetAllDaysOfWeek();
            }
            else
            {
                // The range counts as unfiltered only when both bounds sit at the extremes, so
                // DateStart = DateMin with any DateEnd earlier than DateMax sets the flag.
                if (rule.DateEnd == CRuleRangeDate.DateMax && rule.DateStart == CRuleRangeDate.DateMin)
                {
                    rule.IsRangeDateFiltered = false;
                }
                else
                {
                    rule.IsRangeDateFiltered = true;
                }

                if (rule.TimeEnd == CRuleRangeDate.TimeMaxInMSecond && rule.TimeStart == CRuleRangeDate.TimeMinInMSecond)
                {
                    rule.IsHourFiltered = false;
                }
                else
                {
                    rule.IsHourFiltered = true;
                }

                // A null Days list is treated as every day, which then makes IsDayFiltered false
                // below.
                if (rule.Days == null)
                    rule.Days = CRuleRangeDate.GetAllDaysOfWeek();

                // Day filtering is off only when every entry is a defined ERuleDaysOfWeek value
                // and every day from GetAllDaysOfWeek is present; a list missing one day, or
                // holding an undefined value, counts as filtered, while duplicates change nothing.
                if (rule.Days != null && rule.Days.All(r => Enum.IsDefined(typeof(ERuleDaysOfWeek), r)) && CRuleRangeDate.GetAllDaysOfWeek().All(r => rule.Days.Contains(r)))
                {
                    rule.IsDayFiltered = false;
                }
                else
                {
                    rule.IsDayFiltered = true;
                }
            }

            // TimeStart and TimeEnd are added as seconds to today's midnight, so a TimeStart of
            // 3600 gives today at 01:00 before the local-time conversion.
            rule.TimeStartDate = DateTime.Now.Date.AddSeconds(rule.TimeStart).ToLocalTime();
            rule.TimeEndDate = DateTime.Now.Date.AddSeconds(rule.TimeEnd).ToLocalTime();

            rule.ForwardTypeShort = CRuleForwardAction.GetForwardTypeShort(rule.ForwardType);
            rule.ForwardTypeOrigin = CRuleForwardAction.GetForwardTypeOrigin(rule.ForwardType);
            // Clearing both flags leaves a freshly normalized rule with no pending save or delete.
            rule.ToBeDeleted = false;
            rule.ToBeSaved = false;
        }

        /// <summary>
        /// Corrects values of rules for all filters
        /// </summary>
        /// <param name="rules">rules to correct</param>
        /// <param name="ruleType">rule type that is concerned</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnrichRules(CRules rules, ERuleType ruleType = default(ERuleType))
        {
            // A null or empty collection is left untouched.
            if (rules != null && rules.Count > 0)
            {
                rules.ForEach(r => r.Label = Resources.ChangeFacultativeRuleLabelFromDomain(r.DomainGuid, r.Label));

                // contact filtered
                var guidsPeople = (from r in rules where r.IsContactFiltered select r.GuidOfRuleParameter).Union((from ruleF in rules where ruleF.IsContactFiltered from f in ruleF.Filters where !string.IsNullOrEmpty(f.GuidPerson) select f.GuidPerson).Concat(from ruleC in rules where ruleC.IsContactFiltered from f in ruleC.FiltersCommon where !string.IsNullOrEmpty(f.GuidPerson) select f.GuidPerson)).Distinct();

                // guidsPeople holds the parameter GUID of each contact-filtered rule plus every
                // non-empty GuidPerson from its Filters and FiltersCommon, with duplicates
                // removed; it is a lazy query, evaluated each time it is enumerated.
                IEnumerable<CContact> people;

                if (guidsPeople != null && guidsPeople.ToList().Count() > 0)
                {
                    // One query fetches all the needed contacts at once, instead of one query per
                    // rule or filter.
                    people = CContext.Database.Queryable<CContact>().Where(c => guidsPeople.Contains(c.PersonGuid));

                    // Rules and filters whose GUID has no matching contact receive null, because
                    // FirstOrDefault finds nothing.
                    if (people != null && people.ToList<CContact>().Count > 0)
                    {
                        (from r in rules where r.IsContactFiltered select r).ToList().ForEach(r => r.ContactOfRule = people.FirstOrDefault(c => c.PersonGuid == r.GuidOfRuleParameter));

                        (from fr in (from r in rules where r.IsContactFiltered select r) from f in fr.Filters select f).ToList<CRuleFilter>().ForEach(f => f.ContactFilter = people.FirstOrDefault(c => c.PersonGuid == f.GuidPerson));

                        (from fr in (from r in rules where r.IsContactFiltered select r) from f in fr.FiltersCommon select f).ToList<CRuleFilter>().ForEach(f => f.ContactFilter = people.FirstOrDefault(c => c.PersonGuid == f.GuidPerson));
                    }
                }

                // media filtered
                var guidsMediaFile = (from r in rules where r.IsMediaFiltered select r.GuidOfRuleParameter);

                // Media GUIDs come only from each media-filtered rule's parameter, not from its
                // filters.
                IEnumerable<CMediaFile> mediaFiles;

                if (guidsMediaFile != null && guidsMediaFile.ToList().Count() > 0)
                {
                    mediaFiles = CContext.Database.Queryable<CMediaFile>().Where(c => guidsMediaFile.Contains(c.Guid));

                    // As with contacts, a rule whose GUID matches no media file gets a null
                    // MediaFileOfRule.
                    if (mediaFiles != null && mediaFiles.ToList<CMediaFile>().Count > 0)
                    {
                        (from r in rules where r.IsMediaFiltered select r).ToList().ForEach(r => r.MediaFileOfRule = mediaFiles.FirstOrDefault(c => c.Guid == r.GuidOfRuleParameter));
                    }
                }

                // range date
                foreach (CRule rule in rules)
                {
                    // Normalization runs on every rule, whatever its filters, after the lookups
                    // above.
                    NormalizeRuleSchedule(rule);
                }

                // Authorization data is loaded only when the caller asks for ADMIN, and then only
                // for rules whose own type is ADMIN.
                if (ruleType == ERuleType.ADMIN)
                {
                    foreach (CRule rule in rules)
                    {
                        if (rule.RuleType == ERuleType.ADMIN)
                        {
                            // The lookup is keyed by the rule GUID, limited to user, application
                            // and media file GUID types, within the rule's domain.
                            CMiniData[] launchAdministratorForSomeone = CContext.Controllers.Authorizations.GetAuthorizedMiniDataBySomething(EGuidType.GuidRule, rule.Guid, new EGuidType[] { EGuidType.GuidOfUser, EGuidType.GuidOfApplication, EGuidType.GuidOfMediaFile }, rule.DomainGuid);

                            // When nothing is found, AdminAuthorizations keeps its previous value.
                            if (launchAdministratorForSomeone != null && launchAdministratorForSomeone.Length > 0)
                                rule.AdminAuthorizations = new List<CMiniData>(launchAdministratorForSomeone);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the profile for guidProfile with Rules and RulesDisabled filled from rulesC,
        /// saving any corrections it makes to the stored profile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CProfile LoadProfileWithRules(string guidProfile, CRules rulesC, bool isProfileActive = true)
        {
            List<CRule> rules = rulesC.ToList<CRule>();
            List<CRule> tmpRules = null;
            // Set when disabled rules are taken out of an active profile, so that profile
            // activation is updated at the end.
            bool isToBeSaved = false;

            if (rulesC != null && rulesC.Count > 0)
            {
                // A user without permission to create with an admin rule parameter loses every
                // AUTHORIZATION rule from all of their profiles.
                if (!rulesC.IsUserAuthorizedToCreateWithAdminRuleParameter)
                {
                    // Remove all unauthorized rules

                    List<CRule> authorizationRules = rulesC.Where(r => r.RuleType == ERuleType.AUTHORIZATION).ToList();

                    if (authorizationRules != null && authorizationRules.ToList().Count() > 0)
                    {
                        IEnumerable<string> rulesGuidToRemove = authorizationRules.Select(r => r.Guid);

                        if (rulesGuidToRemove != null && rulesGuidToRemove.ToList().Count() > 0)
                        {
                            // Removal and parameter cleanup share one lock, so other callers that
                            // take the same root cannot run in between them.
                            lock (GetSyncRoot())
                            {
                                if (SelleNia.CContext.Controllers.User.RemoveRulesFromAllProfile(rulesC.UserGuid, rulesGuidToRemove.ToArray()) == EError.ErrorSuccess)
                                {
                                    // On success the ON_DELETION event is raised for each rule in
                                    // the collection.
                                    rulesC.ToList().ForEach(r => r.LaunchAuthorizationRuleEvent(ERuleEventType.ON_DELETION));
                                }

                                // Cleanup runs whether or not the removal succeeded.
                                DeleteUnusedRulesParameters(rulesC, rulesC.UserGuid);
                            }
                        }
                    }

                    // Rules flagged ToBeSaved are persisted only on this unauthorized path.
                    foreach (var ruleSave in rulesC)
                    {
                        if (ruleSave.ToBeSaved)
                            CContext.Database.Save(ruleSave);
                    }
                }

                // Sorting here gives both lists built below the RuleComparer order.
                rulesC.Sort(RuleComparer);
            }

            // Taken again after sorting so that later steps see the sorted order.
            rules = rulesC.ToList<CRule>();

            // If no profile has this GUID, the method returns null and changes nothing on a
            // profile.
            CProfile result = CContext.Database.Queryable<CProfile>().FirstOrDefault(u => u.Guid == guidProfile);

            if (result != null)
            {
                bool isProfileModified = false;

                // remove guids of rules that no longer exist
                if (result.RulesGuids != null && result.RulesGuids.Count > 0 && rules != null && !result.RulesGuids.All(g => rules.Any(r => r.Guid == g)))
                {
                    // Going backwards keeps unvisited indices valid: for guids [a, x, b] with
                    // rules a and b, i=2 keeps b, i=1 removes x, and i=0 keeps a.
                    for (int i = result.RulesGuids.Count - 1; i >= 0; i--)
                    {
                        if (rules.FirstOrDefault(r => r.Guid == result.RulesGuids[i]) == null)
                        {
                            result.RulesGuids.Remove(result.RulesGuids[i]);
                            isProfileModified = true;
                        }
                    }
                }

                // add admin rules of the rules application
                if (rules != null)
                {
                    // Of the rules missing from the profile, only ADMIN rules of the RUL
                    // application are added; the others stay out and end up disabled.
                    if (result.RulesGuids == null || !rules.All(r => result.RulesGuids.Contains(r.Guid)))
                    {
                        foreach (CRule rule in rules)
                        {
                            // FirstOrDefault gives null for an absent GUID, so IsNullOrEmpty reads
                            // as not listed.
                            if (result.RulesGuids == null || string.IsNullOrEmpty(result.RulesGuids.FirstOrDefault(g => g == rule.Guid)))
                            {
                                if (rule.RuleType == ERuleType.ADMIN && rule.ApplicationGuid == CTwsApplicationsGuids.RUL)
                                {
                                    if (result.RulesGuids == null)
                                        result.RulesGuids = new List<string>();

                                    result.RulesGuids.Add(rule.Guid);
                                    isProfileModified = true;
                                }
                            }
                        }
                    }
                }

                // One save covers both corrections above; the later removal of disabled rules is
                // followed by UpdateProfileActivation instead.
                if (isProfileModified)
                    CContext.Database.Save(result);

                if (result.RulesGuids != null && result.RulesGuids.Count > 0 && rules != null && rules.Count > 0)
                {
                    if (isProfileActive)
                    {
                        // inactiveRules is a lazy filter over RulesGuids, so the ToList below
                        // takes a snapshot before the removals change that list.
                        IEnumerable<CRule> inactiveRules = rules.Where(r => result.RulesGuids.Contains(r.Guid) && r.ActivationState == ERuleActivationState.DISABLED);

                        if (inactiveRules != null && inactiveRules.ToList().Count() > 0)
                        {
                            inactiveRules.ToList().ForEach(r =>
                            {
                                result.RulesGuids.Remove(r.Guid);
                                isToBeSaved = true;
                            });
                        }
                    }

                    // Listed rules become active and unlisted non-ADMIN rules become disabled, so
                    // an unlisted ADMIN rule appears in neither list.
                    result.Rules = rules.Where(r => result.RulesGuids.Contains(r.Guid)).ToList();
                    result.RulesDisabled = rules.Where(r => !result.RulesGuids.Contains(r.Guid) && r.RuleType != ERuleType.ADMIN).ToList();
                }
                else if (result.RulesGuids == null || result.RulesGuids.Count == 0)
                {
                    // With an empty or null guid list, every non-ADMIN rule is disabled and Rules
                    // is left as loaded.
                    if (rules != null && rules.Count > 0)
                    {
                        result.RulesDisabled = rules.Where(r => r.RuleType != ERuleType.ADMIN).ToList();
                    }
                }

                if (result.Rules != null && result.Rules.Count > 0)
                {
                    // Each list is rebuilt as a new List holding the same rules in the same order.
                    tmpRules = new List<CRule>();
                    result.Rules.ForEach(r => tmpRules.Add(r));
                    result.Rules = tmpRules;
                }

                if (result.RulesDisabled != null && result.RulesDisabled.Count > 0)
                {
                    tmpRules = new List<CRule>();
                    result.RulesDisabled.ForEach(r => tmpRules.Add(r));
                    result.RulesDisabled = tmpRules;
                }

                // For an inactive profile, its active rules are shown as INACTIVE rather than
                // keeping their stored state.
                if (!isProfileActive && result.Rules != null && result.Rules.Count > 0)
                {
                    result.Rules.ForEach(r => r.ActivationState = ERuleActivationState.INACTIVE);
                }

                if (result.RulesDisabled != null && result.RulesDisabled.Count > 0)
                {
                    // Every rule in the disabled list is forced to DISABLED, whatever state it had
                    // before.
                    result.RulesDisabled.ForEach(r => r.ActivationState = ERuleActivationState.DISABLED);
                }

                if (isToBeSaved)
                {
                    // Profile activation is updated for the CAL application only when disabled
                    // rules were removed from an active profile.
                    UpdateProfileActivation(CTwsApplicationsGuids.CAL, guidProfile, result.UserGuid, isProfileActive);
                }
            }

            // Null when no profile with this GUID exists.
            return result;
        }
        #endregion

    }
}
