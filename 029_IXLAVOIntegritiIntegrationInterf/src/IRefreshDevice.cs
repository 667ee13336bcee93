using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Allows a plugin to be notified of a request to update a device's properties
    /// </summary>
    public interface IRefreshDevice : IPluginDescription
    {
        /// <summary>
        /// Refreshes the device.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        void RefreshDevice(DeviceInfo deviceInfo);
    }
}
