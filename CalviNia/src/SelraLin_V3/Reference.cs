#pragma warning disable 1591

namespace CalviNia.SelraLin_V3 {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreatePbxLinkTelenorCompletedEventHandler(object sender, SELDAREX_CreatePbxLinkTelenorCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreatePbxLinkTrunkSipCompletedEventHandler(object sender, SELDAREX_CreatePbxLinkTrunkSipCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreatePbxLinkVtiXmlCompletedEventHandler(object sender, SELDAREX_CreatePbxLinkVtiXmlCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreatePbxLinkVtiXmlMediaCompletedEventHandler(object sender, SELDAREX_CreatePbxLinkVtiXmlMediaCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreatePhoneQueueCompletedEventHandler(object sender, SELDAREX_CreatePhoneQueueCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreateRccConnectionCompletedEventHandler(object sender, SELDAREX_CreateRccConnectionCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreateScriptCompletedEventHandler(object sender, SELDAREX_CreateScriptCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreateSettingCompletedEventHandler(object sender, SELDAREX_CreateSettingCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreateSmsProviderCompletedEventHandler(object sender, SELDAREX_CreateSmsProviderCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreateTargetedParameterCompletedEventHandler(object sender, SELDAREX_CreateTargetedParameterCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_CreateUserCompletedEventHandler(object sender, SELDAREX_CreateUserCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteAdminUserCompletedEventHandler(object sender, SELDAREX_DeleteAdminUserCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteApplicationCompletedEventHandler(object sender, SELDAREX_DeleteApplicationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteBotsGroupCompletedEventHandler(object sender, SELDAREX_DeleteBotsGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteCallbackGroupCompletedEventHandler(object sender, SELDAREX_DeleteCallbackGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteCollaborationServerCompletedEventHandler(object sender, SELDAREX_DeleteCollaborationServerCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteCompaniesCompletedEventHandler(object sender, SELDAREX_DeleteCompaniesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteCompanyCompletedEventHandler(object sender, SELDAREX_DeleteCompanyCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDeviceCompletedEventHandler(object sender, SELDAREX_DeleteDeviceCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDeviceTypeCompletedEventHandler(object sender, SELDAREX_DeleteDeviceTypeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDevicesCompletedEventHandler(object sender, SELDAREX_DeleteDevicesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDialingPlanCompletedEventHandler(object sender, SELDAREX_DeleteDialingPlanCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDialingPlanRuleCompletedEventHandler(object sender, SELDAREX_DeleteDialingPlanRuleCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDirectoriesCompletedEventHandler(object sender, SELDAREX_DeleteDirectoriesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDirectoryConnectorCompletedEventHandler(object sender, SELDAREX_DeleteDirectoryConnectorCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDirectoryServerA5000CompletedEventHandler(object sender, SELDAREX_DeleteDirectoryServerA5000CompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDirectoryServerIntelligateCompletedEventHandler(object sender, SELDAREX_DeleteDirectoryServerIntelligateCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDisabledUsersCompletedEventHandler(object sender, SELDAREX_DeleteDisabledUsersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDomainCompletedEventHandler(object sender, SELDAREX_DeleteDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteDomainsCompletedEventHandler(object sender, SELDAREX_DeleteDomainsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteEmailConfigurationCompletedEventHandler(object sender, SELDAREX_DeleteEmailConfigurationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteGroupCompletedEventHandler(object sender, SELDAREX_DeleteGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteGroupsCompletedEventHandler(object sender, SELDAREX_DeleteGroupsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteImportUsersParameterCompletedEventHandler(object sender, SELDAREX_DeleteImportUsersParameterCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteIntercomGroupCompletedEventHandler(object sender, SELDAREX_DeleteIntercomGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteIntercomGroupsCompletedEventHandler(object sender, SELDAREX_DeleteIntercomGroupsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteMailServerCompletedEventHandler(object sender, SELDAREX_DeleteMailServerCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePbxLinkAscotelCompletedEventHandler(object sender, SELDAREX_DeletePbxLinkAscotelCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePbxLinkCstaCompletedEventHandler(object sender, SELDAREX_DeletePbxLinkCstaCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePbxLinkMitaiCompletedEventHandler(object sender, SELDAREX_DeletePbxLinkMitaiCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePbxLinkSipCompletedEventHandler(object sender, SELDAREX_DeletePbxLinkSipCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePbxLinkTelenorCompletedEventHandler(object sender, SELDAREX_DeletePbxLinkTelenorCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePbxLinkTrunkSipCompletedEventHandler(object sender, SELDAREX_DeletePbxLinkTrunkSipCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePbxLinkVtiXmlCompletedEventHandler(object sender, SELDAREX_DeletePbxLinkVtiXmlCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePbxLinkVtiXmlMediaCompletedEventHandler(object sender, SELDAREX_DeletePbxLinkVtiXmlMediaCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePhoneQueueCompletedEventHandler(object sender, SELDAREX_DeletePhoneQueueCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeletePhoneQueuesCompletedEventHandler(object sender, SELDAREX_DeletePhoneQueuesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteRccConnectionCompletedEventHandler(object sender, SELDAREX_DeleteRccConnectionCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteScriptCompletedEventHandler(object sender, SELDAREX_DeleteScriptCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteScriptsCompletedEventHandler(object sender, SELDAREX_DeleteScriptsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteSettingCompletedEventHandler(object sender, SELDAREX_DeleteSettingCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteSmsProviderCompletedEventHandler(object sender, SELDAREX_DeleteSmsProviderCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteTargetedParameterCompletedEventHandler(object sender, SELDAREX_DeleteTargetedParameterCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteUserCompletedEventHandler(object sender, SELDAREX_DeleteUserCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_DeleteUsersCompletedEventHandler(object sender, SELDAREX_DeleteUsersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllAdminUsersCompletedEventHandler(object sender, SELDAREX_GetAllAdminUsersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllApplicationsCompletedEventHandler(object sender, SELDAREX_GetAllApplicationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllBotsGroupsByDomainCompletedEventHandler(object sender, SELDAREX_GetAllBotsGroupsByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllCompaniesCompletedEventHandler(object sender, SELDAREX_GetAllCompaniesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllDeviceTypesCompletedEventHandler(object sender, SELDAREX_GetAllDeviceTypesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllDirectoriesByDomainCompletedEventHandler(object sender, SELDAREX_GetAllDirectoriesByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllEmailConfigurationsByDomainCompletedEventHandler(object sender, SELDAREX_GetAllEmailConfigurationsByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllIntercomGroupsByDomainCompletedEventHandler(object sender, SELDAREX_GetAllIntercomGroupsByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllPbxLinksCstaByDomainCompletedEventHandler(object sender, SELDAREX_GetAllPbxLinksCstaByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllPbxLinksMitaiByDomainCompletedEventHandler(object sender, SELDAREX_GetAllPbxLinksMitaiByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllPbxLinksTelenorByDomainCompletedEventHandler(object sender, SELDAREX_GetAllPbxLinksTelenorByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler(object sender, SELDAREX_GetAllPbxLinksVtiXmlByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllPbxLinksVtiXmlMediaByDomainCompletedEventHandler(object sender, SELDAREX_GetAllPbxLinksVtiXmlMediaByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllPhoneQueuesByDomainCompletedEventHandler(object sender, SELDAREX_GetAllPhoneQueuesByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllScriptsByDomainCompletedEventHandler(object sender, SELDAREX_GetAllScriptsByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllSettingsCompletedEventHandler(object sender, SELDAREX_GetAllSettingsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetAllUsersByDomainCompletedEventHandler(object sender, SELDAREX_GetAllUsersByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetApplicationByShortNameCompletedEventHandler(object sender, SELDAREX_GetApplicationByShortNameCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetApplicationCompletedEventHandler(object sender, SELDAREX_GetApplicationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetBotsGroupByApplicationShortNameCompletedEventHandler(object sender, SELDAREX_GetBotsGroupByApplicationShortNameCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetBotsGroupCompletedEventHandler(object sender, SELDAREX_GetBotsGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetCallbackGroupsByDomainCompletedEventHandler(object sender, SELDAREX_GetCallbackGroupsByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetCollaborationServerByDomainGuidCompletedEventHandler(object sender, SELDAREX_GetCollaborationServerByDomainGuidCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetCompanyCompletedEventHandler(object sender, SELDAREX_GetCompanyCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetContactsListByGuidCompletedEventHandler(object sender, SELDAREX_GetContactsListByGuidCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDefaultObjectCompletedEventHandler(object sender, SELDAREX_GetDefaultObjectCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDeviceByNumberCompletedEventHandler(object sender, SELDAREX_GetDeviceByNumberCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDeviceCompletedEventHandler(object sender, SELDAREX_GetDeviceCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDeviceNumbersAutoCompleteCompletedEventHandler(object sender, SELDAREX_GetDeviceNumbersAutoCompleteCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDeviceTypeCompletedEventHandler(object sender, SELDAREX_GetDeviceTypeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDevicesByDomainCompletedEventHandler(object sender, SELDAREX_GetDevicesByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDevicesByIntercomGroupCompletedEventHandler(object sender, SELDAREX_GetDevicesByIntercomGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDialingPlanByDomainCompletedEventHandler(object sender, SELDAREX_GetDialingPlanByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDialingPlanCompletedEventHandler(object sender, SELDAREX_GetDialingPlanCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDirectoryByGuidCompletedEventHandler(object sender, SELDAREX_GetDirectoryByGuidCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDirectoryConnectorByDomainGuidCompletedEventHandler(object sender, SELDAREX_GetDirectoryConnectorByDomainGuidCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDirectoryServerA5000CompletedEventHandler(object sender, SELDAREX_GetDirectoryServerA5000CompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDirectoryServerIntelligateCompletedEventHandler(object sender, SELDAREX_GetDirectoryServerIntelligateCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDirectoryServersA5000ByDomainCompletedEventHandler(object sender, SELDAREX_GetDirectoryServersA5000ByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDirectoryServersIntelligateByDomainCompletedEventHandler(object sender, SELDAREX_GetDirectoryServersIntelligateByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDomainByPbxIpCompletedEventHandler(object sender, SELDAREX_GetDomainByPbxIpCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDomainCompletedEventHandler(object sender, SELDAREX_GetDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetDomainsByCompanyCompletedEventHandler(object sender, SELDAREX_GetDomainsByCompanyCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetEmailConfigurationByApplicationShortNameCompletedEventHandler(object sender, SELDAREX_GetEmailConfigurationByApplicationShortNameCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetEmailConfigurationCompletedEventHandler(object sender, SELDAREX_GetEmailConfigurationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetGroupCompletedEventHandler(object sender, SELDAREX_GetGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetGroupsByDomainCompletedEventHandler(object sender, SELDAREX_GetGroupsByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetGroupsGuidsByUserCompletedEventHandler(object sender, SELDAREX_GetGroupsGuidsByUserCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetHiddenItemsCompletedEventHandler(object sender, SELDAREX_GetHiddenItemsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetImportUsersParameterByDomainGuidCompletedEventHandler(object sender, SELDAREX_GetImportUsersParameterByDomainGuidCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetIntercomGroupCompletedEventHandler(object sender, SELDAREX_GetIntercomGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetLicencesStatusCompletedEventHandler(object sender, SELDAREX_GetLicencesStatusCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetMailServerByDomainGuidCompletedEventHandler(object sender, SELDAREX_GetMailServerByDomainGuidCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetParameterValueByDomainCompletedEventHandler(object sender, SELDAREX_GetParameterValueByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetParametersByApplicationCompletedEventHandler(object sender, SELDAREX_GetParametersByApplicationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinkAscotelCompletedEventHandler(object sender, SELDAREX_GetPbxLinkAscotelCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinkCstaCompletedEventHandler(object sender, SELDAREX_GetPbxLinkCstaCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinkMitaiCompletedEventHandler(object sender, SELDAREX_GetPbxLinkMitaiCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinkSipCompletedEventHandler(object sender, SELDAREX_GetPbxLinkSipCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinkTelenorCompletedEventHandler(object sender, SELDAREX_GetPbxLinkTelenorCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinkTrunkSipCompletedEventHandler(object sender, SELDAREX_GetPbxLinkTrunkSipCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinkVtiXmlCompletedEventHandler(object sender, SELDAREX_GetPbxLinkVtiXmlCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinkVtiXmlMediaCompletedEventHandler(object sender, SELDAREX_GetPbxLinkVtiXmlMediaCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinksAscotelByDomainCompletedEventHandler(object sender, SELDAREX_GetPbxLinksAscotelByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinksSipByDomainCompletedEventHandler(object sender, SELDAREX_GetPbxLinksSipByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPbxLinksTrunkSipByDomainCompletedEventHandler(object sender, SELDAREX_GetPbxLinksTrunkSipByDomainCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPhoneQueueCompletedEventHandler(object sender, SELDAREX_GetPhoneQueueCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetPhoneQueuesByProtocolCompletedEventHandler(object sender, SELDAREX_GetPhoneQueuesByProtocolCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void SELDAREX_GetRccConnectionCompletedEventHandler(object sender, SELDAREX_GetRccConnectionCompletedEventArgs e);
}

#pragma warning restore 1591
