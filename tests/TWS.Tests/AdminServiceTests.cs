using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TWS_Constants;
using TWS_Database;
using TWS_Interfaces;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// The admin web service (018 SelraLin) through the web host, over WCF and asmx.
    /// </summary>
    [Collection("Servers")]
    public class AdminServiceTests : IClassFixture<WebHostFixture>
    {
        readonly IAdminService admin = WebHostFixture.Channel<IAdminService>("/tws/SelraLin/SelraLin.svc");

        static string Password(string password)
        {
            DateTime now = DateTime.UtcNow;
            var slot = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute - now.Minute % 5, 0, DateTimeKind.Utc);
            return CTools.md5(password + slot.ToString("HH:mm yyyy-MM-dd MM"));
        }

        CDomain NewDomain()
        {
            CCompany company = admin.TWS_SaveCompany(new CCompany { Name = "company-" + Guid.NewGuid() });
            return admin.TWS_CreateDomain(new CDomain { Name = "domain-" + Guid.NewGuid(), CompanyGuid = company.Guid }, 3, "33", "0", "00");
        }

        static string Asmx(string operation, string body)
        {
            using (var client = new WebClient())
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = "\"http://tempuri.org/" + operation + "\"";
                return client.UploadString(WebHostFixture.Root + "/tws/SelraLin/SelraLin.asmx",
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                    + operation + " xmlns=\"http://tempuri.org/\">" + body + "</" + operation + "></soap:Body></soap:Envelope>");
            }
        }

        [Fact]
        public void AdminLogin_AcceptsSuAndRefusesAWrongPassword()
        {
            CAdminUser su = admin.TWS_CheckAdminUser("su", Password("su"));
            Assert.True(su.IsSuperUser);
            Assert.Null(admin.TWS_CheckAdminUser("su", Password("wrong")));

            Assert.Contains("<Username>su</Username>", Asmx("TWS_CheckAdminUser", "<username>su</username><password>" + Password("su") + "</password>"));
            Assert.DoesNotContain("<Username>", Asmx("TWS_CheckAdminUser", "<username>su</username><password>wrong</password>"));
        }

        [Fact]
        public void DomainWithItsPbxLinkAndDevice_IsListedThenDeletedWithItsCascade()
        {
            CDomain domain = NewDomain();
            Assert.Contains(admin.TWS_GetDomainsByCompany(domain.CompanyGuid), d => d.Guid == domain.Guid);
            Assert.Contains(admin.TWS_GetAllCompanies(), c => c.Guid == domain.CompanyGuid);

            CPbxLink link = admin.TWS_SavePbxLink(new CPbxLink { DomainGuid = domain.Guid, Ip = "127.0.0.1", Port = 2555, Protocol = EProtocol.CSTA });
            CDevice device = admin.TWS_SaveDevice(new CDevice { DomainGuid = domain.Guid, Number = "201", PbxLinkGuid = link.Guid }).Result;
            admin.TWS_SaveIntercomGroup(new CIntercomGroup { DomainGuid = domain.Guid, Name = "intercom", Devices = new List<CDevice> { device } });
            Assert.Single(admin.TWS_GetPbxLinksByDomain(domain.Guid));
            Assert.Contains(admin.TWS_GetDevicesByDomain(domain.Guid), d => d.Guid == device.Guid);

            Assert.Equal(0, admin.TWS_DeleteDomains(new[] { domain.Guid }));

            Assert.DoesNotContain(admin.TWS_GetDomainsByCompany(domain.CompanyGuid), d => d.Guid == domain.Guid);
            Assert.Empty(admin.TWS_GetPbxLinksByDomain(domain.Guid));
            Assert.Empty(admin.TWS_GetDevicesByDomain(domain.Guid));
            Assert.Empty(admin.TWS_GetDialingPlansByDomain(domain.Guid));
            Assert.Empty(admin.TWS_GetIntercomGroupsByDomain(domain.Guid));
        }

        [Fact]
        public void ParameterSetForADomain_IsReadBack()
        {
            CDomain domain = NewDomain();
            string name = "TEST_PARAMETER_" + Guid.NewGuid().ToString("N");
            admin.TWS_SaveParameter(new CParameter { ApplicationGuid = CTwsApplicationsGuids.CAL, Category = "Test", Name = name, DefaultValue = "1" });

            admin.TWS_SetMiniParameter(domain.Guid, new CMiniParameter { Name = name, Value = "42" });

            Assert.Equal("42", admin.TWS_GetMiniParameter(name, domain.Guid, null).Value);
        }

        [Fact]
        public void DeletedParameterOverride_IsSignalledToTheClients()
        {
            CDomain domain = NewDomain();
            string name = "TEST_PARAMETER_" + Guid.NewGuid().ToString("N");
            CParameter parameter = admin.TWS_SaveParameter(new CParameter { ApplicationGuid = CTwsApplicationsGuids.CAL, Category = "Test", Name = name, DefaultValue = "1" });
            CTargetedParameter target = admin.TWS_SaveTargetedParameter(new CTargetedParameter { ParameterGuid = parameter.Guid, DomainGuid = domain.Guid, Value = "42" });
            TWS_Factory.CFactory.Init(ServerFixture.ConnectionString);
            Func<DateTime> signalled = () => SelleNia.CContext.Database.Queryable<CUpdate>().Single(u => u.What == "Parameters" && u.Parameter == name).When;
            DateTime saved = signalled();

            admin.TWS_DeleteTargetedParameters(new[] { target.Guid });

            Assert.True(signalled() > saved);
        }

        [Fact]
        public void WithoutLicence_NoneIsAvailableAndAddingAUserIsRefused()
        {
            CDomain domain = NewDomain();
            CContact user = admin.TWS_SaveUser(new CContact { IsUser = true, DomainGuid = domain.Guid, Firstname = "Ann", Lastname = "Lee", UserInfos = new CUserInfos { Username = "ann" + Guid.NewGuid().ToString("N"), Enabled = true } });

            CLicenceInfos[] status = admin.TWS_GetLicencesStatus();
            Assert.True(status == null || status.All(l => l.AvailableLicences == 0));
            Assert.Equal(-1, admin.TWS_AddAuthorizations(new[] { new CAuthorization { GuidWho = user.Guid, GuidWhoType = EGuidType.User, GuidWhoDomainGuid = domain.Guid, GuidWhat = CTwsApplicationsGuids.CAL, GuidWhatType = EGuidType.APPLICATION } }));
        }

        [Fact]
        public void Users_AreListedWhenSortedByAYesNoField()
        {
            CDomain domain = NewDomain();
            CContact user = admin.TWS_SaveUser(new CContact { IsUser = true, DomainGuid = domain.Guid, Firstname = "Bob", Lastname = "Ray", UserInfos = new CUserInfos { Username = "bob" + Guid.NewGuid().ToString("N"), Enabled = true } });

            CSearchResult users = admin.TWS_GetUsers(domain.Guid, 1, 10, "IsUser,Lastname", "asc", null);

            Assert.Contains(users.Results, c => c.Guid == user.Guid);
        }

        [Fact]
        public void UserWhoseSecondDeviceIsOnAPbxLink_IsListedAsUsingIt()
        {
            CDomain domain = NewDomain();
            CPbxLink first = admin.TWS_SavePbxLink(new CPbxLink { DomainGuid = domain.Guid, Ip = "127.0.0.1", Port = 2555, Protocol = EProtocol.CSTA });
            CPbxLink second = admin.TWS_SavePbxLink(new CPbxLink { DomainGuid = domain.Guid, Ip = "127.0.0.1", Port = 2556, Protocol = EProtocol.CSTA });
            string username = "eve" + Guid.NewGuid().ToString("N");
            admin.TWS_SaveUser(new CContact { IsUser = true, DomainGuid = domain.Guid, Firstname = "Eve", Lastname = "Fox", UserInfos = new CUserInfos { Username = username, Enabled = true },
                Devices = new List<CDevice> { new CDevice { Number = "301", PbxLinkGuid = first.Guid }, new CDevice { Number = "302", PbxLinkGuid = second.Guid } } });

            Assert.Contains(username, admin.TWS_GetUsernamesUsedPbxLink(second.Guid));
        }

        [Fact]
        public void TwoNewDirectoriesWithSource_KeepTheirOwnFile()
        {
            CDomain domain = NewDomain();
            CDirectory first = admin.TWS_SaveDirectoryWithSource(new CDirectory { DomainGuid = domain.Guid, Name = "first", ServerType = EDirectoryServerType.Sql }, new byte[] { 1 }, ".txt");
            CDirectory second = admin.TWS_SaveDirectoryWithSource(new CDirectory { DomainGuid = domain.Guid, Name = "second", ServerType = EDirectoryServerType.Sql }, new byte[] { 2 }, ".txt");

            Assert.NotEqual(first.Table, second.Table);
        }

        [Fact]
        public void Number_IsNormalisedByTheDialingPlanOfTheDomain()
        {
            CDomain domain = NewDomain();
            CDialingPlan plan = admin.TWS_GetDialingPlanByDomain(domain.Guid);

            Assert.Equal("00145678901", admin.TWS_NormalizeNumberByDialingPlan(domain.Guid, plan.Guid, "+33145678901", plan.DialingPlanRules.First().Type, EDialingPlanRuleDirection.Out, false));
        }
    }
}
