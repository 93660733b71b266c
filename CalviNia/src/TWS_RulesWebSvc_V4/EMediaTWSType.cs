namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EMediaTWSType", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EMediaTWSType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ANNOUNCEMENT = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ANNOUNCEMENT_TELVIREX = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MEDIA = 3,
    }
}
