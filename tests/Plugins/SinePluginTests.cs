using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using SinePlugin;
using Xunit;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;

namespace Security.Tests
{
    public class SinePluginTests
    {
        /// <summary>The host side: no licence to hand out, a state cache per device.</summary>
        internal class TestHost : IHostInterface
        {
            public readonly Dictionary<Guid, string> Cache = new Dictionary<Guid, string>();
            public readonly List<DeviceState> States = new List<DeviceState>();
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { lock (States) States.Add(state); }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) { lock (Cache) return Cache.TryGetValue(deviceId, out var s) ? s : null; }
            public void SetStateCache(Guid deviceId, string data) { lock (Cache) Cache[deviceId] = data; }
        }

        /// <summary>The access system's records, held in memory.</summary>
        internal class TestApi : IApi, IApiSession
        {
            public readonly List<object> Store = new List<object>();
            public IApiSession CreateSession() => this;
            public IOrderedQueryable<T> Query<T>() { lock (Store) return Store.OfType<T>().ToList().AsQueryable().OrderBy(o => 0); }
            public T GetObject<T>(object id) { lock (Store) return Store.OfType<T>().FirstOrDefault(o => Equals(((IXLAVO.ORM.DBObject)(object)o).GetIdentity(), id)); }
            public void Save(object obj) { lock (Store) if (!Store.Contains(obj)) Store.Add(obj); }
            public void Delete(object obj) { lock (Store) Store.Remove(obj); }
            public void LogWarning(string sMessage) { }
            public void Dispose() { }
            public void SaveUser(object obj) => Save(obj);
            public void SaveUser(object obj, CredentialClashBehaviour clashBehaviour) => Save(obj);
            public List<T> FilteredQuery<T>(string xmlFilter) => throw new NotSupportedException();
            public System.Collections.IList FilteredQuery(Type type, string xmlFilter) => throw new NotSupportedException();
            public void SendAction(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge) => throw new NotSupportedException();
            public AsyncOperationState SendAction_WaitForResponse(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge, TimeSpan timeout) => throw new NotSupportedException();
            public void InvokeNonProgrammableAction(InvokeNonProgrammableActionMessage msg) => throw new NotSupportedException();
            public AsyncOperationState InvokeNonProgrammableAction_WaitForResponse(InvokeNonProgrammableActionMessage msg, TimeSpan timeout) => throw new NotSupportedException();
            public void WriteReview(string sMessage, ReviewBase.Levels level) { }
            public T DeSerialize<T>(string src) where T : class => throw new NotSupportedException();
            public string Serialize<T>(T item) where T : class => throw new NotSupportedException();
            public void LogError(string sMessage) { }
            public void LogTrace(string sMessage) { }
            public SiteProperties GetEffectiveSiteProperties(int siteId) => throw new NotSupportedException();
            public void Remove(object obj) => Delete(obj);
            public object GetSession() => this;
            public void EndSession(object session) { }
            public void Save(object obj, object session) => Save(obj);
            public void Remove(object obj, object session) => Delete(obj);
            public T GetObject<T>(object id, object session) => GetObject<T>(id);
            public IOrderedQueryable<T> Query<T>(object session) => Query<T>();
            public event EventHandler<IXLAVO.ORM.MessageReceivedEventArgs> MessageReceived { add { } remove { } }
        }

        private const string ApiKey = "service-key";

        private static SinePluginDescription Load(TestHost host)
        {
            var description = (SinePluginDescription)new SinePluginHost().GetPluginDescriptors().Single();
            description.Initialize(host);
            // Connections read the program's version from its entry assembly, which the test runner has none of.
            typeof(TransitionHelpers).GetField("useLegacyEventProperties", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, (bool?)false);
            return description;
        }

        /// <summary>A visitor service device listening on 127.0.0.1, with one card template of 16-bit numbers.</summary>
        private static (DeviceInfo, TestApi, int) Device()
        {
            var port = FreePort();
            var api = new TestApi();
            var template = new CardTemplate { Number = 5, Name = "Visitors", Format = new CardFormat { CardNumberLength = 16 } };
            api.Store.Add(template);
            var data = new SineDeviceData
            {
                SineURL = new SineURL { Hostname = "127.0.0.1", Port = port.ToString(), UseHTTPForRequests = true },
                SineAPIKey = ApiKey,
                SineExternalID = "front-desk",
                SineCardTemplate = new SerializedEntityRef<CardTemplate> { ID = template.ID },
            };
            var device = new DeviceInfo { ID = Guid.NewGuid(), Name = "Sine", DeviceType = DeviceType.VirtualDevice,
                Attributes = IntegrationSerializeHelper.SerializeItem(new SineSystemData { DeviceData = data }) };
            return (device, api, port);
        }

