using System;
using System.ServiceModel;

namespace TWS.Tests
{
    /// <summary>
    /// The suite's web host, started as the README starts it, for one test class.
    /// </summary>
    public sealed class WebHostFixture : IDisposable
    {
        public const string Root = "http://127.0.0.1:8000";

        private readonly HostProcess host = new HostProcess("TWS_WebHost/bin/Debug/TWS_WebHost.exe");

        public static T Channel<T>(string path)
        {
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            return new ChannelFactory<T>(binding, new EndpointAddress(Root + path)).CreateChannel();
        }

        public void Dispose()
        {
            host.Dispose();
        }
    }
}
