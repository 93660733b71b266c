using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
    /// Contacts and directories through the contacts controller that CFactory creates.
    /// </summary>
    [Collection("Servers")]
    public class DirectoryTests
    {
        readonly string domain = Guid.NewGuid().ToString();

        public DirectoryTests()
        {
            CFactory.Init(ServerFixture.ConnectionString);
            CContext.Database.Save(new CDomain { Guid = domain, Name = "directory-" + domain });
            CContext.Database.Save(new CDialingPlan { Guid = Guid.NewGuid().ToString(), DomainGuid = domain, InternalReverseLength = 9 });
        }

        [Fact]
        public void SavedContact_IsFoundByNameAndByNumber_AndAnUnknownNumberFindsNone()
        {
            string directory = Guid.NewGuid().ToString();
            CContext.Database.Save(new CDirectory { Guid = directory, DomainGuid = domain, Name = "public", Type = EDirectoryType.Public, ServerType = EDirectoryServerType.Csv, Fields = new CContact() });
            var contact = new CContact { DomainGuid = domain, Firstname = "Jean", Lastname = "Dupontel", Company = "Acme", IsUser = true, DirectoryInfos = new CDirectoryInfos { DirectoryGuid = directory } };
            contact.UserInfos.Username = "jdupontel";
            contact.UserInfos.Enabled = true;
            contact.Phones.Add(new CContactInfo { Key = "work", Value = "+33 1 23 45 67 89" });

            Assert.True(CContext.Controllers.Contacts.Save(contact, true).Ok);

            var byNumber = CContext.Controllers.Contacts.GetByPhoneNumber("0123456789", domain, true, null);
            Assert.Equal(new[] { "Dupontel" }, byNumber.Select(c => c.Lastname));
            var byName = ((EvlaNex.CContactsController)CContext.Controllers.Contacts).SearchPeopleForAdmin(domain, "dupon");
            Assert.Equal(new[] { "Dupontel" }, byName.Results.Select(c => c.Lastname));
            Assert.Empty(CContext.Controllers.Contacts.GetByPhoneNumber("0999999999", domain, true, null));

            // An accented a is indexed and searched as a plain a.
            Assert.True(CContext.Controllers.Contacts.Save(new CContact { DomainGuid = domain, Firstname = "Jürg", Lastname = "Mäder", DirectoryInfos = new CDirectoryInfos { DirectoryGuid = directory } }, true).Ok);
            var byAccentedName = ((EvlaNex.CContactsController)CContext.Controllers.Contacts).SearchPeopleForAdmin(domain, "mader");
            Assert.Equal(new[] { "Mäder" }, byAccentedName.Results.Select(c => c.Lastname));
        }

        [Fact]
        public void MergedPerson_WithListsMergedByDomain_KeepsItsHiddenNumber()
        {
            string directory = Guid.NewGuid().ToString();
            CContext.Database.Save(new CDirectory { Guid = directory, DomainGuid = domain, Name = "public", Type = EDirectoryType.Public, ServerType = EDirectoryServerType.Csv, Fields = new CContact() });
            CContext.Controllers.Parameters.SetValueForDomain("MB_CONTACT_MERGELISTSDOMAIN", domain, "True");
            var contact = new CContact { DomainGuid = domain, Firstname = "Lea", Lastname = "Moreau", DirectoryInfos = new CDirectoryInfos { DirectoryGuid = directory } };
            contact.Phones.Add(new CContactInfo { Key = "pro1", Value = "+33 1 23 45 67 00" });
            contact.Phones.Add(new CContactInfo { Key = "mobil1", Value = "+33 6 12 34 56 78", RedList = "List" });
            Assert.True(CContext.Controllers.Contacts.Save(contact, true).Ok);

            CContact person = ((EvlaNex.CContactsController)CContext.Controllers.Contacts).GetPeopleForAdmin(null, new[] { contact.PersonGuid }).Single();
            Assert.Equal(new[] { "+33 1 23 45 67 00", "+33 6 12 34 56 78" }, person.Phones.Select(p => p.RawValue ?? p.Value).OrderBy(v => v));
            Assert.Contains(person.Phones, p => p.RawValue == "+33 6 12 34 56 78" && p.Value == "");
        }

        [Fact]
        public void LdapDirectory_SyncedByTheGenericServicesHost_IsFoundByAUsersSearch()
        {
            const int port = 3896;
            string folder = StartSlapd(port);
            try
            {

                using (new HostProcess("TWS_WebHost/bin/Debug/TWS_WebHost.exe"))
                {
                    var admin = WebHostFixture.Channel<IAdminService>("/tws/SelraLin/SelraLin.svc");
                    var users = WebHostFixture.Channel<IUserService>("/tws/BelmeRa/BelmeRa.svc");
                    string name = "ldap-" + Guid.NewGuid().ToString("N");
                    CDomain ldapDomain = admin.TWS_CreateDomain(new CDomain { Name = name, CompanyGuid = admin.TWS_SaveCompany(new CCompany { Name = name }).Guid }, 3, "33", "0", "00");
                    var fields = new CContact { Firstname = "givenName", Lastname = "sn", Company = "o", DirectoryInfos = new CDirectoryInfos { ExternalKey = "uid" }, UserInfos = null };
                    fields.Phones.Add(new CContactInfo { Key = "work", Value = "telephoneNumber" });
                    CDirectory directory = admin.TWS_SaveDirectory(new CDirectory
                    {
                        DomainGuid = ldapDomain.Guid, Name = "ldap", Type = EDirectoryType.Public, ServerType = EDirectoryServerType.ldapServer, SynchroTimespan = 1,
                        Host = "127.0.0.1", Port = port, Username = "cn=admin,dc=example,dc=org", Password = CHelps.Crypt("secret"),
                        ConnectionString = "ou=people,dc=example,dc=org", Filter = "(objectClass=inetOrgPerson)", Fields = fields,
                    });
                    CContact user = admin.TWS_SaveUser(new CContact { IsUser = true, DomainGuid = ldapDomain.Guid, Firstname = "Ann", Lastname = "Lee", UserInfos = new CUserInfos { Username = name, Password = "secret", Enabled = true } });
                    admin.TWS_AddAuthorizations(new[] { new CAuthorization { GuidWho = user.Guid, GuidWhoType = EGuidType.User, GuidWhoDomainGuid = ldapDomain.Guid, GuidWhat = directory.Guid, GuidWhatType = EGuidType.Directory } });
                    string token = users.TWS_GetMyToken(name, "secret").Guid;

                    ServiceCheckTests.SetServiceCheck(admin, false);
                    CSearchResult found = null;
                    using (new HostProcess("TWS_GenericServices/bin/Debug/TWS_GenericServices.exe"))
                        for (int i = 0; i < 100 && (found == null || found.Count == 0); i++, Thread.Sleep(300))
                            found = users.TWS_SearchPeople(token, "martin");

                    Assert.Equal(new[] { "Paul Martin" }, found.Results.Select(c => c.Firstname + " " + c.Lastname));
                    var synced = users.TWS_GetContactsByDirectory(token, directory.Guid);
                    Assert.Equal(new[] { "Claire Bernard", "Paul Martin" }, synced.Select(c => c.Firstname + " " + c.Lastname).OrderBy(n => n));
                    Assert.Contains(synced, c => c.Phones.Any(p => p.Value == "+33 4 11 22 33 44"));
                }
            }
            finally
            {
                StopSlapd(folder);
            }
        }

        [Fact]
        public void LdapDirectory_PhoneMappedWithALabelOption_IsSyncedWithThatLabel()
        {
            const int port = 3897;
            string folder = StartSlapd(port);
            try
            {
                string directory = Guid.NewGuid().ToString();
                var fields = new CContact { Firstname = "givenName", Lastname = "sn", DirectoryInfos = new CDirectoryInfos { ExternalKey = "uid" }, UserInfos = null };
                fields.Phones.Add(new CContactInfo { Key = "work", Value = "telephoneNumber|Label:Office" });
                CContext.Database.Save(new CDirectory
                {
                    Guid = directory, DomainGuid = domain, Name = "ldap", Type = EDirectoryType.Public, ServerType = EDirectoryServerType.ldapServer,
                    Host = "127.0.0.1", Port = port, Username = "cn=admin,dc=example,dc=org", Password = CHelps.Crypt("secret"),
                    ConnectionString = "ou=people,dc=example,dc=org", Filter = "(uid=pmartin)", Fields = fields,
                });

                CContext.Controllers.Contacts.SyncDirectory(directory);

                CContact synced = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == directory).ToArray().Single();
                Assert.Equal(new[] { "Office" }, synced.Phones.Select(p => p.Label));
            }
            finally
            {
                StopSlapd(folder);
            }
        }

        static string StartSlapd(int port)
        {
            string folder = Path.Combine(Path.GetTempPath(), "tws-ldap-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "db"));
            File.WriteAllText(Path.Combine(folder, "slapd.conf"), string.Join("\n",
                "include /etc/ldap/schema/core.schema", "include /etc/ldap/schema/cosine.schema", "include /etc/ldap/schema/inetorgperson.schema",
                "pidfile " + folder + "/slapd.pid", "modulepath /usr/lib/ldap", "moduleload back_mdb", "database mdb",
                "suffix \"dc=example,dc=org\"", "rootdn \"cn=admin,dc=example,dc=org\"", "rootpw secret", "directory " + folder + "/db") + "\n");
            Run("slapd", "-f " + folder + "/slapd.conf -h ldap://127.0.0.1:" + port + "/");
            string ldif = Path.Combine(ServerFixture.RepositoryRoot, "tests", "TWS.Tests", "Data", "people.ldif");
            Assert.Equal(0, Run("ldapadd", "-x -H ldap://127.0.0.1:" + port + " -D cn=admin,dc=example,dc=org -w secret -f " + ldif));
            return folder;
        }

        static void StopSlapd(string folder)
        {
            string pid = Path.Combine(folder, "slapd.pid");
            if (File.Exists(pid))
                Process.GetProcessById(int.Parse(File.ReadAllText(pid).Trim())).Kill();
        }

        static int Run(string program, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit(30000);
                return process.ExitCode;
            }
        }
    }
}
