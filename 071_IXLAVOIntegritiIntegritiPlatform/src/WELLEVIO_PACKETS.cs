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
        public IHF_FLAGS_T m_ihf;
    }

    /// <summary>
    /// Flags byte of the session header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct IHF_FLAGS_T
    {
        private byte m_byte;

        public bool UseNewMac
        {
            get { return (m_byte & 0x01) != 0; }
            set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); }
        }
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
    /// A sub-packet: its header, then the data (records padded to 16 bytes and ended by 0x80, at most 1024 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_SUBPKT_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_sub_hdr;
        public fixed byte m_data[1024];

        public void Update_m_data(byte[] value)
        {
            fixed (byte* p = m_data)
            {
                for (int i = 0; i < 1024 && i < value.Length; i++)
                {
                    p[i] = value[i];
                }
            }
        }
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
        public byte m_current_osdp_addr;
    }

    // Layouts below: names and types from the 012 properties that read and write each field; each
    // command starts with the sub-packet header, as 012 strips HeaderSize bytes to get the payload.
    // Field order and widths beyond that are not pinned down by any caller.

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_ASTATUS_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public ushort m_action_seq;
        public ACTION_PRESULT_T m_status;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CONTROL_STATUS_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_STATUS_MODE_T m_mode;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CONTROL_RFINFO_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public MODULE_T m_module;
        public byte m_state;
    }

    /// <summary>
    /// One directory record (read at an offset from a directory listing, without a header).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_DIRECTORY_T
    {
        public STRUCT_TYPE_T m_file;
        public byte m_type;
        public byte m_dirty;
        public ushort m_version;
        public ushort m_length;
        public uint m_nrecords;
    }

    /// <summary>
    /// Directory command: the sub-packet header, then the directory records (the server reads the
    /// payload as a run of WELLEVIO_DIRECTORY_T; the emulator fills up to 83 per command).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_DIRECTORY_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_DIRECTORY_ARRAY_T m_directory;
    }

    /// <summary>
    /// The 83 directory records of a directory command, kept as their bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct WELLEVIO_DIRECTORY_ARRAY_T
    {
        public const int COUNT = 83;
        private const int RECORD_SIZE = 11;

        private fixed byte m_data[COUNT * RECORD_SIZE];

        public WELLEVIO_DIRECTORY_T this[int index]
        {
            get
            {
                byte[] bytes = new byte[RECORD_SIZE];
                fixed (byte* p = m_data) Marshal.Copy((IntPtr)(p + index * RECORD_SIZE), bytes, 0, RECORD_SIZE);
                return CommonCodebase.FromBytes<WELLEVIO_DIRECTORY_T>(bytes);
            }
            set
            {
                byte[] bytes = CommonCodebase.ToBytes(value);
                fixed (byte* p = m_data) Marshal.Copy(bytes, 0, (IntPtr)(p + index * RECORD_SIZE), RECORD_SIZE);
            }
        }
    }

    /// <summary>
    /// Address and port of a server.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_LB_TARGET_T
    {
        public uint m_target_address;
        public ushort m_target_port;
    }

    /// <summary>
    /// Load-balancer connection status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_LB_CS_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_LB_CS_STATUS_T m_cs_status;
        public WELLEVIO_LB_CS_FLAGS_T m_lbcsf;
        public byte m_remaining_cooldown_min;
        public WELLEVIO_LB_TARGET_T m_target_server;
    }

    /// <summary>
    /// Bits of WELLEVIO_RCHANNEL_T.m_flags_to_clear.
    /// </summary>
    [Flags]
    public enum WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T : byte
    {
        WELLEVIO_RC_CLEAR_MONITORED_POINTS = 0x01,
        WELLEVIO_RC_CLEAR_CONTROLLER = 0x02,
        // Flags the emulator (006) clears in its read-channel reply.
        WELLEVIO_RC_CLEAR_LOST_DELETES = 0x04,
        WELLEVIO_RC_CLEAR_PANEL_DEFAULTED = 0x08,
        WELLEVIO_RC_CLEAR_PANEL_RESET = 0x10,
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_RCHANNEL_FLAGS_T
    {
        private WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T m_bits;

        public bool GetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T bit)
        {
            return (m_bits & bit) != 0;
        }

        public void SetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T bit, bool value)
        {
            m_bits = value ? m_bits | bit : m_bits & ~bit;
        }

        public bool Lost_deletes { get { return GetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_LOST_DELETES); } set { SetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_LOST_DELETES, value); } }
        public bool Panel_defaulted { get { return GetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_PANEL_DEFAULTED); } set { SetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_PANEL_DEFAULTED, value); } }
        public bool Panel_reset { get { return GetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_PANEL_RESET); } set { SetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_PANEL_RESET, value); } }
    }

    /// <summary>
    /// Read-channel request.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_RCHANNEL_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_RCHANNEL_TYPE_T m_type;
        public WELLEVIO_RCHANNEL_FLAGS_T m_flags_to_clear;
        public uint m_low_version;
        public uint m_db_version;
        public STRUCT_TYPE_T m_dirty_file;
    }

    /// <summary>
    /// Review-control flags: enable, and the three review kinds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_IRC_FLAGS_T
    {
        private byte m_byte;

        public bool enable { get { return (m_byte & 0x01) != 0; } set { Set(0x01, value); } }
        public bool irc { get { return (m_byte & 0x02) != 0; } set { Set(0x02, value); } }
        public bool ird { get { return (m_byte & 0x04) != 0; } set { Set(0x04, value); } }
        public bool ira { get { return (m_byte & 0x08) != 0; } set { Set(0x08, value); } }
        public bool Text_mode { get { return (m_byte & 0x10) != 0; } set { Set(0x10, value); } }

        private void Set(byte bit, bool value)
        {
            m_byte = (byte)(value ? m_byte | bit : m_byte & ~bit);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_CONTROL_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_REVIEW_FUNCTION_T m_function;
        public WELLEVIO_IRC_FLAGS_T m_irc;
        public uint m_sequence;
        public TSTAMP_T m_tstamp;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_SIM_WRITE_STATUS_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public SIM_WRITE_STATUS_T m_status;
        public SIM_WRITE_ERR_CODE_T m_error;
    }

    /// <summary>
    /// SIM licence write: a 16-byte licence after the header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_WRITE_SIM_LICENSE_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public fixed byte m_license[16];

        public byte[] SubArray(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_license)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }

        /// <summary>
        /// Copies value to the start of the licence and clears the rest.
        /// </summary>
        public void Populate(byte[] value)
        {
            fixed (byte* p = m_license)
            {
                for (int i = 0; i < 16; i++)
                {
                    p[i] = i < value.Length ? value[i] : (byte)0;
                }
            }
        }
    }

    /// <summary>
    /// Write-channel status reply.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_WCHANNEL_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public GEN_RET_T m_error;
        public byte m_error_item_index;
        public uint m_ack_sequence;
        public uint m_fail_sequence;
        public uint m_flash_db_version;
        public uint m_last_ok_db_version;
        public GL_CLASH_T m_collision_data;
        public ushort m_item_number;
    }

    /// <summary>
    /// Header of every FAT16 command, after the sub-packet header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_FAT16_HDR_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_FAT16_FUNCTION_T m_function;
        public DRIVES_T m_drive;
        public byte m_identifier;
        public WELLEVIO_FAT16_STATUS_T m_return_status;
        public ushort m_return_seq;
        public ushort m_written_blocks;
    }

    /// <summary>
    /// One drive of a drive-status reply.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_DRIVE_INFO_T
    {
        public WELLEVIO_DRIVE_STATUS_T m_drive_status;
        public uint m_drive_size;
    }

    /// <summary>
    /// Drive-status reply: one entry per drive (MAX.DRIVES = 9).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_FAT16_DRIVES_CMD_T
    {
        public WELLEVIO_FAT16_HDR_T m_header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public WELLEVIO_DRIVE_INFO_T[] m_drive_info;
    }

    /// <summary>
    /// Firmware update command; m_connect_info says where the controller reconnects afterwards.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_UPDATE_CONNECT_T
    {
        public WELLEVIO_PATH_TYPES_T m_path;
        public ICRF_FLAGS_T m_icrf;
        public uint m_insight_server_address;
        public ushort m_insight_server_port;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_UPDATE_FWARE_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_UPDATE_FUNCTION_T m_function;
        public DRIVES_T m_drive;
        public WELLEVIO_UPDATE_STATUS_T m_update_status;
        public WELLEVIO_FAT16_STATUS_T m_fat_status;
        public ushort m_reply_sequence;
        public WELLEVIO_UPDATE_CONNECT_T m_connect_info;
        // The firmware file's 8.3 name and the update's identifier (012's FileName and Id).
        public fixed byte m_filename[13];
        public fixed byte m_id[16];

        public byte[] Clone_m_filename(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_filename)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }

        public void Update_m_filename(byte[] value)
        {
            fixed (byte* p = m_filename)
            {
                for (int i = 0; i < 13; i++)
                {
                    p[i] = i < value.Length ? value[i] : (byte)0;
                }
            }
        }

        public byte[] Clone_m_id(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_id)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }

        public void Update_m_id(byte[] value)
        {
            fixed (byte* p = m_id)
            {
                for (int i = 0; i < 16; i++)
                {
                    p[i] = i < value.Length ? value[i] : (byte)0;
                }
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_UPDATE_MOD_FWARE_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public DRIVES_T m_drive;
        public MOD_TYPES_T m_mod_type;
        public PERIPH_DEV_TYPE_T m_unibus_type;
        public WELLEVIO_MOD_FWARE_RESULT_T m_result;
        // The firmware file's 8.3 name and up to 16 module numbers (0 in the first: all modules).
        public fixed byte m_filename[13];
        public fixed byte m_modules[16];

        public byte[] Clone_m_filename(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_filename)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }

        public void Update_m_filename(byte[] value)
        {
            fixed (byte* p = m_filename)
            {
                for (int i = 0; i < 13; i++)
                {
                    p[i] = i < value.Length ? value[i] : (byte)0;
                }
            }
        }

        public byte[] Clone_m_modules(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_modules)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }

        public void Update_m_modules(byte[] value)
        {
            fixed (byte* p = m_modules)
            {
                for (int i = 0; i < 16; i++)
                {
                    p[i] = i < value.Length ? value[i] : (byte)0;
                }
            }
        }
    }

    /// <summary>
    /// Connection flags of a connection request: TCP, IPv6, panel-initiated, automatic.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ICRF_FLAGS_T
    {
        private byte m_byte;

        public bool tcp { get { return (m_byte & 0x01) != 0; } set { Set(0x01, value); } }
        public bool ipv6 { get { return (m_byte & 0x02) != 0; } set { Set(0x02, value); } }
        public bool panel { get { return (m_byte & 0x04) != 0; } set { Set(0x04, value); } }
        public bool auto { get { return (m_byte & 0x08) != 0; } set { Set(0x08, value); } }
        public bool Enable_aurm { get { return (m_byte & 0x10) != 0; } set { Set(0x10, value); } }
        public bool Erase_ct { get { return (m_byte & 0x20) != 0; } set { Set(0x20, value); } }
        public bool Permanent { get { return (m_byte & 0x40) != 0; } set { Set(0x40, value); } }
        public bool Reconnect { get { return (m_byte & 0x80) != 0; } set { Set(0x80, value); } }

        private void Set(byte bit, bool value)
        {
            m_byte = (byte)(value ? m_byte | bit : m_byte & ~bit);
        }
    }

    /// <summary>
    /// Big-status entry of one SIM licence.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_SIM_BIG_STATUS_T
    {
        public byte m_type;
        public byte m_license_index;
        public uint m_license_num;
        public ushort m_time_remaining;
        public fixed byte m_key[16];
        public fixed byte m_tag[5];

        public byte[] Clone_m_key(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_key)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }

        public void Update_m_key(byte[] value)
        {
            fixed (byte* p = m_key)
            {
                for (int i = 0; i < 16 && i < value.Length; i++)
                {
                    p[i] = value[i];
                }
            }
        }

        public byte[] Clone_m_tag(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_tag)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }

        public void Update_m_tag(byte[] value)
        {
            fixed (byte* p = m_tag)
            {
                for (int i = 0; i < 5 && i < value.Length; i++)
                {
                    p[i] = value[i];
                }
            }
        }
    }
}
