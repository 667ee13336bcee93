using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The cloud credential service, started on settings that name a cloud server on 127.0.0.1:
    /// its start check signs in at the server, and its start sets the client polling the server's
    /// credential pools with the token it was given.
    /// </summary>
    public class CloudCommunicationServiceTests
    {
        static string ListenerPrefix()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        /// <summary>Answers one request with the given JSON and returns "METHOD path Authorization body".</summary>
        static async Task<string> AnswerOnce(HttpListener listener, string json)
        {
            var ctx = await listener.GetContextAsync();
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            byte[] reply = System.Text.Encoding.UTF8.GetBytes(json);
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
            return ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + ctx.Request.Headers["Authorization"] + " " + body;
        }

        static object Invoke(CloudCommunicationService service, string method)
        {
            return typeof(CloudCommunicationService).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
        }

        [Fact]
        public void StartSignsInAtTheCloudAndSetsTheClientPollingItsPools()
        {
            string prefix = ListenerPrefix();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();

                var hid = new HIDMobileCredentialSettings
                {
                    ClientPortalVersion = HIDPortalVersion.CustomURL,
                    CustomAuthEndpoint = prefix + "token",
                    CustomRequestEndpoint = prefix + "customer",
                    ClientId = "integriti",
                    CustomerId = "42"
                };
                var settings = new CloudCredentialServiceSettings { ID = Guid.NewGuid(), Name = "Cloud", Settings = hid };
                var service = new CloudCommunicationService();
                service.Start(settings, null);
                try
                {
                    // The service's own start (IsConnected) cannot run here: its licence check and
                    // every state change it reports are recorded as reviews whose text is a hidden
                    // string (10844), which is not shipped. So its two steps are run as IsConnected
                    // runs them: the start check, then the start.
                    var signIn = AnswerOnce(listener, "{\"access_token\":\"abc\",\"token_type\":\"Bearer\",\"expires_in\":3600}");
                    Assert.True((bool)Invoke(service, "IsStartAllowed"));
                    Assert.True(signIn.Wait(5000), "no sign-in");
                    Assert.StartsWith("POST /token ", signIn.Result);
                    Assert.Contains("\"client_id\":\"integriti\"", signIn.Result);

                    // The start sets the client going, then reporting Running throws on hidden
                    // string 10844 (and its catch on 127291); the client's first poll asks the
                    // cloud for the customer's pools with the token from the sign-in.
                    var pools = AnswerOnce(listener, "{\"totalResults\":0,\"itemsPerPage\":0,\"Resources\":[]}");
                    Assert.Throws<TargetInvocationException>(() => Invoke(service, "TryStart"));
                    Assert.True(pools.Wait(10000), "the started client did not poll the cloud");
                    Assert.StartsWith("GET /customer/42/groups Bearer abc", pools.Result);
                }
                finally
                {
                    service.ConnectionManager.Stop();
                }
            }
        }
    }
}
