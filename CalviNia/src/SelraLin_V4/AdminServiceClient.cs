namespace CalviNia.SelraLin_V4 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AdminServiceClient : System.ServiceModel.ClientBase<IAdminService>, IAdminService {
        public AdminServiceClient() {
        }
        
        public AdminServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AdminServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AdminServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AdminServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int TWS_DeleteRccConnections(string[] guidsRccConnections) {
            return base.Channel.TWS_DeleteRccConnections(guidsRccConnections);
        }
        
        public CEmailConfiguration TWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain) {
            return base.Channel.TWS_GetEmailConfigurationByApplicationShortName(applicationShortName, guidDomain);
        }
        
        public CEmailConfiguration TWS_SaveEmailConfiguration(CEmailConfiguration emailConfiguration) {
            return base.Channel.TWS_SaveEmailConfiguration(emailConfiguration);
        }
        
        public int TWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations) {
            return base.Channel.TWS_DeleteEmailConfigurations(guidsEmailConfigurations);
        }
        
        public CParameter[] TWS_GetParametersByApplication(string applicationShortName) {
            return base.Channel.TWS_GetParametersByApplication(applicationShortName);
        }
        
        public CParameter TWS_SaveParameter(CParameter parameter) {
            return base.Channel.TWS_SaveParameter(parameter);
        }
        
        public CTargetedParameter[] TWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain) {
            return base.Channel.TWS_GetTargetedParametersByParameter(guidParameter, guidDomain);
        }
        
        public CTargetedParameter TWS_SaveTargetedParameter(CTargetedParameter targetedParameter) {
            return base.Channel.TWS_SaveTargetedParameter(targetedParameter);
        }
        
        public int TWS_DeleteTargetedParameters(string[] guidsTargetedParameters) {
            return base.Channel.TWS_DeleteTargetedParameters(guidsTargetedParameters);
        }
        
        public CTwsService[] TWS_GetServicesStatus() {
            return base.Channel.TWS_GetServicesStatus();
        }
        
        public int TWS_StartService(string serviceName) {
            return base.Channel.TWS_StartService(serviceName);
        }
        
        public int TWS_StopService(string serviceName) {
            return base.Channel.TWS_StopService(serviceName);
        }
        
        public void TWS_SetLocalAdminUser(string username, string domain, string password) {
            base.Channel.TWS_SetLocalAdminUser(username, domain, password);
        }
        
        public int TWS_RemotingTest() {
            return base.Channel.TWS_RemotingTest();
        }
        
        public CLicenceInfos[] TWS_GetLicencesStatus() {
            return base.Channel.TWS_GetLicencesStatus();
        }
        
        public string TWS_GetDongleIdent() {
            return base.Channel.TWS_GetDongleIdent();
        }
        
        public int TWS_SaveLicenceFile(string content) {
            return base.Channel.TWS_SaveLicenceFile(content);
        }
        
        public int TWS_KeepSessionAlive() {
            return base.Channel.TWS_KeepSessionAlive();
        }
        
        public object TWS_GetDefaultObject(string typeName, string parameter, string guidDomain) {
            return base.Channel.TWS_GetDefaultObject(typeName, parameter, guidDomain);
        }
        
        public int TWS_InitDefaultData(ETwsVariant variant) {
            return base.Channel.TWS_InitDefaultData(variant);
        }
        
        public string TWS_GetConfigPath() {
            return base.Channel.TWS_GetConfigPath();
        }
        
        public string TWS_GetVersion() {
            return base.Channel.TWS_GetVersion();
        }
        
        public string TWS_GetAdminMenu() {
            return base.Channel.TWS_GetAdminMenu();
        }
        
        public CQuickConfigResult TWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, string username, string encryptedPassword) {
            return base.Channel.TWS_RunQuickConfig(companyName, domainName, pbxType, pbxIpAddress, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix, username, encryptedPassword);
        }
        
        public string[] TWS_GetHiddenItems(string guidDomain) {
            return base.Channel.TWS_GetHiddenItems(guidDomain);
        }
        
        public CDevice[] TWS_GetDevicesByDomain(string guidDomain) {
            return base.Channel.TWS_GetDevicesByDomain(guidDomain);
        }
        
        public CResultOfCDeviceCLrqsexz TWS_SaveDevice(CDevice device) {
            return base.Channel.TWS_SaveDevice(device);
        }
        
        public string TWS_GenerateLicencesReport() {
            return base.Channel.TWS_GenerateLicencesReport();
        }
        
        public CMiniData[] TWS_GetMiniData(EGuidType type, string[] guids) {
            return base.Channel.TWS_GetMiniData(type, guids);
        }
        
        public CMiniData[] TWS_GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain) {
            return base.Channel.TWS_GetMiniDataByDomain(guidTypes, guidDomain);
        }
        
        public CMiniData[] TWS_GetDeviceUse(string deviceNumber, string guidDomain) {
            return base.Channel.TWS_GetDeviceUse(deviceNumber, guidDomain);
        }
        
        public CAdminUser[] TWS_GetAllAdminUsers() {
            return base.Channel.TWS_GetAllAdminUsers();
        }
        
        public CAdminUser TWS_CheckAdminUser(string username, string password) {
            return base.Channel.TWS_CheckAdminUser(username, password);
        }
        
        public CAdminUser TWS_SaveAdminUser(CAdminUser adminUser) {
            return base.Channel.TWS_SaveAdminUser(adminUser);
        }
        
        public int TWS_DeleteAdminUsers(string[] guidsAdminUsers) {
            return base.Channel.TWS_DeleteAdminUsers(guidsAdminUsers);
        }
        
        public CApplication[] TWS_GetAllApplications() {
            return base.Channel.TWS_GetAllApplications();
        }
        
        public CApplication TWS_GetApplicationByShortName(string shortName) {
            return base.Channel.TWS_GetApplicationByShortName(shortName);
        }
        
        public CApplication TWS_SaveApplication(CApplication application) {
            return base.Channel.TWS_SaveApplication(application);
        }
        
        public int TWS_DeleteApplications(string[] guidsApplications) {
            return base.Channel.TWS_DeleteApplications(guidsApplications);
        }
        
        public CCompany[] TWS_GetAllCompanies() {
            return base.Channel.TWS_GetAllCompanies();
        }
        
        public CCompany TWS_SaveCompany(CCompany company) {
            return base.Channel.TWS_SaveCompany(company);
        }
        
        public int TWS_DeleteCompanies(string[] guidsCompanies) {
            return base.Channel.TWS_DeleteCompanies(guidsCompanies);
        }
        
        public CCompany TWS_GetCompanyByGuid(string guidCompany) {
            return base.Channel.TWS_GetCompanyByGuid(guidCompany);
        }
        
        public CDomain[] TWS_GetDomainsByCompany(string guidCompany) {
            return base.Channel.TWS_GetDomainsByCompany(guidCompany);
        }
        
        public CDomain TWS_CreateDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix) {
            return base.Channel.TWS_CreateDomain(domain, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix);
        }
        
        public CDomain TWS_SaveDomain(CDomain domain) {
            return base.Channel.TWS_SaveDomain(domain);
        }
        
        public int TWS_DeleteDomains(string[] guidsDomains) {
            return base.Channel.TWS_DeleteDomains(guidsDomains);
        }
        
        public CToken TWS_GetTokenByUser(string guidUser) {
            return base.Channel.TWS_GetTokenByUser(guidUser);
        }
        
        public CContact TWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain) {
            return base.Channel.TWS_GetUserByDeviceNumber(deviceNumber, guidDomain);
        }
        
        public CContact TWS_GetUserByUserName(string userName, string guidDomain) {
            return base.Channel.TWS_GetUserByUserName(userName, guidDomain);
        }
        
        public CContact[] TWS_GetUsersByDomain(string guidDomain) {
            return base.Channel.TWS_GetUsersByDomain(guidDomain);
        }
        
        public CContact TWS_SaveUser(CContact user) {
            return base.Channel.TWS_SaveUser(user);
        }
        
        public int TWS_DeleteUsers(string[] guidsUsers) {
            return base.Channel.TWS_DeleteUsers(guidsUsers);
        }
        
        public int TWS_DeleteDisabledUsers(string guidDomain) {
            return base.Channel.TWS_DeleteDisabledUsers(guidDomain);
        }
        
        public CGroup[] TWS_GetGroupsByDomain(string guidDomain) {
            return base.Channel.TWS_GetGroupsByDomain(guidDomain);
        }
        
        public CGroup TWS_SaveGroup(CGroup group) {
            return base.Channel.TWS_SaveGroup(group);
        }
        
        public int TWS_DeleteGroups(string[] guidsGroups) {
            return base.Channel.TWS_DeleteGroups(guidsGroups);
        }
        
        public string[] TWS_GetUsersGuidsByGroup(string guidGroup) {
            return base.Channel.TWS_GetUsersGuidsByGroup(guidGroup);
        }
        
        public string[] TWS_GetGroupsGuidsByUser(string guidUser) {
            return base.Channel.TWS_GetGroupsGuidsByUser(guidUser);
        }
        
        public int TWS_AddUsersToGroup(string[] guidsUsers, string guidGroup) {
            return base.Channel.TWS_AddUsersToGroup(guidsUsers, guidGroup);
        }
        
        public int TWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup) {
            return base.Channel.TWS_RemoveUsersFromGroup(guidsUsers, guidGroup);
        }
        
        public CDirectory[] TWS_GetUserImportsByDomain(string guidDomain) {
            return base.Channel.TWS_GetUserImportsByDomain(guidDomain);
        }
        
        public CDirectory[] TWS_GetDirectoriesByDomain(string guidDomain) {
            return base.Channel.TWS_GetDirectoriesByDomain(guidDomain);
        }
        
        public CDirectory TWS_SaveDirectory(CDirectory directory) {
            return base.Channel.TWS_SaveDirectory(directory);
        }
        
        public int TWS_DeleteDirectories(string[] guidsDirectories) {
            return base.Channel.TWS_DeleteDirectories(guidsDirectories);
        }
        
        public CMiniData[] TWS_GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain) {
            return base.Channel.TWS_GetAuthorizedMiniDataBySomething(guidWhatType, guidWhat, guidWhoTypes, guidDomain);
        }
        
        public int TWS_AddAuthorizations(CAuthorization[] authorizations) {
            return base.Channel.TWS_AddAuthorizations(authorizations);
        }
        
        public int TWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType) {
            return base.Channel.TWS_RemoveAuthorizations(guidsWho, guidWhat, guidWhatType);
        }
        
        public int TWS_DeleteAuthorizations(string[] guidsAuthorizations) {
            return base.Channel.TWS_DeleteAuthorizations(guidsAuthorizations);
        }
        
        public CPbxLink[] TWS_GetPbxLinksByDomain(string guidDomain) {
            return base.Channel.TWS_GetPbxLinksByDomain(guidDomain);
        }
        
        public CPbxLink[] TWS_GetPbxLinksByProtocol(string guidDomain, EProtocol protocol) {
            return base.Channel.TWS_GetPbxLinksByProtocol(guidDomain, protocol);
        }
        
        public CPbxLink TWS_SavePbxLink(CPbxLink pbxLink) {
            return base.Channel.TWS_SavePbxLink(pbxLink);
        }
        
        public int TWS_DeletePbxLinks(string[] guidsPbxLinks) {
            return base.Channel.TWS_DeletePbxLinks(guidsPbxLinks);
        }
        
        public CDialingPlan TWS_GetDialingPlanByDomain(string guidDomain) {
            return base.Channel.TWS_GetDialingPlanByDomain(guidDomain);
        }
        
        public CDialingPlan TWS_SaveDialingPlan(CDialingPlan dialingPlan) {
            return base.Channel.TWS_SaveDialingPlan(dialingPlan);
        }
        
        public int TWS_DeleteDialingPlans(string[] guidsDialingPlans) {
            return base.Channel.TWS_DeleteDialingPlans(guidsDialingPlans);
        }
        
        public int TWS_ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content) {
            return base.Channel.TWS_ImportDialingPlanRules(guidDomain, type, content);
        }
        
        public int TWS_ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type) {
            return base.Channel.TWS_ExportDialingPlanRules(guidDomain, type);
        }
        
        public CBotsGroup TWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain) {
            return base.Channel.TWS_GetBotsGroupByApplicationShortName(applicationShortName, guidDomain);
        }
        
        public CBotsGroup TWS_SaveBotsGroup(CBotsGroup botsGroup) {
            return base.Channel.TWS_SaveBotsGroup(botsGroup);
        }
        
        public int TWS_DeleteBotsGroups(string[] guidsBotsGroups) {
            return base.Channel.TWS_DeleteBotsGroups(guidsBotsGroups);
        }
        
        public CCallbackGroup[] TWS_GetCallbackGroupsByDomain(string guidDomain) {
            return base.Channel.TWS_GetCallbackGroupsByDomain(guidDomain);
        }
        
        public CCallbackGroup TWS_SaveCallbackGroup(CCallbackGroup callbackGroup) {
            return base.Channel.TWS_SaveCallbackGroup(callbackGroup);
        }
        
        public int TWS_DeleteCallbackGroups(string[] guidsCallbackGroups) {
            return base.Channel.TWS_DeleteCallbackGroups(guidsCallbackGroups);
        }
        
        public CCollaborationServer[] TWS_GetCollaborationServersByDomain(string guidDomain) {
            return base.Channel.TWS_GetCollaborationServersByDomain(guidDomain);
        }
        
        public CCollaborationServer TWS_SaveCollaborationServer(CCollaborationServer collaborationServer) {
            return base.Channel.TWS_SaveCollaborationServer(collaborationServer);
        }
        
        public int TWS_DeleteCollaborationServers(string[] guidsCollaborationServers) {
            return base.Channel.TWS_DeleteCollaborationServers(guidsCollaborationServers);
        }
        
        public CIntercomGroup[] TWS_GetIntercomGroupsByDomain(string guidDomain) {
            return base.Channel.TWS_GetIntercomGroupsByDomain(guidDomain);
        }
        
        public CIntercomGroup TWS_SaveIntercomGroup(CIntercomGroup intercomGroup) {
            return base.Channel.TWS_SaveIntercomGroup(intercomGroup);
        }
        
        public int TWS_DeleteIntercomGroups(string[] guidsIntercomGroups) {
            return base.Channel.TWS_DeleteIntercomGroups(guidsIntercomGroups);
        }
        
        public CMailServer[] TWS_GetMailServersByDomain(string guidDomain) {
            return base.Channel.TWS_GetMailServersByDomain(guidDomain);
        }
        
        public CMailServer TWS_SaveMailServer(CMailServer mailServer) {
            return base.Channel.TWS_SaveMailServer(mailServer);
        }
        
        public int TWS_DeleteMailServers(string[] guidsMailServers) {
            return base.Channel.TWS_DeleteMailServers(guidsMailServers);
        }
        
        public CPhoneQueue[] TWS_GetPhoneQueuesByDomain(string guidDomain) {
            return base.Channel.TWS_GetPhoneQueuesByDomain(guidDomain);
        }
        
        public CPhoneQueue TWS_SavePhoneQueue(CPhoneQueue phoneQueue) {
            return base.Channel.TWS_SavePhoneQueue(phoneQueue);
        }
        
        public int TWS_DeletePhoneQueues(string[] guidsPhoneQueues) {
            return base.Channel.TWS_DeletePhoneQueues(guidsPhoneQueues);
        }
        
        public CScript[] TWS_GetScriptsByDomain(string guidDomain) {
            return base.Channel.TWS_GetScriptsByDomain(guidDomain);
        }
        
        public CScript TWS_SaveScript(CScript script) {
            return base.Channel.TWS_SaveScript(script);
        }
        
        public int TWS_DeleteScripts(string[] guidsScripts) {
            return base.Channel.TWS_DeleteScripts(guidsScripts);
        }
        
        public CSmsProvider[] TWS_GetSmsProvidersByDomain(string guidDomain) {
            return base.Channel.TWS_GetSmsProvidersByDomain(guidDomain);
        }
        
        public CSmsProvider TWS_SaveSmsProvider(CSmsProvider smsProvider) {
            return base.Channel.TWS_SaveSmsProvider(smsProvider);
        }
        
        public int TWS_DeleteSmsProviders(string[] guidsSmsProviders) {
            return base.Channel.TWS_DeleteSmsProviders(guidsSmsProviders);
        }
        
        public CTelenorLink[] TWS_GetTelenorLinksByDomain(string guidDomain) {
            return base.Channel.TWS_GetTelenorLinksByDomain(guidDomain);
        }
        
        public CTelenorLink TWS_SaveTelenorLink(CTelenorLink telenorLink) {
            return base.Channel.TWS_SaveTelenorLink(telenorLink);
        }
        
        public int TWS_DeleteTelenorLinks(string[] guidsTelenorLinks) {
            return base.Channel.TWS_DeleteTelenorLinks(guidsTelenorLinks);
        }
        
        public CDirectoryServerA5000[] TWS_GetDirectoryServersA5000ByDomain(string guidDomain) {
            return base.Channel.TWS_GetDirectoryServersA5000ByDomain(guidDomain);
        }
        
        public CDirectoryServerA5000 TWS_SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000) {
            return base.Channel.TWS_SaveDirectoryServerA5000(directoryServerA5000);
        }
        
        public int TWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000) {
            return base.Channel.TWS_DeleteDirectoryServersA5000(guidsDirectoryServersA5000);
        }
        
        public CDirectoryServerIntelligate[] TWS_GetDirectoryServersIntelligateByDomain(string guidDomain) {
            return base.Channel.TWS_GetDirectoryServersIntelligateByDomain(guidDomain);
        }
        
        public CDirectoryServerIntelligate TWS_SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate) {
            return base.Channel.TWS_SaveDirectoryServerIntelligate(directoryServerIntelligate);
        }
        
        public int TWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate) {
            return base.Channel.TWS_DeleteDirectoryServersIntelligate(guidsDirectoryServersIntelligate);
        }
        
        public CRccConnection[] TWS_GetRccConnectionsByDomain(string guidDomain) {
            return base.Channel.TWS_GetRccConnectionsByDomain(guidDomain);
        }
        
        public CRccConnection TWS_SaveRccConnection(CRccConnection rccConnection) {
            return base.Channel.TWS_SaveRccConnection(rccConnection);
        }
    }
}
