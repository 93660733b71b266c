using System;
using TWS_Factory;
using Telvirex.TWS.Server.TWS_GenericServices.Lib;

namespace Telvirex.TWS.Server.TWS_GenericServices
{
    /// <summary>
    /// Generic services host: starts the scheduled tasks of the polling manager and the directory
    /// synchronisation loop, and runs until Enter is pressed.
    /// </summary>
    internal static class Program
    {
        public static void Main(string[] args)
        {
            CFactory.Init();
            new CPollingManager().Start();
            new System.Threading.Thread(new TWS_DirectoryManager.CDirectoryManagerSvc().Start) { IsBackground = true }.Start();

            Console.WriteLine("Waiting...");
            Console.ReadLine();
        }
    }
}
