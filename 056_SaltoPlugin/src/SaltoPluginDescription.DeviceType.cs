using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace SaltoPlugin
{
    public partial class SaltoPluginDescription
    {
        /// <summary>
        /// The type a new device of this plug-in is created as: its top-level type (the lock
        /// server); RetrieveNewDeviceType names the same type for both.
        /// </summary>
        private static DeviceType CountToTopLevelDeviceType(DeviceType deviceType, DeviceType topLevelDeviceType)
        {
            return topLevelDeviceType;
        }
    }
}
