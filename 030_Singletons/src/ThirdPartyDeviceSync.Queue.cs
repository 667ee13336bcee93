using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    public sealed partial class ThirdPartyDeviceSync
    {
        // ISyncState under the names it has here: the device is the source, and, as the server's
        // other synchronisers do, ControllerId reports the syncs still queued.
        Guid ISyncState.SourceId => DeviceGuid;

        int ISyncState.ControllerId => PendingSyncCount;

        /// <summary>
        /// One change of a batch (ApplyChanges): the credential/controller syncs of the plug-in add
        /// their parts, the known external IDs are filled in, and the plug-in turns the change into
        /// what it sends (IEntitySynchroniser.ConvertToDTO). Null when the plug-in syncs no entities.
        /// </summary>
        private List<PendingEntitySync> HandleEntityChange(ISession session, AclFilterBuilder context, EntityChange change)
        {
            foreach (IEntitySync provider in GetSyncProviders())
                provider.HandleEntityChange(session, change, this);
            ApplyThirdPartyNames(change);
            if (!(Integration is IEntitySynchroniser synchroniser))
                return null;
            object toSync = synchroniser.ConvertToDTO(Device.DeviceInfo, change, SyncedThirdPartyEntities.ToDictionary(entry => entry.Key, entry => entry.Value.Item2));
            return new List<PendingEntitySync> { PendingEntitySync.Create(change, toSync) };
        }
    }

    /// <summary>
    /// The server's queue of third-party device syncs (IntegrationServerContext.SyncQueue): the
    /// devices' synchronisers, the credential and controller syncs they share, and a worker that
    /// sends what the synchronisers have queued when woken.
    /// </summary>
    public sealed partial class DeviceSyncQueue : IDisposable
    {
        private readonly IntegrationServerContext server;
        private readonly ConcurrentDictionary<Guid, ThirdPartyDeviceSync> deviceSyncs = new ConcurrentDictionary<Guid, ThirdPartyDeviceSync>();
        private readonly NonReEntrantTimer worker;

        public DeviceSyncQueue(IntegrationServerContext server)
        {
            this.server = server;
            worker = new NonReEntrantTimer(state => ProcessPendingSyncs(), nameof(DeviceSyncQueue));
        }

        public IEntitySync CredentialSync { get; set; }

        public IEntitySync ControllerSync { get; set; }

        public void Add(ThirdPartyDeviceSync deviceSync) => deviceSyncs[deviceSync.DeviceGuid] = deviceSync;

        /// <summary>The sync of one device, when it has one.</summary>
        public bool TryGetThirdPartyDeviceSync(Guid deviceId, out ThirdPartyDeviceSync deviceSync) => deviceSyncs.TryGetValue(deviceId, out deviceSync);

        /// <summary>Runs the worker now instead of at its next turn.</summary>
        public void Wake() => worker.EnsureWillRunWithin(TimeSpan.Zero);

        /// <summary>Each enabled device's synchroniser sends what it has queued.</summary>
        public void ProcessPendingSyncs()
        {
            using (ISession session = server.OpenSession())
            {
                foreach (ThirdPartyDeviceSync deviceSync in deviceSyncs.Values.Where(sync => !sync.Disabled))
                    deviceSync.ProcessPendingSyncs(session);
            }
        }

        public void Dispose() => worker.Dispose();
    }

    public partial class IntegrationServerContext
    {
        /// <summary>The third-party device syncs (ThirdPartyDeviceSync), woken when changes are queued.</summary>
        public DeviceSyncQueue SyncQueue { get; set; }
    }

    /// <summary>Entity types of the records the integrations sync.</summary>
    internal static class EntityTypes
    {
        /// <summary>
        /// The entity class that owns a state class: the one that declares its own State property of
        /// that state type (User for UserState).
        /// </summary>
        internal static Type GetStateOwnerType(Type stateType)
        {
            return stateType.Assembly.GetTypes().FirstOrDefault(type => typeof(Entity).IsAssignableFrom(type)
                && type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Any(p => p.Name == "State" && p.PropertyType == stateType));
        }
    }

    /// <summary>Looks a record up by its ID in the server's database.</summary>
    internal static class EntityLookup
    {
        /// <summary>The entity of an ID, or null when there is none.</summary>
        internal static Entity Find(long entityId)
        {
            using (ISession session = Server.ServerContext.OpenSession())
            {
                return session.GetObject<Entity>(entityId);
            }
        }
    }
}
