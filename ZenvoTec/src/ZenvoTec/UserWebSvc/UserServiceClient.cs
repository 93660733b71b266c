namespace ZenvoTec.UserWebSvc {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
        public UserServiceClient() {
        }
        
        public UserServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UserServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string TWS_Test(string username) {
            return base.Channel.TWS_Test(username);
        }
        
        public TWS_Database.CAutoConnectInfos TWS_GetAutoConnectInfos(string username) {
            return base.Channel.TWS_GetAutoConnectInfos(username);
        }
        
        public TWS_Database.CToken TWS_GetMyToken(string username, string password) {
            return base.Channel.TWS_GetMyToken(username, password);
        }
        
        public TWS_Database.CUserProfile TWS_GetMyProfile(string guidToken) {
            return base.Channel.TWS_GetMyProfile(guidToken);
        }
        
        public TWS_Database.CUserProfile TWS_GetMyPorfileLite(string guidToken) {
            return base.Channel.TWS_GetMyPorfileLite(guidToken);
        }
        
        public TWS_Database.CContact TWS_GetMyUser(string guidToken) {
            return base.Channel.TWS_GetMyUser(guidToken);
        }
        
        public string TWS_KeepAlive() {
            return base.Channel.TWS_KeepAlive();
        }
        
        public int TWS_SetParametersForUser(string guidToken, TWS_Database.CMiniParameter[] miniParameters) {
            return base.Channel.TWS_SetParametersForUser(guidToken, miniParameters);
        }
        
        public TWS_Database.CContactsList[] TWS_GetMyContactsLists(string guidToken) {
            return base.Channel.TWS_GetMyContactsLists(guidToken);
        }
        
        public TWS_Database.CContact[] TWS_GetMyPeople(string guidToken) {
            return base.Channel.TWS_GetMyPeople(guidToken);
        }
        
        public TWS_Database.CDirectory[] TWS_GetMyDirectories(string guidToken) {
            return base.Channel.TWS_GetMyDirectories(guidToken);
        }
        
        public string TWS_GetMyAlerter(string guidToken) {
            return base.Channel.TWS_GetMyAlerter(guidToken);
        }
        
        public TWS_Database.CProfile[] TWS_GetProfiles(string guidToken) {
            return base.Channel.TWS_GetProfiles(guidToken);
        }
        
        public TWS_Database.CResult TWS_SetActiveProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_SetActiveProfile(guidToken, guidProfile);
        }
        
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_SaveProfile(string guidToken, TWS_Database.CProfile profile) {
            return base.Channel.TWS_SaveProfile(guidToken, profile);
        }
        
        public TWS_Database.CResult TWS_DeleteProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_DeleteProfile(guidToken, guidProfile);
        }
        
        public TWS_Database.CResult<TWS_Database.CContact> TWS_SaveContact(string guidToken, TWS_Database.CContact contact) {
            return base.Channel.TWS_SaveContact(guidToken, contact);
        }
        
        public TWS_Database.CResult TWS_DeleteContact(string guidToken, string guidContact) {
            return base.Channel.TWS_DeleteContact(guidToken, guidContact);
        }
        
        public TWS_Database.CContact[] TWS_GetContactsByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.TWS_GetContactsByDirectory(guidToken, guidDirectory);
        }
        
        public TWS_Database.CContact[] TWS_GetPeopleByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.TWS_GetPeopleByDirectory(guidToken, guidDirectory);
        }
        
        public TWS_Database.CResult TWS_SetUserCulture(string guidToken, string newCulture) {
            return base.Channel.TWS_SetUserCulture(guidToken, newCulture);
        }
        
        public TWS_Database.CResult TWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.TWS_SetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }
        
        public TWS_Database.CResult TWS_SetUserPassword(string guidToken, string newPassword) {
            return base.Channel.TWS_SetUserPassword(guidToken, newPassword);
        }
        
        public TWS_Database.CResult TWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword) {
            return base.Channel.TWS_SetUserVoicemailPassword(guidToken, newVoiceMailPassword);
        }
        
        public TWS_Database.CResult TWS_SetUserPresence(string guidToken, TWS_Database.CPresenceInfo presence) {
            return base.Channel.TWS_SetUserPresence(guidToken, presence);
        }
        
        public string TWS_SetUserPicture2(string guidToken, TWS_Database.CContactPicture picture) {
            return base.Channel.TWS_SetUserPicture2(guidToken, picture);
        }
        
        public string TWS_SetUserPicture(string guidToken, byte[] picture) {
            return base.Channel.TWS_SetUserPicture(guidToken, picture);
        }
        
        public string TWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format) {
            return base.Channel.TWS_SetContactPicture(guidToken, guidContact, pictureData, format);
        }
        
        public TWS_Database.CContactPicture[] TWS_GetPictures(string guidToken, string guidPerson) {
            return base.Channel.TWS_GetPictures(guidToken, guidPerson);
        }
        
        public TWS_Database.CResult TWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey) {
            return base.Channel.TWS_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey);
        }
        
        public TWS_Database.CCollaborationInfos[] TWS_GetCollaborationInfos(string guidToken) {
            return base.Channel.TWS_GetCollaborationInfos(guidToken);
        }
        
        public TWS_Database.CResult TWS_SetCollaborationInfos(string guidToken, TWS_Database.CCollaborationInfos collaborationInfos) {
            return base.Channel.TWS_SetCollaborationInfos(guidToken, collaborationInfos);
        }
        
        public TWS_Database.CContactsList TWS_SaveContactsList(string guidToken, TWS_Database.CContactsList contactsList) {
            return base.Channel.TWS_SaveContactsList(guidToken, contactsList);
        }
        
        public TWS_Database.CContactsList[] TWS_SaveContactsLists(string guidToken, TWS_Database.CContactsList[] contactsLists) {
            return base.Channel.TWS_SaveContactsLists(guidToken, contactsLists);
        }
        
        public TWS_Database.CResult TWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists) {
            return base.Channel.TWS_DeleteContactsLists(guidToken, guidsContactsLists);
        }
        
        public TWS_Database.CResult TWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists) {
            return base.Channel.TWS_SetContactsListsPositions(guidToken, orderedGuidsContactsLists);
        }
        
        public TWS_Database.CContactsList[] TWS_GetPublicContactsLists(string guidToken) {
            return base.Channel.TWS_GetPublicContactsLists(guidToken);
        }
        
        public TWS_Database.CContact[] TWS_GetPeopleByContactsList(string guidToken, string guidContactsList) {
            return base.Channel.TWS_GetPeopleByContactsList(guidToken, guidContactsList);
        }
        
        public TWS_Database.CContact TWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.TWS_AddPersonToContactsList(guidToken, guidContactsList, guidPerson);
        }
        
        public TWS_Database.CContact TWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson) {
            return base.Channel.TWS_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson);
        }
        
        public TWS_Database.CContact[] TWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.TWS_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons);
        }
        
        public TWS_Database.CContact[] TWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.TWS_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons);
        }
        
        public int TWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.TWS_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson);
        }
        
        public int TWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone) {
            return base.Channel.TWS_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone);
        }
        
        public int TWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName) {
            return base.Channel.TWS_SavePersonDisplayName(guidToken, guidPerson, displayName);
        }
        
        public TWS_Database.CSearchResult TWS_SearchPeople(string guidToken, string search) {
            return base.Channel.TWS_SearchPeople(guidToken, search);
        }
        
        public TWS_Database.CSearchResult TWS_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties) {
            return base.Channel.TWS_SearchPeopleShrinked(guidToken, search, keepProperties);
        }
        
        public TWS_Database.CSearchResult TWS_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories) {
            return base.Channel.TWS_SearchPeopleAdvanced(guidToken, search, guidsDirectories);
        }
        
        public TWS_Database.CContact TWS_GetPerson(string guidToken, string guidPerson) {
            return base.Channel.TWS_GetPerson(guidToken, guidPerson);
        }
        
        public TWS_Database.CContact[] TWS_GetPeople(string guidToken, string[] guidsPeople) {
            return base.Channel.TWS_GetPeople(guidToken, guidsPeople);
        }
        
        public TWS_Database.CContact[] TWS_GetContactsByPerson(string guidToken, string guidPerson) {
            return base.Channel.TWS_GetContactsByPerson(guidToken, guidPerson);
        }
        
        public TWS_Database.CUserPhone[] TWS_GetUserPhones(string guidToken) {
            return base.Channel.TWS_GetUserPhones(guidToken);
        }
        
        public TWS_Database.CResult<TWS_Database.CUserPhone> TWS_SaveUserPhone(string guidToken, TWS_Database.CUserPhone userPhone) {
            return base.Channel.TWS_SaveUserPhone(guidToken, userPhone);
        }
        
        public TWS_Database.CResult TWS_DeleteUserPhone(string guidToken, string guidUserPhone) {
            return base.Channel.TWS_DeleteUserPhone(guidToken, guidUserPhone);
        }
        
        public TWS_Database.CNotification[] TWS_GetMyNotifications(string guidToken) {
            return base.Channel.TWS_GetMyNotifications(guidToken);
        }
        
        public TWS_Database.CDocument[] TWS_GetNewDocuments(string guidToken) {
            return base.Channel.TWS_GetNewDocuments(guidToken);
        }
        
        public TWS_Database.CNotification[] TWS_GetNotificationViews(string guidToken) {
            return base.Channel.TWS_GetNotificationViews(guidToken);
        }
        
        public TWS_Database.CResult TWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications) {
            return base.Channel.TWS_AcknowledgeNotifications(guidToken, guidsNotifications);
        }
        
        public TWS_Database.CResult TWS_SendNotification(string guidToken, TWS_Database.CNotification notification, bool includeOwner) {
            return base.Channel.TWS_SendNotification(guidToken, notification, includeOwner);
        }
        
        public TWS_Database.CUserPresence[] TWS_GetUserPresences(string guidToken) {
            return base.Channel.TWS_GetUserPresences(guidToken);
        }
        
        public TWS_Database.CResult<TWS_Database.CUserPresence> TWS_SaveUserPresence(string guidToken, TWS_Database.CUserPresence userPresence) {
            return base.Channel.TWS_SaveUserPresence(guidToken, userPresence);
        }
        
        public TWS_Database.CResult TWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences) {
            return base.Channel.TWS_DeleteUserPresences(guidToken, guidsUserPresences);
        }
        
        public bool TWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson) {
            return base.Channel.TWS_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson);
        }
        
        public TWS_Database.CResult<TWS_Database.CConfigStandalone> TWS_SaveConfigStandalone(TWS_Database.CConfigStandalone config) {
            return base.Channel.TWS_SaveConfigStandalone(config);
        }
        
        public TWS_Database.CConfigStandalone TWS_GetConfigStandalone() {
            return base.Channel.TWS_GetConfigStandalone();
        }
        
        public TWS_Database.CResult TWS_StoreFile(string guid, string filePath) {
            return base.Channel.TWS_StoreFile(guid, filePath);
        }
        
        public TWS_Database.CResult<string> TWS_GetFile(string guid) {
            return base.Channel.TWS_GetFile(guid);
        }
    }
}
