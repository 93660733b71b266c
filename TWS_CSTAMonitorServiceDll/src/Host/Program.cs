using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Runtime.Remoting;

using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using TWS_Sockets;
using SelleNia;
using Prironor.Trace;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.CTI;
using TWS_LCSProxy;

namespace Telvirex.TWS.Server.CTI.Host
{
    /// <summary>
    /// CSTA monitor service host: one CMonitor per domain that has PBX links of the CSTA protocol,
    /// its events pushed to the event server (EventServerIp:EventServerPort, 9001); the monitors
    /// are registered by domain in CCSTAMonitors, published over .NET Remoting as the App.config
    /// says (the toolkit service reaches them there); one LCS proxy (037) per domain that has RCC
    /// connections, on that table, listening on LCSProxyPort; runs until Enter is pressed, then
    /// shuts the monitors down.
    /// </summary>
    internal static class Program
    {
        public static void Main(string[] args)
        {
            CFactory.Init();

            string eventServerIp = ConfigurationManager.AppSettings["EventServerIp"] ?? "127.0.0.1";
            int eventServerPort = int.Parse(ConfigurationManager.AppSettings["EventServerPort"] ?? "9001");
            string token = ConfigurationManager.AppSettings["EventProviderToken"];

            CGenericEventProvider eventProvider = new CGenericEventProvider(token);
            SocketClient socketClient = new SocketClient(eventProvider, DelimiterType.String, CDelimiter.STATICDELIMITER, 2048, 65535, 20 * 60 * 1000);
            socketClient.AddConnector("TWS_EventServices", new IPEndPoint(IPAddress.Parse(eventServerIp), eventServerPort), EncryptType.None, CompressionType.None, null, 65000, 30000);
            socketClient.Start();

            RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
            CCSTAMonitors cstaMonitors = new CCSTAMonitors();
            List<CMonitor> monitors = new List<CMonitor>();
            CDomain[] domains = CContext.Database.Queryable<CDomain>().ToArray();
            foreach (CDomain domain in domains)
            {
                CPbxLink[] pbxLinks = CContext.Controllers.Admin.GetPbxLinksByProtocol(domain.Guid, EProtocol.CSTA);
                if (pbxLinks == null || pbxLinks.Length == 0)
                    continue;
                ClTrace.WriteLine("Monitor for {0} ({1} links)", domain.Name, pbxLinks.Length);
                CMonitor monitor = new CMonitor(EMonitorType.MONITOR_VOCAL);
                monitor.Init(ref eventProvider, domain, pbxLinks);
                cstaMonitors.Add(domain.Guid, monitor);
                monitor.Start(true);
                monitors.Add(monitor);
            }
            int lcsPort = int.Parse(ConfigurationManager.AppSettings["LCSProxyPort"] ?? "5060");
            foreach (CDomain domain in domains)
            {
                CRccConnection[] rccConnections = CContext.Controllers.Admin.GetRccConnectionsByDomain(domain.Guid);
                if (rccConnections == null || rccConnections.Length == 0)
                    continue;
                ClTrace.WriteLine("LCS proxy for {0} on port {1}", domain.Name, lcsPort);
                new CLCSProxyServer(ref cstaMonitors, domain.Guid, rccConnections[0].OcsIp, lcsPort).Start();
            }

            Console.WriteLine("Waiting...");
            Console.ReadLine();
            foreach (CMonitor monitor in monitors)
                ((IGenericMonitor)monitor).Shutdown();
            socketClient.Stop();
        }
    }
}
