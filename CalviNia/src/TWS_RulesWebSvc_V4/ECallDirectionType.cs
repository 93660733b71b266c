namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ECallDirectionType", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ECallDirectionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IN = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OUT = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BOTH = 2,
    }
}
