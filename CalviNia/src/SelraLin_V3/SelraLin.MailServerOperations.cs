/*
 * Client-side SOAP proxy calls for mail servers, user-import parameters, directory connectors and
 * collaboration-server deletion, plus completion events for PBX link operations. Each remote
 * operation comes as a triple: a blocking method that sends its arguments through Invoke and casts
 * the first returned value, an Async pair that starts the same call through InvokeAsync, and a
 * private handler that turns the InvokeCompletedEventArgs into the operation's typed event args
 * and raises its Completed event. Each Async method creates its SendOrPostCallback only once and
 * caches it in a per-operation field, so later calls reuse that delegate. Warning 1591 is disabled
 * around the class so its undocumented public members don't raise missing-XML-comment warnings.
 */
#pragma warning disable 1591

namespace CalviNia.SelraLin_V3 {
    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion events for PBX link operations; outside code can only attach or detach
        /// handlers with += and -=, while raising them is left to this class.
        /// </summary>
        public event TWS_GetPbxLinkVtiXmlMediaCompletedEventHandler TWS_GetPbxLinkVtiXmlMediaCompleted;
        
        public event TWS_UpdatePbxLinkVtiXmlMediaCompletedEventHandler TWS_UpdatePbxLinkVtiXmlMediaCompleted;
        
        public event TWS_DeletePbxLinkVtiXmlMediaCompletedEventHandler TWS_DeletePbxLinkVtiXmlMediaCompleted;
        
        public event TWS_GetAllPbxLinksVtiXmlMediaByDomainCompletedEventHandler TWS_GetAllPbxLinksVtiXmlMediaByDomainCompleted;
        
        public event TWS_CreatePbxLinkCstaCompletedEventHandler TWS_CreatePbxLinkCstaCompleted;
        
        public event TWS_GetPbxLinkCstaCompletedEventHandler TWS_GetPbxLinkCstaCompleted;
        
        public event TWS_UpdatePbxLinkCstaCompletedEventHandler TWS_UpdatePbxLinkCstaCompleted;
        
        public event TWS_DeletePbxLinkCstaCompletedEventHandler TWS_DeletePbxLinkCstaCompleted;
        
        public event TWS_GetAllPbxLinksCstaByDomainCompletedEventHandler TWS_GetAllPbxLinksCstaByDomainCompleted;
        
        public event TWS_CreatePbxLinkMitaiCompletedEventHandler TWS_CreatePbxLinkMitaiCompleted;
        
        /// <summary>
        /// Document/literal wrapped binding: the action and both namespaces given here must match
        /// the service contract, and with wrapped style the request element is named after the
        /// operation and each child element after the C# parameter, so renaming
        /// guidCollaborationServer changes what goes on the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_DeleteCollaborationServer", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_DeleteCollaborationServer(string guidCollaborationServer) {
            // Invoke finds this method by the name passed as its first argument to read the SOAP
            // attribute, then serializes the array items against the method's parameters by
            // position; both the name and the order must stay in step with the signature. A SOAP
            // fault from the server surfaces here as an exception, not as a return value.
            object[] results = this.Invoke("TWS_DeleteCollaborationServer", new object[] {
                        guidCollaborationServer});
            // The single wrapped result comes back as the first array item; unboxing it to int
            // throws NullReferenceException if that item is null.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Overload without user state, so the completion event carries a null UserState and
        /// overlapping calls of this operation can't be told apart by it.
        /// </summary>
        public void TWS_DeleteCollaborationServerAsync(string guidCollaborationServer) {
            this.TWS_DeleteCollaborationServerAsync(guidCollaborationServer, null);
        }
        
