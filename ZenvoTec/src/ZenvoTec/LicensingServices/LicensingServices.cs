namespace ZenvoTec.LicensingServices {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CdeType", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    public enum CdeType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sail = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Demo = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Loan = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Free = 3,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContactType", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    public enum ContactType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        client = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        distributeur = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        var = 2,
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LicensingServices.ILicensingServices")]
    public interface ILicensingServices {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_CreateUpdateUser", ReplyAction="http://tempuri.org/ILicensingServices/TWS_CreateUpdateUserResponse")]
        ZenvoTec.LicensingServices.CUser TWS_CreateUpdateUser(string token, ZenvoTec.LicensingServices.CUser usr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_LoginAsUser", ReplyAction="http://tempuri.org/ILicensingServices/TWS_LoginAsUserResponse")]
        string TWS_LoginAsUser(string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_CreateUpdateCertificate", ReplyAction="http://tempuri.org/ILicensingServices/TWS_CreateUpdateCertificateResponse")]
        ZenvoTec.LicensingServices.CCertificate TWS_CreateUpdateCertificate(string token, ZenvoTec.LicensingServices.CCertificate cert);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_CreateUpdateCertificateByCdeRef", ReplyAction="http://tempuri.org/ILicensingServices/TWS_CreateUpdateCertificateByCdeRefRespo" +
            "nse")]
        ZenvoTec.LicensingServices.CCertificate TWS_CreateUpdateCertificateByCdeRef(string token, string commandReference);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_GetCertificateByCommandReference", ReplyAction="http://tempuri.org/ILicensingServices/TWS_GetCertificateByCommandReferenceRes" +
            "ponse")]
        ZenvoTec.LicensingServices.CCertificate TWS_GetCertificateByCommandReference(string token, string commandReference);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_GetCertificateBySerialNumber", ReplyAction="http://tempuri.org/ILicensingServices/TWS_GetCertificateBySerialNumberRespo" +
            "nse")]
        ZenvoTec.LicensingServices.CCertificate TWS_GetCertificateBySerialNumber(string token, string serialNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_RegisterApplication", ReplyAction="http://tempuri.org/ILicensingServices/TWS_RegisterApplicationResponse")]
        ZenvoTec.LicensingServices.CCertificationValidation TWS_RegisterApplication(string serialNumber, string commandRef, string machineId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_UnRegisterApplication", ReplyAction="http://tempuri.org/ILicensingServices/TWS_UnRegisterApplicationResponse")]
        ZenvoTec.LicensingServices.CCertificationValidation TWS_UnRegisterApplication(string serialNumber, string commandRef, string machineId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_CreateUpdateContact", ReplyAction="http://tempuri.org/ILicensingServices/TWS_CreateUpdateContactResponse")]
        ZenvoTec.LicensingServices.CContact TWS_CreateUpdateContact(string token, ZenvoTec.LicensingServices.CContact contact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingServices/TWS_GetContactByName", ReplyAction="http://tempuri.org/ILicensingServices/TWS_GetContactByNameResponse")]
        ZenvoTec.LicensingServices.CContact TWS_GetContactByName(string token, string name);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicType", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    public enum LicType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StandAlone = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Server = 1,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SecType", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    public enum SecType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Welralin = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Telvirex = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WelralinVirtuel = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TelvirexVirtuel = 3,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UsrType", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    public enum UsrType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        admin = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        distrib = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        client = 2,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidType", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    public enum ValidType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        unlimited = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        one = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        two = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tree = 3,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Version", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    public enum Version : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        V3100 = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        V3200 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        V3300 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        V4100 = 3,
    }
}
