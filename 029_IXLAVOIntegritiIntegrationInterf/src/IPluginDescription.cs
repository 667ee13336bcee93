using System;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// A reference to an object that describes an integration plugin.
    /// </summary>
    public interface IPluginDescription
    {
        /// <summary>
        /// Gets the plugin id.
        /// </summary>
        Guid PluginId { get; }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        string PluginName { get; }

        /// <summary>
        /// Used to initialize the plugin.
        /// </summary>
        /// <param name="hostInterface">Pass the HostInterface.</param>
        void Initialize(IHostInterface hostInterface);

        /// <summary>
        /// Unloads this plugin.
        /// </summary>
        void Unload();
        /// <summary>
        /// Retrieves the type of the new device which will be created by the NewDevice GUI or by the IntegriTI Database Engine.
        /// </summary>
        /// <returns>Type of the new device</returns>
        DeviceType RetrieveNewDeviceType();
        /// <summary>
        /// Retrieves a specific type from the plugin which will be instantiated and set it's InitialiseContext with the device info.
        /// producing UI that be used to edit the attributes of that device.
        /// </summary>
        /// <param name="context">The context in which the editor type was requested.</param>
        /// <returns>Type to instantiate, which implements System.Windows.Forms.ContainerControl</returns>
        Type RetrieveEditorType(DeviceInfo context);

        /// <summary>
        /// Serializes the plugin object.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        string SerializePluginObject(object data);
        /// <summary>
        /// Create a device connection for a given device, if the plugin supports the device type.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        /// <returns></returns>
        IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo);
        /// <summary>
        /// Retrieves the type of the device connection for a given device
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo);
    }
}
