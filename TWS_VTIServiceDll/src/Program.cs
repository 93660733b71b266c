using System;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// VTI server host: creates the starter, which starts the VTI monitors of the instance's
    /// domains, and runs until Enter is pressed, then shuts the monitors down.
    /// </summary>
    internal static class Program
    {
        public static void Main(string[] args)
        {
            CStarter starter = new CStarter();

            Console.WriteLine("Waiting...");
            Console.ReadLine();
            starter.Shutdown();
        }
    }
}
