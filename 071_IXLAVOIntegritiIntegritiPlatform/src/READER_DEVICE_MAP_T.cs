/*
 * Two-byte packed pairing of a one-byte reader device type code with a one-byte device address.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct READER_DEVICE_MAP_T
    {
        public READER_DEVICES_T m_type;
        public byte m_address;
    }
}
