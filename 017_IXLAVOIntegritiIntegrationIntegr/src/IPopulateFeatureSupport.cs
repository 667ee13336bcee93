using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// Implement this on a connection to setup panel features for the spesified <see cref="DeviceInfo"/>
    /// </summary>
    public interface IPopulateFeatureSupport 
    {
        /// <summary>
        /// Sets up the panel features for the given device. The device info is passed in to be
        /// filled, and nothing is returned.
        /// </summary>
        void PopulateFeatures(DeviceInfo deviceInfo);
    }
}
