using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct READER_T
    {
        /// <summary>
        /// The module type is stored next to the module number so both identify the module owning
        /// this reader head.
        /// </summary>
        public ENTITY_TYPE_T m_etf;    /**< Entity type E_ENTITY_TYPE_READER */

        public MOD_TYPES_T m_mod_type;    /**< updated from database when the schedule updates */
        public MOD_RECORD_T m_mod_num;

        public RDRHEAD_RECORD_T m_rdr_head;
    }
}
