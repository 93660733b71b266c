namespace SelraLin {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AdminServiceClient : System.ServiceModel.ClientBase<IAdminService>, IAdminService {
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveSmsProviderDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveSmsProviderDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveSmsProviderCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteSmsProvidersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteSmsProvidersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteSmsProvidersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetTelenorLinksByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetTelenorLinksByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetTelenorLinksByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveTelenorLinkDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveTelenorLinkDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveTelenorLinkCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteTelenorLinksDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteTelenorLinksDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteTelenorLinksCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDirectoryServersA5000ByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDirectoryServersA5000ByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDirectoryServersA5000ByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveDirectoryServerA5000Delegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveDirectoryServerA5000Delegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveDirectoryServerA5000CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteDirectoryServersA5000Delegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteDirectoryServersA5000Delegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteDirectoryServersA5000CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDirectoryServersIntelligateByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDirectoryServersIntelligateByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDirectoryServersIntelligateByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveDirectoryServerIntelligateDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveDirectoryServerIntelligateDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveDirectoryServerIntelligateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteDirectoryServersIntelligateDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteDirectoryServersIntelligateDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteDirectoryServersIntelligateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetRccConnectionsByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetRccConnectionsByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetRccConnectionsByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveRccConnectionDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveRccConnectionDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveRccConnectionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteRccConnectionsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteRccConnectionsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteRccConnectionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetEmailConfigurationByApplicationShortNameDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetEmailConfigurationByApplicationShortNameDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetEmailConfigurationByApplicationShortNameCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveEmailConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveEmailConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveEmailConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteEmailConfigurationsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteEmailConfigurationsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteEmailConfigurationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetParameterDefaultValueDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetParameterDefaultValueDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetParameterDefaultValueCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetParametersByApplicationDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetParametersByApplicationDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetParametersByApplicationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveParameterDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveParameterDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveParameterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetTargetedParametersByParameterDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetTargetedParametersByParameterDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetTargetedParametersByParameterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveTargetedParameterDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveTargetedParameterDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveTargetedParameterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteTargetedParametersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteTargetedParametersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteTargetedParametersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SetParametersValuesForGroupDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SetParametersValuesForGroupDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SetParametersValuesForGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetServicesStatusDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetServicesStatusDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetServicesStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_StartServiceDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_StartServiceDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_StartServiceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_StopServiceDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_StopServiceDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_StopServiceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SetLocalAdminUserDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SetLocalAdminUserDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SetLocalAdminUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_RemotingTestDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_RemotingTestDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_RemotingTestCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetLicencesStatusDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetLicencesStatusDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetLicencesStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDongleIdentDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDongleIdentDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDongleIdentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveLicenceFileDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveLicenceFileDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveLicenceFileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_KeepSessionAliveDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_KeepSessionAliveDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_KeepSessionAliveCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDefaultObjectDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDefaultObjectDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDefaultObjectCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_InitDefaultDataDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_InitDefaultDataDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_InitDefaultDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetConfigPathDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetConfigPathDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetConfigPathCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetVersionDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetVersionDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetVersionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetAdminMenuDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetAdminMenuDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetAdminMenuCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_RunQuickConfigDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_RunQuickConfigDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_RunQuickConfigCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetHiddenItemsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetHiddenItemsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetHiddenItemsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDevicesByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDevicesByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDevicesByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveDeviceDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GenerateLicencesReportDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GenerateLicencesReportDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GenerateLicencesReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetAuthorizedMiniDataBySomeoneDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetAuthorizedMiniDataBySomeoneDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetAuthorizedMiniDataBySomeoneCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetUsersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetUsersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetUsersForAdminDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetUsersForAdminDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetUsersForAdminCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetUserDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetUserDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_CheckUniqueUsernameDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_CheckUniqueUsernameDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_CheckUniqueUsernameCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_CheckUniqueDeviceNumberDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_CheckUniqueDeviceNumberDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_CheckUniqueDeviceNumberCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetMiniParameterDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetMiniParameterDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetMiniParameterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetParameterValueDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetParameterValueDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetParameterValueCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SetMiniParameterDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SetMiniParameterDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SetMiniParameterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetMiniDataDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetMiniDataDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetMiniDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetMiniDataByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetMiniDataByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetMiniDataByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDeviceUseDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDeviceUseDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDeviceUseCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetAllAdminUsersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetAllAdminUsersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetAllAdminUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_CheckAdminUserDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_CheckAdminUserDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_CheckAdminUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveAdminUserDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveAdminUserDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveAdminUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteAdminUsersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteAdminUsersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteAdminUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetAllApplicationsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetAllApplicationsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetAllApplicationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetApplicationByShortNameDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetApplicationByShortNameDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetApplicationByShortNameCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveApplicationDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveApplicationDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveApplicationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteApplicationsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteApplicationsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteApplicationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetAllCompaniesDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetAllCompaniesDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetAllCompaniesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveCompanyDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveCompanyDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveCompanyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteCompaniesDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteCompaniesDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteCompaniesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetCompanyByGuidDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetCompanyByGuidDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetCompanyByGuidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDomainsByCompanyDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDomainsByCompanyDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDomainsByCompanyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_CreateDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_CreateDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_CreateDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteDomainsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteDomainsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteDomainsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetTokenByUserDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetTokenByUserDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetTokenByUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetUserByDeviceNumberDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetUserByDeviceNumberDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetUserByDeviceNumberCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetUserByUserNameDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetUserByUserNameDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetUserByUserNameCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetUsersByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetUsersByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetUsersByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_CountUsersByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_CountUsersByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_CountUsersByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveUserDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveUserDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveContactDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveContactDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveContactCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteUsersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteUsersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteDisabledUsersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteDisabledUsersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteDisabledUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DisableUsersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DisableUsersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DisableUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_EnableUsersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_EnableUsersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_EnableUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetGroupsByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetGroupsByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetGroupsByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveGroupDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveGroupDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetUsersGuidsByGroupDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetUsersGuidsByGroupDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetUsersGuidsByGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetGroupsGuidsByUserDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetGroupsGuidsByUserDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetGroupsGuidsByUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_AddUsersToGroupDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_AddUsersToGroupDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_AddUsersToGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_AddUserToGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_AddUserToGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_AddUserToGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_RemoveUsersFromGroupDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_RemoveUsersFromGroupDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_RemoveUsersFromGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_RemoveUserFromGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_RemoveUserFromGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_RemoveUserFromGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetUserImportsByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetUserImportsByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetUserImportsByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDirectoriesByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDirectoriesByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDirectoriesByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDirectoryByGuidDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDirectoryByGuidDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDirectoryByGuidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveDirectoryDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveDirectoryDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveDirectoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveDirectoryWithSourceDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveDirectoryWithSourceDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveDirectoryWithSourceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteDirectoriesDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteDirectoriesDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteDirectoriesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetGoogleAppsFileDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetGoogleAppsFileDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetGoogleAppsFileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetAuthorizedMiniDataBySomethingDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetAuthorizedMiniDataBySomethingDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetAuthorizedMiniDataBySomethingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_AddAuthorizationsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_AddAuthorizationsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_AddAuthorizationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_RemoveAuthorizationsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_RemoveAuthorizationsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_RemoveAuthorizationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteAuthorizationsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteAuthorizationsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteAuthorizationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetPbxLinksByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetPbxLinksByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetPbxLinksByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetPbxLinksByProtocolDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetPbxLinksByProtocolDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetPbxLinksByProtocolCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SavePbxLinkDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SavePbxLinkDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SavePbxLinkCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeletePbxLinksDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeletePbxLinksDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeletePbxLinksCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetUsernamesUsedPbxLinkDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetUsernamesUsedPbxLinkDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetUsernamesUsedPbxLinkCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDialingPlanByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDialingPlanByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDialingPlanByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetDialingPlansByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetDialingPlansByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetDialingPlansByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveDialingPlanDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveDialingPlanDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveDialingPlanCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteDialingPlansDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteDialingPlansDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteDialingPlansCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_ImportDialingPlanRulesDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_ImportDialingPlanRulesDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_ImportDialingPlanRulesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_NormalizeNumberByDialingPlanDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_NormalizeNumberByDialingPlanDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_NormalizeNumberByDialingPlanCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_ExportDialingPlanRulesDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_ExportDialingPlanRulesDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_ExportDialingPlanRulesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetBotsGroupByApplicationShortNameDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetBotsGroupByApplicationShortNameDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetBotsGroupByApplicationShortNameCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveBotsGroupDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveBotsGroupDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveBotsGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteBotsGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteBotsGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteBotsGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetCallbackGroupsByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetCallbackGroupsByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetCallbackGroupsByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveCallbackGroupDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveCallbackGroupDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveCallbackGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteCallbackGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteCallbackGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteCallbackGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetCollaborationServersByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetCollaborationServersByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetCollaborationServersByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetCollaborationServerByGuidDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetCollaborationServerByGuidDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetCollaborationServerByGuidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveCollaborationServerDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveCollaborationServerDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveCollaborationServerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteCollaborationServersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteCollaborationServersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteCollaborationServersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetIntercomGroupsByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetIntercomGroupsByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetIntercomGroupsByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveIntercomGroupDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveIntercomGroupDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveIntercomGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteIntercomGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteIntercomGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteIntercomGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetMailServersByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetMailServersByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetMailServersByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveMailServerDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveMailServerDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveMailServerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteMailServersDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteMailServersDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteMailServersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetPhoneQueuesByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetPhoneQueuesByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetPhoneQueuesByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SavePhoneQueueDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SavePhoneQueueDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SavePhoneQueueCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeletePhoneQueuesDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeletePhoneQueuesDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeletePhoneQueuesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetScriptsByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetScriptsByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetScriptsByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_SaveScriptDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_SaveScriptDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_SaveScriptCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_DeleteScriptsDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_DeleteScriptsDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_DeleteScriptsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginTWS_GetSmsProvidersByDomainDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndTWS_GetSmsProvidersByDomainDelegate;
        
        private System.Threading.SendOrPostCallback onTWS_GetSmsProvidersByDomainCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IAdminService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        private System.EventHandler<TWS_SaveSmsProviderCompletedEventArgs> saveSmsProviderCompletedHandler;

        private System.EventHandler<TWS_DeleteSmsProvidersCompletedEventArgs> deleteSmsProvidersCompletedHandler;

        private System.EventHandler<TWS_GetTelenorLinksByDomainCompletedEventArgs> getTelenorLinksByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveTelenorLinkCompletedEventArgs> saveTelenorLinkCompletedHandler;

        private System.EventHandler<TWS_DeleteTelenorLinksCompletedEventArgs> deleteTelenorLinksCompletedHandler;

        private System.EventHandler<TWS_GetDirectoryServersA5000ByDomainCompletedEventArgs> getDirectoryServersA5000ByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveDirectoryServerA5000CompletedEventArgs> saveDirectoryServerA5000CompletedHandler;

        private System.EventHandler<TWS_DeleteDirectoryServersA5000CompletedEventArgs> deleteDirectoryServersA5000CompletedHandler;

        private System.EventHandler<TWS_GetDirectoryServersIntelligateByDomainCompletedEventArgs> getDirectoryServersIntelligateByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveDirectoryServerIntelligateCompletedEventArgs> saveDirectoryServerIntelligateCompletedHandler;

        private System.EventHandler<TWS_DeleteDirectoryServersIntelligateCompletedEventArgs> deleteDirectoryServersIntelligateCompletedHandler;

        private System.EventHandler<TWS_GetRccConnectionsByDomainCompletedEventArgs> getRccConnectionsByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveRccConnectionCompletedEventArgs> saveRccConnectionCompletedHandler;

        private System.EventHandler<TWS_DeleteRccConnectionsCompletedEventArgs> deleteRccConnectionsCompletedHandler;

        private System.EventHandler<TWS_GetEmailConfigurationByApplicationShortNameCompletedEventArgs> getEmailConfigurationByApplicationShortNameCompletedHandler;

        private System.EventHandler<TWS_SaveEmailConfigurationCompletedEventArgs> saveEmailConfigurationCompletedHandler;

        private System.EventHandler<TWS_DeleteEmailConfigurationsCompletedEventArgs> deleteEmailConfigurationsCompletedHandler;

        private System.EventHandler<TWS_GetParameterDefaultValueCompletedEventArgs> getParameterDefaultValueCompletedHandler;

        private System.EventHandler<TWS_GetParametersByApplicationCompletedEventArgs> getParametersByApplicationCompletedHandler;

        private System.EventHandler<TWS_SaveParameterCompletedEventArgs> saveParameterCompletedHandler;

        private System.EventHandler<TWS_GetTargetedParametersByParameterCompletedEventArgs> getTargetedParametersByParameterCompletedHandler;

        private System.EventHandler<TWS_SaveTargetedParameterCompletedEventArgs> saveTargetedParameterCompletedHandler;

        private System.EventHandler<TWS_DeleteTargetedParametersCompletedEventArgs> deleteTargetedParametersCompletedHandler;

        private System.EventHandler<TWS_SetParametersValuesForGroupCompletedEventArgs> setParametersValuesForGroupCompletedHandler;

        private System.EventHandler<TWS_GetServicesStatusCompletedEventArgs> getServicesStatusCompletedHandler;

        private System.EventHandler<TWS_StartServiceCompletedEventArgs> startServiceCompletedHandler;

        private System.EventHandler<TWS_StopServiceCompletedEventArgs> stopServiceCompletedHandler;

        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> setLocalAdminUserCompletedHandler;

        private System.EventHandler<TWS_RemotingTestCompletedEventArgs> remotingTestCompletedHandler;

        private System.EventHandler<TWS_GetLicencesStatusCompletedEventArgs> getLicencesStatusCompletedHandler;

        private System.EventHandler<TWS_GetDongleIdentCompletedEventArgs> getDongleIdentCompletedHandler;

        private System.EventHandler<TWS_SaveLicenceFileCompletedEventArgs> saveLicenceFileCompletedHandler;

        private System.EventHandler<TWS_KeepSessionAliveCompletedEventArgs> keepSessionAliveCompletedHandler;

        private System.EventHandler<TWS_GetDefaultObjectCompletedEventArgs> getDefaultObjectCompletedHandler;

        private System.EventHandler<TWS_InitDefaultDataCompletedEventArgs> initDefaultDataCompletedHandler;

        private System.EventHandler<TWS_GetConfigPathCompletedEventArgs> getConfigPathCompletedHandler;

        private System.EventHandler<TWS_GetVersionCompletedEventArgs> getVersionCompletedHandler;

        private System.EventHandler<TWS_GetAdminMenuCompletedEventArgs> getAdminMenuCompletedHandler;

        private System.EventHandler<TWS_RunQuickConfigCompletedEventArgs> runQuickConfigCompletedHandler;

        private System.EventHandler<TWS_GetHiddenItemsCompletedEventArgs> getHiddenItemsCompletedHandler;

        private System.EventHandler<TWS_GetDevicesByDomainCompletedEventArgs> getDevicesByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveDeviceCompletedEventArgs> saveDeviceCompletedHandler;

        private System.EventHandler<TWS_GenerateLicencesReportCompletedEventArgs> generateLicencesReportCompletedHandler;

        private System.EventHandler<TWS_GetAuthorizedMiniDataBySomeoneCompletedEventArgs> getAuthorizedMiniDataBySomeoneCompletedHandler;

        private System.EventHandler<TWS_GetUsersCompletedEventArgs> getUsersCompletedHandler;

        private System.EventHandler<TWS_GetUsersForAdminCompletedEventArgs> getUsersForAdminCompletedHandler;

        private System.EventHandler<TWS_GetUserCompletedEventArgs> getUserCompletedHandler;

        private System.EventHandler<TWS_CheckUniqueUsernameCompletedEventArgs> checkUniqueUsernameCompletedHandler;

        private System.EventHandler<TWS_CheckUniqueDeviceNumberCompletedEventArgs> checkUniqueDeviceNumberCompletedHandler;

        private System.EventHandler<TWS_GetMiniParameterCompletedEventArgs> getMiniParameterCompletedHandler;

        private System.EventHandler<TWS_GetParameterValueCompletedEventArgs> getParameterValueCompletedHandler;

        private System.EventHandler<TWS_SetMiniParameterCompletedEventArgs> setMiniParameterCompletedHandler;

        private System.EventHandler<TWS_GetMiniDataCompletedEventArgs> getMiniDataCompletedHandler;

        private System.EventHandler<TWS_GetMiniDataByDomainCompletedEventArgs> getMiniDataByDomainCompletedHandler;

        private System.EventHandler<TWS_GetDeviceUseCompletedEventArgs> getDeviceUseCompletedHandler;

        private System.EventHandler<TWS_GetAllAdminUsersCompletedEventArgs> getAllAdminUsersCompletedHandler;

        private System.EventHandler<TWS_CheckAdminUserCompletedEventArgs> checkAdminUserCompletedHandler;

        private System.EventHandler<TWS_SaveAdminUserCompletedEventArgs> saveAdminUserCompletedHandler;

        private System.EventHandler<TWS_DeleteAdminUsersCompletedEventArgs> deleteAdminUsersCompletedHandler;

        private System.EventHandler<TWS_GetAllApplicationsCompletedEventArgs> getAllApplicationsCompletedHandler;

        private System.EventHandler<TWS_GetApplicationByShortNameCompletedEventArgs> getApplicationByShortNameCompletedHandler;

        private System.EventHandler<TWS_SaveApplicationCompletedEventArgs> saveApplicationCompletedHandler;

        private System.EventHandler<TWS_DeleteApplicationsCompletedEventArgs> deleteApplicationsCompletedHandler;

        private System.EventHandler<TWS_GetAllCompaniesCompletedEventArgs> getAllCompaniesCompletedHandler;

        private System.EventHandler<TWS_SaveCompanyCompletedEventArgs> saveCompanyCompletedHandler;

        private System.EventHandler<TWS_DeleteCompaniesCompletedEventArgs> deleteCompaniesCompletedHandler;

        private System.EventHandler<TWS_GetCompanyByGuidCompletedEventArgs> getCompanyByGuidCompletedHandler;

        private System.EventHandler<TWS_GetDomainsByCompanyCompletedEventArgs> getDomainsByCompanyCompletedHandler;

        private System.EventHandler<TWS_CreateDomainCompletedEventArgs> createDomainCompletedHandler;

        private System.EventHandler<TWS_SaveDomainCompletedEventArgs> saveDomainCompletedHandler;

        private System.EventHandler<TWS_DeleteDomainsCompletedEventArgs> deleteDomainsCompletedHandler;

        private System.EventHandler<TWS_GetTokenByUserCompletedEventArgs> getTokenByUserCompletedHandler;

        private System.EventHandler<TWS_GetUserByDeviceNumberCompletedEventArgs> getUserByDeviceNumberCompletedHandler;

        private System.EventHandler<TWS_GetUserByUserNameCompletedEventArgs> getUserByUserNameCompletedHandler;

        private System.EventHandler<TWS_GetUsersByDomainCompletedEventArgs> getUsersByDomainCompletedHandler;

        private System.EventHandler<TWS_CountUsersByDomainCompletedEventArgs> countUsersByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveUserCompletedEventArgs> saveUserCompletedHandler;

        private System.EventHandler<TWS_SaveContactCompletedEventArgs> saveContactCompletedHandler;

        private System.EventHandler<TWS_DeleteUsersCompletedEventArgs> deleteUsersCompletedHandler;

        private System.EventHandler<TWS_DeleteDisabledUsersCompletedEventArgs> deleteDisabledUsersCompletedHandler;

        private System.EventHandler<TWS_DisableUsersCompletedEventArgs> disableUsersCompletedHandler;

        private System.EventHandler<TWS_EnableUsersCompletedEventArgs> enableUsersCompletedHandler;

        private System.EventHandler<TWS_GetGroupsByDomainCompletedEventArgs> getGroupsByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveGroupCompletedEventArgs> saveGroupCompletedHandler;

        private System.EventHandler<TWS_DeleteGroupsCompletedEventArgs> deleteGroupsCompletedHandler;

        private System.EventHandler<TWS_GetUsersGuidsByGroupCompletedEventArgs> getUsersGuidsByGroupCompletedHandler;

        private System.EventHandler<TWS_GetGroupsGuidsByUserCompletedEventArgs> getGroupsGuidsByUserCompletedHandler;

        private System.EventHandler<TWS_AddUsersToGroupCompletedEventArgs> addUsersToGroupCompletedHandler;

        private System.EventHandler<TWS_AddUserToGroupsCompletedEventArgs> addUserToGroupsCompletedHandler;

        private System.EventHandler<TWS_RemoveUsersFromGroupCompletedEventArgs> removeUsersFromGroupCompletedHandler;

        private System.EventHandler<TWS_RemoveUserFromGroupsCompletedEventArgs> removeUserFromGroupsCompletedHandler;

        private System.EventHandler<TWS_GetUserImportsByDomainCompletedEventArgs> getUserImportsByDomainCompletedHandler;

        private System.EventHandler<TWS_GetDirectoriesByDomainCompletedEventArgs> getDirectoriesByDomainCompletedHandler;

        private System.EventHandler<TWS_GetDirectoryByGuidCompletedEventArgs> getDirectoryByGuidCompletedHandler;

        private System.EventHandler<TWS_SaveDirectoryCompletedEventArgs> saveDirectoryCompletedHandler;

        private System.EventHandler<TWS_SaveDirectoryWithSourceCompletedEventArgs> saveDirectoryWithSourceCompletedHandler;

        private System.EventHandler<TWS_DeleteDirectoriesCompletedEventArgs> deleteDirectoriesCompletedHandler;

        private System.EventHandler<TWS_GetGoogleAppsFileCompletedEventArgs> getGoogleAppsFileCompletedHandler;

        private System.EventHandler<TWS_GetAuthorizedMiniDataBySomethingCompletedEventArgs> getAuthorizedMiniDataBySomethingCompletedHandler;

        private System.EventHandler<TWS_AddAuthorizationsCompletedEventArgs> addAuthorizationsCompletedHandler;

        private System.EventHandler<TWS_RemoveAuthorizationsCompletedEventArgs> removeAuthorizationsCompletedHandler;

        private System.EventHandler<TWS_DeleteAuthorizationsCompletedEventArgs> deleteAuthorizationsCompletedHandler;

        private System.EventHandler<TWS_GetPbxLinksByDomainCompletedEventArgs> getPbxLinksByDomainCompletedHandler;

        private System.EventHandler<TWS_GetPbxLinksByProtocolCompletedEventArgs> getPbxLinksByProtocolCompletedHandler;

        private System.EventHandler<TWS_SavePbxLinkCompletedEventArgs> savePbxLinkCompletedHandler;

        private System.EventHandler<TWS_DeletePbxLinksCompletedEventArgs> deletePbxLinksCompletedHandler;

        private System.EventHandler<TWS_GetUsernamesUsedPbxLinkCompletedEventArgs> getUsernamesUsedPbxLinkCompletedHandler;

        private System.EventHandler<TWS_GetDialingPlanByDomainCompletedEventArgs> getDialingPlanByDomainCompletedHandler;

        private System.EventHandler<TWS_GetDialingPlansByDomainCompletedEventArgs> getDialingPlansByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveDialingPlanCompletedEventArgs> saveDialingPlanCompletedHandler;

        private System.EventHandler<TWS_DeleteDialingPlansCompletedEventArgs> deleteDialingPlansCompletedHandler;

        private System.EventHandler<TWS_ImportDialingPlanRulesCompletedEventArgs> importDialingPlanRulesCompletedHandler;

        private System.EventHandler<TWS_NormalizeNumberByDialingPlanCompletedEventArgs> normalizeNumberByDialingPlanCompletedHandler;

        private System.EventHandler<TWS_ExportDialingPlanRulesCompletedEventArgs> exportDialingPlanRulesCompletedHandler;

        private System.EventHandler<TWS_GetBotsGroupByApplicationShortNameCompletedEventArgs> getBotsGroupByApplicationShortNameCompletedHandler;

        private System.EventHandler<TWS_SaveBotsGroupCompletedEventArgs> saveBotsGroupCompletedHandler;

        private System.EventHandler<TWS_DeleteBotsGroupsCompletedEventArgs> deleteBotsGroupsCompletedHandler;

        private System.EventHandler<TWS_GetCallbackGroupsByDomainCompletedEventArgs> getCallbackGroupsByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveCallbackGroupCompletedEventArgs> saveCallbackGroupCompletedHandler;

        private System.EventHandler<TWS_DeleteCallbackGroupsCompletedEventArgs> deleteCallbackGroupsCompletedHandler;

        private System.EventHandler<TWS_GetCollaborationServersByDomainCompletedEventArgs> getCollaborationServersByDomainCompletedHandler;

        private System.EventHandler<TWS_GetCollaborationServerByGuidCompletedEventArgs> getCollaborationServerByGuidCompletedHandler;

        private System.EventHandler<TWS_SaveCollaborationServerCompletedEventArgs> saveCollaborationServerCompletedHandler;

        private System.EventHandler<TWS_DeleteCollaborationServersCompletedEventArgs> deleteCollaborationServersCompletedHandler;

        private System.EventHandler<TWS_GetIntercomGroupsByDomainCompletedEventArgs> getIntercomGroupsByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveIntercomGroupCompletedEventArgs> saveIntercomGroupCompletedHandler;

        private System.EventHandler<TWS_DeleteIntercomGroupsCompletedEventArgs> deleteIntercomGroupsCompletedHandler;

        private System.EventHandler<TWS_GetMailServersByDomainCompletedEventArgs> getMailServersByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveMailServerCompletedEventArgs> saveMailServerCompletedHandler;

        private System.EventHandler<TWS_DeleteMailServersCompletedEventArgs> deleteMailServersCompletedHandler;

        private System.EventHandler<TWS_GetPhoneQueuesByDomainCompletedEventArgs> getPhoneQueuesByDomainCompletedHandler;

        private System.EventHandler<TWS_SavePhoneQueueCompletedEventArgs> savePhoneQueueCompletedHandler;

        private System.EventHandler<TWS_DeletePhoneQueuesCompletedEventArgs> deletePhoneQueuesCompletedHandler;

        private System.EventHandler<TWS_GetScriptsByDomainCompletedEventArgs> getScriptsByDomainCompletedHandler;

        private System.EventHandler<TWS_SaveScriptCompletedEventArgs> saveScriptCompletedHandler;

        private System.EventHandler<TWS_DeleteScriptsCompletedEventArgs> deleteScriptsCompletedHandler;

        private System.EventHandler<TWS_GetSmsProvidersByDomainCompletedEventArgs> getSmsProvidersByDomainCompletedHandler;

        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> openCompletedHandler;

        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> closeCompletedHandler;
    }
}
