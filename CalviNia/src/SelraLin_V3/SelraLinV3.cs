#pragma warning disable 1591

namespace CalviNia.SelraLin_V3 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkVtiXml))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkAscotel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkSip))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkTrunkSip))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkMitai))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSmsProvider))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSetting))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CApplication))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CParameter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkVtiXmlMedia))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDeviceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDevice))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCallbackGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CImportUsersParameter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCompany))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDomain))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CMailServer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkCsta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDatabaseMain))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPersonalContact))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CContactsList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDatabaseEmbedded))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CUser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CAdminUser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCollaborationServer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CBotsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CEmailConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CScript))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPhoneQueue))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDialingPlanRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDialingPlan))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CIntercomGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CRccConnection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectoryServerA5000))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectoryServerIntelligate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkTelenor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLink))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCallbackGroupRule))]
    public abstract class ActiveRecordBase : ActiveRecordHooksBase {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDeviceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkVtiXmlMedia))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkVtiXml))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkAscotel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkSip))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkTrunkSip))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkMitai))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSmsProvider))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSetting))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CApplication))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CParameter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDevice))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCallbackGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CImportUsersParameter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCompany))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDomain))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CMailServer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkCsta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CUser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CAdminUser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCollaborationServer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CBotsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CEmailConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CScript))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPhoneQueue))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDialingPlanRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDialingPlan))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CIntercomGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CRccConnection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectoryServerA5000))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectoryServerIntelligate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkTelenor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLink))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCallbackGroupRule))]
    public abstract class CDatabaseEmbedded : ActiveRecordBase {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    public class CMailServer : CDatabaseEmbedded {
        
        private string guidField;
        
        private CDomain domainField;
        
        private string serverNameField;
        
        private EServerType serverTypeField;
        
        private int portField;
        
        private string msDomainField;
        
        private string loginField;
        
        private string pwdField;
        
        public string Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        public CDomain Domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
        
        public string ServerName {
            get {
                return this.serverNameField;
            }
            set {
                this.serverNameField = value;
            }
        }
        
        public EServerType ServerType {
            get {
                return this.serverTypeField;
            }
            set {
                this.serverTypeField = value;
            }
        }
        
        public int Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        public string MsDomain {
            get {
                return this.msDomainField;
            }
            set {
                this.msDomainField = value;
            }
        }
        
        public string Login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        public string Pwd {
            get {
                return this.pwdField;
            }
            set {
                this.pwdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    public class CDomain : CDatabaseEmbedded {
        
        private string guidField;
        
        private string nameField;
        
        private CCompany companyField;
        
        private string company_GuidField;
        
        public string Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public CCompany Company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        public string Company_Guid {
            get {
                return this.company_GuidField;
            }
            set {
                this.company_GuidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    public class CCompany : CDatabaseEmbedded {
        
        private string guidField;
        
        private string nameField;
        
        public string Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    public class CMiniTargetedParameter {
        
        private string guidField;
        
        private string whoField;
        
        private EGuidType whoTypeField;
        
        private string valueField;
        
        public string Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        public string Who {
            get {
                return this.whoField;
            }
            set {
                this.whoField = value;
            }
        }
        
        public EGuidType WhoType {
            get {
                return this.whoTypeField;
            }
            set {
                this.whoTypeField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    public class CContactsField {
        
        private string guidField;
        
        private string contactLastNameField;
        
        private string contactFirstNameField;
        
        private string companyField;
        
        private string dtmfContactLastNameField;
        
        private string dtmfContactFirstNameField;
        
        private string assistantPhoneField;
        
        private string assistantRedListField;
        
        private string standardPhoneField;
        
        private string standardRedListField;
        
        private string professionalPhoneField;
        
        private string professionalRedListField;
        
        private string gsmPhoneField;
        
        private string gsmRedListField;
        
        private string personalPhoneField;
        
        private string personalRedListField;
        
        private string mail1Field;
        
        private string mail2Field;
        
        private string urlField;
        
        private string private0Field;
        
        private string private1Field;
        
        private string private2Field;
        
        private string private3Field;
        
        private string private4Field;
        
        private string private5Field;
        
        private string private6Field;
        
        private string private7Field;
        
        private string private8Field;
        
        private string private9Field;
        
        private string userField;
        
        private string associatedDirectoryGuidField;
        
        private string tokenField;
        
        private bool normalizeNumberField;
        
        private bool invertNameField;
        
        private string directoryNameField;
        
        private string directoryGuidField;
        
        private string privateDisplay0Field;
        
        private string privateDisplay1Field;
        
        private string privateDisplay2Field;
        
        private string privateDisplay3Field;
        
        private string privateDisplay4Field;
        
        private string privateDisplay5Field;
        
        private string privateDisplay6Field;
        
        private string privateDisplay7Field;
        
        private string privateDisplay8Field;
        
        private string privateDisplay9Field;
        
        private string actionType0Field;
        
        private string actionType1Field;
        
        private string actionType2Field;
        
        private string actionType3Field;
        
        private string actionType4Field;
        
        private string actionType5Field;
        
        private string actionType6Field;
        
        private string actionType7Field;
        
        private string actionType8Field;
        
        private string actionType9Field;
        
        private string action0Field;
        
        private string action1Field;
        
        private string action2Field;
        
        private string action3Field;
        
        private string action4Field;
        
        private string action5Field;
        
        private string action6Field;
        
        private string action7Field;
        
        private string action8Field;
        
        private string action9Field;
        
        private string filterField;
        
        private int pageSizeField;
        
        private int sizeLimitField;
        
        public string Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        public string ContactLastName {
            get {
                return this.contactLastNameField;
            }
            set {
                this.contactLastNameField = value;
            }
        }
        
        public string ContactFirstName {
            get {
                return this.contactFirstNameField;
            }
            set {
                this.contactFirstNameField = value;
            }
        }
        
        public string Company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        public string DtmfContactLastName {
            get {
                return this.dtmfContactLastNameField;
            }
            set {
                this.dtmfContactLastNameField = value;
            }
        }
        
        public string DtmfContactFirstName {
            get {
                return this.dtmfContactFirstNameField;
            }
            set {
                this.dtmfContactFirstNameField = value;
            }
        }
        
        public string AssistantPhone {
            get {
                return this.assistantPhoneField;
            }
            set {
                this.assistantPhoneField = value;
            }
        }
        
        public string AssistantRedList {
            get {
                return this.assistantRedListField;
            }
            set {
                this.assistantRedListField = value;
            }
        }
        
        public string StandardPhone {
            get {
                return this.standardPhoneField;
            }
            set {
                this.standardPhoneField = value;
            }
        }
        
        public string StandardRedList {
            get {
                return this.standardRedListField;
            }
            set {
                this.standardRedListField = value;
            }
        }
        
        public string ProfessionalPhone {
            get {
                return this.professionalPhoneField;
            }
            set {
                this.professionalPhoneField = value;
            }
        }
        
        public string ProfessionalRedList {
            get {
                return this.professionalRedListField;
            }
            set {
                this.professionalRedListField = value;
            }
        }
        
        public string GsmPhone {
            get {
                return this.gsmPhoneField;
            }
            set {
                this.gsmPhoneField = value;
            }
        }
        
        public string GsmRedList {
            get {
                return this.gsmRedListField;
            }
            set {
                this.gsmRedListField = value;
            }
        }
        
        public string PersonalPhone {
            get {
                return this.personalPhoneField;
            }
            set {
                this.personalPhoneField = value;
            }
        }
        
        public string PersonalRedList {
            get {
                return this.personalRedListField;
            }
            set {
                this.personalRedListField = value;
            }
        }
        
        public string Mail1 {
            get {
                return this.mail1Field;
            }
            set {
                this.mail1Field = value;
            }
        }
        
        public string Mail2 {
            get {
                return this.mail2Field;
            }
            set {
                this.mail2Field = value;
            }
        }
        
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        public string Private0 {
            get {
                return this.private0Field;
            }
            set {
                this.private0Field = value;
            }
        }
        
        public string Private1 {
            get {
                return this.private1Field;
            }
            set {
                this.private1Field = value;
            }
        }
        
        public string Private2 {
            get {
                return this.private2Field;
            }
            set {
                this.private2Field = value;
            }
        }
        
        public string Private3 {
            get {
                return this.private3Field;
            }
            set {
                this.private3Field = value;
            }
        }
        
        public string Private4 {
            get {
                return this.private4Field;
            }
            set {
                this.private4Field = value;
            }
        }
        
        public string Private5 {
            get {
                return this.private5Field;
            }
            set {
                this.private5Field = value;
            }
        }
        
        public string Private6 {
            get {
                return this.private6Field;
            }
            set {
                this.private6Field = value;
            }
        }
        
        public string Private7 {
            get {
                return this.private7Field;
            }
            set {
                this.private7Field = value;
            }
        }
        
        public string Private8 {
            get {
                return this.private8Field;
            }
            set {
                this.private8Field = value;
            }
        }
        
        public string Private9 {
            get {
                return this.private9Field;
            }
            set {
                this.private9Field = value;
            }
        }
        
        public string User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        public string AssociatedDirectoryGuid {
            get {
                return this.associatedDirectoryGuidField;
            }
            set {
                this.associatedDirectoryGuidField = value;
            }
        }
        
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        
        public bool NormalizeNumber {
            get {
                return this.normalizeNumberField;
            }
            set {
                this.normalizeNumberField = value;
            }
        }
        
        public bool InvertName {
            get {
                return this.invertNameField;
            }
            set {
                this.invertNameField = value;
            }
        }
        
        public string DirectoryName {
            get {
                return this.directoryNameField;
            }
            set {
                this.directoryNameField = value;
            }
        }
        
        public string DirectoryGuid {
            get {
                return this.directoryGuidField;
            }
            set {
                this.directoryGuidField = value;
            }
        }
        
        public string PrivateDisplay0 {
            get {
                return this.privateDisplay0Field;
            }
            set {
                this.privateDisplay0Field = value;
            }
        }
        
        public string PrivateDisplay1 {
            get {
                return this.privateDisplay1Field;
            }
            set {
                this.privateDisplay1Field = value;
            }
        }
        
        public string PrivateDisplay2 {
            get {
                return this.privateDisplay2Field;
            }
            set {
                this.privateDisplay2Field = value;
            }
        }
        
        public string PrivateDisplay3 {
            get {
                return this.privateDisplay3Field;
            }
            set {
                this.privateDisplay3Field = value;
            }
        }
        
        public string PrivateDisplay4 {
            get {
                return this.privateDisplay4Field;
            }
            set {
                this.privateDisplay4Field = value;
            }
        }
        
        public string PrivateDisplay5 {
            get {
                return this.privateDisplay5Field;
            }
            set {
                this.privateDisplay5Field = value;
            }
        }
        
        public string PrivateDisplay6 {
            get {
                return this.privateDisplay6Field;
            }
            set {
                this.privateDisplay6Field = value;
            }
        }
        
        public string PrivateDisplay7 {
            get {
                return this.privateDisplay7Field;
            }
            set {
                this.privateDisplay7Field = value;
            }
        }
        
        public string PrivateDisplay8 {
            get {
                return this.privateDisplay8Field;
            }
            set {
                this.privateDisplay8Field = value;
            }
        }
        
        public string PrivateDisplay9 {
            get {
                return this.privateDisplay9Field;
            }
            set {
                this.privateDisplay9Field = value;
            }
        }
        
        public string ActionType0 {
            get {
                return this.actionType0Field;
            }
            set {
                this.actionType0Field = value;
            }
        }
        
        public string ActionType1 {
            get {
                return this.actionType1Field;
            }
            set {
                this.actionType1Field = value;
            }
        }
        
        public string ActionType2 {
            get {
                return this.actionType2Field;
            }
            set {
                this.actionType2Field = value;
            }
        }
        
        public string ActionType3 {
            get {
                return this.actionType3Field;
            }
            set {
                this.actionType3Field = value;
            }
        }
        
        public string ActionType4 {
            get {
                return this.actionType4Field;
            }
            set {
                this.actionType4Field = value;
            }
        }
        
        public string ActionType5 {
            get {
                return this.actionType5Field;
            }
            set {
                this.actionType5Field = value;
            }
        }
        
        public string ActionType6 {
            get {
                return this.actionType6Field;
            }
            set {
                this.actionType6Field = value;
            }
        }
        
        public string ActionType7 {
            get {
                return this.actionType7Field;
            }
            set {
                this.actionType7Field = value;
            }
        }
        
        public string ActionType8 {
            get {
                return this.actionType8Field;
            }
            set {
                this.actionType8Field = value;
            }
        }
        
        public string ActionType9 {
            get {
                return this.actionType9Field;
            }
            set {
                this.actionType9Field = value;
            }
        }
        
        public string Action0 {
            get {
                return this.action0Field;
            }
            set {
                this.action0Field = value;
            }
        }
        
        public string Action1 {
            get {
                return this.action1Field;
            }
            set {
                this.action1Field = value;
            }
        }
        
        public string Action2 {
            get {
                return this.action2Field;
            }
            set {
                this.action2Field = value;
            }
        }
        
        public string Action3 {
            get {
                return this.action3Field;
            }
            set {
                this.action3Field = value;
            }
        }
        
        public string Action4 {
            get {
                return this.action4Field;
            }
            set {
                this.action4Field = value;
            }
        }
        
        public string Action5 {
            get {
                return this.action5Field;
            }
            set {
                this.action5Field = value;
            }
        }
        
        public string Action6 {
            get {
                return this.action6Field;
            }
            set {
                this.action6Field = value;
            }
        }
        
        public string Action7 {
            get {
                return this.action7Field;
            }
            set {
                this.action7Field = value;
            }
        }
        
        public string Action8 {
            get {
                return this.action8Field;
            }
            set {
                this.action8Field = value;
            }
        }
        
        public string Action9 {
            get {
                return this.action9Field;
            }
            set {
                this.action9Field = value;
            }
        }
        
        public string Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        public int PageSize {
            get {
                return this.pageSizeField;
            }
            set {
                this.pageSizeField = value;
            }
        }
        
        public int SizeLimit {
            get {
                return this.sizeLimitField;
            }
            set {
                this.sizeLimitField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectoryConnector))]
    public abstract class CDirectoryGeneric {
        
        private CContactsField contactFieldField;
        
        private string connectionStringField;
        
        private string tableField;
        
        private string userField;
        
        private string passwordField;
        
        private string msDomainField;
        
        private bool isAllContactsField;
        
        private string hostField;
        
        private int portField;
        
        public CContactsField ContactField {
            get {
                return this.contactFieldField;
            }
            set {
                this.contactFieldField = value;
            }
        }
        
        public string ConnectionString {
            get {
                return this.connectionStringField;
            }
            set {
                this.connectionStringField = value;
            }
        }
        
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        public string User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public string MsDomain {
            get {
                return this.msDomainField;
            }
            set {
                this.msDomainField = value;
            }
        }
        
        public bool IsAllContacts {
            get {
                return this.isAllContactsField;
            }
            set {
                this.isAllContactsField = value;
            }
        }
        
        public string Host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        public int Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    public class CDirectoryConnector : CDirectoryGeneric {
        
        private int directoryPortField;
        
        private string directoryHostField;
        
        private string guidField;
        
        private EDirectoryType directoryTypeField;
        
        private EDirectoryServerType directoryServerTypeField;
        
        private string directoryNameField;
        
        private int directoryPriorityField;
        
        private string directoryLoginField;
        
        private string directoryPasswordField;
        
        private string directorySerializedField;
        
        private CDomain domainField;
        
        private string synchronisationTimesField;
        
        private int synchronisationTimespanField;
        
        public int DirectoryPort {
            get {
                return this.directoryPortField;
            }
            set {
                this.directoryPortField = value;
            }
        }
        
        public string DirectoryHost {
            get {
                return this.directoryHostField;
            }
            set {
                this.directoryHostField = value;
            }
        }
        
        public string Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        public EDirectoryType DirectoryType {
            get {
                return this.directoryTypeField;
            }
            set {
                this.directoryTypeField = value;
            }
        }
        
        public EDirectoryServerType DirectoryServerType {
            get {
                return this.directoryServerTypeField;
            }
            set {
                this.directoryServerTypeField = value;
            }
        }
        
        public string DirectoryName {
            get {
                return this.directoryNameField;
            }
            set {
                this.directoryNameField = value;
            }
        }
        
        public int DirectoryPriority {
            get {
                return this.directoryPriorityField;
            }
            set {
                this.directoryPriorityField = value;
            }
        }
        
        public string DirectoryLogin {
            get {
                return this.directoryLoginField;
            }
            set {
                this.directoryLoginField = value;
            }
        }
        
        public string DirectoryPassword {
            get {
                return this.directoryPasswordField;
            }
            set {
                this.directoryPasswordField = value;
            }
        }
        
        public string DirectorySerialized {
            get {
                return this.directorySerializedField;
            }
            set {
                this.directorySerializedField = value;
            }
        }
        
        public CDomain Domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
        
        public string SynchronisationTimes {
            get {
                return this.synchronisationTimesField;
            }
            set {
                this.synchronisationTimesField = value;
            }
        }
        
        public int SynchronisationTimespan {
            get {
                return this.synchronisationTimespanField;
            }
            set {
                this.synchronisationTimespanField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    public class CImportUsersOptions {
        
        private EUserImportOptions keyField;
        
        private string valueField;
        
        public EUserImportOptions Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPersonalContact))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CContactsList))]
    public abstract class CDatabaseMain : ActiveRecordBase {
    }
}

#pragma warning restore 1591
