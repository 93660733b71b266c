// Stand-in for the PBX (the telephone switch and its CSTA CTI link), which a test bed does not have.
// It listens on 127.0.0.1 and speaks CSTA through the same stand-in codec as the monitor service
// (stubs/Unigone.Asn1RT with stubs/CSTAp2V3 and stubs/CSTAp3V3): it accepts the ACSE association,
// answers monitor start/stop, make call, answer call, clear connection, clear call, hold, retrieve,
// set feature (the message-waiting lamp, logged "PBX: lamp <device> on|off") and system status (the
// monitor's audit), and sends service initiated, originated, delivered,
// established, connection cleared, call cleared, held and retrieved events to the monitors of the
// devices involved. Devices are extension numbers (1 to 8 digits); a called device rings and answers
// by itself after a short delay.
//   PbxCsta.exe [port] [--auto-answer <ms>]      (port 3211, auto-answer 1000 ms; 0 = never)
using System;
using System.Threading;

namespace PbxCsta
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 3211;
            CallModel model = new CallModel();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--auto-answer" && i + 1 < args.Length)
                    model.AutoAnswerMs = int.Parse(args[++i]);
                else if (!int.TryParse(args[i], out port))
                {
                    Console.Error.WriteLine("usage: PbxCsta.exe [port] [--auto-answer <ms>]");
                    return 2;
                }
            }
            PbxServer server = new PbxServer(port, model);
            server.Start();
            Console.WriteLine("PbxCsta listening on 127.0.0.1:{0} (auto-answer {1} ms)", server.Port, model.AutoAnswerMs);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
