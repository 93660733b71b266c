using System.Threading.Tasks;
using BeldaNia;
using TWS_Database;
using TWS_Logger;

namespace ZenvoTec.WebManager.WebServices
{
    /// <summary>
    /// Wrapper for the user service (/tws/BelmeRa/BelmeRa.svc).
    /// </summary>
    public class CUserWebSvc : CBaseWebSvc<UserServiceClient>
    {
        public CUserWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
            : base(connectionType, servername, port)
        {
            base.binding_HTTP = "BasicHttpBinding_IUserService";
            base.binding_HTTPS = "BasicHttpsBinding_IUserService";
            base.binding_TCP = "NetTcpBinding_IUserService";
            base.remoteAddress = "{0}://{1}:{2}/tws/BelmeRa/BelmeRa.svc";

            base.SetRemoteAddress();
        }

        public Task<CResult> TWS_SetUserPresence(string guidToken, CPresenceInfo presence)
        {
            lock (_locker)
            {
                CLogger.Info();
                return Task.Run(() => Client.SELDAREX_SetUserPresence(guidToken, presence));
            }
        }
    }
}
