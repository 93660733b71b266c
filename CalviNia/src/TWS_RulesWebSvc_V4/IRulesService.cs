namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TWS_RulesWebSvc_V4.IRulesService")]
    public interface IRulesService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SaveAdminRule", ReplyAction="http://tempuri.org/IRulesService/TWS_SaveAdminRuleResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfArrayOfCRuleCLrqsexz TWS_SaveAdminRule(string applicationShortName, string guidToken, CalviNia.TWS_RulesWebSvc_V4.CRule rule, CalviNia.TWS_RulesWebSvc_V4.CMiniData[] whosGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetAdminRules", ReplyAction="http://tempuri.org/IRulesService/TWS_GetAdminRulesResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfArrayOfCRuleCLrqsexz TWS_GetAdminRules(string applicationShortName, string guidToken, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetAdminActivationState", ReplyAction="http://tempuri.org/IRulesService/TWS_SetAdminActivationStateResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfArrayOfCRuleCLrqsexz TWS_SetAdminActivationState(string applicationShortName, string guidToken, string guidDomain, string guidRule, CalviNia.TWS_RulesWebSvc_V4.ERuleActivationState state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteAdminRules", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteAdminRulesResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfArrayOfCRuleCLrqsexz TWS_DeleteAdminRules(string applicationShortName, string guidToken, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteAdminRule", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteAdminRuleResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfArrayOfCRuleCLrqsexz TWS_DeleteAdminRule(string applicationShortName, string guidToken, string guidDomain, string guidRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetUserRules", ReplyAction="http://tempuri.org/IRulesService/TWS_GetUserRulesResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfCProfileCLrqsexz TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetModelRules", ReplyAction="http://tempuri.org/IRulesService/TWS_GetModelRulesResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfArrayOfCRuleCLrqsexz TWS_GetModelRules(string guidToken, string domainGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SaveRule", ReplyAction="http://tempuri.org/IRulesService/TWS_SaveRuleResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfCProfileCLrqsexz TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, CalviNia.TWS_RulesWebSvc_V4.CRule rule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetActivationState", ReplyAction="http://tempuri.org/IRulesService/TWS_SetActivationStateResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfCProfileCLrqsexz TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, CalviNia.TWS_RulesWebSvc_V4.ERuleActivationState state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteRules", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteRulesResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfCProfileCLrqsexz TWS_DeleteRules(string applicationShortName, string guidProfile, string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteRule", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteRuleResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfCProfileCLrqsexz TWS_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_VerifyUserPBXForwards", ReplyAction="http://tempuri.org/IRulesService/TWS_VerifyUserPBXForwardsResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResult TWS_VerifyUserPBXForwards(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_GetProfiles", ReplyAction="http://tempuri.org/IRulesService/TWS_GetProfilesResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfArrayOfCProfileCLrqsexz TWS_GetProfiles(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetActiveProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_SetActiveProfileResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfCProfileCLrqsexz TWS_SetActiveProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SetOutNumberInProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_SetOutNumberInProfileResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfCProfileCLrqsexz TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SaveProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_SaveProfileResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResultOfCProfileCLrqsexz TWS_SaveProfile(string guidToken, CalviNia.TWS_RulesWebSvc_V4.CProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_DeleteProfile", ReplyAction="http://tempuri.org/IRulesService/TWS_DeleteProfileResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CResult TWS_DeleteProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRulesService/TWS_SearchForRulesFilter", ReplyAction="http://tempuri.org/IRulesService/TWS_SearchForRulesFilterResponse")]
        CalviNia.TWS_RulesWebSvc_V4.CMiniData[] TWS_SearchForRulesFilter(string guidToken, CalviNia.TWS_RulesWebSvc_V4.EGuidType guidType, string search);
    }
}
