using System;
using System.Diagnostics;
using System.IO;
using SelleNia;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// Announcements through the media file controller that CFactory creates, converted by ffmpeg.
    /// </summary>
    [Collection("Servers")]
    public class MediaTests
    {
        readonly string domain = Guid.NewGuid().ToString(), user = Guid.NewGuid().ToString();

        public MediaTests()
        {
            CFactory.Init(ServerFixture.ConnectionString);
            CContext.Controllers.Parameters.SetValueForInstall("DATAURL", "http://[-ServerName-]/tws/TWS_Data");
            string company = Guid.NewGuid().ToString();
            CContext.Database.Save(new CCompany { Guid = company, Name = "media" });
            CContext.Database.Save(new CDomain { Guid = domain, Name = "media-" + domain, CompanyGuid = company });
            CContext.Database.Save(new CContact { Guid = user, DomainGuid = domain, Firstname = "Ann", Lastname = "Lee", UserInfos = new CUserInfos { Culture = "en-US" } });
        }

        [Fact]
        public void Announcement_IsConvertedToMp3AndKeepsItsDuration()
        {
            string wav = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
            using (var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -f lavfi -i sine=frequency=440:duration=3.5 -ar 8000 -ac 1 " + wav) { UseShellExecute = false }))
                ffmpeg.WaitForExit(30000);

            var saved = CContext.Controllers.MediaFiles.SaveAnnouncement(domain, user,
                new CMediaFile { Name = "hello.wav", ApplicationGuid = CTwsApplicationsGuids.MSR, MediaType = EMediaTWSType.Announcement }, File.ReadAllBytes(wav));

            Assert.True(saved.Ok, saved.ErrorMessage);
            Assert.EndsWith(".mp3", saved.Result.Path);
            Assert.True(File.Exists(saved.Result.Path));
            var listed = CContext.Controllers.MediaFiles.GetMediaInfo(saved.Result.Guid).Result;
            Assert.InRange(listed.Duration, 3400, 3700);
        }

        [Fact]
        public void Announcement_OfAnUnknownFileIsRefused()
        {
            var saved = CContext.Controllers.MediaFiles.SaveAnnouncement(domain, user, new CMediaFile { Name = "nothing.wav", Path = "/nonexistent/nothing.wav" }, null);

            Assert.False(saved.Ok);
            Assert.Contains("FileNotFound", saved.ErrorMessage);
        }
    }
}
