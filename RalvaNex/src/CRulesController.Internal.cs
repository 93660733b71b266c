using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace RalvaNex
{
    /// <summary>
    /// Loading and saving of rules and of the rule lists of profiles, shared by the public members
    /// and the helper classes of the controller.
    /// </summary>
    public partial class CRulesController : IRulesController
    {
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// Order of the rules: the first rule of a sorted list is the one tried first.
        /// </summary>
        private static readonly CRulesSorter RuleComparer = new CRulesSorter();

        private object GetSyncRoot()
        {
            return _syncRoot;
        }

        /// <summary>
        /// The rules of a user together with the admin rules of the user's domain, enriched and
        /// sorted. With ERuleType.ADMIN only the admin rules are returned.
        /// </summary>
        private CRules GetRulesInternal(string appGuid, string guidUser, ERuleType ruleType, bool adminRulesToo)
        {
            List<CRule> list = CContext.Database.Queryable<CRule>().Where(r => r.UserGuid == guidUser).ToList();

            string domainGuid = CContext.Database.Queryable<CContact>().Where(c => c.Guid == guidUser).Select(c => c.DomainGuid).FirstOrDefault();
            if (adminRulesToo && !string.IsNullOrEmpty(domainGuid))
            {
                List<CRule> adminRules = CContext.Database.Queryable<CRule>().Where(r => r.DomainGuid == domainGuid && r.UserGuid == domainGuid).ToList();
                list.AddRange(adminRules.Where(r => r.RuleType == ERuleType.ADMIN && list.All(u => u.Guid != r.Guid)));
            }

            if (ruleType == ERuleType.ADMIN)
            {
                list = list.Where(r => r.RuleType == ERuleType.ADMIN).ToList();
            }

            CRules rules = new CRules(guidUser, list);
            EnrichRules(rules, ruleType);
            rules.Sort(RuleComparer);
            return rules;
        }

        /// <summary>
        /// The rules of one profile of the user (the active profile when guidProfile is empty).
        /// </summary>
        private CRules GetProfileRulesInternal(string appGuid, string guidUser, string guidProfile)
        {
            CProfile profile = GetProfileOrActive(guidUser, guidProfile);
            CRules rules = GetRulesInternal(appGuid, guidUser, ERuleType.Undefined, true);
            if (profile == null)
            {
                return new CRules(guidUser, null);
            }

            CProfile loaded = LoadProfileWithRules(profile.Guid, rules, IsActiveProfile(guidUser, profile.Guid));
            return new CRules(guidUser, loaded != null ? loaded.Rules : null);
        }

        /// <summary>
        /// Stores a rule and returns the user's rules as they are afterwards.
        /// </summary>
        private CRules SaveRuleInternal(string appGuid, CRule rule, bool normalize)
        {
            if (string.IsNullOrEmpty(rule.ApplicationGuid))
                rule.ApplicationGuid = appGuid;

            if (string.IsNullOrEmpty(rule.DomainGuid))
                rule.DomainGuid = CContext.Database.Queryable<CContact>().Where(c => c.Guid == rule.UserGuid).Select(c => c.DomainGuid).FirstOrDefault();

            if (rule.RuleType == ERuleType.Undefined)
                rule.RuleType = ERuleType.User;

            if (rule.Priority < 1)
                rule.Priority = CContext.Database.Queryable<CRule>().Count(r => r.UserGuid == rule.UserGuid) + 1;

            if (normalize)
                NormalizeRuleSchedule(rule);

            rule.LastTimeModified = DateTime.Now;

            CResult<CRule> saved = CContext.Database.Save(rule);
            saved.ThrowIfError();

            return GetRulesInternal(appGuid, rule.UserGuid, ERuleType.Undefined, true);
        }

        /// <summary>
        /// Adds a rule to the rule list of a profile (the active profile when guidProfile is
        /// empty).
        /// </summary>
        private EError SaveRuleInProfile(string appGuid, string guidProfile, string guidUser, string guidRule, bool removeFromOtherProfiles, bool save, bool launchEvents)
        {
            CProfile profile = GetProfileOrActive(guidUser, guidProfile);
            if (profile == null)
                return EError.RuleCanNotBeFound;

            if (profile.RulesGuids == null)
                profile.RulesGuids = new List<string>();

            if (!profile.RulesGuids.Contains(guidRule))
            {
                profile.RulesGuids.Add(guidRule);
                if (save)
                    SaveProfileRulesGuids(profile.Guid, profile.RulesGuids);
            }

            return EError.NoError;
        }

        /// <summary>
        /// Writes the activation state of a rule.
        /// </summary>
        private CResult SetRuleActivation(string appGuid, CRule rule, ERuleActivationState state, bool launchEvents, bool save, bool updatePbx, bool updateProfile, bool isAdmin, bool isRecursive)
        {
            rule.ActivationState = state;
            rule.LastTimeModified = DateTime.Now;
            if (!save)
                return new CResult(true);

            return CContext.Database.Save(rule);
        }

        /// <summary>
        /// Keeps the stored rule list of a profile in step after disabled rules left an active
        /// profile.
        /// </summary>
        private void UpdateProfileActivation(string appGuid, string guidProfile, string guidUser, bool isProfileActive)
        {
            CProfile profile = CContext.Database.Queryable<CProfile>().FirstOrDefault(p => p.Guid == guidProfile);
            if (profile == null || profile.RulesGuids == null || !isProfileActive)
                return;

            List<string> disabled = CContext.Database.Queryable<CRule>().Where(r => r.UserGuid == guidUser && r.ActivationState == ERuleActivationState.DISABLED).Select(r => r.Guid).ToList();
            if (profile.RulesGuids.RemoveAll(g => disabled.Contains(g)) > 0)
                SaveProfileRulesGuids(profile.Guid, profile.RulesGuids);
        }

        /// <summary>
        /// Removes from the store the rules of the set marked for deletion.
        /// </summary>
        private void DeleteUnusedRulesParameters(CRules rules, string guidUser)
        {
            List<string> toDelete = rules.Where(r => r.ToBeDeleted && !string.IsNullOrEmpty(r.Guid)).Select(r => r.Guid).ToList();
            if (toDelete.Count > 0)
                CContext.Database.Delete<CRule>(toDelete);
        }

        private CProfile GetProfileOrActive(string guidUser, string guidProfile)
        {
            if (string.IsNullOrEmpty(guidProfile))
                return CContext.Controllers.User.GetActiveProfile(guidUser);

            return CContext.Database.Queryable<CProfile>().FirstOrDefault(p => p.Guid == guidProfile && p.UserGuid == guidUser);
        }

        private bool IsActiveProfile(string guidUser, string guidProfile)
        {
            CProfile active = CContext.Controllers.User.GetActiveProfile(guidUser);
            return active != null && active.Guid == guidProfile;
        }

        /// <summary>
        /// Writes only the rule list of a profile, so the rules loaded into it are never stored.
        /// </summary>
        private void SaveProfileRulesGuids(string guidProfile, List<string> rulesGuids)
        {
            CContext.Database.Update<CProfile>(guidProfile, "RulesGuids", rulesGuids).ThrowIfError();
        }

        /// <summary>
        /// Takes a rule out of every profile of its user.
        /// </summary>
        private void RemoveRuleFromProfiles(string guidUser, string guidRule)
        {
            foreach (CProfile profile in CContext.Database.Queryable<CProfile>().Where(p => p.UserGuid == guidUser).ToList())
            {
                if (profile.RulesGuids != null && profile.RulesGuids.Remove(guidRule))
                    SaveProfileRulesGuids(profile.Guid, profile.RulesGuids);
            }
        }

        private static CResult<T> Error<T>(string message)
        {
            CResult<T> result = new CResult<T>();
            result.ErrorMessage = message;
            return result;
        }
    }
}
