using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// A plugin that implements this interface has the ability to customise the names of 
    /// child device types which use child devices
    /// </summary>    
    public interface IHasCustomChildDeviceTitle : IIntegrationSummary
    {
        /// <summary>
        /// A plugin can return the singular form of a plural string like "Child Device"
        /// </summary>       
        /// <param name="deviceType">The device type.</param>       
        string GetChildDeviceTitle_Singular(DeviceType deviceType);

        /// <summary>
        /// A plugin can return the plural form of a title like "Child Devices"
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <returns>The Name of the child device type.</returns>
        string GetChildDeviceTitle_Plural(DeviceType deviceType);
    }
}
