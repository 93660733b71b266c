namespace BelmeRa {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<BelmeRa.IUserService>, BelmeRa.IUserService {
        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_TestDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_TestDelegate;

        private System.Threading.SendOrPostCallback onTWS_TestCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetAutoConnectInfosDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetAutoConnectInfosDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetAutoConnectInfosCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyTokenDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyTokenDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyTokenCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyToken2Delegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyToken2Delegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyToken2CompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyTokenAdminDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyTokenAdminDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyTokenAdminCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyProfileDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyProfileDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyProfileCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyPorfileLiteDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyPorfileLiteDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyPorfileLiteCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyUserDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyUserDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyUserCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_KeepAliveDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_KeepAliveDelegate;

        private System.Threading.SendOrPostCallback onTWS_KeepAliveCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyApplicationPagesDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyApplicationPagesDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyApplicationPagesCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetParametersForUserDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetParametersForUserDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetParametersForUserCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyContactsListsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyContactsListsDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyContactsListsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyPeopleDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyPeopleDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyPeopleCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyDirectoriesDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyDirectoriesDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyDirectoriesCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyCollaborationsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyCollaborationsDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyCollaborationsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyAlerterDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyAlerterDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyAlerterCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetProfilesDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetProfilesDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetProfilesCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetActiveProfileDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetActiveProfileDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetActiveProfileCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveProfileDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveProfileDelegate;

        private System.Threading.SendOrPostCallback onTWS_SaveProfileCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteProfileDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteProfileDelegate;

        private System.Threading.SendOrPostCallback onTWS_DeleteProfileCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveContactDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveContactDelegate;

        private System.Threading.SendOrPostCallback onTWS_SaveContactCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteContactDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteContactDelegate;

        private System.Threading.SendOrPostCallback onTWS_DeleteContactCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetContactsByDirectoryDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetContactsByDirectoryDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetContactsByDirectoryCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPeopleByDirectoryDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPeopleByDirectoryDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetPeopleByDirectoryCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserCultureDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserCultureDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetUserCultureCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserDevicePasswordDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserDevicePasswordDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetUserDevicePasswordCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetUserDevicePasswordDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetUserDevicePasswordDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetUserDevicePasswordCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetDevicePbxLinkDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetDevicePbxLinkDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetDevicePbxLinkCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserPasswordDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserPasswordDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetUserPasswordCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GenerateUserPasswordDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GenerateUserPasswordDelegate;

        private System.Threading.SendOrPostCallback onTWS_GenerateUserPasswordCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserVoicemailPasswordDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserVoicemailPasswordDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetUserVoicemailPasswordCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserPresenceDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserPresenceDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetUserPresenceCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserPicture2Delegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserPicture2Delegate;

        private System.Threading.SendOrPostCallback onTWS_SetUserPicture2CompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetUserPictureDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetUserPictureDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetUserPictureCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetContactPictureDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetContactPictureDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetContactPictureCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPicturesDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPicturesDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetPicturesCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetDefaultPhoneDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetDefaultPhoneDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetDefaultPhoneCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetCollaborationInfosDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetCollaborationInfosDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetCollaborationInfosCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetCollaborationInfosDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetCollaborationInfosDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetCollaborationInfosCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveContactsListDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveContactsListDelegate;

        private System.Threading.SendOrPostCallback onTWS_SaveContactsListCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveContactsListsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveContactsListsDelegate;

        private System.Threading.SendOrPostCallback onTWS_SaveContactsListsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteContactsListsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteContactsListsDelegate;

        private System.Threading.SendOrPostCallback onTWS_DeleteContactsListsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetContactsListsPositionsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetContactsListsPositionsDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetContactsListsPositionsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPublicContactsListsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPublicContactsListsDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetPublicContactsListsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPeopleByContactsListDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPeopleByContactsListDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetPeopleByContactsListCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_AddPersonToContactsListDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_AddPersonToContactsListDelegate;

        private System.Threading.SendOrPostCallback onTWS_AddPersonToContactsListCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetPersonContactsListsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetPersonContactsListsDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetPersonContactsListsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetPersonsContactsListsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetPersonsContactsListsDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetPersonsContactsListsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_AddPersonsInContactsListsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_AddPersonsInContactsListsDelegate;

        private System.Threading.SendOrPostCallback onTWS_AddPersonsInContactsListsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_RemovePersonFromContactsListDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_RemovePersonFromContactsListDelegate;

        private System.Threading.SendOrPostCallback onTWS_RemovePersonFromContactsListCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SavePersonDefaultPhoneDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SavePersonDefaultPhoneDelegate;

        private System.Threading.SendOrPostCallback onTWS_SavePersonDefaultPhoneCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SavePersonDisplayNameDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SavePersonDisplayNameDelegate;

        private System.Threading.SendOrPostCallback onTWS_SavePersonDisplayNameCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SearchPeopleDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SearchPeopleDelegate;

        private System.Threading.SendOrPostCallback onTWS_SearchPeopleCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SearchPeopleShrinkedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SearchPeopleShrinkedDelegate;

        private System.Threading.SendOrPostCallback onTWS_SearchPeopleShrinkedCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SearchPeopleAdvancedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SearchPeopleAdvancedDelegate;

        private System.Threading.SendOrPostCallback onTWS_SearchPeopleAdvancedCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPersonDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPersonDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetPersonCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPeopleDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPeopleDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetPeopleCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetContactsByPersonDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetContactsByPersonDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetContactsByPersonCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetUserPhonesDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetUserPhonesDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetUserPhonesCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveUserPhoneDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveUserPhoneDelegate;

        private System.Threading.SendOrPostCallback onTWS_SaveUserPhoneCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteUserPhoneDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteUserPhoneDelegate;

        private System.Threading.SendOrPostCallback onTWS_DeleteUserPhoneCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetMyNotificationsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetMyNotificationsDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetMyNotificationsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetNewDocumentsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetNewDocumentsDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetNewDocumentsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetNotificationViewsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetNotificationViewsDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetNotificationViewsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_AcknowledgeNotificationsDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_AcknowledgeNotificationsDelegate;

        private System.Threading.SendOrPostCallback onTWS_AcknowledgeNotificationsCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SendNotificationDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SendNotificationDelegate;

        private System.Threading.SendOrPostCallback onTWS_SendNotificationCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetUserPresencesDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetUserPresencesDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetUserPresencesCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveUserPresenceDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveUserPresenceDelegate;

        private System.Threading.SendOrPostCallback onTWS_SaveUserPresenceCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_DeleteUserPresencesDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_DeleteUserPresencesDelegate;

        private System.Threading.SendOrPostCallback onTWS_DeleteUserPresencesCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_IsUserAuthorizedToCallLogDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_IsUserAuthorizedToCallLogDelegate;

        private System.Threading.SendOrPostCallback onTWS_IsUserAuthorizedToCallLogCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SaveConfigStandaloneDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SaveConfigStandaloneDelegate;

        private System.Threading.SendOrPostCallback onTWS_SaveConfigStandaloneCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetConfigStandaloneDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetConfigStandaloneDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetConfigStandaloneCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_StoreFileDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_StoreFileDelegate;

        private System.Threading.SendOrPostCallback onTWS_StoreFileCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetFileDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetFileDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetFileCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_GetPbxLinkByGuidDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_GetPbxLinkByGuidDelegate;

        private System.Threading.SendOrPostCallback onTWS_GetPbxLinkByGuidCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetDeviceAdminInfoDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetDeviceAdminInfoDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetDeviceAdminInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginTWS_SetDeviceIpDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndTWS_SetDeviceIpDelegate;

        private System.Threading.SendOrPostCallback onTWS_SetDeviceIpCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        /// <remarks/>
        public event System.EventHandler<TWS_TestCompletedEventArgs> TWS_TestCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetAutoConnectInfosCompletedEventArgs> TWS_GetAutoConnectInfosCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyTokenCompletedEventArgs> TWS_GetMyTokenCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyToken2CompletedEventArgs> TWS_GetMyToken2Completed;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyTokenAdminCompletedEventArgs> TWS_GetMyTokenAdminCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyProfileCompletedEventArgs> TWS_GetMyProfileCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyPorfileLiteCompletedEventArgs> TWS_GetMyPorfileLiteCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyUserCompletedEventArgs> TWS_GetMyUserCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_KeepAliveCompletedEventArgs> TWS_KeepAliveCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyApplicationPagesCompletedEventArgs> TWS_GetMyApplicationPagesCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetParametersForUserCompletedEventArgs> TWS_SetParametersForUserCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyContactsListsCompletedEventArgs> TWS_GetMyContactsListsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyPeopleCompletedEventArgs> TWS_GetMyPeopleCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyDirectoriesCompletedEventArgs> TWS_GetMyDirectoriesCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyCollaborationsCompletedEventArgs> TWS_GetMyCollaborationsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyAlerterCompletedEventArgs> TWS_GetMyAlerterCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetProfilesCompletedEventArgs> TWS_GetProfilesCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetActiveProfileCompletedEventArgs> TWS_SetActiveProfileCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SaveProfileCompletedEventArgs> TWS_SaveProfileCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_DeleteProfileCompletedEventArgs> TWS_DeleteProfileCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SaveContactCompletedEventArgs> TWS_SaveContactCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_DeleteContactCompletedEventArgs> TWS_DeleteContactCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetContactsByDirectoryCompletedEventArgs> TWS_GetContactsByDirectoryCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetPeopleByDirectoryCompletedEventArgs> TWS_GetPeopleByDirectoryCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetUserCultureCompletedEventArgs> TWS_SetUserCultureCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetUserDevicePasswordCompletedEventArgs> TWS_SetUserDevicePasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetUserDevicePasswordCompletedEventArgs> TWS_GetUserDevicePasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetDevicePbxLinkCompletedEventArgs> TWS_GetDevicePbxLinkCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetUserPasswordCompletedEventArgs> TWS_SetUserPasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GenerateUserPasswordCompletedEventArgs> TWS_GenerateUserPasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetUserVoicemailPasswordCompletedEventArgs> TWS_SetUserVoicemailPasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetUserPresenceCompletedEventArgs> TWS_SetUserPresenceCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetUserPicture2CompletedEventArgs> TWS_SetUserPicture2Completed;

        /// <remarks/>
        public event System.EventHandler<TWS_SetUserPictureCompletedEventArgs> TWS_SetUserPictureCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetContactPictureCompletedEventArgs> TWS_SetContactPictureCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetPicturesCompletedEventArgs> TWS_GetPicturesCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetDefaultPhoneCompletedEventArgs> TWS_SetDefaultPhoneCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetCollaborationInfosCompletedEventArgs> TWS_GetCollaborationInfosCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetCollaborationInfosCompletedEventArgs> TWS_SetCollaborationInfosCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SaveContactsListCompletedEventArgs> TWS_SaveContactsListCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SaveContactsListsCompletedEventArgs> TWS_SaveContactsListsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_DeleteContactsListsCompletedEventArgs> TWS_DeleteContactsListsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetContactsListsPositionsCompletedEventArgs> TWS_SetContactsListsPositionsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetPublicContactsListsCompletedEventArgs> TWS_GetPublicContactsListsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetPeopleByContactsListCompletedEventArgs> TWS_GetPeopleByContactsListCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_AddPersonToContactsListCompletedEventArgs> TWS_AddPersonToContactsListCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetPersonContactsListsCompletedEventArgs> TWS_SetPersonContactsListsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetPersonsContactsListsCompletedEventArgs> TWS_SetPersonsContactsListsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_AddPersonsInContactsListsCompletedEventArgs> TWS_AddPersonsInContactsListsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_RemovePersonFromContactsListCompletedEventArgs> TWS_RemovePersonFromContactsListCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SavePersonDefaultPhoneCompletedEventArgs> TWS_SavePersonDefaultPhoneCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SavePersonDisplayNameCompletedEventArgs> TWS_SavePersonDisplayNameCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SearchPeopleCompletedEventArgs> TWS_SearchPeopleCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SearchPeopleShrinkedCompletedEventArgs> TWS_SearchPeopleShrinkedCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SearchPeopleAdvancedCompletedEventArgs> TWS_SearchPeopleAdvancedCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetPersonCompletedEventArgs> TWS_GetPersonCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetPeopleCompletedEventArgs> TWS_GetPeopleCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetContactsByPersonCompletedEventArgs> TWS_GetContactsByPersonCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetUserPhonesCompletedEventArgs> TWS_GetUserPhonesCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SaveUserPhoneCompletedEventArgs> TWS_SaveUserPhoneCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_DeleteUserPhoneCompletedEventArgs> TWS_DeleteUserPhoneCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetMyNotificationsCompletedEventArgs> TWS_GetMyNotificationsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetNewDocumentsCompletedEventArgs> TWS_GetNewDocumentsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetNotificationViewsCompletedEventArgs> TWS_GetNotificationViewsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_AcknowledgeNotificationsCompletedEventArgs> TWS_AcknowledgeNotificationsCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SendNotificationCompletedEventArgs> TWS_SendNotificationCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetUserPresencesCompletedEventArgs> TWS_GetUserPresencesCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SaveUserPresenceCompletedEventArgs> TWS_SaveUserPresenceCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_DeleteUserPresencesCompletedEventArgs> TWS_DeleteUserPresencesCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_IsUserAuthorizedToCallLogCompletedEventArgs> TWS_IsUserAuthorizedToCallLogCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SaveConfigStandaloneCompletedEventArgs> TWS_SaveConfigStandaloneCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetConfigStandaloneCompletedEventArgs> TWS_GetConfigStandaloneCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_StoreFileCompletedEventArgs> TWS_StoreFileCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetFileCompletedEventArgs> TWS_GetFileCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_GetPbxLinkByGuidCompletedEventArgs> TWS_GetPbxLinkByGuidCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetDeviceAdminInfoCompletedEventArgs> TWS_SetDeviceAdminInfoCompleted;

        /// <remarks/>
        public event System.EventHandler<TWS_SetDeviceIpCompletedEventArgs> TWS_SetDeviceIpCompleted;

        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
    }
}
