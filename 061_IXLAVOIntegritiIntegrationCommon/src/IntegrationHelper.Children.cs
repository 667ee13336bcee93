using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;

namespace IXLAVO.Integriti.Integration.Common
{
    public static partial class IntegrationHelper
    {
        /// <summary>
        /// Matches the child devices a plugin reported against the stored endpoints that dataAccess
        /// queries (by device id), adds or updates them as the behaviour allows, saves them and
        /// returns the endpoints that stand for the reported devices. Under Full, stored endpoints
        /// that were not reported are deleted.
        /// </summary>
        public static List<IntegratedDeviceEndpoint> GetAndUpsertChildren(IAccessDataBase dataAccess, IntegratedSystem parent, IPluginDescription plugin, IEnumerable<DeviceInfo> childDevices, RefreshChildDevicesBehaviour behaviour)
        {
            var stored = (dataAccess.CreateQuery() as IEnumerable<IntegratedDeviceEndpoint>)?.ToList() ?? new List<IntegratedDeviceEndpoint>();
            bool allowAdd = behaviour == RefreshChildDevicesBehaviour.Full || behaviour == RefreshChildDevicesBehaviour.AddOrUpdate || behaviour == RefreshChildDevicesBehaviour.AddOnly;
            bool allowRefresh = behaviour == RefreshChildDevicesBehaviour.Full || behaviour == RefreshChildDevicesBehaviour.AddOrUpdate || behaviour == RefreshChildDevicesBehaviour.UpdateOnly;
            var result = new List<IntegratedDeviceEndpoint>();

            foreach (var deviceInfo in childDevices ?? Enumerable.Empty<DeviceInfo>())
            {
                // As on the server, the plugin may refresh each device first; a failure there is logged only.
                try
                {
                    deviceInfo.ParentDevice = parent.ConvertDeviceInfo();
                    if (plugin is IRefreshDevice refreshDevice && plugin is IIntegrationSummary summary && summary.SupportsDeviceType(deviceInfo.GetDeviceType()))
                    {
                        refreshDevice.RefreshDevice(deviceInfo);
                    }
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.Warning, e, "Error invoking refresh, device id {0}, device guid {1}", deviceInfo?.Description, plugin?.PluginId);
                }

                var endpoint = stored.FirstOrDefault(x => Equals(x.DeviceId?.ToString(), deviceInfo.Id?.ToString()));
                if (endpoint == null)
                {
                    var objectType = IntegratedDevice.ConvertDeviceType(ConvertDeviceType(deviceInfo.GetDeviceType(), IntegratedDeviceType.NoConfiguration));
                    if (!allowAdd || objectType == null || !typeof(IntegratedDeviceEndpoint).IsAssignableFrom(objectType)) continue;

                    endpoint = (IntegratedDeviceEndpoint)Activator.CreateInstance(objectType);
                    endpoint.PluginGuid = parent.PluginGuid;
                    endpoint.Name = deviceInfo.Name;
                }
                else if (!allowRefresh)
                {
                    result.Add(endpoint);
                    continue;
                }

                endpoint.DeviceId = deviceInfo.Id;
                // As on the server: the name follows the external system until the user renames the device.
                if (string.IsNullOrEmpty(endpoint.Name) || string.IsNullOrEmpty(endpoint.NameFromExternalSystem) || endpoint.Name.Equals(endpoint.NameFromExternalSystem))
                {
                    endpoint.Name = deviceInfo.Name;
                }
                endpoint.NameFromExternalSystem = deviceInfo.Name;
                endpoint.Description = deviceInfo.Description;
                endpoint.Parent = parent;
                endpoint.AssociatedServer = parent.AssociatedServer;
                if (endpoint is ScannerDevice scanner && deviceInfo is ScannerDeviceInfo scannerInfo)
                {
                    scanner.HostName = scannerInfo.HostName;
                }

                dataAccess.Save(endpoint);
                result.Add(endpoint);
            }

            if (behaviour == RefreshChildDevicesBehaviour.Full)
            {
                foreach (var missing in stored.Where(x => !result.Contains(x)))
                {
                    dataAccess.Delete(missing);
                }
            }

            return result;
        }
    }
}
