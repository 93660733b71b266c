namespace CalviNia.SelraLin_V3 {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event TWS_CreatePbxLinkSipCompletedEventHandler TWS_CreatePbxLinkSipCompleted;
        
        /// <remarks/>
        public event TWS_GetPbxLinkSipCompletedEventHandler TWS_GetPbxLinkSipCompleted;
        
        /// <remarks/>
        public event TWS_UpdatePbxLinkSipCompletedEventHandler TWS_UpdatePbxLinkSipCompleted;
        
        /// <remarks/>
        public event TWS_DeletePbxLinkSipCompletedEventHandler TWS_DeletePbxLinkSipCompleted;
        
        /// <remarks/>
        public event TWS_GetPbxLinksSipByDomainCompletedEventHandler TWS_GetPbxLinksSipByDomainCompleted;
        
        /// <remarks/>
        public event TWS_CreatePbxLinkAscotelCompletedEventHandler TWS_CreatePbxLinkAscotelCompleted;
        
        /// <remarks/>
        public event TWS_GetPbxLinkAscotelCompletedEventHandler TWS_GetPbxLinkAscotelCompleted;
        
        /// <remarks/>
        public event TWS_UpdatePbxLinkAscotelCompletedEventHandler TWS_UpdatePbxLinkAscotelCompleted;
        
        /// <remarks/>
        public event TWS_DeletePbxLinkAscotelCompletedEventHandler TWS_DeletePbxLinkAscotelCompleted;
        
        /// <remarks/>
        public event TWS_GetPbxLinksAscotelByDomainCompletedEventHandler TWS_GetPbxLinksAscotelByDomainCompleted;
        
        /// <remarks/>
        public event TWS_GetPbxLinkTelenorCompletedEventHandler TWS_GetPbxLinkTelenorCompleted;
        
        /// <remarks/>
        public event TWS_CreatePbxLinkTelenorCompletedEventHandler TWS_CreatePbxLinkTelenorCompleted;
        
        /// <remarks/>
        public event TWS_UpdatePbxLinkTelenorCompletedEventHandler TWS_UpdatePbxLinkTelenorCompleted;
        
        /// <remarks/>
        public event TWS_DeletePbxLinkTelenorCompletedEventHandler TWS_DeletePbxLinkTelenorCompleted;
        
        /// <remarks/>
        public event TWS_GetAllPbxLinksTelenorByDomainCompletedEventHandler TWS_GetAllPbxLinksTelenorByDomainCompleted;
        
        /// <remarks/>
        public event TWS_CreateDirectoryServerIntelligateCompletedEventHandler TWS_CreateDirectoryServerIntelligateCompleted;
        
        /// <remarks/>
        public event TWS_GetDirectoryServerIntelligateCompletedEventHandler TWS_GetDirectoryServerIntelligateCompleted;
        
        /// <remarks/>
        public event TWS_UpdateDirectoryServerIntelligateCompletedEventHandler TWS_UpdateDirectoryServerIntelligateCompleted;
        
        /// <remarks/>
        public event TWS_DeleteDirectoryServerIntelligateCompletedEventHandler TWS_DeleteDirectoryServerIntelligateCompleted;
        
        /// <remarks/>
        public event TWS_GetDirectoryServersIntelligateByDomainCompletedEventHandler TWS_GetDirectoryServersIntelligateByDomainCompleted;
        
        /// <remarks/>
        public event TWS_CreateDirectoryServerA5000CompletedEventHandler TWS_CreateDirectoryServerA5000Completed;
        
        /// <remarks/>
        public event TWS_GetDirectoryServerA5000CompletedEventHandler TWS_GetDirectoryServerA5000Completed;
        
        /// <remarks/>
        public event TWS_UpdateDirectoryServerA5000CompletedEventHandler TWS_UpdateDirectoryServerA5000Completed;
    }
}
