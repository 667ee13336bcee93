namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Device details for a scanner, adding a host name to the common device information.
    /// </summary>
    public class ScannerDeviceInfo : DeviceInfo
    {
        public ScannerDeviceInfo()
        {
        }

        /// <summary>
        /// Gets or sets the host name.
        /// </summary>
        /// <value>
        /// The host name.
        /// </value>
        public string HostName { get; set; }

        /// <summary>
        /// The indexes of the relays the scanner switches.
        /// </summary>
        public uint[] RelayIndex { get; set; }
    }
}
