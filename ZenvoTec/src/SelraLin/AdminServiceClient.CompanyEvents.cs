/*
 * Declares, on the AdminServiceClient proxy for the IAdminService contract, one public completion
 * event for each admin operation over applications, companies, domains, tokens, users, contacts
 * and groups. Each event carries its own EventArgs type, so a subscriber gets a result shaped for
 * that one operation and is not notified by any other event. A handler only hears raises that
 * happen after it is attached.
 */
namespace SelraLin {
    using System;
    
    
    public partial class AdminServiceClient : System.ServiceModel.ClientBase<IAdminService>, IAdminService {
        
        /// <summary>
        /// Like each field-like event here, it stays null until a handler is attached with +=, and
        /// when it is raised the attached handlers run in the order they were added.
        /// </summary>
        public event System.EventHandler<SELDAREX_DeleteApplicationsCompletedEventArgs> SELDAREX_DeleteApplicationsCompleted;
        
        public event System.EventHandler<SELDAREX_GetAllCompaniesCompletedEventArgs> SELDAREX_GetAllCompaniesCompleted;
        
        public event System.EventHandler<SELDAREX_SaveCompanyCompletedEventArgs> SELDAREX_SaveCompanyCompleted;
        
        public event System.EventHandler<SELDAREX_DeleteCompaniesCompletedEventArgs> SELDAREX_DeleteCompaniesCompleted;
        
        public event System.EventHandler<SELDAREX_GetCompanyByGuidCompletedEventArgs> SELDAREX_GetCompanyByGuidCompleted;
        
        public event System.EventHandler<SELDAREX_GetDomainsByCompanyCompletedEventArgs> SELDAREX_GetDomainsByCompanyCompleted;
        
        /// <summary>
        /// This is a separate event from SELDAREX_SaveDomainCompleted, so a handler attached to one
        /// is not attached to the other.
        /// </summary>
        public event System.EventHandler<SELDAREX_CreateDomainCompletedEventArgs> SELDAREX_CreateDomainCompleted;
        
        public event System.EventHandler<SELDAREX_SaveDomainCompletedEventArgs> SELDAREX_SaveDomainCompleted;
        
        public event System.EventHandler<SELDAREX_DeleteDomainsCompletedEventArgs> SELDAREX_DeleteDomainsCompleted;
        
        public event System.EventHandler<SELDAREX_GetTokenByUserCompletedEventArgs> SELDAREX_GetTokenByUserCompleted;
        
        public event System.EventHandler<SELDAREX_GetUserByDeviceNumberCompletedEventArgs> SELDAREX_GetUserByDeviceNumberCompleted;
        
        public event System.EventHandler<SELDAREX_GetUserByUserNameCompletedEventArgs> SELDAREX_GetUserByUserNameCompleted;
        
        public event System.EventHandler<SELDAREX_GetUsersByDomainCompletedEventArgs> SELDAREX_GetUsersByDomainCompleted;
        
        /// <summary>
        /// Counting users by domain has its own event apart from
        /// SELDAREX_GetUsersByDomainCompleted, so a handler must attach to the event that matches
        /// the operation it waits on.
        /// </summary>
        public event System.EventHandler<SELDAREX_CountUsersByDomainCompletedEventArgs> SELDAREX_CountUsersByDomainCompleted;
        
        public event System.EventHandler<SELDAREX_SaveUserCompletedEventArgs> SELDAREX_SaveUserCompleted;
        
        /// <summary>
        /// Contact saves report here, not through SELDAREX_SaveUserCompleted.
        /// </summary>
        public event System.EventHandler<SELDAREX_SaveContactCompletedEventArgs> SELDAREX_SaveContactCompleted;
        
        public event System.EventHandler<SELDAREX_DeleteUsersCompletedEventArgs> SELDAREX_DeleteUsersCompleted;
        
        /// <summary>
        /// This event is separate from SELDAREX_DeleteUsersCompleted. A handler on one is not
        /// notified by the other, so code that reacts to any user deletion must subscribe to both.
        /// </summary>
        public event System.EventHandler<SELDAREX_DeleteDisabledUsersCompletedEventArgs> SELDAREX_DeleteDisabledUsersCompleted;
        
        /// <summary>
        /// Disabling and enabling users are reported through two distinct events, so code that
        /// tracks whether users are enabled must subscribe to both this one and
        /// SELDAREX_EnableUsersCompleted.
        /// </summary>
        public event System.EventHandler<SELDAREX_DisableUsersCompletedEventArgs> SELDAREX_DisableUsersCompleted;
        
        public event System.EventHandler<SELDAREX_EnableUsersCompletedEventArgs> SELDAREX_EnableUsersCompleted;
        
        public event System.EventHandler<SELDAREX_GetGroupsByDomainCompletedEventArgs> SELDAREX_GetGroupsByDomainCompleted;
        
        /// <summary>
        /// Group saves have their own event, distinct from SELDAREX_SaveUserCompleted and
        /// SELDAREX_SaveDomainCompleted.
        /// </summary>
        public event System.EventHandler<SELDAREX_SaveGroupCompletedEventArgs> SELDAREX_SaveGroupCompleted;
    }
}
