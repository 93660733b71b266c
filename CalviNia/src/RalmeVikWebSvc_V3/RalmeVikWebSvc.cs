namespace CalviNia.RalmeVikWebSvc_V3 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1"), System.Diagnostics.DebuggerStepThroughAttribute(), System.ComponentModel.DesignerCategoryAttribute("code"), System.Web.Services.WebServiceBindingAttribute(Name="RalmeVikWebSvcSoap", Namespace="http://telvirex.fr/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActiveRecordHooksBase))]
    public class RalmeVikWebSvc : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback TWS_GetUserProfileByTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetUserCultureOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetUserDeviceNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetDevicePasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetVoiceMailPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetMiniUserByUserGuidOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateContactsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetContactsListsByUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetContactsListsByGuidOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetContactsListsNameByUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetPublicContactsListsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SubscribeToPublicContactsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_RenameContactsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_RenamePersonalContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetDefaultPhoneTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_MovePersonalContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetContactsListPublicOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetContactsListsPositionOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetPersonalContactsPositionOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_AddPersonalContactToContactsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeletePersonalContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteContactsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_HideOrShowContactsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetParameterValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetParametersByUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetParameterValueToUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetParametersValuesToUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetCurrentDevicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetActiveCurrentDeviceNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateOrUpdateCurrentDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_SetActiveCurrentDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteCurrentDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_GetForwardsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_CreateOrUpdateForwardOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_DeleteForwardOperationCompleted;
        
        private System.Threading.SendOrPostCallback TWS_InitializeVideoChatSessionOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public RalmeVikWebSvc() {
            this.Url = global::CalviNia.Properties.Settings.Default.CalviNia_RalmeVikWebSvc_V3_RalmeVikWebSvc;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event TWS_GetUserProfileByTokenCompletedEventHandler TWS_GetUserProfileByTokenCompleted;
        
        public event TWS_SetUserCultureCompletedEventHandler TWS_SetUserCultureCompleted;
        
        public event TWS_SetUserDeviceNumberCompletedEventHandler TWS_SetUserDeviceNumberCompleted;
        
        public event TWS_SetDevicePasswordCompletedEventHandler TWS_SetDevicePasswordCompleted;
        
        public event TWS_SetVoiceMailPasswordCompletedEventHandler TWS_SetVoiceMailPasswordCompleted;
        
        public event TWS_GetMiniUserByUserGuidCompletedEventHandler TWS_GetMiniUserByUserGuidCompleted;
        
        public event TWS_CreateContactsListCompletedEventHandler TWS_CreateContactsListCompleted;
        
        public event TWS_GetContactsListsByUserCompletedEventHandler TWS_GetContactsListsByUserCompleted;
        
        public event TWS_GetContactsListsByGuidCompletedEventHandler TWS_GetContactsListsByGuidCompleted;
        
        public event TWS_GetContactsListsNameByUserCompletedEventHandler TWS_GetContactsListsNameByUserCompleted;
        
        public event TWS_GetPublicContactsListsCompletedEventHandler TWS_GetPublicContactsListsCompleted;
        
        public event TWS_SubscribeToPublicContactsListCompletedEventHandler TWS_SubscribeToPublicContactsListCompleted;
        
        public event TWS_RenameContactsListCompletedEventHandler TWS_RenameContactsListCompleted;
        
        public event TWS_RenamePersonalContactCompletedEventHandler TWS_RenamePersonalContactCompleted;
        
        public event TWS_SetDefaultPhoneTypeCompletedEventHandler TWS_SetDefaultPhoneTypeCompleted;
        
        public event TWS_MovePersonalContactCompletedEventHandler TWS_MovePersonalContactCompleted;
        
        public event TWS_SetContactsListPublicCompletedEventHandler TWS_SetContactsListPublicCompleted;
        
        public event TWS_SetContactsListsPositionCompletedEventHandler TWS_SetContactsListsPositionCompleted;
        
        public event TWS_SetPersonalContactsPositionCompletedEventHandler TWS_SetPersonalContactsPositionCompleted;
        
        public event TWS_AddPersonalContactToContactsListCompletedEventHandler TWS_AddPersonalContactToContactsListCompleted;
        
        public event TWS_DeletePersonalContactCompletedEventHandler TWS_DeletePersonalContactCompleted;
        
        public event TWS_DeleteContactsListCompletedEventHandler TWS_DeleteContactsListCompleted;
        
        public event TWS_HideOrShowContactsListCompletedEventHandler TWS_HideOrShowContactsListCompleted;
        
        public event TWS_GetParameterValueCompletedEventHandler TWS_GetParameterValueCompleted;
        
        public event TWS_GetParametersByUserCompletedEventHandler TWS_GetParametersByUserCompleted;
        
        public event TWS_SetParameterValueToUserCompletedEventHandler TWS_SetParameterValueToUserCompleted;
        
        public event TWS_SetParametersValuesToUserCompletedEventHandler TWS_SetParametersValuesToUserCompleted;
        
        public event TWS_GetCurrentDevicesCompletedEventHandler TWS_GetCurrentDevicesCompleted;
        
        public event TWS_GetActiveCurrentDeviceNumberCompletedEventHandler TWS_GetActiveCurrentDeviceNumberCompleted;
        
        public event TWS_CreateOrUpdateCurrentDeviceCompletedEventHandler TWS_CreateOrUpdateCurrentDeviceCompleted;
        
        public event TWS_SetActiveCurrentDeviceCompletedEventHandler TWS_SetActiveCurrentDeviceCompleted;
        
        public event TWS_DeleteCurrentDeviceCompletedEventHandler TWS_DeleteCurrentDeviceCompleted;
        
        public event TWS_GetForwardsCompletedEventHandler TWS_GetForwardsCompleted;
        
        public event TWS_CreateOrUpdateForwardCompletedEventHandler TWS_CreateOrUpdateForwardCompleted;
        
        public event TWS_DeleteForwardCompletedEventHandler TWS_DeleteForwardCompleted;
        
        public event TWS_InitializeVideoChatSessionCompletedEventHandler TWS_InitializeVideoChatSessionCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetUserProfileByToken", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CUserProfile TWS_GetUserProfileByToken(string guidToken) {
            object[] results = this.Invoke("TWS_GetUserProfileByToken", new object[] {
                        guidToken});
            return ((CUserProfile)(results[0]));
        }
        
        public void TWS_GetUserProfileByTokenAsync(string guidToken) {
            this.TWS_GetUserProfileByTokenAsync(guidToken, null);
        }
        
        public void TWS_GetUserProfileByTokenAsync(string guidToken, object userState) {
            if ((this.TWS_GetUserProfileByTokenOperationCompleted == null)) {
                this.TWS_GetUserProfileByTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetUserProfileByTokenOperationCompleted);
            }
            this.InvokeAsync("TWS_GetUserProfileByToken", new object[] {
                        guidToken}, this.TWS_GetUserProfileByTokenOperationCompleted, userState);
        }
        
        private void OnTWS_GetUserProfileByTokenOperationCompleted(object arg) {
            if ((this.TWS_GetUserProfileByTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetUserProfileByTokenCompleted(this, new TWS_GetUserProfileByTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetUserCulture", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetUserCulture(string guidToken, string newCulture) {
            object[] results = this.Invoke("TWS_SetUserCulture", new object[] {
                        guidToken,
                        newCulture});
            return ((int)(results[0]));
        }
        
        public void TWS_SetUserCultureAsync(string guidToken, string newCulture) {
            this.TWS_SetUserCultureAsync(guidToken, newCulture, null);
        }
        
        public void TWS_SetUserCultureAsync(string guidToken, string newCulture, object userState) {
            if ((this.TWS_SetUserCultureOperationCompleted == null)) {
                this.TWS_SetUserCultureOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetUserCultureOperationCompleted);
            }
            this.InvokeAsync("TWS_SetUserCulture", new object[] {
                        guidToken,
                        newCulture}, this.TWS_SetUserCultureOperationCompleted, userState);
        }
        
        private void OnTWS_SetUserCultureOperationCompleted(object arg) {
            if ((this.TWS_SetUserCultureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetUserCultureCompleted(this, new TWS_SetUserCultureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetUserDeviceNumber", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetUserDeviceNumber(string guidToken, string deviceNumber, string devicePassword) {
            object[] results = this.Invoke("TWS_SetUserDeviceNumber", new object[] {
                        guidToken,
                        deviceNumber,
                        devicePassword});
            return ((int)(results[0]));
        }
        
        public void TWS_SetUserDeviceNumberAsync(string guidToken, string deviceNumber, string devicePassword) {
            this.TWS_SetUserDeviceNumberAsync(guidToken, deviceNumber, devicePassword, null);
        }
        
        public void TWS_SetUserDeviceNumberAsync(string guidToken, string deviceNumber, string devicePassword, object userState) {
            if ((this.TWS_SetUserDeviceNumberOperationCompleted == null)) {
                this.TWS_SetUserDeviceNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetUserDeviceNumberOperationCompleted);
            }
            this.InvokeAsync("TWS_SetUserDeviceNumber", new object[] {
                        guidToken,
                        deviceNumber,
                        devicePassword}, this.TWS_SetUserDeviceNumberOperationCompleted, userState);
        }
        
        private void OnTWS_SetUserDeviceNumberOperationCompleted(object arg) {
            if ((this.TWS_SetUserDeviceNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetUserDeviceNumberCompleted(this, new TWS_SetUserDeviceNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetDevicePassword", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetDevicePassword(string guidDevice, string newPassword) {
            object[] results = this.Invoke("TWS_SetDevicePassword", new object[] {
                        guidDevice,
                        newPassword});
            return ((int)(results[0]));
        }
        
        public void TWS_SetDevicePasswordAsync(string guidDevice, string newPassword) {
            this.TWS_SetDevicePasswordAsync(guidDevice, newPassword, null);
        }
        
        public void TWS_SetDevicePasswordAsync(string guidDevice, string newPassword, object userState) {
            if ((this.TWS_SetDevicePasswordOperationCompleted == null)) {
                this.TWS_SetDevicePasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetDevicePasswordOperationCompleted);
            }
            this.InvokeAsync("TWS_SetDevicePassword", new object[] {
                        guidDevice,
                        newPassword}, this.TWS_SetDevicePasswordOperationCompleted, userState);
        }
        
        private void OnTWS_SetDevicePasswordOperationCompleted(object arg) {
            if ((this.TWS_SetDevicePasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetDevicePasswordCompleted(this, new TWS_SetDevicePasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetVoiceMailPassword", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetVoiceMailPassword(string guidToken, string newPassword) {
            object[] results = this.Invoke("TWS_SetVoiceMailPassword", new object[] {
                        guidToken,
                        newPassword});
            return ((int)(results[0]));
        }
        
        public void TWS_SetVoiceMailPasswordAsync(string guidToken, string newPassword) {
            this.TWS_SetVoiceMailPasswordAsync(guidToken, newPassword, null);
        }
        
        public void TWS_SetVoiceMailPasswordAsync(string guidToken, string newPassword, object userState) {
            if ((this.TWS_SetVoiceMailPasswordOperationCompleted == null)) {
                this.TWS_SetVoiceMailPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetVoiceMailPasswordOperationCompleted);
            }
            this.InvokeAsync("TWS_SetVoiceMailPassword", new object[] {
                        guidToken,
                        newPassword}, this.TWS_SetVoiceMailPasswordOperationCompleted, userState);
        }
        
        private void OnTWS_SetVoiceMailPasswordOperationCompleted(object arg) {
            if ((this.TWS_SetVoiceMailPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetVoiceMailPasswordCompleted(this, new TWS_SetVoiceMailPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetMiniUserByUserGuid", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMiniUser TWS_GetMiniUserByUserGuid(string guidUser) {
            object[] results = this.Invoke("TWS_GetMiniUserByUserGuid", new object[] {
                        guidUser});
            return ((CMiniUser)(results[0]));
        }
        
        public void TWS_GetMiniUserByUserGuidAsync(string guidUser) {
            this.TWS_GetMiniUserByUserGuidAsync(guidUser, null);
        }
        
        public void TWS_GetMiniUserByUserGuidAsync(string guidUser, object userState) {
            if ((this.TWS_GetMiniUserByUserGuidOperationCompleted == null)) {
                this.TWS_GetMiniUserByUserGuidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetMiniUserByUserGuidOperationCompleted);
            }
            this.InvokeAsync("TWS_GetMiniUserByUserGuid", new object[] {
                        guidUser}, this.TWS_GetMiniUserByUserGuidOperationCompleted, userState);
        }
        
        private void OnTWS_GetMiniUserByUserGuidOperationCompleted(object arg) {
            if ((this.TWS_GetMiniUserByUserGuidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetMiniUserByUserGuidCompleted(this, new TWS_GetMiniUserByUserGuidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_CreateContactsList", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string TWS_CreateContactsList(string guidToken, string name, int position, bool isPublic) {
            object[] results = this.Invoke("TWS_CreateContactsList", new object[] {
                        guidToken,
                        name,
                        position,
                        isPublic});
            return ((string)(results[0]));
        }
        
        public void TWS_CreateContactsListAsync(string guidToken, string name, int position, bool isPublic) {
            this.TWS_CreateContactsListAsync(guidToken, name, position, isPublic, null);
        }
        
        public void TWS_CreateContactsListAsync(string guidToken, string name, int position, bool isPublic, object userState) {
            if ((this.TWS_CreateContactsListOperationCompleted == null)) {
                this.TWS_CreateContactsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_CreateContactsListOperationCompleted);
            }
            this.InvokeAsync("TWS_CreateContactsList", new object[] {
                        guidToken,
                        name,
                        position,
                        isPublic}, this.TWS_CreateContactsListOperationCompleted, userState);
        }
        
        private void OnTWS_CreateContactsListOperationCompleted(object arg) {
            if ((this.TWS_CreateContactsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_CreateContactsListCompleted(this, new TWS_CreateContactsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetContactsListsByUser", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CContactsList[] TWS_GetContactsListsByUser(string guidToken) {
            object[] results = this.Invoke("TWS_GetContactsListsByUser", new object[] {
                        guidToken});
            return ((CContactsList[])(results[0]));
        }
        
        public void TWS_GetContactsListsByUserAsync(string guidToken) {
            this.TWS_GetContactsListsByUserAsync(guidToken, null);
        }
        
        public void TWS_GetContactsListsByUserAsync(string guidToken, object userState) {
            if ((this.TWS_GetContactsListsByUserOperationCompleted == null)) {
                this.TWS_GetContactsListsByUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetContactsListsByUserOperationCompleted);
            }
            this.InvokeAsync("TWS_GetContactsListsByUser", new object[] {
                        guidToken}, this.TWS_GetContactsListsByUserOperationCompleted, userState);
        }
        
        private void OnTWS_GetContactsListsByUserOperationCompleted(object arg) {
            if ((this.TWS_GetContactsListsByUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetContactsListsByUserCompleted(this, new TWS_GetContactsListsByUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetContactsListsByGuid", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CContactsList TWS_GetContactsListsByGuid(string guidToken, string guidList) {
            object[] results = this.Invoke("TWS_GetContactsListsByGuid", new object[] {
                        guidToken,
                        guidList});
            return ((CContactsList)(results[0]));
        }
        
        public void TWS_GetContactsListsByGuidAsync(string guidToken, string guidList) {
            this.TWS_GetContactsListsByGuidAsync(guidToken, guidList, null);
        }
        
        public void TWS_GetContactsListsByGuidAsync(string guidToken, string guidList, object userState) {
            if ((this.TWS_GetContactsListsByGuidOperationCompleted == null)) {
                this.TWS_GetContactsListsByGuidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetContactsListsByGuidOperationCompleted);
            }
            this.InvokeAsync("TWS_GetContactsListsByGuid", new object[] {
                        guidToken,
                        guidList}, this.TWS_GetContactsListsByGuidOperationCompleted, userState);
        }
        
        private void OnTWS_GetContactsListsByGuidOperationCompleted(object arg) {
            if ((this.TWS_GetContactsListsByGuidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetContactsListsByGuidCompleted(this, new TWS_GetContactsListsByGuidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetContactsListsNameByUser", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CContactsList[] TWS_GetContactsListsNameByUser(string guidToken) {
            object[] results = this.Invoke("TWS_GetContactsListsNameByUser", new object[] {
                        guidToken});
            return ((CContactsList[])(results[0]));
        }
        
        public void TWS_GetContactsListsNameByUserAsync(string guidToken) {
            this.TWS_GetContactsListsNameByUserAsync(guidToken, null);
        }
        
        public void TWS_GetContactsListsNameByUserAsync(string guidToken, object userState) {
            if ((this.TWS_GetContactsListsNameByUserOperationCompleted == null)) {
                this.TWS_GetContactsListsNameByUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetContactsListsNameByUserOperationCompleted);
            }
            this.InvokeAsync("TWS_GetContactsListsNameByUser", new object[] {
                        guidToken}, this.TWS_GetContactsListsNameByUserOperationCompleted, userState);
        }
        
        private void OnTWS_GetContactsListsNameByUserOperationCompleted(object arg) {
            if ((this.TWS_GetContactsListsNameByUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetContactsListsNameByUserCompleted(this, new TWS_GetContactsListsNameByUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetPublicContactsLists", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CContactsList[] TWS_GetPublicContactsLists(string guidToken) {
            object[] results = this.Invoke("TWS_GetPublicContactsLists", new object[] {
                        guidToken});
            return ((CContactsList[])(results[0]));
        }
        
        public void TWS_GetPublicContactsListsAsync(string guidToken) {
            this.TWS_GetPublicContactsListsAsync(guidToken, null);
        }
        
        public void TWS_GetPublicContactsListsAsync(string guidToken, object userState) {
            if ((this.TWS_GetPublicContactsListsOperationCompleted == null)) {
                this.TWS_GetPublicContactsListsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetPublicContactsListsOperationCompleted);
            }
            this.InvokeAsync("TWS_GetPublicContactsLists", new object[] {
                        guidToken}, this.TWS_GetPublicContactsListsOperationCompleted, userState);
        }
        
        private void OnTWS_GetPublicContactsListsOperationCompleted(object arg) {
            if ((this.TWS_GetPublicContactsListsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetPublicContactsListsCompleted(this, new TWS_GetPublicContactsListsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SubscribeToPublicContactsList", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SubscribeToPublicContactsList(string guidToken, string guidPublicContactsList) {
            object[] results = this.Invoke("TWS_SubscribeToPublicContactsList", new object[] {
                        guidToken,
                        guidPublicContactsList});
            return ((int)(results[0]));
        }
        
        public void TWS_SubscribeToPublicContactsListAsync(string guidToken, string guidPublicContactsList) {
            this.TWS_SubscribeToPublicContactsListAsync(guidToken, guidPublicContactsList, null);
        }
        
        public void TWS_SubscribeToPublicContactsListAsync(string guidToken, string guidPublicContactsList, object userState) {
            if ((this.TWS_SubscribeToPublicContactsListOperationCompleted == null)) {
                this.TWS_SubscribeToPublicContactsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SubscribeToPublicContactsListOperationCompleted);
            }
            this.InvokeAsync("TWS_SubscribeToPublicContactsList", new object[] {
                        guidToken,
                        guidPublicContactsList}, this.TWS_SubscribeToPublicContactsListOperationCompleted, userState);
        }
        
        private void OnTWS_SubscribeToPublicContactsListOperationCompleted(object arg) {
            if ((this.TWS_SubscribeToPublicContactsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SubscribeToPublicContactsListCompleted(this, new TWS_SubscribeToPublicContactsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_RenameContactsList", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_RenameContactsList(string guidToken, string guidContactsList, string newName) {
            object[] results = this.Invoke("TWS_RenameContactsList", new object[] {
                        guidToken,
                        guidContactsList,
                        newName});
            return ((int)(results[0]));
        }
        
        public void TWS_RenameContactsListAsync(string guidToken, string guidContactsList, string newName) {
            this.TWS_RenameContactsListAsync(guidToken, guidContactsList, newName, null);
        }
        
        public void TWS_RenameContactsListAsync(string guidToken, string guidContactsList, string newName, object userState) {
            if ((this.TWS_RenameContactsListOperationCompleted == null)) {
                this.TWS_RenameContactsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_RenameContactsListOperationCompleted);
            }
            this.InvokeAsync("TWS_RenameContactsList", new object[] {
                        guidToken,
                        guidContactsList,
                        newName}, this.TWS_RenameContactsListOperationCompleted, userState);
        }
        
        private void OnTWS_RenameContactsListOperationCompleted(object arg) {
            if ((this.TWS_RenameContactsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_RenameContactsListCompleted(this, new TWS_RenameContactsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_RenamePersonalContact", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_RenamePersonalContact(string guidToken, string guidPersonalContact, string newName) {
            object[] results = this.Invoke("TWS_RenamePersonalContact", new object[] {
                        guidToken,
                        guidPersonalContact,
                        newName});
            return ((int)(results[0]));
        }
        
        public void TWS_RenamePersonalContactAsync(string guidToken, string guidPersonalContact, string newName) {
            this.TWS_RenamePersonalContactAsync(guidToken, guidPersonalContact, newName, null);
        }
        
        public void TWS_RenamePersonalContactAsync(string guidToken, string guidPersonalContact, string newName, object userState) {
            if ((this.TWS_RenamePersonalContactOperationCompleted == null)) {
                this.TWS_RenamePersonalContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_RenamePersonalContactOperationCompleted);
            }
            this.InvokeAsync("TWS_RenamePersonalContact", new object[] {
                        guidToken,
                        guidPersonalContact,
                        newName}, this.TWS_RenamePersonalContactOperationCompleted, userState);
        }
        
        private void OnTWS_RenamePersonalContactOperationCompleted(object arg) {
            if ((this.TWS_RenamePersonalContactCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_RenamePersonalContactCompleted(this, new TWS_RenamePersonalContactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetDefaultPhoneType", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetDefaultPhoneType(string guidToken, string guidPersonalContact, EDirectoryPhoneType newPhoneType) {
            object[] results = this.Invoke("TWS_SetDefaultPhoneType", new object[] {
                        guidToken,
                        guidPersonalContact,
                        newPhoneType});
            return ((int)(results[0]));
        }
        
        public void TWS_SetDefaultPhoneTypeAsync(string guidToken, string guidPersonalContact, EDirectoryPhoneType newPhoneType) {
            this.TWS_SetDefaultPhoneTypeAsync(guidToken, guidPersonalContact, newPhoneType, null);
        }
        
        public void TWS_SetDefaultPhoneTypeAsync(string guidToken, string guidPersonalContact, EDirectoryPhoneType newPhoneType, object userState) {
            if ((this.TWS_SetDefaultPhoneTypeOperationCompleted == null)) {
                this.TWS_SetDefaultPhoneTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetDefaultPhoneTypeOperationCompleted);
            }
            this.InvokeAsync("TWS_SetDefaultPhoneType", new object[] {
                        guidToken,
                        guidPersonalContact,
                        newPhoneType}, this.TWS_SetDefaultPhoneTypeOperationCompleted, userState);
        }
        
        private void OnTWS_SetDefaultPhoneTypeOperationCompleted(object arg) {
            if ((this.TWS_SetDefaultPhoneTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetDefaultPhoneTypeCompleted(this, new TWS_SetDefaultPhoneTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_MovePersonalContact", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_MovePersonalContact(string guidPersonalContact, string guidNewContactsList) {
            object[] results = this.Invoke("TWS_MovePersonalContact", new object[] {
                        guidPersonalContact,
                        guidNewContactsList});
            return ((int)(results[0]));
        }
        
        public void TWS_MovePersonalContactAsync(string guidPersonalContact, string guidNewContactsList) {
            this.TWS_MovePersonalContactAsync(guidPersonalContact, guidNewContactsList, null);
        }
        
        public void TWS_MovePersonalContactAsync(string guidPersonalContact, string guidNewContactsList, object userState) {
            if ((this.TWS_MovePersonalContactOperationCompleted == null)) {
                this.TWS_MovePersonalContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_MovePersonalContactOperationCompleted);
            }
            this.InvokeAsync("TWS_MovePersonalContact", new object[] {
                        guidPersonalContact,
                        guidNewContactsList}, this.TWS_MovePersonalContactOperationCompleted, userState);
        }
        
        private void OnTWS_MovePersonalContactOperationCompleted(object arg) {
            if ((this.TWS_MovePersonalContactCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_MovePersonalContactCompleted(this, new TWS_MovePersonalContactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetContactsListPublic", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetContactsListPublic(string guidToken, string guidContactList, bool isPublic) {
            object[] results = this.Invoke("TWS_SetContactsListPublic", new object[] {
                        guidToken,
                        guidContactList,
                        isPublic});
            return ((int)(results[0]));
        }
        
        public void TWS_SetContactsListPublicAsync(string guidToken, string guidContactList, bool isPublic) {
            this.TWS_SetContactsListPublicAsync(guidToken, guidContactList, isPublic, null);
        }
        
        public void TWS_SetContactsListPublicAsync(string guidToken, string guidContactList, bool isPublic, object userState) {
            if ((this.TWS_SetContactsListPublicOperationCompleted == null)) {
                this.TWS_SetContactsListPublicOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetContactsListPublicOperationCompleted);
            }
            this.InvokeAsync("TWS_SetContactsListPublic", new object[] {
                        guidToken,
                        guidContactList,
                        isPublic}, this.TWS_SetContactsListPublicOperationCompleted, userState);
        }
        
        private void OnTWS_SetContactsListPublicOperationCompleted(object arg) {
            if ((this.TWS_SetContactsListPublicCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetContactsListPublicCompleted(this, new TWS_SetContactsListPublicCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetContactsListsPosition", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetContactsListsPosition(string guidToken, string[] guidsContactsLists, int[] contactsListsParams) {
            object[] results = this.Invoke("TWS_SetContactsListsPosition", new object[] {
                        guidToken,
                        guidsContactsLists,
                        contactsListsParams});
            return ((int)(results[0]));
        }
        
        public void TWS_SetContactsListsPositionAsync(string guidToken, string[] guidsContactsLists, int[] contactsListsParams) {
            this.TWS_SetContactsListsPositionAsync(guidToken, guidsContactsLists, contactsListsParams, null);
        }
        
        public void TWS_SetContactsListsPositionAsync(string guidToken, string[] guidsContactsLists, int[] contactsListsParams, object userState) {
            if ((this.TWS_SetContactsListsPositionOperationCompleted == null)) {
                this.TWS_SetContactsListsPositionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetContactsListsPositionOperationCompleted);
            }
            this.InvokeAsync("TWS_SetContactsListsPosition", new object[] {
                        guidToken,
                        guidsContactsLists,
                        contactsListsParams}, this.TWS_SetContactsListsPositionOperationCompleted, userState);
        }
        
        private void OnTWS_SetContactsListsPositionOperationCompleted(object arg) {
            if ((this.TWS_SetContactsListsPositionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetContactsListsPositionCompleted(this, new TWS_SetContactsListsPositionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetPersonalContactsPosition", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetPersonalContactsPosition(string guidToken, string[] guidsPersonalContacts) {
            object[] results = this.Invoke("TWS_SetPersonalContactsPosition", new object[] {
                        guidToken,
                        guidsPersonalContacts});
            return ((int)(results[0]));
        }
        
        public void TWS_SetPersonalContactsPositionAsync(string guidToken, string[] guidsPersonalContacts) {
            this.TWS_SetPersonalContactsPositionAsync(guidToken, guidsPersonalContacts, null);
        }
        
        public void TWS_SetPersonalContactsPositionAsync(string guidToken, string[] guidsPersonalContacts, object userState) {
            if ((this.TWS_SetPersonalContactsPositionOperationCompleted == null)) {
                this.TWS_SetPersonalContactsPositionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetPersonalContactsPositionOperationCompleted);
            }
            this.InvokeAsync("TWS_SetPersonalContactsPosition", new object[] {
                        guidToken,
                        guidsPersonalContacts}, this.TWS_SetPersonalContactsPositionOperationCompleted, userState);
        }
        
        private void OnTWS_SetPersonalContactsPositionOperationCompleted(object arg) {
            if ((this.TWS_SetPersonalContactsPositionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetPersonalContactsPositionCompleted(this, new TWS_SetPersonalContactsPositionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_AddPersonalContactToContactsList", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_AddPersonalContactToContactsList(string guidToken, string guidContactsList, string guidContact, string displayName, EDirectoryPhoneType defaultPhoneType) {
            object[] results = this.Invoke("TWS_AddPersonalContactToContactsList", new object[] {
                        guidToken,
                        guidContactsList,
                        guidContact,
                        displayName,
                        defaultPhoneType});
            return ((int)(results[0]));
        }
        
        public void TWS_AddPersonalContactToContactsListAsync(string guidToken, string guidContactsList, string guidContact, string displayName, EDirectoryPhoneType defaultPhoneType) {
            this.TWS_AddPersonalContactToContactsListAsync(guidToken, guidContactsList, guidContact, displayName, defaultPhoneType, null);
        }
        
        public void TWS_AddPersonalContactToContactsListAsync(string guidToken, string guidContactsList, string guidContact, string displayName, EDirectoryPhoneType defaultPhoneType, object userState) {
            if ((this.TWS_AddPersonalContactToContactsListOperationCompleted == null)) {
                this.TWS_AddPersonalContactToContactsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_AddPersonalContactToContactsListOperationCompleted);
            }
            this.InvokeAsync("TWS_AddPersonalContactToContactsList", new object[] {
                        guidToken,
                        guidContactsList,
                        guidContact,
                        displayName,
                        defaultPhoneType}, this.TWS_AddPersonalContactToContactsListOperationCompleted, userState);
        }
        
        private void OnTWS_AddPersonalContactToContactsListOperationCompleted(object arg) {
            if ((this.TWS_AddPersonalContactToContactsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_AddPersonalContactToContactsListCompleted(this, new TWS_AddPersonalContactToContactsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_DeletePersonalContact", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_DeletePersonalContact(string guidToken, string guidPersonalContact) {
            object[] results = this.Invoke("TWS_DeletePersonalContact", new object[] {
                        guidToken,
                        guidPersonalContact});
            return ((int)(results[0]));
        }
        
        public void TWS_DeletePersonalContactAsync(string guidToken, string guidPersonalContact) {
            this.TWS_DeletePersonalContactAsync(guidToken, guidPersonalContact, null);
        }
        
        public void TWS_DeletePersonalContactAsync(string guidToken, string guidPersonalContact, object userState) {
            if ((this.TWS_DeletePersonalContactOperationCompleted == null)) {
                this.TWS_DeletePersonalContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeletePersonalContactOperationCompleted);
            }
            this.InvokeAsync("TWS_DeletePersonalContact", new object[] {
                        guidToken,
                        guidPersonalContact}, this.TWS_DeletePersonalContactOperationCompleted, userState);
        }
        
        private void OnTWS_DeletePersonalContactOperationCompleted(object arg) {
            if ((this.TWS_DeletePersonalContactCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_DeletePersonalContactCompleted(this, new TWS_DeletePersonalContactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_DeleteContactsList", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_DeleteContactsList(string guidToken, string guidContactsList) {
            object[] results = this.Invoke("TWS_DeleteContactsList", new object[] {
                        guidToken,
                        guidContactsList});
            return ((int)(results[0]));
        }
        
        public void TWS_DeleteContactsListAsync(string guidToken, string guidContactsList) {
            this.TWS_DeleteContactsListAsync(guidToken, guidContactsList, null);
        }
        
        public void TWS_DeleteContactsListAsync(string guidToken, string guidContactsList, object userState) {
            if ((this.TWS_DeleteContactsListOperationCompleted == null)) {
                this.TWS_DeleteContactsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteContactsListOperationCompleted);
            }
            this.InvokeAsync("TWS_DeleteContactsList", new object[] {
                        guidToken,
                        guidContactsList}, this.TWS_DeleteContactsListOperationCompleted, userState);
        }
        
        private void OnTWS_DeleteContactsListOperationCompleted(object arg) {
            if ((this.TWS_DeleteContactsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_DeleteContactsListCompleted(this, new TWS_DeleteContactsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_HideOrShowContactsList", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_HideOrShowContactsList(string guidToken, string guidContactsList, bool isVisible) {
            object[] results = this.Invoke("TWS_HideOrShowContactsList", new object[] {
                        guidToken,
                        guidContactsList,
                        isVisible});
            return ((int)(results[0]));
        }
        
        public void TWS_HideOrShowContactsListAsync(string guidToken, string guidContactsList, bool isVisible) {
            this.TWS_HideOrShowContactsListAsync(guidToken, guidContactsList, isVisible, null);
        }
        
        public void TWS_HideOrShowContactsListAsync(string guidToken, string guidContactsList, bool isVisible, object userState) {
            if ((this.TWS_HideOrShowContactsListOperationCompleted == null)) {
                this.TWS_HideOrShowContactsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_HideOrShowContactsListOperationCompleted);
            }
            this.InvokeAsync("TWS_HideOrShowContactsList", new object[] {
                        guidToken,
                        guidContactsList,
                        isVisible}, this.TWS_HideOrShowContactsListOperationCompleted, userState);
        }
        
        private void OnTWS_HideOrShowContactsListOperationCompleted(object arg) {
            if ((this.TWS_HideOrShowContactsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_HideOrShowContactsListCompleted(this, new TWS_HideOrShowContactsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetParameterValue", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string TWS_GetParameterValue(string guidToken, string applicationShortName, string name) {
            object[] results = this.Invoke("TWS_GetParameterValue", new object[] {
                        guidToken,
                        applicationShortName,
                        name});
            return ((string)(results[0]));
        }
        
        public void TWS_GetParameterValueAsync(string guidToken, string applicationShortName, string name) {
            this.TWS_GetParameterValueAsync(guidToken, applicationShortName, name, null);
        }
        
        public void TWS_GetParameterValueAsync(string guidToken, string applicationShortName, string name, object userState) {
            if ((this.TWS_GetParameterValueOperationCompleted == null)) {
                this.TWS_GetParameterValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetParameterValueOperationCompleted);
            }
            this.InvokeAsync("TWS_GetParameterValue", new object[] {
                        guidToken,
                        applicationShortName,
                        name}, this.TWS_GetParameterValueOperationCompleted, userState);
        }
        
        private void OnTWS_GetParameterValueOperationCompleted(object arg) {
            if ((this.TWS_GetParameterValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetParameterValueCompleted(this, new TWS_GetParameterValueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetParametersByUser", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMiniParameter[] TWS_GetParametersByUser(string guidToken, string applicationShortName) {
            object[] results = this.Invoke("TWS_GetParametersByUser", new object[] {
                        guidToken,
                        applicationShortName});
            return ((CMiniParameter[])(results[0]));
        }
        
        public void TWS_GetParametersByUserAsync(string guidToken, string applicationShortName) {
            this.TWS_GetParametersByUserAsync(guidToken, applicationShortName, null);
        }
        
        public void TWS_GetParametersByUserAsync(string guidToken, string applicationShortName, object userState) {
            if ((this.TWS_GetParametersByUserOperationCompleted == null)) {
                this.TWS_GetParametersByUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetParametersByUserOperationCompleted);
            }
            this.InvokeAsync("TWS_GetParametersByUser", new object[] {
                        guidToken,
                        applicationShortName}, this.TWS_GetParametersByUserOperationCompleted, userState);
        }
        
        private void OnTWS_GetParametersByUserOperationCompleted(object arg) {
            if ((this.TWS_GetParametersByUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetParametersByUserCompleted(this, new TWS_GetParametersByUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetParameterValueToUser", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetParameterValueToUser(string guidToken, string applicationShortName, string name, string value) {
            object[] results = this.Invoke("TWS_SetParameterValueToUser", new object[] {
                        guidToken,
                        applicationShortName,
                        name,
                        value});
            return ((int)(results[0]));
        }
        
        public void TWS_SetParameterValueToUserAsync(string guidToken, string applicationShortName, string name, string value) {
            this.TWS_SetParameterValueToUserAsync(guidToken, applicationShortName, name, value, null);
        }
        
        public void TWS_SetParameterValueToUserAsync(string guidToken, string applicationShortName, string name, string value, object userState) {
            if ((this.TWS_SetParameterValueToUserOperationCompleted == null)) {
                this.TWS_SetParameterValueToUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetParameterValueToUserOperationCompleted);
            }
            this.InvokeAsync("TWS_SetParameterValueToUser", new object[] {
                        guidToken,
                        applicationShortName,
                        name,
                        value}, this.TWS_SetParameterValueToUserOperationCompleted, userState);
        }
        
        private void OnTWS_SetParameterValueToUserOperationCompleted(object arg) {
            if ((this.TWS_SetParameterValueToUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetParameterValueToUserCompleted(this, new TWS_SetParameterValueToUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetParametersValuesToUser", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetParametersValuesToUser(string guidToken, string applicationShortName, CMiniParameter[] miniParameters) {
            object[] results = this.Invoke("TWS_SetParametersValuesToUser", new object[] {
                        guidToken,
                        applicationShortName,
                        miniParameters});
            return ((int)(results[0]));
        }
        
        public void TWS_SetParametersValuesToUserAsync(string guidToken, string applicationShortName, CMiniParameter[] miniParameters) {
            this.TWS_SetParametersValuesToUserAsync(guidToken, applicationShortName, miniParameters, null);
        }
        
        public void TWS_SetParametersValuesToUserAsync(string guidToken, string applicationShortName, CMiniParameter[] miniParameters, object userState) {
            if ((this.TWS_SetParametersValuesToUserOperationCompleted == null)) {
                this.TWS_SetParametersValuesToUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetParametersValuesToUserOperationCompleted);
            }
            this.InvokeAsync("TWS_SetParametersValuesToUser", new object[] {
                        guidToken,
                        applicationShortName,
                        miniParameters}, this.TWS_SetParametersValuesToUserOperationCompleted, userState);
        }
        
        private void OnTWS_SetParametersValuesToUserOperationCompleted(object arg) {
            if ((this.TWS_SetParametersValuesToUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetParametersValuesToUserCompleted(this, new TWS_SetParametersValuesToUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetCurrentDevices", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CCurrentDevice[] TWS_GetCurrentDevices(string guidToken) {
            object[] results = this.Invoke("TWS_GetCurrentDevices", new object[] {
                        guidToken});
            return ((CCurrentDevice[])(results[0]));
        }
        
        public void TWS_GetCurrentDevicesAsync(string guidToken) {
            this.TWS_GetCurrentDevicesAsync(guidToken, null);
        }
        
        public void TWS_GetCurrentDevicesAsync(string guidToken, object userState) {
            if ((this.TWS_GetCurrentDevicesOperationCompleted == null)) {
                this.TWS_GetCurrentDevicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetCurrentDevicesOperationCompleted);
            }
            this.InvokeAsync("TWS_GetCurrentDevices", new object[] {
                        guidToken}, this.TWS_GetCurrentDevicesOperationCompleted, userState);
        }
        
        private void OnTWS_GetCurrentDevicesOperationCompleted(object arg) {
            if ((this.TWS_GetCurrentDevicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetCurrentDevicesCompleted(this, new TWS_GetCurrentDevicesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetActiveCurrentDeviceNumber", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string TWS_GetActiveCurrentDeviceNumber(string guidToken) {
            object[] results = this.Invoke("TWS_GetActiveCurrentDeviceNumber", new object[] {
                        guidToken});
            return ((string)(results[0]));
        }
        
        public void TWS_GetActiveCurrentDeviceNumberAsync(string guidToken) {
            this.TWS_GetActiveCurrentDeviceNumberAsync(guidToken, null);
        }
        
        public void TWS_GetActiveCurrentDeviceNumberAsync(string guidToken, object userState) {
            if ((this.TWS_GetActiveCurrentDeviceNumberOperationCompleted == null)) {
                this.TWS_GetActiveCurrentDeviceNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetActiveCurrentDeviceNumberOperationCompleted);
            }
            this.InvokeAsync("TWS_GetActiveCurrentDeviceNumber", new object[] {
                        guidToken}, this.TWS_GetActiveCurrentDeviceNumberOperationCompleted, userState);
        }
        
        private void OnTWS_GetActiveCurrentDeviceNumberOperationCompleted(object arg) {
            if ((this.TWS_GetActiveCurrentDeviceNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetActiveCurrentDeviceNumberCompleted(this, new TWS_GetActiveCurrentDeviceNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_CreateOrUpdateCurrentDevice", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CCurrentDevice TWS_CreateOrUpdateCurrentDevice(string guidToken, CCurrentDevice currentDevice) {
            object[] results = this.Invoke("TWS_CreateOrUpdateCurrentDevice", new object[] {
                        guidToken,
                        currentDevice});
            return ((CCurrentDevice)(results[0]));
        }
        
        public void TWS_CreateOrUpdateCurrentDeviceAsync(string guidToken, CCurrentDevice currentDevice) {
            this.TWS_CreateOrUpdateCurrentDeviceAsync(guidToken, currentDevice, null);
        }
        
        public void TWS_CreateOrUpdateCurrentDeviceAsync(string guidToken, CCurrentDevice currentDevice, object userState) {
            if ((this.TWS_CreateOrUpdateCurrentDeviceOperationCompleted == null)) {
                this.TWS_CreateOrUpdateCurrentDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_CreateOrUpdateCurrentDeviceOperationCompleted);
            }
            this.InvokeAsync("TWS_CreateOrUpdateCurrentDevice", new object[] {
                        guidToken,
                        currentDevice}, this.TWS_CreateOrUpdateCurrentDeviceOperationCompleted, userState);
        }
        
        private void OnTWS_CreateOrUpdateCurrentDeviceOperationCompleted(object arg) {
            if ((this.TWS_CreateOrUpdateCurrentDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_CreateOrUpdateCurrentDeviceCompleted(this, new TWS_CreateOrUpdateCurrentDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_SetActiveCurrentDevice", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_SetActiveCurrentDevice(string guidToken, string guidCurrentDevice) {
            object[] results = this.Invoke("TWS_SetActiveCurrentDevice", new object[] {
                        guidToken,
                        guidCurrentDevice});
            return ((int)(results[0]));
        }
        
        public void TWS_SetActiveCurrentDeviceAsync(string guidToken, string guidCurrentDevice) {
            this.TWS_SetActiveCurrentDeviceAsync(guidToken, guidCurrentDevice, null);
        }
        
        public void TWS_SetActiveCurrentDeviceAsync(string guidToken, string guidCurrentDevice, object userState) {
            if ((this.TWS_SetActiveCurrentDeviceOperationCompleted == null)) {
                this.TWS_SetActiveCurrentDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_SetActiveCurrentDeviceOperationCompleted);
            }
            this.InvokeAsync("TWS_SetActiveCurrentDevice", new object[] {
                        guidToken,
                        guidCurrentDevice}, this.TWS_SetActiveCurrentDeviceOperationCompleted, userState);
        }
        
        private void OnTWS_SetActiveCurrentDeviceOperationCompleted(object arg) {
            if ((this.TWS_SetActiveCurrentDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_SetActiveCurrentDeviceCompleted(this, new TWS_SetActiveCurrentDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_DeleteCurrentDevice", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_DeleteCurrentDevice(string guidToken, string guidCurrentDevice) {
            object[] results = this.Invoke("TWS_DeleteCurrentDevice", new object[] {
                        guidToken,
                        guidCurrentDevice});
            return ((int)(results[0]));
        }
        
        public void TWS_DeleteCurrentDeviceAsync(string guidToken, string guidCurrentDevice) {
            this.TWS_DeleteCurrentDeviceAsync(guidToken, guidCurrentDevice, null);
        }
        
        public void TWS_DeleteCurrentDeviceAsync(string guidToken, string guidCurrentDevice, object userState) {
            if ((this.TWS_DeleteCurrentDeviceOperationCompleted == null)) {
                this.TWS_DeleteCurrentDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteCurrentDeviceOperationCompleted);
            }
            this.InvokeAsync("TWS_DeleteCurrentDevice", new object[] {
                        guidToken,
                        guidCurrentDevice}, this.TWS_DeleteCurrentDeviceOperationCompleted, userState);
        }
        
        private void OnTWS_DeleteCurrentDeviceOperationCompleted(object arg) {
            if ((this.TWS_DeleteCurrentDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_DeleteCurrentDeviceCompleted(this, new TWS_DeleteCurrentDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetForwards", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CForward[] TWS_GetForwards(string guidToken) {
            object[] results = this.Invoke("TWS_GetForwards", new object[] {
                        guidToken});
            return ((CForward[])(results[0]));
        }
        
        public void TWS_GetForwardsAsync(string guidToken) {
            this.TWS_GetForwardsAsync(guidToken, null);
        }
        
        public void TWS_GetForwardsAsync(string guidToken, object userState) {
            if ((this.TWS_GetForwardsOperationCompleted == null)) {
                this.TWS_GetForwardsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetForwardsOperationCompleted);
            }
            this.InvokeAsync("TWS_GetForwards", new object[] {
                        guidToken}, this.TWS_GetForwardsOperationCompleted, userState);
        }
        
        private void OnTWS_GetForwardsOperationCompleted(object arg) {
            if ((this.TWS_GetForwardsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetForwardsCompleted(this, new TWS_GetForwardsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_CreateOrUpdateForward", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CForward TWS_CreateOrUpdateForward(string guidToken, CForward forward) {
            object[] results = this.Invoke("TWS_CreateOrUpdateForward", new object[] {
                        guidToken,
                        forward});
            return ((CForward)(results[0]));
        }
        
        public void TWS_CreateOrUpdateForwardAsync(string guidToken, CForward forward) {
            this.TWS_CreateOrUpdateForwardAsync(guidToken, forward, null);
        }
        
        public void TWS_CreateOrUpdateForwardAsync(string guidToken, CForward forward, object userState) {
            if ((this.TWS_CreateOrUpdateForwardOperationCompleted == null)) {
                this.TWS_CreateOrUpdateForwardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_CreateOrUpdateForwardOperationCompleted);
            }
            this.InvokeAsync("TWS_CreateOrUpdateForward", new object[] {
                        guidToken,
                        forward}, this.TWS_CreateOrUpdateForwardOperationCompleted, userState);
        }
        
        private void OnTWS_CreateOrUpdateForwardOperationCompleted(object arg) {
            if ((this.TWS_CreateOrUpdateForwardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_CreateOrUpdateForwardCompleted(this, new TWS_CreateOrUpdateForwardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_DeleteForward", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_DeleteForward(string guidToken, string guidForward) {
            object[] results = this.Invoke("TWS_DeleteForward", new object[] {
                        guidToken,
                        guidForward});
            return ((int)(results[0]));
        }
        
        public void TWS_DeleteForwardAsync(string guidToken, string guidForward) {
            this.TWS_DeleteForwardAsync(guidToken, guidForward, null);
        }
        
        public void TWS_DeleteForwardAsync(string guidToken, string guidForward, object userState) {
            if ((this.TWS_DeleteForwardOperationCompleted == null)) {
                this.TWS_DeleteForwardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteForwardOperationCompleted);
            }
            this.InvokeAsync("TWS_DeleteForward", new object[] {
                        guidToken,
                        guidForward}, this.TWS_DeleteForwardOperationCompleted, userState);
        }
        
        private void OnTWS_DeleteForwardOperationCompleted(object arg) {
            if ((this.TWS_DeleteForwardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_DeleteForwardCompleted(this, new TWS_DeleteForwardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_InitializeVideoChatSession", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string TWS_InitializeVideoChatSession(string guidToken, string[] guidsContacts, string uriRoom, int audioRoom, bool isVideo) {
            object[] results = this.Invoke("TWS_InitializeVideoChatSession", new object[] {
                        guidToken,
                        guidsContacts,
                        uriRoom,
                        audioRoom,
                        isVideo});
            return ((string)(results[0]));
        }
        
        public void TWS_InitializeVideoChatSessionAsync(string guidToken, string[] guidsContacts, string uriRoom, int audioRoom, bool isVideo) {
            this.TWS_InitializeVideoChatSessionAsync(guidToken, guidsContacts, uriRoom, audioRoom, isVideo, null);
        }
        
        public void TWS_InitializeVideoChatSessionAsync(string guidToken, string[] guidsContacts, string uriRoom, int audioRoom, bool isVideo, object userState) {
            if ((this.TWS_InitializeVideoChatSessionOperationCompleted == null)) {
                this.TWS_InitializeVideoChatSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_InitializeVideoChatSessionOperationCompleted);
            }
            this.InvokeAsync("TWS_InitializeVideoChatSession", new object[] {
                        guidToken,
                        guidsContacts,
                        uriRoom,
                        audioRoom,
                        isVideo}, this.TWS_InitializeVideoChatSessionOperationCompleted, userState);
        }
        
        private void OnTWS_InitializeVideoChatSessionOperationCompleted(object arg) {
            if ((this.TWS_InitializeVideoChatSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_InitializeVideoChatSessionCompleted(this, new TWS_InitializeVideoChatSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
