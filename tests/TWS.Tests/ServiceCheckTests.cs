using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using TWS_Constants;
using TWS_Database;
using TWS_Interfaces;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// The service check of the generic services host (020) starts the suite's programs that are
    /// stopped, on the stand-in of the service manager.
    /// </summary>
    [Collection("Servers")]
    public class ServiceCheckTests
    {
        const string GenericServices = "TWS_GenericServices/bin/Debug/";

        /// <summary>Turns the service check on or off, as the admin does (read with no user: the parameter's value).</summary>
        internal static void SetServiceCheck(IAdminService admin, bool on)
        {
            CParameter check = admin.TWS_AllParameters().Result.FirstOrDefault(p => p.Name == Parameter.CHECK_SERVICES) ?? new CParameter { Name = Parameter.CHECK_SERVICES };
            check.DefaultValue = on.ToString();
            admin.TWS_SaveParameter(check);
        }

        [Fact]
        public void StoppedEventServer_IsStartedByTheCheck_AndTheRunningWebHostIsNot()
        {
            string log = Path.Combine(ServerFixture.RepositoryRoot, GenericServices, "TWS_GenericServices_" + DateTime.Now.ToString("yyyy_MM_dd") + ".log");
            long logged = File.Exists(log) ? new FileInfo(log).Length : 0;
            using (new HostProcess("TWS_WebHost/bin/Debug/TWS_WebHost.exe"))
            {
                SetServiceCheck(WebHostFixture.Channel<IAdminService>("/tws/SelraLin/SelraLin.svc"), true);
                Assert.False(Answers(9000));
                using (new HostProcess(GenericServices + "TWS_GenericServices.exe"))
                    Assert.True(Within(60, () => Answers(9000)));
            }
            // What the check started (the stored PBX links and bots groups may add the script, CSTA,
            // VTI and media services) stops with the host.
            Assert.True(Within(60, () => !new[] { 9000, 9010, 9011, 9012, 5060 }.Any(Answers)));
            string written;
            using (var stream = File.OpenRead(log))
            {
                stream.Position = logged;
                written = new StreamReader(stream).ReadToEnd();
            }
            Assert.Contains("TWS Event Waiting until service becomes ready", written);
            Assert.Contains("TWS Event Service is running", written);
            Assert.Contains("TWS Web Service is running", written);
            Assert.DoesNotContain("TWS Web Waiting", written);
        }

        static bool Answers(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        static bool Within(int seconds, Func<bool> condition)
        {
            for (int i = 0; i < seconds * 2; i++, Thread.Sleep(500))
                if (condition())
                    return true;
            return false;
        }
    }
}
