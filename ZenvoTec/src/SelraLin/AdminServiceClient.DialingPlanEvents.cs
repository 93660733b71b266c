namespace SelraLin {
    public partial class AdminServiceClient : System.ServiceModel.ClientBase<SelraLin.IAdminService>, SelraLin.IAdminService {

        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_SavePbxLinkCompletedEventArgs> TWS_SavePbxLinkCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_DeletePbxLinksCompletedEventArgs> TWS_DeletePbxLinksCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_GetUsernamesUsedPbxLinkCompletedEventArgs> TWS_GetUsernamesUsedPbxLinkCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_GetDialingPlanByDomainCompletedEventArgs> TWS_GetDialingPlanByDomainCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_GetDialingPlansByDomainCompletedEventArgs> TWS_GetDialingPlansByDomainCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_SaveDialingPlanCompletedEventArgs> TWS_SaveDialingPlanCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_DeleteDialingPlansCompletedEventArgs> TWS_DeleteDialingPlansCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_ImportDialingPlanRulesCompletedEventArgs> TWS_ImportDialingPlanRulesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_NormalizeNumberByDialingPlanCompletedEventArgs> TWS_NormalizeNumberByDialingPlanCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_ExportDialingPlanRulesCompletedEventArgs> TWS_ExportDialingPlanRulesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_GetBotsGroupByApplicationShortNameCompletedEventArgs> TWS_GetBotsGroupByApplicationShortNameCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_SaveBotsGroupCompletedEventArgs> TWS_SaveBotsGroupCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_DeleteBotsGroupsCompletedEventArgs> TWS_DeleteBotsGroupsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_GetCallbackGroupsByDomainCompletedEventArgs> TWS_GetCallbackGroupsByDomainCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_SaveCallbackGroupCompletedEventArgs> TWS_SaveCallbackGroupCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_DeleteCallbackGroupsCompletedEventArgs> TWS_DeleteCallbackGroupsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_GetCollaborationServersByDomainCompletedEventArgs> TWS_GetCollaborationServersByDomainCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_GetCollaborationServerByGuidCompletedEventArgs> TWS_GetCollaborationServerByGuidCompleted;

        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_SaveCollaborationServerCompletedEventArgs> TWS_SaveCollaborationServerCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SelraLin.TWS_DeleteCollaborationServersCompletedEventArgs> TWS_DeleteCollaborationServersCompleted;
    }
}
