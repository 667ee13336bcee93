/*
 * Overlays three views of the same two bytes at offset 0: the public bit fields, a two-byte array
 * and a 16-bit word.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass()]
    public unsafe struct GROUP16_T // 2 bytes
    {
        [FieldOffset(0)]
        public GROUP16_DATA_T m_bits;

        [FieldOffset(0)]
        private fixed byte m_bytes[2];
    
        [FieldOffset(0)]
        private ushort m_word;
    }
}
