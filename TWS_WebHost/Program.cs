using System;
using System.Configuration;
using System.Web.Hosting;

namespace TWS_WebHost
{
    /// <summary>
    /// Web host of the suite: serves the asmx and WCF web services on 127.0.0.1, at the port of the
    /// AppSetting WebPort (or of the first argument), until Enter is pressed. The web application
    /// /tws is this program's folder; its services read their settings from Web.config there.
    /// </summary>
    internal static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["WebPort"]);
            CWebHost host = (CWebHost)ApplicationHost.CreateApplicationHost(typeof(CWebHost), "/tws", AppDomain.CurrentDomain.BaseDirectory);
            host.Start(port);

            Console.WriteLine("Waiting...");
            Console.ReadLine();
            host.Stop();
        }
    }
}
