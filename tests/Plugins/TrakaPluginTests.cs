using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integration.Util;
using TrakaPlugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The key-cabinet plug-in's (007) REST client and event listener; the plug-in's description does not build yet
    /// (its user sync manager), so these start at the classes the jobs rest on.
    /// </summary>
    public class TrakaPluginTests
    {
        private static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        [Fact]
        public void RegionsAreFetchedPageByPageFromTheCabinetServer()
        {
            int port = FreePort();
            var requests = new List<string>();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                var serving = Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        var context = server.GetContext();
                        requests.Add(context.Request.Url.PathAndQuery);
                        int count = context.Request.QueryString["page"] == "1" ? 25 : 1;
                        string body = "[" + string.Join(",", Enumerable.Range(0, count).Select(n => "{\"PrimaryKey\":\"R" + n + "\",\"Description\":\"Region " + n + "\"}")) + "]";
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.ContentType = "application/json";
                        context.Response.Close(bytes, false);
                    }
                });

                var connection = new TrakaRESTConnection();
                connection.Connect(new TrakaDeviceData { TrakaHostname = "127.0.0.1", Port = port });
                List<TrakaRegion> regions = connection.GetAllRegions();

                Assert.True(serving.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal(26, regions.Count);
                Assert.Equal("Region 3", regions[3].Description);
                Assert.Equal(new[] { "/regions?limit=25&page=1", "/regions?limit=25&page=2" }, requests);
            }
        }

        [Fact]
        public async Task ListenerRaisesEventsPostedUnderItsKeyAndRefusesOthers()
        {
            string prefix = "http://127.0.0.1:" + FreePort() + "/";
            var received = new List<TrakaEventBase>();
            using (var listener = new TrakaRESTListener(new[] { prefix }, HttpListenerManager.SecurityTypes.None, null, null, new LoggingOracle("Test")))
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) })
            {
                listener.EventReceived += (sender, e) => { lock (received) received.Add(e.Data); };
                Assert.True(listener.Start());

                var json = new StringContent("{\"EventCode\":1120,\"UserForeignKey\":\"42\",\"LastCabinetSystemId\":\"C1\",\"Description\":\"Item removed\"}", Encoding.UTF8, "application/json");
                var refused = await client.PostAsync(prefix + "wrongkey/realtime", json);
                Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);

                var unknownType = await client.PostAsync(prefix + "TrakaIntegrationModule/other", new StringContent("{}"));
                Assert.Equal(HttpStatusCode.BadRequest, unknownType.StatusCode);

                json = new StringContent("{\"EventCode\":1120,\"UserForeignKey\":\"42\",\"LastCabinetSystemId\":\"C1\",\"Description\":\"Item removed\"}", Encoding.UTF8, "application/json");
                var accepted = await client.PostAsync(prefix + "TrakaIntegrationModule/realtime", json);
                Assert.Equal(HttpStatusCode.OK, accepted.StatusCode);
                Assert.Contains("Request completed successfully", await accepted.Content.ReadAsStringAsync());

                for (int i = 0; i < 100 && received.Count == 0; i++) Thread.Sleep(50);
                listener.Stop();
            }

            var realtime = Assert.IsType<TrakaRealtimeEvent>(Assert.Single(received));
            Assert.Equal(1120, realtime.EventCode);
            Assert.Equal("42", realtime.UserForeignKey);
            Assert.Equal("C1", realtime.LastCabinetSystemId);
            Assert.Equal("Item removed", realtime.EventDescription);
        }
    }
}
