using System;
using System.Collections.Generic;
using System.Linq;
using SelleNia;
using Telvirex.TWS.Server.TWS_GenericServices.Lib;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// The server's start: CFactory.Init sets the context, whose controllers and store run on the
    /// MongoDB stand-in.
    /// </summary>
    [Collection("Servers")]
    public class ServerStartTests
    {
        public ServerStartTests()
        {
            CFactory.Init(ServerFixture.ConnectionString);
        }

        static string NewGuid()
        {
            return Guid.NewGuid().ToString();
        }

        [Fact]
        public void Parameter_IsReadBackForTheUserThenItsGroupThenItsDomain()
        {
            string domain = NewGuid(), userInGroup = NewGuid(), userOfDomain = NewGuid(), group = NewGuid();
            string name = "TEST_PARAMETER_" + NewGuid();
            CContext.Database.Save(new CContact { Guid = userInGroup, DomainGuid = domain });
            CContext.Database.Save(new CContact { Guid = userOfDomain, DomainGuid = domain });
            CContext.Database.Save(new CGroup { Guid = group, DomainGuid = domain, UsersGuids = new List<string> { userInGroup } });
            var parameters = CContext.Controllers.Parameters;

            // Before any value is set, the default passed in is returned.
            Assert.Equal("default", parameters.GetValue(name, "default", userOfDomain));

            parameters.SetValueForDomain(name, domain, "domain");
            // With both a domain value and a group value set, a user in the group gets group and a
            // user outside it falls back to domain. A user value then wins over both. With no user
            // given, the default comes back even though the domain has a value.
            parameters.SetValuesForGroup(group, new[] { new CMiniParameter { Name = name, Value = "group" } });
            Assert.Equal("group", parameters.GetValue(name, "default", userInGroup));
            Assert.Equal("domain", parameters.GetValue(name, "default", userOfDomain));

            parameters.SetValueForUser(name, userInGroup, "user");
            Assert.Equal("user", parameters.GetValue(name, "default", userInGroup));
            Assert.Equal("default", parameters.GetValue(name, "default"));
        }

        [Fact]
        public void SignalUpdate_ReachesTheSubscriber()
        {
            var received = new List<string>();
            // The assertion follows SignalUpdate without any wait, so delivery is expected by the
            // time SignalUpdate returns. The lock guards the list in case the callback runs on
            // another thread.
            CContext.Controllers.Update.Subscribe(EUpdateWhat.Domain, p => { lock (received) received.Add(p); });

            string parameter = NewGuid();
            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Domain, parameter);

            lock (received) Assert.Contains(parameter, received);
            // SignalUpdate is also expected to leave a CUpdate record carrying the parameter in
            // the store.
            Assert.NotNull(CContext.Database.Queryable<CUpdate>().FirstOrDefault(u => u.Parameter == parameter));
        }

        [Fact]
        public void TokenCleaning_RemovesOldTokensWithoutUserAndKeepsTheOthers()
        {
            string oldToken = NewGuid(), newToken = NewGuid(), userToken = NewGuid();
            // Saves three tokens: one with no user that is ten minutes old, one with no user that
            // is current, and one with a user that is a day old. Clean is expected to remove only
            // the first.
            CContext.Database.Save(new CToken { Guid = oldToken, DeliveryTime = DateTime.Now.AddMinutes(-10) });
            CContext.Database.Save(new CToken { Guid = newToken, DeliveryTime = DateTime.Now });
            CContext.Database.Save(new CToken { Guid = userToken, UserGuid = NewGuid(), DeliveryTime = DateTime.Now.AddDays(-1) });

            new CClean_Token().Clean();

            var left = CContext.Database.Queryable<CToken>().Select(t => t.Guid).ToList();
            Assert.DoesNotContain(oldToken, left);
            Assert.Contains(newToken, left);
            Assert.Contains(userToken, left);
        }
    }
}
