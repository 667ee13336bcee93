using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Skytunnel.Client;
using IXLAVO.Skytunnel.Client.ClientFeatures;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A web request that arrives through Skytunnel (its HTTP packets, then the packet that closes
    /// the request id) is made to the settings' target with the Skytunnel application path
    /// replaced by the target service path and the settings' extra headers added.
    /// </summary>
    public class SkytunnelWebForwarderTests
    {
        static SkytunnelPacket Received(SKY_PACKET_PAYLOAD_T type, byte[] payload)
        {
            return SkytunnelPacket.CreateFromDecryptedData(new SkytunnelPacket(type, payload, false).DecryptedBuffer);
        }

        [Fact]
        public void TunnelledRequestIsForwardedToTheTarget()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task<string> received = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var text = new StringBuilder();
                    var buffer = new byte[4096];
                    while (!text.ToString().Contains("\r\n\r\n"))
                        text.Append(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    stream.Write(reply, 0, reply.Length);
                    return text.ToString();
                }
            });

            var settings = new SkytunnelWebRequestForwarderSettings { UseHttps = false, TargetDomainName = "127.0.0.1", TargetHttpPort = port, TargetServicePath = "/svc/" };
            settings.ExtraHttpHeaders.Add(new App.Mqtt.HttpHeaderEntry { Name = "X-Forward-Test", RawValue = "42" });
            // Not connected: the request reaches the target; sending the answer back has no tunnel.
            var connection = new GeneralSkytunnelClientConnection("127.0.0.1", 1);
            using (var forwarder = new SkytunnelWebForwarder2(connection, settings, "app", "token", LogProvider.Instance))
            {
                var defragmentor = connection.ClientFeatures.OfType<SkyHttpPacketDefragmentor>().Single();
                defragmentor.HandleSkyPacket(Received(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_HTTP,
                    Encoding.UTF8.GetBytes("RequestID: r1\r\nGET /app/api/status HTTP/1.1\r\nHost: relay\r\n\r\n")));
                defragmentor.HandleSkyPacket(Received(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_NETWORK, new byte[] { 8, 0, 0, 0, (byte)'r', (byte)'1', 0 }));

                Assert.True(received.Wait(TimeSpan.FromSeconds(20)), "the target got no request");
                Assert.StartsWith("GET /svc/api/status HTTP/1.1", received.Result);
                Assert.Contains("X-Forward-Test: 42", received.Result);
            }
            listener.Stop();
        }

        [Fact]
        public void BinaryRequestBodyIsForwardedByteForByte()
        {
            // An image upload: its bytes are no valid UTF-8 text.
            var body = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x00, 0xFF, 0xC3, 0x28 };
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task<byte[]> received = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var bytes = new System.Collections.Generic.List<byte>();
                    var buffer = new byte[4096];
                    int end;
                    while ((end = Encoding.ASCII.GetString(bytes.ToArray()).IndexOf("\r\n\r\n")) < 0 || bytes.Count < end + 4 + body.Length)
                    {
                        int n = stream.Read(buffer, 0, buffer.Length);
                        if (n == 0) break;
                        bytes.AddRange(buffer.Take(n));
                    }
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    stream.Write(reply, 0, reply.Length);
                    return bytes.Skip(end + 4).ToArray();
                }
            });

            var head = Encoding.ASCII.GetBytes("POST /app/upload HTTP/1.1\r\nHost: relay\r\nContent-Type: image/png\r\nContent-Length: 8\r\n\r\n");
            var packet = new HttpWebPacketWrapped { RequestID = "r1", Data = head.Concat(body).ToArray() };
            var rules = new HttpWebForwardingRules { TargetDomainName = "127.0.0.1", TargetHttpPort = port, UrlPathRegexReplaceFrom = "^/app/", UrlPathRegexReplaceTo = "/svc/" };

            Assert.True(packet.ToHttpWebRequest(rules, out var request));
            request.GetResponse().Dispose();
            Assert.True(received.Wait(TimeSpan.FromSeconds(20)), "the target got no request");
            Assert.Equal(body, received.Result);
            listener.Stop();
        }

        [Fact]
        public void ChunkedResponseIsSentBackWithItsLength()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var text = new StringBuilder();
                    var buffer = new byte[4096];
                    while (!text.ToString().Contains("\r\n\r\n"))
                        text.Append(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\nConnection: close\r\n\r\n2\r\nok\r\n0\r\n\r\n");
                    stream.Write(reply, 0, reply.Length);
                }
            });

            var request = WebRequest.CreateHttp($"http://127.0.0.1:{port}/svc/status");
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                var text = Encoding.ASCII.GetString(HttpWebPacketWrapped.FromWebResponse(response, "r1").Data);

                Assert.DoesNotContain("Transfer-Encoding", text);
                Assert.EndsWith("Content-Length: 2\n\nok", text);
            }
            listener.Stop();
        }
    }
}
