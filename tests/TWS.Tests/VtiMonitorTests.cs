using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SelleNia;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using TWS_Sockets;
using Xunit;
using VtiMonitor = Telvirex.TWS.Server.VTI.CMonitor;

namespace TWS.Tests
{
    /// <summary>
    /// The VTI monitor (058), as 059's CStarter builds it, on the POPC PBX stand-in, its events
    /// relayed by the event server to its all-events port.
    /// </summary>
    [Collection("Servers")]
    public class VtiMonitorTests
    {
        const int PbxPort = 2628;

        static ECCoState StateOf(VtiMonitor monitor, string device)
        {
            var cco = ((CGenericDevice)monitor.getDeviceByNumber(device)).genericCCos.FirstOrDefault();
            return cco == null ? ECCoState.IDLE : cco.m_ccoState;
        }

        [Fact]
        public void Call_IsPlacedAndClearedThroughThePopcLink_AndTheMonitoredDevicesAreSaved()
        {
            CFactory.Init(ServerFixture.ConnectionString);
            string domain = Guid.NewGuid().ToString(), link = Guid.NewGuid().ToString();
            CContext.Database.Save(new CDomain { Guid = domain, Name = "vti-" + domain });
            CContext.Database.Save(new CPbxLink { Guid = link, DomainGuid = domain, Protocol = EProtocol.TAPI, PbxType = EPbxType.ALCATEL_OXE, Ip = "127.0.0.1", Port = PbxPort, Capacity = 100 });
            foreach (string number in new[] { "100", "200" })
            {
                var user = new CContact { Guid = domain + "-" + number, DomainGuid = domain, IsUser = true, Firstname = "ext", Lastname = number };
                user.UserInfos.Enabled = true;
                user.Devices = new List<CDevice> { new CDevice { Guid = Guid.NewGuid().ToString(), DomainGuid = domain, Number = number, Protocole = EProtocol.TAPI, PbxLinkGuid = link } };
                CContext.Database.Save(user);
            }

            using (new HostProcess("stubs/PbxPopc/bin/Debug/PbxPopc.exe", "listening", PbxPort.ToString(), false))
            using (new HostProcess("TWS_EventServer/bin/Debug/TWS_EventServer.exe"))
            using (var allEvents = new TcpClient("127.0.0.1", 9002) { ReceiveTimeout = 10000 })
            {
                var eventProvider = new CGenericEventProvider("VTI-TEST");
                var socketClient = EventSockets.ConnectProvider(eventProvider);
                var monitor = new VtiMonitor(EMonitorType.VTIXML_SERVER);
                monitor.Init(eventProvider, CContext.Database.Queryable<CDomain>().First(d => d.Guid == domain), CContext.Controllers.Admin.GetPbxLinksByProtocol(domain, EProtocol.TAPI));
                monitor.Start(false);
                IGenericMonitor control = monitor;
                try
                {
                    for (int i = 0; i < 100 && control.WebStartCTIMonitor("TEST", "100") != EError.eSuccess; i++)
                        Thread.Sleep(200);
                    Assert.Equal(EError.eSuccess, control.WebStartCTIMonitor("TEST", "200"));
                    for (int i = 0; i < 50 && ((Telvirex.TWS.Server.VTI.Device)monitor.getDeviceByNumber("100")).m_pretelCom == null; i++)
                        Thread.Sleep(100);

                    Assert.Equal(EError.eSuccess, control.InterceptCall("100", "200"));
                    Assert.Equal(0, ((Telvirex.TWS.Server.VTI.Device)monitor.getDeviceByNumber("100")).m_pretelCom.actionCCO().Count);
                    Assert.Equal(EError.eSuccess, control.MakeCall("100", "200"));
                    for (int i = 0; i < 50 && (StateOf(monitor, "100") != ECCoState.CONNECTED || StateOf(monitor, "200") != ECCoState.CONNECTED); i++)
                        Thread.Sleep(100);
                    Assert.Equal(ECCoState.CONNECTED, StateOf(monitor, "200"));
                    string frames = "";
                    for (int i = 0; i < 20 && !frames.Contains("<m_publicUserNumber>200</m_publicUserNumber>"); i++)
                        frames += EventSockets.ReadFrame(allEvents);

                    Assert.Equal(EError.eSuccess, control.ClearConnectionActive("100"));
                    for (int i = 0; i < 50 && StateOf(monitor, "100") != ECCoState.IDLE; i++)
                        Thread.Sleep(100);
                    Assert.Equal(ECCoState.IDLE, StateOf(monitor, "100"));

                    monitor.SaveMonitoredDevice();
                    string saved = AppDomain.CurrentDomain.BaseDirectory + "VTI_vti-" + domain + "_" + domain + ".devices";
                    Assert.Equal(new[] { "100", "200" }, File.ReadAllLines(saved).OrderBy(n => n));
                }
                finally
                {
                    control.Shutdown();
                    socketClient.Stop();
                }
            }
        }
    }
}
