namespace ZenvoTec.ToolkitWebSvc {
    using System.Runtime.Serialization;
    using System;
    
    
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CGenericConnection", Namespace="http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CGenericConnection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [OptionalField()]
        private ZenvoTec.ToolkitWebSvc.CGenericUser genericForwardedUserField;
        
        [OptionalField()]
        private ZenvoTec.ToolkitWebSvc.CGenericUser genericLastRedirectedUserField;
        
        [OptionalField()]
        private ZenvoTec.ToolkitWebSvc.CGenericUser[] m_UsersField;
        
        [OptionalField()]
        private ZenvoTec.ToolkitWebSvc.CCallAction m_callActionField;
        
        [OptionalField()]
        private string m_callLogIdField;

        [OptionalField()]
        private string m_callLogIdRoot2Field;

        [OptionalField()]
        private string m_ccoIdField;
        
        [OptionalField()]
        private TWS_Constants.EConnectionDirection m_connectionDirectionField;
        
        [OptionalField()]
        private string m_connectionIdField;
        
        [OptionalField()]
        private TWS_Constants.EStateReason m_currentReasonField;
        
        [OptionalField()]
        private TWS_Constants.EConnectionState m_currentStateField;
        
        [OptionalField()]
        private string m_deviceNumberField;
        
        [OptionalField()]
        private string m_domainGuidField;
        
        [OptionalField()]
        private string m_domainNameField;
        
        [OptionalField()]
        private TWS_Constants.EEventReason m_eventReasonField;
        
        [OptionalField()]
        private TWS_Constants.EMediaType m_mediaTypeField;
        
        [OptionalField()]
        private string m_queueGuidField;
        
        [OptionalField()]
        private System.DateTime m_timeEndField;
        
        [OptionalField()]
        private System.DateTime m_timeStartField;

        [OptionalField()]
        private System.DateTime m_timeStart1Field;
        
