namespace SelraLin {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AdminServiceClient : System.ServiceModel.ClientBase<SelraLin.IAdminService>, SelraLin.IAdminService {
        /// <remarks/>
        public event System.EventHandler<SELDAREX_DeleteGroupsCompletedEventArgs> SELDAREX_DeleteGroupsCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_GetUsersGuidsByGroupCompletedEventArgs> SELDAREX_GetUsersGuidsByGroupCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_GetGroupsGuidsByUserCompletedEventArgs> SELDAREX_GetGroupsGuidsByUserCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_AddUsersToGroupCompletedEventArgs> SELDAREX_AddUsersToGroupCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_AddUserToGroupsCompletedEventArgs> SELDAREX_AddUserToGroupsCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_RemoveUsersFromGroupCompletedEventArgs> SELDAREX_RemoveUsersFromGroupCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_RemoveUserFromGroupsCompletedEventArgs> SELDAREX_RemoveUserFromGroupsCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_GetUserImportsByDomainCompletedEventArgs> SELDAREX_GetUserImportsByDomainCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_GetDirectoriesByDomainCompletedEventArgs> SELDAREX_GetDirectoriesByDomainCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_GetDirectoryByGuidCompletedEventArgs> SELDAREX_GetDirectoryByGuidCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_SaveDirectoryCompletedEventArgs> SELDAREX_SaveDirectoryCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_SaveDirectoryWithSourceCompletedEventArgs> SELDAREX_SaveDirectoryWithSourceCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_DeleteDirectoriesCompletedEventArgs> SELDAREX_DeleteDirectoriesCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_GetGoogleAppsFileCompletedEventArgs> SELDAREX_GetGoogleAppsFileCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomethingCompletedEventArgs> SELDAREX_GetAuthorizedMiniDataBySomethingCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_AddAuthorizationsCompletedEventArgs> SELDAREX_AddAuthorizationsCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_RemoveAuthorizationsCompletedEventArgs> SELDAREX_RemoveAuthorizationsCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_DeleteAuthorizationsCompletedEventArgs> SELDAREX_DeleteAuthorizationsCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_GetPbxLinksByDomainCompletedEventArgs> SELDAREX_GetPbxLinksByDomainCompleted;

        /// <remarks/>
        public event System.EventHandler<SELDAREX_GetPbxLinksByProtocolCompletedEventArgs> SELDAREX_GetPbxLinksByProtocolCompleted;
    }
}
