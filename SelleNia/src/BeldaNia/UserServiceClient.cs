namespace BeldaNia {
    using TWS_Database;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserServiceClient() {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CNotification[] SELDAREX_GetNotificationViews(string guidToken) {
            return base.Channel.SELDAREX_GetNotificationViews(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CNotification[]> SELDAREX_GetNotificationViewsAsync(string guidToken) {
            return base.Channel.SELDAREX_GetNotificationViewsAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_AcknowledgeNotifications(string guidToken, string[] guidsNotifications) {
            return base.Channel.SELDAREX_AcknowledgeNotifications(guidToken, guidsNotifications);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_AcknowledgeNotificationsAsync(string guidToken, string[] guidsNotifications) {
            return base.Channel.SELDAREX_AcknowledgeNotificationsAsync(guidToken, guidsNotifications);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SendNotification(string guidToken, TWS_Database.CNotification notification, bool includeOwner) {
            return base.Channel.SELDAREX_SendNotification(guidToken, notification, includeOwner);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SendNotificationAsync(string guidToken, TWS_Database.CNotification notification, bool includeOwner) {
            return base.Channel.SELDAREX_SendNotificationAsync(guidToken, notification, includeOwner);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CUserPresence[] SELDAREX_GetUserPresences(string guidToken) {
            return base.Channel.SELDAREX_GetUserPresences(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CUserPresence[]> SELDAREX_GetUserPresencesAsync(string guidToken) {
            return base.Channel.SELDAREX_GetUserPresencesAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CUserPresence> SELDAREX_SaveUserPresence(string guidToken, TWS_Database.CUserPresence userPresence) {
            return base.Channel.SELDAREX_SaveUserPresence(guidToken, userPresence);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CUserPresence>> SELDAREX_SaveUserPresenceAsync(string guidToken, TWS_Database.CUserPresence userPresence) {
            return base.Channel.SELDAREX_SaveUserPresenceAsync(guidToken, userPresence);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_DeleteUserPresences(string guidToken, string[] guidsUserPresences) {
            return base.Channel.SELDAREX_DeleteUserPresences(guidToken, guidsUserPresences);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteUserPresencesAsync(string guidToken, string[] guidsUserPresences) {
            return base.Channel.SELDAREX_DeleteUserPresencesAsync(guidToken, guidsUserPresences);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SELDAREX_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson) {
            return base.Channel.SELDAREX_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<bool> SELDAREX_IsUserAuthorizedToCallLogAsync(string guidUserRequester, string guidPerson) {
            return base.Channel.SELDAREX_IsUserAuthorizedToCallLogAsync(guidUserRequester, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CConfigStandalone> SELDAREX_SaveConfigStandalone(TWS_Database.CConfigStandalone config) {
            return base.Channel.SELDAREX_SaveConfigStandalone(config);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CConfigStandalone>> SELDAREX_SaveConfigStandaloneAsync(TWS_Database.CConfigStandalone config) {
            return base.Channel.SELDAREX_SaveConfigStandaloneAsync(config);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CConfigStandalone SELDAREX_GetConfigStandalone() {
            return base.Channel.SELDAREX_GetConfigStandalone();
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CConfigStandalone> SELDAREX_GetConfigStandaloneAsync() {
            return base.Channel.SELDAREX_GetConfigStandaloneAsync();
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_StoreFile(string guid, string filePath) {
            return base.Channel.SELDAREX_StoreFile(guid, filePath);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_StoreFileAsync(string guid, string filePath) {
            return base.Channel.SELDAREX_StoreFileAsync(guid, filePath);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<string> SELDAREX_GetFile(string guid) {
            return base.Channel.SELDAREX_GetFile(guid);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<string>> SELDAREX_GetFileAsync(string guid) {
            return base.Channel.SELDAREX_GetFileAsync(guid);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CPbxLink> SELDAREX_GetPbxLinkByGuid(string pbxLinkGuid) {
            return base.Channel.SELDAREX_GetPbxLinkByGuid(pbxLinkGuid);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CPbxLink>> SELDAREX_GetPbxLinkByGuidAsync(string pbxLinkGuid) {
            return base.Channel.SELDAREX_GetPbxLinkByGuidAsync(pbxLinkGuid);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword) {
            return base.Channel.SELDAREX_SetDeviceAdminInfo(guidToken, deviceNumber, adminUsername, adminPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetDeviceAdminInfoAsync(string guidToken, string deviceNumber, string adminUsername, string adminPassword) {
            return base.Channel.SELDAREX_SetDeviceAdminInfoAsync(guidToken, deviceNumber, adminUsername, adminPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetDeviceIp(string guidToken, string deviceNumber, string ip) {
            return base.Channel.SELDAREX_SetDeviceIp(guidToken, deviceNumber, ip);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetDeviceIpAsync(string guidToken, string deviceNumber, string ip) {
            return base.Channel.SELDAREX_SetDeviceIpAsync(guidToken, deviceNumber, ip);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string SELDAREX_Test(string username) {
            return base.Channel.SELDAREX_Test(username);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> SELDAREX_TestAsync(string username) {
            return base.Channel.SELDAREX_TestAsync(username);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CAutoConnectInfos SELDAREX_GetAutoConnectInfos(string username) {
            return base.Channel.SELDAREX_GetAutoConnectInfos(username);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CAutoConnectInfos> SELDAREX_GetAutoConnectInfosAsync(string username) {
            return base.Channel.SELDAREX_GetAutoConnectInfosAsync(username);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CToken SELDAREX_GetMyToken(string username, string password) {
            return base.Channel.SELDAREX_GetMyToken(username, password);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CToken> SELDAREX_GetMyTokenAsync(string username, string password) {
            return base.Channel.SELDAREX_GetMyTokenAsync(username, password);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CToken> SELDAREX_GetMyToken2(string apiKey, string username, string password) {
            return base.Channel.SELDAREX_GetMyToken2(apiKey, username, password);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CToken>> SELDAREX_GetMyToken2Async(string apiKey, string username, string password) {
            return base.Channel.SELDAREX_GetMyToken2Async(apiKey, username, password);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CToken> SELDAREX_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username) {
            return base.Channel.SELDAREX_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CToken>> SELDAREX_GetMyTokenAdminAsync(string apiKey, string adminUsername, string adminPassword, string username) {
            return base.Channel.SELDAREX_GetMyTokenAdminAsync(apiKey, adminUsername, adminPassword, username);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CUserProfile SELDAREX_GetMyProfile(string guidToken) {
            return base.Channel.SELDAREX_GetMyProfile(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CUserProfile> SELDAREX_GetMyProfileAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyProfileAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CUserProfile SELDAREX_GetMyProfileByVersion(string guidToken, string appVersion) {
            return base.Channel.SELDAREX_GetMyProfileByVersion(guidToken, appVersion);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CUserProfile> SELDAREX_GetMyProfileByVersionAsync(string guidToken, string appVersion) {
            return base.Channel.SELDAREX_GetMyProfileByVersionAsync(guidToken, appVersion);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CUserProfile SELDAREX_GetMyPorfileLite(string guidToken) {
            return base.Channel.SELDAREX_GetMyPorfileLite(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CUserProfile> SELDAREX_GetMyPorfileLiteAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyPorfileLiteAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact SELDAREX_GetMyUser(string guidToken) {
            return base.Channel.SELDAREX_GetMyUser(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact> SELDAREX_GetMyUserAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyUserAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string SELDAREX_KeepAlive() {
            return base.Channel.SELDAREX_KeepAlive();
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> SELDAREX_KeepAliveAsync() {
            return base.Channel.SELDAREX_KeepAliveAsync();
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string SELDAREX_GetMyApplicationPages(string guidToken) {
            return base.Channel.SELDAREX_GetMyApplicationPages(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> SELDAREX_GetMyApplicationPagesAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyApplicationPagesAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SELDAREX_SetParametersForUser(string guidToken, TWS_Database.CMiniParameter[] miniParameters) {
            return base.Channel.SELDAREX_SetParametersForUser(guidToken, miniParameters);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> SELDAREX_SetParametersForUserAsync(string guidToken, TWS_Database.CMiniParameter[] miniParameters) {
            return base.Channel.SELDAREX_SetParametersForUserAsync(guidToken, miniParameters);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContactsList[] SELDAREX_GetMyContactsLists(string guidToken) {
            return base.Channel.SELDAREX_GetMyContactsLists(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContactsList[]> SELDAREX_GetMyContactsListsAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyContactsListsAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact[] SELDAREX_GetMyPeople(string guidToken) {
            return base.Channel.SELDAREX_GetMyPeople(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetMyPeopleAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyPeopleAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CDirectory[] SELDAREX_GetMyDirectories(string guidToken) {
            return base.Channel.SELDAREX_GetMyDirectories(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CDirectory[]> SELDAREX_GetMyDirectoriesAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyDirectoriesAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CCollaborationServer[] SELDAREX_GetMyCollaborations(string guidToken) {
            return base.Channel.SELDAREX_GetMyCollaborations(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CCollaborationServer[]> SELDAREX_GetMyCollaborationsAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyCollaborationsAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string SELDAREX_GetMyAlerter(string guidToken) {
            return base.Channel.SELDAREX_GetMyAlerter(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> SELDAREX_GetMyAlerterAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyAlerterAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CProfile[] SELDAREX_GetProfiles(string guidToken) {
            return base.Channel.SELDAREX_GetProfiles(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CProfile[]> SELDAREX_GetProfilesAsync(string guidToken) {
            return base.Channel.SELDAREX_GetProfilesAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetActiveProfile(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_SetActiveProfile(guidToken, guidProfile);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetActiveProfileAsync(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_SetActiveProfileAsync(guidToken, guidProfile);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CProfile> SELDAREX_SaveProfile(string guidToken, TWS_Database.CProfile profile) {
            return base.Channel.SELDAREX_SaveProfile(guidToken, profile);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CProfile>> SELDAREX_SaveProfileAsync(string guidToken, TWS_Database.CProfile profile) {
            return base.Channel.SELDAREX_SaveProfileAsync(guidToken, profile);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_DeleteProfile(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_DeleteProfile(guidToken, guidProfile);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteProfileAsync(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_DeleteProfileAsync(guidToken, guidProfile);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CContact> SELDAREX_SaveContact(string guidToken, TWS_Database.CContact contact) {
            return base.Channel.SELDAREX_SaveContact(guidToken, contact);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CContact>> SELDAREX_SaveContactAsync(string guidToken, TWS_Database.CContact contact) {
            return base.Channel.SELDAREX_SaveContactAsync(guidToken, contact);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_DeleteContact(string guidToken, string guidContact) {
            return base.Channel.SELDAREX_DeleteContact(guidToken, guidContact);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteContactAsync(string guidToken, string guidContact) {
            return base.Channel.SELDAREX_DeleteContactAsync(guidToken, guidContact);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact[] SELDAREX_GetContactsByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.SELDAREX_GetContactsByDirectory(guidToken, guidDirectory);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetContactsByDirectoryAsync(string guidToken, string guidDirectory) {
            return base.Channel.SELDAREX_GetContactsByDirectoryAsync(guidToken, guidDirectory);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact[] SELDAREX_GetPeopleByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.SELDAREX_GetPeopleByDirectory(guidToken, guidDirectory);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetPeopleByDirectoryAsync(string guidToken, string guidDirectory) {
            return base.Channel.SELDAREX_GetPeopleByDirectoryAsync(guidToken, guidDirectory);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetUserCulture(string guidToken, string newCulture) {
            return base.Channel.SELDAREX_SetUserCulture(guidToken, newCulture);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserCultureAsync(string guidToken, string newCulture) {
            return base.Channel.SELDAREX_SetUserCultureAsync(guidToken, newCulture);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.SELDAREX_SetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.SELDAREX_SetUserDevicePasswordAsync(guidToken, deviceNumber, newPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CDeviceInfos> SELDAREX_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.SELDAREX_GetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CDeviceInfos>> SELDAREX_GetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.SELDAREX_GetUserDevicePasswordAsync(guidToken, deviceNumber, newPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.Artifacts.CDevicePbxLink SELDAREX_GetDevicePbxLink(string guidToken) {
            return base.Channel.SELDAREX_GetDevicePbxLink(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.Artifacts.CDevicePbxLink> SELDAREX_GetDevicePbxLinkAsync(string guidToken) {
            return base.Channel.SELDAREX_GetDevicePbxLinkAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetUserPassword(string guidToken, string newPassword) {
            return base.Channel.SELDAREX_SetUserPassword(guidToken, newPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserPasswordAsync(string guidToken, string newPassword) {
            return base.Channel.SELDAREX_SetUserPasswordAsync(guidToken, newPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_GenerateUserPassword(string username) {
            return base.Channel.SELDAREX_GenerateUserPassword(username);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_GenerateUserPasswordAsync(string username) {
            return base.Channel.SELDAREX_GenerateUserPasswordAsync(username);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword) {
            return base.Channel.SELDAREX_SetUserVoicemailPassword(guidToken, newVoiceMailPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserVoicemailPasswordAsync(string guidToken, string newVoiceMailPassword) {
            return base.Channel.SELDAREX_SetUserVoicemailPasswordAsync(guidToken, newVoiceMailPassword);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetUserPresence(string guidToken, TWS_Database.CPresenceInfo presence) {
            return base.Channel.SELDAREX_SetUserPresence(guidToken, presence);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetUserPresenceAsync(string guidToken, TWS_Database.CPresenceInfo presence) {
            return base.Channel.SELDAREX_SetUserPresenceAsync(guidToken, presence);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string SELDAREX_SetUserPicture2(string guidToken, TWS_Database.CContactPicture picture) {
            return base.Channel.SELDAREX_SetUserPicture2(guidToken, picture);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> SELDAREX_SetUserPicture2Async(string guidToken, TWS_Database.CContactPicture picture) {
            return base.Channel.SELDAREX_SetUserPicture2Async(guidToken, picture);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string SELDAREX_SetUserPicture(string guidToken, byte[] picture) {
            return base.Channel.SELDAREX_SetUserPicture(guidToken, picture);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> SELDAREX_SetUserPictureAsync(string guidToken, byte[] picture) {
            return base.Channel.SELDAREX_SetUserPictureAsync(guidToken, picture);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string SELDAREX_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format) {
            return base.Channel.SELDAREX_SetContactPicture(guidToken, guidContact, pictureData, format);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<string> SELDAREX_SetContactPictureAsync(string guidToken, string guidContact, byte[] pictureData, string format) {
            return base.Channel.SELDAREX_SetContactPictureAsync(guidToken, guidContact, pictureData, format);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContactPicture[] SELDAREX_GetPictures(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetPictures(guidToken, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContactPicture[]> SELDAREX_GetPicturesAsync(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetPicturesAsync(guidToken, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey) {
            return base.Channel.SELDAREX_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhoneKey) {
            return base.Channel.SELDAREX_SetDefaultPhoneAsync(guidToken, guidPerson, defaultPhoneKey);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CCollaborationInfos[] SELDAREX_GetCollaborationInfos(string guidToken) {
            return base.Channel.SELDAREX_GetCollaborationInfos(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CCollaborationInfos[]> SELDAREX_GetCollaborationInfosAsync(string guidToken) {
            return base.Channel.SELDAREX_GetCollaborationInfosAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetCollaborationInfos(string guidToken, TWS_Database.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_SetCollaborationInfos(guidToken, collaborationInfos);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetCollaborationInfosAsync(string guidToken, TWS_Database.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_SetCollaborationInfosAsync(guidToken, collaborationInfos);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContactsList SELDAREX_SaveContactsList(string guidToken, TWS_Database.CContactsList contactsList) {
            return base.Channel.SELDAREX_SaveContactsList(guidToken, contactsList);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContactsList> SELDAREX_SaveContactsListAsync(string guidToken, TWS_Database.CContactsList contactsList) {
            return base.Channel.SELDAREX_SaveContactsListAsync(guidToken, contactsList);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContactsList[] SELDAREX_SaveContactsLists(string guidToken, TWS_Database.CContactsList[] contactsLists) {
            return base.Channel.SELDAREX_SaveContactsLists(guidToken, contactsLists);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContactsList[]> SELDAREX_SaveContactsListsAsync(string guidToken, TWS_Database.CContactsList[] contactsLists) {
            return base.Channel.SELDAREX_SaveContactsListsAsync(guidToken, contactsLists);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_DeleteContactsLists(string guidToken, string[] guidsContactsLists) {
            return base.Channel.SELDAREX_DeleteContactsLists(guidToken, guidsContactsLists);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteContactsListsAsync(string guidToken, string[] guidsContactsLists) {
            return base.Channel.SELDAREX_DeleteContactsListsAsync(guidToken, guidsContactsLists);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists) {
            return base.Channel.SELDAREX_SetContactsListsPositions(guidToken, orderedGuidsContactsLists);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SetContactsListsPositionsAsync(string guidToken, string[] orderedGuidsContactsLists) {
            return base.Channel.SELDAREX_SetContactsListsPositionsAsync(guidToken, orderedGuidsContactsLists);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContactsList[] SELDAREX_GetPublicContactsLists(string guidToken) {
            return base.Channel.SELDAREX_GetPublicContactsLists(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContactsList[]> SELDAREX_GetPublicContactsListsAsync(string guidToken) {
            return base.Channel.SELDAREX_GetPublicContactsListsAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact[] SELDAREX_GetPeopleByContactsList(string guidToken, string guidContactsList) {
            return base.Channel.SELDAREX_GetPeopleByContactsList(guidToken, guidContactsList);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetPeopleByContactsListAsync(string guidToken, string guidContactsList) {
            return base.Channel.SELDAREX_GetPeopleByContactsListAsync(guidToken, guidContactsList);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact SELDAREX_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.SELDAREX_AddPersonToContactsList(guidToken, guidContactsList, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact> SELDAREX_AddPersonToContactsListAsync(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.SELDAREX_AddPersonToContactsListAsync(guidToken, guidContactsList, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact SELDAREX_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson) {
            return base.Channel.SELDAREX_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact> SELDAREX_SetPersonContactsListsAsync(string guidToken, string[] guidContactsLists, string guidPerson) {
            return base.Channel.SELDAREX_SetPersonContactsListsAsync(guidToken, guidContactsLists, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact[] SELDAREX_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.SELDAREX_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_SetPersonsContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.SELDAREX_SetPersonsContactsListsAsync(guidToken, guidContactsLists, guidPersons);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact[] SELDAREX_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.SELDAREX_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_AddPersonsInContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.SELDAREX_AddPersonsInContactsListsAsync(guidToken, guidContactsLists, guidPersons);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SELDAREX_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.SELDAREX_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> SELDAREX_RemovePersonFromContactsListAsync(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.SELDAREX_RemovePersonFromContactsListAsync(guidToken, guidContactsList, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SELDAREX_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone) {
            return base.Channel.SELDAREX_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> SELDAREX_SavePersonDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhone) {
            return base.Channel.SELDAREX_SavePersonDefaultPhoneAsync(guidToken, guidPerson, defaultPhone);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SELDAREX_SavePersonDisplayName(string guidToken, string guidPerson, string displayName) {
            return base.Channel.SELDAREX_SavePersonDisplayName(guidToken, guidPerson, displayName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<int> SELDAREX_SavePersonDisplayNameAsync(string guidToken, string guidPerson, string displayName) {
            return base.Channel.SELDAREX_SavePersonDisplayNameAsync(guidToken, guidPerson, displayName);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CSearchResult SELDAREX_SearchPeople(string guidToken, string search) {
            return base.Channel.SELDAREX_SearchPeople(guidToken, search);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CSearchResult> SELDAREX_SearchPeopleAsync(string guidToken, string search) {
            return base.Channel.SELDAREX_SearchPeopleAsync(guidToken, search);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CSearchResult SELDAREX_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties) {
            return base.Channel.SELDAREX_SearchPeopleShrinked(guidToken, search, keepProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CSearchResult> SELDAREX_SearchPeopleShrinkedAsync(string guidToken, string search, string[] keepProperties) {
            return base.Channel.SELDAREX_SearchPeopleShrinkedAsync(guidToken, search, keepProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CSearchResult SELDAREX_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories) {
            return base.Channel.SELDAREX_SearchPeopleAdvanced(guidToken, search, guidsDirectories);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CSearchResult> SELDAREX_SearchPeopleAdvancedAsync(string guidToken, string search, string[] guidsDirectories) {
            return base.Channel.SELDAREX_SearchPeopleAdvancedAsync(guidToken, search, guidsDirectories);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact SELDAREX_GetPerson(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetPerson(guidToken, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact> SELDAREX_GetPersonAsync(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetPersonAsync(guidToken, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact[] SELDAREX_GetPeople(string guidToken, string[] guidsPeople) {
            return base.Channel.SELDAREX_GetPeople(guidToken, guidsPeople);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetPeopleAsync(string guidToken, string[] guidsPeople) {
            return base.Channel.SELDAREX_GetPeopleAsync(guidToken, guidsPeople);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CContact[] SELDAREX_GetContactsByPerson(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetContactsByPerson(guidToken, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CContact[]> SELDAREX_GetContactsByPersonAsync(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetContactsByPersonAsync(guidToken, guidPerson);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CUserPhone[] SELDAREX_GetUserPhones(string guidToken) {
            return base.Channel.SELDAREX_GetUserPhones(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CUserPhone[]> SELDAREX_GetUserPhonesAsync(string guidToken) {
            return base.Channel.SELDAREX_GetUserPhonesAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CUserPhone> SELDAREX_SaveUserPhone(string guidToken, TWS_Database.CUserPhone userPhone) {
            return base.Channel.SELDAREX_SaveUserPhone(guidToken, userPhone);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CUserPhone>> SELDAREX_SaveUserPhoneAsync(string guidToken, TWS_Database.CUserPhone userPhone) {
            return base.Channel.SELDAREX_SaveUserPhoneAsync(guidToken, userPhone);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_DeleteUserPhone(string guidToken, string guidUserPhone) {
            return base.Channel.SELDAREX_DeleteUserPhone(guidToken, guidUserPhone);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_DeleteUserPhoneAsync(string guidToken, string guidUserPhone) {
            return base.Channel.SELDAREX_DeleteUserPhoneAsync(guidToken, guidUserPhone);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CNotification[] SELDAREX_GetMyNotifications(string guidToken) {
            return base.Channel.SELDAREX_GetMyNotifications(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CNotification[]> SELDAREX_GetMyNotificationsAsync(string guidToken) {
            return base.Channel.SELDAREX_GetMyNotificationsAsync(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CDocument[] SELDAREX_GetNewDocuments(string guidToken) {
            return base.Channel.SELDAREX_GetNewDocuments(guidToken);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CDocument[]> SELDAREX_GetNewDocumentsAsync(string guidToken) {
            return base.Channel.SELDAREX_GetNewDocumentsAsync(guidToken);
        }
    }
}
