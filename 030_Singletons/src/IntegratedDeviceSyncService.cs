using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.Integration.Interface;

namespace Singletons
{
    /// <summary>
    /// The plug-ins' side of the third-party device syncs (PluginHost): the licence a plug-in's Api is
    /// handed out under, the endpoints a plug-in registers under its parent device, and the device syncs
    /// (DeviceSyncQueue) stopped or started again when a plug-in reports a device disabled or reset.
    /// </summary>
    public sealed class IntegratedDeviceSyncService
    {
        private readonly IntegrationServerContext server;
        private readonly Dictionary<Guid, List<Guid>> endpoints = new Dictionary<Guid, List<Guid>>();

        public IntegratedDeviceSyncService(IntegrationServerContext server)
        {
            this.server = server;
        }

        /// <summary>
        /// Whether the licence covers a plug-in's Api: a plug-in whose integration key is an unlock key
        /// (PageIdCodec, as the REST API's keys) that the licence unlocks (Rest API - Unlock Integration)
        /// is a third party serving many devices; any other needs the Integration Plugins feature.
        /// With no licence loaded, none is covered.
        /// </summary>
        public static bool TryGetLicenseFeature(string integrationKey, out bool multipleDevicePerPlugin)
        {
            multipleDevicePerPlugin = false;
            LicenseManager2 licence = LicenseManager2.Instance;
            if (licence == null) return false;
            if (integrationKey != null && PageIdCodec.TryDecodeId(integrationKey, out int key) && licence.HasFeatureLimit(FeatureType.UnlockIntegrationLicense, key))
            {
                multipleDevicePerPlugin = true;
                return true;
            }
            return licence.HasFeature(FeatureType.IntegrationPlugins);
        }

        /// <summary>
        /// The value the integration server's status text shows for this service (ServerPluginContext.GetStatusText):
        /// the number of devices whose syncs run.
        /// </summary>
        public int SyncingDeviceCount => server.SyncQueue?.Count ?? 0;

        /// <summary>The parent's endpoint list starts over with room for the given number of children.</summary>
        public void AdjustEndpointCount(Guid parentId, int count)
        {
            lock (endpoints) endpoints[parentId] = new List<Guid>(count);
        }

        public void RegisterEndpoint(Guid endpointId, Guid parentId)
        {
            lock (endpoints)
            {
                if (!endpoints.TryGetValue(parentId, out List<Guid> children))
                    endpoints[parentId] = children = new List<Guid>();
                if (!children.Contains(endpointId)) children.Add(endpointId);
            }
        }

        /// <summary>The syncs of the device and of its registered endpoints stop.</summary>
        public void HandleDeviceDisabled(IPluginDescription plugin, Guid deviceId)
        {
            foreach (ThirdPartyDeviceSync sync in FindSyncs(deviceId))
                sync.Disabled = true;
        }

        /// <summary>The syncs of the device and of its registered endpoints start again from the beginning.</summary>
        public void HandleDeviceReset(IPluginDescription plugin, Guid deviceId)
        {
            foreach (ThirdPartyDeviceSync sync in FindSyncs(deviceId))
            {
                sync.Disabled = false;
                sync.ResetSyncState();
            }
        }

        private List<ThirdPartyDeviceSync> FindSyncs(Guid deviceId)
        {
            var ids = new List<Guid> { deviceId };
            lock (endpoints)
            {
                if (endpoints.TryGetValue(deviceId, out List<Guid> children)) ids.AddRange(children);
            }
            var syncs = new List<ThirdPartyDeviceSync>();
            foreach (Guid id in ids)
            {
                ThirdPartyDeviceSync sync = server.SyncQueue?.Find(id);
                if (sync != null) syncs.Add(sync);
            }
            return syncs;
        }
    }

    public sealed partial class DeviceSyncQueue
    {
        /// <summary>The sync of a device, or null when it has none.</summary>
        public int Count => deviceSyncs.Count;

        public ThirdPartyDeviceSync Find(Guid deviceId) => deviceSyncs.TryGetValue(deviceId, out ThirdPartyDeviceSync sync) ? sync : null;
    }

    public partial class IntegrationServerContext
    {
        private IntegratedDeviceSyncService deviceSyncService;

        /// <summary>The plug-ins' device sync service (PluginHost), made on first use.</summary>
        public IntegratedDeviceSyncService DeviceSyncService => deviceSyncService ?? (deviceSyncService = new IntegratedDeviceSyncService(this));
    }
}
