using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Any plugin that wishes to provide the ability to set monitoring volume levels
    /// should implement this interface.
    /// </summary>
    public interface IIntercomVolumeControlCommandProvider : IPluginDescription
    {
        /// <summary>
        /// Sets the intercom point volume.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="percent">The percent.</param>
        /// <returns></returns>
        bool SetIntercomPointVolume(DeviceInfo device, int percent);
    }
}
