using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using TorreNo;
using Xunit;

namespace Security.Tests
{
    public class TorreNoPluginTests
    {
        /// <summary>The host side: it keeps the reviews and hands out the stored state; it has no licence to hand out.</summary>
        private class TestHost : IHostInterface
        {
            public readonly BlockingCollection<EventData> Events = new BlockingCollection<EventData>();
            public string State;
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) => Events.Add(data);
            public void NotifyState(Guid deviceId, DeviceState state, string status) { }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => State;
            public void SetStateCache(Guid deviceId, string data) { }
        }

        /// <summary>
        /// The lock system's helper API on 127.0.0.1: answers POST /helperdata with one client, and
        /// acknowledges a door order (ACK) as the request manager reads it.
        /// </summary>
        private sealed class HelperServer : IDisposable
        {
            private readonly HttpListener m_listener = new HttpListener();
            public readonly BlockingCollection<DormakabaHelperCommand> Commands = new BlockingCollection<DormakabaHelperCommand>();
            public readonly int Port = FreePort();

            public HelperServer(DormakabaClient client)
            {
                m_listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
                m_listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var context = m_listener.GetContext();
                            var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                            var command = IntegrationSerializeHelper.DeserializeItem<DormakabaHelperCommand>(body);
                            if (context.Request.Url.AbsolutePath == "/helperdata") Commands.Add(command);
                            var answer = new DormakabaHelperAnswer { Command = command.Command, result = new DormakabaResult { returncode = command.Command == "DataTransferError" ? "ACK" : "OK" } };
                            if (command.Command == "CLIENT_GET") answer.Content = new DormakabaDataClass[] { client };
                            var bytes = Encoding.UTF8.GetBytes(IntegrationSerializeHelper.SerializeItem(answer));
                            context.Response.ContentType = "application/xml";
                            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                            context.Response.Close();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() => m_listener.Close();
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static TorreNoDescription Load(TestHost host)
        {
            var description = (TorreNoDescription)new TorreNoHost().GetPluginDescriptors().Single();
            description.Initialize(host);
            // Connections read the program's version from its entry assembly, which the test runner has none of.
            typeof(TransitionHelpers).GetField("useLegacyEventProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (bool?)false);
            return description;
        }

        private static readonly Guid ActuatorGuid = Guid.NewGuid();

        /// <summary>A client whose gateway stream holds one gateway with one door actuator.</summary>
        private static DormakabaClient Client()
        {
            var actuator = new DormakabaActuator { RealGUID = ActuatorGuid, LogicalName = "Front Door", KeyplanIndex = "2" };
            var gateway = new DormakabaGateway { Name = "Gate", Index = 3, IPAddress = "127.0.0.1", Actuators = new List<DormakabaActuator> { actuator } };
            return new DormakabaClient
            {
                ClientName = "MS1",
                Streams = new[]
                {
                    new DormakabaStream { StreamName = "ACCESS", KeyPlans = new List<DormakabaKeyPlan>() },
                    new DormakabaStream { StreamName = "GW", Gateways = new List<DormakabaGateway> { gateway } },
                },
            };
        }

        private static DeviceInfo Device(int port)
        {
            var data = new DormakabaSystemData();
            data.DeviceData.Address = "127.0.0.1";
            data.DeviceData.Port = port;
            data.DeviceData.ClientName = "MS1";
            data.DeviceData.StreamName = "ACCESS";
            data.DeviceData.GatewayStreamName = "GW";
            return new DeviceInfo { ID = Guid.NewGuid(), Name = "Locks", DeviceType = DeviceType.DormakabaController, Attributes = IntegrationSerializeHelper.SerializeItem(data) };
        }

        [Fact]
        public void DoorActionSendsAnOpenOnceOrderForTheDoorsActuator()
        {
            var state = new DormakabaStateData();
            state.ControllerToKeyplanMap[7] = new DormakabaKeyplanInfo { Index = 2, Name = "Site" };
            var host = new TestHost { State = IntegrationSerializeHelper.SerializeItem(state) };
            var description = Load(host);
            using (var server = new HelperServer(Client()))
            {
                var device = Device(server.Port);
                description.AssignDeviceIntegritiAPI(device, null);
                var action = new IntegratedDeviceControllerDoorAction
                {
                    ActionType = IntegratedDeviceControllerActionType.Unlatch,
                    Duration = TimeSpan.FromSeconds(5),
                    DeviceController = new IntegratedDeviceControllerLink { DeviceController = new IntegratedDeviceControllerInfo { Id = 7 } },
                };
                action.InternalControllerActionInfo[1] = new ControllerActionEntityInfo { EntityId = 1, ControllerLinkID = ActuatorGuid.ToString() };

                Assert.Equal(0, description.InvokeControllerAction(device, action));

                var order = server.Commands.GetConsumingEnumerable(new CancellationTokenSource(5000).Token)
                    .SelectMany(c => c.CommandData ?? new DormakabaDataClass[0]).OfType<DormakabaOrder>().First();
                Assert.Equal(("Temporary", "Front Door", "5", "2", "127.0.0.1"), (order.Command, order.DID, order.Extension, order.AlternativeID, order.GID));
            }
        }

        [Fact]
        public void GrantedAccessFromTheListenerBecomesAnAccessGrantedReviewOnTheActuatorsDoor()
        {
            var host = new TestHost();
            Load(host);
            var logger = new LoggingOracle(TorreNoDescription.INTEGRATION_NAME, host);
            var data = new DormakabaDeviceData { ListenerPort = FreePort() };
            var device = new DeviceInfo { ID = Guid.NewGuid(), Name = "Locks", DeviceType = DeviceType.DormakabaController };
            using (var listener = new DormakabaApplicationInterfaceListener(data, device, null, logger))
            {
                var events = new DormakabaEventManager(data, device, logger);
                listener.OnReceivedEvents += events.OnReviewReceived;
                listener.UpdateThirdPartyID(this, new DormakabaThirdPartyIDUpdate { EntityType = IXLAVO.Integriti.DbObjects.EntityType.Door, EntityID = 42, ThirdPartyID = ActuatorGuid.ToString() });
                Assert.True(listener.Start());

                var xml = "<event message_id=\"77\" timestamp=\"2026-01-02T03:04:05Z\"><variable-body>" +
                          "<entry key=\"eventName\" value=\"accessGranted\" /><entry key=\"eventDesc\" value=\"Access granted\" />" +
                          $"<entry key=\"actuatorGuid\" value=\"{ActuatorGuid}\" /><entry key=\"keyplan\" value=\"K2\" /></variable-body></event>";
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                {
                    Assert.True(client.PostAsync($"http://127.0.0.1:{data.ListenerPort}/", new StringContent(xml, Encoding.UTF8, "application/xml")).Result.IsSuccessStatusCode);
                }

                Assert.True(host.Events.TryTake(out var review, 10000));
                Assert.Equal(Transitions.Access_granted, review.Transition);
                Assert.Equal(42, review.DoorId);
                Assert.Equal("77", review.PersistentId);
                Assert.True(host.Events.TryTake(out var update, 5000));
                Assert.Equal(Transitions.OnlineUpdate, update.Transition);
            }
        }

        [Fact]
        public void PersistedConnectionNeedsTheVersionLicence()
        {
            var description = Load(new TestHost());
            var device = Device(FreePort());

            Assert.Contains("licensed", Assert.ThrowsAny<Exception>(() => description.BeginPersistedConnection(device)).Message);
            Assert.False(DormakabaPersistedConnection.PersistedConnectionEnabled(device.ID));
        }
    }
}
