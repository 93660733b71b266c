namespace CalviNia.SelraLin_V3 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectoryGeneric))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActiveRecordHooksBase))]
    [System.Web.Services.WebServiceBindingAttribute(Name="SelraLinSoap", Namespace="http://telvirex.fr/")]
    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback TWS_DeleteCollaborationServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetMailServerByDomainGuidOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateMailServeurOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateMailServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteMailServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetImportUsersParameterByDomainGuidOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateImportUsersParameterOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateImportUsersParameterOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteImportUsersParameterOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDirectoryConnectorByDomainGuidOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetContactsListByGuidOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDirectoryByGuidOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateDirectoryConnectorOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateDirectoryConnectorOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDirectoryConnectorOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDirectoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateCallbackGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetCallbackGroupsByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateCallbackGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteCallbackGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetParameterValueByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetParameterValueToDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetParametersByApplicationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetTargetedParametersByParameterOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetParameterDefaultValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetTargetedParameterValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateTargetedParameterOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteTargetedParameterOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateSettingOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateSettingOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteSettingOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllSettingsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateSmsProviderOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetSmsProviderOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateSmsProviderOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteSmsProviderOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetSmsProvidersByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetLicencesStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinkMitaiOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdatePbxLinkMitaiOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePbxLinkMitaiOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllPbxLinksMitaiByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreatePbxLinkTrunkSipOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinkTrunkSipOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdatePbxLinkTrunkSipOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePbxLinkTrunkSipOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinksTrunkSipByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreatePbxLinkSipOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinkSipOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdatePbxLinkSipOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePbxLinkSipOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinksSipByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreatePbxLinkAscotelOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinkAscotelOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdatePbxLinkAscotelOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePbxLinkAscotelOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinksAscotelByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinkTelenorOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreatePbxLinkTelenorOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdatePbxLinkTelenorOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePbxLinkTelenorOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllPbxLinksTelenorByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateDirectoryServerIntelligateOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDirectoryServerIntelligateOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateDirectoryServerIntelligateOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDirectoryServerIntelligateOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDirectoryServersIntelligateByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateDirectoryServerA5000OperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDirectoryServerA5000OperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateDirectoryServerA5000OperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDirectoryServerA5000OperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDirectoryServersA5000ByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateRccConnectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetRccConnectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateRccConnectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteRccConnectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetRccConnectionsByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateIntercomGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetIntercomGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateIntercomGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteIntercomGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteIntercomGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllIntercomGroupsByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateDialingPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDialingPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateDialingPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDialingPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDialingPlanByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_NormalizeNumberByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateDialingPlanRuleOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateDialingPlanRuleOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDialingPlanRuleOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_ImportDialingPlanRulesOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllDirectoriesByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreatePhoneQueueOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPhoneQueueOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdatePhoneQueueOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePhoneQueueOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePhoneQueuesOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllPhoneQueuesByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPhoneQueuesByProtocolOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetScriptByApplicationShortNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateScriptOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetScriptOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateScriptOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteScriptOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteScriptsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllScriptsByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetEmailConfigurationByApplicationShortNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateEmailConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetEmailConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateEmailConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteEmailConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllEmailConfigurationsByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetBotsGroupByApplicationShortNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateBotsGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetBotsGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateBotsGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteBotsGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllBotsGroupsByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetCollaborationServerByDomainGuidOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateCollaborationServeurOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateCollaborationServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetHiddenItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDefaultObjectOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_InitDefaultDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_KeepSessionAliveOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateAdminUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateAdminUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteAdminUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CheckAdminUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllAdminUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllUsersByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDisabledUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetUserByUsernameOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetUserByGsmPhoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetUserListByUsernameOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetUsersByDeviceNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetGroupsByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetUsersGuidsByGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetGroupsGuidsByUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_AddUsersToGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_RemoveUsersFromGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateOrUpdateMultipleDevicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDevicesByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDeviceByNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDeviceNumbersAutoCompleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDevicesByIntercomGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDevicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateDeviceTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateDeviceTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDeviceTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllDeviceTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDeviceTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateCompanyOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateCompanyOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetCompanyOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllCompaniesOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteCompanyOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteCompaniesOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDomainsByCompanyOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteDomainsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateApplicationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetApplicationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllApplicationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdateApplicationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteApplicationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetApplicationByShortNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetDomainByPbxIpOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreatePbxLinkVtiXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinkVtiXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdatePbxLinkVtiXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePbxLinkVtiXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllPbxLinksVtiXmlByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreatePbxLinkVtiXmlMediaOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinkVtiXmlMediaOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdatePbxLinkVtiXmlMediaOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePbxLinkVtiXmlMediaOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllPbxLinksVtiXmlMediaByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreatePbxLinkCstaOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPbxLinkCstaOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_UpdatePbxLinkCstaOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePbxLinkCstaOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetAllPbxLinksCstaByDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreatePbxLinkMitaiOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        private TWS_DeleteCollaborationServerCompletedEventHandler TWS_DeleteCollaborationServerCompletedHandler;
        private TWS_GetMailServerByDomainGuidCompletedEventHandler TWS_GetMailServerByDomainGuidCompletedHandler;
        private TWS_CreateMailServeurCompletedEventHandler TWS_CreateMailServeurCompletedHandler;
        private TWS_UpdateMailServerCompletedEventHandler TWS_UpdateMailServerCompletedHandler;
        private TWS_DeleteMailServerCompletedEventHandler TWS_DeleteMailServerCompletedHandler;
        private TWS_GetImportUsersParameterByDomainGuidCompletedEventHandler TWS_GetImportUsersParameterByDomainGuidCompletedHandler;
        private TWS_CreateImportUsersParameterCompletedEventHandler TWS_CreateImportUsersParameterCompletedHandler;
        private TWS_UpdateImportUsersParameterCompletedEventHandler TWS_UpdateImportUsersParameterCompletedHandler;
        private TWS_DeleteImportUsersParameterCompletedEventHandler TWS_DeleteImportUsersParameterCompletedHandler;
        private TWS_GetDirectoryConnectorByDomainGuidCompletedEventHandler TWS_GetDirectoryConnectorByDomainGuidCompletedHandler;
        private TWS_GetContactsListByGuidCompletedEventHandler TWS_GetContactsListByGuidCompletedHandler;
        private TWS_GetDirectoryByGuidCompletedEventHandler TWS_GetDirectoryByGuidCompletedHandler;
        private TWS_CreateDirectoryConnectorCompletedEventHandler TWS_CreateDirectoryConnectorCompletedHandler;
        private TWS_UpdateDirectoryConnectorCompletedEventHandler TWS_UpdateDirectoryConnectorCompletedHandler;
        private TWS_DeleteDirectoryConnectorCompletedEventHandler TWS_DeleteDirectoryConnectorCompletedHandler;
        private TWS_DeleteDirectoriesCompletedEventHandler TWS_DeleteDirectoriesCompletedHandler;
        private TWS_CreateCallbackGroupCompletedEventHandler TWS_CreateCallbackGroupCompletedHandler;
        private TWS_GetCallbackGroupsByDomainCompletedEventHandler TWS_GetCallbackGroupsByDomainCompletedHandler;
        private TWS_UpdateCallbackGroupCompletedEventHandler TWS_UpdateCallbackGroupCompletedHandler;
        private TWS_DeleteCallbackGroupCompletedEventHandler TWS_DeleteCallbackGroupCompletedHandler;
        private TWS_GetParameterValueByDomainCompletedEventHandler TWS_GetParameterValueByDomainCompletedHandler;
        private TWS_SetParameterValueToDomainCompletedEventHandler TWS_SetParameterValueToDomainCompletedHandler;
        private TWS_GetParametersByApplicationCompletedEventHandler TWS_GetParametersByApplicationCompletedHandler;
        private TWS_GetTargetedParametersByParameterCompletedEventHandler TWS_GetTargetedParametersByParameterCompletedHandler;
        private TWS_SetParameterDefaultValueCompletedEventHandler TWS_SetParameterDefaultValueCompletedHandler;
        private TWS_SetTargetedParameterValueCompletedEventHandler TWS_SetTargetedParameterValueCompletedHandler;
        private TWS_CreateTargetedParameterCompletedEventHandler TWS_CreateTargetedParameterCompletedHandler;
        private TWS_DeleteTargetedParameterCompletedEventHandler TWS_DeleteTargetedParameterCompletedHandler;
        private TWS_CreateSettingCompletedEventHandler TWS_CreateSettingCompletedHandler;
        private TWS_UpdateSettingCompletedEventHandler TWS_UpdateSettingCompletedHandler;
        private TWS_DeleteSettingCompletedEventHandler TWS_DeleteSettingCompletedHandler;
        private TWS_GetAllSettingsCompletedEventHandler TWS_GetAllSettingsCompletedHandler;
        private TWS_CreateSmsProviderCompletedEventHandler TWS_CreateSmsProviderCompletedHandler;
        private TWS_GetSmsProviderCompletedEventHandler TWS_GetSmsProviderCompletedHandler;
        private TWS_UpdateSmsProviderCompletedEventHandler TWS_UpdateSmsProviderCompletedHandler;
        private TWS_DeleteSmsProviderCompletedEventHandler TWS_DeleteSmsProviderCompletedHandler;
        private TWS_GetSmsProvidersByDomainCompletedEventHandler TWS_GetSmsProvidersByDomainCompletedHandler;
        private TWS_GetLicencesStatusCompletedEventHandler TWS_GetLicencesStatusCompletedHandler;
        private TWS_GetPbxLinkMitaiCompletedEventHandler TWS_GetPbxLinkMitaiCompletedHandler;
        private TWS_UpdatePbxLinkMitaiCompletedEventHandler TWS_UpdatePbxLinkMitaiCompletedHandler;
        private TWS_DeletePbxLinkMitaiCompletedEventHandler TWS_DeletePbxLinkMitaiCompletedHandler;
        private TWS_GetAllPbxLinksMitaiByDomainCompletedEventHandler TWS_GetAllPbxLinksMitaiByDomainCompletedHandler;
        private TWS_CreatePbxLinkTrunkSipCompletedEventHandler TWS_CreatePbxLinkTrunkSipCompletedHandler;
        private TWS_GetPbxLinkTrunkSipCompletedEventHandler TWS_GetPbxLinkTrunkSipCompletedHandler;
        private TWS_UpdatePbxLinkTrunkSipCompletedEventHandler TWS_UpdatePbxLinkTrunkSipCompletedHandler;
        private TWS_DeletePbxLinkTrunkSipCompletedEventHandler TWS_DeletePbxLinkTrunkSipCompletedHandler;
        private TWS_GetPbxLinksTrunkSipByDomainCompletedEventHandler TWS_GetPbxLinksTrunkSipByDomainCompletedHandler;
        private TWS_CreatePbxLinkSipCompletedEventHandler TWS_CreatePbxLinkSipCompletedHandler;
        private TWS_GetPbxLinkSipCompletedEventHandler TWS_GetPbxLinkSipCompletedHandler;
        private TWS_UpdatePbxLinkSipCompletedEventHandler TWS_UpdatePbxLinkSipCompletedHandler;
        private TWS_DeletePbxLinkSipCompletedEventHandler TWS_DeletePbxLinkSipCompletedHandler;
        private TWS_GetPbxLinksSipByDomainCompletedEventHandler TWS_GetPbxLinksSipByDomainCompletedHandler;
        private TWS_CreatePbxLinkAscotelCompletedEventHandler TWS_CreatePbxLinkAscotelCompletedHandler;
        private TWS_GetPbxLinkAscotelCompletedEventHandler TWS_GetPbxLinkAscotelCompletedHandler;
        private TWS_UpdatePbxLinkAscotelCompletedEventHandler TWS_UpdatePbxLinkAscotelCompletedHandler;
        private TWS_DeletePbxLinkAscotelCompletedEventHandler TWS_DeletePbxLinkAscotelCompletedHandler;
        private TWS_GetPbxLinksAscotelByDomainCompletedEventHandler TWS_GetPbxLinksAscotelByDomainCompletedHandler;
        private TWS_GetPbxLinkTelenorCompletedEventHandler TWS_GetPbxLinkTelenorCompletedHandler;
        private TWS_CreatePbxLinkTelenorCompletedEventHandler TWS_CreatePbxLinkTelenorCompletedHandler;
        private TWS_UpdatePbxLinkTelenorCompletedEventHandler TWS_UpdatePbxLinkTelenorCompletedHandler;
        private TWS_DeletePbxLinkTelenorCompletedEventHandler TWS_DeletePbxLinkTelenorCompletedHandler;
        private TWS_GetAllPbxLinksTelenorByDomainCompletedEventHandler TWS_GetAllPbxLinksTelenorByDomainCompletedHandler;
        private TWS_CreateDirectoryServerIntelligateCompletedEventHandler TWS_CreateDirectoryServerIntelligateCompletedHandler;
        private TWS_GetDirectoryServerIntelligateCompletedEventHandler TWS_GetDirectoryServerIntelligateCompletedHandler;
        private TWS_UpdateDirectoryServerIntelligateCompletedEventHandler TWS_UpdateDirectoryServerIntelligateCompletedHandler;
        private TWS_DeleteDirectoryServerIntelligateCompletedEventHandler TWS_DeleteDirectoryServerIntelligateCompletedHandler;
        private TWS_GetDirectoryServersIntelligateByDomainCompletedEventHandler TWS_GetDirectoryServersIntelligateByDomainCompletedHandler;
        private TWS_CreateDirectoryServerA5000CompletedEventHandler TWS_CreateDirectoryServerA5000CompletedHandler;
        private TWS_GetDirectoryServerA5000CompletedEventHandler TWS_GetDirectoryServerA5000CompletedHandler;
        private TWS_UpdateDirectoryServerA5000CompletedEventHandler TWS_UpdateDirectoryServerA5000CompletedHandler;
        private TWS_DeleteDirectoryServerA5000CompletedEventHandler TWS_DeleteDirectoryServerA5000CompletedHandler;
        private TWS_GetDirectoryServersA5000ByDomainCompletedEventHandler TWS_GetDirectoryServersA5000ByDomainCompletedHandler;
        private TWS_CreateRccConnectionCompletedEventHandler TWS_CreateRccConnectionCompletedHandler;
        private TWS_GetRccConnectionCompletedEventHandler TWS_GetRccConnectionCompletedHandler;
        private TWS_UpdateRccConnectionCompletedEventHandler TWS_UpdateRccConnectionCompletedHandler;
        private TWS_DeleteRccConnectionCompletedEventHandler TWS_DeleteRccConnectionCompletedHandler;
        private TWS_GetRccConnectionsByDomainCompletedEventHandler TWS_GetRccConnectionsByDomainCompletedHandler;
        private TWS_CreateIntercomGroupCompletedEventHandler TWS_CreateIntercomGroupCompletedHandler;
        private TWS_GetIntercomGroupCompletedEventHandler TWS_GetIntercomGroupCompletedHandler;
        private TWS_UpdateIntercomGroupCompletedEventHandler TWS_UpdateIntercomGroupCompletedHandler;
        private TWS_DeleteIntercomGroupCompletedEventHandler TWS_DeleteIntercomGroupCompletedHandler;
        private TWS_DeleteIntercomGroupsCompletedEventHandler TWS_DeleteIntercomGroupsCompletedHandler;
        private TWS_GetAllIntercomGroupsByDomainCompletedEventHandler TWS_GetAllIntercomGroupsByDomainCompletedHandler;
        private TWS_CreateDialingPlanCompletedEventHandler TWS_CreateDialingPlanCompletedHandler;
        private TWS_GetDialingPlanCompletedEventHandler TWS_GetDialingPlanCompletedHandler;
        private TWS_UpdateDialingPlanCompletedEventHandler TWS_UpdateDialingPlanCompletedHandler;
        private TWS_DeleteDialingPlanCompletedEventHandler TWS_DeleteDialingPlanCompletedHandler;
        private TWS_GetDialingPlanByDomainCompletedEventHandler TWS_GetDialingPlanByDomainCompletedHandler;
        private TWS_NormalizeNumberByDomainCompletedEventHandler TWS_NormalizeNumberByDomainCompletedHandler;
        private TWS_CreateDialingPlanRuleCompletedEventHandler TWS_CreateDialingPlanRuleCompletedHandler;
        private TWS_UpdateDialingPlanRuleCompletedEventHandler TWS_UpdateDialingPlanRuleCompletedHandler;
        private TWS_DeleteDialingPlanRuleCompletedEventHandler TWS_DeleteDialingPlanRuleCompletedHandler;
        private TWS_ImportDialingPlanRulesCompletedEventHandler TWS_ImportDialingPlanRulesCompletedHandler;
        private TWS_GetAllDirectoriesByDomainCompletedEventHandler TWS_GetAllDirectoriesByDomainCompletedHandler;
        private TWS_CreatePhoneQueueCompletedEventHandler TWS_CreatePhoneQueueCompletedHandler;
        private TWS_GetPhoneQueueCompletedEventHandler TWS_GetPhoneQueueCompletedHandler;
        private TWS_UpdatePhoneQueueCompletedEventHandler TWS_UpdatePhoneQueueCompletedHandler;
        private TWS_DeletePhoneQueueCompletedEventHandler TWS_DeletePhoneQueueCompletedHandler;
        private TWS_DeletePhoneQueuesCompletedEventHandler TWS_DeletePhoneQueuesCompletedHandler;
        private TWS_GetAllPhoneQueuesByDomainCompletedEventHandler TWS_GetAllPhoneQueuesByDomainCompletedHandler;
        private TWS_GetPhoneQueuesByProtocolCompletedEventHandler TWS_GetPhoneQueuesByProtocolCompletedHandler;
        private TWS_GetScriptByApplicationShortNameCompletedEventHandler TWS_GetScriptByApplicationShortNameCompletedHandler;
        private TWS_CreateScriptCompletedEventHandler TWS_CreateScriptCompletedHandler;
        private TWS_GetScriptCompletedEventHandler TWS_GetScriptCompletedHandler;
        private TWS_UpdateScriptCompletedEventHandler TWS_UpdateScriptCompletedHandler;
        private TWS_DeleteScriptCompletedEventHandler TWS_DeleteScriptCompletedHandler;
        private TWS_DeleteScriptsCompletedEventHandler TWS_DeleteScriptsCompletedHandler;
        private TWS_GetAllScriptsByDomainCompletedEventHandler TWS_GetAllScriptsByDomainCompletedHandler;
        private TWS_GetEmailConfigurationByApplicationShortNameCompletedEventHandler TWS_GetEmailConfigurationByApplicationShortNameCompletedHandler;
        private TWS_CreateEmailConfigurationCompletedEventHandler TWS_CreateEmailConfigurationCompletedHandler;
        private TWS_GetEmailConfigurationCompletedEventHandler TWS_GetEmailConfigurationCompletedHandler;
        private TWS_UpdateEmailConfigurationCompletedEventHandler TWS_UpdateEmailConfigurationCompletedHandler;
        private TWS_DeleteEmailConfigurationCompletedEventHandler TWS_DeleteEmailConfigurationCompletedHandler;
        private TWS_GetAllEmailConfigurationsByDomainCompletedEventHandler TWS_GetAllEmailConfigurationsByDomainCompletedHandler;
        private TWS_GetBotsGroupByApplicationShortNameCompletedEventHandler TWS_GetBotsGroupByApplicationShortNameCompletedHandler;
        private TWS_CreateBotsGroupCompletedEventHandler TWS_CreateBotsGroupCompletedHandler;
        private TWS_GetBotsGroupCompletedEventHandler TWS_GetBotsGroupCompletedHandler;
        private TWS_UpdateBotsGroupCompletedEventHandler TWS_UpdateBotsGroupCompletedHandler;
        private TWS_DeleteBotsGroupCompletedEventHandler TWS_DeleteBotsGroupCompletedHandler;
        private TWS_GetAllBotsGroupsByDomainCompletedEventHandler TWS_GetAllBotsGroupsByDomainCompletedHandler;
        private TWS_GetCollaborationServerByDomainGuidCompletedEventHandler TWS_GetCollaborationServerByDomainGuidCompletedHandler;
        private TWS_CreateCollaborationServeurCompletedEventHandler TWS_CreateCollaborationServeurCompletedHandler;
        private TWS_UpdateCollaborationServerCompletedEventHandler TWS_UpdateCollaborationServerCompletedHandler;
        private TWS_GetHiddenItemsCompletedEventHandler TWS_GetHiddenItemsCompletedHandler;
        private TWS_GetDefaultObjectCompletedEventHandler TWS_GetDefaultObjectCompletedHandler;
        private TWS_InitDefaultDataCompletedEventHandler TWS_InitDefaultDataCompletedHandler;
        private TWS_KeepSessionAliveCompletedEventHandler TWS_KeepSessionAliveCompletedHandler;
        private TWS_CreateAdminUserCompletedEventHandler TWS_CreateAdminUserCompletedHandler;
        private TWS_UpdateAdminUserCompletedEventHandler TWS_UpdateAdminUserCompletedHandler;
        private TWS_DeleteAdminUserCompletedEventHandler TWS_DeleteAdminUserCompletedHandler;
        private TWS_CheckAdminUserCompletedEventHandler TWS_CheckAdminUserCompletedHandler;
        private TWS_GetAllAdminUsersCompletedEventHandler TWS_GetAllAdminUsersCompletedHandler;
        private TWS_CreateUserCompletedEventHandler TWS_CreateUserCompletedHandler;
        private TWS_GetAllUsersByDomainCompletedEventHandler TWS_GetAllUsersByDomainCompletedHandler;
        private TWS_GetUserCompletedEventHandler TWS_GetUserCompletedHandler;
        private TWS_UpdateUserCompletedEventHandler TWS_UpdateUserCompletedHandler;
        private TWS_DeleteUserCompletedEventHandler TWS_DeleteUserCompletedHandler;
        private TWS_DeleteUsersCompletedEventHandler TWS_DeleteUsersCompletedHandler;
        private TWS_DeleteDisabledUsersCompletedEventHandler TWS_DeleteDisabledUsersCompletedHandler;
        private TWS_GetUserByUsernameCompletedEventHandler TWS_GetUserByUsernameCompletedHandler;
        private TWS_GetUserByGsmPhoneCompletedEventHandler TWS_GetUserByGsmPhoneCompletedHandler;
        private TWS_GetUserListByUsernameCompletedEventHandler TWS_GetUserListByUsernameCompletedHandler;
        private TWS_GetUsersByDeviceNumberCompletedEventHandler TWS_GetUsersByDeviceNumberCompletedHandler;
        private TWS_CreateGroupCompletedEventHandler TWS_CreateGroupCompletedHandler;
        private TWS_GetGroupCompletedEventHandler TWS_GetGroupCompletedHandler;
        private TWS_GetGroupsByDomainCompletedEventHandler TWS_GetGroupsByDomainCompletedHandler;
        private TWS_UpdateGroupCompletedEventHandler TWS_UpdateGroupCompletedHandler;
        private TWS_DeleteGroupCompletedEventHandler TWS_DeleteGroupCompletedHandler;
        private TWS_DeleteGroupsCompletedEventHandler TWS_DeleteGroupsCompletedHandler;
        private TWS_GetUsersGuidsByGroupCompletedEventHandler TWS_GetUsersGuidsByGroupCompletedHandler;
        private TWS_GetGroupsGuidsByUserCompletedEventHandler TWS_GetGroupsGuidsByUserCompletedHandler;
        private TWS_AddUsersToGroupCompletedEventHandler TWS_AddUsersToGroupCompletedHandler;
        private TWS_RemoveUsersFromGroupCompletedEventHandler TWS_RemoveUsersFromGroupCompletedHandler;
        private TWS_CreateDeviceCompletedEventHandler TWS_CreateDeviceCompletedHandler;
        private TWS_CreateOrUpdateMultipleDevicesCompletedEventHandler TWS_CreateOrUpdateMultipleDevicesCompletedHandler;
        private TWS_UpdateDeviceCompletedEventHandler TWS_UpdateDeviceCompletedHandler;
        private TWS_GetDeviceCompletedEventHandler TWS_GetDeviceCompletedHandler;
        private TWS_GetDevicesByDomainCompletedEventHandler TWS_GetDevicesByDomainCompletedHandler;
        private TWS_GetDeviceByNumberCompletedEventHandler TWS_GetDeviceByNumberCompletedHandler;
        private TWS_GetDeviceNumbersAutoCompleteCompletedEventHandler TWS_GetDeviceNumbersAutoCompleteCompletedHandler;
        private TWS_GetDevicesByIntercomGroupCompletedEventHandler TWS_GetDevicesByIntercomGroupCompletedHandler;
        private TWS_DeleteDeviceCompletedEventHandler TWS_DeleteDeviceCompletedHandler;
        private TWS_DeleteDevicesCompletedEventHandler TWS_DeleteDevicesCompletedHandler;
        private TWS_CreateDeviceTypeCompletedEventHandler TWS_CreateDeviceTypeCompletedHandler;
        private TWS_UpdateDeviceTypeCompletedEventHandler TWS_UpdateDeviceTypeCompletedHandler;
        private TWS_GetDeviceTypeCompletedEventHandler TWS_GetDeviceTypeCompletedHandler;
        private TWS_GetAllDeviceTypesCompletedEventHandler TWS_GetAllDeviceTypesCompletedHandler;
        private TWS_DeleteDeviceTypeCompletedEventHandler TWS_DeleteDeviceTypeCompletedHandler;
        private TWS_CreateCompanyCompletedEventHandler TWS_CreateCompanyCompletedHandler;
        private TWS_UpdateCompanyCompletedEventHandler TWS_UpdateCompanyCompletedHandler;
        private TWS_GetCompanyCompletedEventHandler TWS_GetCompanyCompletedHandler;
        private TWS_GetAllCompaniesCompletedEventHandler TWS_GetAllCompaniesCompletedHandler;
        private TWS_DeleteCompanyCompletedEventHandler TWS_DeleteCompanyCompletedHandler;
        private TWS_DeleteCompaniesCompletedEventHandler TWS_DeleteCompaniesCompletedHandler;
        private TWS_CreateDomainCompletedEventHandler TWS_CreateDomainCompletedHandler;
        private TWS_UpdateDomainCompletedEventHandler TWS_UpdateDomainCompletedHandler;
        private TWS_GetDomainCompletedEventHandler TWS_GetDomainCompletedHandler;
        private TWS_GetDomainsByCompanyCompletedEventHandler TWS_GetDomainsByCompanyCompletedHandler;
        private TWS_DeleteDomainCompletedEventHandler TWS_DeleteDomainCompletedHandler;
        private TWS_DeleteDomainsCompletedEventHandler TWS_DeleteDomainsCompletedHandler;
        private TWS_CreateApplicationCompletedEventHandler TWS_CreateApplicationCompletedHandler;
        private TWS_GetApplicationCompletedEventHandler TWS_GetApplicationCompletedHandler;
        private TWS_GetAllApplicationsCompletedEventHandler TWS_GetAllApplicationsCompletedHandler;
        private TWS_UpdateApplicationCompletedEventHandler TWS_UpdateApplicationCompletedHandler;
        private TWS_DeleteApplicationCompletedEventHandler TWS_DeleteApplicationCompletedHandler;
        private TWS_GetApplicationByShortNameCompletedEventHandler TWS_GetApplicationByShortNameCompletedHandler;
        private TWS_GetDomainByPbxIpCompletedEventHandler TWS_GetDomainByPbxIpCompletedHandler;
        private TWS_CreatePbxLinkVtiXmlCompletedEventHandler TWS_CreatePbxLinkVtiXmlCompletedHandler;
        private TWS_GetPbxLinkVtiXmlCompletedEventHandler TWS_GetPbxLinkVtiXmlCompletedHandler;
        private TWS_UpdatePbxLinkVtiXmlCompletedEventHandler TWS_UpdatePbxLinkVtiXmlCompletedHandler;
        private TWS_DeletePbxLinkVtiXmlCompletedEventHandler TWS_DeletePbxLinkVtiXmlCompletedHandler;
        private TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler TWS_GetAllPbxLinksVtiXmlByDomainCompletedHandler;
        private TWS_CreatePbxLinkVtiXmlMediaCompletedEventHandler TWS_CreatePbxLinkVtiXmlMediaCompletedHandler;
        private TWS_GetPbxLinkVtiXmlMediaCompletedEventHandler TWS_GetPbxLinkVtiXmlMediaCompletedHandler;
        private TWS_UpdatePbxLinkVtiXmlMediaCompletedEventHandler TWS_UpdatePbxLinkVtiXmlMediaCompletedHandler;
        private TWS_DeletePbxLinkVtiXmlMediaCompletedEventHandler TWS_DeletePbxLinkVtiXmlMediaCompletedHandler;
        private TWS_GetAllPbxLinksVtiXmlMediaByDomainCompletedEventHandler TWS_GetAllPbxLinksVtiXmlMediaByDomainCompletedHandler;
        private TWS_CreatePbxLinkCstaCompletedEventHandler TWS_CreatePbxLinkCstaCompletedHandler;
        private TWS_GetPbxLinkCstaCompletedEventHandler TWS_GetPbxLinkCstaCompletedHandler;
        private TWS_UpdatePbxLinkCstaCompletedEventHandler TWS_UpdatePbxLinkCstaCompletedHandler;
        private TWS_DeletePbxLinkCstaCompletedEventHandler TWS_DeletePbxLinkCstaCompletedHandler;
        private TWS_GetAllPbxLinksCstaByDomainCompletedEventHandler TWS_GetAllPbxLinksCstaByDomainCompletedHandler;
        private TWS_CreatePbxLinkMitaiCompletedEventHandler TWS_CreatePbxLinkMitaiCompletedHandler;
    }
}
