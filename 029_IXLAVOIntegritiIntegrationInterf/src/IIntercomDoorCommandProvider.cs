using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Plugins that wish to issue commands to an associated door
    /// should implement this interface.
    /// </summary>
    public interface IIntercomDoorCommandProvider : IPluginDescription
    {
        /// <summary>
        /// Unlocks the associated door.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        bool UnlockAssociatedDoor(DeviceInfo device);
        /// <summary>
        /// Locks the associated door.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        bool LockAssociatedDoor(DeviceInfo device);
    }
}
