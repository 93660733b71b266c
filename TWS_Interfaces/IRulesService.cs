using System;
using System.Collections.Generic;
using System.ServiceModel;

using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Contrat du service des règles (TWS_RulesWebSvc) : règles d'administration, règles et
    /// profils des utilisateurs.
    /// </summary>
    [ServiceContract]
    public interface IRulesService
    {
        [OperationContract]
        CResult<CRule[]> TWS_SaveAdminRule(string applicationShortName, string guidToken, CRule rule, CMiniData[] whosGuid);

        [OperationContract]
        CResult<CRule[]> TWS_GetAdminRules(string applicationShortName, string guidToken, string guidDomain);

        [OperationContract]
        CResult<CRule[]> TWS_SetAdminActivationState(string applicationShortName, string guidToken, string guidDomain, string guidRule, ERuleActivationState state);

        [OperationContract]
        CResult<CRule[]> TWS_DeleteAdminRules(string applicationShortName, string guidToken, string guidDomain);

        [OperationContract]
        CResult<CRule[]> TWS_DeleteAdminRule(string applicationShortName, string guidToken, string guidDomain, string guidRule);

        [OperationContract]
        CResult<string> TWS_GetTopUserRuleSharedName(string guidToken, string guidUserContact);

        [OperationContract]
        CResult<string> TWS_GetTopUserRuleState(string guidToken, string guidUserContact);

        [OperationContract]
        CResult<CProfile> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken);

        [OperationContract]
        CResult<CRule[]> TWS_GetModelRules(string guidToken, string domainGuid);

        [OperationContract]
        CResult<CProfile> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, CRule rule);

        [OperationContract]
        CResult<CProfile> TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, ERuleActivationState state);

        [OperationContract]
        CResult<CProfile> TWS_DeleteRules(string applicationShortName, string guidProfile, string guidToken);

        [OperationContract]
        CResult<CProfile> TWS_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule);

        [OperationContract]
        CResult TWS_VerifyUserPBXForwards(string guidToken);

        [OperationContract]
        CResult<CProfile[]> TWS_GetProfiles(string guidToken);

        [OperationContract]
        CResult<CProfile> TWS_SetActiveProfile(string guidToken, string guidProfile);

        [OperationContract]
        CResult<CProfile> TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber);

        [OperationContract]
        CResult<CProfile> TWS_SaveProfile(string guidToken, CProfile profile);

        [OperationContract]
        CResult TWS_DeleteProfile(string guidToken, string guidProfile);

        [OperationContract]
        List<CMiniData> TWS_SearchForRulesFilter(string guidToken, EGuidType guidType, string search);
    }
}
