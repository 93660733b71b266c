namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EForwardTypeShort", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EForwardTypeShort : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IMMEDIATE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BUSY = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOANSWER = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERSONAL_NUMBER = 3,
    }
}
