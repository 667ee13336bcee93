using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace CellGuardPlugin
{
    /// <summary>
    /// The plug-in's two device kinds: the CellGuard server it connects to, and the intercom
    /// elements (nodes and call points) of its ACM site file.
    /// </summary>
    public static class CellGuardDeviceTypes
    {
        public const DeviceType CellGuardDevice = DeviceType.IntercomSystem;

        public const DeviceType CellGuardIntercom = DeviceType.IntercomPoint;
    }
}
