using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The Clickatell SMS service, set to the XML API at an address its settings name, sends a
    /// message through the gateway (played on 127.0.0.1) and gives the gateway's message id.
    /// </summary>
    public class ClickatellMessageServiceTests
    {
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // The gateway: answers each posted clickAPI request and keeps the XML it was sent.
        static Task Serve(HttpListener listener, List<string> posted)
        {
            return Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch { return; }
                    string body;
                    using (var reader = new StreamReader(ctx.Request.InputStream)) body = reader.ReadToEnd();
                    string xml = Uri.UnescapeDataString(body.Substring(body.IndexOf('=') + 1).Replace('+', ' '));
                    lock (posted) posted.Add(xml);
                    string reply =
                        xml.Contains("<ping>") ? (xml.Contains("<session_id>S5</session_id>") ? "<pingResp><ok>ok</ok></pingResp>" : "<pingResp><fault>none</fault></pingResp>")
                        : xml.Contains("<auth>") ? "<authResp><session_id>S5</session_id></authResp>"
                        : xml.Contains("<startBatch>") ? "<startBatchResp><batch_id>B2</batch_id></startBatchResp>"
                        : "<sendItemResp><apiMsgId>GW-31</apiMsgId></sendItemResp>";
                    var bytes = System.Text.Encoding.UTF8.GetBytes("<clickAPI>" + reply + "</clickAPI>");
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            });
        }

        [Fact]
        public void XmlApiServiceSendsTheMessageThroughTheGatewayAndGivesItsId()
        {
            int port = FreePort();
            var posted = new List<string>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/xml/");
                listener.Start();
                Serve(listener, posted);
                try
                {
                    var settings = new TextMessageServiceSettings
                    {
                        ID = Guid.NewGuid(), Name = "SMS", ApiType = TextMessageServiceSettings.ApiSelection.XmlApi,
                        APIBaseURI = $"http://127.0.0.1:{port}/xml/", UserName = "site", Password = "pw", API_ID = "77", From = "Site",
                    };
                    var service = new ClickatellMessageService();
                    service.Start(settings, null);

                    // The service's own start (TryStart) cannot run here: the base start records its
                    // Running state as a review whose text is a hidden string (10844) that is not
                    // shipped, before the XML API client is made. Each status ProcessMessage reports
                    // has a hidden-string text too (132140 first, before the send), so the worker
                    // step cannot run either. So the client is connected as TryStart connects it, and
                    // the send step ProcessMessage calls, GetApiMessageId, is run.
                    var client = new ClickApiClient(service.TextSettings);
                    client.EnsureConnected();
                    typeof(ClickatellMessageService).GetField("official", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(service, client);

                    string id = service.GetApiMessageId(new SMSCommunicationMessage { Destination = "0400555666", SentBy = "Site", Content = "Door forced" });

                    Assert.Equal("GW-31", id);
                    Assert.Contains(posted, x => x.Contains("<auth>") && x.Contains("<api_id>77</api_id>") && x.Contains("<user>site</user>"));
                    string item = posted.Find(x => x.Contains("<sendItem>"));
                    Assert.NotNull(item);
                    Assert.Contains("0400555666", item);
                    Assert.Contains("<session_id>S5</session_id>", item);
                    Assert.Contains("<batch_id>B2</batch_id>", item);
                    client.Dispose();
                }
                finally
                {
                    listener.Stop();
                }
            }
        }
    }
}
