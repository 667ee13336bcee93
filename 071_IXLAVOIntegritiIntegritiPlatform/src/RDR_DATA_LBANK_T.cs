using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RDR_DATA_LBANK_T
    {
        [SpareBit]
        private byte _1;
        [SpareBit]
        private byte _2;

        /// <summary>
        /// Two spare bytes put the locker bank number at offset 2, after the shared leading bytes
        /// used by the other reader data views.
        /// </summary>
        public LBANK_RECORD_T m_locker_bank;
    }
}
