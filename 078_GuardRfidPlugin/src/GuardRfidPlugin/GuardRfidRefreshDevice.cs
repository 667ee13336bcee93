/*
 * Refreshes a GuardRfid integrated device. It checks licensing, reads the device's saved settings
 * from its attributes, then uses a session from the session manager to fetch areas and tags from
 * the remote system. Floors among the areas update the floor map configuration list. Tags become
 * RTLS assets saved through the host API, and when asset clean-up is on, assets with no matching
 * tag are deleted. The updated settings are serialized back into the device attributes, and the
 * session is released in a finally block.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface.DriverInterface;
using IXLAVO.Integriti.Integration.IntegritiInterface.DriverInterface.Helper;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using LogLevel = IXLAVO.Logging.LogLevel;
using GuardRfidPlugin;

namespace GuardRfidPlugin
{
    public static class GuardRfidRefreshDevice
    {
        public static void RefreshDevice(DeviceInfo deviceInfo)
        {
            Licensing.EnsureVersionLicensed(GuardRfidPluginDescription.HostInterface, GuardRfidPluginDescription.REQUIRED_VERSION_NUMBER, false);
            var settings = IntegrationSerializeHelper.DeserializeItem<GuardRfidSystemData>(deviceInfo.Attributes);
            var logger = new LoggingOracle("GuardRfid", GuardRfidPluginDescription.HostInterface, settings.DeviceData.LogVerbosity);
            logger.LogRefreshDevice(deviceInfo);

            // The session is taken before the try, so it is released by device ID only if this
            // call returns. Every later step, including failures, reaches the release.
            GuardRfidSession session = GuardRfidPluginDescription.SessionManager.GetSession(deviceInfo);
            try
            {
                AreaCollection areas = session.SendRequest<AreaCollection>(GuardRfidSession.SelectAreasTemplate);

                // Only floors are kept, so mappings for areas of other types are dropped by the
                // refresh.
                settings.Floors = areas.Areas.Where(c => c.TypeID == (int)LocationHierarchyTypeId.Floor).ToArray();
                // The floor configuration list is changed in place inside the deserialized
                // settings, so the changes reach storage only through the serialization at the
                // end.
                RefreshConfiguration(settings.DeviceData.MapConfigurations, settings.Floors);

                TagCollection ret = session.SendRequest<TagCollection>(GuardRfidSession.SelectTagsTemplate);

                PopulateDeviceList(ret.Tags, deviceInfo, settings, logger);
                if (settings.DeviceData.AssetCleanUp)
                {
                    // This queries the device's assets again in a separate API session, after the
                    // session in PopulateDeviceList has been disposed.
                    using (var api = GetApi(deviceInfo.ID).CreateSession())
                    {
                        // The filter runs in memory after ToList, comparing each asset's DeviceId with
                        // the string form of each tag id.
                        var assetList = api.Query<RTLSAsset>().Where(a => a.AssociatedIntegratedDevice.ID == deviceInfo.ID).ToList()
                            .Where(a => !ret.Tags.Any(t => t.ID.ToString() == a.DeviceId));
                        foreach (var asset in assetList)
                        {
                            logger.WriteToLog(LogLevel.Debug, "Deleting Asset:" + asset);
                            api.Delete(asset);
                        }
                    }
                }

                // Attributes are rewritten only when every step above succeeds; an exception
                // leaves the device's stored settings unchanged.
                deviceInfo.Attributes = IntegrationSerializeHelper.SerializeItem(settings);
                logger.LogRefreshDeviceChanges(deviceInfo, new Dictionary<string, int>());
            }
            finally
            {
                GuardRfidPluginDescription.SessionManager.ReleaseSession(deviceInfo.ID, false);
            }
        }

        private static void PopulateDeviceList(ICollection<Tag> tagList, DeviceInfo deviceInfo, GuardRfidSystemData configuration, LoggingOracle logger)
        {
            using (var api = GetApi(deviceInfo.ID).CreateSession())
            {
                // Assets for this device are loaded into memory once. The same list goes to the
                // helper for each tag and is later compared against the tags for deletion.
                var assetList = api.Query<RTLSAsset>().Where(a => a.AssociatedIntegratedDevice.ID == deviceInfo.ID).ToList();
                var newTags = new List<RTLSAsset>();

                foreach (var tag in tagList)
                {
                    // The tag id as a string is the DeviceId that links a tag to its asset, and the
                    // purge steps match on the same string.
                    var platformUser = DeviceHelper.CreateOrUpdateRTLSAsset(assetList, deviceInfo.ID, tag.ID.ToString(), $"{tag.Label} ({tag.Number})");

                    // newTags holds the asset returned for every tag. It is logged against the
                    // assetList loaded before the refresh.
                    newTags.Add(platformUser);
                    api.Save(platformUser);
                }
                if (configuration.DeviceData.AssetCleanUp)
                {
                    // Example: assets with DeviceIds "5" and "7" and tags with IDs 5 and 9 delete
                    // only asset "7".
                    var deletingTags = assetList.Where(u => !tagList.Any(t => u.DeviceId.Equals(t.ID.ToString())));
                    foreach (var tag in deletingTags)
                    {
                        api.Delete(tag);
                    }
                }
                // The staff tags kept in the saved configuration are the ones the page commands
                // look up by id.
                configuration.StaffTags = tagList.ToArray();
                logger.LogRefreshDeviceRTLSAssetChanges(deviceInfo.Name, assetList, newTags);
            }
        }

        private static void RefreshConfiguration(List<GuardRfidMapConfiguration> configList, IEnumerable<Area> areaList)
        {
            // This set starts with every configured floor name. Names still in it after the loop
            // belong to configurations whose floor no longer appears.
            var configurationList = new HashSet<string>(configList.Select(c => c.FloorName));


            //Add Config Item
            foreach(var area in areaList)
            {
                // Removal from the set is exact, but the lookup below trims and ignores case. For
                // example, config "Level 1 " and area "level 1" match below and the name becomes
                // "level 1". "Level 1 " stays in the set, yet RemoveAll then finds no config with
                // that name, so the config is kept.
                bool s = configurationList.Remove(area.Label);
                var guardRfidMapConfiguration = configList.FirstOrDefault(c => c.FloorName.Trim().Equals(area.Label.Trim(),StringComparison.CurrentCultureIgnoreCase));
                if(guardRfidMapConfiguration ==null)
                {
                    // FloorId is set only for a new configuration. A matched configuration keeps
                    // its existing FloorId and only has its name replaced.
                    var newConfig = new GuardRfidMapConfiguration();
                    newConfig.FloorId = area.ID;
                    guardRfidMapConfiguration = newConfig;

                    configList.Add(guardRfidMapConfiguration);
                }
                guardRfidMapConfiguration.FloorName = area.Label;
            }
            if (configurationList.Count > 0)
            {
               var s = configList.RemoveAll(c => configurationList.Contains(c.FloorName));
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when the host has assigned no API for this device.
        /// </summary>
        internal static IApi GetApi(Guid primaryGuid)
        {
            // The pattern match fails both for null and for a result that is not an IApi.
            if(!(GuardRfidPersistedConnection.GetIntegritiApi(primaryGuid) is IApi api))
            {
                throw new InvalidOperationException("API unavailable");
            }
            return api;
        }
    }
}
