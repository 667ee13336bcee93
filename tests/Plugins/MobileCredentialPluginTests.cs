using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CyvoLin;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.MobileAccess.ServerAndClientCommon;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Skytunnel.Common.Messages;
using IXLAVO.Util;
using Newtonsoft.Json.Linq;
using Sentinels;
using Xunit;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;

namespace Security.Tests
{
    /// <summary>
    /// The mobile credential plug-in (038), as the host joins it: its IPluginHost, its description,
    /// then each job's interface call; the mobile access portal answers on 127.0.0.1 (the Custom
    /// portal environment's URL).
    /// </summary>
    public class MobileCredentialPluginTests : IDisposable
    {
        private class TestHost : IHostInterface
        {
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }

        /// <summary>The portal's ACS routes: records each call (route, login or invocation DTO) and answers from Replies.</summary>
        private sealed class Portal : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public readonly string Url;
            public readonly List<(string Route, JObject Body)> Calls = new List<(string, JObject)>();
            public readonly Dictionary<string, string> Replies = new Dictionary<string, string>
            {
                ["ACS/Login"] = "{\"AuthenticationToken\":\"T1\"}",
                ["ACS/GetAuthenStatus"] = ((int)AuthenticationStatus.Authenticated).ToString(),
                ["ACS/AcsSendsChangedCredentials"] = "{}",
            };

