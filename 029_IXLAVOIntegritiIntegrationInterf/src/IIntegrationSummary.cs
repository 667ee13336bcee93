using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Provides integration information to identify the plugin, and information needed when
    /// the plugin has been identified.
    /// </summary>
    public interface IIntegrationSummary : IPluginDescription, ISpecifyTargetProcessorType,ISpecifyLicenseRequirements,
        ISpecifySupportedTransitions, IUseDefaultConfigurationEditor
    {
        /// <summary>
        /// Gets the friendly display name of the plugin (customer facing name).
        /// </summary>
        string IntegrationName { get; }

        /// <summary>
        /// When asked, the plugin will populate this value for display in the "Driver"
        /// column of the integration server's device list, and in the Design view of the device editor.
        /// </summary>
        /// <value>The name of the integration.</value>
        string IntegrationType { get; }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        string IntegrationVersion { get; }

        /// <summary>
        /// The logo of the plugin. Must be a 64x64 bitmap.
        /// </summary>
        object CompanyLogo { get; }

        /// <summary>
        /// If a device is configured to get its product logo from the
        /// integration, and the integration supports it, then when the
        /// device is required to display an icon, it will call this method
         /// to retrieve that icon.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        /// <returns></returns>
        object GetProductLogo(DeviceInfo deviceInfo);

        /// <summary>
        /// Gets the deviceTypes you can create directly.
        /// </summary>
        /// <returns>List of <a href="D-5374-00-00-00-00-00-00-0.html">DeviceType</a> objects</returns>
        List<DeviceType> GetCreatableDeviceTypes();
        /// <summary>
        /// Given a parent device type, will return the DeviceTypes that the plugin can use as children.
        /// </summary>
        /// <param name="parentType">The type of the parent.</param>
        /// <returns>
        /// List of <a href="D-5374-00-00-00-00-00-00-0.html">DeviceType</a>'s
        /// </returns>
        List<DeviceType> GetPossibleChildTypes(DeviceType parentType);
        /// <summary>
        /// Determines whether a device type can have its connection persisted by the plugin host.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>
        ///   <c>true</c> if [can have persisted connection] [the specified device type]; otherwise, <c>false</c>.
        /// </returns>
        bool CanHavePersistedConnection(DeviceType deviceType);
        /// <summary>
        /// Returns whether a plugin can have refresh called for a given device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>:True if the plugin supports refreshing of the device type.</returns>
        bool CanRefreshDevice(DeviceType deviceType);
    }
}
