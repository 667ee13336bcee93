using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct QUALIFICATION_T
    {
        // Identify entity type (always E_ENTITY_TYPE_DEVTYPE)
        public ENTITY_TYPE_T m_etf;     /**< the fence bit stuff */

        /// <summary>
        /// This is deprecated. Qualifier model instead.
        /// </summary>
        public byte m_number; /**< the qualification type */

        /// <summary>
        /// The two spare bytes keep this record the same length as the other entity type
        /// references.
        /// </summary>
        [SpareBit]
        private byte _1;
        [SpareBit]
        private byte _2;
    }
}
