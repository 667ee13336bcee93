using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Allows a plugin to have child devices that it is responsible for
    /// that are associated with the same PluginId as their parent. This
    /// allows a plugin to create device heirarchies as deep as it likes.
    /// </summary>    
    public interface IHasLocalChildDevices : IPluginDescription
    {
        /// <summary>
        /// Refreshes the child devices, and returns a list of newly created child devices.
        /// </summary>
        /// <returns>A list of devices created.</returns>
        List<DeviceInfo> RefreshLocalChildDevices(DeviceInfo parentInfo);
    }
}
