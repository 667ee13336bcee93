using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using TrakaPlugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The key-cabinet plug-in (007) through its host and description: refreshing a device, and, behind the licence
    /// check, syncing users to the cabinet server and writing its events to the review queue.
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

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 300 && !condition(); i++) Thread.Sleep(50);
            return condition();
        }

        /// <summary>
        /// The cabinet system's REST server on 127.0.0.1: one region, access group, cabinet and event definition, and the
        /// records given as existing (path and JSON).
        /// </summary>
        private sealed class CabinetServer : IDisposable
        {
            public readonly int Port = FreePort();
            private readonly List<string> m_requests = new List<string>();
            private readonly HttpListener m_listener = new HttpListener();
            private readonly Task m_serving;
            private readonly Dictionary<string, string> m_existing;

            public CabinetServer(Dictionary<string, string> existing = null)
            {
                m_existing = existing ?? new Dictionary<string, string>();
                m_listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                m_listener.Start();
                m_serving = Task.Run(Serve);
            }

            /// <summary>Each request as "METHOD path body".</summary>
            public List<string> Requests { get { lock (m_requests) return m_requests.ToList(); } }

            private static string Answer(string path)
            {
                switch (path)
                {
                    case "/regions": return "[{\"PrimaryKey\":\"R1\",\"Description\":\"Ground floor\"}]";
                    case "/itemaccessgroups":
                    case "/regions/ID=R1/itemaccessgroups": return "[{\"PrimaryKey\":\"G1\",\"Description\":\"Fleet keys\"}]";
                    case "/cabinets": return "[{\"PrimaryKey\":\"C1\",\"Description\":\"Lobby cabinet\"}]";
                    case "/eventdefinitions": return "[{\"EventCode\":\"1120\",\"Description\":\"Item Removed\"}]";
                    default: return "[]";
                }
            }

            private void Serve()
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = m_listener.GetContext(); }
                    catch (Exception) { return; }
                    var request = context.Request;
                    string body = new StreamReader(request.InputStream).ReadToEnd();
                    lock (m_requests) m_requests.Add(request.HttpMethod + " " + request.Url.AbsolutePath + " " + body);
                    // Only the existing records are found (HEAD), reads get them or the lists above, writes succeed.
                    string path = request.Url.AbsolutePath;
                    context.Response.StatusCode = request.HttpMethod == "HEAD" && !m_existing.ContainsKey(path) ? 404 : 200;
                    context.Response.ContentType = "application/json";
                    string answer = request.HttpMethod == "HEAD" ? "" : request.HttpMethod != "GET" ? "{}" : m_existing.TryGetValue(path, out var record) ? record : Answer(path);
                    context.Response.Close(Encoding.UTF8.GetBytes(answer), false);
                }
            }

            public void Dispose()
            {
                m_listener.Close();
                m_serving.Wait(TimeSpan.FromSeconds(10));
            }
        }

        private static TrakaPluginDescription Load(SinePluginTests.TestHost host)
        {
            var description = (TrakaPluginDescription)new TrakaPluginHost().GetPluginDescriptors().Single();
            description.Initialize(host);
            // Connections read the program's version from its entry assembly, which the test runner has none of.
            typeof(TransitionHelpers).GetField("useLegacyEventProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (bool?)false);
            return description;
        }

        private static DeviceInfo Device(TrakaDeviceData data, TrakaSystemData systemData = null)
        {
            data.TrakaHostname = "127.0.0.1";
            systemData = systemData ?? new TrakaSystemData();
            systemData.DeviceData = data;
            return new DeviceInfo { ID = Guid.NewGuid(), Name = "Cabinets", DeviceType = DeviceType.Controller,
                Attributes = IntegrationSerializeHelper.SerializeItem(systemData) };
        }

        /// <summary>Starts the device's connection as the description does once the licence checks pass.</summary>
        private static void StartBehindTheLicence(DeviceInfo device, SinePluginTests.TestApi api)
        {
            var create = typeof(TrakaPersistedConnection).GetMethod("CreateInstance", BindingFlags.NonPublic | BindingFlags.Static);
            var instance = (TrakaPersistedConnection.TrakaInstance)create.Invoke(null, new object[] { device });
            instance.IntegritiAPI = api;
            TrakaPersistedConnection.s_activePersistedConnections[device.ID] = instance;
            TrakaPersistedConnection.BeginPersistedConnection(device);
        }

        [Fact]
        public void RefreshDeviceStoresTheCabinetSystemsRegionsGroupsCabinetsAndEvents()
        {
            using (var server = new CabinetServer())
            {
                var description = Load(new SinePluginTests.TestHost());
                var device = Device(new TrakaDeviceData { Port = server.Port });

                description.RefreshDevice(device);

                var data = IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(device.Attributes);
                Assert.Equal("Ground floor", data.TrakaRegionsMap["R1"].Description);
                Assert.Equal("Fleet keys", data.TrakaItemAccessGroupsMap["G1"].Description);
                Assert.Equal("Lobby cabinet", data.TrakaCabinetsMap["C1"].Description);
                Assert.Equal("Item Removed", data.TrakaEventDefinitionMap["1120"].Description);
                Assert.Equal(new[] { "G1" }, data.TrakaRegionToItemAccessGroupsMap["R1"]);
                Assert.Equal(server.Port, data.DeviceData.Port);
            }
        }

        [Fact]
        public void UsersMarkedForTheCabinetsAreSentWithTheirKeypadIdAndPin()
        {
            var isTrakaUser = new CustomFieldDefinition { ID = 9101, KeyIdentifier = TrakaUserSyncManager.IS_TRAKA_USER_KEYNAME, EntityType = typeof(User), FieldType = CustomFieldEditorType.Boolean };
            var keypadId = new CustomFieldDefinition { ID = 9102, KeyIdentifier = TrakaUserSyncManager.TRAKA_KEYPAD_ID_KEYNAME, EntityType = typeof(User), FieldType = CustomFieldEditorType.Text };
            DBObjectTypeInfo.UpdateCustomFields(new List<CustomFieldDefinition> { isTrakaUser, keypadId });
            var host = new SinePluginTests.TestHost();
            var api = new SinePluginTests.TestApi();
            api.Store.AddRange(new object[] { isTrakaUser, keypadId });
            var kim = new User { Number = 7, FirstName = "Kim", SecondName = "Lee", SecurityPin = "4321", Cards = new List<Card>(), RowVersion = 5 };
            kim.CustomFieldAccessor.SetValue(isTrakaUser.ID, true);
            kim.CustomFieldAccessor.SetValue(keypadId.ID, "0042");
            api.Store.Add(kim);
            api.Store.Add(new User { Number = 8, FirstName = "Ola", Cards = new List<Card>(), RowVersion = 6 });

            using (var server = new CabinetServer())
            {
                var description = Load(host);
                var device = Device(new TrakaDeviceData { Port = server.Port, SyncUsers = true, SyncUserPin = true });
                Assert.ThrowsAny<Exception>(() => description.AssignDeviceIntegritiAPI(device, api));
                try
                {
                    StartBehindTheLicence(device, api);
                    Assert.True(WaitFor(() => server.Requests.Any(r => r.StartsWith("POST /users "))));
                    Thread.Sleep(200);
                }
                finally
                {
                    TrakaPersistedConnection.StopPersistedConnection(device.ID);
                    DBObjectTypeInfo.UpdateCustomFields(new List<CustomFieldDefinition>());
                }

                var sent = Newtonsoft.Json.Linq.JObject.Parse(Assert.Single(server.Requests, r => r.StartsWith("POST /users ")).Substring(12));
                Assert.Equal("Kim", (string)sent["Forename"]);
                Assert.Equal("Lee", (string)sent["Surname"]);
                Assert.Equal("0042", (string)sent["KeypadId"]);
                Assert.Equal("4321", (string)sent["Pin"]);
            }
        }

        [Fact]
        public void CabinetEventsPostedToTheListenerAreWrittenToTheReviewQueue()
        {
            var api = new SinePluginTests.TestApi();
            var kim = new User { Number = 7, FirstName = "Kim", SecondName = "Lee" };
            api.Store.Add(kim);
            int listenerPort = FreePort();
            var events = new TrakaSystemData();
            events.TrakaEventDefinitionMap.Add("1120", new TrakaEventDefinition { EventCode = "1120", Description = "Item Removed" });

            using (var server = new CabinetServer())
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) })
            {
                Load(new SinePluginTests.TestHost());
                var device = Device(new TrakaDeviceData { Port = server.Port, ListenForEvents = true, EventListenerPort = listenerPort }, events);
                try
                {
                    StartBehindTheLicence(device, api);
                    Assert.True(WaitFor(() => server.Requests.Any(r => r.StartsWith("POST /modules "))));

                    // The listener answers on the machine's own host name, where the module tells the cabinets to call.
                    var content = new StringContent("{\"EventCode\":1120,\"UserForeignKey\":\"" + kim.ID + "\",\"LastCabinetSystemId\":\"C1\"}", Encoding.UTF8, "application/json");
                    var answer = client.PostAsync("http://" + Dns.GetHostName() + ":" + listenerPort + "/TrakaIntegrationModule/realtime", content).Result;
                    Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
                    Assert.True(WaitFor(() => api.Query<Review>().Any()));
                }
                finally
                {
                    TrakaPersistedConnection.StopPersistedConnection(device.ID);
                }

                var review = api.Query<Review>().Single();
                Assert.Equal(kim.ID, review.Entity_1_ID);
                Assert.Equal("C1", review.Object_2);
                Assert.Contains("Item Removed", review.Text);
                Assert.Contains("User: Kim Lee", review.Text);
                Assert.Contains(server.Requests, r => r.StartsWith("DELETE /modules/ID="));
            }
        }

        [Fact]
        public void AnExistingUsersRegionsAndAccessGroupsAreAddedAndRemovedUnderThatUser()
        {
            var existing = new Dictionary<string, string>
            {
                ["/users/ID=U1"] = "{\"PrimaryKey\":\"U1\",\"Regions\":[{\"PrimaryKey\":\"R2\"}],\"ItemAccessGroups\":[{\"PrimaryKey\":\"G2\"}]}"
            };
            using (var server = new CabinetServer(existing))
            {
                var connection = new TrakaRESTConnection();
                connection.Connect(new TrakaDeviceData { TrakaHostname = "127.0.0.1", Port = server.Port });

                connection.AddOrUpdateUser(new TrakaUser { PrimaryKey = "U1", Regions = { new TrakaRegion { PrimaryKey = "R1" } },
                    ItemAccessGroups = { new TrakaItemAccessGroup { PrimaryKey = "G1" } } });

                Assert.Equal(new[] { "HEAD /users/ID=U1", "GET /users/ID=U1", "POST /users/ID=U1/regions/ID=R1", "DELETE /users/ID=U1/regions/ID=R2",
                    "POST /users/ID=U1/ItemAccessGroups/ID=G1", "DELETE /users/ID=U1/ItemAccessGroups/ID=G2", "POST /users" },
                    server.Requests.Select(request => string.Join(" ", request.Split(' ').Take(2))));
            }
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
