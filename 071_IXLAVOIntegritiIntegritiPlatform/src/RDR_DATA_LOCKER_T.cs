using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RDR_DATA_LOCKER_T
    {
        [SpareBit]
        private byte _1;
        /// <summary>
        /// One spare byte places the locker number at offset 1.
        /// </summary>
        public LOCKER_RECORD_T m_locker;
    }
}
