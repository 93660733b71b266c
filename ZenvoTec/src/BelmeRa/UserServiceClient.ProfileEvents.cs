namespace BelmeRa {

    public partial class UserServiceClient : System.ServiceModel.ClientBase<BelmeRa.IUserService>, BelmeRa.IUserService {

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_DeleteContactCompletedEventArgs> TWS_DeleteContactCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_GetContactsByDirectoryCompletedEventArgs> TWS_GetContactsByDirectoryCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_GetPeopleByDirectoryCompletedEventArgs> TWS_GetPeopleByDirectoryCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetUserCultureCompletedEventArgs> TWS_SetUserCultureCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetUserDevicePasswordCompletedEventArgs> TWS_SetUserDevicePasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_GetUserDevicePasswordCompletedEventArgs> TWS_GetUserDevicePasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_GetDevicePbxLinkCompletedEventArgs> TWS_GetDevicePbxLinkCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetUserPasswordCompletedEventArgs> TWS_SetUserPasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_GenerateUserPasswordCompletedEventArgs> TWS_GenerateUserPasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetUserVoicemailPasswordCompletedEventArgs> TWS_SetUserVoicemailPasswordCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetUserPresenceCompletedEventArgs> TWS_SetUserPresenceCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetUserPicture2CompletedEventArgs> TWS_SetUserPicture2Completed;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetUserPictureCompletedEventArgs> TWS_SetUserPictureCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetContactPictureCompletedEventArgs> TWS_SetContactPictureCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_GetPicturesCompletedEventArgs> TWS_GetPicturesCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetDefaultPhoneCompletedEventArgs> TWS_SetDefaultPhoneCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_GetCollaborationInfosCompletedEventArgs> TWS_GetCollaborationInfosCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SetCollaborationInfosCompletedEventArgs> TWS_SetCollaborationInfosCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SaveContactsListCompletedEventArgs> TWS_SaveContactsListCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_SaveContactsListsCompletedEventArgs> TWS_SaveContactsListsCompleted;

        /// <remarks/>
        public event System.EventHandler<BelmeRa.TWS_DeleteContactsListsCompletedEventArgs> TWS_DeleteContactsListsCompleted;
    }
}
