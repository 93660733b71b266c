namespace CalviNia.TWS_RulesWebSvc_V3 {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleDeleteUserRulesVerifyAndForceCompletedEventHandler(object sender, TWS_RuleDeleteUserRulesVerifyAndForceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleEnableCompletedEventHandler(object sender, TWS_RuleEnableCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleGetAdminRulesCompletedEventHandler(object sender, TWS_RuleGetAdminRulesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleGetAllPublicRulesCompletedEventHandler(object sender, TWS_RuleGetAllPublicRulesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleGetInstantCompletedEventHandler(object sender, TWS_RuleGetInstantCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleGetInstantObjectCompletedEventHandler(object sender, TWS_RuleGetInstantObjectCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleGetRuleByGuidCompletedEventHandler(object sender, TWS_RuleGetRuleByGuidCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleGetUserRulesCompletedEventHandler(object sender, TWS_RuleGetUserRulesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleGetUserRulesVerifyCompletedEventHandler(object sender, TWS_RuleGetUserRulesVerifyCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleMoveDownCompletedEventHandler(object sender, TWS_RuleMoveDownCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleMoveToRankCompletedEventHandler(object sender, TWS_RuleMoveToRankCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleMoveUpCompletedEventHandler(object sender, TWS_RuleMoveUpCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleRECGetDomainRulesCompletedEventHandler(object sender, TWS_RuleRECGetDomainRulesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleRECGetUserRulesCompletedEventHandler(object sender, TWS_RuleRECGetUserRulesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleRemoveAdminRuleAuthorizationCompletedEventHandler(object sender, TWS_RuleRemoveAdminRuleAuthorizationCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleRemoveAllAdminRuleAuthorizationCompletedEventHandler(object sender, TWS_RuleRemoveAllAdminRuleAuthorizationCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleSetForwardToVoiceMailCompletedEventHandler(object sender, TWS_RuleSetForwardToVoiceMailCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleSetPublicCompletedEventHandler(object sender, TWS_RuleSetPublicCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleSetRuleTypeCompletedEventHandler(object sender, TWS_RuleSetRuleTypeCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleUpdateCompletedEventHandler(object sender, TWS_RuleUpdateCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TWS_RuleVerifyAllUserRulesCompletedEventHandler(object sender, TWS_RuleVerifyAllUserRulesCompletedEventArgs e);
}