            public Portal()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
                _listener.Prefixes.Add(Url);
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
                        string route = context.Request.Url.AbsolutePath.TrimStart('/'), body;
                        using (var reader = new StreamReader(context.Request.InputStream))
                            body = reader.ReadToEnd();
                        JObject call;
                        if (route == "ACS/Login")
                        {
                            SecurityUtilities.ParseAcsLoginRequestHeadersAuthorizationParameter(context.Request.Headers["Authorization"].Substring(6), out Guid acsId, out string user, out string key);
                            call = new JObject { ["AcsId"] = acsId, ["User"] = user, ["Key"] = key };
                        }
                        else
                        {
                            call = JToken.Parse((string)JObject.Parse(body)["InvocationDtoJson"] ?? "null") as JObject;
                        }
                        lock (Calls)
                            Calls.Add((route, call));
                        context.Response.ContentType = "application/json";
                        context.Response.Close(System.Text.Encoding.UTF8.GetBytes(Replies[route]), false);
                    }
                }
                catch (Exception)
                {
                    // Stopped.
                }
            }

            public JObject Last(string route) { lock (Calls) return Calls.Last(c => c.Route == route).Body; }

            public void Dispose() => _listener.Close();
        }

        /// <summary>The API session a persisted connection reads and saves through.</summary>
        private sealed class TestApi : IApi, IApiSession
        {
            public readonly List<object> Objects = new List<object>();
            public readonly List<object> Saved = new List<object>();
            public object GetSession() => this;
            public IOrderedQueryable<T> Query<T>() => Objects.OfType<T>().AsQueryable().OrderBy(x => 0);
            public T GetObject<T>(object id) => Objects.OfType<T>().FirstOrDefault();
            public void Save(object obj) => Saved.Add(obj);
            public void Dispose() { }
            public void SaveUser(object obj) => throw new NotSupportedException();
            public void SaveUser(object obj, IXLAVO.Integriti.Common.ImportExport.CredentialClashBehaviour clashBehaviour) => throw new NotSupportedException();
            public void Delete(object obj) => throw new NotSupportedException();
            public List<T> FilteredQuery<T>(string xmlFilter) => throw new NotSupportedException();
            public System.Collections.IList FilteredQuery(Type type, string xmlFilter) => throw new NotSupportedException();
            public void SendAction(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge) => throw new NotSupportedException();
            public IXLAVO.Integriti.DbObjects.Messages.AsyncOperationState SendAction_WaitForResponse(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge, TimeSpan timeout) => throw new NotSupportedException();
            public void InvokeNonProgrammableAction(IXLAVO.Integriti.DbObjects.Messages.InvokeNonProgrammableActionMessage msg) => throw new NotSupportedException();
            public IXLAVO.Integriti.DbObjects.Messages.AsyncOperationState InvokeNonProgrammableAction_WaitForResponse(IXLAVO.Integriti.DbObjects.Messages.InvokeNonProgrammableActionMessage msg, TimeSpan timeout) => throw new NotSupportedException();
            public void WriteReview(string sMessage, ReviewBase.Levels level) { }
            public T DeSerialize<T>(string src) where T : class => throw new NotSupportedException();
            public string Serialize<T>(T item) where T : class => throw new NotSupportedException();
            public void LogError(string sMessage) { }
            public void LogWarning(string sMessage) { }
            public void LogTrace(string sMessage) { }
            public SiteProperties GetEffectiveSiteProperties(int siteId) => throw new NotSupportedException();
            public void Remove(object obj) => throw new NotSupportedException();
            public void EndSession(object session) { }
            public void Save(object obj, object session) => Save(obj);
            public void Remove(object obj, object session) => throw new NotSupportedException();
            public T GetObject<T>(object id, object session) => GetObject<T>(id);
            public IOrderedQueryable<T> Query<T>(object session) => Query<T>();
            public IApiSession CreateSession() => this;
            public event EventHandler<IXLAVO.ORM.MessageReceivedEventArgs> MessageReceived { add { } remove { } }
        }

        /// <summary>The sky tunnel relay on 127.0.0.1: it completes each handshake and keeps the connection open.</summary>
        private sealed class Relay : IDisposable
        {
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly List<Socket> _sockets = new List<Socket>();
            public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

            public Relay()
            {
                _listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private static SkytunnelEncryptionProvider Session(byte[] seed, uint nonce)
            {
                var crypto = new SkytunnelEncryptionProvider(new byte[16], new byte[16]);
                crypto.Initialize(seed, nonce);
                return crypto;
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        Socket s = _listener.AcceptSocket();
                        lock (_sockets)
                            _sockets.Add(s);
                        var start = StructConverter.FromBytes<SKY_CRYPT_START2_T>(SkytunnelPacket.ReceiveFromSocket(s).PayloadData);
                        new CryptChallenge { ProtocolVersion = 2 }.ToPacket().SendToSocket(s, Session(start.m_seed_key, start.m_nonce_rx));
                    }
                }
                catch (Exception)
                {
                    // Stopped.
                }
            }

            public void Dispose()
            {
                _listener.Stop();
                lock (_sockets)
                    _sockets.ForEach(s => s.Close());
            }
        }

        private readonly Portal _portal = new Portal();
        private readonly Relay _relay = new Relay();
        private readonly List<Guid> _devices = new List<Guid>();
        private readonly IPluginDescription _plugin = new MobileCredentialPluginHost().GetPluginDescriptors().Single();
        private readonly Guid _acsId = Guid.NewGuid();

        public MobileCredentialPluginTests()
        {
            _plugin.Initialize(new TestHost());
        }

        public void Dispose()
        {
            _devices.ForEach(((IPersistedConnection)_plugin).StopPersistedConnection);
            _plugin.Unload();
            _portal.Dispose();
            _relay.Dispose();
        }

        /// <summary>A credential generator device on the test portal; linked unless a connection code is given.</summary>
        private DeviceInfo Device(string connectionCode = null, Action<CredentialConnectionDetails> set = null)
        {
            var data = new DorteVioCredentialData();
            data.Details.Server = PortalEnvironment.Custom;
            data.Details.CustomURL = _portal.Url;
            data.Details.ConnectionCode = connectionCode;
            if (connectionCode == null)
            {
                data.Details.AcsId = _acsId.ToString();
                data.Details.AcsApiKey = "key1";
            }
            set?.Invoke(data.Details);
            return new ExternalReaderDeviceInfo { ID = Guid.NewGuid(), Name = "Mobile", DeviceType = DeviceType.ExternalCredentialGenerator, Attributes = SerializeHelper.SerializeItem(data) };
        }

        /// <summary>
        /// A linked device whose persisted connection is up (API assigned, then begun, as the host
        /// does), on a pool that names the e-mail custom field 5; stored gives a record of the device.
        /// </summary>
        private (DeviceInfo, TestApi) Connected(Func<Guid, object> stored = null)
        {
            var device = Device(set: d => { d.CustomSkyTunnelURL = "127.0.0.1"; d.SkyTunnelPort = _relay.Port; });
            _devices.Add(device.ID);
            var api = new TestApi();
            api.Objects.Add(new MobileCredentialPool { ID = device.ID, EmailCustomFieldKeyName = "5", Send3rdPartyInvitationsInherit = BoolWithInheritFromParent.True });
            api.Objects.Add(new CustomFieldDefinition { KeyIdentifier = "5", Name = "Email" });
            if (stored != null)
                api.Objects.Add(stored(device.ID));
            ((IIntegritiPluginDescription)_plugin).AssignDeviceIntegritiAPI(device, api);
            ((IPersistedConnection)_plugin).BeginPersistedConnection(device);
            return (device, api);
        }

        private static User Holder()
        {
            var user = new User { FirstName = "Ann", SecondName = "Lee" };
            user.CustomFieldAccessor.SetValue(5, "ann@example.com");
            return user;
        }

        private void InvitationReply(Guid holder) => _portal.Replies["ACS/AcsRequestsSendingInvitations"] =
            $"{{\"Invitations\":[{{\"InvitationId\":\"inv1\",\"InvitationCode\":\"IC1\",\"CredentialNumber\":1234,\"CredentialHolderId\":\"{holder}\",\"InvitationLink\":\"https://l/IC1\"}}]}}";

        private static CredentialConnectionDetails Details(string attributes) => SerializeHelper.DeserializeItem<DorteVioCredentialData>(attributes).Details;

        [Fact]
        public void RefreshLinksWithTheConnectionCodeStoresTheLinkAndLogsInWithIt()
        {
            _portal.Replies["ACS/LinkAcsToCustomerSystem"] = $"{{\"AcsId\":\"{_acsId}\",\"ApiKey\":\"key1\",\"CustomerSystem\":{{\"Name\":\"Site A\",\"EncryptionKeyNumber\":42}}}}";
            var device = Device("CODE1", d => d.UsingGlobalEncryptionKey = false);

            ((IRefreshDevice)_plugin).RefreshDevice(device);

            Assert.Equal("CODE1", (string)_portal.Last("ACS/LinkAcsToCustomerSystem")["ConnectionCode"]);
            var details = Details(device.Attributes);
            Assert.Equal(_acsId.ToString(), details.AcsId);
            Assert.Equal("key1", details.AcsApiKey);
            Assert.Equal(42, details.EncryptionKeyNumber);
            Assert.Equal("Site A", details.CustomerSystemName);
            Assert.Equal(32, details.EncryptionKey.Length);
            Assert.True(string.IsNullOrEmpty(details.ConnectionCode));
            var login = _portal.Last("ACS/Login");
            Assert.Equal(_acsId, (Guid)login["AcsId"]);
            Assert.Equal("key1", (string)login["Key"]);
            Assert.EndsWith("@" + device.ID, (string)login["User"]);
        }

        [Fact]
        public void GenerateCredentialInvitesTheUserByEmailAndReturnsTheInvitation()
        {
            var holder = Guid.NewGuid();
            InvitationReply(holder);
            var (device, _) = Connected();
            var user = Holder();

            var result = ((IExternalCredentialGenerator)_plugin).GenerateCredential(device, new GenerateMobileCredentialParams { SendInvitation = true }, user, null);

            var invitation = _portal.Last("ACS/AcsRequestsSendingInvitations");
            Assert.True((bool)invitation["Force"]);
            Assert.Equal("ann@example.com", (string)invitation["Invitations"][0]["Email"]);
            Assert.Equal(user.Name, (string)invitation["Invitations"][0]["LastName"]);
            var credential = Assert.IsType<MobileCredentialData>(result.GeneratedCredential);
            Assert.Equal(holder.ToString(), result.CreatedThirdPartyUserId);
            Assert.Equal("1234", credential.ExternalCardNumber);
            Assert.Equal("IC1", credential.CredentialLinkCode);
            Assert.Equal("inv1", credential.ThirdPartyInvitationId);
            Assert.Equal("https://l/IC1", ((ISendExternalCredential)_plugin).GenerateCredentialLink("IC1", device, credential));
            Assert.Equal(device.ID, credential.GeneratedBy_ID);
        }

        [Fact]
        public void SendCredentialResendsTheInvitationOfTheSavedCredentialsHolder()
        {
            var holder = Guid.NewGuid();
            InvitationReply(holder);
            var (device, _) = Connected();
            var saved = new MobileCredentialData { ThirdPartyCredentialId = holder.ToString(), CredentialLinkCode = "IC0", Card = new Card { User = Holder() } };

            var sent = ((ISendExternalCredentialAndSave)_plugin).SendCredentialReturnCredData(device, saved);

            var invitation = _portal.Last("ACS/AcsRequestsSendingInvitations")["Invitations"][0];
            Assert.Equal(holder, (Guid)invitation["CredentialHolderId"]);
            Assert.Equal("IC0", (string)invitation["Message"]);
            Assert.Equal("IC1", sent.CredentialLinkCode);
        }

        [Fact]
        public void SentInvitesCommandResendsAnUnsentInvitationAndSavesItUnderItsOwnId()
        {
            var holder = Guid.NewGuid();
            InvitationReply(holder);
            MobileCredentialData unsent = null;
            var (device, api) = Connected(id => unsent = new MobileCredentialData { GeneratedBy_ID = id, ThirdPartyCredentialId = holder.ToString(), CredentialLinkCode = "IC0", Card = new Card { User = Holder(), StartDateTime = DateTimeOffset.Now.AddHours(-1) } });

            Assert.True(((ICommandProvider)_plugin).InvokeCommand(device, 1, SerializeHelper.SerializeItem(new BaseCommand())));

            Assert.Equal(holder, (Guid)_portal.Last("ACS/AcsRequestsSendingInvitations")["Invitations"][0]["CredentialHolderId"]);
            var resent = Assert.IsType<MobileCredentialData>(api.Saved.Single());
            Assert.Equal(unsent.ID, resent.ID);
            Assert.Equal("IC1", resent.CredentialLinkCode);
        }

        [Fact]
        public void UserSyncRevokesTheHolderOfAUserWithNoCredentials()
        {
            var device = Device();
            var synchroniser = (IEntitySynchroniser)_plugin;
            ((IIntegritiPluginDescription)_plugin).AssignDeviceIntegritiAPI(device, new TestApi());
            var holder = Guid.NewGuid();
            var change = EntityChange.Create(new User { FirstName = "Ann", SecondName = "Lee" });
            change.ThirdPartyId = holder.ToString();

            var dto = Assert.IsType<MobileAccessDto>(synchroniser.ConvertToDTO(device, change, new Dictionary<long, string>()));
            var result = synchroniser.SyncEntityChanges(device, new[] { PendingEntitySync.Create(change, dto) }, new Dictionary<long, string>()).Single();
            ((IPersistedConnection)_plugin).StopPersistedConnection(device.ID);

            Assert.True(dto.Revoked);
            Assert.True(result.Success);
            var changed = _portal.Last("ACS/AcsSendsChangedCredentials")["ChangedCredentials"].Single();
            Assert.Equal(holder, (Guid)changed["CredentialId"]);
            Assert.Equal(CredentialStatus.Revoked, changed["CredentialStatus"].ToObject<CredentialStatus>());
        }

        [Fact]
        public void DeletedUserWhosePortalCallFailsIsReportedAsAFailedSyncWithItsWarning()
        {
            _portal.Replies["ACS/AcsSendsChangedCredentials"] = "{\"ErrorMessage\":\"offline\",\"ErrorType\":1,\"EventSeverity\":2}";
            var device = Device();
            ((IIntegritiPluginDescription)_plugin).AssignDeviceIntegritiAPI(device, new TestApi());
            var holder = Guid.NewGuid();
            var change = EntityChange.Create(new User { FirstName = "Ann" });
            change.ThirdPartyId = holder.ToString();
            change.IsDelete = true;

            var result = ((IEntitySynchroniser)_plugin).SyncEntityChanges(device, new[] { PendingEntitySync.Create(change, "") }, new Dictionary<long, string>()).Single();
            ((IPersistedConnection)_plugin).StopPersistedConnection(device.ID);

            Assert.Equal(holder, (Guid)_portal.Last("ACS/AcsSendsChangedCredentials")["DeletedCredentialIds"].Single());
            Assert.False(result.Success);
            Assert.Equal(ErrorType.Error, result.WarningDetails.Type);
            Assert.Contains("revoking user's credentials", result.WarningDetails.Details);
        }

        [Fact]
        public void SetToGlobalKeyCommandSavesTheDeviceOnTheGlobalKey()
        {
            ((IHasGlobalIntegrationSettings)_plugin).SetGlobalIntegrationSettings(new Dictionary<string, string> { ["EncryptionKey"] = Convert.ToBase64String(new byte[32]) });
            var device = Device(set: d => { d.UsingGlobalEncryptionKey = false; d.EncryptionKey = Enumerable.Repeat((byte)7, 32).ToArray(); });
            var api = new TestApi();
            api.Objects.Add(new MobileCredentialPool { ID = device.ID });
            ((IIntegritiPluginDescription)_plugin).AssignDeviceIntegritiAPI(device, api);

            Assert.True(((ICommandProvider)_plugin).InvokeCommand(device, 2, SerializeHelper.SerializeItem(new BaseCommand())));
            ((IPersistedConnection)_plugin).StopPersistedConnection(device.ID);

            var saved = Assert.IsType<MobileCredentialPool>(api.Saved.Single());
            Assert.True(Details(saved.Attributes).UsingGlobalEncryptionKey);
        }

        [Fact]
        public void SetToDeviceKeyCommandMakesTheDeviceKeyTheGlobalKey()
        {
            ((IHasGlobalIntegrationSettings)_plugin).SetGlobalIntegrationSettings(new Dictionary<string, string> { ["EncryptionKey"] = Convert.ToBase64String(new byte[32]) });
            var deviceKey = Enumerable.Repeat((byte)7, 32).ToArray();
            var device = Device(set: d => { d.UsingGlobalEncryptionKey = false; d.EncryptionKey = deviceKey; });
            var api = new TestApi();
            var setting = new GlobalIntegrationSettings { PluginID = _plugin.PluginId, PropertyName = "EncryptionKey" };
            api.Objects.Add(setting);
            api.Objects.Add(new MobileCredentialPool { ID = device.ID });
            ((IIntegritiPluginDescription)_plugin).AssignDeviceIntegritiAPI(device, api);

            Assert.True(((ICommandProvider)_plugin).InvokeCommand(device, 3, SerializeHelper.SerializeItem(new BaseCommand())));
            ((IPersistedConnection)_plugin).StopPersistedConnection(device.ID);

            Assert.Equal(Convert.ToBase64String(deviceKey), setting.PropertyValue);
            Assert.True(Details(api.Saved.OfType<MobileCredentialPool>().Single().Attributes).UsingGlobalEncryptionKey);
        }
    }
}
