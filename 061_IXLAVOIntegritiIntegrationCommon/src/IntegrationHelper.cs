using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Integration.Common
{
    /// <summary>
    /// Helpers shared by the hosts of integration plugins.
    /// </summary>
    public static partial class IntegrationHelper
    {
        /// <summary>
        /// Maps a plugin's property support to the Integriti support of the same name, or returns
        /// defaultMode when there is none.
        /// </summary>
        public static DevicePropertySupportMode ConvertPropertySupportMode(this IntegratedDevicePropertySupportMode mode, DevicePropertySupportMode defaultMode)
        {
            return Enum.TryParse(mode.ToString(), out DevicePropertySupportMode result) && Enum.IsDefined(typeof(DevicePropertySupportMode), result) ? result : defaultMode;
        }

        /// <summary>The name the plugin gives itself, or null where there is no plugin.</summary>
        public static string GetPluginName(IPluginDescription plugin)
        {
            return plugin?.PluginName;
        }

        /// <summary>
        /// Maps a plugin device type to the Integriti device type of the same name, or returns
        /// defaultType when there is none.
        /// </summary>
        public static IntegratedDeviceType ConvertDeviceType(DeviceType deviceType, IntegratedDeviceType defaultType)
        {
            // By value, as Shortcut does: DeviceType's alias names (CctvCamera, NVR) may be what ToString gives.
            return DTO.Shortcut.GetByType(deviceType, defaultType);
        }

        /// <summary>
        /// Maps an Integriti device type to the plugin device type of the same name, or returns
        /// defaultType when there is none.
        /// </summary>
        public static DeviceType ConvertDeviceType(IntegratedDeviceType deviceType, DeviceType defaultType)
        {
            return Enum.TryParse(deviceType.ToString(), out DeviceType result) && Enum.IsDefined(typeof(DeviceType), result) ? result : defaultType;
        }

        /// <summary>
        /// Maps an Integriti device type to the plugin device type of the same name, or Unknown.
        /// </summary>
        public static DeviceType ToInterfaceDeviceType(this IntegratedDeviceType deviceType)
        {
            return Enum.TryParse(deviceType.ToString(), out DeviceType result) ? result : DeviceType.Unknown;
        }

        /// <summary>
        /// The plugin's view of a device: its keys, name, type and attributes, with its parent system.
        /// </summary>
        public static DeviceInfo ConvertDeviceInfo(this IntegratedDevice device)
        {
            DeviceInfo info = ConvertDeviceOnly(device);
            info.ParentDevice = (device as IntegratedDeviceEndpoint)?.Parent?.ConvertDeviceInfo();
            return info;
        }

        /// <summary>
        /// The device with its children (a system's endpoints, each pointing back to it) and the
        /// entities it is associated with; no parent.
        /// </summary>
        private static DeviceInfo ConvertDeviceOnly(IntegratedDevice device)
        {
            var info = new DeviceInfo { ID = device.ID, Id = device.DeviceId, Name = device.Name, DeviceType = device.DeviceType.ToInterfaceDeviceType(), Attributes = device.Attributes };
            info.EntityIds.AddRange(device.Associations?.Where(association => association.Entity != null).Select(association => association.Entity.ID) ?? Enumerable.Empty<long>());
            foreach (IntegratedDeviceEndpoint endpoint in (device as IXLAVO.Integriti.DbObjects.Integrations.IntegratedSystem)?.Children ?? new List<IntegratedDeviceEndpoint>())
            {
                DeviceInfo child = ConvertDeviceOnly(endpoint);
                child.ParentDevice = info;
                info.ChildDevices.Add(child);
            }
            return info;
        }

        /// <summary>
        /// The Integriti device type that stands for a whole plugin. No plugin id has one of its
        /// own here, so every plugin gets NoConfiguration (never counted as loaded).
        /// </summary>
        public static IntegratedDeviceType ToIDT(this Guid pluginId)
        {
            return IntegratedDeviceType.NoConfiguration;
        }

        /// <summary>
        /// Finds the loaded plugin and the interface T it implements. With throwOnFailure a missing
        /// plugin or interface throws; otherwise default values come back.
        /// </summary>
        public static (T, IPluginDescription) ValidateDeviceAndRetrieveInterface<T>(PluginManager pluginManager, Guid pluginId, bool throwOnFailure) where T : class
        {
            var plugin = pluginManager.GetInterface(pluginId);
            if (plugin == null && throwOnFailure)
            {
                throw new Exception(string.Format("Unable to locate the plugin {0}", pluginId));
            }

            var result = plugin as T;
            if (result == null && plugin != null && throwOnFailure)
            {
                throw new Exception(string.Format("The plugin {0} does not support {1}", plugin.PluginName, typeof(T).Name));
            }

            return (result, plugin);
        }

        /// <summary>
        /// Gives the recorder time to prepare footage that ends close to now: waits until
        /// endTime + waitTime has passed, at most waitTime.
        /// </summary>
        public static void ExecuteExportDelay(ExportCommand command, TimeSpan waitTime, DateTimeOffset endTime)
        {
            var wait = endTime + waitTime - DateTimeOffset.Now;
            if (wait > TimeSpan.Zero)
            {
                Thread.Sleep(wait > waitTime ? waitTime : wait);
            }
        }

        /// <summary>
        /// The dragged items a viewer can take: those naming an entity type and an id. Null when
        /// there is none, so the viewer refuses the drop.
        /// </summary>
        public static List<TypedIdentifier> FindValidDragData(List<TypedIdentifier> itemIds)
        {
            var valid = itemIds?.Where(id => id?.Type != null && id.ID != null).ToList();
            return valid?.Count > 0 ? valid : null;
        }
    }
}
