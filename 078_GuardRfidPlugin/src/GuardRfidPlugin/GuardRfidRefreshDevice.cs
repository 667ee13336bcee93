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
using GuardRfidPlugin;

namespace GuardRfidPlugin
{
    public static class GuardRfidRefreshDevice
    {
        public static void RefreshDevice(DeviceInfo deviceInfo)
        {
            All.UpdateStatus(All.SolutionIntegration(), 23, false);
            var settings = IntegrationSerializeHelper.DeserializeItem<GuardRfidSystemData>(deviceInfo.XmlConfiguration);
            var logger = new LoggingOracle("GuardRfid", All.SolutionIntegration(), settings.Configuration.LogLevel);
            logger.Debug(deviceInfo);

            GuardRfidSession session = All.SessionManager().GetSession(deviceInfo);
            try
            {
                AreaCollection areas = session.SendRequest<AreaCollection>("GetAreaList");

                // Only RTLS areas are kept, so mappings for areas of other types are dropped by
                // the refresh.
                settings.Areas = areas.Items.Where(c => c.Type == AreaType.RTLS).ToArray();
                RefreshConfiguration(settings.Configuration.MapConfigurations, settings.Areas);

                TagCollection ret = session.SendRequest<TagCollection>("GetRegisteredTags");

                PopulateDeviceList(ret.Items, deviceInfo, settings, logger);
                // PopulateDeviceList already deletes missing assets when this flag is set, so this
                // second pass works on a fresh query.
                if (settings.Configuration.PurgeMissingAssets)
                {
                    using (var api = GetApi(deviceInfo.ID).CreateSession())
                    {
                        // The filter runs in memory after ToList, comparing each asset's PIN with
                        // the string form of each tag value.
                        var assetList = api.Query<RTLSAsset>().Where(a => a.AssociatedIntegratedDevice.ID == deviceInfo.ID).ToList()
                            .Where(a => !ret.Items.Any(t => t.Value.ToString() == a.PIN));
                        foreach (var asset in assetList)
                        {
                            logger.log(LogType.DEBUG, "Deleting Asset:" + asset);
                            api.Delete(asset);
                        }
                    }
                }

                deviceInfo.XmlConfiguration = IntegrationSerializeHelper.SerializeItem(settings);
                logger.Commit(deviceInfo, new Dictionary<string, int>());
            }
            finally
            {
                All.SessionManager().DestroySession(deviceInfo.ID, false);
            }
        }

        private static void PopulateDeviceList(ICollection<Tag> tagList, DeviceInfo deviceInfo, GuardRfidSystemData configuration, LoggingOracle logger)
        {
            using (var api = GetApi(deviceInfo.ID).CreateSession())
            {
                var assetList = api.Query<RTLSAsset>().Where(a => a.AssociatedIntegratedDevice.ID == deviceInfo.ID).ToList();
                var newTags = new List<RTLSAsset>();

                foreach (var tag in tagList)
                {
                    // The tag value as a string is the PIN that links a tag to its asset, and the
                    // purge steps match on the same string.
                    var platformUser = assetList.GetOrCreateAsset(deviceInfo.ID, tag.Value.ToString(), $"{tag.UUID} ({tag.Minor})");

                    newTags.Add(platformUser);
                    api.Save(platformUser);
                }
                if (configuration.Configuration.PurgeMissingAssets)
                {
                    var deletingTags = assetList.Where(u => !tagList.Any(t => u.PIN.Equals(t.Value.ToString())));
                    foreach (var tag in deletingTags)
                    {
                        api.Delete(tag);
                    }
                }
                // Only tags using the IDP protocol are kept in the saved configuration, while
                // assets are made for every tag.
                configuration.GuardRfidList = tagList.Where(ret => ret.TagProtocol == "IDP").ToArray();
                logger.Auth(deviceInfo.Name, assetList, newTags);
            }
        }

        private static void RefreshConfiguration(List<GuardRfidMapConfiguration> configList, IEnumerable<Area> areaList)
        {
            // Area names still listed here after the loop matched no loaded area by exact,
            // case-sensitive name, and their mappings are removed afterwards.
            var configurationList = new HashSet<string>(configList.Select(c => c.AreaName));


            //Add Config Item
            foreach(var area in areaList)
            {
                bool s = configurationList.Remove(area.Name);
                // Matching here trims and ignores case, unlike the exact removal above. A mapping
                // named " Dock " is reused for area "dock" and renamed, but " Dock " stays in the
                // set, so the final purge drops it.
                var guardRfidMapConfiguration = configList.FirstOrDefault(c => c.AreaName.Trim().Equals(area.Name.Trim(),StringComparison.CurrentCultureIgnoreCase));
                if(guardRfidMapConfiguration ==null)
                {
                    var newConfig = new GuardRfidMapConfiguration();
                    newConfig.AreaExternalId = area.ExternalId;
                    guardRfidMapConfiguration = newConfig;

                    configList.Add(guardRfidMapConfiguration);
                }
                guardRfidMapConfiguration.AreaName = area.Name;
            }
            // Removal runs after the loop so that mappings created or renamed during it are judged
            // against the full set of area names.
            if (configurationList.Count > 0)
            {
               var s = configList.RemoveAll(c => configurationList.Contains(c.AreaName));
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when the solution integration gives no API for this
        /// device.
        /// </summary>
        internal static IApi GetApi(Guid primaryGuid)
        {
            if(!((All.SolutionIntegration() as IAPIProvider)?.GetApi(primaryGuid) is IApi api))
            {
                throw new InvalidOperationException("API unavailable");
            }
            return api;
        }
    }
}
