#pragma warning disable 1591

namespace CalviNia.SelraLin_V3 {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void TWS_DeletePbxLinkVtiXmlAsync(string guidPbxLinkVtiXml, object userState) {
            if ((this.TWS_DeletePbxLinkVtiXmlOperationCompleted == null)) {
                this.TWS_DeletePbxLinkVtiXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeletePbxLinkVtiXmlOperationCompleted);
            }
            this.InvokeAsync("TWS_DeletePbxLinkVtiXml", new object[] {
                        guidPbxLinkVtiXml}, this.TWS_DeletePbxLinkVtiXmlOperationCompleted, userState);
        }
        
        private void OnTWS_DeletePbxLinkVtiXmlOperationCompleted(object arg) {
            if ((this.TWS_DeletePbxLinkVtiXmlCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_DeletePbxLinkVtiXmlCompletedHandler(this, new TWS_DeletePbxLinkVtiXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetAllPbxLinksVtiXmlByDomain", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CPbxLinkVtiXml[] TWS_GetAllPbxLinksVtiXmlByDomain(string guidDomain) {
            object[] results = this.Invoke("TWS_GetAllPbxLinksVtiXmlByDomain", new object[] {
                        guidDomain});
            return ((CPbxLinkVtiXml[])(results[0]));
        }
        
        /// <remarks/>
        public void TWS_GetAllPbxLinksVtiXmlByDomainAsync(string guidDomain) {
            this.TWS_GetAllPbxLinksVtiXmlByDomainAsync(guidDomain, null);
        }
        
        /// <remarks/>
        public void TWS_GetAllPbxLinksVtiXmlByDomainAsync(string guidDomain, object userState) {
            if ((this.TWS_GetAllPbxLinksVtiXmlByDomainOperationCompleted == null)) {
                this.TWS_GetAllPbxLinksVtiXmlByDomainOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetAllPbxLinksVtiXmlByDomainOperationCompleted);
            }
            this.InvokeAsync("TWS_GetAllPbxLinksVtiXmlByDomain", new object[] {
                        guidDomain}, this.TWS_GetAllPbxLinksVtiXmlByDomainOperationCompleted, userState);
        }
        
        private void OnTWS_GetAllPbxLinksVtiXmlByDomainOperationCompleted(object arg) {
            if ((this.TWS_GetAllPbxLinksVtiXmlByDomainCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetAllPbxLinksVtiXmlByDomainCompletedHandler(this, new TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_CreatePbxLinkVtiXmlMedia", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TWS_CreatePbxLinkVtiXmlMediaResult")]
        public CPbxLinkVtiXmlMedia TWS_CreatePbxLinkVtiXmlMedia(CPbxLinkVtiXmlMedia pbxLinkVtiXmlMedia) {
            object[] results = this.Invoke("TWS_CreatePbxLinkVtiXmlMedia", new object[] {
                        pbxLinkVtiXmlMedia});
            return ((CPbxLinkVtiXmlMedia)(results[0]));
        }
        
        /// <remarks/>
        public void TWS_CreatePbxLinkVtiXmlMediaAsync(CPbxLinkVtiXmlMedia pbxLinkVtiXmlMedia) {
            this.TWS_CreatePbxLinkVtiXmlMediaAsync(pbxLinkVtiXmlMedia, null);
        }
        
        /// <remarks/>
        public void TWS_CreatePbxLinkVtiXmlMediaAsync(CPbxLinkVtiXmlMedia pbxLinkVtiXmlMedia, object userState) {
            if ((this.TWS_CreatePbxLinkVtiXmlMediaOperationCompleted == null)) {
                this.TWS_CreatePbxLinkVtiXmlMediaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_CreatePbxLinkVtiXmlMediaOperationCompleted);
            }
            this.InvokeAsync("TWS_CreatePbxLinkVtiXmlMedia", new object[] {
                        pbxLinkVtiXmlMedia}, this.TWS_CreatePbxLinkVtiXmlMediaOperationCompleted, userState);
        }
        
        private void OnTWS_CreatePbxLinkVtiXmlMediaOperationCompleted(object arg) {
            if ((this.TWS_CreatePbxLinkVtiXmlMediaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_CreatePbxLinkVtiXmlMediaCompletedHandler(this, new TWS_CreatePbxLinkVtiXmlMediaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetPbxLinkVtiXmlMedia", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TWS_GetPbxLinkVtiXmlMediaResult")]
        public CPbxLinkVtiXmlMedia TWS_GetPbxLinkVtiXmlMedia(string guidPbxLinkVtiXmlMedia) {
            object[] results = this.Invoke("TWS_GetPbxLinkVtiXmlMedia", new object[] {
                        guidPbxLinkVtiXmlMedia});
            return ((CPbxLinkVtiXmlMedia)(results[0]));
        }
        
        /// <remarks/>
        public void TWS_GetPbxLinkVtiXmlMediaAsync(string guidPbxLinkVtiXmlMedia) {
            this.TWS_GetPbxLinkVtiXmlMediaAsync(guidPbxLinkVtiXmlMedia, null);
        }
        
        /// <remarks/>
        public void TWS_GetPbxLinkVtiXmlMediaAsync(string guidPbxLinkVtiXmlMedia, object userState) {
            if ((this.TWS_GetPbxLinkVtiXmlMediaOperationCompleted == null)) {
                this.TWS_GetPbxLinkVtiXmlMediaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetPbxLinkVtiXmlMediaOperationCompleted);
            }
            this.InvokeAsync("TWS_GetPbxLinkVtiXmlMedia", new object[] {
                        guidPbxLinkVtiXmlMedia}, this.TWS_GetPbxLinkVtiXmlMediaOperationCompleted, userState);
        }
        
        private void OnTWS_GetPbxLinkVtiXmlMediaOperationCompleted(object arg) {
            if ((this.TWS_GetPbxLinkVtiXmlMediaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetPbxLinkVtiXmlMediaCompletedHandler(this, new TWS_GetPbxLinkVtiXmlMediaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_UpdatePbxLinkVtiXmlMedia", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TWS_UpdatePbxLinkVtiXmlMediaResult")]
        public CPbxLinkVtiXmlMedia TWS_UpdatePbxLinkVtiXmlMedia(CPbxLinkVtiXmlMedia pbxLinkVtiXmlMedia) {
            object[] results = this.Invoke("TWS_UpdatePbxLinkVtiXmlMedia", new object[] {
                        pbxLinkVtiXmlMedia});
            return ((CPbxLinkVtiXmlMedia)(results[0]));
        }
        
        /// <remarks/>
        public void TWS_UpdatePbxLinkVtiXmlMediaAsync(CPbxLinkVtiXmlMedia pbxLinkVtiXmlMedia) {
            this.TWS_UpdatePbxLinkVtiXmlMediaAsync(pbxLinkVtiXmlMedia, null);
        }
        
        /// <remarks/>
        public void TWS_UpdatePbxLinkVtiXmlMediaAsync(CPbxLinkVtiXmlMedia pbxLinkVtiXmlMedia, object userState) {
            if ((this.TWS_UpdatePbxLinkVtiXmlMediaOperationCompleted == null)) {
                this.TWS_UpdatePbxLinkVtiXmlMediaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_UpdatePbxLinkVtiXmlMediaOperationCompleted);
            }
            this.InvokeAsync("TWS_UpdatePbxLinkVtiXmlMedia", new object[] {
                        pbxLinkVtiXmlMedia}, this.TWS_UpdatePbxLinkVtiXmlMediaOperationCompleted, userState);
        }
        
        private void OnTWS_UpdatePbxLinkVtiXmlMediaOperationCompleted(object arg) {
            if ((this.TWS_UpdatePbxLinkVtiXmlMediaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_UpdatePbxLinkVtiXmlMediaCompletedHandler(this, new TWS_UpdatePbxLinkVtiXmlMediaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_DeletePbxLinkVtiXmlMedia", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TWS_DeletePbxLinkVtiXmlMediaResult")]
        public int TWS_DeletePbxLinkVtiXmlMedia(string guidPbxLinkVtiXmlMedia) {
            object[] results = this.Invoke("TWS_DeletePbxLinkVtiXmlMedia", new object[] {
                        guidPbxLinkVtiXmlMedia});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void TWS_DeletePbxLinkVtiXmlMediaAsync(string guidPbxLinkVtiXmlMedia) {
            this.TWS_DeletePbxLinkVtiXmlMediaAsync(guidPbxLinkVtiXmlMedia, null);
        }
        
        /// <remarks/>
        public void TWS_DeletePbxLinkVtiXmlMediaAsync(string guidPbxLinkVtiXmlMedia, object userState) {
            if ((this.TWS_DeletePbxLinkVtiXmlMediaOperationCompleted == null)) {
                this.TWS_DeletePbxLinkVtiXmlMediaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeletePbxLinkVtiXmlMediaOperationCompleted);
            }
            this.InvokeAsync("TWS_DeletePbxLinkVtiXmlMedia", new object[] {
                        guidPbxLinkVtiXmlMedia}, this.TWS_DeletePbxLinkVtiXmlMediaOperationCompleted, userState);
        }
        
        private void OnTWS_DeletePbxLinkVtiXmlMediaOperationCompleted(object arg) {
            if ((this.TWS_DeletePbxLinkVtiXmlMediaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_DeletePbxLinkVtiXmlMediaCompletedHandler(this, new TWS_DeletePbxLinkVtiXmlMediaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetAllPbxLinksVtiXmlMediaByDomain", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CPbxLinkVtiXmlMedia[] TWS_GetAllPbxLinksVtiXmlMediaByDomain(string guidDomain) {
            object[] results = this.Invoke("TWS_GetAllPbxLinksVtiXmlMediaByDomain", new object[] {
                        guidDomain});
            return ((CPbxLinkVtiXmlMedia[])(results[0]));
        }
        
        /// <remarks/>
        public void TWS_GetAllPbxLinksVtiXmlMediaByDomainAsync(string guidDomain) {
            this.TWS_GetAllPbxLinksVtiXmlMediaByDomainAsync(guidDomain, null);
        }
        
        /// <remarks/>
        public void TWS_GetAllPbxLinksVtiXmlMediaByDomainAsync(string guidDomain, object userState) {
            if ((this.TWS_GetAllPbxLinksVtiXmlMediaByDomainOperationCompleted == null)) {
                this.TWS_GetAllPbxLinksVtiXmlMediaByDomainOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetAllPbxLinksVtiXmlMediaByDomainOperationCompleted);
            }
            this.InvokeAsync("TWS_GetAllPbxLinksVtiXmlMediaByDomain", new object[] {
                        guidDomain}, this.TWS_GetAllPbxLinksVtiXmlMediaByDomainOperationCompleted, userState);
        }
        
        private void OnTWS_GetAllPbxLinksVtiXmlMediaByDomainOperationCompleted(object arg) {
            if ((this.TWS_GetAllPbxLinksVtiXmlMediaByDomainCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetAllPbxLinksVtiXmlMediaByDomainCompletedHandler(this, new TWS_GetAllPbxLinksVtiXmlMediaByDomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_CreatePbxLinkCsta", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TWS_CreatePbxLinkCstaResult")]
        public CPbxLinkCsta TWS_CreatePbxLinkCsta(CPbxLinkCsta PbxLinkCsta) {
            object[] results = this.Invoke("TWS_CreatePbxLinkCsta", new object[] {
                        PbxLinkCsta});
            return ((CPbxLinkCsta)(results[0]));
        }
        
        /// <remarks/>
        public void TWS_CreatePbxLinkCstaAsync(CPbxLinkCsta PbxLinkCsta) {
            this.TWS_CreatePbxLinkCstaAsync(PbxLinkCsta, null);
        }
        
        /// <remarks/>
        public void TWS_CreatePbxLinkCstaAsync(CPbxLinkCsta PbxLinkCsta, object userState) {
            if ((this.TWS_CreatePbxLinkCstaOperationCompleted == null)) {
                this.TWS_CreatePbxLinkCstaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_CreatePbxLinkCstaOperationCompleted);
            }
            this.InvokeAsync("TWS_CreatePbxLinkCsta", new object[] {
                        PbxLinkCsta}, this.TWS_CreatePbxLinkCstaOperationCompleted, userState);
        }
        
        private void OnTWS_CreatePbxLinkCstaOperationCompleted(object arg) {
            if ((this.TWS_CreatePbxLinkCstaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_CreatePbxLinkCstaCompletedHandler(this, new TWS_CreatePbxLinkCstaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetPbxLinkCsta", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TWS_GetPbxLinkCstaResult")]
        public CPbxLinkCsta TWS_GetPbxLinkCsta(string guidPbxLinkCsta) {
            object[] results = this.Invoke("TWS_GetPbxLinkCsta", new object[] {
                        guidPbxLinkCsta});
            return ((CPbxLinkCsta)(results[0]));
        }
        
        /// <remarks/>
        public void TWS_GetPbxLinkCstaAsync(string guidPbxLinkCsta) {
            this.TWS_GetPbxLinkCstaAsync(guidPbxLinkCsta, null);
        }
        
        /// <remarks/>
        public void TWS_GetPbxLinkCstaAsync(string guidPbxLinkCsta, object userState) {
            if ((this.TWS_GetPbxLinkCstaOperationCompleted == null)) {
                this.TWS_GetPbxLinkCstaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetPbxLinkCstaOperationCompleted);
            }
            this.InvokeAsync("TWS_GetPbxLinkCsta", new object[] {
                        guidPbxLinkCsta}, this.TWS_GetPbxLinkCstaOperationCompleted, userState);
        }
        
        private void OnTWS_GetPbxLinkCstaOperationCompleted(object arg) {
            if ((this.TWS_GetPbxLinkCstaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetPbxLinkCstaCompletedHandler(this, new TWS_GetPbxLinkCstaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_UpdatePbxLinkCsta", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TWS_UpdatePbxLinkCstaResult")]
        public CPbxLinkCsta TWS_UpdatePbxLinkCsta(CPbxLinkCsta PbxLinkCsta) {
            object[] results = this.Invoke("TWS_UpdatePbxLinkCsta", new object[] {
                        PbxLinkCsta});
            return ((CPbxLinkCsta)(results[0]));
        }
        
        /// <remarks/>
        public void TWS_UpdatePbxLinkCstaAsync(CPbxLinkCsta PbxLinkCsta) {
            this.TWS_UpdatePbxLinkCstaAsync(PbxLinkCsta, null);
        }
        
        /// <remarks/>
        public void TWS_UpdatePbxLinkCstaAsync(CPbxLinkCsta PbxLinkCsta, object userState) {
            if ((this.TWS_UpdatePbxLinkCstaOperationCompleted == null)) {
                this.TWS_UpdatePbxLinkCstaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_UpdatePbxLinkCstaOperationCompleted);
            }
            this.InvokeAsync("TWS_UpdatePbxLinkCsta", new object[] {
                        PbxLinkCsta}, this.TWS_UpdatePbxLinkCstaOperationCompleted, userState);
        }
        
        private void OnTWS_UpdatePbxLinkCstaOperationCompleted(object arg) {
            if ((this.TWS_UpdatePbxLinkCstaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_UpdatePbxLinkCstaCompletedHandler(this, new TWS_UpdatePbxLinkCstaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_DeletePbxLinkCsta", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TWS_DeletePbxLinkCstaResult")]
        public int TWS_DeletePbxLinkCsta(string guidPbxLinkCsta) {
            object[] results = this.Invoke("TWS_DeletePbxLinkCsta", new object[] {
                        guidPbxLinkCsta});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void TWS_DeletePbxLinkCstaAsync(string guidPbxLinkCsta) {
            this.TWS_DeletePbxLinkCstaAsync(guidPbxLinkCsta, null);
        }
        
        /// <remarks/>
        public void TWS_DeletePbxLinkCstaAsync(string guidPbxLinkCsta, object userState) {
            if ((this.TWS_DeletePbxLinkCstaOperationCompleted == null)) {
                this.TWS_DeletePbxLinkCstaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeletePbxLinkCstaOperationCompleted);
            }
            this.InvokeAsync("TWS_DeletePbxLinkCsta", new object[] {
                        guidPbxLinkCsta}, this.TWS_DeletePbxLinkCstaOperationCompleted, userState);
        }
        
        private void OnTWS_DeletePbxLinkCstaOperationCompleted(object arg) {
            if ((this.TWS_DeletePbxLinkCstaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_DeletePbxLinkCstaCompletedHandler(this, new TWS_DeletePbxLinkCstaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetAllPbxLinksCstaByDomain", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CPbxLinkCsta[] TWS_GetAllPbxLinksCstaByDomain(string guidDomain) {
            object[] results = this.Invoke("TWS_GetAllPbxLinksCstaByDomain", new object[] {
                        guidDomain});
            return ((CPbxLinkCsta[])(results[0]));
        }
        
        /// <remarks/>
        public void TWS_GetAllPbxLinksCstaByDomainAsync(string guidDomain) {
            this.TWS_GetAllPbxLinksCstaByDomainAsync(guidDomain, null);
        }
        
        /// <remarks/>
        public void TWS_GetAllPbxLinksCstaByDomainAsync(string guidDomain, object userState) {
            if ((this.TWS_GetAllPbxLinksCstaByDomainOperationCompleted == null)) {
                this.TWS_GetAllPbxLinksCstaByDomainOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetAllPbxLinksCstaByDomainOperationCompleted);
            }
            this.InvokeAsync("TWS_GetAllPbxLinksCstaByDomain", new object[] {
                        guidDomain}, this.TWS_GetAllPbxLinksCstaByDomainOperationCompleted, userState);
        }
        
        private void OnTWS_GetAllPbxLinksCstaByDomainOperationCompleted(object arg) {
            if ((this.TWS_GetAllPbxLinksCstaByDomainCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetAllPbxLinksCstaByDomainCompletedHandler(this, new TWS_GetAllPbxLinksCstaByDomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_CreatePbxLinkMitai", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TWS_CreatePbxLinkMitaiResult")]
        public CPbxLinkMitai TWS_CreatePbxLinkMitai(CPbxLinkMitai PbxLinkMitai) {
            object[] results = this.Invoke("TWS_CreatePbxLinkMitai", new object[] {
                        PbxLinkMitai});
            return ((CPbxLinkMitai)(results[0]));
        }
        
        /// <remarks/>
        public void TWS_CreatePbxLinkMitaiAsync(CPbxLinkMitai PbxLinkMitai) {
            this.TWS_CreatePbxLinkMitaiAsync(PbxLinkMitai, null);
        }
        
        /// <remarks/>
        public void TWS_CreatePbxLinkMitaiAsync(CPbxLinkMitai PbxLinkMitai, object userState) {
            if ((this.TWS_CreatePbxLinkMitaiOperationCompleted == null)) {
                this.TWS_CreatePbxLinkMitaiOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_CreatePbxLinkMitaiOperationCompleted);
            }
            this.InvokeAsync("TWS_CreatePbxLinkMitai", new object[] {
                        PbxLinkMitai}, this.TWS_CreatePbxLinkMitaiOperationCompleted, userState);
        }
        
        private void OnTWS_CreatePbxLinkMitaiOperationCompleted(object arg) {
            if ((this.TWS_CreatePbxLinkMitaiCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_CreatePbxLinkMitaiCompletedHandler(this, new TWS_CreatePbxLinkMitaiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CContactsList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActiveRecordBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDatabaseMain))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPersonalContact))]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkVtiXml))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkVtiXmlMedia))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkCsta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkAscotel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkSip))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkTrunkSip))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPbxLinkMitai))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSmsProvider))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSetting))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CApplication))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CParameter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCallbackGroupRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDeviceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDevice))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCallbackGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CImportUsersParameter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCompany))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDomain))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CMailServer))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://telvirex.fr/")]
    public abstract class ActiveRecordHooksBase {
    }
}

#pragma warning restore 1591
