/*
 * Nested helper classes that let CRulesController pass per-call state into LINQ predicates and
 * per-item actions: the caller fills a helper's public fields, then hands one of its methods to
 * Any, FirstOrDefault, Where or a loop over rules. Most predicates compare Guid strings. Some use
 * PublicIdentifier, which ties a user-side rule to the admin rule whose Guid it stores, as
 * AddMissingRule shows when it creates such a copy. ProfileBuildContext carries the state of one
 * profile build and is shared by RuleDeactivator, ProfileResultContext and IndexedGuidMatcher.
 * Every field a method reads must be assigned before that method is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using TWS_Interfaces;
using TWS_Database;
using TWS_Constants;
using TWS_Logger;
using SelleNia;
using Telvirex.TWS.GenericClass;
using TWS_GenericServicesClass;
using TWS_Localizing;
using System.Linq.Expressions;


namespace RalvaNex
{
    public partial class CRulesController : IRulesController
    {
        /// <summary>
        /// mediaFiles must be assigned before AssignForwardMediaFile runs. Because it is an
        /// IQueryable, each call runs the lookup again rather than reusing an earlier result.
        /// </summary>
        private sealed class MediaFileLookup
        {
            public IQueryable<CMediaFile> mediaFiles;

            /// <summary>
            /// context.Rule and target both refer to r, so the assignment lands on the rule passed
            /// in. When no media file has a matching Guid, FirstOrDefault yields null, and
            /// ForwardMediaFile is set to null, replacing any earlier value.
            /// </summary>
            internal void AssignForwardMediaFile(CRule r)
            {
                RuleContext context = new RuleContext();
                context.Rule = r;
                CRule target = context.Rule;
                target.ForwardMediaFile = mediaFiles.FirstOrDefault(m => m.Guid == context.Rule.ForwardMediaFileGuid);
            }
        }

        private sealed class RuleContext
        {
            public CRule Rule;
        }

        private sealed class RuleDayFilter
        {
            public CRule Rule;

            /// <summary>
            /// Used as a per-day predicate. It is true when d is one of the rule's Days, so Rule
            /// and its Days list must be non-null.
            /// </summary>
            internal bool HasDay(ERuleDaysOfWeek d)
            {
                return Rule.Days.Contains(d);
            }
        }

        /// <summary>
        /// Turns off each rule that appears in authorizationRules, removing it from the active profile first so
        /// the profile no longer lists a rule that is inactive.
        /// </summary>
        private sealed class RuleDeactivator
        {
            /// <summary>
            /// Rules to be switched off. Any rule whose Guid matches one of these is deactivated,
            /// compared by Guid rather than by reference.
            /// </summary>
            public List<CRule> authorizationRules;
            public ProfileBuildContext Profile;

            internal void DeactivateRuleIfActive(CRule r)
            {
                RuleGuidMatcher matcher = new RuleGuidMatcher();
                matcher.Rule = r;
                // Only rules whose Guid appears in authorizationRules are touched; all other rules pass through
                // unchanged.
                if (authorizationRules.Any(matcher.IsSameRule))
                {
                    // The null check lets a profile with no RulesGuids list skip removal, while
                    // the rule is still deactivated below.
                    if (Profile.rulesC.ProfileActive.RulesGuids != null && Profile.rulesC.ProfileActive.RulesGuids.Contains(matcher.Rule.Guid))
                    {
                        Profile.rulesC.ProfileActive.RulesGuids.Remove(matcher.Rule.Guid);
                    }
                    // Deactivation runs after the Guid is removed from the active profile, so the
                    // profile no longer lists the rule when its state changes.
                    Profile.Controller.SetRuleActivation(CSeldarexApplicationsGuids.CAL, matcher.Rule, ERuleActivationState.Inactive, false, true, false, false, false, false);
                }
            }
        }

        private sealed class RuleGuidMatcher
        {
            public CRule Rule;

            internal bool IsSameRule(CRule ra)
            {
                return ra.Guid == Rule.Guid;
            }
        }

        /// <summary>
        /// Shared state for building one profile. result is the profile being assembled, rules the
        /// candidate rules, and tmpRules collects copies. isToBeSaved is raised by
        /// ProfileResultContext when a deactivated rule must be persisted.
        /// </summary>
        private sealed class ProfileBuildContext
        {
            public CRules rulesC;
            public string guidProfile;
            public List<CRule> rules;
            public CProfile result;
            public List<CRule> tmpRules;
            public bool isProfileActive;
            public bool isToBeSaved;
            public CRulesController Controller;

            /// <summary>
            /// True when some entry in rules has Guid g. Since FirstOrDefault returns null when
            /// nothing matches, this acts like Any over non-null entries.
            /// </summary>
            internal bool HasRuleWithGuid(string g)
            {
                GuidFilter filter = new GuidFilter();
                filter.Guid = g;
                return rules.FirstOrDefault(filter.IsRuleWithGuid) != null;
            }

            /// <summary>
            /// Checks the profile's Guid list for r.Guid through a string predicate. Null from
            /// FirstOrDefault means the rule is not in the profile.
            /// </summary>
            internal bool IsRuleInProfileResult(CRule r)
            {
                RuleGuidStringMatcher matcher = new RuleGuidStringMatcher();
                matcher.Rule = r;
                return result.RulesGuids.FirstOrDefault(matcher.MatchesGuidString) != null;
            }

            /// <summary>
            /// Both conditions are required: an inactive rule that is not listed in the profile
            /// returns false.
            /// </summary>
            internal bool IsInactiveInProfile(CRule r)
            {
                return r.ActivationState == ERuleActivationState.Inactive && result.RulesGuids.Contains(r.Guid);
            }

            /// <summary>
            /// Updates the in-memory profile and also asks the User controller to drop the rule
            /// from the stored profile of the rule's user, keeping the two in step.
            /// </summary>
            internal void RemoveRuleFromProfileResult(CRule r)
            {
                result.RulesGuids.Remove(r.Guid);
                CContext.Controllers.User.RemoveRuleFromProfile(r.UserGuid, guidProfile, r.Guid);
            }

            internal bool IsInProfile(CRule r)
            {
                return result.RulesGuids.Contains(r.Guid);
            }

            /// <summary>
            /// Admin rules are never addable, even when their Guid is missing from the profile;
            /// only non-admin rules not yet listed qualify.
            /// </summary>
            internal bool IsAddableToProfile(CRule r)
            {
                return !result.RulesGuids.Contains(r.Guid) && r.RuleType != ERuleType.Admin;
            }

            /// <summary>
            /// Adds the result of CTools.CopyObject for r, so tmpRules must be initialised before
            /// the first call.
            /// </summary>
            internal void AddCopyToTempRules(CRule r)
            {
                tmpRules.Add(CTools.CopyObject<CRule, CRule>(r));
            }

            internal void AddCopyToTempRulesAlt(CRule r)
            {
                tmpRules.Add(CTools.CopyObject<CRule, CRule>(r));
            }
        }

        private sealed class GuidFilter
        {
            public string Guid;

            internal bool IsRuleWithGuid(CRule r)
            {
                return r.Guid == Guid;
            }
        }

        /// <summary>
        /// Index selects one entry of the profile's RulesGuids. For example, Index 2 compares
        /// r.Guid with the third Guid. An Index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private sealed class IndexedGuidMatcher
        {
            public int Index;
            public ProfileResultContext Activator;

            internal bool MatchesProfileRuleAtIndex(CRule r)
            {
                return r.Guid == Activator.Profile.result.RulesGuids[Index];
            }
        }

        private sealed class RuleGuidStringMatcher
        {
            public CRule Rule;

            internal bool MatchesGuidString(string g)
            {
                return Rule.Guid == g;
            }
        }

        private sealed class RuleGuidPredicate
        {
            public CRule rule;

            internal bool MatchesRuleGuid(string g)
            {
                return rule.Guid == g;
            }
        }

        /// <summary>
        /// tmpRs is loaded on first need and then reused for later rules handled by the same
        /// instance.
        /// </summary>
        private sealed class ProfileResultContext
        {
            public CRules tmpRs;
            public ProfileBuildContext Profile;

            /// <summary>
            /// Every rule passed in becomes Inactive. Only when the profile is active is the user's
            /// rule set also consulted. There the matching rule is flagged ToBeSaved and the build
            /// is marked isToBeSaved. If GetRulesInternal returns null, tmpRs stays null and the
            /// next call tries to load it again.
            /// </summary>
            internal void DeactivateRule(CRule r)
            {
                r.ActivationState = ERuleActivationState.Inactive;
                if (Profile.isProfileActive)
                {
                    if (tmpRs == null)
                    {
                        tmpRs = Profile.Controller.GetRulesInternal(CSeldarexApplicationsGuids.CAL, Profile.result.UserGuid, ERuleType.User, false);
                    }
                    if (tmpRs != null)
                    {
                        CRule found = tmpRs.GetRuleByGuid(r.Guid);
                        if (found != null)
                        {
                            Profile.isToBeSaved = true;
                            found.ToBeSaved = true;
                        }
                    }
                }
            }
        }

        private sealed class AdminRuleChecker
        {
            public CRule[] userAdminRules;
            public CRules callerRules;

            /// <summary>
            /// True when r was derived from one of userAdminRules, meaning some admin rule's Guid
            /// equals r's PublicIdentifier. The array is converted to a list on every call.
            /// </summary>
            internal bool HasUserAdminRule(CRule r)
            {
                PublicIdentifierMatcher matcher = new PublicIdentifierMatcher();
                matcher.Rule = r;
                return userAdminRules.ToList().Any(matcher.MatchesPublicIdentifier);
            }

            /// <summary>
            /// Opposite direction: true when some caller rule points back to rUA through its
            /// PublicIdentifier.
            /// </summary>
            internal bool HasCallerRuleFor(CRule rUA)
            {
                AdminRuleMatcher matcher = new AdminRuleMatcher();
                matcher.UserAdminRule = rUA;
                return callerRules.Any(matcher.MatchesCaller);
            }
        }

        private sealed class PublicIdentifierMatcher
        {
            public CRule Rule;

            internal bool MatchesPublicIdentifier(CRule rUA)
            {
                return rUA.Guid == Rule.PublicIdentifier;
            }
        }

        private sealed class AdminRuleMatcher
        {
            public CRule UserAdminRule;

            internal bool MatchesCaller(CRule r)
            {
                return UserAdminRule.Guid == r.PublicIdentifier;
            }
        }

        private sealed class ProfileRulesLoader
        {
            public CRules adminRules;
            public CRules result;
            public string guidUser;
            public CRules callerRules;
            public CRulesController Controller;

            /// <summary>
            /// Flags admin rules whose PublicIdentifier matches no Guid in adminRules. Non-admin
            /// rules always return false.
            /// </summary>
            internal bool IsUnauthorizedAdminRule(CRule r)
            {
                AdminRuleFinder finder = new AdminRuleFinder();
                finder.Rule = r;
                return finder.Rule.RuleType == ERuleType.Admin && !adminRules.Any(finder.MatchesAdminRule);
            }

            /// <summary>
            /// Replaces result with the rules of profile g, discarding whatever result held before.
            /// </summary>
            internal void LoadResult(string g)
            {
                result = Controller.GetProfileRulesInternal(CSeldarexApplicationsGuids.CAL, guidUser, g);
            }

            /// <summary>
            /// Creates a user-side copy of an admin rule only when no caller rule passing
            /// IsRuleTypeTwoMatch already points to it. For example, with admin rule Guid "A" and
            /// no filtered caller rule whose PublicIdentifier is "A", a copy with PublicIdentifier
            /// "A" and UserGuid guidUser is saved. The save's return value then replaces result.
            /// </summary>
            internal void AddMissingRule(CRule r)
            {
                CallerRuleFinder finder = new CallerRuleFinder();
                finder.Rule = r;
                if (!callerRules.Where(new Func<CRule, bool>(DelegateCache.DelegatePredicates.IsRuleTypeTwoMatch)).Any(finder.MatchesPublicIdentifierOf))
                {
                    CRule copy = CTools.CopyObject<CRule, CRule>(finder.Rule);
                    copy.Guid = "";
                    copy.ApplicationShortName = StringDecoder.ResourceStrings.GetString(982);
                    copy.PublicIdentifier = finder.Rule.Guid;
                    copy.UserGuid = guidUser;
                    // The schedule is normalised before saving, so the stored copy holds the
                    // normalised schedule.
                    Controller.NormalizeRuleSchedule(copy);
                    result = Controller.SaveRuleInternal(CSeldarexApplicationsGuids.CAL, copy, false);
                }
            }
        }

        private sealed class AdminRuleFinder
        {
            public CRule Rule;

            internal bool MatchesAdminRule(CRule rUA)
            {
                return rUA.Guid == Rule.PublicIdentifier;
            }
        }

        private sealed class CallerRuleFinder
        {
            public CRule Rule;

            internal bool MatchesPublicIdentifierOf(CRule rC)
            {
                return rC.PublicIdentifier == Rule.Guid;
            }
        }

        private sealed class UserAppContext
        {
            public string guidUser;
            public string appGuid;
        }

        private sealed class ActivationStateHolder
        {
            public int tmpActivationState;
        }

        private sealed class RuleListHolder
        {
            public List<CRule> resB;
        }

        private sealed class RuleListIndex
        {
            public int Index;
            public RuleListHolder Holder;
        }

        private sealed class AdminRuleRemover
        {
            public string appGuid;
            public string guidUser;

            internal void RemoveAdminRuleFromSender(CRule r)
            {
                // Removal is only sent for the CAL application. The cache ID is derived from
                // appGuid and guidUser, so both must be set.
                if (appGuid == CSeldarexApplicationsGuids.CAL)
                {
                    CRuleStateEventSender.Instance.RemoveAdminRule(CRulesCache.GetID(appGuid, guidUser), r);
                }
            }
        }

        private sealed class RuleDayOfWeekFilter
        {
            public CRule rule;

            internal bool HasDayOfWeek(ERuleDaysOfWeek d)
            {
                return rule.Days.Contains(d);
            }
        }

        private sealed class TempRuleDayFilter
        {
            public CRule tmpRule;

            internal bool HasTempDay(ERuleDaysOfWeek d)
            {
                return tmpRule.Days.Contains(d);
            }
        }

        private sealed class RuleProfileSaver
        {
            public string appGuid;
            public string guidProfile;
            public string guidUser;
            public CRulesController Controller;

            internal void SaveRuleToProfile(CRule r)
            {
                // Saves the rule into the profile by its Guid alone, using this instance's
                // application, profile and user.
                Controller.SaveRuleInProfile(appGuid, guidProfile, guidUser, r.Guid, false, true, false);
            }
        }

        private sealed class UserRuleUpdater
        {
            public string guidUser;
            public CRulesController Controller;

            internal void SaveRuleForUser(CRule r)
            {
                Controller.SaveRuleInProfile(CSeldarexApplicationsGuids.CAL, "", guidUser, r.Guid, false, true, false);
            }
        }

        private sealed class GuidHolder
        {
            public string[] guids;
        }

        /// <summary>
        /// groupGuids and userGuids must be non-null before the first call. Each call wraps them in
        /// another Union, which drops duplicates when enumerated. For example, {g1} united with a
        /// domain's {g1, g2} gives {g1, g2}. The Admin controller is queried at call time, but the
        /// union is only evaluated when enumerated.
        /// </summary>
        private sealed class UserGroupResolver
        {
            public IEnumerable<string> groupGuids;
            public IEnumerable<string> userGuids;

            internal void AddGroupsByDomain(string dg)
            {
                CGroup[] groups = CContext.Controllers.Admin.GetGroupsByDomain(dg);
                if (groups != null)
                {
                    groupGuids = groupGuids.Union(groups.Select(new Func<CGroup, string>(DelegateCache.DelegatePredicates.SelectGroupGuid)));
                }
            }

            internal void AddUsersByGroup(string gg)
            {
                string[] users = CContext.Controllers.Admin.GetUsersGuidsByGroup(gg);
                if (users != null)
                {
                    userGuids = userGuids.Union(users.ToList());
                }
            }
        }

        private sealed class AdminAuthorizationChecker
        {
            public CRule rule;

            /// <summary>
            /// True when aOld's Guid still appears among the rule's AdminAuthorizations.
            /// </summary>
            internal bool HasAdminAuthorization(CMiniData aOld)
            {
                OldAuthorizationMatcher matcher = new OldAuthorizationMatcher();
                matcher.aOld = aOld;
                return rule.AdminAuthorizations.Any(matcher.MatchesNewAuthorization);
            }
        }

        private sealed class OldAuthorizationMatcher
        {
            public CMiniData aOld;

            internal bool MatchesNewAuthorization(CMiniData aNew)
            {
                return aOld.Guid == aNew.Guid;
            }
        }

        private sealed class TempAuthorizationChecker
        {
            public CRule tmpRule;

            /// <summary>
            /// True when aNew's Guid already appears among tmpRule's AdminAuthorizations, the
            /// reverse check of AdminAuthorizationChecker.
            /// </summary>
            internal bool HasNewAuthorization(CMiniData aNew)
            {
                NewAuthorizationMatcher matcher = new NewAuthorizationMatcher();
                matcher.aNew = aNew;
                return tmpRule.AdminAuthorizations.Any(matcher.MatchesOldAuthorization);
            }
        }

        private sealed class NewAuthorizationMatcher
        {
            public CMiniData aNew;

            internal bool MatchesOldAuthorization(CMiniData aOld)
            {
                return aOld.Guid == aNew.Guid;
            }
        }

        private sealed class UserAppRequest
        {
            public string guidUser;
            public string appGuid;
        }

        private sealed class AuthorizationCollector
        {
            public List<CMiniData> lastAuthorizations;

            /// <summary>
            /// Appends the authorizations of each rule passed in. Rules with a null or empty list
            /// add nothing, and duplicates across rules are kept.
            /// </summary>
            internal void CollectAuthorizations(CRule r)
            {
                if (r.AdminAuthorizations != null && r.AdminAuthorizations.Count > 0)
                {
                    lastAuthorizations.AddRange(r.AdminAuthorizations.ToArray());
                }
            }
        }

        private sealed partial class AdminRuleDeletionContext
        {
            public string appGuid;
            public string guidDomain;
            public CRulesController Controller;
        }
    }
}
