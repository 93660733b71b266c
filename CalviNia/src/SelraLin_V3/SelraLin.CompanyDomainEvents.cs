namespace CalviNia.SelraLin_V3 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActiveRecordHooksBase))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDirectoryGeneric))]
    [System.Web.Services.WebServiceBindingAttribute(Name="SelraLinSoap", Namespace="http://vendor.example/")]
    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private TWS_CreateCompanyCompletedEventHandler TWS_CreateCompanyCompletedEvent;
        
        private TWS_UpdateCompanyCompletedEventHandler TWS_UpdateCompanyCompletedEvent;
        
        private TWS_GetCompanyCompletedEventHandler TWS_GetCompanyCompletedEvent;
        
        private TWS_GetAllCompaniesCompletedEventHandler TWS_GetAllCompaniesCompletedEvent;
        
        private TWS_DeleteCompanyCompletedEventHandler TWS_DeleteCompanyCompletedEvent;
        
        private TWS_DeleteCompaniesCompletedEventHandler TWS_DeleteCompaniesCompletedEvent;
        
        private TWS_CreateDomainCompletedEventHandler TWS_CreateDomainCompletedEvent;
        
        private TWS_UpdateDomainCompletedEventHandler TWS_UpdateDomainCompletedEvent;
        
        private TWS_GetDomainCompletedEventHandler TWS_GetDomainCompletedEvent;
        
        private TWS_GetDomainsByCompanyCompletedEventHandler TWS_GetDomainsByCompanyCompletedEvent;
        
        private TWS_DeleteDomainCompletedEventHandler TWS_DeleteDomainCompletedEvent;
        
        private TWS_DeleteDomainsCompletedEventHandler TWS_DeleteDomainsCompletedEvent;
        
        private TWS_CreateApplicationCompletedEventHandler TWS_CreateApplicationCompletedEvent;
        
        private TWS_GetApplicationCompletedEventHandler TWS_GetApplicationCompletedEvent;
        
        private TWS_GetAllApplicationsCompletedEventHandler TWS_GetAllApplicationsCompletedEvent;
        
        private TWS_UpdateApplicationCompletedEventHandler TWS_UpdateApplicationCompletedEvent;
        
        private TWS_DeleteApplicationCompletedEventHandler TWS_DeleteApplicationCompletedEvent;
        
        private TWS_GetApplicationByShortNameCompletedEventHandler TWS_GetApplicationByShortNameCompletedEvent;
        
        private TWS_GetDomainByPbxIpCompletedEventHandler TWS_GetDomainByPbxIpCompletedEvent;
        
        private TWS_CreatePbxLinkVtiXmlCompletedEventHandler TWS_CreatePbxLinkVtiXmlCompletedEvent;
        
        private TWS_GetPbxLinkVtiXmlCompletedEventHandler TWS_GetPbxLinkVtiXmlCompletedEvent;
        
        private TWS_UpdatePbxLinkVtiXmlCompletedEventHandler TWS_UpdatePbxLinkVtiXmlCompletedEvent;
        
        private TWS_DeletePbxLinkVtiXmlCompletedEventHandler TWS_DeletePbxLinkVtiXmlCompletedEvent;
        
        private TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler TWS_GetAllPbxLinksVtiXmlByDomainCompletedEvent;
        
        private TWS_CreatePbxLinkVtiXmlMediaCompletedEventHandler TWS_CreatePbxLinkVtiXmlMediaCompletedEvent;
        
        public event TWS_CreateCompanyCompletedEventHandler TWS_CreateCompanyCompleted {
            add {
                TWS_CreateCompanyCompletedEventHandler current = this.TWS_CreateCompanyCompletedEvent;
                TWS_CreateCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateCompanyCompletedEvent, ((TWS_CreateCompanyCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_CreateCompanyCompletedEventHandler current = this.TWS_CreateCompanyCompletedEvent;
                TWS_CreateCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateCompanyCompletedEvent, ((TWS_CreateCompanyCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_UpdateCompanyCompletedEventHandler TWS_UpdateCompanyCompleted {
            add {
                TWS_UpdateCompanyCompletedEventHandler current = this.TWS_UpdateCompanyCompletedEvent;
                TWS_UpdateCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateCompanyCompletedEvent, ((TWS_UpdateCompanyCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_UpdateCompanyCompletedEventHandler current = this.TWS_UpdateCompanyCompletedEvent;
                TWS_UpdateCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateCompanyCompletedEvent, ((TWS_UpdateCompanyCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetCompanyCompletedEventHandler TWS_GetCompanyCompleted {
            add {
                TWS_GetCompanyCompletedEventHandler current = this.TWS_GetCompanyCompletedEvent;
                TWS_GetCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetCompanyCompletedEvent, ((TWS_GetCompanyCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetCompanyCompletedEventHandler current = this.TWS_GetCompanyCompletedEvent;
                TWS_GetCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetCompanyCompletedEvent, ((TWS_GetCompanyCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetAllCompaniesCompletedEventHandler TWS_GetAllCompaniesCompleted {
            add {
                TWS_GetAllCompaniesCompletedEventHandler current = this.TWS_GetAllCompaniesCompletedEvent;
                TWS_GetAllCompaniesCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllCompaniesCompletedEvent, ((TWS_GetAllCompaniesCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetAllCompaniesCompletedEventHandler current = this.TWS_GetAllCompaniesCompletedEvent;
                TWS_GetAllCompaniesCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllCompaniesCompletedEvent, ((TWS_GetAllCompaniesCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_DeleteCompanyCompletedEventHandler TWS_DeleteCompanyCompleted {
            add {
                TWS_DeleteCompanyCompletedEventHandler current = this.TWS_DeleteCompanyCompletedEvent;
                TWS_DeleteCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteCompanyCompletedEvent, ((TWS_DeleteCompanyCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_DeleteCompanyCompletedEventHandler current = this.TWS_DeleteCompanyCompletedEvent;
                TWS_DeleteCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteCompanyCompletedEvent, ((TWS_DeleteCompanyCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_DeleteCompaniesCompletedEventHandler TWS_DeleteCompaniesCompleted {
            add {
                TWS_DeleteCompaniesCompletedEventHandler current = this.TWS_DeleteCompaniesCompletedEvent;
                TWS_DeleteCompaniesCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteCompaniesCompletedEvent, ((TWS_DeleteCompaniesCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_DeleteCompaniesCompletedEventHandler current = this.TWS_DeleteCompaniesCompletedEvent;
                TWS_DeleteCompaniesCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteCompaniesCompletedEvent, ((TWS_DeleteCompaniesCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_CreateDomainCompletedEventHandler TWS_CreateDomainCompleted {
            add {
                TWS_CreateDomainCompletedEventHandler current = this.TWS_CreateDomainCompletedEvent;
                TWS_CreateDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateDomainCompletedEvent, ((TWS_CreateDomainCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_CreateDomainCompletedEventHandler current = this.TWS_CreateDomainCompletedEvent;
                TWS_CreateDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateDomainCompletedEvent, ((TWS_CreateDomainCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_UpdateDomainCompletedEventHandler TWS_UpdateDomainCompleted {
            add {
                TWS_UpdateDomainCompletedEventHandler current = this.TWS_UpdateDomainCompletedEvent;
                TWS_UpdateDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateDomainCompletedEvent, ((TWS_UpdateDomainCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_UpdateDomainCompletedEventHandler current = this.TWS_UpdateDomainCompletedEvent;
                TWS_UpdateDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateDomainCompletedEvent, ((TWS_UpdateDomainCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetDomainCompletedEventHandler TWS_GetDomainCompleted {
            add {
                TWS_GetDomainCompletedEventHandler current = this.TWS_GetDomainCompletedEvent;
                TWS_GetDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDomainCompletedEvent, ((TWS_GetDomainCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetDomainCompletedEventHandler current = this.TWS_GetDomainCompletedEvent;
                TWS_GetDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDomainCompletedEvent, ((TWS_GetDomainCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetDomainsByCompanyCompletedEventHandler TWS_GetDomainsByCompanyCompleted {
            add {
                TWS_GetDomainsByCompanyCompletedEventHandler current = this.TWS_GetDomainsByCompanyCompletedEvent;
                TWS_GetDomainsByCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDomainsByCompanyCompletedEvent, ((TWS_GetDomainsByCompanyCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetDomainsByCompanyCompletedEventHandler current = this.TWS_GetDomainsByCompanyCompletedEvent;
                TWS_GetDomainsByCompanyCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDomainsByCompanyCompletedEvent, ((TWS_GetDomainsByCompanyCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_DeleteDomainCompletedEventHandler TWS_DeleteDomainCompleted {
            add {
                TWS_DeleteDomainCompletedEventHandler current = this.TWS_DeleteDomainCompletedEvent;
                TWS_DeleteDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDomainCompletedEvent, ((TWS_DeleteDomainCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_DeleteDomainCompletedEventHandler current = this.TWS_DeleteDomainCompletedEvent;
                TWS_DeleteDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDomainCompletedEvent, ((TWS_DeleteDomainCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_DeleteDomainsCompletedEventHandler TWS_DeleteDomainsCompleted {
            add {
                TWS_DeleteDomainsCompletedEventHandler current = this.TWS_DeleteDomainsCompletedEvent;
                TWS_DeleteDomainsCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDomainsCompletedEvent, ((TWS_DeleteDomainsCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_DeleteDomainsCompletedEventHandler current = this.TWS_DeleteDomainsCompletedEvent;
                TWS_DeleteDomainsCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDomainsCompletedEvent, ((TWS_DeleteDomainsCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_CreateApplicationCompletedEventHandler TWS_CreateApplicationCompleted {
            add {
                TWS_CreateApplicationCompletedEventHandler current = this.TWS_CreateApplicationCompletedEvent;
                TWS_CreateApplicationCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateApplicationCompletedEvent, ((TWS_CreateApplicationCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_CreateApplicationCompletedEventHandler current = this.TWS_CreateApplicationCompletedEvent;
                TWS_CreateApplicationCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateApplicationCompletedEvent, ((TWS_CreateApplicationCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetApplicationCompletedEventHandler TWS_GetApplicationCompleted {
            add {
                TWS_GetApplicationCompletedEventHandler current = this.TWS_GetApplicationCompletedEvent;
                TWS_GetApplicationCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetApplicationCompletedEvent, ((TWS_GetApplicationCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetApplicationCompletedEventHandler current = this.TWS_GetApplicationCompletedEvent;
                TWS_GetApplicationCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetApplicationCompletedEvent, ((TWS_GetApplicationCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetAllApplicationsCompletedEventHandler TWS_GetAllApplicationsCompleted {
            add {
                TWS_GetAllApplicationsCompletedEventHandler current = this.TWS_GetAllApplicationsCompletedEvent;
                TWS_GetAllApplicationsCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllApplicationsCompletedEvent, ((TWS_GetAllApplicationsCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetAllApplicationsCompletedEventHandler current = this.TWS_GetAllApplicationsCompletedEvent;
                TWS_GetAllApplicationsCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllApplicationsCompletedEvent, ((TWS_GetAllApplicationsCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_UpdateApplicationCompletedEventHandler TWS_UpdateApplicationCompleted {
            add {
                TWS_UpdateApplicationCompletedEventHandler current = this.TWS_UpdateApplicationCompletedEvent;
                TWS_UpdateApplicationCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateApplicationCompletedEvent, ((TWS_UpdateApplicationCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_UpdateApplicationCompletedEventHandler current = this.TWS_UpdateApplicationCompletedEvent;
                TWS_UpdateApplicationCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateApplicationCompletedEvent, ((TWS_UpdateApplicationCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_DeleteApplicationCompletedEventHandler TWS_DeleteApplicationCompleted {
            add {
                TWS_DeleteApplicationCompletedEventHandler current = this.TWS_DeleteApplicationCompletedEvent;
                TWS_DeleteApplicationCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteApplicationCompletedEvent, ((TWS_DeleteApplicationCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_DeleteApplicationCompletedEventHandler current = this.TWS_DeleteApplicationCompletedEvent;
                TWS_DeleteApplicationCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteApplicationCompletedEvent, ((TWS_DeleteApplicationCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetApplicationByShortNameCompletedEventHandler TWS_GetApplicationByShortNameCompleted {
            add {
                TWS_GetApplicationByShortNameCompletedEventHandler current = this.TWS_GetApplicationByShortNameCompletedEvent;
                TWS_GetApplicationByShortNameCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetApplicationByShortNameCompletedEvent, ((TWS_GetApplicationByShortNameCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetApplicationByShortNameCompletedEventHandler current = this.TWS_GetApplicationByShortNameCompletedEvent;
                TWS_GetApplicationByShortNameCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetApplicationByShortNameCompletedEvent, ((TWS_GetApplicationByShortNameCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetDomainByPbxIpCompletedEventHandler TWS_GetDomainByPbxIpCompleted {
            add {
                TWS_GetDomainByPbxIpCompletedEventHandler current = this.TWS_GetDomainByPbxIpCompletedEvent;
                TWS_GetDomainByPbxIpCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDomainByPbxIpCompletedEvent, ((TWS_GetDomainByPbxIpCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetDomainByPbxIpCompletedEventHandler current = this.TWS_GetDomainByPbxIpCompletedEvent;
                TWS_GetDomainByPbxIpCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDomainByPbxIpCompletedEvent, ((TWS_GetDomainByPbxIpCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_CreatePbxLinkVtiXmlCompletedEventHandler TWS_CreatePbxLinkVtiXmlCompleted {
            add {
                TWS_CreatePbxLinkVtiXmlCompletedEventHandler current = this.TWS_CreatePbxLinkVtiXmlCompletedEvent;
                TWS_CreatePbxLinkVtiXmlCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreatePbxLinkVtiXmlCompletedEvent, ((TWS_CreatePbxLinkVtiXmlCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_CreatePbxLinkVtiXmlCompletedEventHandler current = this.TWS_CreatePbxLinkVtiXmlCompletedEvent;
                TWS_CreatePbxLinkVtiXmlCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreatePbxLinkVtiXmlCompletedEvent, ((TWS_CreatePbxLinkVtiXmlCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetPbxLinkVtiXmlCompletedEventHandler TWS_GetPbxLinkVtiXmlCompleted {
            add {
                TWS_GetPbxLinkVtiXmlCompletedEventHandler current = this.TWS_GetPbxLinkVtiXmlCompletedEvent;
                TWS_GetPbxLinkVtiXmlCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetPbxLinkVtiXmlCompletedEvent, ((TWS_GetPbxLinkVtiXmlCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetPbxLinkVtiXmlCompletedEventHandler current = this.TWS_GetPbxLinkVtiXmlCompletedEvent;
                TWS_GetPbxLinkVtiXmlCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetPbxLinkVtiXmlCompletedEvent, ((TWS_GetPbxLinkVtiXmlCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_UpdatePbxLinkVtiXmlCompletedEventHandler TWS_UpdatePbxLinkVtiXmlCompleted {
            add {
                TWS_UpdatePbxLinkVtiXmlCompletedEventHandler current = this.TWS_UpdatePbxLinkVtiXmlCompletedEvent;
                TWS_UpdatePbxLinkVtiXmlCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdatePbxLinkVtiXmlCompletedEvent, ((TWS_UpdatePbxLinkVtiXmlCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_UpdatePbxLinkVtiXmlCompletedEventHandler current = this.TWS_UpdatePbxLinkVtiXmlCompletedEvent;
                TWS_UpdatePbxLinkVtiXmlCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdatePbxLinkVtiXmlCompletedEvent, ((TWS_UpdatePbxLinkVtiXmlCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_DeletePbxLinkVtiXmlCompletedEventHandler TWS_DeletePbxLinkVtiXmlCompleted {
            add {
                TWS_DeletePbxLinkVtiXmlCompletedEventHandler current = this.TWS_DeletePbxLinkVtiXmlCompletedEvent;
                TWS_DeletePbxLinkVtiXmlCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeletePbxLinkVtiXmlCompletedEvent, ((TWS_DeletePbxLinkVtiXmlCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_DeletePbxLinkVtiXmlCompletedEventHandler current = this.TWS_DeletePbxLinkVtiXmlCompletedEvent;
                TWS_DeletePbxLinkVtiXmlCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeletePbxLinkVtiXmlCompletedEvent, ((TWS_DeletePbxLinkVtiXmlCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler TWS_GetAllPbxLinksVtiXmlByDomainCompleted {
            add {
                TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler current = this.TWS_GetAllPbxLinksVtiXmlByDomainCompletedEvent;
                TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllPbxLinksVtiXmlByDomainCompletedEvent, ((TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler current = this.TWS_GetAllPbxLinksVtiXmlByDomainCompletedEvent;
                TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllPbxLinksVtiXmlByDomainCompletedEvent, ((TWS_GetAllPbxLinksVtiXmlByDomainCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
        
        public event TWS_CreatePbxLinkVtiXmlMediaCompletedEventHandler TWS_CreatePbxLinkVtiXmlMediaCompleted {
            add {
                TWS_CreatePbxLinkVtiXmlMediaCompletedEventHandler current = this.TWS_CreatePbxLinkVtiXmlMediaCompletedEvent;
                TWS_CreatePbxLinkVtiXmlMediaCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreatePbxLinkVtiXmlMediaCompletedEvent, ((TWS_CreatePbxLinkVtiXmlMediaCompletedEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
            remove {
                TWS_CreatePbxLinkVtiXmlMediaCompletedEventHandler current = this.TWS_CreatePbxLinkVtiXmlMediaCompletedEvent;
                TWS_CreatePbxLinkVtiXmlMediaCompletedEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreatePbxLinkVtiXmlMediaCompletedEvent, ((TWS_CreatePbxLinkVtiXmlMediaCompletedEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while (!object.ReferenceEquals(current, previous));
            }
        }
    }
}
