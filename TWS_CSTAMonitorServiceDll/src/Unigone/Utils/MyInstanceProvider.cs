using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Unigone.Utils
{
    /// <summary>
    /// Hands WCF the one service object a provider created (a phone provider or the FreeSWITCH
    /// provider) instead of a new object per call, so that the provider can reach the object that
    /// serves the requests through GetInstance().
    /// </summary>
    public class MyInstanceProvider : IInstanceProvider, IEndpointBehavior
    {
        private readonly object m_Provider;
        private readonly object m_Instance;

        public MyInstanceProvider(object provider, object instance)
        {
            m_Provider = provider;
            m_Instance = instance;
        }

        public object GetInstance()
        {
            return m_Instance;
        }

        public object GetInstance(InstanceContext instanceContext)
        {
            return m_Instance;
        }

        public object GetInstance(InstanceContext instanceContext, Message message)
        {
            return m_Instance;
        }

        public void ReleaseInstance(InstanceContext instanceContext, object instance)
        {
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.InstanceProvider = this;
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
