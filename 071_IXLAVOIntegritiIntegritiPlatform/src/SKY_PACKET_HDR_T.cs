using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Kind of payload a Skytunnel packet carries. Names that stand twice are one value.
    /// </summary>
    public enum SKY_PACKET_PAYLOAD_T : byte
    {
        SKY_PAYLOAD_CONTROL,
        SKY_PAYLOAD_MESSAGE,
        SKY_PAYLOAD_XML,
        SKY_PACKET_PAYLOAD_HTTP,
        SKY_PACKET_PAYLOAD_NETWORK,
        SKY_PAYLOAD_WELLEVIO,
        SKY_PACKET_PAYLOAD_SKY_CRYPT_START2,
        STATUS_RESPONSE,

        SKY_CONTROL = SKY_PAYLOAD_CONTROL,
        PACKET_CONTROL = SKY_PAYLOAD_CONTROL,
        SKY_MESSAGE = SKY_PAYLOAD_MESSAGE,
        SKY_PACKET_PAYLOAD_WELLEVIO = SKY_PAYLOAD_WELLEVIO,
        PACKET_RESPONSE = STATUS_RESPONSE,
    }

    /// <summary>
    /// Flags byte of the packet header: bits 0-3 the padding (0..15) added to reach a multiple of 16,
    /// bit 6 a serial-number extension block follows, bit 7 the payload is encrypted (and ends in a CRC).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_PACKET_FLAGS_T
    {
        private byte m_byte;

        public byte Padding
        {
            get { return (byte)(m_byte & 0x0F); }
            set { m_byte = (byte)((m_byte & 0xF0) | (value & 0x0F)); }
        }

        public bool HasPacketExtension
        {
            get { return (m_byte & 0x40) != 0; }
            set { m_byte = (byte)(value ? m_byte | 0x40 : m_byte & ~0x40); }
        }

        public bool Encrypted
        {
            get { return (m_byte & 0x80) != 0; }
            set { m_byte = (byte)(value ? m_byte | 0x80 : m_byte & ~0x80); }
        }
    }

    /// <summary>
    /// The 4-byte packet header (SKY_PACKET_HDR): payload kind, flags and the whole packet size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_PACKET_HDR_T
    {
        public SKY_PACKET_PAYLOAD_T m_type;
        public SKY_PACKET_FLAGS_T m_flags;
        public ushort m_size;
    }
}
