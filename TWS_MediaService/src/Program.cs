using System;
using TWS_Factory;

namespace Telvirex.TWS.MediaService
{
    /// <summary>
    /// Media service host: starts the media manager (the SIP media bots of each domain and their
    /// rooms) and runs until Enter is pressed.
    /// </summary>
    internal static class Program
    {
        public static void Main(string[] args)
        {
            CFactory.Init();
            CMediaManager mediaManager = new CMediaManager();
            mediaManager.Start();

            Console.WriteLine("Waiting...");
            Console.ReadLine();
            mediaManager.Stop();
        }
    }
}
