/*
 * Packed revision and status record made of three 32-bit words, a 16-bit build and a status byte,
 * padded by one spare byte to 16 bytes.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PUP_REV_T
    {
        public uint m_version;
        public uint m_post_flags;
        public uint m_nvram_status;
        public ushort m_build;
        public byte m_sys_status;

        [SpareBit]
        private byte _1;
    }
}
