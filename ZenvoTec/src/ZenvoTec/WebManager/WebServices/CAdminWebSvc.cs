/*
 * Wraps the admin service client. Each of its two operations logs, then runs the blocking client
 * call on a thread-pool task and returns that task.
 */
using System;
using System.Threading.Tasks;
using TWS_AdminService;
using TWS_Database;
using TWS_Logger;

namespace ZenvoTec.WebManager.WebServices
{
    public class CAdminWebSvc : CBaseWebSvc<AdminServiceClient>
    {

        public CAdminWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
            : base(connectionType, servername, port)
        {
            // Each of these endpoint configuration names belongs to one connection type.
            // SetRemoteAddress reads them, so it must come after these assignments.
            base.binding_HTTP = "BasicHttpBinding_IAdminService";
            base.binding_HTTPS = "BasicHttpsBinding_IAdminService";
            base.binding_TCP = "NetTcpBinding_IAdminService";
            base.remoteAddress = "{0}://{1}:{2}/tws/SelraLin/SelraLin.svc";

            base.SetRemoteAddress();
        }
        
        public Task<CMiniParameter> TWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid)
        {
            // The lock covers only the logging and the queueing of the task, not the remote call
            // itself.
            lock (_locker)
            {
                CLogger.Info();
                return Task.Run(() => Client.TWS_GetMiniParameter(parameterName, userGuid, domainGuid));
            }
        }

        public Task<string> TWS_GetVersion()
        {
            lock (_locker)
            {
                CLogger.Info();
                return Task.Run(() => Client.TWS_GetVersion());
            }
        }


    }
}