        /// <summary>Starts the device's connection as the description does once licensed.</summary>
        private static void Start(DeviceInfo device, TestApi api)
        {
            SinePersistedConnection.AssignDeviceIntegritiAPI(device, api);
            SinePersistedConnection.BeginPersistedConnection(device);
        }

        private static (HttpStatusCode, string) Post(int port, string request, string body, string key = ApiKey)
        {
            using (var client = new HttpClient())
            {
                var message = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1:" + port + "/ProvisionApi/" + request)
                { Content = new StringContent(body, Encoding.UTF8, "application/json") };
                message.Headers.Add("x-authorization-token", key);
                var response = client.SendAsync(message).Result;
                return (response.StatusCode, response.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void PersistedConnectionNeedsTheVersionLicence()
        {
            var host = new TestHost();
            var description = Load(host);
            var (device, api, port) = Device();
            description.AssignDeviceIntegritiAPI(device, api);

            Assert.ThrowsAny<Exception>(() => description.BeginPersistedConnection(device));
            Assert.DoesNotContain(DeviceState.Online, host.States);
            SinePersistedConnection.StopPersistedConnection(device.ID);
        }

        [Fact]
        public void VerifyRequestIsAnsweredOnlyWithTheServiceKeyAndTheDevicesExternalId()
        {
            var host = new TestHost();
            Load(host);
            var (device, api, port) = Device();
            Start(device, api);
            try
            {
                Assert.Contains(DeviceState.Online, host.States);
                var verified = Post(port, "Verify", "{\"externalId\":\"front-desk\"}");
                Assert.Equal(HttpStatusCode.OK, verified.Item1);
                Assert.Contains("\"verified\"", verified.Item2);

                Assert.Equal(HttpStatusCode.BadRequest, Post(port, "Verify", "{\"externalId\":\"front-desk\"}", "other-key").Item1);
                Assert.Equal(HttpStatusCode.BadRequest, Post(port, "Verify", "{\"externalId\":\"back-door\"}").Item1);
                Assert.Equal(HttpStatusCode.BadRequest, Post(port, "Unknown", "{}").Item1);
            }
            finally
            {
                SinePersistedConnection.StopPersistedConnection(device.ID);
            }
        }

        /// <summary>A visit provisioned earlier, as the connection keeps it in the host's state cache.</summary>
        private static (Guid, Card, User) StoredVisit(TestHost host, DeviceInfo device, TestApi api)
        {
            var visitor = new User { Number = 42, FirstName = "Vera", Disabled = true };
            var card = new Card { ID = Guid.NewGuid(), CardNumber = "1234", State = CredentialState.Unused, User = visitor };
            api.Store.Add(visitor);
            api.Store.Add(card);
            var visitId = Guid.NewGuid();
            var state = new SineStateData();
            state.SineVisitMap.Add(visitId, new SineVisit { ID = visitId, AssignedCardID = card.ID,
                Visitor = new SineUser { Email = "vera@example.com", UserID = visitor.ID }, Host = new SineUser { Email = "host@example.com" } });
            host.SetStateCache(device.ID, IntegrationSerializeHelper.SerializeItem(state));
            return (visitId, card, visitor);
        }

        [Fact]
        public void ActivateRequestTurnsOnTheVisitorsCardAndEnablesTheVisitor()
        {
            var host = new TestHost();
            Load(host);
            var (device, api, port) = Device();
            var (visitId, card, visitor) = StoredVisit(host, device, api);
            Start(device, api);
            try
            {
                Assert.Equal(HttpStatusCode.BadRequest, Post(port, "Activate", "{\"visitId\":\"" + Guid.NewGuid() + "\"}").Item1);
                var activated = Post(port, "Activate", "{\"visitId\":\"" + visitId + "\"}");

                Assert.Equal(HttpStatusCode.OK, activated.Item1);
                Assert.Contains("\"activated\"", activated.Item2);
                Assert.Equal(CredentialState.ActiveExpiring, card.State);
                Assert.False(visitor.Disabled);
            }
            finally
            {
                SinePersistedConnection.StopPersistedConnection(device.ID);
            }
        }

        [Fact]
        public void DeprovisionRequestMarksTheCardLostCancelsTheVisitorAndForgetsTheVisit()
        {
            var host = new TestHost();
            Load(host);
            var (device, api, port) = Device();
            var (visitId, card, visitor) = StoredVisit(host, device, api);
            visitor.Disabled = false;
            Start(device, api);
            try
            {
                var deprovisioned = Post(port, "Deprovision", "{\"visitId\":\"" + visitId + "\"}");

                Assert.Equal(HttpStatusCode.OK, deprovisioned.Item1);
                Assert.Equal(CredentialState.Lost, card.State);
                Assert.True(visitor.Disabled);
                var state = IntegrationSerializeHelper.DeserializeItem<SineStateData>(host.RetrieveStateCache(device.ID));
                Assert.Empty(state.SineVisitMap);
            }
            finally
            {
                SinePersistedConnection.StopPersistedConnection(device.ID);
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
