#pragma warning disable 1591

namespace Telvirex.TWS.Server.TWS_CiscoWebDialer {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client of the Cisco WebDialer SOAP service (rpc/encoded, namespace urn:WebdialerSoap), with
    /// the operation the click-to-dial code calls. Its address is the setting
    /// TWS_CSTAMonitorServiceDll_TWS_CiscoWebDialer_WebdialerSoap; the caller puts the PBX address in it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WebdialerSoapServiceSoapBinding", Namespace="urn:WebdialerSoap")]
    [SoapIncludeAttribute(typeof(UserProfile))]
    public partial class WebdialerSoap : SoapHttpClientProtocol {

        public WebdialerSoap() {
            this.Url = global::Telvirex.TWS.Server.Properties.Settings.Default.TWS_CSTAMonitorServiceDll_TWS_CiscoWebDialer_WebdialerSoap;
        }

        [SoapRpcMethodAttribute("", RequestNamespace="urn:WebdialerSoap", ResponseNamespace="urn:WebdialerSoap")]
        [return: SoapElementAttribute("getProfileSoapReturn")]
        public GetConfigResponse getProfileSoap(Credential in0, string in1) {
            object[] results = this.Invoke("getProfileSoap", new object[] { in0, in1 });
            return ((GetConfigResponse)(results[0]));
        }
    }

    [System.SerializableAttribute()]
    [SoapTypeAttribute(Namespace="urn:WebdialerSoap")]
    public partial class Credential {
        [SoapElementAttribute(IsNullable=true)]
        public string userID { get; set; }

        [SoapElementAttribute(IsNullable=true)]
        public string password { get; set; }
    }

    [System.SerializableAttribute()]
    [SoapTypeAttribute(Namespace="urn:WebdialerSoap")]
    public partial class GetConfigResponse {
        [SoapElementAttribute(IsNullable=true)]
        public WDDeviceInfo[] deviceInfoList { get; set; }
    }

    [System.SerializableAttribute()]
    [SoapTypeAttribute(Namespace="urn:WebdialerSoap")]
    public partial class WDDeviceInfo {
        [SoapElementAttribute(IsNullable=true)]
        public string deviceName { get; set; }

        [SoapElementAttribute(IsNullable=true)]
        public string[] lines { get; set; }
    }
}

#pragma warning restore 1591
