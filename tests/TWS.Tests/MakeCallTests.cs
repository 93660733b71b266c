using System;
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

        /// <summary>Runs TWS_MakeCall against a listener in the place of the host's toolkit, and
        /// returns the one request it received.</summary>
        static HttpListenerRequest RequestOfMakeCall(params string[] args)
        {
            HttpListenerRequest request = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:8000/tws/SytaTec/");
                listener.Start();
                var server = new Thread(() =>
                {
                    var context = listener.GetContext();
                    request = context.Request;
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                });
                server.Start();

                RunMakeCall(args);

                Assert.True(server.Join(10000));
            }
            return request;
        }

        [Fact]
        public void MakeCall_SendsTheNumberOfTheTelLinkToTheToolkitOfTheHost()
        {
            HttpListenerRequest request = RequestOfMakeCall("-s", "127.0.0.1", "-t", "token-1", "tel:0612345678");
            Assert.Equal("127.0.0.1", TWS_MakeCall.CDatasUtils.Host);
            Assert.Equal("/tws/SytaTec/SytaTec.svc/Json/TWS_MakeCallByDefaultDevice?tokenGuid=token-1&szTo=0612345678", request.Url.PathAndQuery);
        }

        [Fact]
        public void MakeCall_SendsAnInternationalNumberWithItsPlus()
        {
            Assert.Equal("+33612345678", RequestOfMakeCall("-s", "127.0.0.1", "-t", "token-1", "tel:+33612345678").QueryString["szTo"]);
        }
    }
}
