using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SelleNia;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// The event server (030) relays the events that a CTI server pushes on 9001 to the connections
    /// of the event's user.
    /// </summary>
    [Collection("Servers")]
    public class EventServerTests
    {
        public EventServerTests()
        {
            CFactory.Init(ServerFixture.ConnectionString);
        }

        static string NewUserWithToken()
        {
            string user = Guid.NewGuid().ToString(), token = Guid.NewGuid().ToString();
            CContext.Database.Save(new CContact { Guid = user, IsUser = true, Firstname = "event", Lastname = user });
            CContext.Database.Save(new CToken { Guid = token, UserGuid = user, DeliveryTime = DateTime.Now });
            return user + "|" + token;
        }

        [Fact]
        public void EventPushedByACtiServer_ReachesOnlyTheConnectionsOfItsUser()
        {
            string[] a = NewUserWithToken().Split('|'), b = NewUserWithToken().Split('|');
            using (new HostProcess("TWS_EventServer/bin/Debug/TWS_EventServer.exe"))
            using (var clientA = EventSockets.ConnectClient(9000, a[1]))
            using (var clientB = EventSockets.ConnectClient(9000, b[1]))
            using (var jsonA = EventSockets.ConnectClient(8100, a[1]))
            using (var cti = new TcpClient("127.0.0.1", 9001))
            {
                EventSockets.Push(cti.GetStream(), "<TWS_WaitForGenericEvent><tokenGuid>CTI</tokenGuid></TWS_WaitForGenericEvent>");
                EventSockets.Push(cti.GetStream(), "{\"javaClass\":\"com.csc.event.Event\",\"eventType\":\"generic\",\"userGuid\":\"" + a[0] + "\",\"objectGuid\":\"\",\"objectName\":\"100\","
                    + "\"creationDate\":\"2026-12-14T00:10:00\",\"genericMessageEvent\":{\"Class\":\"notice\",\"Application\":\"CTI\",\"Message\":\"hello A\"}}");

                string xml = EventSockets.ReadZeroEnded(clientA);
                Assert.StartsWith("<", xml);
                Assert.Contains("hello A", xml);
                string json = EventSockets.ReadZeroEnded(jsonA);
                Assert.Contains("\"javaClass\"", json);
                Assert.Contains("hello A", json);
                clientB.ReceiveTimeout = 2000;
                Assert.Throws<IOException>(() => EventSockets.ReadZeroEnded(clientB));
            }
        }

        [Fact]
        public void AllEventsConnection_GetsOnlyTheEventTypesOfItsCallbackAll()
        {
            string user = NewUserWithToken().Split('|')[0];
            using (new HostProcess("TWS_EventServer/bin/Debug/TWS_EventServer.exe"))
            using (var generic = new TcpClient("127.0.0.1", 9002) { ReceiveTimeout = 10000 })
            using (var supervision = new TcpClient("127.0.0.1", 9002) { ReceiveTimeout = 2000 })
            using (var cti = new TcpClient("127.0.0.1", 9001))
            {
                foreach (var subscription in new[] { Tuple.Create(generic, "generic"), Tuple.Create(supervision, "supervision") })
                    EventSockets.Push(subscription.Item1.GetStream(), "{\"javaClass\":\"com.csc.event.Event\",\"eventType\":\"generic\",\"userGuid\":\"\",\"objectGuid\":\"\",\"objectName\":\"\","
                        + "\"creationDate\":\"2026-12-14T00:10:00\",\"genericMessageEvent\":{\"Class\":\"callbackAll\",\"Application\":\"Server\",\"Message\":\"" + subscription.Item2 + "\"}}");
                Thread.Sleep(2000);
                EventSockets.Push(cti.GetStream(), "<TWS_WaitForGenericEvent><tokenGuid>CTI</tokenGuid></TWS_WaitForGenericEvent>");
                EventSockets.Push(cti.GetStream(), "{\"javaClass\":\"com.csc.event.Event\",\"eventType\":\"generic\",\"userGuid\":\"" + user + "\",\"objectGuid\":\"\",\"objectName\":\"100\","
                    + "\"creationDate\":\"2026-12-14T00:10:00\",\"genericMessageEvent\":{\"Class\":\"notice\",\"Application\":\"CTI\",\"Message\":\"hello all\"}}");

                Assert.Contains("hello all", EventSockets.ReadFrame(generic));
                Assert.Throws<IOException>(() => EventSockets.ReadFrame(supervision));
            }
        }

        [Fact]
        public void CallSupervision_IsGrantedOnlyByTheLicenceParameter()
        {
            string company = Guid.NewGuid().ToString(), domain = Guid.NewGuid().ToString(), supervisor = Guid.NewGuid().ToString(), user = Guid.NewGuid().ToString();
            CContext.Database.Save(new CCompany { Guid = company, Name = "supervision-" + company });
            CContext.Database.Save(new CDomain { Guid = domain, Name = "supervision-" + domain, CompanyGuid = company });
            CContext.Database.Save(new CContact { Guid = supervisor, IsUser = true, DomainGuid = domain });
            CContext.Database.Save(new CContact { Guid = user, IsUser = true, DomainGuid = domain });
            CContext.Database.Save(new CGroup { Guid = Guid.NewGuid().ToString(), Name = "Supervisors", DomainGuid = domain, UsersGuids = new List<string> { supervisor } });

            Assert.False(CallSupervisionResolver.GetAuthorizationsForSupervisionInformation().ContainsKey(supervisor));

            CContext.Controllers.Parameters.SetValueForDomain("supervision.licence.allowseecallinformation", domain, "Supervisors");

            var authorizations = CallSupervisionResolver.GetAuthorizationsForSupervisionInformation();
            Assert.Contains(user, authorizations[supervisor]);
        }
    }
}
