using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;
using IXLAVO.Util;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Heartbeat control payload.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_CONTROL_HEARTBEAT_T
    {
        public SKY_CONTROL_TYPE_T m_type;
        // Heartbeat period in milliseconds.
        public ushort m_time;
    }

    /// <summary>
    /// Status response: control type, response code and a text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    [HardwareClass]
    public struct SKY_CONTROL_STATUS_RESPONSE_T
    {
        public SKY_CONTROL_TYPE_T m_type;
        public SKY_CONTROL_RESPONSE_CODE_TYPE_T m_response_type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)skytunnel__DATAs.SKY_CONTROL_MAX - 2)]
        public string response_text;
    }

    /// <summary>
    /// CRYPT_START2 payload, sent in clear to open a session: the two nonces, the session seed key, and the
    /// local MAC address and the instigator's name, each XOR-masked by the sender.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_CRYPT_START2_T
    {
        public uint m_nonce_rx;
        public uint m_nonce_tx;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)skytunnel__BYTESs.SKY_NUM_KEY)]
        public byte[] m_seed_key;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] m_local_mac_addr_xor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_instigator_identifier_xor;

        public void Update_m_seed_key(byte[] value)
        {
            m_seed_key = Fit(value, (int)skytunnel__BYTESs.SKY_NUM_KEY);
        }

        public void Update_m_local_mac_addr_xor(byte[] value)
        {
            m_local_mac_addr_xor = Fit(value, 6);
        }

        public void Update_m_instigator_identifier_xor(byte[] value)
        {
            m_instigator_identifier_xor = Fit(value, 32);
        }

        public byte[] Serialize()
        {
            return StructConverter.ToBytes(new SKY_CRYPT_START2_T
            {
                m_nonce_rx = m_nonce_rx,
                m_nonce_tx = m_nonce_tx,
                m_seed_key = Fit(m_seed_key, (int)skytunnel__BYTESs.SKY_NUM_KEY),
                m_local_mac_addr_xor = Fit(m_local_mac_addr_xor, 6),
                m_instigator_identifier_xor = Fit(m_instigator_identifier_xor, 32),
            });
        }

        /// <summary>
        /// A copy of the array, cut or zero-filled to the field's size.
        /// </summary>
        private static byte[] Fit(byte[] value, int size)
        {
            var result = new byte[size];
            if (value != null)
                Array.Copy(value, result, Math.Min(size, value.Length));
            return result;
        }
    }

    /// <summary>
    /// Flags a controller gives with its identity.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_INFO_FLAGS_T
    {
        private byte m_byte;

        public bool Reporting_enabled { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
    }

    /// <summary>
    /// IDENT_CONTROLLER payload: control type, protocol version, info flags, serial number, MAC
    /// address, firmware version and build, local IP address and the two nonces (the emulator, 006,
    /// builds its session key from the serial number and MAC address).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct SKY_CONTROL_IDENT_CONTROLLER_T
    {
        public SKY_CONTROL_TYPE_T m_type;
        public byte m_protocol_version;
        public SKY_INFO_FLAGS_T m_info_flags;
        public fixed byte m_serial_no[8];
        public fixed byte m_mac_addr[6];
        public uint m_version;
        public uint m_build;
        public uint m_local_ip;
        public uint m_nonce_rx;
        public uint m_nonce_tx;

        public void Update_m_serial_no(byte[] value)
        {
            fixed (byte* p = m_serial_no)
            {
                for (int i = 0; i < 8; i++)
                {
                    p[i] = i < value.Length ? value[i] : (byte)0;
                }
            }
        }

        public byte[] Clone_m_serial_no(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_serial_no)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }

        public byte[] Clone_m_mac_addr(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_mac_addr)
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
    /// CONNECT_RESPONSE payload: control type and response code (the emulator, 006, answers a
    /// connect request with it).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_CONTROL_CONNECT_RESPONSE_T
    {
        public SKY_CONTROL_TYPE_T m_type;
        public byte m_response_code;
    }

    /// <summary>
    /// IDENT_ETHERNET_INTERFACE payload: control type, local IP address, gateway and subnet, MAC
    /// address and serial number (the emulator, 006, sends it after the handshake).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct SKY_CONTROL_IDENT_ETHERNET_INTERFACE_T
    {
        public SKY_CONTROL_TYPE_T m_type;
        public uint m_local_ip;
        public uint m_local_gateway_ip;
        public uint m_local_subnet;
        public fixed byte m_local_mac_addr[6];
        public fixed byte m_serial_num[8];

        public void Update_m_local_mac_addr(byte[] value)
        {
            fixed (byte* p = m_local_mac_addr)
            {
                for (int i = 0; i < 6; i++)
                {
                    p[i] = i < value.Length ? value[i] : (byte)0;
                }
            }
        }

        public void Update_m_serial_num(byte[] value)
        {
            fixed (byte* p = m_serial_num)
            {
                for (int i = 0; i < 8; i++)
                {
                    p[i] = i < value.Length ? value[i] : (byte)0;
                }
            }
        }
    }
}
