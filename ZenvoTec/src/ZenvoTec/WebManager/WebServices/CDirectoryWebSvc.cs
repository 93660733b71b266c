/*
 * Wraps the directory service client. It adds no operations and only sets the endpoint names and
 * the address template for that client.
 */
using TWS_Constants;
using TWS_Database;
using TaldeVan;
using TWS_Logger;

namespace ZenvoTec.WebManager.WebServices
{
    public class CDirectoryWebSvc : CBaseWebSvc<DirectoryServiceClient>
    {

        public CDirectoryWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
            : base(connectionType, servername, port)
        {
            base.binding_HTTP = "BasicHttpBinding_IDirectoryService";
            base.binding_HTTPS = "BasicHttpsBinding_IDirectoryService";
            base.binding_TCP = "NetTcpBinding_IDirectoryService";
            base.remoteAddress = "{0}://{1}:{2}/tws/LorbeLix/LorbeLix.svc";

            // This call must come last, because the base class reads the fields set just above
            // when it builds the client.
            base.SetRemoteAddress();
        }
    }
}
