using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using SelleNia;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using TWS_Interfaces;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// Calls through the toolkit web service (053 SytaTec) of the web host, which reaches the
    /// monitors of the CSTA monitor service and of the VTI server over Remoting, on the PBX stand-ins.
    /// </summary>
    [Collection("Servers")]
    public class ToolkitServiceTests
    {
        static ECCoState StateOf(TWS_ToolkitService.ToolkitWebSvcClient toolkit, string token, string device)
        {
            var ccos = toolkit.TWS_QueryCCosByDevice(token, device);
            return ccos == null || ccos.Length == 0 ? ECCoState.EState_Idle : ccos[0].m_ccoState;
        }

        static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
        }

        static int UntilZero(Func<int> operation)
        {
            int result = -1;
            WaitFor(() => (result = operation()) == 0);
            return result;
        }

        static TWS_ToolkitService.ToolkitWebSvcClient Toolkit()
        {
            return new TWS_ToolkitService.ToolkitWebSvcClient(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(WebHostFixture.Root + "/tws/SytaTec/SytaTec.svc"));
        }

        /// <summary>
        /// A new domain with the PBX link and a user per number, through the admin service of the
        /// running web host; the users' tokens from its user service.
        /// </summary>
        static Dictionary<string, string> NewDomainUsers(CPbxLink link, params string[] numbers)
        {
            var admin = WebHostFixture.Channel<IAdminService>("/tws/SelraLin/SelraLin.svc");
            CCompany company = admin.TWS_SaveCompany(new CCompany { Name = "company-" + Guid.NewGuid() });
            link.DomainGuid = admin.TWS_CreateDomain(new CDomain { Name = "toolkit-" + Guid.NewGuid(), CompanyGuid = company.Guid }, 3, "33", "0", "00").Guid;
            link = admin.TWS_SavePbxLink(link);
            var tokens = new Dictionary<string, string>();
            foreach (string number in numbers)
            {
                string username = "ext" + number + Guid.NewGuid().ToString("N");
                admin.TWS_SaveUser(new CContact { IsUser = true, DomainGuid = link.DomainGuid, Firstname = "ext", Lastname = number, UserInfos = new CUserInfos { Username = username, Password = "secret", Enabled = true },
                    Devices = new List<CDevice> { new CDevice { Guid = Guid.NewGuid().ToString(), DomainGuid = link.DomainGuid, Number = number, Protocole = link.Protocol, PbxLinkGuid = link.Guid } } });
                tokens[number] = WebHostFixture.Channel<IUserService>("/tws/BelmeRa/BelmeRa.svc").TWS_GetMyToken(username, "secret").Guid;
            }
            return tokens;
        }

        [Fact]
        public void CallByDefaultDevice_IsMadeHeldRetrievedClearedAndRedialed_OverSoapRestTWS_MakeCallAndTheClientLibrary()
        {
            CFactory.Init(ServerFixture.ConnectionString);
            string domain = Guid.NewGuid().ToString(), link = Guid.NewGuid().ToString();
            CContext.Database.Save(new CDomain { Guid = domain, Name = "toolkit-" + domain });
            CContext.Database.Save(new CPbxLink { Guid = link, DomainGuid = domain, PbxType = EPbxType.eAlcatel4400, Protocol = EProtocol.CSTA, Ip = "127.0.0.1", Port = 3211, Capacity = 100, Audit = 5 });
            var tokens = new Dictionary<string, string>();
            foreach (string number in new[] { "201", "202" })
            {
                var user = new CContact { Guid = domain + "-" + number, DomainGuid = domain, IsUser = true, Firstname = "ext", Lastname = number };
                user.UserInfos.Enabled = true;
                user.Devices = new List<CDevice> { new CDevice { Guid = Guid.NewGuid().ToString(), DomainGuid = domain, Number = number, Protocole = EProtocol.CSTA, PbxLinkGuid = link } };
                CContext.Database.Save(user);
                tokens[number] = CContext.Controllers.Tokens.GetTokenByUser(user.Guid).Guid;
            }

            using (new HostProcess("stubs/PbxCsta/bin/Debug/PbxCsta.exe", "listening", "3211", false))
            using (new HostProcess("TWS_EventServer/bin/Debug/TWS_EventServer.exe"))
            using (new HostProcess("TWS_CSTAMonitorServiceDll/src/Host/bin/Debug/TWS_CSTAMonitorService.exe"))
            using (new HostProcess("TWS_WebHost/bin/Debug/TWS_WebHost.exe"))
            using (var web = new WebClient())
            {
                var toolkit = new TWS_ToolkitService.ToolkitWebSvcClient(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(WebHostFixture.Root + "/tws/SytaTec/SytaTec.svc"));
                string rest = WebHostFixture.Root + "/tws/SytaTec/SytaTec.svc/Json/TWS_MakeCallByDefaultDevice?szTo=202&tokenGuid=";
                Assert.Equal((int)EError.Not_Connected, toolkit.TWS_MakeCallByDefaultDevice("no-such-token", "202"));
                Assert.Equal(((int)EError.Not_Connected).ToString(), web.DownloadString(rest + "no-such-token").Trim('"'));

                for (int i = 0; i < 100 && toolkit.TWS_WebStartMonitor(tokens["201"], "TWF", "201") != 0; i++)
                    Thread.Sleep(200);
                Assert.Equal(0, toolkit.TWS_WebStartMonitor(tokens["202"], "TWF", "202"));

                Assert.Equal(0, toolkit.TWS_MakeCallByDefaultDevice(tokens["201"], "202"));
                WaitFor(() => StateOf(toolkit, tokens["202"], "202") == ECCoState.EState_Established);
                Assert.Equal(ECCoState.EState_Established, StateOf(toolkit, tokens["201"], "201"));
                Assert.Equal(0, toolkit.TWS_HoldCallActiveByDefaultDevice(tokens["201"]));
                WaitFor(() => StateOf(toolkit, tokens["201"], "201") == ECCoState.EState_Held);
                Assert.Equal(ECCoState.EState_Held, StateOf(toolkit, tokens["201"], "201"));
                Assert.Equal(0, toolkit.TWS_RetrieveCallHeldByDefaultDevice(tokens["201"]));
                WaitFor(() => StateOf(toolkit, tokens["201"], "201") == ECCoState.EState_Established);
                Assert.Equal(ECCoState.EState_Established, StateOf(toolkit, tokens["201"], "201"));
                Assert.Equal(0, toolkit.TWS_ClearConnectionActiveByDefaultDevice(tokens["201"]));
                WaitFor(() => StateOf(toolkit, tokens["201"], "201") == ECCoState.EState_Idle);
                Assert.Equal(ECCoState.EState_Idle, StateOf(toolkit, tokens["201"], "201"));
                Assert.Equal(0, toolkit.TWS_BisByDefaultDevice(tokens["201"]));
                WaitFor(() => StateOf(toolkit, tokens["202"], "202") == ECCoState.EState_Established);
                Assert.Equal(ECCoState.EState_Established, StateOf(toolkit, tokens["202"], "202"));
                Assert.Equal(0, toolkit.TWS_ClearConnectionActiveByDefaultDevice(tokens["201"]));
                WaitFor(() => StateOf(toolkit, tokens["201"], "201") == ECCoState.EState_Idle);

                Assert.Equal("0", web.DownloadString(rest + tokens["201"]).Trim('"'));
                WaitFor(() => StateOf(toolkit, tokens["202"], "202") == ECCoState.EState_Established);
                Assert.Equal(ECCoState.EState_Established, StateOf(toolkit, tokens["202"], "202"));
                Assert.Equal(0, toolkit.TWS_ClearConnectionActiveByDefaultDevice(tokens["201"]));
                WaitFor(() => StateOf(toolkit, tokens["201"], "201") == ECCoState.EState_Idle);

                typeof(TWS_MakeCall.CDatasUtils).Assembly.GetType("TWS_MakeCall.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { new[] { "-s", "127.0.0.1", "-t", tokens["201"], "tel:202" } });
                WaitFor(() => StateOf(toolkit, tokens["202"], "202") == ECCoState.EState_Established);
                Assert.Equal(ECCoState.EState_Established, StateOf(toolkit, tokens["202"], "202"));
                Assert.Equal(0, toolkit.TWS_ClearConnectionActiveByDefaultDevice(tokens["201"]));
                WaitFor(() => StateOf(toolkit, tokens["201"], "201") == ECCoState.EState_Idle);

                // the client library's call-control wrapper (042), on the same service
                ZenvoTec.Utils.CDataUtils.Host = "127.0.0.1";
                ZenvoTec.Utils.CSettings.Instance.Servername = "127.0.0.1";
                ZenvoTec.Utils.CSettings.Instance.Port = 8000;
                Assert.Equal(0, ZenvoTec.WebManager.CWebServicesManager.Instance.ToolKit.Client.TWS_MakeCallByDefaultDevice(tokens["201"], "202"));
                WaitFor(() => StateOf(toolkit, tokens["202"], "202") == ECCoState.EState_Established);
                Assert.Equal(ECCoState.EState_Established, StateOf(toolkit, tokens["202"], "202"));
                toolkit.TWS_ClearConnectionActiveByDefaultDevice(tokens["201"]);
            }
        }

        [Fact]
        public void VtiCallByDefaultDevice_IsMadeHeldRetrievedAndClearedThroughTheVtiServer()
        {
            using (var pbx = new HostProcess("stubs/PbxPopc/bin/Debug/PbxPopc.exe", "listening", "2555", false))
            using (new HostProcess("TWS_EventServer/bin/Debug/TWS_EventServer.exe"))
            using (new HostProcess("TWS_WebHost/bin/Debug/TWS_WebHost.exe"))
            {
                // the VTI server reads the domains at its start
                var tokens = NewDomainUsers(new CPbxLink { Protocol = EProtocol.TAPI, PbxType = EPbxType.ALCATEL_OXE, Ip = "127.0.0.1", Port = 2555, Capacity = 100 }, "101", "102");
                using (new HostProcess("TWS_VTIServiceDll/bin/Debug/TWS_VTIServiceDll.exe"))
                {
                    var toolkit = Toolkit();
                    for (int i = 0; i < 100 && toolkit.TWS_WebStartMonitor(tokens["101"], "TWF", "101") != 0; i++)
                        Thread.Sleep(200);
                    Assert.Equal(0, toolkit.TWS_WebStartMonitor(tokens["102"], "TWF", "102"));

                    // the VTI monitor gives no calls to TWS_QueryCCosByDevice: the PBX stand-in tells of them
                    Assert.Equal(0, toolkit.TWS_MakeCallByDefaultDevice(tokens["101"], "102"));
                    Assert.True(pbx.WaitForLine("answered by 102"));
                    // the device acts on the last telcom it has read from the stand-in: asked again until it has it
                    Assert.Equal(0, UntilZero(() => toolkit.TWS_HoldCallActive(tokens["101"], "101")));
                    Assert.True(pbx.WaitForLine("held by 101"));
                    string retrieve = WebHostFixture.Root + "/tws/SytaTec/SytaTec.svc/Json/TWS_RetrieveCallHeld?szDevice=101&tokenGuid=" + tokens["101"];
                    using (var web = new WebClient())
                        Assert.Equal(0, UntilZero(() => int.Parse(web.DownloadString(retrieve).Trim('"'))));
                    Assert.True(pbx.WaitForLine("retrieved by 101"));
                    Assert.Equal(0, UntilZero(() => toolkit.TWS_ClearConnectionActiveByDefaultDevice(tokens["101"])));
                    Assert.True(pbx.WaitForLine("cleared by 101"));
                }
            }
        }

        [Fact]
        public void UserPresence_OfAnAvailableImPresence_IsOnline()
        {
            using (new HostProcess("TWS_WebHost/bin/Debug/TWS_WebHost.exe"))
            {
                CFactory.Init(ServerFixture.ConnectionString);
                string username = "im" + Guid.NewGuid().ToString("N");
                var user = new CContact { Guid = Guid.NewGuid().ToString(), IsUser = true, DomainGuid = Guid.NewGuid().ToString(), UserInfos = new CUserInfos { Username = username, Enabled = true }, Devices = new List<CDevice>() };
                user.Presences.Add(new CPresenceInfo { Type = EPresenceType.EPT_IM, StatusBusy = CMiniPresence.AVAILABLE });
                CContext.Database.Save(user);

                CMiniPresence presence = Toolkit().TWS_GetUserPresence(username);
                Assert.Equal(1, presence.AllPresences[0].PresenceValue);
                Assert.Equal(1, presence.PresenceValue);
            }
        }

        [Fact]
        public void RestDeviceOperation_AnswersAsItsSoapTwin()
        {
            using (new HostProcess("TWS_WebHost/bin/Debug/TWS_WebHost.exe"))
            using (var web = new WebClient())
            {
                string token = NewDomainUsers(new CPbxLink { Protocol = EProtocol.TAPI, Ip = "127.0.0.1", Port = 2555 }, "111")["111"];
                Assert.True(Toolkit().TWS_IsMyDevice(token, "111"));
                Assert.Equal("true", web.DownloadString(WebHostFixture.Root + "/tws/SytaTec/SytaTec.svc/Json/TWS_IsMyDevice?tokenGuid=" + token + "&Device=111"));
            }
        }
    }
}
