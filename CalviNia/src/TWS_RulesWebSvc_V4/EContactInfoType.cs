namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EContactInfoType", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EContactInfoType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INFO = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PHONE = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MOBILE = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWS = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMAIL = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        URL = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADDRESS = 6,
    }
}
