using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// The connected user's own data: profile, passwords, profiles of rules, phones, presences
    /// and stored files.
    /// </summary>
    public interface IUserController
    {
        CContact Get(string guidToken);
        CUserProfile GetProfile(string guidToken);
        CUserProfile GetProfile(string guidToken, ESystemVersion TWSAppVersion);
        string GetMyApplicationPages(string guidToken);
        string GetAlerterContent(string guidToken);
        CResult SetCulture(string guidToken, string newCulture);

        CResult SetPassword(string guidUser, string newPassword);
        CResult GenerateNewPassword(string username);
        CResult SetVoiceMailPassword(string guidUser, string newVoiceMailPassword);
        CResult SetDevicePassword(string guidUser, string deviceNumber, string newPassword);
        CResult<TWS_Database.Artifacts.CDevicePbxLink> GetDevicePbxLink(string guidToken);

        CCollaborationInfos[] GetCollaborationInfos(string guidToken);
        CResult SetCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos);

        CProfile[] GetProfiles(string guidUser);
        CProfile GetActiveProfile(string guidUser);
        CResult<CProfile> SetActiveProfile(string guidUser, string guidProfile);
        CResult<CProfile> SaveProfile(string guidUser, CProfile profile);
        CResult DeleteProfile(string guidUser, string guidProfile);
        string GetActualOutNumber(string guidUser);
        EError RemoveRuleFromProfile(string guidUser, string guidProfile, string guidRule);
        EError RemoveRulesFromAllProfile(string guidUser, string[] guidRules);
        List<CMiniData> SearchForRulesFilter(string guidToken, EGuidType guidType, string search);

        List<CUserPhone> GetUserPhones(string guidToken);
        CResult<CUserPhone> SaveUserPhone(string guidToken, CUserPhone userPhone);
        CResult DeleteUserPhone(string guidToken, string guidUserPhone);

        CUserPresence[] GetUserPresences(string guidUser);
        CResult<CUserPresence> SaveUserPresence(CUserPresence userPresence);
        CResult DeleteUserPresences(string[] guidsUserPresences);

        CResult StoreFile(string guid, string filePath);
        CResult<string> GetFile(string guid);
    }
}
