namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EGuidType", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EGuidType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USER = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APPLICATION = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DIRECTORY = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEVICE = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INTERCOMGROUP = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PHONEQUEUE = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        COLLABORATION = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOMAIN = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SCRIPT = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWSRULE = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CALLLOG = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RECORDS = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATS = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RULEADMIN = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CALENDAR = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BOTSGROUP = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CALLBACKGROUP = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        COMPANY = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SUBSCRIBERS = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTACTSLIST = 20,
    }
}
