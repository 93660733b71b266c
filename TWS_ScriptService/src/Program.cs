using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using TWS_Factory;

namespace Telvirex.TWS.ScriptService
{
    /// <summary>
    /// Script service host: starts the script manager (RUL script per call event, presence and
    /// date rules, forward checks, recording control), publishes it over .NET Remoting for the
    /// rules web service, and runs until Enter is pressed.
    /// </summary>
    internal static class Program
    {
        public static void Main(string[] args)
        {
            CFactory.Init();

            // The channel (tcp, port of App.config) comes from the configuration file; the
            // published manager lives as long as the process.
            RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
            LifetimeServices.LeaseTime = TimeSpan.Zero;

            CScriptManager manager = new CScriptManager();
            manager.Start();
            RemotingServices.Marshal(manager, "CScriptManager");
            // Mono ends a lease of time zero at its first check (.NET never does): a sponsor renews it.
            new ClientSponsor(TimeSpan.FromDays(1)).Register(manager);

            Console.WriteLine("Waiting...");
            Console.ReadLine();

            manager.Stop();
        }
    }
}
