using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    // V3 has a 16 bit size.
    [HardwareClass]
    public struct PROTOCOL_GSM_CT_HEADER_V3_T
    {
        // For frame tracing:
        // dir: S! - Source, D! - Destination, @* - End
        public PROTOCOL_GSM_CT_SOURCE_T m_source; // (1)  dir: S!

        /// <summary>
        /// The length is split across two bytes with m_type between them, so a size of 0x0123 puts
        /// 0x23 here and 0x01 in m_size_msb.
        /// </summary>
        public byte m_size_lsb; /* (1) LSB of number of bytes not including m_source, m_size, m_size_msb and including 2 bytes LRC for magic string and XOR for Binary. dir: S! */

        public PROTOCOL_GSM_CT_TYPE_T m_type; // (1)  dir: S!

        /// <summary>
        /// Placing this after m_type keeps the first three bytes in the same positions as
        /// PROTOCOL_GSM_CT_HEADER_T, so older parsers still find the source and type.
        /// </summary>
        public byte m_size_msb; /* (1) MSB of number of bytes not including m_source, m_size, m_size_msb and including 2 bytes LRC for magic string and XOR for Binary. dir: S! */
    }
}
