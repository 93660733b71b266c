#pragma warning disable 1591

namespace CalviNia.SelraLin_V4 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://telvirex.fr", ConfigurationName="SelraLin_V4.IAdminService")]
    public interface IAdminService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteRccConnections", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteRccConnectionsResponse")]
        int TWS_DeleteRccConnections(string[] guidsRccConnections);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetEmailConfigurationByApplicationShortName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetEmailConfigurationByApplicationShortNameResponse")]
        CEmailConfiguration TWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveEmailConfiguration", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveEmailConfigurationResponse")]
        CEmailConfiguration TWS_SaveEmailConfiguration(CEmailConfiguration emailConfiguration);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteEmailConfigurations", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteEmailConfigurationsResponse")]
        int TWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetParametersByApplication", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetParametersByApplicationResponse")]
        CParameter[] TWS_GetParametersByApplication(string applicationShortName);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveParameterResponse")]
        CParameter TWS_SaveParameter(CParameter parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetTargetedParametersByParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetTargetedParametersByParameterResponse")]
        CTargetedParameter[] TWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveTargetedParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveTargetedParameterResponse")]
        CTargetedParameter TWS_SaveTargetedParameter(CTargetedParameter targetedParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteTargetedParameters", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteTargetedParametersResponse")]
        int TWS_DeleteTargetedParameters(string[] guidsTargetedParameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetServicesStatus", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetServicesStatusResponse")]
        CTwsService[] TWS_GetServicesStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_StartService", ReplyAction="http://telvirex.fr/IAdminService/TWS_StartServiceResponse")]
        int TWS_StartService(string serviceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_StopService", ReplyAction="http://telvirex.fr/IAdminService/TWS_StopServiceResponse")]
        int TWS_StopService(string serviceName);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SetLocalAdminUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_SetLocalAdminUserResponse")]
        void TWS_SetLocalAdminUser(string username, string domain, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_RemotingTest", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemotingTestResponse")]
        int TWS_RemotingTest();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetLicencesStatus", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetLicencesStatusResponse")]
        CLicenceInfos[] TWS_GetLicencesStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDongleIdent", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDongleIdentResponse")]
        string TWS_GetDongleIdent();

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveLicenceFile", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveLicenceFileResponse")]
        int TWS_SaveLicenceFile(string content);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_KeepSessionAlive", ReplyAction="http://telvirex.fr/IAdminService/TWS_KeepSessionAliveResponse")]
        int TWS_KeepSessionAlive();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDefaultObject", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDefaultObjectResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CContact))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CContactInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CContactInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDirectoryInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CExternalUserInfos[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CExternalUserInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CMergedInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CPersonalInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CPresenceInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CPresenceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CUserInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CContact[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CGroup[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDirectory[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDirectory))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CSyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CAuthorization[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CPbxLink[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CPbxLink))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDialingPlan))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDialingPlanRule[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDialingPlanRule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CBotsGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CCallbackGroup[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CCallbackGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CCallbackGroupRule[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CCallbackGroupRule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CCollaborationServer[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CCollaborationServer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CTargetedParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CTargetedParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CTwsService[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CTwsService))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDirectoryServerA5000))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDirectoryServerIntelligate[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDirectoryServerIntelligate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CRccConnection[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CAdminUser[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CAdminUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CRccConnection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CLicenceInfos[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CLicenceInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CQuickConfigResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CCompany))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDomain))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDevice[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDevice))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CSipConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CResultOfCDeviceCLrqsexz))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CMiniData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CMiniData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CApplication[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CApplication))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CCompany[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDomain[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CIntercomGroup[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CToken))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EGuidType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.ETwsVariant))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EMediaProtocol))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EProtocol))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.ECodec[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.ECodec))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CIntercomGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CMailServer[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CMailServer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CPhoneQueue[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CPhoneQueue))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CScript[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CScript))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CSmsProvider[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EDtmfMethod))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EMediaTransport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.ESipTransport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EVideoCodec[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CSmsProvider))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EVideoCodec))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EDeviceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EGuidType[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EContactInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EDirectoryServerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EPresenceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EUserType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EDirectoryUpdateStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EUserImportSynchroType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EDirectoryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EPbxType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EDialingPlanRuleDirection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EDialingPlanRuleType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.ECallbackNumberType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EServerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EScriptStartEvent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.EScriptType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.ServiceControllerStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CEmailConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CTelenorLink[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CTelenorLink))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CalviNia.SelraLin_V4.CDirectoryServerA5000[]))]
        object TWS_GetDefaultObject(string typeName, string parameter, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_InitDefaultData", ReplyAction="http://telvirex.fr/IAdminService/TWS_InitDefaultDataResponse")]
        int TWS_InitDefaultData(ETwsVariant variant);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetConfigPath", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetConfigPathResponse")]
        string TWS_GetConfigPath();

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetVersion", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetVersionResponse")]
        string TWS_GetVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAdminMenu", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAdminMenuResponse")]
        string TWS_GetAdminMenu();

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_RunQuickConfig", ReplyAction="http://telvirex.fr/IAdminService/TWS_RunQuickConfigResponse")]
        CQuickConfigResult TWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, string username, string encryptedPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetHiddenItems", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetHiddenItemsResponse")]
        string[] TWS_GetHiddenItems(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDevicesByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDevicesByDomainResponse")]
        CDevice[] TWS_GetDevicesByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDevice", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDeviceResponse")]
        CResultOfCDeviceCLrqsexz TWS_SaveDevice(CDevice device);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GenerateLicencesReport", ReplyAction="http://telvirex.fr/IAdminService/TWS_GenerateLicencesReportResponse")]
        string TWS_GenerateLicencesReport();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetMiniData", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMiniDataResponse")]
        CMiniData[] TWS_GetMiniData(EGuidType type, string[] guids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetMiniDataByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMiniDataByDomainResponse")]
        CMiniData[] TWS_GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDeviceUse", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDeviceUseResponse")]
        CMiniData[] TWS_GetDeviceUse(string deviceNumber, string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAllAdminUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAllAdminUsersResponse")]
        CAdminUser[] TWS_GetAllAdminUsers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_CheckAdminUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_CheckAdminUserResponse")]
        CAdminUser TWS_CheckAdminUser(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveAdminUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveAdminUserResponse")]
        CAdminUser TWS_SaveAdminUser(CAdminUser adminUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteAdminUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteAdminUsersResponse")]
        int TWS_DeleteAdminUsers(string[] guidsAdminUsers);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAllApplications", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAllApplicationsResponse")]
        CApplication[] TWS_GetAllApplications();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetApplicationByShortName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetApplicationByShortNameResponse")]
        CApplication TWS_GetApplicationByShortName(string shortName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveApplication", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveApplicationResponse")]
        CApplication TWS_SaveApplication(CApplication application);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteApplications", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteApplicationsResponse")]
        int TWS_DeleteApplications(string[] guidsApplications);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAllCompanies", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAllCompaniesResponse")]
        CCompany[] TWS_GetAllCompanies();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveCompany", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveCompanyResponse")]
        CCompany TWS_SaveCompany(CCompany company);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteCompanies", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteCompaniesResponse")]
        int TWS_DeleteCompanies(string[] guidsCompanies);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetCompanyByGuid", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCompanyByGuidResponse")]
        CCompany TWS_GetCompanyByGuid(string guidCompany);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDomainsByCompany", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDomainsByCompanyResponse")]
        CDomain[] TWS_GetDomainsByCompany(string guidCompany);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_CreateDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_CreateDomainResponse")]
        CDomain TWS_CreateDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDomainResponse")]
        CDomain TWS_SaveDomain(CDomain domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDomains", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDomainsResponse")]
        int TWS_DeleteDomains(string[] guidsDomains);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetTokenByUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetTokenByUserResponse")]
        CToken TWS_GetTokenByUser(string guidUser);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUserByDeviceNumber", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserByDeviceNumberResponse")]
        CContact TWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUserByUserName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserByUserNameResponse")]
        CContact TWS_GetUserByUserName(string userName, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersByDomainResponse")]
        CContact[] TWS_GetUsersByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveUserResponse")]
        CContact TWS_SaveUser(CContact user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteUsersResponse")]
        int TWS_DeleteUsers(string[] guidsUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDisabledUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDisabledUsersResponse")]
        int TWS_DeleteDisabledUsers(string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetGroupsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetGroupsByDomainResponse")]
        CGroup[] TWS_GetGroupsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveGroupResponse")]
        CGroup TWS_SaveGroup(CGroup group);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteGroupsResponse")]
        int TWS_DeleteGroups(string[] guidsGroups);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsersGuidsByGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersGuidsByGroupResponse")]
        string[] TWS_GetUsersGuidsByGroup(string guidGroup);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetGroupsGuidsByUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetGroupsGuidsByUserResponse")]
        string[] TWS_GetGroupsGuidsByUser(string guidUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_AddUsersToGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddUsersToGroupResponse")]
        int TWS_AddUsersToGroup(string[] guidsUsers, string guidGroup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_RemoveUsersFromGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemoveUsersFromGroupResponse")]
        int TWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUserImportsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserImportsByDomainResponse")]
        CDirectory[] TWS_GetUserImportsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDirectoriesByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoriesByDomainResponse")]
        CDirectory[] TWS_GetDirectoriesByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDirectory", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryResponse")]
        CDirectory TWS_SaveDirectory(CDirectory directory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDirectories", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDirectoriesResponse")]
        int TWS_DeleteDirectories(string[] guidsDirectories);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomething", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomethingResponse")]
        CMiniData[] TWS_GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_AddAuthorizations", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddAuthorizationsResponse")]
        int TWS_AddAuthorizations(CAuthorization[] authorizations);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_RemoveAuthorizations", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemoveAuthorizationsResponse")]
        int TWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteAuthorizations", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteAuthorizationsResponse")]
        int TWS_DeleteAuthorizations(string[] guidsAuthorizations);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByDomainResponse")]
        CPbxLink[] TWS_GetPbxLinksByDomain(string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByProtocol", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByProtocolResponse")]
        CPbxLink[] TWS_GetPbxLinksByProtocol(string guidDomain, EProtocol protocol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SavePbxLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_SavePbxLinkResponse")]
        CPbxLink TWS_SavePbxLink(CPbxLink pbxLink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeletePbxLinks", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeletePbxLinksResponse")]
        int TWS_DeletePbxLinks(string[] guidsPbxLinks);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDialingPlanByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDialingPlanByDomainResponse")]
        CDialingPlan TWS_GetDialingPlanByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDialingPlan", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDialingPlanResponse")]
        CDialingPlan TWS_SaveDialingPlan(CDialingPlan dialingPlan);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDialingPlans", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDialingPlansResponse")]
        int TWS_DeleteDialingPlans(string[] guidsDialingPlans);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_ImportDialingPlanRules", ReplyAction="http://telvirex.fr/IAdminService/TWS_ImportDialingPlanRulesResponse")]
        int TWS_ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_ExportDialingPlanRules", ReplyAction="http://telvirex.fr/IAdminService/TWS_ExportDialingPlanRulesResponse")]
        int TWS_ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetBotsGroupByApplicationShortName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetBotsGroupByApplicationShortNameResponse")]
        CBotsGroup TWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveBotsGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveBotsGroupResponse")]
        CBotsGroup TWS_SaveBotsGroup(CBotsGroup botsGroup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteBotsGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteBotsGroupsResponse")]
        int TWS_DeleteBotsGroups(string[] guidsBotsGroups);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetCallbackGroupsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCallbackGroupsByDomainResponse")]
        CCallbackGroup[] TWS_GetCallbackGroupsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveCallbackGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveCallbackGroupResponse")]
        CCallbackGroup TWS_SaveCallbackGroup(CCallbackGroup callbackGroup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteCallbackGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteCallbackGroupsResponse")]
        int TWS_DeleteCallbackGroups(string[] guidsCallbackGroups);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetCollaborationServersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCollaborationServersByDomainResponse")]
        CCollaborationServer[] TWS_GetCollaborationServersByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveCollaborationServer", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveCollaborationServerResponse")]
        CCollaborationServer TWS_SaveCollaborationServer(CCollaborationServer collaborationServer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteCollaborationServers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteCollaborationServersResponse")]
        int TWS_DeleteCollaborationServers(string[] guidsCollaborationServers);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetIntercomGroupsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetIntercomGroupsByDomainResponse")]
        CIntercomGroup[] TWS_GetIntercomGroupsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveIntercomGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveIntercomGroupResponse")]
        CIntercomGroup TWS_SaveIntercomGroup(CIntercomGroup intercomGroup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteIntercomGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteIntercomGroupsResponse")]
        int TWS_DeleteIntercomGroups(string[] guidsIntercomGroups);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetMailServersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMailServersByDomainResponse")]
        CMailServer[] TWS_GetMailServersByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveMailServer", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveMailServerResponse")]
        CMailServer TWS_SaveMailServer(CMailServer mailServer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteMailServers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteMailServersResponse")]
        int TWS_DeleteMailServers(string[] guidsMailServers);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetPhoneQueuesByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetPhoneQueuesByDomainResponse")]
        CPhoneQueue[] TWS_GetPhoneQueuesByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SavePhoneQueue", ReplyAction="http://telvirex.fr/IAdminService/TWS_SavePhoneQueueResponse")]
        CPhoneQueue TWS_SavePhoneQueue(CPhoneQueue phoneQueue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeletePhoneQueues", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeletePhoneQueuesResponse")]
        int TWS_DeletePhoneQueues(string[] guidsPhoneQueues);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetScriptsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetScriptsByDomainResponse")]
        CScript[] TWS_GetScriptsByDomain(string guidDomain);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveScript", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveScriptResponse")]
        CScript TWS_SaveScript(CScript script);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteScripts", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteScriptsResponse")]
        int TWS_DeleteScripts(string[] guidsScripts);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetSmsProvidersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetSmsProvidersByDomainResponse")]
        CSmsProvider[] TWS_GetSmsProvidersByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveSmsProvider", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveSmsProviderResponse")]
        CSmsProvider TWS_SaveSmsProvider(CSmsProvider smsProvider);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteSmsProviders", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteSmsProvidersResponse")]
        int TWS_DeleteSmsProviders(string[] guidsSmsProviders);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetTelenorLinksByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetTelenorLinksByDomainResponse")]
        CTelenorLink[] TWS_GetTelenorLinksByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveTelenorLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveTelenorLinkResponse")]
        CTelenorLink TWS_SaveTelenorLink(CTelenorLink telenorLink);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteTelenorLinks", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteTelenorLinksResponse")]
        int TWS_DeleteTelenorLinks(string[] guidsTelenorLinks);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersA5000ByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersA5000ByDomainResponse")]
        CDirectoryServerA5000[] TWS_GetDirectoryServersA5000ByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerA5000", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerA5000Response")]
        CDirectoryServerA5000 TWS_SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersA5000", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersA5000Response")]
        int TWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000);

        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersIntelligateByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersIntelligateByDomainResponse")]
        CDirectoryServerIntelligate[] TWS_GetDirectoryServersIntelligateByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerIntelligate", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerIntelligateResponse")]
        CDirectoryServerIntelligate TWS_SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersIntelligate", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersIntelligateResponse")]
        int TWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetRccConnectionsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetRccConnectionsByDomainResponse")]
        CRccConnection[] TWS_GetRccConnectionsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveRccConnection", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveRccConnectionResponse")]
        CRccConnection TWS_SaveRccConnection(CRccConnection rccConnection);
    }
}

#pragma warning restore 1591
