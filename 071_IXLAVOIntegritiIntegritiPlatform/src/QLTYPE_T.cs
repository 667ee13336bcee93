using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.

    /// <summary>
    /// Qualifier Location Type
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct QLTYPE_T
    {
        // Identify entity type (always E_ENTITY_TYPE_BUILDSTR)
        public ENTITY_TYPE_T m_etf;     /**< the fence bit stuff */
        [SpareBit]
        private byte _1;
        public QLTYPE_RECORD_T m_num;
    }
}
