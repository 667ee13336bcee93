using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Common.DTO
{
    /// <summary>
    /// Maps a plug-in's device type to the stored device type of the same name, and that to its
    /// entity class.
    /// </summary>
    internal static class Shortcut
    {
        // DeviceType has alias members (CctvCamera = Camera), so type.ToString() may give an alias name:
        // try every name that has the value.
        public static IntegratedDeviceType GetByType(DeviceType type, IntegratedDeviceType fallback)
        {
            foreach (var name in Enum.GetNames(typeof(DeviceType)))
                if ((DeviceType)Enum.Parse(typeof(DeviceType), name) == type && Enum.TryParse(name, out IntegratedDeviceType result))
                    return result;
            return fallback;
        }

        public static Type GetObjectType(IntegratedDeviceType type) => IntegratedDevice.ConvertDeviceType(type);
    }
}
