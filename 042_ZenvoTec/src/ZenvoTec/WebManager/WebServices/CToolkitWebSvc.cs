using System;
using System.Threading.Tasks;
using TWS_Logger;
using TWS_Constants;
using TWS_WindowsHook;
using SytaTec;
namespace ZenvoTec.WebManager.WebServices
{
    /// <summary>
    /// Wraps the toolkit service proxy with the same event-to-Task pattern and the same shared lock
    /// as the base class.
    /// </summary>
    public class CToolkitWebSvc :
        CBaseWebSvc<ToolkitWebSvcClient>
    {
        public CToolkitWebSvc(
                WEBSERVICES_CONNECTION_TYPE connectionType,
                string servername,
                int port)
            : base(connectionType, servername, port)
        {
            // Binding names must match endpoint configuration names; they are set before
            // SetRemoteAddress builds the endpoint.
            base.binding_HTTP = "BasicHttpBinding_IToolkitWebSvc";
            base.binding_HTTPS = "BasicHttpsBinding_IToolkitWebSvc";
            base.binding_TCP = "NetTcpBinding_IToolkitWebSvc";
            // {0}, {1} and {2} become scheme, server name and port.
            base.remoteAddress =
                "{0}://{1}:{2}/tws/SytaTec/SytaTec.svc";
            base.SetRemoteAddress();
        }

        public Task<String> TWS_GetBisNumber(string guidToken, string device)
        {
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<String>();
                EventHandler<TWS_GetBisNumberCompletedEventArgs> eventHandler = null;
                // Error is checked first, then cancellation; only then is e.Result read, because
                // reading it after a fault would throw.
                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_GetBisNumberCompleted -= eventHandler;
                    }
                };

                Client.TWS_GetBisNumberCompleted += eventHandler;
                Client.TWS_GetBisNumberAsync(guidToken, device);
                return tcs.Task;
            }
        }

        /// <summary>
        /// The number in "to" is sent as is; any normalizing happens on the service.
        /// </summary>
        public Task<String> TWS_NormalizeNumber(string guidToken, string to)
        {
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<String>();
                EventHandler<TWS_NormalizeNumberCompletedEventArgs> eventHandler = null;
                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_NormalizeNumberCompleted -= eventHandler;
                    }
                };

                Client.TWS_NormalizeNumberCompleted += eventHandler;
                Client.TWS_NormalizeNumberAsync(guidToken, to);
                return tcs.Task;
            }
        }

        public Task<int> TWS_WebRegisterVirtualSip(string guidToken, string app, string device)
        {
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<int>();
                EventHandler<TWS_WebRegisterVirtualSipCompletedEventArgs> eventHandler = null;
                // With an int result, a cancelled or faulted call never yields a default 0; it
                // surfaces as a cancelled or faulted task instead.
                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_WebRegisterVirtualSipCompleted -= eventHandler;
                    }
                };

                Client.TWS_WebRegisterVirtualSipCompleted += eventHandler;
                Client.TWS_WebRegisterVirtualSipAsync(guidToken, app, device);
                return tcs.Task;
            }
        }
    }
}
