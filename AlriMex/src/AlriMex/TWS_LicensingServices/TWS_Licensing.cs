namespace AlriMex.TWS_LicensingServices {
    using System.Runtime.Serialization;
    using System;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CCertificate", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CCertificate : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AllowedClientField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CdeDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CdeType CdeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CommandReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DongleIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LicType LicTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CApplicationLicense[] LicenseListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> MaintenanceDateEndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> MaintenanceDateStartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] RegisteredIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RegistredClientField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResellerIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SecType SecTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerialNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ValidType ValidTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ValidityDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VarIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Version VersionField;
        
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AllowedClient {
            get {
                return this.AllowedClientField;
            }
            set {
                if ((this.AllowedClientField.Equals(value) != true)) {
                    this.AllowedClientField = value;
                    this.RaisePropertyChanged("AllowedClient");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> CdeDate {
            get {
                return this.CdeDateField;
            }
            set {
                if ((this.CdeDateField.Equals(value) != true)) {
                    this.CdeDateField = value;
                    this.RaisePropertyChanged("CdeDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CdeType CdeType {
            get {
                return this.CdeTypeField;
            }
            set {
                if ((this.CdeTypeField.Equals(value) != true)) {
                    this.CdeTypeField = value;
                    this.RaisePropertyChanged("CdeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientId {
            get {
                return this.ClientIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientIdField, value) != true)) {
                    this.ClientIdField = value;
                    this.RaisePropertyChanged("ClientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CommandReference {
            get {
                return this.CommandReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.CommandReferenceField, value) != true)) {
                    this.CommandReferenceField = value;
                    this.RaisePropertyChanged("CommandReference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DongleId {
            get {
                return this.DongleIdField;
            }
            set {
                if ((object.ReferenceEquals(this.DongleIdField, value) != true)) {
                    this.DongleIdField = value;
                    this.RaisePropertyChanged("DongleId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LicType LicType {
            get {
                return this.LicTypeField;
            }
            set {
                if ((this.LicTypeField.Equals(value) != true)) {
                    this.LicTypeField = value;
                    this.RaisePropertyChanged("LicType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CApplicationLicense[] LicenseList {
            get {
                return this.LicenseListField;
            }
            set {
                if ((object.ReferenceEquals(this.LicenseListField, value) != true)) {
                    this.LicenseListField = value;
                    this.RaisePropertyChanged("LicenseList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaintenanceDateEnd {
            get {
                return this.MaintenanceDateEndField;
            }
            set {
                if ((this.MaintenanceDateEndField.Equals(value) != true)) {
                    this.MaintenanceDateEndField = value;
                    this.RaisePropertyChanged("MaintenanceDateEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaintenanceDateStart {
            get {
                return this.MaintenanceDateStartField;
            }
            set {
                if ((this.MaintenanceDateStartField.Equals(value) != true)) {
                    this.MaintenanceDateStartField = value;
                    this.RaisePropertyChanged("MaintenanceDateStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] RegisteredId {
            get {
                return this.RegisteredIdField;
            }
            set {
                if ((object.ReferenceEquals(this.RegisteredIdField, value) != true)) {
                    this.RegisteredIdField = value;
                    this.RaisePropertyChanged("RegisteredId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RegistredClient {
            get {
                return this.RegistredClientField;
            }
            set {
                if ((this.RegistredClientField.Equals(value) != true)) {
                    this.RegistredClientField = value;
                    this.RaisePropertyChanged("RegistredClient");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ResellerId {
            get {
                return this.ResellerIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ResellerIdField, value) != true)) {
                    this.ResellerIdField = value;
                    this.RaisePropertyChanged("ResellerId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SecType SecType {
            get {
                return this.SecTypeField;
            }
            set {
                if ((this.SecTypeField.Equals(value) != true)) {
                    this.SecTypeField = value;
                    this.RaisePropertyChanged("SecType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SerialNumber {
            get {
                return this.SerialNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.SerialNumberField, value) != true)) {
                    this.SerialNumberField = value;
                    this.RaisePropertyChanged("SerialNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ValidType ValidType {
            get {
                return this.ValidTypeField;
            }
            set {
                if ((this.ValidTypeField.Equals(value) != true)) {
                    this.ValidTypeField = value;
                    this.RaisePropertyChanged("ValidType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ValidityDate {
            get {
                return this.ValidityDateField;
            }
            set {
                if ((this.ValidityDateField.Equals(value) != true)) {
                    this.ValidityDateField = value;
                    this.RaisePropertyChanged("ValidityDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VarId {
            get {
                return this.VarIdField;
            }
            set {
                if ((object.ReferenceEquals(this.VarIdField, value) != true)) {
                    this.VarIdField = value;
                    this.RaisePropertyChanged("VarId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Version Version {
            get {
                return this.VersionField;
            }
            set {
                if ((this.VersionField.Equals(value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CApplicationLicense", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CApplicationLicense : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AllowedClientField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RegistredClientField;
        
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AllowedClient {
            get {
                return this.AllowedClientField;
            }
            set {
                if ((this.AllowedClientField.Equals(value) != true)) {
                    this.AllowedClientField = value;
                    this.RaisePropertyChanged("AllowedClient");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RegistredClient {
            get {
                return this.RegistredClientField;
            }
            set {
                if ((this.RegistredClientField.Equals(value) != true)) {
                    this.RegistredClientField = value;
                    this.RaisePropertyChanged("RegistredClient");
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
