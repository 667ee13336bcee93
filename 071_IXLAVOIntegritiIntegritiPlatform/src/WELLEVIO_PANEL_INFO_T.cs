using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Panel information reply (012's PanelInfoCommand): start-up and current time, version and build,
    /// file-system version, modules, dongle serial, the panel's serial/name text, language, bundle
    /// distributor and licence, comms-task number, the 16 schedule states and the connections per channel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_PANEL_INFO_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public TSTAMP_T m_start_tstamp;
        public TSTAMP_T m_tstamp;
        public uint m_version;
        public uint m_build;
        public uint m_ffs_version;
        public uint m_nmodules;
        public uint m_dongle_sn;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] m_serial_num;
        public byte m_language;
        public uint m_disty;
        public uint m_license;
        public byte m_ct_number;
        public GLOBAL_STATES_T_wellevio__COMPLEXARRAY_16 m_schema;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public uint[] m_num_chnl_curr_connect;

        /// <summary>
        /// count connection counts from channel index start (zeros while none are set).
        /// </summary>
        // Fields the emulator (006) fills in its panel information reply.
        public PANEL_INFO_FLAGS_T m_flags;
        public byte m_wellevio_session;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public uint[] m_Rx_size;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] m_hware_string;

        public uint[] GetNumChnlCurrConnect(int start, int count)
        {
            return (m_num_chnl_curr_connect ?? new uint[6]).Skip(start).Take(count).ToArray();
        }

        public string hware_string
        {
            get { return CommonCodebase.ConvertFromTerminalString(m_hware_string ?? new byte[0]); }
            set
            {
                byte[] text = CommonCodebase.ConvertToTerminalString(value);
                m_hware_string = new byte[16];
                Array.Copy(text, m_hware_string, Math.Min(text.Length, m_hware_string.Length));
            }
        }

        public void Update_m_serial_num(byte[] serial)
        {
            m_serial_num = new byte[32];
            Array.Copy(serial, m_serial_num, Math.Min(serial.Length, m_serial_num.Length));
        }

        public void Update_m_Rx_size(uint[] sizes)
        {
            m_Rx_size = new uint[6];
            Array.Copy(sizes, m_Rx_size, Math.Min(sizes.Length, m_Rx_size.Length));
        }
    }

    /// <summary>
    /// Flags byte of the panel information reply.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PANEL_INFO_FLAGS_T
    {
        private byte m_byte;

        public bool Pro_been_connected { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
    }

    /// <summary>
    /// 16 global states back to back.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct GLOBAL_STATES_T_wellevio__COMPLEXARRAY_16 : IMatrixComplexArray<GLOBAL_STATES_T>
    {
        private fixed byte _elements[16];

        public int Count
        {
            get { return 16; }
        }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public GLOBAL_STATES_T Get(int index)
        {
            return this[index];
        }

        public void Set(int index, GLOBAL_STATES_T value)
        {
            this[index] = value;
        }

        public IEnumerator<GLOBAL_STATES_T> GetEnumerator()
        {
            for (int i = 0; i < 16; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public GLOBAL_STATES_T this[int index]
        {
            get
            {
                if (index < 0 || index >= 16) throw new ArgumentOutOfRangeException();
                fixed (byte* p = _elements) return (GLOBAL_STATES_T)p[index];
            }
            set
            {
                if (index < 0 || index >= 16) throw new ArgumentOutOfRangeException();
                fixed (byte* p = _elements) p[index] = (byte)value;
            }
        }
    }
}
