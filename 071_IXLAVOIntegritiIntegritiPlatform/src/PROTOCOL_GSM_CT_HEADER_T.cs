using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PROTOCOL_GSM_CT_HEADER_T
    {
        // For frame tracing:
        // dir: S! - Source, D! - Destination, @* - End
        public PROTOCOL_GSM_CT_SOURCE_T m_source; // (1)  dir: S!

        /// <summary>
        /// Counts from m_type onward plus the checksum bytes, so a 4 byte payload with a 2 byte LRC
        /// gives m_size = 1 + 4 + 2 = 7.
        /// </summary>
        public byte m_size; /* (1) number of bytes not including m_source or m_size and including 2 bytes LRC for magic string and XOR for Binary. dir: S! */

        public PROTOCOL_GSM_CT_TYPE_T m_type; // (1)  dir: S!
    }
}
