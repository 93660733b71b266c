using TWS_Database;

namespace BeldaNia
{
    /// <summary>
    /// Client side of the IUserService contract: the operations UserServiceClient calls, each with its
    /// task-returning twin (same operation, same action). The methods keep their SELDAREX_ names; on
    /// the wire the synchronous ones are the server's TWS_ operations (TWS_Interfaces.IUserService).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "BeldaNia.IUserService")]
    public interface IUserService
    {
        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetNotificationViews", Action = "http://tempuri.org/IUserService/TWS_GetNotificationViews", ReplyAction = "http://tempuri.org/IUserService/TWS_GetNotificationViewsResponse")]
        TWS_Database.CNotification[] SELDAREX_GetNotificationViews(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetNotificationViews", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetNotificationViewsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CNotification[]> SELDAREX_GetNotificationViewsAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_AcknowledgeNotifications", Action = "http://tempuri.org/IUserService/TWS_AcknowledgeNotifications", ReplyAction = "http://tempuri.org/IUserService/TWS_AcknowledgeNotificationsResponse")]
        TWS_Database.CResult SELDAREX_AcknowledgeNotifications(string guidToken, string[] guidsNotifications);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_AcknowledgeNotifications", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_AcknowledgeNotificationsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_AcknowledgeNotificationsAsync(string guidToken, string[] guidsNotifications);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SendNotification", Action = "http://tempuri.org/IUserService/TWS_SendNotification", ReplyAction = "http://tempuri.org/IUserService/TWS_SendNotificationResponse")]
        TWS_Database.CResult SELDAREX_SendNotification(string guidToken, TWS_Database.CNotification notification, bool includeOwner);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SendNotification", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SendNotificationResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SendNotificationAsync(string guidToken, TWS_Database.CNotification notification, bool includeOwner);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetUserPresences", Action = "http://tempuri.org/IUserService/TWS_GetUserPresences", ReplyAction = "http://tempuri.org/IUserService/TWS_GetUserPresencesResponse")]
        TWS_Database.CUserPresence[] SELDAREX_GetUserPresences(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetUserPresences", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetUserPresencesResponse")]
        System.Threading.Tasks.Task<TWS_Database.CUserPresence[]> SELDAREX_GetUserPresencesAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SaveUserPresence", Action = "http://tempuri.org/IUserService/TWS_SaveUserPresence", ReplyAction = "http://tempuri.org/IUserService/TWS_SaveUserPresenceResponse")]
        TWS_Database.CResult<TWS_Database.CUserPresence> SELDAREX_SaveUserPresence(string guidToken, TWS_Database.CUserPresence userPresence);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SaveUserPresence", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SaveUserPresenceResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CUserPresence>> SELDAREX_SaveUserPresenceAsync(string guidToken, TWS_Database.CUserPresence userPresence);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_DeleteUserPresences", Action = "http://tempuri.org/IUserService/TWS_DeleteUserPresences", ReplyAction = "http://tempuri.org/IUserService/TWS_DeleteUserPresencesResponse")]
        TWS_Database.CResult SELDAREX_DeleteUserPresences(string guidToken, string[] guidsUserPresences);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_DeleteUserPresences", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_DeleteUserPresencesResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteUserPresencesAsync(string guidToken, string[] guidsUserPresences);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_IsUserAuthorizedToCallLog", Action = "http://tempuri.org/IUserService/TWS_IsUserAuthorizedToCallLog", ReplyAction = "http://tempuri.org/IUserService/TWS_IsUserAuthorizedToCallLogResponse")]
        bool SELDAREX_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_IsUserAuthorizedToCallLog", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_IsUserAuthorizedToCallLogResponse")]
        System.Threading.Tasks.Task<bool> SELDAREX_IsUserAuthorizedToCallLogAsync(string guidUserRequester, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SaveConfigStandalone", Action = "http://tempuri.org/IUserService/TWS_SaveConfigStandalone", ReplyAction = "http://tempuri.org/IUserService/TWS_SaveConfigStandaloneResponse")]
        TWS_Database.CResult<TWS_Database.CConfigStandalone> SELDAREX_SaveConfigStandalone(TWS_Database.CConfigStandalone config);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SaveConfigStandalone", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SaveConfigStandaloneResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CConfigStandalone>> SELDAREX_SaveConfigStandaloneAsync(TWS_Database.CConfigStandalone config);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetConfigStandalone", Action = "http://tempuri.org/IUserService/TWS_GetConfigStandalone", ReplyAction = "http://tempuri.org/IUserService/TWS_GetConfigStandaloneResponse")]
        TWS_Database.CConfigStandalone SELDAREX_GetConfigStandalone();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetConfigStandalone", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetConfigStandaloneResponse")]
        System.Threading.Tasks.Task<TWS_Database.CConfigStandalone> SELDAREX_GetConfigStandaloneAsync();

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_StoreFile", Action = "http://tempuri.org/IUserService/TWS_StoreFile", ReplyAction = "http://tempuri.org/IUserService/TWS_StoreFileResponse")]
        TWS_Database.CResult SELDAREX_StoreFile(string guid, string filePath);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_StoreFile", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_StoreFileResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_StoreFileAsync(string guid, string filePath);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetFile", Action = "http://tempuri.org/IUserService/TWS_GetFile", ReplyAction = "http://tempuri.org/IUserService/TWS_GetFileResponse")]
        TWS_Database.CResult<string> SELDAREX_GetFile(string guid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetFile", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetFileResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<string>> SELDAREX_GetFileAsync(string guid);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetPbxLinkByGuid", Action = "http://tempuri.org/IUserService/TWS_GetPbxLinkByGuid", ReplyAction = "http://tempuri.org/IUserService/TWS_GetPbxLinkByGuidResponse")]
        TWS_Database.CResult<TWS_Database.CPbxLink> SELDAREX_GetPbxLinkByGuid(string pbxLinkGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetPbxLinkByGuid", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetPbxLinkByGuidResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CPbxLink>> SELDAREX_GetPbxLinkByGuidAsync(string pbxLinkGuid);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetDeviceAdminInfo", Action = "http://tempuri.org/IUserService/TWS_SetDeviceAdminInfo", ReplyAction = "http://tempuri.org/IUserService/TWS_SetDeviceAdminInfoResponse")]
        TWS_Database.CResult SELDAREX_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetDeviceAdminInfo", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetDeviceAdminInfoResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetDeviceAdminInfoAsync(string guidToken, string deviceNumber, string adminUsername, string adminPassword);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetDeviceIp", Action = "http://tempuri.org/IUserService/TWS_SetDeviceIp", ReplyAction = "http://tempuri.org/IUserService/TWS_SetDeviceIpResponse")]
        TWS_Database.CResult SELDAREX_SetDeviceIp(string guidToken, string deviceNumber, string ip);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetDeviceIp", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetDeviceIpResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetDeviceIpAsync(string guidToken, string deviceNumber, string ip);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_Test", Action = "http://tempuri.org/IUserService/TWS_Test", ReplyAction = "http://tempuri.org/IUserService/TWS_TestResponse")]
        string SELDAREX_Test(string username);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_Test", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_TestResponse")]
        System.Threading.Tasks.Task<string> SELDAREX_TestAsync(string username);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetAutoConnectInfos", Action = "http://tempuri.org/IUserService/TWS_GetAutoConnectInfos", ReplyAction = "http://tempuri.org/IUserService/TWS_GetAutoConnectInfosResponse")]
        TWS_Database.CAutoConnectInfos SELDAREX_GetAutoConnectInfos(string username);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetAutoConnectInfos", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetAutoConnectInfosResponse")]
        System.Threading.Tasks.Task<TWS_Database.CAutoConnectInfos> SELDAREX_GetAutoConnectInfosAsync(string username);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyToken", Action = "http://tempuri.org/IUserService/TWS_GetMyToken", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyTokenResponse")]
        TWS_Database.CToken SELDAREX_GetMyToken(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyToken", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyTokenResponse")]
        System.Threading.Tasks.Task<TWS_Database.CToken> SELDAREX_GetMyTokenAsync(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyToken2", Action = "http://tempuri.org/IUserService/TWS_GetMyToken2", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyToken2Response")]
        TWS_Database.CResult<TWS_Database.CToken> SELDAREX_GetMyToken2(string apiKey, string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyToken2", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyToken2Response")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CToken>> SELDAREX_GetMyToken2Async(string apiKey, string username, string password);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyTokenAdmin", Action = "http://tempuri.org/IUserService/TWS_GetMyTokenAdmin", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyTokenAdminResponse")]
        TWS_Database.CResult<TWS_Database.CToken> SELDAREX_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyTokenAdmin", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyTokenAdminResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CToken>> SELDAREX_GetMyTokenAdminAsync(string apiKey, string adminUsername, string adminPassword, string username);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyProfile", Action = "http://tempuri.org/IUserService/TWS_GetMyProfile", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyProfileResponse")]
        TWS_Database.CUserProfile SELDAREX_GetMyProfile(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyProfile", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyProfileResponse")]
        System.Threading.Tasks.Task<TWS_Database.CUserProfile> SELDAREX_GetMyProfileAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyProfileByVersion", Action = "http://tempuri.org/IUserService/TWS_GetMyProfileByVersion", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyProfileByVersionResponse")]
        TWS_Database.CUserProfile SELDAREX_GetMyProfileByVersion(string guidToken, string appVersion);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyProfileByVersion", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyProfileByVersionResponse")]
        System.Threading.Tasks.Task<TWS_Database.CUserProfile> SELDAREX_GetMyProfileByVersionAsync(string guidToken, string appVersion);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyPorfileLite", Action = "http://tempuri.org/IUserService/TWS_GetMyPorfileLite", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyPorfileLiteResponse")]
        TWS_Database.CUserProfile SELDAREX_GetMyPorfileLite(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyPorfileLite", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyPorfileLiteResponse")]
        System.Threading.Tasks.Task<TWS_Database.CUserProfile> SELDAREX_GetMyPorfileLiteAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyUser", Action = "http://tempuri.org/IUserService/TWS_GetMyUser", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyUserResponse")]
        TWS_Database.CContact SELDAREX_GetMyUser(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyUser", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyUserResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact> SELDAREX_GetMyUserAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_KeepAlive", Action = "http://tempuri.org/IUserService/TWS_KeepAlive", ReplyAction = "http://tempuri.org/IUserService/TWS_KeepAliveResponse")]
        string SELDAREX_KeepAlive();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_KeepAlive", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_KeepAliveResponse")]
        System.Threading.Tasks.Task<string> SELDAREX_KeepAliveAsync();

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyApplicationPages", Action = "http://tempuri.org/IUserService/TWS_GetMyApplicationPages", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyApplicationPagesResponse")]
        string SELDAREX_GetMyApplicationPages(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyApplicationPages", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyApplicationPagesResponse")]
        System.Threading.Tasks.Task<string> SELDAREX_GetMyApplicationPagesAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetParametersForUser", Action = "http://tempuri.org/IUserService/TWS_SetParametersForUser", ReplyAction = "http://tempuri.org/IUserService/TWS_SetParametersForUserResponse")]
        int SELDAREX_SetParametersForUser(string guidToken, TWS_Database.CMiniParameter[] miniParameters);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetParametersForUser", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetParametersForUserResponse")]
        System.Threading.Tasks.Task<int> SELDAREX_SetParametersForUserAsync(string guidToken, TWS_Database.CMiniParameter[] miniParameters);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyContactsLists", Action = "http://tempuri.org/IUserService/TWS_GetMyContactsLists", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyContactsListsResponse")]
        TWS_Database.CContactsList[] SELDAREX_GetMyContactsLists(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyContactsLists", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyContactsListsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContactsList[]> SELDAREX_GetMyContactsListsAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyPeople", Action = "http://tempuri.org/IUserService/TWS_GetMyPeople", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyPeopleResponse")]
        TWS_Database.CContact[] SELDAREX_GetMyPeople(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyPeople", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyPeopleResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetMyPeopleAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyDirectories", Action = "http://tempuri.org/IUserService/TWS_GetMyDirectories", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyDirectoriesResponse")]
        TWS_Database.CDirectory[] SELDAREX_GetMyDirectories(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyDirectories", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyDirectoriesResponse")]
        System.Threading.Tasks.Task<TWS_Database.CDirectory[]> SELDAREX_GetMyDirectoriesAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyCollaborations", Action = "http://tempuri.org/IUserService/TWS_GetMyCollaborations", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyCollaborationsResponse")]
        TWS_Database.CCollaborationServer[] SELDAREX_GetMyCollaborations(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyCollaborations", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyCollaborationsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CCollaborationServer[]> SELDAREX_GetMyCollaborationsAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyAlerter", Action = "http://tempuri.org/IUserService/TWS_GetMyAlerter", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyAlerterResponse")]
        string SELDAREX_GetMyAlerter(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyAlerter", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyAlerterResponse")]
        System.Threading.Tasks.Task<string> SELDAREX_GetMyAlerterAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetProfiles", Action = "http://tempuri.org/IUserService/TWS_GetProfiles", ReplyAction = "http://tempuri.org/IUserService/TWS_GetProfilesResponse")]
        TWS_Database.CProfile[] SELDAREX_GetProfiles(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetProfiles", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetProfilesResponse")]
        System.Threading.Tasks.Task<TWS_Database.CProfile[]> SELDAREX_GetProfilesAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetActiveProfile", Action = "http://tempuri.org/IUserService/TWS_SetActiveProfile", ReplyAction = "http://tempuri.org/IUserService/TWS_SetActiveProfileResponse")]
        TWS_Database.CResult SELDAREX_SetActiveProfile(string guidToken, string guidProfile);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetActiveProfile", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetActiveProfileResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetActiveProfileAsync(string guidToken, string guidProfile);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SaveProfile", Action = "http://tempuri.org/IUserService/TWS_SaveProfile", ReplyAction = "http://tempuri.org/IUserService/TWS_SaveProfileResponse")]
        TWS_Database.CResult<TWS_Database.CProfile> SELDAREX_SaveProfile(string guidToken, TWS_Database.CProfile profile);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SaveProfile", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SaveProfileResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> SELDAREX_SaveProfileAsync(string guidToken, TWS_Database.CProfile profile);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_DeleteProfile", Action = "http://tempuri.org/IUserService/TWS_DeleteProfile", ReplyAction = "http://tempuri.org/IUserService/TWS_DeleteProfileResponse")]
        TWS_Database.CResult SELDAREX_DeleteProfile(string guidToken, string guidProfile);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_DeleteProfile", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_DeleteProfileResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteProfileAsync(string guidToken, string guidProfile);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SaveContact", Action = "http://tempuri.org/IUserService/TWS_SaveContact", ReplyAction = "http://tempuri.org/IUserService/TWS_SaveContactResponse")]
        TWS_Database.CResult<TWS_Database.CContact> SELDAREX_SaveContact(string guidToken, TWS_Database.CContact contact);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SaveContact", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SaveContactResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CContact>> SELDAREX_SaveContactAsync(string guidToken, TWS_Database.CContact contact);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_DeleteContact", Action = "http://tempuri.org/IUserService/TWS_DeleteContact", ReplyAction = "http://tempuri.org/IUserService/TWS_DeleteContactResponse")]
        TWS_Database.CResult SELDAREX_DeleteContact(string guidToken, string guidContact);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_DeleteContact", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_DeleteContactResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteContactAsync(string guidToken, string guidContact);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetContactsByDirectory", Action = "http://tempuri.org/IUserService/TWS_GetContactsByDirectory", ReplyAction = "http://tempuri.org/IUserService/TWS_GetContactsByDirectoryResponse")]
        TWS_Database.CContact[] SELDAREX_GetContactsByDirectory(string guidToken, string guidDirectory);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetContactsByDirectory", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetContactsByDirectoryResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetContactsByDirectoryAsync(string guidToken, string guidDirectory);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetPeopleByDirectory", Action = "http://tempuri.org/IUserService/TWS_GetPeopleByDirectory", ReplyAction = "http://tempuri.org/IUserService/TWS_GetPeopleByDirectoryResponse")]
        TWS_Database.CContact[] SELDAREX_GetPeopleByDirectory(string guidToken, string guidDirectory);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetPeopleByDirectory", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetPeopleByDirectoryResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetPeopleByDirectoryAsync(string guidToken, string guidDirectory);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetUserCulture", Action = "http://tempuri.org/IUserService/TWS_SetUserCulture", ReplyAction = "http://tempuri.org/IUserService/TWS_SetUserCultureResponse")]
        TWS_Database.CResult SELDAREX_SetUserCulture(string guidToken, string newCulture);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetUserCulture", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetUserCultureResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserCultureAsync(string guidToken, string newCulture);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetUserDevicePassword", Action = "http://tempuri.org/IUserService/TWS_SetUserDevicePassword", ReplyAction = "http://tempuri.org/IUserService/TWS_SetUserDevicePasswordResponse")]
        TWS_Database.CResult SELDAREX_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetUserDevicePassword", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetUserDevicePasswordResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetUserDevicePassword", Action = "http://tempuri.org/IUserService/TWS_GetUserDevicePassword", ReplyAction = "http://tempuri.org/IUserService/TWS_GetUserDevicePasswordResponse")]
        TWS_Database.CResult<TWS_Database.CDeviceInfos> SELDAREX_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetUserDevicePassword", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetUserDevicePasswordResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CDeviceInfos>> SELDAREX_GetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetDevicePbxLink", Action = "http://tempuri.org/IUserService/TWS_GetDevicePbxLink", ReplyAction = "http://tempuri.org/IUserService/TWS_GetDevicePbxLinkResponse")]
        TWS_Database.Artifacts.CDevicePbxLink SELDAREX_GetDevicePbxLink(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetDevicePbxLink", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetDevicePbxLinkResponse")]
        System.Threading.Tasks.Task<TWS_Database.Artifacts.CDevicePbxLink> SELDAREX_GetDevicePbxLinkAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetUserPassword", Action = "http://tempuri.org/IUserService/TWS_SetUserPassword", ReplyAction = "http://tempuri.org/IUserService/TWS_SetUserPasswordResponse")]
        TWS_Database.CResult SELDAREX_SetUserPassword(string guidToken, string newPassword);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetUserPassword", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetUserPasswordResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserPasswordAsync(string guidToken, string newPassword);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GenerateUserPassword", Action = "http://tempuri.org/IUserService/TWS_GenerateUserPassword", ReplyAction = "http://tempuri.org/IUserService/TWS_GenerateUserPasswordResponse")]
        TWS_Database.CResult SELDAREX_GenerateUserPassword(string username);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GenerateUserPassword", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GenerateUserPasswordResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_GenerateUserPasswordAsync(string username);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetUserVoicemailPassword", Action = "http://tempuri.org/IUserService/TWS_SetUserVoicemailPassword", ReplyAction = "http://tempuri.org/IUserService/TWS_SetUserVoicemailPasswordResponse")]
        TWS_Database.CResult SELDAREX_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetUserVoicemailPassword", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetUserVoicemailPasswordResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserVoicemailPasswordAsync(string guidToken, string newVoiceMailPassword);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetUserPresence", Action = "http://tempuri.org/IUserService/TWS_SetUserPresence", ReplyAction = "http://tempuri.org/IUserService/TWS_SetUserPresenceResponse")]
        TWS_Database.CResult SELDAREX_SetUserPresence(string guidToken, TWS_Database.CPresenceInfo presence);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetUserPresence", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetUserPresenceResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserPresenceAsync(string guidToken, TWS_Database.CPresenceInfo presence);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetUserPicture2", Action = "http://tempuri.org/IUserService/TWS_SetUserPicture2", ReplyAction = "http://tempuri.org/IUserService/TWS_SetUserPicture2Response")]
        string SELDAREX_SetUserPicture2(string guidToken, TWS_Database.CContactPicture picture);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetUserPicture2", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetUserPicture2Response")]
        System.Threading.Tasks.Task<string> SELDAREX_SetUserPicture2Async(string guidToken, TWS_Database.CContactPicture picture);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetUserPicture", Action = "http://tempuri.org/IUserService/TWS_SetUserPicture", ReplyAction = "http://tempuri.org/IUserService/TWS_SetUserPictureResponse")]
        string SELDAREX_SetUserPicture(string guidToken, byte[] picture);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetUserPicture", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetUserPictureResponse")]
        System.Threading.Tasks.Task<string> SELDAREX_SetUserPictureAsync(string guidToken, byte[] picture);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetContactPicture", Action = "http://tempuri.org/IUserService/TWS_SetContactPicture", ReplyAction = "http://tempuri.org/IUserService/TWS_SetContactPictureResponse")]
        string SELDAREX_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetContactPicture", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetContactPictureResponse")]
        System.Threading.Tasks.Task<string> SELDAREX_SetContactPictureAsync(string guidToken, string guidContact, byte[] pictureData, string format);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetPictures", Action = "http://tempuri.org/IUserService/TWS_GetPictures", ReplyAction = "http://tempuri.org/IUserService/TWS_GetPicturesResponse")]
        TWS_Database.CContactPicture[] SELDAREX_GetPictures(string guidToken, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetPictures", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetPicturesResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContactPicture[]> SELDAREX_GetPicturesAsync(string guidToken, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetDefaultPhone", Action = "http://tempuri.org/IUserService/TWS_SetDefaultPhone", ReplyAction = "http://tempuri.org/IUserService/TWS_SetDefaultPhoneResponse")]
        TWS_Database.CResult SELDAREX_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetDefaultPhone", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetDefaultPhoneResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhoneKey);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetCollaborationInfos", Action = "http://tempuri.org/IUserService/TWS_GetCollaborationInfos", ReplyAction = "http://tempuri.org/IUserService/TWS_GetCollaborationInfosResponse")]
        TWS_Database.CCollaborationInfos[] SELDAREX_GetCollaborationInfos(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetCollaborationInfos", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetCollaborationInfosResponse")]
        System.Threading.Tasks.Task<TWS_Database.CCollaborationInfos[]> SELDAREX_GetCollaborationInfosAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetCollaborationInfos", Action = "http://tempuri.org/IUserService/TWS_SetCollaborationInfos", ReplyAction = "http://tempuri.org/IUserService/TWS_SetCollaborationInfosResponse")]
        TWS_Database.CResult SELDAREX_SetCollaborationInfos(string guidToken, TWS_Database.CCollaborationInfos collaborationInfos);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetCollaborationInfos", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetCollaborationInfosResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetCollaborationInfosAsync(string guidToken, TWS_Database.CCollaborationInfos collaborationInfos);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SaveContactsList", Action = "http://tempuri.org/IUserService/TWS_SaveContactsList", ReplyAction = "http://tempuri.org/IUserService/TWS_SaveContactsListResponse")]
        TWS_Database.CContactsList SELDAREX_SaveContactsList(string guidToken, TWS_Database.CContactsList contactsList);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SaveContactsList", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SaveContactsListResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContactsList> SELDAREX_SaveContactsListAsync(string guidToken, TWS_Database.CContactsList contactsList);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SaveContactsLists", Action = "http://tempuri.org/IUserService/TWS_SaveContactsLists", ReplyAction = "http://tempuri.org/IUserService/TWS_SaveContactsListsResponse")]
        TWS_Database.CContactsList[] SELDAREX_SaveContactsLists(string guidToken, TWS_Database.CContactsList[] contactsLists);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SaveContactsLists", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SaveContactsListsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContactsList[]> SELDAREX_SaveContactsListsAsync(string guidToken, TWS_Database.CContactsList[] contactsLists);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_DeleteContactsLists", Action = "http://tempuri.org/IUserService/TWS_DeleteContactsLists", ReplyAction = "http://tempuri.org/IUserService/TWS_DeleteContactsListsResponse")]
        TWS_Database.CResult SELDAREX_DeleteContactsLists(string guidToken, string[] guidsContactsLists);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_DeleteContactsLists", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_DeleteContactsListsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteContactsListsAsync(string guidToken, string[] guidsContactsLists);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetContactsListsPositions", Action = "http://tempuri.org/IUserService/TWS_SetContactsListsPositions", ReplyAction = "http://tempuri.org/IUserService/TWS_SetContactsListsPositionsResponse")]
        TWS_Database.CResult SELDAREX_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetContactsListsPositions", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetContactsListsPositionsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetContactsListsPositionsAsync(string guidToken, string[] orderedGuidsContactsLists);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetPublicContactsLists", Action = "http://tempuri.org/IUserService/TWS_GetPublicContactsLists", ReplyAction = "http://tempuri.org/IUserService/TWS_GetPublicContactsListsResponse")]
        TWS_Database.CContactsList[] SELDAREX_GetPublicContactsLists(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetPublicContactsLists", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetPublicContactsListsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContactsList[]> SELDAREX_GetPublicContactsListsAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetPeopleByContactsList", Action = "http://tempuri.org/IUserService/TWS_GetPeopleByContactsList", ReplyAction = "http://tempuri.org/IUserService/TWS_GetPeopleByContactsListResponse")]
        TWS_Database.CContact[] SELDAREX_GetPeopleByContactsList(string guidToken, string guidContactsList);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetPeopleByContactsList", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetPeopleByContactsListResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetPeopleByContactsListAsync(string guidToken, string guidContactsList);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_AddPersonToContactsList", Action = "http://tempuri.org/IUserService/TWS_AddPersonToContactsList", ReplyAction = "http://tempuri.org/IUserService/TWS_AddPersonToContactsListResponse")]
        TWS_Database.CContact SELDAREX_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_AddPersonToContactsList", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_AddPersonToContactsListResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact> SELDAREX_AddPersonToContactsListAsync(string guidToken, string guidContactsList, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetPersonContactsLists", Action = "http://tempuri.org/IUserService/TWS_SetPersonContactsLists", ReplyAction = "http://tempuri.org/IUserService/TWS_SetPersonContactsListsResponse")]
        TWS_Database.CContact SELDAREX_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetPersonContactsLists", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetPersonContactsListsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact> SELDAREX_SetPersonContactsListsAsync(string guidToken, string[] guidContactsLists, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SetPersonsContactsLists", Action = "http://tempuri.org/IUserService/TWS_SetPersonsContactsLists", ReplyAction = "http://tempuri.org/IUserService/TWS_SetPersonsContactsListsResponse")]
        TWS_Database.CContact[] SELDAREX_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SetPersonsContactsLists", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SetPersonsContactsListsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_SetPersonsContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_AddPersonsInContactsLists", Action = "http://tempuri.org/IUserService/TWS_AddPersonsInContactsLists", ReplyAction = "http://tempuri.org/IUserService/TWS_AddPersonsInContactsListsResponse")]
        TWS_Database.CContact[] SELDAREX_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_AddPersonsInContactsLists", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_AddPersonsInContactsListsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_AddPersonsInContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_RemovePersonFromContactsList", Action = "http://tempuri.org/IUserService/TWS_RemovePersonFromContactsList", ReplyAction = "http://tempuri.org/IUserService/TWS_RemovePersonFromContactsListResponse")]
        int SELDAREX_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_RemovePersonFromContactsList", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_RemovePersonFromContactsListResponse")]
        System.Threading.Tasks.Task<int> SELDAREX_RemovePersonFromContactsListAsync(string guidToken, string guidContactsList, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SavePersonDefaultPhone", Action = "http://tempuri.org/IUserService/TWS_SavePersonDefaultPhone", ReplyAction = "http://tempuri.org/IUserService/TWS_SavePersonDefaultPhoneResponse")]
        int SELDAREX_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SavePersonDefaultPhone", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SavePersonDefaultPhoneResponse")]
        System.Threading.Tasks.Task<int> SELDAREX_SavePersonDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhone);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SavePersonDisplayName", Action = "http://tempuri.org/IUserService/TWS_SavePersonDisplayName", ReplyAction = "http://tempuri.org/IUserService/TWS_SavePersonDisplayNameResponse")]
        int SELDAREX_SavePersonDisplayName(string guidToken, string guidPerson, string displayName);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SavePersonDisplayName", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SavePersonDisplayNameResponse")]
        System.Threading.Tasks.Task<int> SELDAREX_SavePersonDisplayNameAsync(string guidToken, string guidPerson, string displayName);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SearchPeople", Action = "http://tempuri.org/IUserService/TWS_SearchPeople", ReplyAction = "http://tempuri.org/IUserService/TWS_SearchPeopleResponse")]
        TWS_Database.CSearchResult SELDAREX_SearchPeople(string guidToken, string search);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SearchPeople", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SearchPeopleResponse")]
        System.Threading.Tasks.Task<TWS_Database.CSearchResult> SELDAREX_SearchPeopleAsync(string guidToken, string search);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SearchPeopleShrinked", Action = "http://tempuri.org/IUserService/TWS_SearchPeopleShrinked", ReplyAction = "http://tempuri.org/IUserService/TWS_SearchPeopleShrinkedResponse")]
        TWS_Database.CSearchResult SELDAREX_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SearchPeopleShrinked", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SearchPeopleShrinkedResponse")]
        System.Threading.Tasks.Task<TWS_Database.CSearchResult> SELDAREX_SearchPeopleShrinkedAsync(string guidToken, string search, string[] keepProperties);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SearchPeopleAdvanced", Action = "http://tempuri.org/IUserService/TWS_SearchPeopleAdvanced", ReplyAction = "http://tempuri.org/IUserService/TWS_SearchPeopleAdvancedResponse")]
        TWS_Database.CSearchResult SELDAREX_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SearchPeopleAdvanced", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SearchPeopleAdvancedResponse")]
        System.Threading.Tasks.Task<TWS_Database.CSearchResult> SELDAREX_SearchPeopleAdvancedAsync(string guidToken, string search, string[] guidsDirectories);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetPerson", Action = "http://tempuri.org/IUserService/TWS_GetPerson", ReplyAction = "http://tempuri.org/IUserService/TWS_GetPersonResponse")]
        TWS_Database.CContact SELDAREX_GetPerson(string guidToken, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetPerson", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetPersonResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact> SELDAREX_GetPersonAsync(string guidToken, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetPeople", Action = "http://tempuri.org/IUserService/TWS_GetPeople", ReplyAction = "http://tempuri.org/IUserService/TWS_GetPeopleResponse")]
        TWS_Database.CContact[] SELDAREX_GetPeople(string guidToken, string[] guidsPeople);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetPeople", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetPeopleResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetPeopleAsync(string guidToken, string[] guidsPeople);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetContactsByPerson", Action = "http://tempuri.org/IUserService/TWS_GetContactsByPerson", ReplyAction = "http://tempuri.org/IUserService/TWS_GetContactsByPersonResponse")]
        TWS_Database.CContact[] SELDAREX_GetContactsByPerson(string guidToken, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetContactsByPerson", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetContactsByPersonResponse")]
        System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetContactsByPersonAsync(string guidToken, string guidPerson);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetUserPhones", Action = "http://tempuri.org/IUserService/TWS_GetUserPhones", ReplyAction = "http://tempuri.org/IUserService/TWS_GetUserPhonesResponse")]
        TWS_Database.CUserPhone[] SELDAREX_GetUserPhones(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetUserPhones", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetUserPhonesResponse")]
        System.Threading.Tasks.Task<TWS_Database.CUserPhone[]> SELDAREX_GetUserPhonesAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_SaveUserPhone", Action = "http://tempuri.org/IUserService/TWS_SaveUserPhone", ReplyAction = "http://tempuri.org/IUserService/TWS_SaveUserPhoneResponse")]
        TWS_Database.CResult<TWS_Database.CUserPhone> SELDAREX_SaveUserPhone(string guidToken, TWS_Database.CUserPhone userPhone);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_SaveUserPhone", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_SaveUserPhoneResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CUserPhone>> SELDAREX_SaveUserPhoneAsync(string guidToken, TWS_Database.CUserPhone userPhone);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_DeleteUserPhone", Action = "http://tempuri.org/IUserService/TWS_DeleteUserPhone", ReplyAction = "http://tempuri.org/IUserService/TWS_DeleteUserPhoneResponse")]
        TWS_Database.CResult SELDAREX_DeleteUserPhone(string guidToken, string guidUserPhone);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_DeleteUserPhone", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_DeleteUserPhoneResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteUserPhoneAsync(string guidToken, string guidUserPhone);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetMyNotifications", Action = "http://tempuri.org/IUserService/TWS_GetMyNotifications", ReplyAction = "http://tempuri.org/IUserService/TWS_GetMyNotificationsResponse")]
        TWS_Database.CNotification[] SELDAREX_GetMyNotifications(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetMyNotifications", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetMyNotificationsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CNotification[]> SELDAREX_GetMyNotificationsAsync(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Name = "TWS_GetNewDocuments", Action = "http://tempuri.org/IUserService/TWS_GetNewDocuments", ReplyAction = "http://tempuri.org/IUserService/TWS_GetNewDocumentsResponse")]
        TWS_Database.CDocument[] SELDAREX_GetNewDocuments(string guidToken);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUserService/SELDAREX_GetNewDocuments", ReplyAction = "http://tempuri.org/IUserService/SELDAREX_GetNewDocumentsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CDocument[]> SELDAREX_GetNewDocumentsAsync(string guidToken);
    }
}
