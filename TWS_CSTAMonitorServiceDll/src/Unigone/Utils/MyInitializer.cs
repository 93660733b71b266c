using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Unigone.Utils
{
    /// <summary>
    /// Arguments of MyInitializer.InstanceContextCreated: the instance context WCF created.
    /// </summary>
    public class InstanceContextCreatedEventArgs : EventArgs
    {
        public InstanceContextCreatedEventArgs(InstanceContext instanceContext)
        {
            InstanceContext = instanceContext;
        }

        public InstanceContext InstanceContext { get; private set; }
    }

    /// <summary>
    /// Tells its subscriber each instance context WCF creates for a provider's service.
    /// </summary>
    public class MyInitializer : IInstanceContextInitializer
    {
        public event EventHandler<InstanceContextCreatedEventArgs> InstanceContextCreated;

        public void Initialize(InstanceContext instanceContext, Message message)
        {
            EventHandler<InstanceContextCreatedEventArgs> handler = InstanceContextCreated;
            if (handler != null)
                handler(this, new InstanceContextCreatedEventArgs(instanceContext));
        }
    }
}
