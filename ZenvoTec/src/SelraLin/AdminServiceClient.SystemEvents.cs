namespace SelraLin
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AdminServiceClient : System.ServiceModel.ClientBase<IAdminService>, IAdminService {
        
        public event System.EventHandler<SELDAREX_SaveParameterCompletedEventArgs> SELDAREX_SaveParameterCompleted;
        
        public event System.EventHandler<SELDAREX_GetTargetedParametersByParameterCompletedEventArgs> SELDAREX_GetTargetedParametersByParameterCompleted;
        
        public event System.EventHandler<SELDAREX_SaveTargetedParameterCompletedEventArgs> SELDAREX_SaveTargetedParameterCompleted;
        
        public event System.EventHandler<SELDAREX_DeleteTargetedParametersCompletedEventArgs> SELDAREX_DeleteTargetedParametersCompleted;
        
        public event System.EventHandler<SELDAREX_SetParametersValuesForGroupCompletedEventArgs> SELDAREX_SetParametersValuesForGroupCompleted;
        
        public event System.EventHandler<SELDAREX_GetServicesStatusCompletedEventArgs> SELDAREX_GetServicesStatusCompleted;
        
        public event System.EventHandler<SELDAREX_StartServiceCompletedEventArgs> SELDAREX_StartServiceCompleted;
        
        public event System.EventHandler<SELDAREX_StopServiceCompletedEventArgs> SELDAREX_StopServiceCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SELDAREX_SetLocalAdminUserCompleted;
        
        public event System.EventHandler<SELDAREX_RemotingTestCompletedEventArgs> SELDAREX_RemotingTestCompleted;
        
        public event System.EventHandler<SELDAREX_GetLicencesStatusCompletedEventArgs> SELDAREX_GetLicencesStatusCompleted;
        
        public event System.EventHandler<SELDAREX_GetDongleIdentCompletedEventArgs> SELDAREX_GetDongleIdentCompleted;
        
        public event System.EventHandler<SELDAREX_SaveLicenceFileCompletedEventArgs> SELDAREX_SaveLicenceFileCompleted;
        
        public event System.EventHandler<SELDAREX_KeepSessionAliveCompletedEventArgs> SELDAREX_KeepSessionAliveCompleted;
        
        public event System.EventHandler<SELDAREX_GetDefaultObjectCompletedEventArgs> SELDAREX_GetDefaultObjectCompleted;
        
        public event System.EventHandler<SELDAREX_InitDefaultDataCompletedEventArgs> SELDAREX_InitDefaultDataCompleted;
        
        public event System.EventHandler<SELDAREX_GetConfigPathCompletedEventArgs> SELDAREX_GetConfigPathCompleted;
        
        public event System.EventHandler<SELDAREX_GetVersionCompletedEventArgs> SELDAREX_GetVersionCompleted;
        
        public event System.EventHandler<SELDAREX_GetAdminMenuCompletedEventArgs> SELDAREX_GetAdminMenuCompleted;
        
        public event System.EventHandler<SELDAREX_RunQuickConfigCompletedEventArgs> SELDAREX_RunQuickConfigCompleted;
        
        public event System.EventHandler<SELDAREX_GetHiddenItemsCompletedEventArgs> SELDAREX_GetHiddenItemsCompleted;
        
        public event System.EventHandler<SELDAREX_GetDevicesByDomainCompletedEventArgs> SELDAREX_GetDevicesByDomainCompleted;
    }
}
