namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EProtocol", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EProtocol : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CSTA = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VTIXML = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NU3 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NU1 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ATPC3 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        uaCSTA = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SIP = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SIPTRUNK = 7,
    }
}
