using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.

    /// <summary>
    /// Qualifier Device Type
    /// 
    /// Qualified device types e.g., qualifier module type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct QDTYPE_T
    {
        // Identify entity type (always E_ENTITY_TYPE_DEVTYPE)
        public ENTITY_TYPE_T m_etf;     /**< the fence bit stuff */

        /// <summary>
        /// The spare byte keeps m_num at the same offset as in QGRP_T and QLTYPE_T, so these
        /// references share a layout.
        /// </summary>
        [SpareBit]
        private byte _1;

        /// <summary>
        /// Enumeration as a byte value holding QDTYPE_RECORD_T.
        /// </summary>
        public QDTYPE_RECORD_T m_num;
    }
}
