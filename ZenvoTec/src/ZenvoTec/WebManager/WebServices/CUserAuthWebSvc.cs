/*
 * Builds a UserServiceClient for the user authentication service directly, without the CBaseWebSvc
 * base, and exposes a token request as a task. The constructor picks scheme and binding name from
 * the connection type and formats the address template with scheme, server and port. It then
 * creates the client, and the token call runs the client's synchronous method on the thread pool.
 */
using System;
using System.Threading.Tasks;
using TWS_Logger;
using TWS_Database;
using TWS_Constants;
using BeldaNia;
namespace ZenvoTec.WebManager.WebServices
{
    public class CUserAuthWebSvc
    {
        private UserServiceClient _client;
        public UserServiceClient Client
        {
            get { return _client; }
            private set { _client = value; }
        }

        /// <summary>
        /// Static, so every instance of this class shares one lock.
        /// </summary>
        protected static readonly Object _locker = new Object();
        private string binding_HTTP = "BasicHttpBinding_IUserAuthService";
        private string binding_HTTPS = "BasicHttpsBinding_IUserAuthService";
        private string _remoteAddress = "{0}://{1}:{2}/tws_auth/BelmeRa/BelmeRa.svc";

        public CUserAuthWebSvc(
                WEBSERVICES_CONNECTION_TYPE connectionType,
                string servername,
                int port)
        {
            string schemeConnection = string.Empty;
            string bindingUrl = string.Empty;

            if (connectionType == WEBSERVICES_CONNECTION_TYPE.HTTP ||
                connectionType == WEBSERVICES_CONNECTION_TYPE.TCP)
            {
                schemeConnection = "http";
                bindingUrl = binding_HTTP;

                if (connectionType == WEBSERVICES_CONNECTION_TYPE.TCP)
                    port = 8000;
            }
            else if (connectionType == WEBSERVICES_CONNECTION_TYPE.HTTPS)
            {
                schemeConnection = "https";
                bindingUrl = binding_HTTPS;
            }
            else
                throw (new Exception("ConnectionType Error"));


            string remoteAddress =
                    string.Format(
                    _remoteAddress,
                    schemeConnection, servername, port);

            // _client is assigned only here, so if the constructor throws, no instance exists to
            // call.
            _client = new UserServiceClient(bindingUrl, remoteAddress);
        }

        public Task<CResult<CToken>> TWS_GetMyToken2(string apiKey, string username, string password)
        {
            lock (_locker)
            {
                CLogger.Info();
                return Task.Run(() => Client.SELDAREX_GetMyToken2(apiKey, username, password));
            }
        }
    }
}
