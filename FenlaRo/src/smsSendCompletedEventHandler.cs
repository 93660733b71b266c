/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
public delegate void smsSendCompletedEventHandler(object sender, smsSendCompletedEventArgs e);
