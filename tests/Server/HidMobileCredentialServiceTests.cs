using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The cloud credential service's client (HidMobileCredentialService): its start check (Sync)
    /// signs in at the settings' authentication endpoint with the client id, and a token that is
    /// already expired counts as a failed sign-in. Listing pools and users stops at a hidden string
    /// (the contract resolver's marker, 1800), which is not shipped.
    /// </summary>
    public class HidMobileCredentialServiceTests
    {
        static string ListenerPrefix()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        static CloudCredentialClient ClientFor(string prefix)
        {
            var hid = new HIDMobileCredentialSettings
            {
                ClientPortalVersion = HIDPortalVersion.CustomURL,
                CustomAuthEndpoint = prefix + "token",
                CustomRequestEndpoint = prefix + "customer",
                ClientId = "integriti",
                CustomerId = "42"
            };
            return CloudCredentialClient.Create(new CloudCredentialServiceSettings { ID = Guid.NewGuid(), Name = "HID", Settings = hid });
        }

        /// <summary>Answers one request with the given token reply and returns the request body.</summary>
        static async Task<string> AnswerOnce(HttpListener listener, string tokenJson)
        {
            var ctx = await listener.GetContextAsync();
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            byte[] reply = System.Text.Encoding.UTF8.GetBytes(tokenJson);
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
            return ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + body;
        }

        [Fact]
        public void Sync_SignsInAtTheSettingsEndpoint_AndAnExpiredTokenFails()
        {
            string prefix = ListenerPrefix();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();

                var seen = AnswerOnce(listener, "{\"access_token\":\"abc\",\"token_type\":\"Bearer\",\"expires_in\":3600}");
                ClientFor(prefix).Sync();
                Assert.True(seen.Wait(5000));
                Assert.StartsWith("POST /token ", seen.Result);
                Assert.Contains("\"client_id\":\"integriti\"", seen.Result);

                var expired = AnswerOnce(listener, "{\"access_token\":\"abc\",\"token_type\":\"Bearer\",\"expires_in\":0}");
                var ex = Assert.Throws<Exception>(() => ClientFor(prefix).Sync());
                Assert.Equal("Credential Server Login Failed", ex.Message);
            }
        }
    }
}
