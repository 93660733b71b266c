using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using RalvaNex;
using SelleNia;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using TWS_Interfaces;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// A SOAP client of the asmx TWS_RulesWebSvc (046), as the web host serves it: document/literal,
    /// arguments and result written by XmlSerializer.
    /// </summary>
    public class RulesWebSvcClient
    {
        const string Ns = "http://tws.example/";

        static T Call<T>(string operation, params object[] namesAndValues)
        {
            var body = new StringBuilder("<" + operation + " xmlns=\"" + Ns + "\">");
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                var writer = new StringWriter();
                new XmlSerializer(namesAndValues[i + 1].GetType(), new XmlRootAttribute((string)namesAndValues[i]) { Namespace = Ns })
                    .Serialize(XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }), namesAndValues[i + 1]);
                body.Append(writer);
            }
            body.Append("</" + operation + ">");
            using (var client = new WebClient())
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = "\"" + Ns + operation + "\"";
                string response = client.UploadString(WebHostFixture.Root + "/tws/TWS_RulesWebSvc/TWS_RulesWebSvc.asmx",
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
                var result = XDocument.Parse(response).Descendants(XName.Get(operation + "Result", Ns)).First();
                return (T)new XmlSerializer(typeof(T), new XmlRootAttribute(operation + "Result") { Namespace = Ns }).Deserialize(result.CreateReader());
            }
        }

        public CResult<CProfile> TWS_SaveProfile(string guidToken, CProfile profile) { return Call<CResult<CProfile>>("TWS_SaveProfile", "guidToken", guidToken, "profile", profile); }
        public CResult<CProfile> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, CRule rule) { return Call<CResult<CProfile>>("TWS_SaveRule", "applicationShortName", applicationShortName, "guidProfile", guidProfile, "guidToken", guidToken, "rule", rule); }
        public CResult<CProfile> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken) { return Call<CResult<CProfile>>("TWS_GetUserRules", "applicationShortName", applicationShortName, "guidProfile", guidProfile, "guidToken", guidToken); }
        public CResult<CProfile[]> TWS_GetProfiles(string guidToken) { return Call<CResult<CProfile[]>>("TWS_GetProfiles", "guidToken", guidToken); }
        public CResult<CProfile> TWS_SetActiveProfile(string guidToken, string guidProfile) { return Call<CResult<CProfile>>("TWS_SetActiveProfile", "guidToken", guidToken, "guidProfile", guidProfile); }
    }

    /// <summary>
    /// Rules and profiles through the rules web service of the web host, and the rule that the
    /// script service (048) picks for a call.
    /// </summary>
    [Collection("Servers")]
    public class RulesTests : IClassFixture<WebHostFixture>
    {
        static readonly object channelLock = new object();
        static bool channelRegistered;
        readonly RulesWebSvcClient rules = new RulesWebSvcClient();
        readonly string domain = Guid.NewGuid().ToString();

        public RulesTests()
        {
            CFactory.Init(ServerFixture.ConnectionString);
        }

        string NewUser(string number)
        {
            string user = Guid.NewGuid().ToString();
            CContext.Database.Save(new CContact
            {
                Guid = user, PersonGuid = user, DomainGuid = domain, IsUser = true,
                Devices = new List<CDevice> { new CDevice { Guid = user + "-device", DomainGuid = domain, Number = number } },
                Phones = new List<CContactInfo> { new CContactInfo { Type = EContactInfoType.PHONE, Key = "WK", Value = number } },
                DirectoryInfos = new CDirectoryInfos { Reverses = new List<string> { number } },
            });
            CContext.Database.Save(new CToken { Guid = "token-" + user, UserGuid = user, DomainGuid = domain, DeliveryTime = DateTime.Now });
            return user;
        }

        static CRule Rule(string name, string forwardNumber, EForwardType type, DateTime start, DateTime end)
        {
            return new CRule
            {
                Name = name, ForwardType = type, ForwardNumber = forwardNumber, ActivationState = ERuleActivationState.AlwaysEnabled, InstantType = EPresenceType.NONE,
                IsDateFiltered = true, DateStart = start.ToUniversalTime(), DateEnd = end.ToUniversalTime(), TimeStart = 0, TimeEnd = 86399,
                Days = Enum.GetValues(typeof(ERuleDaysOfWeek)).Cast<ERuleDaysOfWeek>().Distinct().ToList(),
            };
        }

        void ActiveProfileWithRules(string user, params CRule[] userRules)
        {
            string profile = rules.TWS_SaveProfile("token-" + user, new CProfile { Name = "Office" }).Result.Guid;
            foreach (CRule rule in userRules)
                rules.TWS_SaveRule("TWS-RUL", profile, "token-" + user, rule);
            rules.TWS_SetActiveProfile("token-" + user, profile);
        }

        static IRulesController ScriptService()
        {
            lock (channelLock)
            {
                if (!channelRegistered)
                    ChannelServices.RegisterChannel(new TcpClientChannel(), false);
                channelRegistered = true;
            }
            return (IRulesController)Activator.GetObject(typeof(Telvirex.TWS.ScriptService.CScriptManager), "tcp://127.0.0.1:9010/CScriptManager");
        }

        [Fact]
        public void RuleAndProfile_AreCreatedListedAndActivated_AndABadTokenIsRefused()
        {
            string user = NewUser("301");
            string profile = rules.TWS_SaveProfile("token-" + user, new CProfile { Name = "Office" }).Result.Guid;

            rules.TWS_SaveRule("TWS-RUL", profile, "token-" + user, Rule("busy", "302", EForwardType.Busy, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1)));

            Assert.Equal(new[] { "busy" }, rules.TWS_GetUserRules("TWS-RUL", profile, "token-" + user).Result.Rules.Select(r => r.Name));
            Assert.Contains(rules.TWS_GetProfiles("token-" + user).Result, p => p.Guid == profile);
            Assert.Equal(profile, rules.TWS_SetActiveProfile("token-" + user, profile).Result.Guid);
            Assert.False(rules.TWS_GetProfiles("no-such-token").Ok);
        }

        [Fact]
        public void ScriptService_PicksTheRuleOfTheCallDate()
        {
            string user = NewUser("311");
            ActiveProfileWithRules(user, Rule("now", "312", EForwardType.Busy, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1)),
                Rule("past", "0700000002", EForwardType.Busy, DateTime.Now.AddDays(-30), DateTime.Now.AddDays(-20)));

            using (new HostProcess("TWS_ScriptService/bin/Debug/TWS_ScriptService.exe"))
            {
                IRulesController scriptService = ScriptService();
                Assert.Equal("now", scriptService.FindTheRuleForRULScript(user, DateTime.Now, "0611111111", "", ENumMapNumberType.NumMapNum_MM, null).Result.Name);
                Assert.Equal("past", scriptService.FindTheRuleForRULScript(user, DateTime.Now.AddDays(-25), "0611111111", "", ENumMapNumberType.NumMapNum_MM, null).Result.Name);
                Assert.Null(scriptService.FindTheRuleForRULScript(user, DateTime.Now.AddDays(-10), "0611111111", "", ENumMapNumberType.NumMapNum_MM, null).Result);
            }
        }

        [Fact]
        public void RulScript_DetectsACircularForward()
        {
            string a = NewUser("321"), b = NewUser("322"), c = NewUser("323");
            ActiveProfileWithRules(a, Rule("a-to-b", "322", EForwardType.Always, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1)));
            ActiveProfileWithRules(b, Rule("b-to-a", "321", EForwardType.Always, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1)));
            ActiveProfileWithRules(c, Rule("c-to-a", "321", EForwardType.Always, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1)));
            var script = new Telvirex.Script.TWS_MainScriptRUL();
            var fields = script.GetType();
            fields.GetField("_domainGuid", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, domain);
            fields.GetField("_ruleSearchDate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, DateTime.Now);
            fields.GetField("_numberType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, ENumMapNumberType.NumMapNum_MM);

            Assert.True(script.DectectCircularForward("322", "0611111111", ""));
            Assert.False(script.DectectCircularForward("323", "0611111111", ""));
        }

        [Fact]
        public void ForwardToAContact_GoesToTheContactsPhoneOfTheRulesType()
        {
            string user = NewUser("331");
            var contact = new CContact { Guid = Guid.NewGuid().ToString(), DomainGuid = domain, Phones = new List<CContactInfo> { new CContactInfo { Type = EContactInfoType.PHONE, Key = "MOB", Value = "0622222222" } } };

            Assert.Equal("0622222222", CRuleForwardAction.GetOfficialForwardNumber(user, contact.Guid, contact, "332", "MOB", false));
            Assert.Equal("332", CRuleForwardAction.GetOfficialForwardNumber(user, contact.Guid, contact, "332", "HOME", false));
        }

        [Fact]
        public void RuleTimes_WrapPastMidnight_AndDateBoundsAreInclusive()
        {
            var day = new DateTime(2024, 3, 13, 23, 0, 0, DateTimeKind.Local);
            Assert.True(CRuleRangeDate.IsInsideHour(day, 79200, 21600));
            Assert.False(CRuleRangeDate.IsInsideHour(day.AddHours(-11), 79200, 21600));
            Assert.True(CRuleRangeDate.IsInsideDate(day, day.ToUniversalTime(), day.ToUniversalTime()));
            Assert.False(CRuleRangeDate.IsInsideDate(day.AddSeconds(1), day.ToUniversalTime(), day.ToUniversalTime()));
        }

        [Fact]
        public void Rule_IsNotApplicableOutOfItsWindow_ToTheCaller_OrWhenDisabled()
        {
            CRule rule = Rule("rule", "0600000009", EForwardType.Busy, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            Assert.True(CRuleIsApplicable.IsApplicable("nobody", rule, DateTime.Now, "0611", "", ENumMapNumberType.Work, "", ECallDirectionType.Undefined, false));
            Assert.False(CRuleIsApplicable.IsApplicable("nobody", rule, DateTime.Now.AddDays(2), "0611", "", ENumMapNumberType.Work, "", ECallDirectionType.Undefined, false));
            Assert.False(CRuleIsApplicable.IsApplicable("nobody", rule, DateTime.Now, "0600000009", "", ENumMapNumberType.Work, "", ECallDirectionType.Undefined, false));
            rule.ActivationState = ERuleActivationState.DISABLED;
            Assert.False(CRuleIsApplicable.IsApplicable("nobody", rule, DateTime.Now, "0611", "", ENumMapNumberType.Work, "", ECallDirectionType.Undefined, false));
        }

        [Fact]
        public void PresenceRule_AppliesOnlyWhenOneOfTheUsersPresencesIsInItsState()
        {
            string user = NewUser("341");
            CContext.Controllers.Contacts.SetPresence(user, new CPresenceInfo { ApplicationGuid = "calendar", Login = user, Type = EPresenceType.Calendar, StatusBusy = "Free" }, false);
            CContext.Controllers.Contacts.SetPresence(user, new CPresenceInfo { ApplicationGuid = "phone", Login = user, Type = EPresenceType.Tws, StatusBusy = "Ready" }, false);
            CRule rule = Rule("presence", "0600000009", EForwardType.Busy, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            rule.UserGuid = user; rule.RuleType = ERuleType.Presence; rule.ActivationState = ERuleActivationState.Enabled;
            rule.InstantType = EPresenceType.Calendar; rule.InstantEnum = (int)ECalendarState.Free;
            Assert.True(CRuleIsApplicable.IsApplicable(user, rule, DateTime.Now, "0611", "", ENumMapNumberType.Work, "", ECallDirectionType.Undefined, false));
            rule.InstantEnum = (int)ECalendarState.Closed;
            Assert.False(CRuleIsApplicable.IsApplicable(user, rule, DateTime.Now, "0611", "", ENumMapNumberType.Work, "", ECallDirectionType.Undefined, false));
            rule.InstantType = EPresenceType.Whatever;
            Assert.True(CRuleIsApplicable.IsApplicable(user, rule, DateTime.Now, "0611", "", ENumMapNumberType.Work, "", ECallDirectionType.Undefined, false));
        }

        [Fact]
        public void Rule_ExcludingAPerson_StillAppliesToOtherCallers()
        {
            CRule rule = Rule("rule", "0600000009", EForwardType.Busy, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            rule.RuleFiltersExclude = new List<CRuleFilter> { new CRuleFilter { SearchType = ERuleSearchType.SenderOnly, WhatType = ERuleFilterWhatType.ContactsList, WhatGuid = Guid.NewGuid().ToString() } };
            Assert.True(CRuleIsApplicable.IsApplicable("nobody", rule, DateTime.Now, "0611", "", ENumMapNumberType.Work, "", ECallDirectionType.Undefined, false));
        }

        [Fact]
        public void Rules_AreOrderedByPriority_AndMoveToARank()
        {
            var first = new CRule { Guid = "first", RuleType = ERuleType.User, Priority = 2 };
            var second = new CRule { Guid = "second", RuleType = ERuleType.User, Priority = 1 };
            var rules = new CRules("nobody", new List<CRule> { first, second });
            rules.Sort(new CRulesSorter());
            Assert.Equal("second", rules[0].Guid);

            Assert.Equal(EError.NoError, rules.RuleMoveToRank("first", 1));
            Assert.Equal(new[] { "first", "second" }, rules.Select(r => r.Guid));
            Assert.Equal(new[] { 1, 2 }, rules.Select(r => r.Priority));
        }
    }
}
