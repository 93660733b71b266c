namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EDeviceType", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EDeviceType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTYPE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SIPVIDEO = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CTI = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VOIP_VTIXML = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VOIP_CISCO = 4,
    }
}
