/*
 * Exposes three ToolkitWebSvcClient operations as tasks by running the client's synchronous calls
 * on the thread pool with Task.Run. As in the social collaboration service, the constructor
 * assigns binding names and an address template before calling SetRemoteAddress.
 */
using System;
using System.Threading.Tasks;
using TWS_Logger;
using TWS_Constants;
using TWS_ToolkitService;
namespace ZenvoTec.WebManager.WebServices
{
    public class CToolkitWebSvc :
        CBaseWebSvc<ToolkitWebSvcClient>
    {
        public CToolkitWebSvc(
                WEBSERVICES_CONNECTION_TYPE connectionType,
                string servername,
                int port)
            : base(connectionType, servername, port)
        {
            base.binding_HTTP = "BasicHttpBinding_IToolkitWebSvc";
            base.binding_HTTPS = "BasicHttpsBinding_IToolkitWebSvc";
            base.binding_TCP = "NetTcpBinding_IToolkitWebSvc";
            base.remoteAddress =
                "{0}://{1}:{2}/tws/SytaTec/SytaTec.svc";
            base.SetRemoteAddress();
        }

        public Task<String> TWS_GetBisNumber(string guidToken, string device)
        {
            lock (_locker)
            {
                CLogger.Info();
                // The lock covers only creating the task: the blocking call runs later on a pool
                // thread outside _locker, and any exception it throws is stored in the returned
                // task.
                return Task.Run(() => Client.TWS_GetBisNumber(guidToken, device));
            }
        }

        public Task<String> TWS_NormalizeNumber(string guidToken, string to)
        {
            lock (_locker)
            {
                CLogger.Info();
                return Task.Run(() => Client.TWS_NormalizeNumber(guidToken, to));
            }
        }

        public Task<int> TWS_WebRegisterVirtualSip(string guidToken, string app, string device)
        {
            lock (_locker)
            {
                CLogger.Info();
                return Task.Run(() => Client.TWS_WebRegisterVirtualSip(guidToken, app, device));
            }
        }
    }
}
