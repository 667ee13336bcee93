using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    public class ClickApiClientTests
    {
        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // A gateway on 127.0.0.1 answering each posted clickAPI request; the posted XML is kept.
        private static Task Serve(HttpListener listener, List<string> posted, string sendItemReply, CancellationToken stop)
        {
            return Task.Run(() =>
            {
                while (!stop.IsCancellationRequested)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch { return; }
                    string body;
                    using (var reader = new StreamReader(ctx.Request.InputStream)) body = reader.ReadToEnd();
                    string xml = Uri.UnescapeDataString(body.Substring(body.IndexOf('=') + 1).Replace('+', ' '));
                    lock (posted) posted.Add(xml);
                    string reply;
                    if (xml.Contains("<ping>"))
                        reply = xml.Contains("<session_id>S1</session_id>") ? "<pingResp><ok>ok</ok></pingResp>" : "<pingResp><fault>no session</fault></pingResp>";
                    else if (xml.Contains("<auth>"))
                        reply = "<authResp><session_id>S1</session_id></authResp>";
                    else if (xml.Contains("<startBatch>"))
                        reply = "<startBatchResp><batch_id>B7</batch_id></startBatchResp>";
                    else
                        reply = sendItemReply;
                    var bytes = System.Text.Encoding.UTF8.GetBytes("<clickAPI>" + reply + "</clickAPI>");
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            });
        }

        private static string Send(string sendItemReply, List<string> posted)
        {
            int port = FreePort();
            using (var listener = new HttpListener())
            using (var stop = new CancellationTokenSource())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/xml/");
                listener.Start();
                Serve(listener, posted, sendItemReply, stop.Token);
                var settings = new TextMessageServiceSettings { APIBaseURI = $"http://127.0.0.1:{port}/xml/", UserName = "u", Password = "p", API_ID = "42", From = "Site" };
                try
                {
                    using (var client = new ClickApiClient(settings))
                    {
                        client.EnsureConnected();
                        return client.SendMessage(new SMSCommunicationMessage { Destination = "0400111222", SentBy = "Site", Content = "Door 3 forced" });
                    }
                }
                finally
                {
                    stop.Cancel();
                    listener.Stop();
                }
            }
        }

        [Fact]
        public void SendMessageSignsInStartsABatchAndReturnsTheGatewayReference()
        {
            var posted = new List<string>();

            Assert.Equal("M9", Send("<sendItemResp><apiMsgId>M9</apiMsgId></sendItemResp>", posted));

            Assert.Contains(posted, x => x.Contains("<auth>") && x.Contains("<api_id>42</api_id>") && x.Contains("<user>u</user>"));
            var item = posted.Find(x => x.Contains("<sendItem>"));
            Assert.Contains("<batch_id>B7</batch_id>", item);
            Assert.Contains("<session_id>S1</session_id>", item);
            Assert.Contains("0400111222", item);
            Assert.Contains(posted, x => x.Contains("<startBatch>") && x.Contains("<template>Door 3 forced</template>"));
        }

        [Fact]
        public void GatewayFaultOnTheItemFailsTheSend()
        {
            var ex = Assert.Throws<Exception>(() => Send("<sendItemResp><fault>bad number</fault></sendItemResp>", new List<string>()));
            Assert.Equal("Error with the SMS Gateway", ex.Message);
        }
    }
}
