using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Reader data, interpreted according to the reader purpose.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct RDR_DATA_T
    {
        /// <summary>
        /// Only one view is meaningful at a time; which one is chosen by m_rdr_purpose in RDR_T.
        /// </summary>
        [FieldOffset(0)]
        public OLD_RDR_DATA_T m_old;

        [FieldOffset(0)]
        public RDR_DATA_LOCKER_T m_locker;

        [FieldOffset(0)]
        public RDR_DATA_LBANK_T m_lbank;
    }
}
