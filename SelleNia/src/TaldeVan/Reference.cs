namespace TaldeVan {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TaldeVan.IDirectoryService")]
    public interface IDirectoryService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectory", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryResponse")]
        TWS_Database.CResult SELDAREX_SyncDirectory(string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectory", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SyncDirectoryAsync(string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryByUser", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryByUserResponse")]
        TWS_Database.CResult SELDAREX_SyncDirectoryByUser(TWS_Database.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryByUser", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryByUserResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SyncDirectoryByUserAsync(TWS_Database.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsResultsResponse")]
        TWS_Database.CSyncResult[] SELDAREX_GetSyncsResults();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsResultsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CSyncResult[]> SELDAREX_GetSyncsResultsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByUserResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByUserResultsResponse")]
        TWS_Database.CSyncResult[] SELDAREX_GetSyncsByUserResults(TWS_Database.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByUserResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByUserResultsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CSyncResult[]> SELDAREX_GetSyncsByUserResultsAsync(TWS_Database.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_ImportContacts", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsResponse")]
        TWS_Database.CResult SELDAREX_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_ImportContacts", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_ImportContactsAsync(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsOutlook", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsOutlookResponse")]
        TWS_Database.CResult SELDAREX_ImportContactsOutlook(string guidUser, TWS_Database.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsOutlook", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsOutlookResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_ImportContactsOutlookAsync(string guidUser, TWS_Database.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_IndexDirectory", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_IndexDirectoryResponse")]
        TWS_Database.CResult SELDAREX_IndexDirectory(string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_IndexDirectory", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_IndexDirectoryResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_IndexDirectoryAsync(string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_IndexContact", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_IndexContactResponse")]
        TWS_Database.CResult SELDAREX_IndexContact(string guidContact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_IndexContact", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_IndexContactResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_IndexContactAsync(string guidContact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncCollaboration", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncCollaborationResponse")]
        TWS_Database.CResult<TWS_Database.CSyncResult> SELDAREX_GetLastSyncCollaboration(TWS_Database.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncCollaboration", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncCollaborationResponse")]
        System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CSyncResult>> SELDAREX_GetLastSyncCollaborationAsync(TWS_Database.CCollaborationInfos collaborationInfos);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDirectoryServiceChannel : TaldeVan.IDirectoryService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DirectoryServiceClient : System.ServiceModel.ClientBase<TaldeVan.IDirectoryService>, TaldeVan.IDirectoryService {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DirectoryServiceClient() {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DirectoryServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DirectoryServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DirectoryServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DirectoryServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SyncDirectory(string guidDirectory) {
            return base.Channel.SELDAREX_SyncDirectory(guidDirectory);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SyncDirectoryAsync(string guidDirectory) {
            return base.Channel.SELDAREX_SyncDirectoryAsync(guidDirectory);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_SyncDirectoryByUser(TWS_Database.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_SyncDirectoryByUser(collaborationInfos);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_SyncDirectoryByUserAsync(TWS_Database.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_SyncDirectoryByUserAsync(collaborationInfos);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CSyncResult[] SELDAREX_GetSyncsResults() {
            return base.Channel.SELDAREX_GetSyncsResults();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CSyncResult[]> SELDAREX_GetSyncsResultsAsync() {
            return base.Channel.SELDAREX_GetSyncsResultsAsync();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CSyncResult[] SELDAREX_GetSyncsByUserResults(TWS_Database.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_GetSyncsByUserResults(collaborationInfos);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CSyncResult[]> SELDAREX_GetSyncsByUserResultsAsync(TWS_Database.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_GetSyncsByUserResultsAsync(collaborationInfos);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall) {
            return base.Channel.SELDAREX_ImportContacts(guidDirectory, guidUser, contacts, isFirstCall, isLastCall);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_ImportContactsAsync(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall) {
            return base.Channel.SELDAREX_ImportContactsAsync(guidDirectory, guidUser, contacts, isFirstCall, isLastCall);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_ImportContactsOutlook(string guidUser, TWS_Database.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall) {
            return base.Channel.SELDAREX_ImportContactsOutlook(guidUser, contacts, isFirstCall, isLastCall);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_ImportContactsOutlookAsync(string guidUser, TWS_Database.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall) {
            return base.Channel.SELDAREX_ImportContactsOutlookAsync(guidUser, contacts, isFirstCall, isLastCall);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_IndexDirectory(string guidDirectory) {
            return base.Channel.SELDAREX_IndexDirectory(guidDirectory);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_IndexDirectoryAsync(string guidDirectory) {
            return base.Channel.SELDAREX_IndexDirectoryAsync(guidDirectory);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult SELDAREX_IndexContact(string guidContact) {
            return base.Channel.SELDAREX_IndexContact(guidContact);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult> SELDAREX_IndexContactAsync(string guidContact) {
            return base.Channel.SELDAREX_IndexContactAsync(guidContact);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CSyncResult> SELDAREX_GetLastSyncCollaboration(TWS_Database.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_GetLastSyncCollaboration(collaborationInfos);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<TWS_Database.CResult<TWS_Database.CSyncResult>> SELDAREX_GetLastSyncCollaborationAsync(TWS_Database.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_GetLastSyncCollaborationAsync(collaborationInfos);
        }
    }
}
