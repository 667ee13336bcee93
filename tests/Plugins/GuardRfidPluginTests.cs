using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using GuardRfidPlugin;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The Guard RFID plug-in (078), as the host joins it: its IPluginHost and description. The host
    /// has no licence to hand out, so the event link is started behind the description's licence
    /// check, against a web gateway on 127.0.0.1 that asks for Basic credentials.
    /// </summary>
    public class GuardRfidPluginTests
    {
        private const string Ns = "xmlns:mn=\"http://www.common.guardrfid.com/jaxb\"";

        private static (IPluginDescription, RecordingHost) Load()
        {
            var description = new GuardRfidPluginHost().GetPluginDescriptors().Single();
            var host = new RecordingHost();
            description.Initialize(host);
            // Connections read the program's version from its entry assembly, which the test runner has none of.
            typeof(TransitionHelpers).GetField("useLegacyEventProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (bool?)false);
            return (description, host);
        }

        private static DeviceInfo Server(int port)
        {
            var data = new GuardRfidSystemData { DeviceData = new GuardRfidDeviceData { Address = "127.0.0.1", Port = port, Name = "admin", Password = "secret" } };
            return new DeviceInfo { ID = Guid.NewGuid(), Name = "Tags", DeviceType = DeviceType.GuardRfidTag, Attributes = IntegrationSerializeHelper.SerializeItem(data) };
        }

        [Fact]
        public void EventLinkNeedsTheVersionLicenceAndTagEventsOfferTheirTransitions()
        {
            var (description, _) = Load();
            var device = Server(1);

            Assert.ThrowsAny<Exception>(() => ((IPersistedConnection)description).BeginPersistedConnection(device));
            Assert.ThrowsAny<Exception>(() => ((IRefreshDevice)description).RefreshDevice(device));
            var transitions = ((ISpecifySupportedTransitions)description).GetSupportedTransitions();
            Assert.Contains(Transitions.AlarmActivePriority, transitions);
            Assert.Contains(Transitions.AlarmSecure, transitions);
        }

        [Fact]
        public void LoggedInSessionKeepsItsCookieAndStreamedTagEventsBecomeTheirTransitions()
        {
            var (_, host) = Load();
            using (var gateway = new Gateway())
            {
                var device = Server(gateway.Port);
                GuardRfidPersistedConnection.AssignDeviceIntegritiAPI(device, (IApi)new NoApi().GetTransparentProxy());
                try
                {
                    // Queued first: the gateway sends the stream's headers with its first line.
                    gateway.Send($"<mn:event {Ns} mn:action=\"Create\" mn:typeId=\"1000001024\" mn:tagId=\"0\" mn:locationPath=\"Ward 3\"/>");
                    GuardRfidPersistedConnection.BeginPersistedConnection(device);

                    var raised = host.WaitForEvent(e => e.Transition == Transitions.AlarmActivePriority);
                    Assert.Contains("Tag Duress", raised.Message);
                    Assert.Contains("Zone: Ward 3", raised.Message);
                    Assert.Equal("admin:secret", gateway.LoginCredentials);
                    Assert.Equal(new[] { "events", "tags" }, gateway.RequestsWithTheCookie.OrderBy(r => r));
                }
                finally
                {
                    GuardRfidPersistedConnection.StopPersistedConnection(device.ID);
                }
            }
        }

        /// <summary>The gateway's login form, XML requests and event stream, as the session uses them.</summary>
        private sealed class Gateway : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly BlockingCollection<string> lines = new BlockingCollection<string>();
            public readonly ConcurrentQueue<string> RequestsWithTheCookie = new ConcurrentQueue<string>();
            public string LoginCredentials;
            public readonly int Port;

            public Gateway()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener.Prefixes.Add($"http://127.0.0.1:{Port}/PGWebXMLGateway/");
                // Basic credentials for the login; the session's cookie after it.
                listener.AuthenticationSchemeSelectorDelegate = request => request.Cookies["JSESSIONID"]?.Value == "s1" ? AuthenticationSchemes.Anonymous : AuthenticationSchemes.Basic;
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public void Send(string line) => lines.Add(line);

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Answer(context));
                    }
                }
                catch (Exception)
                {
                    // listener stopped
                }
            }

            private void Answer(HttpListenerContext context)
            {
                try
                {
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    var hasCookie = context.Request.Cookies["JSESSIONID"]?.Value == "s1";
                    if (context.Request.Url.AbsolutePath.EndsWith("GuardRFIDEventStatus.xml"))
                    {
                        if (hasCookie) RequestsWithTheCookie.Enqueue("events");
                        context.Response.SendChunked = true;
                        var writer = new StreamWriter(context.Response.OutputStream) { AutoFlush = true };
                        foreach (var line in lines.GetConsumingEnumerable())
                            writer.WriteLine(line);
                        return;
                    }
                    string reply;
                    if (body.Contains("user="))
                    {
                        var identity = (HttpListenerBasicIdentity)context.User.Identity;
                        LoginCredentials = identity.Name + ":" + identity.Password;
                        context.Response.SetCookie(new Cookie("JSESSIONID", "s1", "/"));
                        reply = $"<mn:user {Ns} mn:failed=\"false\"/>";
                    }
                    else if (body.Contains("mn:tags"))
                    {
                        if (hasCookie) RequestsWithTheCookie.Enqueue("tags");
                        reply = $"<mn:tags {Ns}/>";
                    }
                    else
                    {
                        reply = $"<mn:user {Ns}/>";
                    }
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentType = "application/xml";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                    // client went away
                }
                finally
                {
                    try { context.Response.Close(); } catch (Exception) { }
                }
            }

            public void Dispose()
            {
                lines.CompleteAdding();
                listener.Close();
            }
        }

        /// <summary>The host's database API: the tag events here carry no tag, so nothing reaches it.</summary>
        private class NoApi : RealProxy
        {
            public NoApi() : base(typeof(IApi)) { }
            public override IMessage Invoke(IMessage msg) => throw new NotSupportedException();
        }

        private class RecordingHost : IHostInterface
        {
            private readonly BlockingCollection<EventData> events = new BlockingCollection<EventData>();

            public EventData WaitForEvent(Func<EventData, bool> match)
            {
                var until = DateTime.UtcNow.AddSeconds(10);
                EventData item;
                while (events.TryTake(out item, until - DateTime.UtcNow > TimeSpan.Zero ? until - DateTime.UtcNow : TimeSpan.Zero))
                {
                    if (match(item))
                        return item;
                }
                Assert.True(false, "the host was not told");
                return null;
            }

            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) => events.Add(data);
            public void NotifyState(Guid deviceId, DeviceState state, string status) { }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }
    }
}
