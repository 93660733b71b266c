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
    /// The rules controller as the rules web service, the script service and the RUL script call
    /// it: users' rules and profiles, the domains' admin rules, the rule of a call, presence and
    /// date activation and the check of the PBX forwards.
    /// </summary>
    public partial class CRulesController : IRulesController
    {
        #region Remoting

        public int RemotingTest()
        {
            return 0;
        }

        #endregion

        #region Presence

        public int GetInstantInt(EPresenceType presence, object presenceEnumObject)
        {
            return CRuleRangeDate.GetInstantInt(presence, presenceEnumObject);
        }

        public int GetInstantIntByPresenceString(EPresenceType presence, string enumObjectType)
        {
            return CRuleRangeDate.GetInstantIntByString(presence, enumObjectType);
        }

        /// <summary>
        /// Enables the user's presence rules of this instant and sets the other enabled presence
        /// rules inactive. Ok tells whether a rule changed.
        /// </summary>
        public CResult ActivateRulesOnPresence(string userGuid, int instant, bool isInactivityUpdate = false)
        {
            try
            {
                lock (GetSyncRoot())
                {
                    CRules rules = new CRules(userGuid, CContext.Database.Queryable<CRule>().Where(r => r.UserGuid == userGuid && r.RuleType == ERuleType.Presence).ToList());
                    if (isInactivityUpdate && !rules.IsUserAuthorizedToActivateInactivityRules)
                        return new CResult(false, "Inactivity rules are not authorized for this user.");

                    int changed = 0;
                    foreach (CRule rule in rules)
                    {
                        bool isOfInstant = CRuleRangeDate.GetInstantInt(rule.InstantType, rule.InstantEnum) == instant;
                        ERuleActivationState state = rule.ActivationState;
                        if (isOfInstant && rule.ActivationState != ERuleActivationState.Enabled && rule.ActivationState != ERuleActivationState.DISABLED)
                            state = ERuleActivationState.Enabled;
                        else if (!isOfInstant && rule.ActivationState == ERuleActivationState.Enabled)
                            state = ERuleActivationState.Inactive;

                        if (state != rule.ActivationState)
                        {
                            SetRuleActivation(CTwsApplicationsGuids.CAL, rule, state, true, true, false, false, false, false).ThrowIfError();
                            changed++;
                        }
                    }

                    CResult result = new CResult(changed > 0);
                    result.AffectedDocuments = changed;
                    return result;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult(false, ex.Message);
            }
        }

        /// <summary>
        /// Sets inactive the user's enabled presence rules of this instant. Ok tells whether a rule
        /// changed.
        /// </summary>
        public CResult DisableUserRulesOnPresence(string userGuid, int instant)
        {
            try
            {
                lock (GetSyncRoot())
                {
                    int changed = 0;
                    foreach (CRule rule in CContext.Database.Queryable<CRule>().Where(r => r.UserGuid == userGuid && r.RuleType == ERuleType.Presence).ToList())
                    {
                        if (rule.ActivationState == ERuleActivationState.Enabled && CRuleRangeDate.GetInstantInt(rule.InstantType, rule.InstantEnum) == instant)
                        {
                            SetRuleActivation(CTwsApplicationsGuids.CAL, rule, ERuleActivationState.Inactive, true, true, false, false, false, false).ThrowIfError();
                            changed++;
                        }
                    }

                    CResult result = new CResult(changed > 0);
                    result.AffectedDocuments = changed;
                    return result;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult(false, ex.Message);
            }
        }

        /// <summary>
        /// Applies the user's actual presences to the presence rules.
        /// </summary>
        public CResult VerifyUserPresenceRulesAndSet(string guidUser, CContact user)
        {
            try
            {
                CResult<CPresenceInfo[]> presences = CContext.Controllers.Contacts.GetContactActualPresence(guidUser);
                if (presences == null || presences.Result == null)
                    return new CResult(true);

                foreach (CPresenceInfo presence in presences.Result)
                {
                    int instant = CRuleRangeDate.GetInstantIntByString(presence.Type, presence.StatusBusy);
                    if (instant >= 0)
                        ActivateRulesOnPresence(guidUser, instant);
                }
                return new CResult(true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult(false, ex.Message);
            }
        }

        #endregion

        #region User rules

        public CResult<CRule[]> GetModelRules(string domainGuid)
        {
            try
            {
                CRules rules = new CRules(domainGuid, CContext.Database.Queryable<CRule>().Where(r => r.DomainGuid == domainGuid && r.RuleType == ERuleType.TYPE).ToList());
                EnrichRules(rules);
                rules.Sort(RuleComparer);
                return new CResult<CRule[]>(rules.ToArray());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CRule[]>(ex.Message);
            }
        }

        /// <summary>
        /// A profile of the user (the active one when guidProfile is empty) with its rules in
        /// Rules, in the order they are tried, and the user's other rules in RulesDisabled.
        /// </summary>
        public CResult<CProfile> GetUserRules(string appGuid, string guidProfile, string guidUser)
        {
            try
            {
                if (string.IsNullOrEmpty(guidUser))
                    return Error<CProfile>(EError.RuleCanNotBeFound.ToString() + ": no user.");

                CProfile profile = GetProfileOrActive(guidUser, guidProfile);
                if (profile == null)
                    return Error<CProfile>("Profile '" + guidProfile + "' of user '" + guidUser + "' not found.");

                CRules rules = GetRulesInternal(appGuid, guidUser, ERuleType.Undefined, true);
                CProfile result = LoadProfileWithRules(profile.Guid, rules, IsActiveProfile(guidUser, profile.Guid));
                return new CResult<CProfile>(result);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile>(ex.Message);
            }
        }

        /// <summary>
        /// Stores the rule of rule.UserGuid and puts it in the profile (the active one when
        /// guidProfile is empty); returns that profile with its rules.
        /// </summary>
        public CResult<CProfile> SaveRule(string appGuid, string guidProfile, CRule rule)
        {
            try
            {
                if (rule == null || string.IsNullOrEmpty(rule.UserGuid))
                    return Error<CProfile>(EError.RuleCanNotBeFound.ToString() + ": no rule or no user.");

                CProfile profile = GetProfileOrActive(rule.UserGuid, guidProfile);
                if (profile == null)
                    return Error<CProfile>("Profile '" + guidProfile + "' of user '" + rule.UserGuid + "' not found.");

                lock (GetSyncRoot())
                {
                    SaveRuleInternal(appGuid, rule, true);
                    SaveRuleInProfile(appGuid, profile.Guid, rule.UserGuid, rule.Guid, false, true, false);
                }

                return GetUserRules(appGuid, profile.Guid, rule.UserGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile>(ex.Message);
            }
        }

        public CResult<CProfile> DeleteRule(string appGuid, string guidProfile, string guidUser, string guidRule)
        {
            try
            {
                CRule rule = CContext.Database.Queryable<CRule>().FirstOrDefault(r => r.Guid == guidRule && r.UserGuid == guidUser);
                if (rule == null)
                    return Error<CProfile>(EError.RuleCanNotBeFound.ToString());

                lock (GetSyncRoot())
                {
                    CContext.Database.Delete<CRule>(rule.Guid).ThrowIfError();
                    RemoveRuleFromProfiles(guidUser, rule.Guid);
                }

                return GetUserRules(appGuid, guidProfile, guidUser);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile>(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the user's own rules of the profile; the admin rules stay.
        /// </summary>
        public CResult<CProfile> DeleteRules(string appGuid, string guidProfile, string guidUser)
        {
            try
            {
                CProfile profile = GetProfileOrActive(guidUser, guidProfile);
                if (profile == null)
                    return Error<CProfile>("Profile '" + guidProfile + "' of user '" + guidUser + "' not found.");

                if (profile.RulesGuids != null && profile.RulesGuids.Count > 0)
                {
                    lock (GetSyncRoot())
                    {
                        List<string> guids = profile.RulesGuids.ToList();
                        foreach (CRule rule in CContext.Database.Queryable<CRule>().Where(r => r.UserGuid == guidUser && guids.Contains(r.Guid)).ToList())
                        {
                            CContext.Database.Delete<CRule>(rule.Guid).ThrowIfError();
                            RemoveRuleFromProfiles(guidUser, rule.Guid);
                        }
                    }
                }

                return GetUserRules(appGuid, profile.Guid, guidUser);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile>(ex.Message);
            }
        }

        public CResult<CProfile> SetActivationState(string appGuid, string guidProfile, string guidUser, string guidRule, ERuleActivationState state)
        {
            try
            {
                CRule rule = CContext.Database.Queryable<CRule>().FirstOrDefault(r => r.Guid == guidRule && r.UserGuid == guidUser);
                if (rule == null)
                    return Error<CProfile>(EError.RuleCanNotBeFound.ToString());

                lock (GetSyncRoot())
                {
                    SetRuleActivation(appGuid, rule, state, true, true, false, false, false, false).ThrowIfError();
                }

                return GetUserRules(appGuid, guidProfile, guidUser);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile>(ex.Message);
            }
        }

        /// <summary>
        /// The rule of the active profile that applies to a call at callDate: the first applicable
        /// one in the order of the rules, leaving out rulesToExclude and the rules of MAL and REC.
        /// Result is null when no rule applies.
        /// </summary>
        public CResult<CRule> FindTheRuleForRULScript(string userGuid, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude)
        {
            return FindTheRuleForScript(userGuid, callDate, caller, caller2, numMap, rulesToExclude, r => r.ApplicationGuid != CTwsApplicationsGuids.MAL && r.ApplicationGuid != CTwsApplicationsGuids.REC);
        }

        /// <summary>
        /// The same search among the rules of the MAL application.
        /// </summary>
        public CResult<CRule> FindTheRuleForMALScript(string userGuid, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude = null)
        {
            return FindTheRuleForScript(userGuid, callDate, caller, caller2, numMap, rulesToExclude, r => r.ApplicationGuid == CTwsApplicationsGuids.MAL);
        }

        private CResult<CRule> FindTheRuleForScript(string userGuid, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude, Func<CRule, bool> ofApplication)
        {
            try
            {
                if (string.IsNullOrEmpty(userGuid))
                    return Error<CRule>(EError.RuleCanNotBeFound.ToString() + ": no user.");

                CRules profileRules = GetProfileRulesInternal(CTwsApplicationsGuids.RUL, userGuid, string.Empty);
                List<CRule> candidates = profileRules.Where(ofApplication).Where(r => rulesToExclude == null || !rulesToExclude.Contains(r.Guid)).ToList();

                CRules rules = new CRules(userGuid, candidates);
                CRule rule = rules.FindTheRule(userGuid, callDate, caller, caller2, numMap);
                return new CResult<CRule>(rule);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CRule>(ex.Message);
            }
        }

        public string GetOfficialForwardNumber(string guidUser, string fwdContactGuid, CContact fwdContact, string fwdNumber, string fwdPhoneType, bool fwdToVoiceMail)
        {
            return CRuleForwardAction.GetOfficialForwardNumber(guidUser, fwdContactGuid, fwdContact, fwdNumber, fwdPhoneType, fwdToVoiceMail);
        }

        /// <summary>
        /// Rules whose date window opened or closed: date-filtered rules that are active outside
        /// their window, or inactive inside it, at dateTime.
        /// </summary>
        public CResult<CRule[]> GetAllRulesToActivateOrNotWithGoodOrBadDateTimeInterval(DateTime dateTime)
        {
            try
            {
                List<CRule> rules = CContext.Database.Queryable<CRule>().Where(r => r.IsDateFiltered && (r.ActivationState == ERuleActivationState.Active || r.ActivationState == ERuleActivationState.Inactive)).ToList();
                CRule[] result = rules.Where(r =>
                {
                    bool inside = CRuleRangeDate.IsInsideDate(dateTime, r.DateStart, r.DateEnd) && CRuleRangeDate.IsInsideHour(dateTime, r.TimeStart, r.TimeEnd) && CRuleRangeDate.IsInsideDay(dateTime, r.Days);
                    return (r.ActivationState == ERuleActivationState.Active && !inside) || (r.ActivationState == ERuleActivationState.Inactive && inside);
                }).ToArray();
                return new CResult<CRule[]>(result);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CRule[]>(ex.Message);
            }
        }

        /// <summary>
        /// Creates the voice mail rule of a user in a profile (the active one when profileGuid is
        /// empty).
        /// </summary>
        public CResult CreateDefaultVoiceMailRule(string guidUser, string domainGuid, string profileGuid = "")
        {
            CRule rule = new CRule();
            rule.UserGuid = guidUser;
            rule.DomainGuid = domainGuid;
            rule.ApplicationGuid = CTwsApplicationsGuids.RUL;
            rule.Name = ETWSGlobalName.VoiceMail.ToString();
            rule.RuleType = ERuleType.User;
            rule.ActivationState = ERuleActivationState.AlwaysEnabled;
            rule.CallDirection = ECallDirectionType.Indifferent;
            rule.ForwardType = EForwardType.NoAnswerVoiceMail;
            rule.ForwardToVoiceMail = true;
            return SaveRule(CTwsApplicationsGuids.RUL, profileGuid, rule);
        }

        public EError DeleteUsersRulesAndProfiles(string[] guidsUsers)
        {
            try
            {
                if (guidsUsers == null || guidsUsers.Length == 0)
                    return EError.NoError;

                lock (GetSyncRoot())
                {
                    List<string> rules = CContext.Database.Queryable<CRule>().Where(r => guidsUsers.Contains(r.UserGuid)).Select(r => r.Guid).ToList();
                    if (rules.Count > 0)
                        CContext.Database.Delete<CRule>(rules).ThrowIfError();

                    List<string> profiles = CContext.Database.Queryable<CProfile>().Where(p => guidsUsers.Contains(p.UserGuid)).Select(p => p.Guid).ToList();
                    if (profiles.Count > 0)
                        CContext.Database.Delete<CProfile>(profiles).ThrowIfError();
                }
                return EError.NoError;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return EError.GENERAL_BC_ERROR;
            }
        }

        #endregion

        #region Profiles

        public CResult<CProfile[]> GetProfiles(string guidUser)
        {
            try
            {
                if (string.IsNullOrEmpty(guidUser))
                    return Error<CProfile[]>(EError.RuleCanNotBeFound.ToString() + ": no user.");

                return new CResult<CProfile[]>(CContext.Controllers.User.GetProfiles(guidUser));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile[]>(ex.Message);
            }
        }

        public CResult<CProfile> GetActiveProfile(string guidUser)
        {
            try
            {
                if (string.IsNullOrEmpty(guidUser))
                    return Error<CProfile>(EError.RuleCanNotBeFound.ToString() + ": no user.");

                return new CResult<CProfile>(CContext.Controllers.User.GetActiveProfile(guidUser));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile>(ex.Message);
            }
        }

        public CResult<CProfile> SaveProfile(string guidUser, CProfile profile)
        {
            try
            {
                if (string.IsNullOrEmpty(guidUser) || profile == null)
                    return Error<CProfile>(EError.RuleCanNotBeFound.ToString() + ": no user or no profile.");

                return CContext.Controllers.User.SaveProfile(guidUser, profile);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile>(ex.Message);
            }
        }

        public CResult<CProfile> SetActiveProfile(string guidUser, string guidProfile)
        {
            try
            {
                if (string.IsNullOrEmpty(guidUser))
                    return Error<CProfile>(EError.RuleCanNotBeFound.ToString() + ": no user.");

                CResult<CProfile> result = CContext.Controllers.User.SetActiveProfile(guidUser, guidProfile);
                if (result.Ok && result.Result == null)
                    result.ErrorMessage = "Profile '" + guidProfile + "' of user '" + guidUser + "' not found.";
                return result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile>(ex.Message);
            }
        }

        public CResult DeleteProfile(string guidUser, string guidProfile)
        {
            try
            {
                if (string.IsNullOrEmpty(guidUser))
                    return new CResult(false, EError.RuleCanNotBeFound.ToString() + ": no user.");

                return CContext.Controllers.User.DeleteProfile(guidUser, guidProfile);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult(false, ex.Message);
            }
        }

        /// <summary>
        /// Sets the number calls go out with in a profile of the user (the first argument is the
        /// user's guid, as the rules web service passes it).
        /// </summary>
        public CResult<CProfile> SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber)
        {
            try
            {
                CProfile profile = GetProfileOrActive(guidToken, guidProfile);
                if (profile == null)
                    return Error<CProfile>("Profile '" + guidProfile + "' of user '" + guidToken + "' not found.");

                CContext.Database.Update<CProfile>(profile.Guid, "OutNumber", outNumber).ThrowIfError();
                profile.OutNumber = outNumber;
                return new CResult<CProfile>(profile);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CProfile>(ex.Message);
            }
        }

        #endregion

        #region PBX forwards

        public CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, string domainGuid, CForwardInfo pbxFwdInfo)
        {
            CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidUser);
            return VerifyUserRulesAndPBXForwardSetAndCreate(guidUser, user, string.Empty, pbxFwdInfo, domainGuid);
        }

        public CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, CContact user, string guidDevice, CForwardInfo pbxFwdInfo)
        {
            return VerifyUserRulesAndPBXForwardSetAndCreate(guidUser, user, guidDevice, pbxFwdInfo, null);
        }

        /// <summary>
        /// Puts on the PBX the forward of the rule that applies now (immediate, busy or no answer
        /// forward of the user's device), or takes it off when no rule applies. The forwards the
        /// PBX holds are read from the toolkit service when none are given.
        /// </summary>
        private CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, CContact user, string guidDevice, CForwardInfo pbxFwdInfo, string domainGuid)
        {
            try
            {
                if (user == null)
                    return new CResult(false, EError.RuleCanNotBeFound.ToString() + ": user '" + guidUser + "' not found.");

                if (string.IsNullOrEmpty(domainGuid))
                    domainGuid = user.DomainGuid;

                CRules rules = GetProfileRulesInternal(CTwsApplicationsGuids.RUL, guidUser, string.Empty);
                if (rules.ASTForceNoPBXActivation)
                    return new CResult(true);

                if (pbxFwdInfo == null)
                    pbxFwdInfo = CWebSvc.Instance.Toolkit_Rules_QueryDeviceForwardInfo(domainGuid, CContext.Controllers.Tokens.MAGIC_TOKEN, guidUser);
                if (pbxFwdInfo == null)
                    return new CResult(false, "The PBX forwards of user '" + guidUser + "' cannot be read.");

                CRule rule = rules.FindTheRule(guidUser, DateTime.Now, string.Empty, string.Empty, ENumMapNumberType.Work, string.Empty, ECallDirectionType.Undefined, true);
                int condition = rule == null ? -1 : GetPbxCondition(rule.ForwardType);
                string wanted = condition < 0 ? string.Empty : CRuleForwardAction.GetOfficialForwardNumber(guidUser, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber, rule.ForwardPhoneType, rule.ForwardToVoiceMail);

                EError status = EError.NO_ERROR;
                foreach (int pbxCondition in new int[] { 0, 2, 4 })
                {
                    string actual = pbxCondition == 0 ? pbxFwdInfo.Imm : pbxCondition == 2 ? pbxFwdInfo.Busy : pbxFwdInfo.NoAns;
                    string expected = pbxCondition == condition ? wanted : string.Empty;
                    if ((actual ?? string.Empty) == (expected ?? string.Empty))
                        continue;

                    if (string.IsNullOrEmpty(expected))
                        status = CWebSvc.Instance.Toolkit_Rules_SetAllPBXForwardOFF(domainGuid, guidUser, new int[] { pbxCondition });
                    else
                        status = CWebSvc.Instance.Toolkit_Rules_SetAllPBXForwardON(domainGuid, guidUser, new int[] { pbxCondition }, new string[] { expected });

                    if (status != EError.NO_ERROR)
                        break;
                }

                return status == EError.NO_ERROR ? new CResult(true) : new CResult(false, status.ToString());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult(false, ex.Message);
            }
        }

        /// <summary>
        /// The PBX forward condition of CWebSvc (0 immediate, 2 busy, 4 no answer) a forward type
        /// stands for, -1 for the others.
        /// </summary>
        private static int GetPbxCondition(EForwardType forwardType)
        {
            switch (forwardType)
            {
                case EForwardType.Always:
                case EForwardType.WorkAlways:
                case EForwardType.MobileAlways:
                case EForwardType.OtherAlways:
                    return 0;
                case EForwardType.Busy:
                case EForwardType.WorkBusy:
                case EForwardType.MobileBusy:
                    return 2;
                case EForwardType.NoAnswer:
                case EForwardType.WorkNoAnswer:
                case EForwardType.MobileNoAnswer:
                    return 4;
                default:
                    return -1;
            }
        }

        #endregion

        #region Admin rules

        public CResult<CRule[]> GetAdminRules(string appGuid, string guidDomain)
        {
            try
            {
                CRules rules = new CRules(guidDomain, CContext.Database.Queryable<CRule>().Where(r => r.DomainGuid == guidDomain && r.UserGuid == guidDomain && r.ApplicationGuid == appGuid).ToList().Where(r => r.RuleType == ERuleType.ADMIN).ToList());
                EnrichRules(rules, ERuleType.ADMIN);
                rules.Sort(RuleComparer);
                return new CResult<CRule[]>(rules.ToArray());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CRule[]>(ex.Message);
            }
        }

        /// <summary>
        /// Stores an admin rule of a domain (its UserGuid is the domain's guid).
        /// </summary>
        public CResult<CRule[]> SaveAdminRule(string appGuid, CRule rule)
        {
            try
            {
                if (rule == null || string.IsNullOrEmpty(rule.DomainGuid))
                    return Error<CRule[]>(EError.RuleCanNotBeFound.ToString() + ": no rule or no domain.");

                rule.RuleType = ERuleType.ADMIN;
                rule.ApplicationGuid = appGuid;
                if (string.IsNullOrEmpty(rule.UserGuid))
                    rule.UserGuid = rule.DomainGuid;

                lock (GetSyncRoot())
                {
                    SaveRuleInternal(appGuid, rule, true);
                }
                return GetAdminRules(appGuid, rule.DomainGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CRule[]>(ex.Message);
            }
        }

        public CResult<CRule[]> DeleteAdminRule(string appGuid, string guidDomain, string guidRule)
        {
            try
            {
                CRule rule = CContext.Database.Queryable<CRule>().FirstOrDefault(r => r.Guid == guidRule && r.DomainGuid == guidDomain);
                if (rule == null || rule.RuleType != ERuleType.ADMIN)
                    return Error<CRule[]>(EError.RuleCanNotBeFound.ToString());

                lock (GetSyncRoot())
                {
                    CContext.Database.Delete<CRule>(rule.Guid).ThrowIfError();
                }
                return GetAdminRules(appGuid, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CRule[]>(ex.Message);
            }
        }

        public CResult<CRule[]> DeleteAdminRules(string appGuid, string guidDomain)
        {
            try
            {
                CResult<CRule[]> rules = GetAdminRules(appGuid, guidDomain);
                rules.ThrowIfError();
                lock (GetSyncRoot())
                {
                    if (rules.Result.Length > 0)
                        CContext.Database.Delete<CRule>(rules.Result.Select(r => r.Guid).ToList()).ThrowIfError();
                }
                return GetAdminRules(appGuid, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CRule[]>(ex.Message);
            }
        }

        public CResult<CRule[]> SetAdminActivationState(string appGuid, string guidDomain, string guidRule, ERuleActivationState state)
        {
            try
            {
                CRule rule = CContext.Database.Queryable<CRule>().FirstOrDefault(r => r.Guid == guidRule && r.DomainGuid == guidDomain);
                if (rule == null || rule.RuleType != ERuleType.ADMIN)
                    return Error<CRule[]>(EError.RuleCanNotBeFound.ToString());

                lock (GetSyncRoot())
                {
                    SetRuleActivation(appGuid, rule, state, true, true, false, false, true, false).ThrowIfError();
                }
                return GetAdminRules(appGuid, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Error<CRule[]>(ex.Message);
            }
        }

        #endregion
    }
}
