namespace CalviNia.TWS_RulesWebSvc_V4 {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ERuleActivationState", Namespace="http://schemas.datacontract.org/2004/07/TWS_Constants")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ERuleActivationState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        disabled = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tempDisabled = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        enabled = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        on = 3,
    }
}
