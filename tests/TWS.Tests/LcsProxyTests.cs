using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using SelleNia;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using TWS_Interfaces;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// The LCS proxy (037) of the CSTA monitor service: SIP with CSTA-XML from the RCC connections
    /// of a domain, onto the CSTA monitor and the PBX stand-in.
    /// </summary>
    [Collection("Servers")]
    public class LcsProxyTests
    {
        const string Csta = "xmlns=\"http://www.ecma-international.org/standards/ecma-323/csta/ed3\"";

        static void Invite(Stream sip, string callId, string xml)
        {
            byte[] data = Encoding.UTF8.GetBytes("INVITE sip:lcs@127.0.0.1 SIP/2.0\r\nVia: SIP/2.0/TCP 127.0.0.1;branch=z9hG4bK" + callId
                + "\r\nFrom: <sip:201@127.0.0.1>;tag=1\r\nTo: <sip:lcs@127.0.0.1>\r\nCall-ID: " + callId + "\r\nCSeq: 1 INVITE\r\n"
                + "Content-Type: application/csta+xml\r\nContent-Length: " + Encoding.UTF8.GetByteCount(xml) + "\r\n\r\n" + xml);
            sip.Write(data, 0, data.Length);
        }

        /// <summary>One SIP message: start line, headers and Content-Length bytes of body.</summary>
        static string ReadSip(Stream sip)
        {
            var text = new List<byte>();
            while (!Encoding.UTF8.GetString(text.ToArray()).EndsWith("\r\n\r\n"))
                text.Add(checked((byte)sip.ReadByte()));
            int length = int.Parse(Regex.Match(Encoding.UTF8.GetString(text.ToArray()), @"Content-Length: (\d+)").Groups[1].Value);
            for (int i = 0; i < length; i++)
                text.Add(checked((byte)sip.ReadByte()));
            return Encoding.UTF8.GetString(text.ToArray());
        }

        [Fact]
        public void MakeCall_FromAnRccConnection_IsPlacedOnThePbxAnsweredAndCleared_AndAnUnlistedAddressIsClosed()
        {
            CFactory.Init(ServerFixture.ConnectionString);
            using (new HostProcess("TWS_WebHost/bin/Debug/TWS_WebHost.exe"))
            {
                var admin = WebHostFixture.Channel<IAdminService>("/tws/SelraLin/SelraLin.svc");
                CCompany company = admin.TWS_SaveCompany(new CCompany { Name = "company-" + Guid.NewGuid() });
                CDomain domain = admin.TWS_CreateDomain(new CDomain { Name = "lcs-" + Guid.NewGuid(), CompanyGuid = company.Guid }, 3, "33", "0", "00");
                CPbxLink link = admin.TWS_SavePbxLink(new CPbxLink { DomainGuid = domain.Guid, PbxType = EPbxType.eAlcatel4400, Protocol = EProtocol.CSTA, Ip = "127.0.0.1", Port = 3211, Capacity = 100, Audit = 5 });
                CContact user = admin.TWS_SaveUser(new CContact
                {
                    IsUser = true, DomainGuid = domain.Guid, Firstname = "ext", Lastname = "201",
                    UserInfos = new CUserInfos { Username = "lcs" + Guid.NewGuid().ToString("N"), Enabled = true },
                    Phones = new List<CContactInfo> { new CContactInfo { Key = "work0", Type = EContactInfoType.PHONE, Value = "201" } },
                    Devices = new List<CDevice> { new CDevice { DomainGuid = domain.Guid, Number = "201", Protocole = EProtocol.CSTA, PbxLinkGuid = link.Guid } },
                });
                // the remote call control right (037 reads it as the application "xd37"); the admin
                // service's licence check refuses applications outside the suite's own codes
                CApplication rcc = admin.TWS_SaveApplication(new CApplication { Name = "remote call control", ShortName = "xd37" });
                CContext.Database.Save(new CAuthorization { GuidWho = user.Guid, GuidWhoType = EGuidType.User, GuidWhoDomainGuid = domain.Guid, GuidWhat = rcc.Guid, GuidWhatType = EGuidType.APPLICATION });
                admin.TWS_SaveRccConnection(new CRccConnection { DomainGuid = domain.Guid, OcsIp = "127.0.0.1" });
            }

            using (var pbx = new HostProcess("stubs/PbxCsta/bin/Debug/PbxCsta.exe", "listening", "3211", false))
            using (new HostProcess("TWS_CSTAMonitorServiceDll/src/Host/bin/Debug/TWS_CSTAMonitorService.exe"))
            using (var unlisted = new TcpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)) { ReceiveTimeout = 10000 })
            using (var caller = new TcpClient(new IPEndPoint(IPAddress.Loopback, 0)) { ReceiveTimeout = 10000 })
            {
                unlisted.Connect(IPAddress.Loopback, 5060);
                Assert.Equal(0, unlisted.GetStream().Read(new byte[1], 0, 1));

                Assert.True(pbx.WaitForLine("associated"));
                caller.Connect(IPAddress.Loopback, 5060);
                Stream sip = caller.GetStream();
                Invite(sip, "monitor-1", "<MonitorStart " + Csta + "><monitorObject><choice><deviceObject><number>tel:201;isdn-subaddress=201</number></deviceObject></choice></monitorObject></MonitorStart>");
                string monitored = ReadSip(sip);
                Assert.StartsWith("SIP/2.0 200", monitored);
                Assert.Contains("<MonitorStartResponse", monitored);

                Invite(sip, "call-1", "<MakeCall " + Csta + "><callingDevice><number>tel:201;isdn-subaddress=201</number></callingDevice><calledDirectoryNumber><number>tel:202</number></calledDirectoryNumber></MakeCall>");
                string answer = ReadSip(sip);
                Assert.True(pbx.WaitForLine("PBX: make call 201 -> 202: call"));
                Assert.StartsWith("SIP/2.0 200", answer);
                Assert.Contains("Call-ID: call-1", answer);
                Assert.Contains("<MakeCallResponse", answer);

                string connection = Regex.Match(answer, "<CallingDevice>(.*?)</CallingDevice>").Groups[1].Value;
                Invite(sip, "clear-1", "<ClearConnection " + Csta + "><connectionToBeCleared>" + connection + "</connectionToBeCleared></ClearConnection>");
                string message = ReadSip(sip), events = message;
                while (!message.Contains("<CallClearedEvent"))
                    events += message = ReadSip(sip);
                Assert.Matches(@"tel:\+\d", events);
                Assert.Contains("<ClearedCall><Choice><Sequence><CallID>" + Regex.Match(connection, "<CallID>(.*?)</CallID>").Groups[1].Value + "</CallID>", message);
            }
        }
    }
}
