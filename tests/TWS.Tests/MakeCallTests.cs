using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Threading;
using Xunit;

namespace TWS.Tests
{
    [Collection("Servers")]
    public class MakeCallTests
    {
        static void RunMakeCall(params string[] args)
        {
            Type program = typeof(TWS_MakeCall.CDatasUtils).Assembly.GetType("TWS_MakeCall.Program");
            program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
        }

        [Fact]
        public void MakeCall_SendsTheNumberOfTheTelLinkToTheToolkitOfTheHost()
        {
            var requests = new List<string>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:8000/tws/SytaTec/");
                listener.Start();
                var server = new Thread(() =>
                {
                    var context = listener.GetContext();
                    lock (requests) requests.Add(context.Request.Url.PathAndQuery);
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                });
                server.Start();

                RunMakeCall("-s", "127.0.0.1", "-t", "token-1", "tel:0612345678");

                Assert.True(server.Join(10000));
            }
            Assert.Equal("127.0.0.1", TWS_MakeCall.CDatasUtils.Host);
            Assert.Equal(new[] { "/tws/SytaTec/SytaTec.svc/Json/TWS_MakeCallByDefaultDevice?tokenGuid=token-1&szTo=0612345678" }, requests);
        }

        [Fact]
        public void MakeCall_SendsAnInternationalNumberWithItsPlus()
        {
            string number = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:8000/tws/SytaTec/");
                listener.Start();
                var server = new Thread(() =>
                {
                    var context = listener.GetContext();
                    number = context.Request.QueryString["szTo"];
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                });
                server.Start();

                RunMakeCall("-s", "127.0.0.1", "-t", "token-1", "tel:+33612345678");

                Assert.True(server.Join(10000));
            }
            Assert.Equal("+33612345678", number);
        }
    }
}
