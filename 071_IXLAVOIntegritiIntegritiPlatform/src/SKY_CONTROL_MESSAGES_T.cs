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
}
