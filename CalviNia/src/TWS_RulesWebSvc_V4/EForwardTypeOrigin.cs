namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EForwardTypeOrigin", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EForwardTypeOrigin : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ALL = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INTERNAL = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXTERNAL = 2,
    }
}
