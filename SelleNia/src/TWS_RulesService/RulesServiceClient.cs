namespace TWS_RulesService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RulesServiceClient : System.ServiceModel.ClientBase<TWS_RulesService.IRulesService>, TWS_RulesService.IRulesService {
        
        public RulesServiceClient() {
        }
        
        public RulesServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RulesServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RulesServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RulesServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public TWS_Database.CResult<TWS_Database.CRule[]> TWS_SaveAdminRule(string applicationShortName, string guidToken, TWS_Database.CRule rule, TWS_Database.CMiniData[] whosGuid) {
            return base.Channel.TWS_SaveAdminRule(applicationShortName, guidToken, rule, whosGuid);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CRule[]>> TWS_SaveAdminRuleAsync(string applicationShortName, string guidToken, TWS_Database.CRule rule, TWS_Database.CMiniData[] whosGuid) {
            return base.Channel.TWS_SaveAdminRuleAsync(applicationShortName, guidToken, rule, whosGuid);
        }
        
        public TWS_Database.CResult<TWS_Database.CRule[]> TWS_GetAdminRules(string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.TWS_GetAdminRules(applicationShortName, guidToken, guidDomain);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CRule[]>> TWS_GetAdminRulesAsync(string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.TWS_GetAdminRulesAsync(applicationShortName, guidToken, guidDomain);
        }
        
        public TWS_Database.CResult<TWS_Database.CRule[]> TWS_SetAdminActivationState(string applicationShortName, string guidToken, string guidDomain, string guidRule, TWS_Constants.ERuleActivationState state) {
            return base.Channel.TWS_SetAdminActivationState(applicationShortName, guidToken, guidDomain, guidRule, state);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CRule[]>> TWS_SetAdminActivationStateAsync(string applicationShortName, string guidToken, string guidDomain, string guidRule, TWS_Constants.ERuleActivationState state) {
            return base.Channel.TWS_SetAdminActivationStateAsync(applicationShortName, guidToken, guidDomain, guidRule, state);
        }
        
        public TWS_Database.CResult<TWS_Database.CRule[]> TWS_DeleteAdminRules(string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.TWS_DeleteAdminRules(applicationShortName, guidToken, guidDomain);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CRule[]>> TWS_DeleteAdminRulesAsync(string applicationShortName, string guidToken, string guidDomain) {
            return base.Channel.TWS_DeleteAdminRulesAsync(applicationShortName, guidToken, guidDomain);
        }
        
        public TWS_Database.CResult<TWS_Database.CRule[]> TWS_DeleteAdminRule(string applicationShortName, string guidToken, string guidDomain, string guidRule) {
            return base.Channel.TWS_DeleteAdminRule(applicationShortName, guidToken, guidDomain, guidRule);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CRule[]>> TWS_DeleteAdminRuleAsync(string applicationShortName, string guidToken, string guidDomain, string guidRule) {
            return base.Channel.TWS_DeleteAdminRuleAsync(applicationShortName, guidToken, guidDomain, guidRule);
        }
        
        public TWS_Database.CResult<string> TWS_GetTopUserRuleSharedName(string guidToken, string guidUserContact) {
            return base.Channel.TWS_GetTopUserRuleSharedName(guidToken, guidUserContact);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<string>> TWS_GetTopUserRuleSharedNameAsync(string guidToken, string guidUserContact) {
            return base.Channel.TWS_GetTopUserRuleSharedNameAsync(guidToken, guidUserContact);
        }
        
        public TWS_Database.CResult<string> TWS_GetTopUserRuleState(string guidToken, string guidUserContact) {
            return base.Channel.TWS_GetTopUserRuleState(guidToken, guidUserContact);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<string>> TWS_GetTopUserRuleStateAsync(string guidToken, string guidUserContact) {
            return base.Channel.TWS_GetTopUserRuleStateAsync(guidToken, guidUserContact);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.TWS_GetUserRules(applicationShortName, guidProfile, guidToken);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> TWS_GetUserRulesAsync(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.TWS_GetUserRulesAsync(applicationShortName, guidProfile, guidToken);
        }
        
        public TWS_Database.CResult<TWS_Database.CRule[]> TWS_GetModelRules(string guidToken, string domainGuid) {
            return base.Channel.TWS_GetModelRules(guidToken, domainGuid);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CRule[]>> TWS_GetModelRulesAsync(string guidToken, string domainGuid) {
            return base.Channel.TWS_GetModelRulesAsync(guidToken, domainGuid);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, TWS_Database.CRule rule) {
            return base.Channel.TWS_SaveRule(applicationShortName, guidProfile, guidToken, rule);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> TWS_SaveRuleAsync(string applicationShortName, string guidProfile, string guidToken, TWS_Database.CRule rule) {
            return base.Channel.TWS_SaveRuleAsync(applicationShortName, guidProfile, guidToken, rule);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, TWS_Constants.ERuleActivationState state) {
            return base.Channel.TWS_SetActivationState(applicationShortName, guidProfile, guidToken, guidRule, state);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> TWS_SetActivationStateAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule, TWS_Constants.ERuleActivationState state) {
            return base.Channel.TWS_SetActivationStateAsync(applicationShortName, guidProfile, guidToken, guidRule, state);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_DeleteRules(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.TWS_DeleteRules(applicationShortName, guidProfile, guidToken);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> TWS_DeleteRulesAsync(string applicationShortName, string guidProfile, string guidToken) {
            return base.Channel.TWS_DeleteRulesAsync(applicationShortName, guidProfile, guidToken);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule) {
            return base.Channel.TWS_DeleteRule(applicationShortName, guidProfile, guidToken, guidRule);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> TWS_DeleteRuleAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule) {
            return base.Channel.TWS_DeleteRuleAsync(applicationShortName, guidProfile, guidToken, guidRule);
        }
        
        public TWS_Database.CResult TWS_VerifyUserPBXForwards(string guidToken) {
            return base.Channel.TWS_VerifyUserPBXForwards(guidToken);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult> TWS_VerifyUserPBXForwardsAsync(string guidToken) {
            return base.Channel.TWS_VerifyUserPBXForwardsAsync(guidToken);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile[]> TWS_GetProfiles(string guidToken) {
            return base.Channel.TWS_GetProfiles(guidToken);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile[]>> TWS_GetProfilesAsync(string guidToken) {
            return base.Channel.TWS_GetProfilesAsync(guidToken);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_SetActiveProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_SetActiveProfile(guidToken, guidProfile);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> TWS_SetActiveProfileAsync(string guidToken, string guidProfile) {
            return base.Channel.TWS_SetActiveProfileAsync(guidToken, guidProfile);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber) {
            return base.Channel.TWS_SetOutNumberInProfile(guidToken, guidProfile, outNumber);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> TWS_SetOutNumberInProfileAsync(string guidToken, string guidProfile, string outNumber) {
            return base.Channel.TWS_SetOutNumberInProfileAsync(guidToken, guidProfile, outNumber);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_SaveProfile(string guidToken, TWS_Database.CProfile profile) {
            return base.Channel.TWS_SaveProfile(guidToken, profile);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> TWS_SaveProfileAsync(string guidToken, TWS_Database.CProfile profile) {
            return base.Channel.TWS_SaveProfileAsync(guidToken, profile);
        }
        
        public TWS_Database.CResult TWS_DeleteProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_DeleteProfile(guidToken, guidProfile);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CResult> TWS_DeleteProfileAsync(string guidToken, string guidProfile) {
            return base.Channel.TWS_DeleteProfileAsync(guidToken, guidProfile);
        }
        
        public TWS_Database.CMiniData[] TWS_SearchForRulesFilter(string guidToken, TWS_Constants.EGuidType guidType, string search) {
            return base.Channel.TWS_SearchForRulesFilter(guidToken, guidType, search);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CMiniData[]> TWS_SearchForRulesFilterAsync(string guidToken, TWS_Constants.EGuidType guidType, string search) {
            return base.Channel.TWS_SearchForRulesFilterAsync(guidToken, guidType, search);
        }
    }
}
