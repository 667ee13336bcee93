using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// A plugin implementing this interface will be provided with information 
    /// regarding Cameras as they are discovered by the system, either through 
    /// the GUI, or via automatic discovery.
    /// </summary>
    public interface ICCTVUpdateCamera : IPluginDescription
    {
        /// <summary>
        /// The system has discovered a new camera, and wishes the plugin to take any actions
        /// it deems necessary.
        /// </summary>
        /// <param name="cam"><a href="D-5374-00-00-00-00-00-00-0.html">DeviceInfo</a>: Contains the details of the discovered camera.</param>
        /// <returns>True on success.</returns>
        bool UpdateCamera(DeviceInfo cam);
    }
}
