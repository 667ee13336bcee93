using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Allows a plugin to have child devices that it is responsible for
    /// </summary>    
    public interface IHasChildDevices : IPluginDescription
    {
        /// <summary>
        /// Refreshes the child devices, and returns a list of newly created child devices.
        /// </summary>
        /// <returns>A list of devices created.</returns>
        List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo);
    }
}
