/*
 * Holds a licensing service client. Unlike the other wrappers, it does not derive from the shared
 * base class, so it has no lock and no connection-type switch.
 */
using System.ServiceModel;
using ZenvoTec.TWS_Licensing;

namespace ZenvoTec.WebManager.WebServices
{
    public class CLicensingWebSvc
    {
        private LicensingServicesClient _client;
        public LicensingServicesClient Client
        {
            get
            {
                return _client;
            }
        }

        private string binding_HTTP = "BasicHttpBinding_ILicensingServices";
        private string remoteAddress_HTTP = "http://register.telvirex.fr/Licenses/TWS_LicensingServices.svc";

        public CLicensingWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
        {
            string proto = string.Empty;
            string binding = string.Empty;

            proto = "http";
            binding = binding_HTTP;

            // The client always uses the HTTP endpoint name and the fixed address taken from the
            // fields above.
            _client = new LicensingServicesClient(binding, remoteAddress_HTTP);
        }
    }
}
