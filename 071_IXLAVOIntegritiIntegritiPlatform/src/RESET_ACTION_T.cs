/*
 * Packed reset request: a reset type byte, a spare byte, the target module, then four spare bytes
 * from a spare uint.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RESET_ACTION_T
    {
        public RESET_TYPE_T m_reset_type;
        [SpareBit]
        private byte _1;
        public MODULE_T m_module; // (1)
        [SpareBit]
        private uint _2;
    }
}
