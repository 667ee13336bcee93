using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.

    /// <summary>
    /// This is an entity reference to a QGROUP record
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct QGRP_T
    {
        // Identify entity type (always E_ENTITY_TYPE_QGRP)
        public ENTITY_TYPE_T m_etf;     /**< the fence bit stuff */
        [SpareBit]
        private byte _1;
        /// <summary>
        /// The record number is read as the entity selected by m_etf, which this type expects to be
        /// E_ENTITY_TYPE_QGRP.
        /// </summary>
        public QGRP_RECORD_T m_num;
    }
}
