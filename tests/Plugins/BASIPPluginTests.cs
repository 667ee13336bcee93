using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using BASIPPlugin;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class BASIPPluginTests
    {
        /// <summary>The host side the plug-in reports to; it has no licence to hand out.</summary>
        private class TestHost : IHostInterface
        {
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }

        /// <summary>
        /// The panel on 127.0.0.1 (its REST port is 80, as the plug-in's settings fix it): it records
        /// each request ("METHOD path body") and answers through the test's function.
        /// </summary>
        private sealed class PanelServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly Func<HttpListenerRequest, (int, string)> _answer;
            public readonly List<string> Requests = new List<string>();
            public readonly List<string> Authorizations = new List<string>();

            public PanelServer(Func<HttpListenerRequest, (int, string)> answer)
            {
                _answer = answer;
                _listener.Prefixes.Add("http://127.0.0.1:80/");
                _listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        var context = _listener.GetContext();
                        string body;
                        using (var reader = new StreamReader(context.Request.InputStream))
                            body = reader.ReadToEnd();
                        lock (Requests)
                        {
                            Requests.Add((context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body.Replace(" ", "").Replace("\r", "").Replace("\n", "")).Trim());
                            Authorizations.Add(context.Request.Headers["Authorization"]);
                        }
                        var (status, answer) = _answer(context.Request);
                        context.Response.StatusCode = status;
                        var bytes = System.Text.Encoding.UTF8.GetBytes(answer);
                        context.Response.ContentType = "application/json";
                        context.Response.Close(bytes, false);
                    }
                }
                catch (Exception)
                {
                    // Stopped.
                }
            }

            public void Dispose() => _listener.Close();
        }

        private static BASIPPluginDescription Load()
        {
            var description = (BASIPPluginDescription)new BASIPPluginHost().GetPluginDescriptors().Single();
            description.Initialize(new TestHost());
            return description;
        }

        private static DeviceInfo Intercom(BASIPPluginDescription description)
        {
            var device = new DeviceInfo { ID = Guid.NewGuid(), Name = "Entrance", DeviceType = DeviceType.Intercom };
            var details = new IntercomConnectionDetails { Address = "127.0.0.1", Name = "admin", DeviceType = BASIPDeviceType.IndividualPanel };
            device.Attributes = description.SerializeDeviceAttributes(device, details);
            return device;
        }

        [Fact]
        public void DescriptionOffersTheEventTransitionsAndTheFiveCommandsOnTheIntercom()
        {
            var description = Load();

            Assert.Contains(Transitions.LineRinging, description.GetSupportedTransitions());
            Assert.Equal(5, description.GetCommands(new DeviceInfo { DeviceType = DeviceType.Intercom }).Count);
        }

        [Fact]
        public void PersistedConnectionAndViewerNeedTheVersionLicence()
        {
            var description = Load();
            var device = Intercom(description);

            Assert.ThrowsAny<Exception>(() => description.BeginPersistedConnection(device));
            Assert.False(BASIPPersistedConnection.PersistedConnectionEnabled(device.ID));

            var viewer = (IDeviceViewer)description.CreateDeviceConnection(device);
            using (var panel = new Panel())
            {
                Assert.ThrowsAny<Exception>(() => viewer.InitialiseUI(panel, null));
                Assert.Empty(panel.Controls);
            }
        }

        public static IEnumerable<object[]> Commands => new[]
        {
            new object[] { BASIPCommandType.CallIntercom, new BASIPCallIntercomCommandData { DestinationIntercomId = "0042" }, "POST /bas-ip/api/v1.0//api/intercom/call {\"number\":\"0042\"}" },
            new object[] { BASIPCommandType.EndCall, null, "POST /bas-ip/api/v1.0//api/intercom/end {}" },
            new object[] { BASIPCommandType.ControlIntercomDoor, new BASIPControlIntercomDoorCommandData { Lock = LockNumber.SecondLock }, "GET /bas-ip/api/v1.0//api/intercom/locks/2/open" },
            new object[] { BASIPCommandType.SetVolume, new BASIPSetVolumeCommandData { Volume = 5 }, "POST /bas-ip/api/v1.0//api/intercom/volume {\"volume_level\":5}" },
            new object[] { BASIPCommandType.Reboot, null, "GET /bas-ip/api/v1.0//api/intercom/reboot" },
        };

        [Theory]
        [MemberData(nameof(Commands))]
        public void EachCommandSendsItsRequestToThePanel(BASIPCommandType command, BaseCommand data, string request)
        {
            var description = Load();
            using (var panel = new PanelServer(r => (200, "{}")))
            {
                Assert.True(description.InvokeCommand(Intercom(description), (long)command, description.SerializePluginObject(data)));

                Assert.Equal(new[] { request }, panel.Requests);
            }
        }

        [Fact]
        public void RefusedRequestIsRepeatedWithTheBearerTokenOfThePanelLogin()
        {
            var description = Load();
            using (var panel = new PanelServer(r => r.Url.AbsolutePath.EndsWith("/api/auth/login") ? (200, "{\"account_type\":\"admin\",\"token\":\"t1\"}")
                                              : r.Headers["Authorization"] == "Bearer t1" ? (200, "{}") : (401, "{}")))
            {
                Assert.True(description.UnlockAssociatedDoor(Intercom(description)));

                Assert.Equal(3, panel.Requests.Count);
                Assert.StartsWith("GET /bas-ip/api/v1.0//api/auth/login", panel.Requests[1]);
                Assert.Equal(new[] { null, null, "Bearer t1" }, panel.Authorizations);
                Assert.Equal("GET /bas-ip/api/v1.0//api/intercom/locks/1/open", panel.Requests[2]);
            }
        }

        [Fact]
        public void CommandErrorsStopBeforeOrAtThePanel()
        {
            var description = Load();
            var device = Intercom(description);
            using (var panel = new PanelServer(r => (404, "{}")))
            {
                var letters = description.SerializePluginObject(new BASIPCallIntercomCommandData { DestinationIntercomId = "12a" });
                Assert.Contains("non-numeric", Assert.ThrowsAny<Exception>(() => description.InvokeCommand(device, (long)BASIPCommandType.CallIntercom, letters)).Message);
                Assert.Empty(panel.Requests);

                Assert.Contains("up to date firmware", Assert.ThrowsAny<Exception>(() => description.SetIntercomPointVolume(device, 50)).Message);
                Assert.Equal(new[] { "POST /bas-ip/api/v1.0//api/intercom/volume {\"volume_level\":3}" }, panel.Requests);
            }
        }

        [Fact]
        public void ListenerLoginNeedsTheEventMonitoringPassword()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            string prefix = "http://127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port + "/";
            socket.Stop();
            using (var listener = new BASIPListenerManager(new[] { prefix }, "secret", new LoggingOracle("Test"), HttpListenerManager.SecurityTypes.Bearer))
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) })
            {
                listener.AddClient(new IntercomConnectionDetails { Address = "127.0.0.1", Name = "admin", ServerPassword = "secret" });
                Assert.True(listener.Start());
                Func<string, HttpStatusCode> login = body => client.PostAsync(prefix + "login", new StringContent(body)).Result.StatusCode;

                Assert.Equal(HttpStatusCode.Unauthorized, login("{\"login\":\"admin\",\"password\":\"wrong\"}"));
                Assert.Equal(HttpStatusCode.OK, login("{\"login\":\"admin\",\"password\":\"secret\"}"));
                listener.Stop();
            }
        }

        [Fact]
        public void ListenerRefreshWorksAfterTheBearerTokenExpired()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            string prefix = "http://127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port + "/";
            socket.Stop();
            using (var listener = new BASIPListenerManager(new[] { prefix }, "", new LoggingOracle("Test"), HttpListenerManager.SecurityTypes.Bearer) { BearerTokenLifeSpan = TimeSpan.Zero })
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) })
            {
                listener.AddClient(new IntercomConnectionDetails { Address = "127.0.0.1", Name = "admin" });
                Assert.True(listener.Start());
                var tokens = Newtonsoft.Json.JsonConvert.DeserializeObject<BASIPPluginAuthenticationResponse>(
                    client.PostAsync(prefix + "login", new StringContent("{\"login\":\"admin\"}")).Result.Content.ReadAsStringAsync().Result);

                Assert.Equal(HttpStatusCode.OK, client.PostAsync(prefix + "refresh", new StringContent("{\"token\":\"" + tokens.refresh + "\"}")).Result.StatusCode);
                listener.Stop();
            }
        }
    }
}
