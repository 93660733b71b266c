using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.Web;
using TWS_Factory;

namespace TWS_WebHost
{
    /// <summary>
    /// The web services, in the application domain System.Web creates for the web application
    /// /tws: the WCF services of CServices.Wcf, and an HttpListener handing every other request
    /// under /tws (the asmx files) to System.Web. Both share the listener of this domain, so they
    /// share the port.
    /// </summary>
    public class CWebHost : MarshalByRefObject
    {
        private readonly List<ServiceHost> _serviceHosts = new List<ServiceHost>();
        private HttpListener _listener;

        /// <summary>Lives as long as the program.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Start(int port)
        {
            CFactory.Init();
            string root = "http://127.0.0.1:" + port;
            foreach (CWcfService service in CServices.Wcf)
            {
                _serviceHosts.Add(service.Open(root));
                Console.WriteLine("WCF  " + service);
            }
            _listener = new HttpListener();
            _listener.Prefixes.Add(root + HttpRuntime.AppDomainAppVirtualPath + "/");
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
            foreach (string asmx in CServices.Asmx)
                Console.WriteLine("asmx " + root + asmx);
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
            }
            catch (Exception)
            {
                return; // the listener is closed
            }
            _listener.BeginGetContext(OnContext, null);
            try
            {
                HttpRuntime.ProcessRequest(new CWorkerRequest(context));
            }
            catch (Exception)
            {
                context.Response.Abort(); // e.g. the client left while sending its request
            }
        }

        public void Stop()
        {
            _listener.Close();
            foreach (ServiceHost host in _serviceHosts)
                host.Close();
            HttpRuntime.Close();
        }
    }
}
