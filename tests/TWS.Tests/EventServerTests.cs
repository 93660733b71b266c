using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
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
        static readonly byte[] Delimiter = { 0x0D, 0x0A, 0x0D, 0x0A };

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

        /// <summary>A client of the event server as 042's CEventManager connects: token, then zero-ended messages.</summary>
        static TcpClient Connect(int port, string token)
        {
            var client = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 10000 };
            byte[] request = Encoding.UTF8.GetBytes("<TWS_WaitForGenericEvent><tokenGuid>" + token + "</tokenGuid></TWS_WaitForGenericEvent>");
            client.GetStream().Write(request.Concat(Delimiter).Concat(new byte[] { 0 }).ToArray(), 0, request.Length + 5);
            Read(client);
            return client;
        }

        static string Read(TcpClient client)
        {
            var message = new MemoryStream();
            int b;
            while ((b = client.GetStream().ReadByte()) > 0)
                message.WriteByte((byte)b);
            return Encoding.UTF8.GetString(message.ToArray());
        }

        static void Push(NetworkStream cti, string body)
        {
            byte[] payload = Encoding.UTF8.GetBytes(body);
            int length = payload.Length + 7;
            cti.Write(Delimiter.Concat(new[] { (byte)(length >> 16), (byte)(length >> 8), (byte)length }).Concat(payload).ToArray(), 0, length);
        }

        [Fact]
        public void EventPushedByACtiServer_ReachesOnlyTheConnectionsOfItsUser()
        {
            string[] a = NewUserWithToken().Split('|'), b = NewUserWithToken().Split('|');
            using (new HostProcess("030_Telvirex/bin/Debug/TWS_EventServer.exe"))
            using (var clientA = Connect(9000, a[1]))
            using (var clientB = Connect(9000, b[1]))
            using (var jsonA = Connect(8100, a[1]))
            using (var cti = new TcpClient("127.0.0.1", 9001))
            {
                Push(cti.GetStream(), "<TWS_WaitForGenericEvent><tokenGuid>CTI</tokenGuid></TWS_WaitForGenericEvent>");
                Push(cti.GetStream(), "{\"javaClass\":\"com.csc.event.Event\",\"eventType\":\"generic\",\"userGuid\":\"" + a[0] + "\",\"objectGuid\":\"\",\"objectName\":\"100\","
                    + "\"creationDate\":\"2026-12-14T00:10:00\",\"genericMessageEvent\":{\"Class\":\"notice\",\"Application\":\"CTI\",\"Message\":\"hello A\"}}");

                string xml = Read(clientA);
                Assert.StartsWith("<", xml);
                Assert.Contains("hello A", xml);
                string json = Read(jsonA);
                Assert.Contains("\"javaClass\"", json);
                Assert.Contains("hello A", json);
                clientB.ReceiveTimeout = 2000;
                Assert.Throws<IOException>(() => Read(clientB));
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
