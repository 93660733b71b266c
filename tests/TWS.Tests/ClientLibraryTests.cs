using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SelleNia;
using StorageEngineXml;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using Xunit;
using ZenvoTec;
using ZenvoTec.Config;
using ZenvoTec.EventManager;
using ZenvoTec.Managers;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels;
using ZenvoTec.WebManager;

namespace TWS.Tests
{
    /// <summary>
    /// The client library (042) against the running servers, through its own managers and wrappers.
    /// </summary>
    [Collection("Servers")]
    public class ClientLibraryTests : IClassFixture<WebHostFixture>
    {
        readonly string username = "client" + Guid.NewGuid().ToString("N");

        public ClientLibraryTests()
        {
            CFactory.Init(ServerFixture.ConnectionString);
            CContext.Database.Save(new CContact { Guid = Guid.NewGuid().ToString(), IsUser = true, DomainGuid = Guid.NewGuid().ToString(), UserInfos = new CUserInfos { Username = username, Password = "secret", Enabled = true } });
            CDataUtils.Host = "127.0.0.1";
            CDataUtils.Port = "8000";
            CSettings.Instance.Servername = "127.0.0.1";
            CSettings.Instance.Port = 8000;
        }

        [Fact]
        public void Login_GetsATokenForTheUsersPasswordOnly()
        {
            Assert.NotNull(new CUserManager().Tws_GetMyToken(username, "secret"));
            Assert.Null(new CUserManager().Tws_GetMyToken(username, "wrong"));
            Assert.True(CWebServicesManager.Instance.UserAuth.TWS_GetMyToken2(null, username, "secret").Result.Ok);
        }

        [Fact]
        public void EventManager_ReceivesTheUsersEventsFromTheEventServer()
        {
            WebHostFixture.Channel<TWS_Interfaces.IAdminService>("/tws/SelraLin/SelraLin.svc").TWS_SaveParameter(new CParameter { ApplicationGuid = CTwsApplicationsGuids.CAL, Category = "EVENT", Name = "Event-TCPFlexDelimiter", DefaultValue = "True", ParameterType = (int)EParameterType.CLIENT });
            CToken token = new CUserManager().Tws_GetMyToken(username, "secret");
            ViewModelLocator.Instance.Datas.Token = token;
            ViewModelLocator.Instance.Datas.UserProfile = new CUserManager().Tws_GetMyProfile(token.Guid);
            ViewModelLocator.MyContact.CurrentDevice = new CDevice { Number = "100" };
            var received = new ManualResetEventSlim();
            EventHandler<GetMessageEventArgs> handler = (s, e) => { if (e.Message != null && e.Message.Contains("hello client")) received.Set(); };

            using (new HostProcess("TWS_EventServer/bin/Debug/TWS_EventServer.exe"))
            {
                CEventManager.Instance.OnGetMessageEvent += handler;
                try
                {
                    CEventManager.Instance.Connect();
                    using (var cti = new TcpClient("127.0.0.1", 9001))
                    {
                        foreach (string body in new[] { "<TWS_WaitForGenericEvent><tokenGuid>CTI</tokenGuid></TWS_WaitForGenericEvent>",
                            "{\"javaClass\":\"com.csc.event.Event\",\"eventType\":\"generic\",\"userGuid\":\"" + token.UserGuid + "\",\"objectGuid\":\"\",\"objectName\":\"100\",\"creationDate\":\"2026-12-14T00:10:00\",\"genericMessageEvent\":{\"Class\":\"notice\",\"Application\":\"CTI\",\"Message\":\"hello client\"}}" })
                            EventSockets.Push(cti.GetStream(), body);
                        Assert.True(received.Wait(TimeSpan.FromSeconds(15)));
                    }
                }
                finally
                {
                    CEventManager.Instance.OnGetMessageEvent -= handler;
                    CEventManager.Instance.Disconnect();
                }
                Assert.False(CEventManager.IsConnected);
            }
        }

        [Fact]
        public void XmlStore_SavesAndReloadsSettingsAndContacts()
        {
            CConfig.Instance.PathDataBase = Path.Combine(Path.GetTempPath(), "tws-store-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(CConfig.Instance.PathDataBase);
            CSettingsManager.Save(new ZenvoTec.Datas.CSettings { Host = "127.0.0.1", Username = "alice" });
            CContactsManager.Save(new[] { new ZenvoTec.Datas.CContact { Guid = "c1", ContactLastName = "Lee", ExternalKey = "k1", DirectoryServerType = EDirectoryServerType.Outlook } });

            CStorageEngineXml.MyDatabase = null;

            Assert.Equal("alice", CSettingsManager.Load().Username);
            Assert.Equal(new[] { "Lee" }, CContactsManager.Load().Select(c => c.ContactLastName));
        }

        [Fact]
        public void XmlStore_ReportsADialingPlanThatCouldNotBeSaved()
        {
            CConfig.Instance.PathDataBase = Path.Combine(Path.GetTempPath(), "tws-store-" + Guid.NewGuid().ToString("N"));
            CStorageEngineXml.MyDatabase = null;

            Assert.ThrowsAny<IOException>(() => CDialingPlanManager.Save("", new ZenvoTec.Datas.CDialingPlan()));
        }

        [Fact]
        public void XmlStore_ReadsNoContactsFromANewStore()
        {
            CConfig.Instance.PathDataBase = Path.Combine(Path.GetTempPath(), "tws-store-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(CConfig.Instance.PathDataBase);
            CStorageEngineXml.MyDatabase = null;

            Assert.Empty(CContactsManager.Load());
        }
    }
}
