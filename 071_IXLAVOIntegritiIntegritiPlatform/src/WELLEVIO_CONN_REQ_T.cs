using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Connect request (012's ConnectionRequest): who connects, why, by which path, the server end
    /// point, heartbeat periods, one port per channel and a port override text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CONN_REQ_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public uint m_signature;
        public DEVICE_INFO_T m_device_info;
        public WELLEVIO_CONNECT_REASONS_T m_reason;
        public WELLEVIO_PATH_TYPES_T m_path;
        public ICRF_FLAGS_T m_icrf;
        public CONN_REQ_FLAGS_T m_flags;
        public uint m_insight_server_address;
        public ushort m_insight_server_port;
        public uint m_insight_heartbeat_period_ms;
        public uint m_panel_heartbeat_period_ms;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public uint[] m_ports;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_port_override;
        // Fields the emulator (006) fills in its connect request.
        public INTEGRITI_SOFTWARE_MODEL_T m_integriti_model;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public uint[] m_Rx_size;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_tel_num;

        public string tel_num
        {
            get { return CommonCodebase.ConvertFromTerminalString(m_tel_num ?? new byte[0]); }
            set
            {
                byte[] text = CommonCodebase.ConvertToTerminalString(value);
                m_tel_num = new byte[32];
                Array.Copy(text, m_tel_num, Math.Min(text.Length, m_tel_num.Length));
            }
        }

        public void Update_m_Rx_size(uint[] sizes)
        {
            m_Rx_size = new uint[6];
            Array.Copy(sizes, m_Rx_size, Math.Min(sizes.Length, m_Rx_size.Length));
        }

        /// <summary>
        /// count port entries from index start (zeros while no ports are set).
        /// </summary>
        public uint[] GetPorts(int start, int count)
        {
            return (m_ports ?? new uint[6]).Skip(start).Take(count).ToArray();
        }

        public string GetPortOverride()
        {
            return CommonCodebase.ConvertFromTerminalString(m_port_override ?? new byte[0]);
        }

        /// <summary>
        /// Stores the text, cut to the field's 32 bytes.
        /// </summary>
        public void SetPortOverride(string value)
        {
            byte[] text = CommonCodebase.ConvertToTerminalString(value);
            m_port_override = new byte[32];
            Array.Copy(text, m_port_override, Math.Min(text.Length, m_port_override.Length));
        }
    }

    /// <summary>
    /// State bits of a connect request.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CONN_REQ_FLAGS_T
    {
        private byte m_byte;

        public bool hmac { get { return Get(0x01); } set { Set(0x01, value); } }
        public bool commission { get { return Get(0x02); } set { Set(0x02, value); } }
        public bool last_attempt { get { return Get(0x04); } set { Set(0x04, value); } }
        public bool Lost_deletes { get { return Get(0x08); } set { Set(0x08, value); } }
        public bool Panel_defaulted { get { return Get(0x10); } set { Set(0x10, value); } }
        public bool Panel_reset { get { return Get(0x20); } set { Set(0x20, value); } }

        private bool Get(byte bit) { return (m_byte & bit) != 0; }
        private void Set(byte bit, bool value) { m_byte = (byte)(value ? m_byte | bit : m_byte & ~bit); }
    }

    /// <summary>
    /// Device information word of a connect request: the hardware model in the low byte, then the
    /// product family (enterprise) and class 5 bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DEVICE_INFO_T
    {
        private uint m_bits;

        public DET_MODEL_T Hware_type { get { return (DET_MODEL_T)(m_bits & 0xFF); } set { m_bits = (m_bits & ~0xFFu) | (byte)value; } }
        public bool Product_family { get { return (m_bits & 0x100) != 0; } set { m_bits = value ? m_bits | 0x100 : m_bits & ~0x100u; } }
        public bool CLASS_5 { get { return (m_bits & 0x200) != 0; } set { m_bits = value ? m_bits | 0x200 : m_bits & ~0x200u; } }

        public override string ToString() { return m_bits.ToString(); }
    }
}
