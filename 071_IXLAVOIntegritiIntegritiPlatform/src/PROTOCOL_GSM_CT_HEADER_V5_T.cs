using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    // V5 is a completely different header that contains some fixed values and can be mostly ignored. Size is actually number of bytes excluding all LRC and STX/ETX calculations, so no +3.
    [HardwareClass]
    public struct PROTOCOL_GSM_CT_HEADER_V5_T
    {
        public PROTOCOL_GSM_CT_SOURCE_T m_source; // (1)  dir: S!

        /// <summary>
        /// Unlike the older headers, the size excludes every checksum byte, so a 10 byte payload is
        /// sent as 10, not 10 plus the LRC.
        /// </summary>
        public byte m_size_lsb; /* (1) LSB of number of bytes not including m_source, m_size_lsb, m_v5Identifier, m_size_msb and m_LRC. dir: S! */

        /// <summary>
        /// The identifier sits where older headers carry m_type, which lets a reader tell a V5
        /// frame from an earlier one by this byte.
        /// </summary>
        public byte m_v5Identifier; /* (1)  In V5 always PROTOCOL_GSM_CT_V5_IDENTIFIER dir: S! */

        public byte m_size_msb; /* (1) MSB of number of bytes not including m_source, m_size_lsb, m_v5Identifier, m_size_msb and m_LRC. dir: S! */

        public byte m_protocol_version; /* (1)  In V5 always PROTOCOL_GSM_CT_V5_PROTOCOL_VERSION dir: S! */

        /// <summary>
        /// With Pack = 1 this ushort may sit at an odd offset, so it must be read byte-wise rather
        /// than through an aligned load.
        /// </summary>
        public ushort m_sequence_number; /* (2)  In V5 always PROTOCOL_GSM_CT_V5_SEQUENCE_NUMBER dir: S! */

        /// <summary>
        /// The type comes after the fixed fields here, so code that reads the type at the third
        /// byte of a V5 frame gets the identifier instead.
        /// </summary>
        public PROTOCOL_GSM_CT_TYPE_T m_type; // (1) In V5 this is actually the command type.  dir: S!
    }
}
