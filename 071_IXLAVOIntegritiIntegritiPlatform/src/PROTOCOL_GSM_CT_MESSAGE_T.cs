using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.

    /// <summary>
    /// This union allows us to send different commands to the SIM module using the same structure.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct PROTOCOL_GSM_CT_MESSAGE_T
    {
        /// <summary>
        /// Both headers overlay the first bytes of the command and response members, so a command
        /// struct has to begin with its own header layout.
        /// </summary>
        [FieldOffset(0)]
        public PROTOCOL_GSM_CT_HEADER_T m_header;

        [FieldOffset(0)]
        public PROTOCOL_GSM_CT_HEADER_V3_T m_header_v3;

        [FieldOffset(0)]
        public PROTOCOL_GSM_CT_CMD_T m_cmd;

        /// <summary>
        /// A frame is read through either m_cmd or m_response depending on direction; both views
        /// share the same bytes.
        /// </summary>
        [FieldOffset(0)]
        public PROTOCOL_GSM_CT_RESPONSE_T m_response;
    }
}
