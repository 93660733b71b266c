using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace TWS_WebHost
{
    /// <summary>
    /// The behavior of a /Json endpoint: WebHttpBehavior, and the client's address on each request
    /// as a RemoteEndpointMessageProperty (which the services read). .NET's HTTP transport puts
    /// that property on every request; Mono's only on POST requests, so for the others it is taken
    /// from the request that Mono's request context keeps in its internal members.
    /// </summary>
    internal class CJsonBehavior : WebHttpBehavior, IDispatchMessageInspector
    {
        public override void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            base.ApplyDispatchBehavior(endpoint, endpointDispatcher);
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            if (!request.Properties.ContainsKey(RemoteEndpointMessageProperty.Name))
            {
                object client = Member(Member(OperationContext.Current.RequestContext, "Context"), "Request");
                request.Properties.Add(RemoteEndpointMessageProperty.Name,
                    new RemoteEndpointMessageProperty((string)Member(client, "ClientIPAddress"), (int)Member(client, "ClientPort")));
            }
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
        }

        private static object Member(object owner, string name)
        {
            return owner.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner, null);
        }
    }
}
