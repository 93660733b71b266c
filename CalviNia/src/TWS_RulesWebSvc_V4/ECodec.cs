namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ECodec", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ECodec : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NU1 = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        G711Mu = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        G711A = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        G729 = 3,
    }
}
