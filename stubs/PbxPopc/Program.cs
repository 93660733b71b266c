// Stand-in for the Alcatel exchange's POPC link (the PBX that the VTI server's provider connects to),
// which a test bed does not have. It listens on 127.0.0.1 and speaks POPC (ROS invokes) through the
// same stand-in codec as the VTI server (stubs/Unigone.Asn1RT with stubs/PopcV3): every PDU is the
// stand-in's tag 0x30, a 4-byte big-endian length and the body. It answers a device's service
// connection (ServiceCx) with a ServiceCx and a PreTelCom offering the make-call action, places a
// call on a PreTelCom make-call, clears it on a TelCom carrying the release special key (100), puts
// the answered call on hold or takes it back on one carrying the hold key (110), and sends the
// TelCom events (progress, answer, hold, retrieve, clear) and a VoiceOrders event (media of the
// answered call) to the devices involved. Devices are extension numbers; a called device answers by
// itself after a short delay. A small in-memory call model only.
//   PbxPopc.exe [port] [--auto-answer <ms>]      (port 2555, auto-answer 1000 ms; 0 = never)
using System;
using System.Threading;

namespace PbxPopc
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 2555;
            CallModel model = new CallModel();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--auto-answer" && i + 1 < args.Length)
                    model.AutoAnswerMs = int.Parse(args[++i]);
                else if (!int.TryParse(args[i], out port))
                {
                    Console.Error.WriteLine("usage: PbxPopc.exe [port] [--auto-answer <ms>]");
                    return 2;
                }
            }
            PbxServer server = new PbxServer(port, model);
            server.Start();
            Console.WriteLine("PbxPopc listening on 127.0.0.1:{0}", server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
