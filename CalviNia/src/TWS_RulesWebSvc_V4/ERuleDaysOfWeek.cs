namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ERuleDaysOfWeek", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ERuleDaysOfWeek : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sun = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        mon = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tue = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        wed = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        thur = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fri = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sat = 6,
    }
}