        [OptionalField()]
        private string m_userGuidField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute()]
        public ZenvoTec.ToolkitWebSvc.CGenericUser genericForwardedUser {
            get {
                return this.genericForwardedUserField;
            }
            set {
                if ((object.ReferenceEquals(this.genericForwardedUserField, value) != true)) {
                    this.genericForwardedUserField = value;
                    this.RaisePropertyChanged("genericForwardedUser");
                }
            }
        }
        
        [DataMemberAttribute()]
        public ZenvoTec.ToolkitWebSvc.CGenericUser genericLastRedirectedUser {
            get {
                return this.genericLastRedirectedUserField;
            }
            set {
                if ((object.ReferenceEquals(this.genericLastRedirectedUserField, value) != true)) {
                    this.genericLastRedirectedUserField = value;
                    this.RaisePropertyChanged("genericLastRedirectedUser");
                }
            }
        }
        
        [DataMemberAttribute()]
        public ZenvoTec.ToolkitWebSvc.CGenericUser[] m_Users {
            get {
                return this.m_UsersField;
            }
            set {
                if ((object.ReferenceEquals(this.m_UsersField, value) != true)) {
                    this.m_UsersField = value;
                    this.RaisePropertyChanged("m_Users");
                }
            }
        }
        
        [DataMemberAttribute()]
        public ZenvoTec.ToolkitWebSvc.CCallAction m_callAction {
            get {
                return this.m_callActionField;
            }
            set {
                if ((object.ReferenceEquals(this.m_callActionField, value) != true)) {
                    this.m_callActionField = value;
                    this.RaisePropertyChanged("m_callAction");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string m_callLogId {
            get {
                return this.m_callLogIdField;
            }
            set {
                if ((object.ReferenceEquals(this.m_callLogIdField, value) != true)) {
                    this.m_callLogIdField = value;
                    this.RaisePropertyChanged("m_callLogId");
                }
            }
        }

        [DataMemberAttribute()]
        public string m_callLogIdRoot2 {
            get {
                return this.m_callLogIdRoot2Field;
            }
            set {
                if ((object.ReferenceEquals(this.m_callLogIdRoot2Field, value) != true)) {
                    this.m_callLogIdRoot2Field = value;
                    this.RaisePropertyChanged("m_callLogIdRoot2");
                }
            }
        }

        [DataMemberAttribute()]
        public string m_ccoId {
            get {
                return this.m_ccoIdField;
            }
            set {
                if ((object.ReferenceEquals(this.m_ccoIdField, value) != true)) {
                    this.m_ccoIdField = value;
                    this.RaisePropertyChanged("m_ccoId");
                }
            }
        }
        
        [DataMemberAttribute()]
        public TWS_Constants.EConnectionDirection m_connectionDirection {
            get {
                return this.m_connectionDirectionField;
            }
            set {
                if ((this.m_connectionDirectionField.Equals(value) != true)) {
                    this.m_connectionDirectionField = value;
                    this.RaisePropertyChanged("m_connectionDirection");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string m_connectionId {
            get {
                return this.m_connectionIdField;
            }
            set {
                if ((object.ReferenceEquals(this.m_connectionIdField, value) != true)) {
                    this.m_connectionIdField = value;
                    this.RaisePropertyChanged("m_connectionId");
                }
            }
        }
        
        [DataMemberAttribute()]
        public TWS_Constants.EStateReason m_currentReason {
            get {
                return this.m_currentReasonField;
            }
            set {
                if ((this.m_currentReasonField.Equals(value) != true)) {
                    this.m_currentReasonField = value;
                    this.RaisePropertyChanged("m_currentReason");
                }
            }
        }
        
        [DataMemberAttribute()]
        public TWS_Constants.EConnectionState m_currentState {
            get {
                return this.m_currentStateField;
            }
            set {
                if ((this.m_currentStateField.Equals(value) != true)) {
                    this.m_currentStateField = value;
                    this.RaisePropertyChanged("m_currentState");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string m_deviceNumber {
            get {
                return this.m_deviceNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.m_deviceNumberField, value) != true)) {
                    this.m_deviceNumberField = value;
                    this.RaisePropertyChanged("m_deviceNumber");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string m_domainGuid {
            get {
                return this.m_domainGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.m_domainGuidField, value) != true)) {
                    this.m_domainGuidField = value;
                    this.RaisePropertyChanged("m_domainGuid");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string m_domainName {
            get {
                return this.m_domainNameField;
            }
            set {
                if ((object.ReferenceEquals(this.m_domainNameField, value) != true)) {
                    this.m_domainNameField = value;
                    this.RaisePropertyChanged("m_domainName");
                }
            }
        }
        
        [DataMemberAttribute()]
        public TWS_Constants.EEventReason m_eventReason {
            get {
                return this.m_eventReasonField;
            }
            set {
                if ((this.m_eventReasonField.Equals(value) != true)) {
                    this.m_eventReasonField = value;
                    this.RaisePropertyChanged("m_eventReason");
                }
            }
        }
        
        [DataMemberAttribute()]
        public TWS_Constants.EMediaType m_mediaType {
            get {
                return this.m_mediaTypeField;
            }
            set {
                if ((this.m_mediaTypeField.Equals(value) != true)) {
                    this.m_mediaTypeField = value;
                    this.RaisePropertyChanged("m_mediaType");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string m_queueGuid {
            get {
                return this.m_queueGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.m_queueGuidField, value) != true)) {
                    this.m_queueGuidField = value;
                    this.RaisePropertyChanged("m_queueGuid");
                }
            }
        }
        
        [DataMemberAttribute()]
        public System.DateTime m_timeEnd {
            get {
                return this.m_timeEndField;
            }
            set {
                if ((this.m_timeEndField.Equals(value) != true)) {
                    this.m_timeEndField = value;
                    this.RaisePropertyChanged("m_timeEnd");
                }
            }
        }
        
        [DataMemberAttribute()]
        public System.DateTime m_timeStart {
            get {
                return this.m_timeStartField;
            }
            set {
                if ((this.m_timeStartField.Equals(value) != true)) {
                    this.m_timeStartField = value;
                    this.RaisePropertyChanged("m_timeStart");
                }
            }
        }

        [DataMemberAttribute()]
        public System.DateTime m_timeStart1 {
            get {
                return this.m_timeStart1Field;
            }
            set {
                if ((this.m_timeStart1Field.Equals(value) != true)) {
                    this.m_timeStart1Field = value;
                    this.RaisePropertyChanged("m_timeStart1");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string m_userGuid {
            get {
                return this.m_userGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.m_userGuidField, value) != true)) {
                    this.m_userGuidField = value;
                    this.RaisePropertyChanged("m_userGuid");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [Serializable]
    [DataContractAttribute(Name="CGenericUser", Namespace="http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CGenericUser : TWS_Database.CContact, System.Runtime.Serialization.IExtensibleDataObject {

        [NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField()]
        private string m_UserDisplayField;

        [OptionalField()]
        private string m_UserInfoDisplayField;

        [OptionalField()]
        private TWS_Constants.EConnectionDirection m_connectionDirectionField;

        [OptionalField()]
        private string m_publicUserNumberField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public string m_UserDisplay {
            get {
                return this.m_UserDisplayField;
            }
            set {
                this.m_UserDisplayField = value;
            }
        }

        [DataMemberAttribute()]
        public string m_UserInfoDisplay {
            get {
                return this.m_UserInfoDisplayField;
            }
            set {
                this.m_UserInfoDisplayField = value;
            }
        }

        [DataMemberAttribute()]
        public TWS_Constants.EConnectionDirection m_connectionDirection {
            get {
                return this.m_connectionDirectionField;
            }
            set {
                this.m_connectionDirectionField = value;
            }
        }

        [DataMemberAttribute()]
        public string m_publicUserNumber {
            get {
                return this.m_publicUserNumberField;
            }
            set {
                this.m_publicUserNumberField = value;
            }
        }
    }

    [Serializable]
    [DataContractAttribute(Name="CCallAction", Namespace="http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CCallAction : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [OptionalField()]
        private bool AnswerField;
        
        [OptionalField()]
        private bool AnswerWithVideoField;
        
        [OptionalField()]
        private bool CallbackField;
        
        [OptionalField()]
        private bool ConferenceField;
        
        [OptionalField()]
        private bool DivertCallField;
        
        [OptionalField()]
        private bool DropConferenceField;
        
        [OptionalField()]
        private bool HoldField;
        
        [OptionalField()]
        private bool HoldConferenceField;
        
        [OptionalField()]
        private bool RecoverField;
        
        [OptionalField()]
        private bool ReleaseField;
        
        [OptionalField()]
        private bool SingleStepTransferField;
        
        [OptionalField()]
        private bool SwapholdField;
        
        [OptionalField()]
        private bool TransferField;
        
        [OptionalField()]
        private bool UnHoldField;
        
        [OptionalField()]
        private bool UnholdConferenceField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute()]
        public bool Answer {
            get {
                return this.AnswerField;
            }
            set {
                if ((this.AnswerField.Equals(value) != true)) {
                    this.AnswerField = value;
                    this.RaisePropertyChanged("Answer");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool AnswerWithVideo {
            get {
                return this.AnswerWithVideoField;
            }
            set {
                if ((this.AnswerWithVideoField.Equals(value) != true)) {
                    this.AnswerWithVideoField = value;
                    this.RaisePropertyChanged("AnswerWithVideo");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool Callback {
            get {
                return this.CallbackField;
            }
            set {
                if ((this.CallbackField.Equals(value) != true)) {
                    this.CallbackField = value;
                    this.RaisePropertyChanged("Callback");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool Conference {
            get {
                return this.ConferenceField;
            }
            set {
                if ((this.ConferenceField.Equals(value) != true)) {
                    this.ConferenceField = value;
                    this.RaisePropertyChanged("Conference");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool DivertCall {
            get {
                return this.DivertCallField;
            }
            set {
                if ((this.DivertCallField.Equals(value) != true)) {
                    this.DivertCallField = value;
                    this.RaisePropertyChanged("DivertCall");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool DropConference {
            get {
                return this.DropConferenceField;
            }
            set {
                if ((this.DropConferenceField.Equals(value) != true)) {
                    this.DropConferenceField = value;
                    this.RaisePropertyChanged("DropConference");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool Hold {
            get {
                return this.HoldField;
            }
            set {
                if ((this.HoldField.Equals(value) != true)) {
                    this.HoldField = value;
                    this.RaisePropertyChanged("Hold");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool HoldConference {
            get {
                return this.HoldConferenceField;
            }
            set {
                if ((this.HoldConferenceField.Equals(value) != true)) {
                    this.HoldConferenceField = value;
                    this.RaisePropertyChanged("HoldConference");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool Recover {
            get {
                return this.RecoverField;
            }
            set {
                if ((this.RecoverField.Equals(value) != true)) {
                    this.RecoverField = value;
                    this.RaisePropertyChanged("Recover");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool Release {
            get {
                return this.ReleaseField;
            }
            set {
                if ((this.ReleaseField.Equals(value) != true)) {
                    this.ReleaseField = value;
                    this.RaisePropertyChanged("Release");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool SingleStepTransfer {
            get {
                return this.SingleStepTransferField;
            }
            set {
                if ((this.SingleStepTransferField.Equals(value) != true)) {
                    this.SingleStepTransferField = value;
                    this.RaisePropertyChanged("SingleStepTransfer");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool Swaphold {
            get {
                return this.SwapholdField;
            }
            set {
                if ((this.SwapholdField.Equals(value) != true)) {
                    this.SwapholdField = value;
                    this.RaisePropertyChanged("Swaphold");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool Transfer {
            get {
                return this.TransferField;
            }
            set {
                if ((this.TransferField.Equals(value) != true)) {
                    this.TransferField = value;
                    this.RaisePropertyChanged("Transfer");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool UnHold {
            get {
                return this.UnHoldField;
            }
            set {
                if ((this.UnHoldField.Equals(value) != true)) {
                    this.UnHoldField = value;
                    this.RaisePropertyChanged("UnHold");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool UnholdConference {
            get {
                return this.UnholdConferenceField;
            }
            set {
                if ((this.UnholdConferenceField.Equals(value) != true)) {
                    this.UnholdConferenceField = value;
                    this.RaisePropertyChanged("UnholdConference");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [DataContractAttribute(Name="CGenericQueueConnection", Namespace="http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CGenericQueueConnection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ZenvoTec.ToolkitWebSvc.CGenericUser genericForwardedUserField;
        
        private ZenvoTec.ToolkitWebSvc.CGenericUser genericLastRedirectedUserField;
        
        private ZenvoTec.ToolkitWebSvc.CGenericUser m_UsersField;
        
        private string m_callLogIdField;
        
        private string m_connectionIdField;
        
        private TWS_Constants.EStateReason m_currentReasonField;
        
        private TWS_Constants.EConnectionState m_currentStateField;
        
        private string m_deviceNumberField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public ZenvoTec.ToolkitWebSvc.CGenericUser genericForwardedUser {
            get {
                return this.genericForwardedUserField;
            }
            set {
                if ((object.ReferenceEquals(this.genericForwardedUserField, value) != true)) {
                    this.genericForwardedUserField = value;
                    this.RaisePropertyChanged("genericForwardedUser");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public ZenvoTec.ToolkitWebSvc.CGenericUser genericLastRedirectedUser {
            get {
                return this.genericLastRedirectedUserField;
            }
            set {
                if ((object.ReferenceEquals(this.genericLastRedirectedUserField, value) != true)) {
                    this.genericLastRedirectedUserField = value;
                    this.RaisePropertyChanged("genericLastRedirectedUser");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public ZenvoTec.ToolkitWebSvc.CGenericUser m_Users {
            get {
                return this.m_UsersField;
            }
            set {
                if ((object.ReferenceEquals(this.m_UsersField, value) != true)) {
                    this.m_UsersField = value;
                    this.RaisePropertyChanged("m_Users");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public string m_callLogId {
            get {
                return this.m_callLogIdField;
            }
            set {
                if ((object.ReferenceEquals(this.m_callLogIdField, value) != true)) {
                    this.m_callLogIdField = value;
                    this.RaisePropertyChanged("m_callLogId");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public string m_connectionId {
            get {
                return this.m_connectionIdField;
            }
            set {
                if ((object.ReferenceEquals(this.m_connectionIdField, value) != true)) {
                    this.m_connectionIdField = value;
                    this.RaisePropertyChanged("m_connectionId");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public TWS_Constants.EStateReason m_currentReason {
            get {
                return this.m_currentReasonField;
            }
            set {
                if ((this.m_currentReasonField.Equals(value) != true)) {
                    this.m_currentReasonField = value;
                    this.RaisePropertyChanged("m_currentReason");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public TWS_Constants.EConnectionState m_currentState {
            get {
                return this.m_currentStateField;
            }
            set {
                if ((this.m_currentStateField.Equals(value) != true)) {
                    this.m_currentStateField = value;
                    this.RaisePropertyChanged("m_currentState");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public string m_deviceNumber {
            get {
                return this.m_deviceNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.m_deviceNumberField, value) != true)) {
                    this.m_deviceNumberField = value;
                    this.RaisePropertyChanged("m_deviceNumber");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
