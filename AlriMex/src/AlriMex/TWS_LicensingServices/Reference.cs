namespace AlriMex.TWS_LicensingServices {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CCertificationValidation", Namespace="http://schemas.datacontract.org/2004/07/TWS_LicensingServices")]
    [System.SerializableAttribute()]
    public class CCertificationValidation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string keyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string resultField;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;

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
        public string key {
            get {
                return this.keyField;
            }
            set {
                if ((object.ReferenceEquals(this.keyField, value) != true)) {
                    this.keyField = value;
                    this.RaisePropertyChanged("key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string result {
            get {
                return this.resultField;
            }
            set {
                if ((object.ReferenceEquals(this.resultField, value) != true)) {
                    this.resultField = value;
                    this.RaisePropertyChanged("result");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                } while ((handler != handler2));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                } while ((handler != handler2));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace AlriMex.TWS_LicensingServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LicensingServicesClient : System.ServiceModel.ClientBase<ILicensingServices>, ILicensingServices {
        public LicensingServicesClient() {
        }
        
        public LicensingServicesClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicensingServicesClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingServicesClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingServicesClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public AlriMex.TWS_LicensingServices.CUser TWS_CreateUpdateUser(string token, AlriMex.TWS_LicensingServices.CUser usr) {
            return base.Channel.TWS_CreateUpdateUser(token, usr);
        }
        
        public string TWS_LoginAsUser(string userName, string password) {
            return base.Channel.TWS_LoginAsUser(userName, password);
        }
        
        public AlriMex.TWS_LicensingServices.CCertificate TWS_CreateUpdateCertificate(string token, AlriMex.TWS_LicensingServices.CCertificate cert) {
            return base.Channel.TWS_CreateUpdateCertificate(token, cert);
        }
        
        public AlriMex.TWS_LicensingServices.CCertificate TWS_CreateUpdateCertificateByCdeRef(string token, string commandReference) {
            return base.Channel.TWS_CreateUpdateCertificateByCdeRef(token, commandReference);
        }
        
        public AlriMex.TWS_LicensingServices.CCertificate TWS_GetCertificateByCommandReference(string token, string commandReference) {
            return base.Channel.TWS_GetCertificateByCommandReference(token, commandReference);
        }
        
        public AlriMex.TWS_LicensingServices.CCertificate TWS_GetCertificateBySerialNumber(string token, string serialNumber) {
            return base.Channel.TWS_GetCertificateBySerialNumber(token, serialNumber);
        }
        
        public AlriMex.TWS_LicensingServices.CCertificationValidation TWS_RegisterApplication(string serialNumber, string commandRef, string machineId) {
            return base.Channel.TWS_RegisterApplication(serialNumber, commandRef, machineId);
        }
        
        public AlriMex.TWS_LicensingServices.CCertificationValidation TWS_UnRegisterApplication(string serialNumber, string commandRef, string machineId) {
            return base.Channel.TWS_UnRegisterApplication(serialNumber, commandRef, machineId);
        }
    }
}
