/*
 * Packed buffering settings: flags, one spare byte, then a timeout held as U16_DD_HH_MM_MIN.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct REPORT_BUFFERINGP_T
    {
        public REPORT_BUFFERING_FLAGS_T m_flags;
        [SpareBit]
        private byte _1;
        public U16_DD_HH_MM_MIN m_timeout_min;
    }
}
