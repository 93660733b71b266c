/*
 * Shared base of the service wrappers. Derived constructors set the endpoint names and the address
 * template, then SetRemoteAddress picks one name and scheme and creates the client T.
 */
using System;
using System.ServiceModel;

namespace ZenvoTec.WebManager.WebServices
{
    public class CBaseWebSvc<T>
    {
        /// <summary>
        /// The field is static in a generic class, so one lock exists per client type T and is
        /// shared by every wrapper instance of that type.
        /// </summary>
        protected static readonly object _locker = new object();

        private string _servername;
        private int _port;
        private WEBSERVICES_CONNECTION_TYPE _connectionType;

        protected string binding_HTTP;
        protected string binding_HTTPS;
        protected string binding_TCP;
        protected string remoteAddress;

        private T _client;
        public T Client
        {
            get
            {
                return _client;
            }
        }

        public CBaseWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
        {
            _connectionType = connectionType;
            _servername = servername;
            _port = port;
        }

        protected void SetRemoteAddress()
        {
            string proto = string.Empty;
            string binding = string.Empty;

            if (_connectionType == WEBSERVICES_CONNECTION_TYPE.HTTP)
            {
                proto = "http";
                binding = binding_HTTP;
            }
            else if (_connectionType == WEBSERVICES_CONNECTION_TYPE.HTTPS)
            {
                proto = "https";
                binding = binding_HTTPS;
            }
            else if (_connectionType == WEBSERVICES_CONNECTION_TYPE.TCP)
            {
                proto = "net.tcp";
                binding = binding_TCP;
            }
            else
            {
                // Any other connection type aborts the derived constructor, and no client is
                // created.
                throw new Exception("ConnectionType Error");
            }

            // The template slots are {0} for the scheme, {1} for the server and {2} for the port.
            // For example, TCP on port 808 yields net.tcp, then the server, then :808.
            string remoteAddress = string.Format(this.remoteAddress, proto, _servername, _port);
            // This calls the constructor of T that takes an endpoint configuration name and a
            // remote address.
            _client = (T)Activator.CreateInstance(typeof(T), binding, remoteAddress);
        }
    }
}
