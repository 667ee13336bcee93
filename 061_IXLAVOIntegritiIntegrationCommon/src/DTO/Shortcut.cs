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
        public static IntegratedDeviceType GetByType(DeviceType type, IntegratedDeviceType fallback)
            => Enum.TryParse(type.ToString(), out IntegratedDeviceType result) ? result : fallback;

        public static Type GetObjectType(IntegratedDeviceType type) => IntegratedDevice.ConvertDeviceType(type);
    }
}
