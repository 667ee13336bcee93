using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Command payloads of the WELLEVIO protocol that 012 builds and parses and 015/006 send, each starting
    // with the sub-packet header (PayloadMessage<T> drops that header from its payload). Only the fields
    // callers read or write are given; their order and sizes follow the WELLEVIO overheads where those pin
    // them (FAT16: 16-byte FAT16 header + 24 bytes + 976 data = WELLEVIO_MAX, 1016).

    /// <summary>
    /// FAT16 read/write: file size, offset, byte count, the 8.3 path (12 bytes) and up to MAX_FAT16 data bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_FAT16_RW_CMD_T
    {
        public WELLEVIO_FAT16_HDR_T m_header;
        public uint m_total_file_size;
        public uint m_offset;
        public uint m_bytes_to_read_write;
        public fixed byte m_path[WellevioText.PathLength];
        public fixed byte m_data[(int)wellevio__DATAs.MAX_FAT16];

        public string GetPath()
        {
            fixed (byte* p = m_path) return WellevioText.Get(p, WellevioText.PathLength);
        }

        public void SetPath(string path)
        {
            fixed (byte* p = m_path) WellevioText.Set(p, WellevioText.PathLength, path);
        }

        public byte[] GetData(int offset, int count)
        {
            var data = new byte[count];
            fixed (byte* p = m_data)
                for (int i = 0; i < count; i++)
                    data[i] = p[offset + i];
            return data;
        }

        public void SetData(byte[] data)
        {
            fixed (byte* p = m_data)
                for (int i = 0; i < data.Length; i++)
                    p[i] = data[i];
        }
    }

    /// <summary>
    /// FAT16 rename: source and destination 8.3 paths.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_FAT16_RENAME_CMD_T
    {
        public WELLEVIO_FAT16_HDR_T m_header;
        public fixed byte m_source_path[WellevioText.PathLength];
        public fixed byte m_destination_path[WellevioText.PathLength];

        public string GetSourcePath()
        {
            fixed (byte* p = m_source_path) return WellevioText.Get(p, WellevioText.PathLength);
        }

        public void SetSourcePath(string path)
        {
            fixed (byte* p = m_source_path) WellevioText.Set(p, WellevioText.PathLength, path);
        }

        public string GetDestinationPath()
        {
            fixed (byte* p = m_destination_path) return WellevioText.Get(p, WellevioText.PathLength);
        }

        public void SetDestinationPath(string path)
        {
            fixed (byte* p = m_destination_path) WellevioText.Set(p, WellevioText.PathLength, path);
        }
    }

    /// <summary>
    /// One file of a file-details reply: its 8.3 name (empty for an unused slot) and size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    [HardwareClass]
    public struct WELLEVIO_FILE_INFO_T
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = WellevioText.PathLength)]
        public string m_filename;
        public uint m_size;
    }

    /// <summary>
    /// File-details reply: as many file entries as fit in MAX_FAT16 bytes (976 / 16 = 61).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_FAT16_FILES_CMD_T
    {
        public WELLEVIO_FAT16_HDR_T m_header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public WELLEVIO_FILE_INFO_T[] m_file_info;
    }

    /// <summary>
    /// Review-control request (second form): function, review number and time stamp.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_CONTROL2_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_REVIEW_FUNCTION_T m_function;
        public ushort m_number;
        public TSTAMP_T m_tstamp;
        // Fields the emulator (006) reads, as in WELLEVIO_REVIEW_CONTROL_T.
        public WELLEVIO_IRC_FLAGS_T m_irc;
        public uint m_sequence;
    }

    /// <summary>
    /// Request to delete the controller's local records of one record type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_DELETE_LOCALS_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public STRUCT_TYPE_T m_struct_type_to_delete;
    }

    /// <summary>
    /// Authenticated connection request: path, connection flags, server address and port, heartbeat periods.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CONN_REQ_AUTHENTICATE_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_PATH_TYPES_T m_path;
        public ICRF_FLAGS_T m_icrf;
        public uint m_insight_server_address;
        public ushort m_insight_server_port;
        public uint m_panel_heartbeat_period_ms;
        public uint m_insight_heartbeat_period_ms;
    }

    /// <summary>
    /// Access request to the server (AURM): the request's identifier and queue slot, the user and the door.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_AURM_REQUEST_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public uint m_identifier;
        public uint m_queue_index;
        public USERID_T m_user;
        public DOOR_T m_door;
    }

    /// <summary>
    /// The server's reply to an access request: result, identifier and queue slot, user, the user's location
    /// and, with a write command, the user record to store.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_AURM_REPLY_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public byte m_aurm_reply_version;
        public UACCESS_RESULT_T m_access_result;
        public uint m_identifier;
        public uint m_queue_index;
        public USERID_T m_user;
        public LOCATION_RECORD_T m_v1_user_location;
        public WELLEVIO_COMMAND_T m_write_command;
        public WELLEVIO_NORLE_FDATA_T m_write_data;
    }

    /// <summary>
    /// A PIN entered at a reader did not match the user's: the user.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_PIN_MISMATCH_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public USERID_T m_user;
    }

    /// <summary>
    /// Card data presented at a reader (a virtual card read): the module and reader it is read at.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CARD_DATA_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public MOD_TYPES_T m_mod_type;
        public byte m_mod_num;
        public byte m_rdr_num;
    }

    /// <summary>
    /// Reply to card data: the action sequence it answers, the access result and the result of posting it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CARD_DATA_REPLY_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public ushort m_action_seq;
        public UACCESS_RESULT_T m_access_result;
        public byte m_post_result;
    }

    /// <summary>
    /// One record of a write (no run-length coding): the entry size (these 8 bytes plus the data), the entity,
    /// the number of extension blocks after it, the record state, then the record bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_NORLE_FDATA_T
    {
        /// <summary>
        /// Room for the record bytes: WELLEVIO_MAX (1016) less the sub-packet header (8) and this header (8).
        /// </summary>
        public const int MaxData = 1000;

        public ushort m_entry_size;
        public ENTITY_T m_entity;
        public byte m_num_extended;
        public DB_RECORD_STATE_T m_special_state;
        public fixed byte m_data[MaxData];

        public void Update_m_data(byte[] data)
        {
            fixed (byte* p = m_data)
                for (int i = 0; i < MaxData; i++)
                    p[i] = i < data.Length ? data[i] : (byte)0;
        }
    }

    /// <summary>
    /// Fixed-length text fields of the WELLEVIO payloads (terminal encoding, zero padded).
    /// </summary>
    internal static unsafe class WellevioText
    {
        /// <summary>
        /// An 8.3 file name: FAT16 overhead 40 = 16-byte FAT16 header + three counts (12) + this.
        /// </summary>
        public const int PathLength = 12;

        public static string Get(byte* text, int length)
        {
            var bytes = new byte[length];
            for (int i = 0; i < length; i++)
                bytes[i] = text[i];
            return CommonCodebase.ConvertFromTerminalString(bytes);
        }

        public static void Set(byte* text, int length, string value)
        {
            byte[] bytes = CommonCodebase.ConvertToTerminalString(value);
            for (int i = 0; i < length; i++)
                text[i] = i < bytes.Length ? bytes[i] : (byte)0;
        }
    }
}