        /// <summary>
        /// Returns at once; the outcome arrives later through the callback built below, with
        /// userState handed back unchanged in the event args.
        /// </summary>
        public void TWS_DeleteCollaborationServerAsync(string guidCollaborationServer, object userState) {
            // Lazy creation: the delegate is built on the first async call and kept in the field,
            // so every later call passes the same instance.
            if ((this.TWS_DeleteCollaborationServerOperationCompleted == null)) {
                this.TWS_DeleteCollaborationServerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteCollaborationServerOperationCompleted);
            }
            // InvokeAsync captures the caller's synchronization context, so the callback, and with
            // it the Completed event, runs on that context, such as a UI thread, when one exists.
            this.InvokeAsync("TWS_DeleteCollaborationServer", new object[] {
                        guidCollaborationServer}, this.TWS_DeleteCollaborationServerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges the untyped callback to the typed event: the argument is the
        /// InvokeCompletedEventArgs that InvokeAsync built, holding the results array, any error,
        /// the cancel flag and the user state.
        /// </summary>
        private void OnTWS_DeleteCollaborationServerOperationCompleted(object arg) {
            // With no subscriber the outcome, including any error, is dropped without notice, so a
            // handler has to be attached before the call completes.
            if ((this.TWS_DeleteCollaborationServerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed through as they are; turning
                // the results array into a typed value is left to the event args class.
                this.TWS_DeleteCollaborationServerCompleted(this, new TWS_DeleteCollaborationServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same triple as the collaboration-server delete, but the server answers with an array of
        /// CMailServer for the given domain GUID string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetMailServerByDomainGuid", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMailServer[] TWS_GetMailServerByDomainGuid(string guidDomain) {
            object[] results = this.Invoke("TWS_GetMailServerByDomainGuid", new object[] {
                        guidDomain});
            // A reference cast to an array type, so a null first result gives null rather than an
            // exception; code indexing the result should check for that.
            return ((CMailServer[])(results[0]));
        }
        
        /// <summary>
        /// Delegates with a null user state.
        /// </summary>
        public void TWS_GetMailServerByDomainGuidAsync(string guidDomain) {
            this.TWS_GetMailServerByDomainGuidAsync(guidDomain, null);
        }
        
        /// <summary>
        /// Starts the lookup without blocking; the array is later read from the typed event args.
        /// </summary>
        public void TWS_GetMailServerByDomainGuidAsync(string guidDomain, object userState) {
            // Created once per client instance and reused by every later call of this operation.
            if ((this.TWS_GetMailServerByDomainGuidOperationCompleted == null)) {
                this.TWS_GetMailServerByDomainGuidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetMailServerByDomainGuidOperationCompleted);
            }
            this.InvokeAsync("TWS_GetMailServerByDomainGuid", new object[] {
                        guidDomain}, this.TWS_GetMailServerByDomainGuidOperationCompleted, userState);
        }
        
        /// <summary>
        /// Unpacks the InvokeCompletedEventArgs and raises TWS_GetMailServerByDomainGuidCompleted
        /// only if a handler is attached.
        /// </summary>
        private void OnTWS_GetMailServerByDomainGuidOperationCompleted(object arg) {
            if ((this.TWS_GetMailServerByDomainGuidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetMailServerByDomainGuidCompleted(this, new TWS_GetMailServerByDomainGuidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a whole CMailServer: the XML serializer used by the protocol writes its public
        /// fields and read/write properties as child elements of the mailServer element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_CreateMailServeur", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_CreateMailServeur(CMailServer mailServer) {
            object[] results = this.Invoke("TWS_CreateMailServeur", new object[] {
                        mailServer});
            // Unboxes the first result to int, so a null value here throws instead of returning.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null user state, as in the other single-argument overloads.
        /// </summary>
        public void TWS_CreateMailServeurAsync(CMailServer mailServer) {
            this.TWS_CreateMailServeurAsync(mailServer, null);
        }
        
        public void TWS_CreateMailServeurAsync(CMailServer mailServer, object userState) {
            if ((this.TWS_CreateMailServeurOperationCompleted == null)) {
                this.TWS_CreateMailServeurOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_CreateMailServeurOperationCompleted);
            }
            // The same mailServer reference is queued for serialization; the call runs in the
            // background while this method returns.
            this.InvokeAsync("TWS_CreateMailServeur", new object[] {
                        mailServer}, this.TWS_CreateMailServeurOperationCompleted, userState);
        }
        
        /// <summary>
        /// Without a TWS_CreateMailServeurCompleted subscriber the returned int and any error are
        /// lost.
        /// </summary>
        private void OnTWS_CreateMailServeurOperationCompleted(object arg) {
            if ((this.TWS_CreateMailServeurCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_CreateMailServeurCompleted(this, new TWS_CreateMailServeurCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Mirrors the create call: same argument type, same int result, different operation name
        /// and action.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_UpdateMailServer", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_UpdateMailServer(CMailServer mailServer) {
            object[] results = this.Invoke("TWS_UpdateMailServer", new object[] {
                        mailServer});
            // The int comes straight from the server response; this proxy gives it no meaning of
            // its own.
            return ((int)(results[0]));
        }
        
        public void TWS_UpdateMailServerAsync(CMailServer mailServer) {
            this.TWS_UpdateMailServerAsync(mailServer, null);
        }
        
        /// <summary>
        /// Has its own cached callback field, separate from the create operation's, so the two can
        /// be pending at once without sharing a delegate.
        /// </summary>
        public void TWS_UpdateMailServerAsync(CMailServer mailServer, object userState) {
            if ((this.TWS_UpdateMailServerOperationCompleted == null)) {
                this.TWS_UpdateMailServerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_UpdateMailServerOperationCompleted);
            }
            this.InvokeAsync("TWS_UpdateMailServer", new object[] {
                        mailServer}, this.TWS_UpdateMailServerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards results, error, cancel flag and user state to the update event args.
        /// </summary>
        private void OnTWS_UpdateMailServerOperationCompleted(object arg) {
            if ((this.TWS_UpdateMailServerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_UpdateMailServerCompleted(this, new TWS_UpdateMailServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Deletes a mail server by GUID string; the parameter keeps the name
        /// guidCollaborationServer, which is also the element name the server receives, so it can't
        /// be renamed on this side alone.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_DeleteMailServer", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_DeleteMailServer(string guidCollaborationServer) {
            object[] results = this.Invoke("TWS_DeleteMailServer", new object[] {
                        guidCollaborationServer});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Separate from TWS_DeleteCollaborationServerAsync: each operation has its own callback
        /// field and Completed event, even though both send a parameter of the same name.
        /// </summary>
        public void TWS_DeleteMailServerAsync(string guidCollaborationServer) {
            this.TWS_DeleteMailServerAsync(guidCollaborationServer, null);
        }
        
        /// <summary>
        /// Same lazy-callback and InvokeAsync sequence as the other async starters.
        /// </summary>
        public void TWS_DeleteMailServerAsync(string guidCollaborationServer, object userState) {
            if ((this.TWS_DeleteMailServerOperationCompleted == null)) {
                this.TWS_DeleteMailServerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteMailServerOperationCompleted);
            }
            this.InvokeAsync("TWS_DeleteMailServer", new object[] {
                        guidCollaborationServer}, this.TWS_DeleteMailServerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises TWS_DeleteMailServerCompleted only when a handler is attached.
        /// </summary>
        private void OnTWS_DeleteMailServerOperationCompleted(object arg) {
            if ((this.TWS_DeleteMailServerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_DeleteMailServerCompleted(this, new TWS_DeleteMailServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches the import-users parameter sets of one domain as an array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetImportUsersParameterByDomainGuid", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CImportUsersParameter[] TWS_GetImportUsersParameterByDomainGuid(string guidDomain) {
            object[] results = this.Invoke("TWS_GetImportUsersParameterByDomainGuid", new object[] {
                        guidDomain});
            // A null first result gives a null array rather than throwing.
            return ((CImportUsersParameter[])(results[0]));
        }
        
        public void TWS_GetImportUsersParameterByDomainGuidAsync(string guidDomain) {
            this.TWS_GetImportUsersParameterByDomainGuidAsync(guidDomain, null);
        }
        
        /// <summary>
        /// Builds the callback on first use, then passes it with the domain GUID to InvokeAsync.
        /// </summary>
        public void TWS_GetImportUsersParameterByDomainGuidAsync(string guidDomain, object userState) {
            if ((this.TWS_GetImportUsersParameterByDomainGuidOperationCompleted == null)) {
                this.TWS_GetImportUsersParameterByDomainGuidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetImportUsersParameterByDomainGuidOperationCompleted);
            }
            this.InvokeAsync("TWS_GetImportUsersParameterByDomainGuid", new object[] {
                        guidDomain}, this.TWS_GetImportUsersParameterByDomainGuidOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the raw completion data in the operation's typed event args before raising the
        /// event.
        /// </summary>
        private void OnTWS_GetImportUsersParameterByDomainGuidOperationCompleted(object arg) {
            if ((this.TWS_GetImportUsersParameterByDomainGuidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_GetImportUsersParameterByDomainGuidCompleted(this, new TWS_GetImportUsersParameterByDomainGuidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Two-argument operation: the parameter object and the options array go out as two sibling
        /// elements under the wrapper, in this order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_CreateImportUsersParameter", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_CreateImportUsersParameter(CImportUsersParameter importUsersParameter, CImportUsersOptions[] importUsersOptions) {
            // Array order follows the signature, importUsersParameter first and importUsersOptions
            // second; swapping them would pair each value with the wrong parameter.
            object[] results = this.Invoke("TWS_CreateImportUsersParameter", new object[] {
                        importUsersParameter,
                        importUsersOptions});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Delegates with a null user state.
        /// </summary>
        public void TWS_CreateImportUsersParameterAsync(CImportUsersParameter importUsersParameter, CImportUsersOptions[] importUsersOptions) {
            this.TWS_CreateImportUsersParameterAsync(importUsersParameter, importUsersOptions, null);
        }
        
        public void TWS_CreateImportUsersParameterAsync(CImportUsersParameter importUsersParameter, CImportUsersOptions[] importUsersOptions, object userState) {
            if ((this.TWS_CreateImportUsersParameterOperationCompleted == null)) {
                this.TWS_CreateImportUsersParameterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_CreateImportUsersParameterOperationCompleted);
            }
            // Same two values in the same order as the blocking call, plus the cached callback and
            // the caller's state.
            this.InvokeAsync("TWS_CreateImportUsersParameter", new object[] {
                        importUsersParameter,
                        importUsersOptions}, this.TWS_CreateImportUsersParameterOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises TWS_CreateImportUsersParameterCompleted with the server's result, error or
        /// cancellation.
        /// </summary>
        private void OnTWS_CreateImportUsersParameterOperationCompleted(object arg) {
            if ((this.TWS_CreateImportUsersParameterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_CreateImportUsersParameterCompleted(this, new TWS_CreateImportUsersParameterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same shape as the create call: a parameter object plus its options array, returning an
        /// int.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_UpdateImportUsersParameter", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_UpdateImportUsersParameter(CImportUsersParameter importUsersParameter, CImportUsersOptions[] importUsersOptions) {
            // Positional argument list; it must keep the signature's order, as in the create call.
            object[] results = this.Invoke("TWS_UpdateImportUsersParameter", new object[] {
                        importUsersParameter,
                        importUsersOptions});
            return ((int)(results[0]));
        }
        
        public void TWS_UpdateImportUsersParameterAsync(CImportUsersParameter importUsersParameter, CImportUsersOptions[] importUsersOptions) {
            this.TWS_UpdateImportUsersParameterAsync(importUsersParameter, importUsersOptions, null);
        }
        
        /// <summary>
        /// Keeps its own cached callback, independent of the create operation's.
        /// </summary>
        public void TWS_UpdateImportUsersParameterAsync(CImportUsersParameter importUsersParameter, CImportUsersOptions[] importUsersOptions, object userState) {
            if ((this.TWS_UpdateImportUsersParameterOperationCompleted == null)) {
                this.TWS_UpdateImportUsersParameterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_UpdateImportUsersParameterOperationCompleted);
            }
            this.InvokeAsync("TWS_UpdateImportUsersParameter", new object[] {
                        importUsersParameter,
                        importUsersOptions}, this.TWS_UpdateImportUsersParameterOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises TWS_UpdateImportUsersParameterCompleted only if a handler is attached.
        /// </summary>
        private void OnTWS_UpdateImportUsersParameterOperationCompleted(object arg) {
            if ((this.TWS_UpdateImportUsersParameterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_UpdateImportUsersParameterCompleted(this, new TWS_UpdateImportUsersParameterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Deletes one import-users parameter set, sent by GUID string under the element
        /// guidImportUsersParameter.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_DeleteImportUsersParameter", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int TWS_DeleteImportUsersParameter(string guidImportUsersParameter) {
            object[] results = this.Invoke("TWS_DeleteImportUsersParameter", new object[] {
                        guidImportUsersParameter});
            // Unboxed to int; a null first result throws here.
            return ((int)(results[0]));
        }
        
        public void TWS_DeleteImportUsersParameterAsync(string guidImportUsersParameter) {
            this.TWS_DeleteImportUsersParameterAsync(guidImportUsersParameter, null);
        }
        
        /// <summary>
        /// Lazy callback, then a non-blocking call with the GUID.
        /// </summary>
        public void TWS_DeleteImportUsersParameterAsync(string guidImportUsersParameter, object userState) {
            if ((this.TWS_DeleteImportUsersParameterOperationCompleted == null)) {
                this.TWS_DeleteImportUsersParameterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteImportUsersParameterOperationCompleted);
            }
            this.InvokeAsync("TWS_DeleteImportUsersParameter", new object[] {
                        guidImportUsersParameter}, this.TWS_DeleteImportUsersParameterOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the completion data on to the typed delete event.
        /// </summary>
        private void OnTWS_DeleteImportUsersParameterOperationCompleted(object arg) {
            if ((this.TWS_DeleteImportUsersParameterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TWS_DeleteImportUsersParameterCompleted(this, new TWS_DeleteImportUsersParameterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches the directory connectors of a domain as an array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://telvirex.fr/TWS_GetDirectoryConnectorByDomainGuid", RequestNamespace="http://telvirex.fr/", ResponseNamespace="http://telvirex.fr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CDirectoryConnector[] TWS_GetDirectoryConnectorByDomainGuid(string guidDomain) {
            object[] results = this.Invoke("TWS_GetDirectoryConnectorByDomainGuid", new object[] {
                        guidDomain});
            // A null first result gives a null array here.
            return ((CDirectoryConnector[])(results[0]));
        }
        
        /// <summary>
        /// Delegates with a null user state.
        /// </summary>
        public void TWS_GetDirectoryConnectorByDomainGuidAsync(string guidDomain) {
            this.TWS_GetDirectoryConnectorByDomainGuidAsync(guidDomain, null);
        }
        
        /// <summary>
        /// Starts the lookup; its outcome is raised through the directory-connector completion
        /// handler.
        /// </summary>
        public void TWS_GetDirectoryConnectorByDomainGuidAsync(string guidDomain, object userState) {
            // Cached on the first call, like every other operation's callback field.
            if ((this.TWS_GetDirectoryConnectorByDomainGuidOperationCompleted == null)) {
                this.TWS_GetDirectoryConnectorByDomainGuidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTWS_GetDirectoryConnectorByDomainGuidOperationCompleted);
            }
            // The domain GUID is the only element sent; the callback and userState come back when
            // the call ends.
            this.InvokeAsync("TWS_GetDirectoryConnectorByDomainGuid", new object[] {
                        guidDomain}, this.TWS_GetDirectoryConnectorByDomainGuidOperationCompleted, userState);
        }
    }
}

#pragma warning restore 1591
