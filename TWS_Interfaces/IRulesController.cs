using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Forwarding rules and profiles of the users and the domains' admin rules.
    /// </summary>
    public interface IRulesController
    {
        int RemotingTest();

        CResult ActivateRulesOnPresence(string userGuid, int instant, bool isInactivityUpdate = false);
        CResult DisableUserRulesOnPresence(string userGuid, int instant);
        int GetInstantInt(EPresenceType presence, object presenceEnumObject);
        int GetInstantIntByPresenceString(EPresenceType presence, string enumObjectType);

        CResult<CRule[]> GetModelRules(string domainGuid);
        CResult<CProfile> GetUserRules(string appGuid, string guidProfile, string guidUser);
        CResult<CProfile> SaveRule(string appGuid, string guidProfile, CRule rule);
        CResult<CProfile> DeleteRule(string appGuid, string guidProfile, string guidUser, string guidRule);
        CResult<CProfile> DeleteRules(string appGuid, string guidProfile, string guidUser);
        CResult<CProfile> SetActivationState(string appGuid, string guidProfile, string guidUser, string guidRule, ERuleActivationState state);
        CResult<CRule> FindTheRuleForRULScript(string userGuid, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude);
        CResult<CRule> FindTheRuleForMALScript(string userGuid, DateTime callDate, string caller, string caller2, ENumMapNumberType numMap, string[] rulesToExclude = null);

        CResult<CProfile[]> GetProfiles(string guidUser);
        CResult<CProfile> GetActiveProfile(string guidUser);
        CResult<CProfile> SaveProfile(string guidUser, CProfile profile);
        CResult<CProfile> SetActiveProfile(string guidUser, string guidProfile);
        CResult DeleteProfile(string guidUser, string guidProfile);
        CResult<CProfile> SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber);

        CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, string domainGuid, CForwardInfo pbxFwdInfo);
        CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, CContact user, string guidDevice, CForwardInfo pbxFwdInfo);
        CResult VerifyUserPresenceRulesAndSet(string guidUser, CContact user);
        string GetOfficialForwardNumber(string guidUser, string fwdContactGuid, CContact fwdContact, string fwdNumber, string fwdPhoneType, bool fwdToVoiceMail);

        CResult<CRule[]> GetAdminRules(string appGuid, string guidDomain);
        CResult<CRule[]> SaveAdminRule(string appGuid, CRule rule);
        CResult<CRule[]> DeleteAdminRule(string appGuid, string guidDomain, string guidRule);
        CResult<CRule[]> DeleteAdminRules(string appGuid, string guidDomain);
        CResult<CRule[]> SetAdminActivationState(string appGuid, string guidDomain, string guidRule, ERuleActivationState state);
        CResult<CRule[]> GetAllRulesToActivateOrNotWithGoodOrBadDateTimeInterval(DateTime dateTime);

        EError DeleteUsersRulesAndProfiles(string[] guidsUsers);
        CResult CreateDefaultVoiceMailRule(string guidUser, string domainGuid, string profileGuid = "");
    }
}
