/*
 * One byte seen two ways: as named destination bits through m_bits, or as the raw byte they
 * overlay.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass()]
    public struct GSM_CT_DESTINATION_T // 1 byte
    {
        [FieldOffset(0)]
        public GSM_CT_DESTINATION_BITS_T m_bits;
    
        [FieldOffset(0)]
        private byte m_byte;
    }
}
