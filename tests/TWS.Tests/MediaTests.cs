using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SelleNia;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using TWS_Interfaces;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// Announcements and voicemail through the media file controller that CFactory creates and the
    /// audio web service of the web host, converted by ffmpeg.
    /// </summary>
    [Collection("Servers")]
    public class MediaTests : IClassFixture<WebHostFixture>
    {
        readonly IAudioService audio = WebHostFixture.Channel<IAudioService>("/tws/BelmeVo/TWS_AudioWebSvc.svc");
        readonly string domain = Guid.NewGuid().ToString(), user = Guid.NewGuid().ToString(), link = Guid.NewGuid().ToString(), username = "media" + Guid.NewGuid().ToString("N");

        public MediaTests()
        {
            CFactory.Init(ServerFixture.ConnectionString);
            string company = Guid.NewGuid().ToString();
            CContext.Database.Save(new CCompany { Guid = company, Name = "media" });
            CContext.Database.Save(new CDomain { Guid = domain, Name = "media-" + domain, CompanyGuid = company });
            CContext.Database.Save(new CContact
            {
                Guid = user, DomainGuid = domain, IsUser = true, Firstname = "Ann", Lastname = "Lee",
                UserInfos = new CUserInfos { Culture = "en-US", Username = username, Password = "secret", Enabled = true },
                Devices = new List<CDevice> { new CDevice { Guid = Guid.NewGuid().ToString(), DomainGuid = domain, Number = "401", Protocole = EProtocol.CSTA, PbxLinkGuid = link } },
            });
            CContext.Database.Save(new CAuthorization { Guid = Guid.NewGuid().ToString(), GuidWho = user, GuidWhoType = EGuidType.CONTACT, GuidWhat = CTwsApplicationsGuids.MAL, GuidWhatType = EGuidType.APPLICATION });
        }

        static string Wav(double seconds)
        {
            string wav = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
            using (var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -f lavfi -i sine=frequency=440:duration=" + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture) + " -ar 8000 -ac 1 " + wav) { UseShellExecute = false }))
                ffmpeg.WaitForExit(30000);
            return wav;
        }

        [Fact]
        public void Announcement_IsConvertedToMp3AndKeepsItsDuration()
        {
            var saved = CContext.Controllers.MediaFiles.SaveAnnouncement(domain, user,
                new CMediaFile { Name = "hello.wav", ApplicationGuid = CTwsApplicationsGuids.MSR, MediaType = EMediaTWSType.Announcement }, File.ReadAllBytes(Wav(3.5)));
            Assert.True(saved.Ok, saved.ErrorMessage);

            var converted = audio.TWS_ConvertAnnouncementFile(saved.Result.Guid, "MP3");

            Assert.True(converted.Ok, converted.ErrorMessage);
            Assert.EndsWith(".mp3", converted.Result.Path);
            Assert.True(File.Exists(converted.Result.Path));
            Assert.InRange(CContext.Controllers.MediaFiles.GetMediaInfo(saved.Result.Guid).Result.Duration, 3400, 3700);
        }

        [Fact]
        public void UnknownFile_IsRefused()
        {
            Assert.False(audio.TWS_ConvertAnnouncementFile(Guid.NewGuid().ToString(), "MP3").Ok);
            var saved = CContext.Controllers.MediaFiles.SaveAnnouncement(domain, user, new CMediaFile { Name = "nothing.wav", Path = "/nonexistent/nothing.wav" }, null);
            Assert.False(saved.Ok);
            Assert.Contains("FileNotFound", saved.ErrorMessage);
        }

        [Fact]
        public void Voicemail_IsListedAndLightsTheLamp_DeletingItTurnsTheLampOff()
        {
            string token = WebHostFixture.Channel<IUserService>("/tws/BelmeRa/BelmeRa.svc").TWS_GetMyToken(username, "secret").Guid;
            CContext.Database.Save(new CPbxLink { Guid = link, DomainGuid = domain, PbxType = EPbxType.eAlcatel4400, Protocol = EProtocol.CSTA, Ip = "127.0.0.1", Port = 3211, Capacity = 100, Audit = 5 });
            using (var pbx = new HostProcess("stubs/PbxCsta/bin/Debug/PbxCsta.exe", "listening", "3211", false))
            using (new HostProcess("TWS_EventServer/bin/Debug/TWS_EventServer.exe"))
            using (new HostProcess("TWS_CSTAMonitorServiceDll/src/Host/bin/Debug/TWS_CSTAMonitorService.exe"))
            {
                CDocument message = CContext.Controllers.MediaFiles.AddMessage(domain, user, Wav(2), "0601020304", "", "", DateTime.Now.AddSeconds(-2), DateTime.Now, 2000, EMailMessageState.New).Result;
                Assert.Contains(CContext.Controllers.MediaFiles.GetAllUserMessagesByState(user, EMailMessageState.New).Result, m => m.Guid == message.Guid);

                Assert.True(pbx.WaitForLine("PBX: link"));
                Assert.True(audio.TWS_MailChangeMessageStateAndSendEvent(token, message.Guid, EMailMessageState.New).Ok);
                Assert.True(pbx.WaitForLine("PBX: lamp 401 on"));
                Assert.False(audio.TWS_MailChangeMessageStateAndSendEvent("no-such-token", message.Guid, EMailMessageState.DELETED).Ok);
                Assert.True(audio.TWS_MailChangeMessageStateAndSendEvent(token, message.Guid, EMailMessageState.DELETED).Ok);

                Assert.Equal(0, CContext.Controllers.MediaFiles.CountAllUserMessagesByState(user, EMailMessageState.New));
                Assert.True(pbx.WaitForLine("PBX: lamp 401 off"));
            }
        }
    }
}
