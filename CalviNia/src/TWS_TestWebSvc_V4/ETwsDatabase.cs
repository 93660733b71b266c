namespace CalviNia.TWS_TestWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ETwsDatabase", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ETwsDatabase : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWS_ADMIN = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWS_USER = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWS_CONTACTS = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWS_COLLABORATION = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWS_STATS = 4,
    }
}
