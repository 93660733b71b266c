using System;
using TWS_Factory;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    /// <summary>
    /// Event server host: opens the event server's listeners and runs until Enter is pressed.
    /// </summary>
    internal static class Program
    {
        public static void Main(string[] args)
        {
            CFactory.Init();
            CEventAppPool eventAppPool = new CEventAppPool();
            eventAppPool.Start();

            Console.WriteLine("Waiting...");
            Console.ReadLine();
            eventAppPool.Shutdown();
        }
    }
}
