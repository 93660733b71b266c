namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EForwardType", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EForwardType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IMMEDIATE_ALL = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IMMEDIATE_INTERNAL = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IMMEDIATE_EXTERNAL = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BUSY_ALL = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BUSY_INTERNAL = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BUSY_EXTERNAL = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOANSWER_ALL = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOANSWER_INTERNAL = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOANSWER_EXTERNAL = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERSONAL_NUMBER = 18,
    }
}
