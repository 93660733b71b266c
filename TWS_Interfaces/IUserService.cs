using System;
using System.Collections.Generic;
using System.ServiceModel;

using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Contrat du service utilisateur (BelmeRa).
    /// </summary>
    [ServiceContract]
    public interface IUserService
    {
        [OperationContract]
        string TWS_Test(string username);

        [OperationContract]
        CAutoConnectInfos TWS_GetAutoConnectInfos(string username);

        [OperationContract]
        CToken TWS_GetMyToken(string username, string password);

        [OperationContract]
        CResult<CToken> TWS_GetMyToken2(string apiKey, string username, string password);

        [OperationContract]
        CResult<CToken> TWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username);

        [OperationContract]
        CUserProfile TWS_GetMyProfile(string guidToken);

        [OperationContract]
        CUserProfile TWS_GetMyProfileByVersion(string guidToken, string appVersion);

        [OperationContract]
        CUserProfile TWS_GetMyPorfileLite(string guidToken);

        [OperationContract]
        CContact TWS_GetMyUser(string guidToken);

        [OperationContract]
        string TWS_GetMyAlerter(string guidToken);

        [OperationContract]
        string TWS_KeepAlive();

        [OperationContract]
        string TWS_GetMyApplicationPages(string guidToken);

        [OperationContract]
        CNotification[] TWS_GetMyNotifications(string guidToken);

        [OperationContract]
        CDocument[] TWS_GetNewDocuments(string guidToken);

        [OperationContract]
        CNotification[] TWS_GetNotificationViews(string guidToken);

        [OperationContract]
        CResult TWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications);

        [OperationContract]
        CResult TWS_SendNotification(string guidToken, CNotification notification, bool includeOwner);

        [OperationContract]
        CProfile[] TWS_GetProfiles(string guidToken);

        [OperationContract]
        CResult TWS_SetActiveProfile(string guidToken, string guidProfile);

        [OperationContract]
        CResult<CProfile> TWS_SaveProfile(string guidToken, CProfile profile);

        [OperationContract]
        CResult TWS_DeleteProfile(string guidToken, string guidProfile);

        [OperationContract]
        ICollection<CDirectory> TWS_GetMyDirectories(string guidToken);

        [OperationContract]
        ICollection<CCollaborationServer> TWS_GetMyCollaborations(string guidToken);

        [OperationContract]
        ICollection<CContact> TWS_GetContactsByDirectory(string guidToken, string guidDirectory);

        [OperationContract]
        ICollection<CContact> TWS_GetPeopleByDirectory(string guidToken, string guidDirectory);

        [OperationContract]
        CResult<CContact> TWS_SaveContact(string guidToken, CContact contact);

        [OperationContract]
        CResult TWS_DeleteContact(string guidToken, string guidContact);

        [OperationContract]
        CResult TWS_SetUserCulture(string guidToken, string newCulture);

        [OperationContract]
        CResult TWS_SetUserPassword(string guidToken, string newPassword);

        [OperationContract]
        CResult TWS_GenerateUserPassword(string username);

        [OperationContract]
        CResult TWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword);

        [OperationContract]
        CResult TWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword);

        [OperationContract]
        CResult TWS_SetUserPresence(string guidToken, CPresenceInfo presence);

        [OperationContract]
        CResult TWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey);

        [OperationContract]
        CCollaborationInfos[] TWS_GetCollaborationInfos(string guidToken);

        [OperationContract]
        CResult TWS_SetCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos);

        [OperationContract]
        CContactPicture[] TWS_GetPictures(string guidToken, string guidPerson);

        [OperationContract]
        string TWS_SetUserPicture(string guidToken, byte[] picture);

        [OperationContract]
        string TWS_SetUserPicture2(string guidToken, CContactPicture picture);

        [OperationContract]
        string TWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format);

        [OperationContract]
        ICollection<CContactsList> TWS_GetMyContactsLists(string guidToken);

        [OperationContract]
        ICollection<CContact> TWS_GetMyPeople(string guidToken);

        [OperationContract]
        CContactsList TWS_SaveContactsList(string guidToken, CContactsList contactsList);

        [OperationContract]
        CContactsList[] TWS_SaveContactsLists(string guidToken, CContactsList[] contactsLists);

        [OperationContract]
        CResult TWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists);

        [OperationContract]
        CResult TWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists);

        [OperationContract]
        ICollection<CContactsList> TWS_GetPublicContactsLists(string guidToken);

        [OperationContract]
        ICollection<CContact> TWS_GetPeopleByContactsList(string guidToken, string guidContactsList);

        [OperationContract]
        CContact TWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson);

        [OperationContract]
        CContact TWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson);

        [OperationContract]
        CContact[] TWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);

        [OperationContract]
        CContact[] TWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);

        [OperationContract]
        int TWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson);

        [OperationContract]
        int TWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone);

        [OperationContract]
        int TWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName);

        [OperationContract]
        int TWS_SetParametersForUser(string guidToken, CMiniParameter[] miniParameters);

        [OperationContract]
        int TWS_SetParametersForUserAndCaller(string guidToken, CMiniParameter[] miniParameters);

        [OperationContract]
        List<CUserPhone> TWS_GetUserPhones(string guidToken);

        [OperationContract]
        CResult<CUserPhone> TWS_SaveUserPhone(string guidToken, CUserPhone userPhone);

        [OperationContract]
        CResult TWS_DeleteUserPhone(string guidToken, string guidUserPhone);

        [OperationContract]
        CResult TWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword);

        [OperationContract]
        CResult TWS_SetDeviceIp(string guidToken, string deviceNumber, string ip);

        [OperationContract]
        CUserPresence[] TWS_GetUserPresences(string guidToken);

        [OperationContract]
        CResult<CUserPresence> TWS_SaveUserPresence(string guidToken, CUserPresence userPresence);

        [OperationContract]
        CResult TWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences);

        [OperationContract]
        bool TWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson);

        [OperationContract]
        CSearchResult TWS_SearchPeople(string guidToken, string search);

        [OperationContract]
        CSearchResult TWS_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties);

        [OperationContract]
        CSearchResult TWS_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories);

        [OperationContract]
        CContact TWS_GetPerson(string guidToken, string guidPerson);

        [OperationContract]
        ICollection<CContact> TWS_GetPeople(string guidToken, string[] guidsPeople);

        [OperationContract]
        ICollection<CContact> TWS_GetContactsByPerson(string guidToken, string guidPerson);

        [OperationContract]
        CResult<CConfigStandalone> TWS_SaveConfigStandalone(CConfigStandalone config);

        [OperationContract]
        CConfigStandalone TWS_GetConfigStandalone();

        [OperationContract]
        CResult TWS_StoreFile(string guid, string filePath);

        [OperationContract]
        CResult<string> TWS_GetFile(string guid);

        [OperationContract]
        TWS_Database.Artifacts.CDevicePbxLink TWS_GetDevicePbxLink(string guidToken);

        [OperationContract]
        CResult<CPbxLink> TWS_GetPbxLinkByGuid(string pbxLinkGuid);
    }
}
