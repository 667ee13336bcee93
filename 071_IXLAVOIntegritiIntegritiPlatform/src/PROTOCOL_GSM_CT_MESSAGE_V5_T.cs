using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.

    /*
        This is similar to the pre-V5 SPI frame type but is always little endian so size is a regular short. Size field means data only for SIM use.
    */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PROTOCOL_GSM_CT_MESSAGE_V5_T
    {
        /// <summary>
        /// The payload follows the fixed V5 header and the single LRC byte closes the frame, so the
        /// checksum position moves with the size of m_data.
        /// </summary>
        public PROTOCOL_GSM_CT_HEADER_V5_T m_header;

        public PROTOCOL_GSM_CT_MESSAGE_T m_data;

        /// <summary>
        /// Per the header, this byte is not counted in the V5 size fields.
        /// </summary>
        public byte m_LRC;
    }
}
