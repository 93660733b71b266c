using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SelleNia;
using TWS_Database;
using TWS_Factory;
using TWS_Interfaces;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// The user web service (056 BelmeRa) through the web host, for a user held in the store.
    /// </summary>
    [Collection("Servers")]
    public class UserServiceTests : IClassFixture<WebHostFixture>
    {
        readonly IUserService service = WebHostFixture.Channel<IUserService>("/tws/BelmeRa/BelmeRa.svc");
        readonly string username = "alice" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Every user that NewUser builds joins this per-instance domain.
        /// </summary>
        readonly string domain = Guid.NewGuid().ToString();

        public UserServiceTests()
        {
            CFactory.Init(ServerFixture.ConnectionString);
            CContext.Database.Save(NewUser(username, "alice@example.test"));
        }

        /// <summary>
        /// Builds an enabled user with password secret and one work email. PersonGuid differs from
        /// Guid, and the contact list test adds people by PersonGuid.
        /// </summary>
        CContact NewUser(string name, string email)
        {
            var user = new CContact { Guid = Guid.NewGuid().ToString(), PersonGuid = Guid.NewGuid().ToString(), IsUser = true, DomainGuid = domain, Firstname = name, Lastname = "Test",
                UserInfos = new CUserInfos { Username = name, Password = "secret", Enabled = true } };
            user.Emails.Add(new CContactInfo { Type = TWS_Constants.EContactInfoType.EMAIL, Key = "work", Value = email });
            return user;
        }

        /// <summary>
        /// Fetches a new token on every call; nothing is cached.
        /// </summary>
        string Token()
        {
            return service.TWS_GetMyToken(username, "secret").Guid;
        }

        [Fact]
        public void Token_IsGivenForTheUsersPasswordOnly_AndAWrongTokenIsRefused()
        {
            Assert.False(string.IsNullOrEmpty(Token()));
            // A wrong password gives null instead of a token. An unknown token gives null from
            // TWS_GetProfiles and Ok false from TWS_SetUserPassword.
            Assert.Null(service.TWS_GetMyToken(username, "wrong"));
            Assert.Null(service.TWS_GetProfiles("no-such-token"));
            Assert.False(service.TWS_SetUserPassword("no-such-token", "x").Ok);
        }

        [Fact]
        public void ProfileAndPresence_AreChangedAndReadBack()
        {
            string token = Token();
            CProfile profile = service.TWS_SaveProfile(token, new CProfile { Name = "Office" }).Result;
            Assert.Contains(service.TWS_GetProfiles(token), p => p.Guid == profile.Guid);
            Assert.True(service.TWS_SetActiveProfile(token, profile.Guid).Ok);
            // Activation is checked in the store: the contact found by username must carry the
            // profile guid as its ActiveProfileGuid.
            Assert.Equal(profile.Guid, CContext.Database.Queryable<CContact>().First(c => c.UserInfos.Username == username).UserInfos.ActiveProfileGuid);

            CUserPresence presence = service.TWS_SaveUserPresence(token, new CUserPresence()).Result;
            Assert.Contains(service.TWS_GetUserPresences(token), p => p.Guid == presence.Guid);
        }

        [Fact]
        public void ContactList_IsBuiltAndReadBack()
        {
            string token = Token();
            CContact bob = NewUser("bob" + Guid.NewGuid().ToString("N"), "bob@example.test");
            CContext.Database.Save(bob);

            CContactsList list = service.TWS_SaveContactsList(token, new CContactsList { Name = "Team" });
            service.TWS_AddPersonToContactsList(token, list.Guid, bob.PersonGuid);

            Assert.Contains(service.TWS_GetMyContactsLists(token), l => l.Guid == list.Guid);
            Assert.Contains(service.TWS_GetPeopleByContactsList(token, list.Guid), c => c.Firstname == bob.Firstname);
        }

        [Fact]
        public void Notification_IsReadThenAcknowledged()
        {
            string token = Token();
            string notification = Guid.NewGuid().ToString();
            string user = CContext.Database.Queryable<CContact>().First(c => c.UserInfos.Username == username).Guid;
            service.TWS_SendNotification(token, new CNotification { NotifGuid = notification, OwnerGuid = user, Summary = "hello" }, true);

            Assert.Contains(service.TWS_GetMyNotifications(token), n => n.NotifGuid == notification);
            service.TWS_AcknowledgeNotifications(token, new[] { notification });
            // After the acknowledgement the list may come back null, which is treated as empty.
            Assert.DoesNotContain(service.TWS_GetMyNotifications(token) ?? new CNotification[0], n => n.NotifGuid == notification);
        }

        [Fact]
        public void ChangedPassword_ReplacesTheOldOne()
        {
            // Token() logs in with secret, so it must run before the change; afterwards only
            // newpass yields a token. Each test instance has its own user, so this change does not
            // reach the other tests.
            Assert.True(service.TWS_SetUserPassword(Token(), "newpass").Ok);

            Assert.Null(service.TWS_GetMyToken(username, "secret"));
            Assert.NotNull(service.TWS_GetMyToken(username, "newpass"));
        }

        [Fact]
        public void PasswordReset_MailsTheNewPasswordThroughSmtp()
        {
            const int port = 2525;
            string mails = Path.Combine(Path.GetTempPath(), "tws-mails-" + Guid.NewGuid().ToString("N"));
            var parameters = CContext.Controllers.Parameters;
            parameters.SetValueForInstall("SmtpServer", "127.0.0.1", "TWS-SRV");
            parameters.SetValueForInstall("SmtpServerPort", port.ToString(), "TWS-SRV");
            parameters.SetValueForInstall("SmtpAuthUserName", "tws", "TWS-SRV");
            parameters.SetValueForInstall("SmtpAuthPassword", "tws", "TWS-SRV");
            using (var smtp = Process.Start(new ProcessStartInfo("node", "\"" + Path.Combine(ServerFixture.RepositoryRoot, "stubs", "smtp", "server.js") + "\" " + port + " \"" + mails + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                smtp.StandardOutput.ReadLine();
                try
                {
                    Assert.True(service.TWS_GenerateUserPassword(username).Ok);

                    // Polls the folder up to 50 times at 200 ms, about ten seconds. Single then
                    // requires exactly one mail.
                    for (int i = 0; i < 50 && Directory.GetFiles(mails, "*.eml").Length == 0; i++)
                        Thread.Sleep(200);
                    string mail = File.ReadAllText(Directory.GetFiles(mails, "*.eml").Single());
                    Assert.Contains("alice@example.test", mail);
                    string stored = CContext.Database.Queryable<CContact>().First(c => c.UserInfos.Username == username).UserInfos.Password;
                    // The mail must contain the user's address and the password as it now stands
                    // in the store.
                    Assert.Contains(stored, mail);
                }
                finally
                {
                    smtp.Kill();
                }
            }
        }
    }
}
