using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Persisted Connection interface for persisting a connection between the integration host and a device.
    /// </summary>
    public interface IPersistedConnection : IPluginDescription
    {
        /// <summary>
        /// The integration host will directly call this method when the plugin is loaded on the server.
        /// The plugin is responsible for connecting to each device that has its CanHaveAPersistedConnection
        /// flag is true, and then persisting the connection.
        /// </summary>
        /// <param name="device">The device info of the device that is a persisted connection device.</param>
        void BeginPersistedConnection(DeviceInfo device);
        /// <summary>
        /// The plugin host will notify the plugin whether a device is about to be deleted etc.
        /// The plugin should destroy its connection when this method is called
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        void StopPersistedConnection(Guid deviceId);
    }
}
