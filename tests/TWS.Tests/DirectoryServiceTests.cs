using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using SelleNia;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// The PBX directory lookups of PBX_Directories (044), served as asmx by the web host and over
    /// the PBX's own SOAP by QuateNor (016), for a PBX whose address is a NOMINT user's.
    /// </summary>
    [Collection("Servers")]
    public class DirectoryServiceTests
    {
        const string Ns = "http://www.telvirex.fr";

        static string Soap(string url, string operation, string body)
        {
            using (var client = new WebClient())
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = Ns + "/" + operation;
                return client.UploadString(url, "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                    + operation + " xmlns=\"" + Ns + "\">" + body + "</" + operation + "></soap:Body></soap:Envelope>");
            }
        }

        static string GetName(string url, string phone)
        {
            return Soap(url, "GetName", "<Device>100</Device><Phone>" + phone + "</Phone><ParamAbo>0</ParamAbo><TypeAppel>0</TypeAppel>");
        }

        [Fact]
        public void PbxLookups_FindTheContactByNameAndNumber_AndNothingForAnUnknownNumber()
        {
            CFactory.Init(ServerFixture.ConnectionString);
            string directory = Guid.NewGuid().ToString(), pbx = Guid.NewGuid().ToString();
            string company = CContext.Controllers.Admin.SaveCompany(new CCompany { Name = "pbx-" + pbx }).Result.Guid;
            string domain = CContext.Controllers.Admin.SaveDomain(new CDomain { Name = "pbx-" + pbx, CompanyGuid = company }, 3, "33", "0", "00").Result.Guid;
            CContext.Database.Save(new CDirectory { Guid = directory, DomainGuid = domain, Name = "public", Type = EDirectoryType.Public, ServerType = EDirectoryServerType.Csv, Fields = new CContact() });
            CContext.Database.Save(new CContact { Guid = pbx, DomainGuid = domain, IsUser = true, Lastname = "PBX", UserInfos = new CUserInfos { Username = "NOMINT" + pbx, Ip = "127.0.0.1", Enabled = true } });
            CContext.Database.Save(new CAuthorization { Guid = Guid.NewGuid().ToString(), GuidWho = pbx, GuidWhoType = EGuidType.User, GuidWhoDomainGuid = domain, GuidWhat = directory, GuidWhatType = EGuidType.Directory });
            var contact = new CContact { DomainGuid = domain, Firstname = "Marc", Lastname = "Durandel", DirectoryInfos = new CDirectoryInfos { DirectoryGuid = directory } };
            contact.Phones.Add(new CContactInfo { Type = EContactInfoType.PHONE, Key = "work", Value = "+33 1 98 76 54 32" });
            CContext.Controllers.Contacts.Save(contact, true);

            using (new HostProcess("TWS_WebHost/bin/Debug/TWS_WebHost.exe"))
            using (new HostProcess("QuateNor/bin/Debug/QuateNor.exe"))
            {
                string asmx = WebHostFixture.Root + "/tws/LorbeLix/PBX_Directories.asmx";
                Assert.Contains("Durandel", GetName(asmx, "0198765432"));
                Assert.DoesNotContain("Durandel", GetName(asmx, "0999999999"));
                Assert.Contains("Durandel", Soap(asmx, "GetEntryExt", "<Guid>nomint</Guid><Device></Device><Filters>lastname=Durandel</Filters><ParamAbo></ParamAbo><nbMax>0</nbMax>"));

                string quateNor = "http://127.0.0.1:8092/";
                Assert.Contains("Durandel", GetName(quateNor, "0198765432"));
                Assert.DoesNotContain("Durandel", GetName(quateNor, "0999999999"));
            }
        }
    }
}
