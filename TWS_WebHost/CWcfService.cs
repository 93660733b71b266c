using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Xml;

namespace TWS_WebHost
{
    /// <summary>
    /// A self-hosted WCF service: its class, its contract and its addresses. Each address gets a
    /// BasicHttpBinding endpoint; where the contract has [WebGet] or [WebInvoke] operations, the
    /// address followed by /Json gets a WebHttpBinding endpoint answering JSON.
    /// </summary>
    internal class CWcfService
    {
        private readonly Type _service;
        private readonly Type _contract;
        private readonly string[] _paths;

        public CWcfService(Type service, Type contract, params string[] paths)
        {
            _service = service;
            _contract = contract;
            _paths = paths;
        }

        public ServiceHost Open(string root)
        {
            ServiceHost host = new ServiceHost(_service);
            bool web = _contract.GetMethods().Any(m => m.IsDefined(typeof(WebGetAttribute), false) || m.IsDefined(typeof(WebInvokeAttribute), false));
            foreach (string path in _paths)
            {
                // Exact: the listener takes the address's own host (127.0.0.1), not every address.
                // Under Mono the /Json endpoint must come first, or SOAP requests find no endpoint.
                if (web)
                    host.AddServiceEndpoint(_contract, new WebHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact,
                        MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue }, root + path + "/Json")
                        .Behaviors.Add(new CJsonBehavior { DefaultOutgoingResponseFormat = WebMessageFormat.Json });
                host.AddServiceEndpoint(_contract, new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact,
                    MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max }, root + path);
            }
            host.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true, HttpGetUrl = new Uri(root + _paths[0]) });
            host.Open();
            return host;
        }

        public override string ToString()
        {
            return _service.FullName + " at " + string.Join(", ", _paths);
        }
    }
}
