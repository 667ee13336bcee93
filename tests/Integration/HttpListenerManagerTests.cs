using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using IXLAVO.Integration.Util;
using Xunit;

namespace Security.Tests
{
    public class HttpListenerManagerTests
    {
        private sealed class EchoListener : HttpListenerManager
        {
            public EchoListener(string prefix)
                : base(new[] { prefix }, SecurityTypes.None, null, null, new LoggingOracle("Test")) { }

            protected override void ProcessRequest(ListenerRequestContainer requestContainer)
            {
                if (requestContainer.Request.Url.AbsolutePath == "/fail")
                    throw new InvalidOperationException("handler failed");
                SendResponse(requestContainer, "path=" + requestContainer.Request.Url.AbsolutePath, HttpStatusCode.OK);
            }
        }

        private static string FreePrefix()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        [Fact]
        public async Task ListenerAnswersRequestsAndSendsFallbackWhenHandlerThrows()
        {
            string prefix = FreePrefix();
            using (var listener = new EchoListener(prefix))
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) })
            {
                Assert.True(listener.Start());

                var ok = await client.GetAsync(prefix + "doors");
                Assert.Equal(HttpStatusCode.OK, ok.StatusCode);
                Assert.Equal("path=/doors", await ok.Content.ReadAsStringAsync());

                var failed = await client.GetAsync(prefix + "fail");
                Assert.Equal(HttpStatusCode.InternalServerError, failed.StatusCode);
                Assert.Equal("Server Failed to Respond.", await failed.Content.ReadAsStringAsync());

                listener.Stop();
            }
        }
    }
}
