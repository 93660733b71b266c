#pragma warning disable 1591

namespace CalviNia.SelraLin_V3 {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public event TWS_GetTargetedParametersByParameterCompletedEventHandler TWS_GetTargetedParametersByParameterCompleted;
        
        /// <remarks/>
        public event TWS_SetParameterDefaultValueCompletedEventHandler TWS_SetParameterDefaultValueCompleted;
        
        /// <remarks/>
        public event TWS_SetTargetedParameterValueCompletedEventHandler TWS_SetTargetedParameterValueCompleted;
        
        /// <remarks/>
        public event TWS_CreateTargetedParameterCompletedEventHandler TWS_CreateTargetedParameterCompleted;
        
        /// <remarks/>
        public event TWS_DeleteTargetedParameterCompletedEventHandler TWS_DeleteTargetedParameterCompleted;
        
        /// <remarks/>
        public event TWS_CreateSettingCompletedEventHandler TWS_CreateSettingCompleted;
        
        /// <remarks/>
        public event TWS_UpdateSettingCompletedEventHandler TWS_UpdateSettingCompleted;
        
        /// <remarks/>
        public event TWS_DeleteSettingCompletedEventHandler TWS_DeleteSettingCompleted;
        
        /// <remarks/>
        public event TWS_GetAllSettingsCompletedEventHandler TWS_GetAllSettingsCompleted;
        
        /// <remarks/>
        public event TWS_CreateSmsProviderCompletedEventHandler TWS_CreateSmsProviderCompleted;
        
        /// <remarks/>
        public event TWS_GetSmsProviderCompletedEventHandler TWS_GetSmsProviderCompleted;
        
        /// <remarks/>
        public event TWS_UpdateSmsProviderCompletedEventHandler TWS_UpdateSmsProviderCompleted;
        
        /// <remarks/>
        public event TWS_DeleteSmsProviderCompletedEventHandler TWS_DeleteSmsProviderCompleted;
        
        /// <remarks/>
        public event TWS_GetSmsProvidersByDomainCompletedEventHandler TWS_GetSmsProvidersByDomainCompleted;
        
        /// <remarks/>
        public event TWS_GetLicencesStatusCompletedEventHandler TWS_GetLicencesStatusCompleted;
        
        /// <remarks/>
        public event TWS_GetPbxLinkMitaiCompletedEventHandler TWS_GetPbxLinkMitaiCompleted;
        
        /// <remarks/>
        public event TWS_UpdatePbxLinkMitaiCompletedEventHandler TWS_UpdatePbxLinkMitaiCompleted;
        
        /// <remarks/>
        public event TWS_DeletePbxLinkMitaiCompletedEventHandler TWS_DeletePbxLinkMitaiCompleted;
        
        /// <remarks/>
        public event TWS_GetAllPbxLinksMitaiByDomainCompletedEventHandler TWS_GetAllPbxLinksMitaiByDomainCompleted;
        
        /// <remarks/>
        public event TWS_CreatePbxLinkTrunkSipCompletedEventHandler TWS_CreatePbxLinkTrunkSipCompleted;
        
        /// <remarks/>
        public event TWS_GetPbxLinkTrunkSipCompletedEventHandler TWS_GetPbxLinkTrunkSipCompleted;
        
        /// <remarks/>
        public event TWS_UpdatePbxLinkTrunkSipCompletedEventHandler TWS_UpdatePbxLinkTrunkSipCompleted;
        
        /// <remarks/>
        public event TWS_DeletePbxLinkTrunkSipCompletedEventHandler TWS_DeletePbxLinkTrunkSipCompleted;
        
        /// <remarks/>
        public event TWS_GetPbxLinksTrunkSipByDomainCompletedEventHandler TWS_GetPbxLinksTrunkSipByDomainCompleted;
    }
}

#pragma warning restore 1591
