using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Packet layouts of the WELLEVIO protocol, from the 012 code that reads and writes them.

    /// <summary>
    /// Packet header: the outer half (8 bytes: packet type, encryption, sender model, packet size,
    /// padding) and the session half (8 bytes: nonce, version, path, sub-packet count, flags).
    /// 012's PacketHeader and SessionHeader each copy their 8 bytes in and out of this struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_PKT_HDR_T
    {
        public TCPIR_PKT_TYPE_T m_ibf;
        public WELLEVIO_CRYPT_TYPES_T m_cryption;
        public INTEGRITI_SOFTWARE_MODEL_T m_integriti_model;
        [SpareBit]
        private byte _1;
        public ushort m_size;
        public byte m_padding;
        [SpareBit]
        private byte _2;

        public uint m_nonce;
        public byte m_version;
        public WELLEVIO_PATH_TYPES_T m_path;
        public byte m_num_subpkts;
        /// <summary>
        /// Session flags; bit 0: the new MAC is used.
        /// </summary>
        public byte m_ihf;
    }

    /// <summary>
    /// Flags byte of a sub-packet header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct IC_FLAGS_T
    {
        private byte m_byte;

        public bool Req_get
        {
            get { return Get(0x01); }
            set { Set(0x01, value); }
        }

        public bool Req_put
        {
            get { return Get(0x02); }
            set { Set(0x02, value); }
        }

        public bool IsAckRequired
        {
            get { return Get(0x04); }
            set { Set(0x04, value); }
        }

        public bool IsEncrypted
        {
            get { return Get(0x08); }
            set { Set(0x08, value); }
        }

        private bool Get(byte bit)
        {
            return (m_byte & bit) != 0;
        }

        private void Set(byte bit, bool value)
        {
            m_byte = (byte)(value ? m_byte | bit : m_byte & ~bit);
        }
    }

    /// <summary>
    /// Sub-packet header, 8 bytes (SubPacket accepts sizes from 8, the header alone). Every command
    /// struct starts with it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_SUBPKT_HDR_T
    {
        public ushort m_sequence;
        public ushort m_size;
        public WELLEVIO_COMMAND_T m_command;
        public IC_FLAGS_T m_icf;
        public WELLEVIO_CHANNEL_TYPES_T m_channel;
    }

    /// <summary>
    /// Time stamp, 6 bytes: a 40-bit big-endian count of milliseconds since 2010-01-01 UTC, then the
    /// time-zone byte (offset in quarter hours + 48; its top bit carries bit 40 of the count).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct TSTAMP_T
    {
        public fixed byte m_tick[5];
        public byte m_timezone;

        public void SetArrayValue(byte[] value)
        {
            Update_m_tick(value);
        }

        public void Update_m_tick(byte[] value)
        {
            fixed (byte* p = m_tick)
            {
                for (int i = 0; i < 5 && i < value.Length; i++)
                {
                    p[i] = value[i];
                }
            }
        }

        public byte[] Clone_m_tick(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_tick)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Set-time command: the time stamp and three switches.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_SET_TIME_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public TSTAMP_T m_tstamp;
        [MarshalAs(UnmanagedType.U1)]
        public bool m_setDLSO;
        [MarshalAs(UnmanagedType.U1)]
        public bool m_setIRCconfig;
        [MarshalAs(UnmanagedType.U1)]
        public bool m_setThisIRCrestart;
    }

    /// <summary>
    /// Channel-status reply: buffer sizes, sequence places, error and the header it answers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CSTATUS_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public uint m_status;
        public uint m_size;
        public uint m_remaining;
        public ushort m_place_rxseq;
        public ushort m_place_txseq;
        public ushort m_process_seq;
        public WELLEVIO_SUB_ERRORS_T m_error;
        [SpareBit]
        private byte _1;
        public WELLEVIO_SUBPKT_HDR_T m_rx_hdr;
    }

    /// <summary>
    /// Miscellaneous control command: its kind and (in a reply) the result.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_MISC_CONTROL_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_MISC_CONTROL_TYPE m_type;
        public WELLEVIO_MISC_RESULT m_result;
    }
}
