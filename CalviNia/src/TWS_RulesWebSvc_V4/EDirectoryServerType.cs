namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EDirectoryServerType", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EDirectoryServerType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCHANGE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LDAP = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ODBC = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OLEDB = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQL = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWS = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EXCHANGE2010 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NEXSPAN_INT = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NEXSPAN_EXT = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOTUS = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FAVORITE = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASCOTEL = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A5000_INT = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A5000_EXT = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ERICSSON = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AD = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CISCO = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWIXTEL = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DASTELEFONBUCH = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MDE = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SALESFORCE = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UC500 = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MXONECMG = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MXONEMP = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A800 = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GOOGLEAPPS = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GOOGLETALK = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OUTLOOK = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZIMBRA = 28,
    }
}
