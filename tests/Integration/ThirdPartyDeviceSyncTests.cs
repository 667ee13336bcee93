using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The server's third-party device sync (030): a changed user on a device whose plug-in syncs
    /// users is queued, the sync queue sends it to the plug-in, and the external ID the plug-in gives
    /// back is stored for that device and user. ApplyChanges and the queue's warning bookkeeping then
    /// stop at hidden strings (StringTable 15850, 15897, 16558: not shipped), after the queuing and
    /// the sending that are checked here.
    /// </summary>
    public class ThirdPartyDeviceSyncTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public ThirdPartyDeviceSyncTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        class UserSyncPlugin : IEntitySynchroniser
        {
            public readonly List<PendingEntitySync> Sent = new List<PendingEntitySync>();
            public Type[] Types = { typeof(User) };
            public Guid PluginId { get; } = Guid.NewGuid();
            public string PluginName => "Door system";
            public void Initialize(IHostInterface hostInterface) { }
            public void Unload() { }
            public DeviceType RetrieveNewDeviceType() => DeviceType.IntercomPoint;
            public Type RetrieveEditorType(DeviceInfo context) => null;
            public string SerializePluginObject(object data) => null;
            public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo) => null;
            public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo) => null;
            public void BeginPersistedConnection(DeviceInfo device) { }
            public void StopPersistedConnection(Guid deviceId) { }
            public ProcessorType GetTargetProcessorType() => ProcessorType.Server;
            public int RequiredVersionLicense => 0;
            public List<int> RequiredFeatureLicenses => new List<int>();
            public List<Transitions> GetSupportedTransitions() => new List<Transitions>();
            public List<Transitions> GetEnabledTransitions(DeviceInfo device) => new List<Transitions>();
            public object RetrieveAttributesForDefaultEditor(DeviceInfo context) => null;
            public string SerializeDeviceAttributes(DeviceInfo context, object attributes) => null;
            public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName) => null;
            public string IntegrationName => "Door system";
            public string IntegrationType => "Controller";
            public string IntegrationVersion => "1";
            public object CompanyLogo => null;
            public object GetProductLogo(DeviceInfo deviceInfo) => null;
            public List<DeviceType> GetCreatableDeviceTypes() => new List<DeviceType>();
            public List<DeviceType> GetPossibleChildTypes(DeviceType parentType) => new List<DeviceType>();
            public bool CanHavePersistedConnection(DeviceType deviceType) => false;
            public bool CanRefreshDevice(DeviceType deviceType) => false;
            public IEnumerable<Type> GetSynchronisedTypes() => Types;
            public object ConvertToDTO(DeviceInfo deviceInfo, EntityChange change, Dictionary<long, string> thirdPartyIdMap) => ((User)change.DBObject).FirstName;
            public List<Entity> RetrieveAssociatedEntities(DeviceInfo deviceInfo, EntityChange change) => new List<Entity>();

            public IEnumerable<EntitySyncResult> SyncEntityChanges(DeviceInfo deviceInfo, IEnumerable<PendingEntitySync> changes, Dictionary<long, string> thirdPartyIdMap)
            {
                lock (Sent) Sent.AddRange(changes);
                return changes.Select(c => new EntitySyncResult { Success = true, EntityId = c.EntityId, ThirdPartyId = "ext-" + c.ToSync, Change = c }).ToList();
            }
        }

        private IntegrationServerContext Setup(out SiteKeyword site, out IntercomPointDevice point)
        {
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver)) { ServerInstance = new ServerInstance() };
            var server = new IntegrationServerContext(manager, null) { StateUpdates = new StateUpdateTransaction(manager) };
            server.SyncQueue = new DeviceSyncQueue(server);
            Server.ServerContext = server;
            WarningCache.Initialize(manager);
            site = new SiteKeyword { Name = "Main site" };
            point = new IntercomPointDevice { Name = "Front gate", Site = site };
            return server;
        }

        [Fact]
        public void ChangedUserIsSentToThePluginAndItsExternalIdStored()
        {
            var server = Setup(out var site, out var point);
            var user = new User(7) { FirstName = "Ann", SecondName = "Lee" };
            var plugin = new UserSyncPlugin();
            ThirdPartyDeviceSync sync;
            using (ISession session = server.OpenSession())
            {
                session.Save(site);
                session.Save(point);
                session.Save(user);
                sync = new ThirdPartyDeviceSync(session, point, plugin);
                server.SyncQueue.Add(sync);
                Xunit.Record.Exception(() => sync.ApplyChanges(session, null, new List<EntityChangeRecord> { new EntityChangeRecord(user) }));
            }
            Assert.Equal(1, sync.PendingSyncCount);

            Xunit.Record.Exception(() => server.SyncQueue.ProcessPendingSyncs());

            PendingEntitySync sent = Assert.Single(plugin.Sent);
            Assert.Equal(user.ID, sent.EntityId);
            Assert.Equal("Ann", sent.ToSync);
            Assert.Equal(0, sync.PendingSyncCount);
            using (ISession session = server.OpenSession())
            {
                ThirdPartyEntityId stored = session.CreateLinqQuery<ThirdPartyEntityId>().Where(e => e.IntegratedDevice_ID == point.ID).ToList().Single();
                Assert.Equal(user.ID, stored.Entity_ID);
                Assert.Equal("ext-Ann", stored.ThirdPartyId);
            }
            Assert.Equal("ext-Ann", sync.SyncedThirdPartyEntities[user.ID].Item2);
        }

        [Fact]
        public void PluginSyncingAStateAlsoSyncsTheEntityThatOwnsIt()
        {
            var server = Setup(out var site, out var point);
            var plugin = new UserSyncPlugin { Types = new[] { typeof(UserState) } };
            using (ISession session = server.OpenSession())
            {
                session.Save(site);
                session.Save(point);
                var sync = new ThirdPartyDeviceSync(session, point, plugin);
                Assert.True(sync.SynchronisedStateTypes.SetEquals(new[] { EntityStateType.User }));
                Assert.True(sync.SynchronisedTypes.SetEquals(new[] { EntityType.User }));
            }
        }

        [Fact]
        public void PluginSyncingNoTypesStillGetsASync()
        {
            var server = Setup(out var site, out var point);
            var plugin = new UserSyncPlugin { Types = null };
            using (ISession session = server.OpenSession())
            {
                session.Save(site);
                session.Save(point);
                var sync = new ThirdPartyDeviceSync(session, point, plugin);
                Assert.DoesNotContain(EntityType.User, sync.SynchronisedTypes);
            }
        }

        [Fact]
        public void FullChildRefreshKeepsAStoredChildThatIsDiscoveredAgain()
        {
            var server = Setup(out var site, out var point);
            var system = new IntercomSystemDevice { Name = "Intercoms", Site = site };
            point.Parent = system;
            point.DeviceId = "7";
            using (ISession session = server.OpenSession())
            {
                session.Save(site);
                session.Save(system);
                session.Save(point);
            }

            var found = new DeviceInfo { Id = "7", Name = "Front gate", DeviceType = DeviceType.IntercomPoint };
            IntegrationBridge.RefreshChildDevices(system.ID, new UserSyncPlugin(), new List<DeviceInfo> { found }, IXLAVO.Integriti.DbObjects.Messages.RefreshChildDevicesBehaviour.Full);

            using (ISession session = server.OpenSession())
                Assert.NotNull(session.GetObject<IntercomPointDevice>(point.ID));
        }

        [Fact]
        public void ResettingTheSyncStartsBothStoredMarksAgain()
        {
            var server = Setup(out var site, out var point);
            var plugin = new UserSyncPlugin();
            using (ISession session = server.OpenSession())
            {
                session.Save(site);
                session.Save(point);
                var sync = new ThirdPartyDeviceSync(session, point, plugin);
                sync.Device.HighestSyncedRowVersion = 10;
                sync.Device.HighestSyncedStateRowVersion = 50;
                sync.ResetSyncState();
                Assert.Equal(0, sync.Device.HighestSyncedRowVersion);
                Assert.Equal(0, sync.Device.HighestSyncedStateRowVersion);
            }
        }
    }
}
