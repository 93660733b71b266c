/*
 * Wraps the media service client. It sets only the endpoint names and the address template, and
 * adds no operations.
 */
using TWS_Database;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using ZenvoTec.UIModels;

namespace ZenvoTec.WebManager.WebServices
{
    public class CMediaWebSvc : CBaseWebSvc<BelmeVo.MediaServiceClient>
    {

        public CMediaWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
            : base(connectionType, servername, port)
        {
            base.binding_HTTP = "BasicHttpBinding_IMediaWebSvc";
            base.binding_HTTPS = "BasicHttpsBinding_IMediaWebSvc";
            base.binding_TCP = "NetTcpBinding_IMediaWebSvc";
            base.remoteAddress = "{0}://{1}:{2}/tws/BelmeVo/BelmeVo.svc";

            // This is called after the four assignments, since the base class builds the client
            // from them.
            base.SetRemoteAddress();
        }

    }
}
