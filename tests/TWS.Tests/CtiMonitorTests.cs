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
using Telvirex.TWS.Server.CTI;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using TWS_Sockets;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// The CSTA monitor (024) on the PBX stand-in, its events relayed by the event server to its
    /// all-events port (9002). Relaying them to a user's own socket rests on event types of a hidden
    /// string table, which the stand-in of the table cannot give.
    /// </summary>
    [Collection("Servers")]
    public class CtiMonitorTests
    {
        const int PbxPort = 3211;

        public CtiMonitorTests()
        {
            CFactory.Init(ServerFixture.ConnectionString);
        }

        static ECCoState StateOf(CMonitor monitor, string device)
        {
            var cco = ((CGenericDevice)monitor.GetDevice(device)).genericCCos.FirstOrDefault();
            return cco == null ? ECCoState.EState_Idle : cco.m_ccoState;
        }

        [Fact]
        public void Call_IsMadeEstablishedAndCleared_AndItsEventsReachTheUser()
        {
            string domain = Guid.NewGuid().ToString(), link = Guid.NewGuid().ToString();
            CContext.Database.Save(new CDomain { Guid = domain, Name = "cti-" + domain });
            CContext.Database.Save(new CPbxLink { Guid = link, DomainGuid = domain, PbxType = EPbxType.eAlcatel4400, Protocol = EProtocol.CSTA, Ip = "127.0.0.1", Port = PbxPort, Capacity = 100, Audit = 5 });
            foreach (string number in new[] { "201", "202" })
            {
                var user = new CContact { Guid = domain + "-" + number, DomainGuid = domain, IsUser = true, Firstname = "ext", Lastname = number };
                user.UserInfos.Enabled = true;
                user.Devices = new List<CDevice> { new CDevice { Guid = Guid.NewGuid().ToString(), DomainGuid = domain, Number = number, Protocole = EProtocol.CSTA, PbxLinkGuid = link } };
                CContext.Database.Save(user);
            }

            using (new HostProcess("stubs/PbxCsta/bin/Debug/PbxCsta.exe", "listening", PbxPort.ToString(), false))
            using (new HostProcess("TWS_EventServer/bin/Debug/TWS_EventServer.exe"))
            using (var allEvents = new TcpClient("127.0.0.1", 9002) { ReceiveTimeout = 10000 })
            {

                // as the monitor service's host joins them
                var eventProvider = new CGenericEventProvider("CTI-TEST");
                var socketClient = EventSockets.ConnectProvider(eventProvider);
                var monitor = new CMonitor(EMonitorType.MONITOR_VOCAL);
                CDomain domainRecord = CContext.Database.Queryable<CDomain>().First(d => d.Guid == domain);
                monitor.Init(ref eventProvider, domainRecord, CContext.Controllers.Admin.GetPbxLinksByProtocol(domain, EProtocol.CSTA));
                monitor.Start(false);
                IGenericMonitor control = monitor;
                try
                {
                    for (int i = 0; i < 100 && control.WebStartCTIMonitor("TWF", "201") != EError.eSuccess; i++)
                        Thread.Sleep(200);
                    Assert.Equal(EError.eSuccess, control.WebStartCTIMonitor("TWF", "202"));

                    Assert.Equal(EError.eSuccess, control.MakeCall("201", "202"));
                    for (int i = 0; i < 50 && StateOf(monitor, "202") != ECCoState.EState_Established; i++)
                        Thread.Sleep(100);
                    Assert.Equal(ECCoState.EState_Established, StateOf(monitor, "201"));
                    Assert.Equal(ECCoState.EState_Established, StateOf(monitor, "202"));
                    Assert.Contains("202", EventSockets.ReadFrame(allEvents));

                    string call = ((CGenericDevice)monitor.GetDevice("201")).genericCCos.First().m_ccoId;
                    Assert.Equal(EError.eSuccess, control.ClearConnection(call, "201"));
                    for (int i = 0; i < 50 && StateOf(monitor, "201") != ECCoState.EState_Idle; i++)
                        Thread.Sleep(100);
                    Assert.Equal(ECCoState.EState_Idle, StateOf(monitor, "201"));

                    Assert.Equal(EError.EE_BadParameter, control.MakeCall("203", "202"));
                }
                finally
                {
                    control.Shutdown();
                    socketClient.Stop();
                }
            }
        }

        [Fact]
        public void CallEvents_GiveTheDeviceItsConnectionState()
        {
            Assert.Equal(EConnectionState.CONN_RINGING, Device.NextState("Delivered", true, null, EConnectionState.CONN_DISCONNECTED));
            Assert.Equal(EConnectionDirection.CONNECTION_DIRECTION_INBOUND, Device.DirectionOf("Delivered", true));
            Assert.Equal(EConnectionState.CONN_HOLD, Device.NextState("Held", true, null, EConnectionState.CONN_ESTABLISHED));
            Assert.Equal(EConnectionState.CONN_ESTABLISHED, Device.NextState("Held", false, null, EConnectionState.CONN_ESTABLISHED));
            Assert.Equal(EConnectionState.CONN_DISCONNECTED, Device.NextState("ConnectionCleared", true, null, EConnectionState.CONN_HOLD));
            Assert.Equal(ECCoState.EState_Held, Device.CCoStateOf(Device.NextState("Retrieved", true, Device.LciHold, EConnectionState.CONN_HOLD)));
        }
    }
}
