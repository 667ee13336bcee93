using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Field types of the programming records that 031's read and write handlers name. Where a caller names
    // the bits of an option byte, they follow in the order the read handler lists them; where callers
    // reach a field only through their call proxies, it is a plain option run (FLAGS8/16/32_T) wide enough
    // for the bits the proxies set. No caller pins a bit position, so none is claimed beyond that order.

    /// <summary>
    /// A run of 8 option bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FLAGS8_T
    {
        public byte m_value;

        public byte Value { get { return m_value; } set { m_value = value; } }

        public static implicit operator FLAGS8_T(byte value) { return new FLAGS8_T { m_value = value }; }

        public static FLAGS8_T operator |(FLAGS8_T a, byte b) { a.m_value |= b; return a; }
        public bool Flag0 { get { return (m_value & (1u << 0)) != 0; } set { m_value = (byte)(value ? m_value | (1u << 0) : m_value & ~(1u << 0)); } }
        public bool Flag1 { get { return (m_value & (1u << 1)) != 0; } set { m_value = (byte)(value ? m_value | (1u << 1) : m_value & ~(1u << 1)); } }
        public bool Flag2 { get { return (m_value & (1u << 2)) != 0; } set { m_value = (byte)(value ? m_value | (1u << 2) : m_value & ~(1u << 2)); } }
        public bool Flag3 { get { return (m_value & (1u << 3)) != 0; } set { m_value = (byte)(value ? m_value | (1u << 3) : m_value & ~(1u << 3)); } }
        public bool Flag4 { get { return (m_value & (1u << 4)) != 0; } set { m_value = (byte)(value ? m_value | (1u << 4) : m_value & ~(1u << 4)); } }
        public bool Flag5 { get { return (m_value & (1u << 5)) != 0; } set { m_value = (byte)(value ? m_value | (1u << 5) : m_value & ~(1u << 5)); } }
        public bool Flag6 { get { return (m_value & (1u << 6)) != 0; } set { m_value = (byte)(value ? m_value | (1u << 6) : m_value & ~(1u << 6)); } }
        public bool Flag7 { get { return (m_value & (1u << 7)) != 0; } set { m_value = (byte)(value ? m_value | (1u << 7) : m_value & ~(1u << 7)); } }

        // Low and high nibble (general and area flags of an access rule).
        public byte Flags1 { get { return (byte)(m_value & 0x0F); } set { m_value = (byte)((m_value & 0xF0) | (value & 0x0F)); } }
        public byte Flags2 { get { return (byte)(m_value >> 4); } set { m_value = (byte)((m_value & 0x0F) | ((value & 0x0F) << 4)); } }
        // Credential types 1-6 of an alternate credential mode (bits 0-5).
        public bool Type1 { get { return Flag0; } set { Flag0 = value; } }
        public bool Type2 { get { return Flag1; } set { Flag1 = value; } }
        public bool Type3 { get { return Flag2; } set { Flag2 = value; } }
        public bool Type4 { get { return Flag3; } set { Flag3 = value; } }
        public bool Type5 { get { return Flag4; } set { Flag4 = value; } }
        public bool Type6 { get { return Flag5; } set { Flag5 = value; } }
    }

    /// <summary>
    /// A run of 16 option bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FLAGS16_T
    {
        public ushort m_value;

        public ushort Value { get { return m_value; } set { m_value = value; } }

        public static implicit operator FLAGS16_T(byte value) { return new FLAGS16_T { m_value = value }; }

        public static FLAGS16_T operator |(FLAGS16_T a, byte b) { a.m_value |= b; return a; }
        public bool Flag0 { get { return (m_value & (1u << 0)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 0) : m_value & ~(1u << 0)); } }
        public bool Flag1 { get { return (m_value & (1u << 1)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 1) : m_value & ~(1u << 1)); } }
        public bool Flag2 { get { return (m_value & (1u << 2)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 2) : m_value & ~(1u << 2)); } }
        public bool Flag3 { get { return (m_value & (1u << 3)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 3) : m_value & ~(1u << 3)); } }
        public bool Flag4 { get { return (m_value & (1u << 4)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 4) : m_value & ~(1u << 4)); } }
        public bool Flag5 { get { return (m_value & (1u << 5)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 5) : m_value & ~(1u << 5)); } }
        public bool Flag6 { get { return (m_value & (1u << 6)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 6) : m_value & ~(1u << 6)); } }
        public bool Flag7 { get { return (m_value & (1u << 7)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 7) : m_value & ~(1u << 7)); } }
        public bool Flag8 { get { return (m_value & (1u << 8)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 8) : m_value & ~(1u << 8)); } }
        public bool Flag9 { get { return (m_value & (1u << 9)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 9) : m_value & ~(1u << 9)); } }
        public bool Flag10 { get { return (m_value & (1u << 10)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 10) : m_value & ~(1u << 10)); } }
        public bool Flag11 { get { return (m_value & (1u << 11)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 11) : m_value & ~(1u << 11)); } }
        public bool Flag12 { get { return (m_value & (1u << 12)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 12) : m_value & ~(1u << 12)); } }
        public bool Flag13 { get { return (m_value & (1u << 13)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 13) : m_value & ~(1u << 13)); } }
        public bool Flag14 { get { return (m_value & (1u << 14)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 14) : m_value & ~(1u << 14)); } }
        public bool Flag15 { get { return (m_value & (1u << 15)) != 0; } set { m_value = (ushort)(value ? m_value | (1u << 15) : m_value & ~(1u << 15)); } }
    }

    /// <summary>
    /// A run of 32 option bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FLAGS32_T
    {
        public uint m_value;

        public uint Value { get { return m_value; } set { m_value = value; } }

        public static implicit operator FLAGS32_T(byte value) { return new FLAGS32_T { m_value = value }; }

        public static FLAGS32_T operator |(FLAGS32_T a, byte b) { a.m_value |= b; return a; }
        public bool Flag0 { get { return (m_value & (1u << 0)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 0) : m_value & ~(1u << 0)); } }
        public bool Flag1 { get { return (m_value & (1u << 1)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 1) : m_value & ~(1u << 1)); } }
        public bool Flag2 { get { return (m_value & (1u << 2)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 2) : m_value & ~(1u << 2)); } }
        public bool Flag3 { get { return (m_value & (1u << 3)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 3) : m_value & ~(1u << 3)); } }
        public bool Flag4 { get { return (m_value & (1u << 4)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 4) : m_value & ~(1u << 4)); } }
        public bool Flag5 { get { return (m_value & (1u << 5)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 5) : m_value & ~(1u << 5)); } }
        public bool Flag6 { get { return (m_value & (1u << 6)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 6) : m_value & ~(1u << 6)); } }
        public bool Flag7 { get { return (m_value & (1u << 7)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 7) : m_value & ~(1u << 7)); } }
        public bool Flag8 { get { return (m_value & (1u << 8)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 8) : m_value & ~(1u << 8)); } }
        public bool Flag9 { get { return (m_value & (1u << 9)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 9) : m_value & ~(1u << 9)); } }
        public bool Flag10 { get { return (m_value & (1u << 10)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 10) : m_value & ~(1u << 10)); } }
        public bool Flag11 { get { return (m_value & (1u << 11)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 11) : m_value & ~(1u << 11)); } }
        public bool Flag12 { get { return (m_value & (1u << 12)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 12) : m_value & ~(1u << 12)); } }
        public bool Flag13 { get { return (m_value & (1u << 13)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 13) : m_value & ~(1u << 13)); } }
        public bool Flag14 { get { return (m_value & (1u << 14)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 14) : m_value & ~(1u << 14)); } }
        public bool Flag15 { get { return (m_value & (1u << 15)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 15) : m_value & ~(1u << 15)); } }
        public bool Flag16 { get { return (m_value & (1u << 16)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 16) : m_value & ~(1u << 16)); } }
        public bool Flag17 { get { return (m_value & (1u << 17)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 17) : m_value & ~(1u << 17)); } }
        public bool Flag18 { get { return (m_value & (1u << 18)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 18) : m_value & ~(1u << 18)); } }
        public bool Flag19 { get { return (m_value & (1u << 19)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 19) : m_value & ~(1u << 19)); } }
        public bool Flag20 { get { return (m_value & (1u << 20)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 20) : m_value & ~(1u << 20)); } }
        public bool Flag21 { get { return (m_value & (1u << 21)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 21) : m_value & ~(1u << 21)); } }
        public bool Flag22 { get { return (m_value & (1u << 22)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 22) : m_value & ~(1u << 22)); } }
        public bool Flag23 { get { return (m_value & (1u << 23)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 23) : m_value & ~(1u << 23)); } }
        public bool Flag24 { get { return (m_value & (1u << 24)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 24) : m_value & ~(1u << 24)); } }
        public bool Flag25 { get { return (m_value & (1u << 25)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 25) : m_value & ~(1u << 25)); } }
        public bool Flag26 { get { return (m_value & (1u << 26)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 26) : m_value & ~(1u << 26)); } }
        public bool Flag27 { get { return (m_value & (1u << 27)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 27) : m_value & ~(1u << 27)); } }
        public bool Flag28 { get { return (m_value & (1u << 28)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 28) : m_value & ~(1u << 28)); } }
        public bool Flag29 { get { return (m_value & (1u << 29)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 29) : m_value & ~(1u << 29)); } }
        public bool Flag30 { get { return (m_value & (1u << 30)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 30) : m_value & ~(1u << 30)); } }
        public bool Flag31 { get { return (m_value & (1u << 31)) != 0; } set { m_value = (uint)(value ? m_value | (1u << 31) : m_value & ~(1u << 31)); } }

        // The four bytes, low first (a door type's flags).
        public byte Flags1 { get { return (byte)m_value; } set { m_value = (m_value & 0xFFFFFF00u) | value; } }
        public byte Flags2 { get { return (byte)(m_value >> 8); } set { m_value = (m_value & 0xFFFF00FFu) | ((uint)value << 8); } }
        public byte Flags3 { get { return (byte)(m_value >> 16); } set { m_value = (m_value & 0xFF00FFFFu) | ((uint)value << 16); } }
        public byte Flags4 { get { return (byte)(m_value >> 24); } set { m_value = (m_value & 0x00FFFFFFu) | ((uint)value << 24); } }
    }

    /// <summary>
    /// A 16-bit value read and written whole (times in seconds, minutes or 100 ms).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WORD_VALUE_T
    {
        public ushort m_value;
        public ushort Value { get { return m_value; } set { m_value = value; } }
        public override string ToString() { return m_value.ToString(); }
    }

    /// <summary>
    /// An area entry or exit option byte (a menu group's enter/exit rights, an access rule's area flags).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AREA_FLAGS_T
    {
        public FLAGS8_T m_bits;
    }

    /// <summary>
    /// Which extra credential types a door or lift type accepts, and how many lead.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALT_CREDENTIAL_MODE_T
    {
        public byte m_extra_cred_types;
        public FLAGS8_T m_cred_type_bitmap;
    }

    /// <summary>
    /// The entry or exit rule of a door or lift type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ACCESS_RULE_T
    {
        public FLAGS8_T m_general_flags;
        public AREA_FLAGS_T m_area_flags;
        public ACCESS_PASSBACK_T m_passback_mode;
        public ACCESS_BUTTON_T m_button_mode;
        public ACCESS_MODE_T m_credential_mode;
        public ALT_CREDENTIAL_MODE_T m_alt_credential_mode;
    }

    /// <summary>
    /// Daylight-saving settings of the general program.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DAYLIGHT_SAVINGS_T
    {
        public BYTE_VALUE_T m_delta;
        public BYTE_VALUE_T m_offset;
        public RTC_MONTHS_T m_start_month;
        public SUNDAY_T m_start_sunday;
        public RTC_MONTHS_T m_end_month;
        public SUNDAY_T m_end_sunday;
    }

    /// <summary>
    /// Peer-to-peer settings of the general program: IPv4 address, port, options, time delta and IPv6 address.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct P2P_PROG_T
    {
        public uint m_ip_address;
        public ushort m_port_num;
        public P2P_FLAGS_T m_flags;
        public ushort m_time_delta;
        private fixed byte m_ipv6_address[16];

        public byte[] GetIpv6Address(int start, int length)
        {
            var result = new byte[length];
            fixed (byte* p = m_ipv6_address) for (int i = 0; i < length; i++) result[i] = p[start + i];
            return result;
        }
    }

    /// <summary>
    /// One SkyTunnel TCP destination: address, port and DNS record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_TCP_T
    {
        public uint m_address;
        public int m_port;
        public DNS_RECORD_T m_dns_record;
    }

    /// <summary>
    /// SkyTunnel settings of the general program: four TCP destinations, the name, options and online input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct SKY_PROG_T
    {
        public SKY_TCP_T m_tcp1;
        public SKY_TCP_T m_tcp2;
        public SKY_TCP_T m_tcp3;
        public SKY_TCP_T m_tcp4;
        private fixed byte m_name[RecordName.Length];
        public FLAGS8_T m_flags;
        public INPUT_T m_sky_online_input;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    /// <summary>
    /// A process group's option bytes; the read handler's names are views of the bytes in order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PGF_FLAGS_T
    {
        public byte m_flags, m_flags2, m_flags3, m_flags4, m_flags5, m_flags6, m_flags7, m_flags8, m_flags9, m_flags10, m_flags11, m_flags12;

        public byte ProcessGroupNumber { get { return m_flags; } }
        public byte FailsafeCommunicationDuration { get { return m_flags2; } }
        public byte HoldUpDuration { get { return m_flags3; } }
        public byte DuressCodeForcePinDuration { get { return m_flags4; } }
        public byte PostResetAbuseMessageInhibitLifeTime { get { return m_flags5; } }
        public byte PsuLowValueFilter { get { return m_flags6; } }
        public byte PsuHighValueFilter { get { return m_flags7; } }
        public byte PsuCriticalLowValueFilter { get { return m_flags8; } }
        public byte BatteryLowValueFilter { get { return m_flags9; } }
        public byte BatteryCriticalLowValueFilter { get { return m_flags10; } }
        public byte AmbientTemperatureLowValueFilter { get { return m_flags11; } }
        public byte AmbientTemperatureHighValueFilter { get { return m_flags12; } }
    }

    /// <summary>
    /// A process group's output delay bytes (the read handler's names are views of them in order).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PCF_FLAGS_T
    {
        public byte m_flags, m_flags2, m_flags3, m_flags4;

        public byte PagerGroupDelay { get { return m_flags; } }
        public byte OutputChangingDelay { get { return m_flags2; } }
        public byte AutomationOutputSwingerDelay { get { return m_flags3; } }
        public byte PreAlarmOutputSwingerDelay { get { return m_flags4; } }
    }

    /// <summary>
    /// A process group's single-swinger filter bytes (read-handler names are views of them in order).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SSF_FLAGS_T
    {
        public byte m_flags, m_flags2, m_flags3;

        public byte SingleSwingerInputsFilter { get { return m_flags; } }
        public byte SingleSwingerInputsFilter24H { get { return m_flags2; } }
        public byte SingleSwingerEntryFilter24H { get { return m_flags3; } }
    }

    /// <summary>
    /// A card format's site parameters: algorithm, total bits, and the offset and width of the site, user and issue fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CARD_SITE_PARAM_T
    {
        public ALGORITHM_TABLE_T m_algorithm;
        public byte m_total_bits;
        public byte m_site_offset;
        public byte m_num_site_bits;
        public byte m_user_offset;
        public byte m_num_user_bits;
        public byte m_issue_offset;
        public byte m_num_issue_bits;
    }

    /// <summary>
    /// Options common to a module's OSDP readers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct OSDP_READER_COMMON_T
    {
        public OSDP_OPTIONS_T m_options;
    }

    /// <summary>
    /// Generic download parameters of a door (six bytes) and its relock mode.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_GDP_T
    {
        public byte Parameter0, Parameter1, Parameter2, Parameter3, Parameter4, Parameter5;
        public DOOR_RELOCK_T Relock;
    }

    /// <summary>
    /// An area's arming options (m_amf).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AMF_FLAGS_T
    {
        private byte m_bits;

        public bool SplitAccessCode { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool AutoArm { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool DualRedWarned { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool UserArmingDevice { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
    }
    /// <summary>
    /// Where an area may be armed or disarmed from (m_arf).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ARF_FLAGS_T
    {
        private byte m_bits;

        public bool FromKeypad { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool FromDevices { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool FromOperators { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool FromFobs { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
        public bool FromScheduleControl { get { return (m_bits & (1u << 4)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 4) : m_bits & ~(1u << 4)); } }
        public bool FromMobile { get { return (m_bits & (1u << 5)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 5) : m_bits & ~(1u << 5)); } }
        public bool DisarmFromOperators { get { return (m_bits & (1u << 6)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 6) : m_bits & ~(1u << 6)); } }
        public bool DisarmFromDevices { get { return (m_bits & (1u << 7)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 7) : m_bits & ~(1u << 7)); } }
    }
    /// <summary>
    /// An area's arm timer options (m_atf).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ATF_FLAGS_T
    {
        private byte m_bits;

        public bool Enabled { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool Warn { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
    }
    /// <summary>
    /// When an area verifies (m_avf).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AVF_FLAGS_T
    {
        private byte m_bits;

        public bool OnEntry { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool OnExit { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool OnArm { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool OnDisarm { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
        public bool OnAlarm { get { return (m_bits & (1u << 4)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 4) : m_bits & ~(1u << 4)); } }
        public bool OnTamper { get { return (m_bits & (1u << 5)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 5) : m_bits & ~(1u << 5)); } }
    }
    /// <summary>
    /// Peer-to-peer options.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct P2P_FLAGS_T
    {
        private byte m_bits;

        public bool EnableP2P { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool UseDhcp { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool P2PRestart { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool SecureDhcp { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
    }
    /// <summary>
    /// Controller module options (m_cm_flags); the proxies set further bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CM_FLAGS_T
    {
        private ushort m_bits;

        public bool APBNoShunt { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool CLS9Out { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool LancomReaders { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool PortSharingEnabled { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
        public bool S321DisableBadge { get { return (m_bits & (1u << 4)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 4) : m_bits & ~(1u << 4)); } }
        public bool S321DisableSerrac { get { return (m_bits & (1u << 5)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 5) : m_bits & ~(1u << 5)); } }
        public bool WiegandHexNotBCD { get { return (m_bits & (1u << 6)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 6) : m_bits & ~(1u << 6)); } }
    }
    /// <summary>
    /// OSDP reader options; the proxies set further bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct OSDP_OPTIONS_T
    {
        private ushort m_bits;

        public bool Option2HzPolling { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool OptionInstall { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool OptionHigherComsSec { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool OptionRejectProd { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
        public bool OptionAdditional { get { return (m_bits & (1u << 4)) != 0; } set { m_bits = (ushort)(value ? m_bits | (1u << 4) : m_bits & ~(1u << 4)); } }
        public OSDP_CRYPT_T Crypt { get { return (OSDP_CRYPT_T)((m_bits >> 5) & 0x7); } set { m_bits = (ushort)((m_bits & ~(0x7u << 5)) | ((uint)((byte)value & 0x7) << 5)); } }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ACTION_T_dbstruc__COMPLEXARRAY_8 : IMatrixComplexArray<ACTION_T>
    {
        private ACTION_T element0;
        private ACTION_T element1;
        private ACTION_T element2;
        private ACTION_T element3;
        private ACTION_T element4;
        private ACTION_T element5;
        private ACTION_T element6;
        private ACTION_T element7;

        public int Count { get { return 8; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public ACTION_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    case 4: return element4;
                    case 5: return element5;
                    case 6: return element6;
                    case 7: return element7;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    case 4: element4 = value; break;
                    case 5: element5 = value; break;
                    case 6: element6 = value; break;
                    case 7: element7 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<ACTION_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
            yield return element4;
            yield return element5;
            yield return element6;
            yield return element7;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ACTION_T_dbstruc__COMPLEXARRAY_4 : IMatrixComplexArray<ACTION_T>
    {
        private ACTION_T element0;
        private ACTION_T element1;
        private ACTION_T element2;
        private ACTION_T element3;

        public int Count { get { return 4; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public ACTION_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<ACTION_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ZONE_STATES_T_dbstruc__COMPLEXARRAY_8 : IMatrixComplexArray<ZONE_STATES_T>
    {
        private ZONE_STATES_T element0;
        private ZONE_STATES_T element1;
        private ZONE_STATES_T element2;
        private ZONE_STATES_T element3;
        private ZONE_STATES_T element4;
        private ZONE_STATES_T element5;
        private ZONE_STATES_T element6;
        private ZONE_STATES_T element7;

        public int Count { get { return 8; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public ZONE_STATES_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    case 4: return element4;
                    case 5: return element5;
                    case 6: return element6;
                    case 7: return element7;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    case 4: element4 = value; break;
                    case 5: element5 = value; break;
                    case 6: element6 = value; break;
                    case 7: element7 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<ZONE_STATES_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
            yield return element4;
            yield return element5;
            yield return element6;
            yield return element7;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct byte_dbstruc__COMPLEXARRAY_8 : IMatrixComplexArray<byte>
    {
        private byte element0;
        private byte element1;
        private byte element2;
        private byte element3;
        private byte element4;
        private byte element5;
        private byte element6;
        private byte element7;

        public int Count { get { return 8; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public byte this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    case 4: return element4;
                    case 5: return element5;
                    case 6: return element6;
                    case 7: return element7;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    case 4: element4 = value; break;
                    case 5: element5 = value; break;
                    case 6: element6 = value; break;
                    case 7: element7 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<byte> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
            yield return element4;
            yield return element5;
            yield return element6;
            yield return element7;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EXT_READER_PROG_T_modprog__COMPLEXARRAY_8 : IMatrixComplexArray<EXT_READER_PROG_T>
    {
        private EXT_READER_PROG_T element0;
        private EXT_READER_PROG_T element1;
        private EXT_READER_PROG_T element2;
        private EXT_READER_PROG_T element3;
        private EXT_READER_PROG_T element4;
        private EXT_READER_PROG_T element5;
        private EXT_READER_PROG_T element6;
        private EXT_READER_PROG_T element7;

        public int Count { get { return 8; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public EXT_READER_PROG_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    case 4: return element4;
                    case 5: return element5;
                    case 6: return element6;
                    case 7: return element7;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    case 4: element4 = value; break;
                    case 5: element5 = value; break;
                    case 6: element6 = value; break;
                    case 7: element7 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<EXT_READER_PROG_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
            yield return element4;
            yield return element5;
            yield return element6;
            yield return element7;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LIFT_PROG_T_modprog__COMPLEXARRAY_4 : IMatrixComplexArray<LIFT_PROG_T>
    {
        private LIFT_PROG_T element0;
        private LIFT_PROG_T element1;
        private LIFT_PROG_T element2;
        private LIFT_PROG_T element3;

        public int Count { get { return 4; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public LIFT_PROG_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<LIFT_PROG_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ACCESS_OFFLINE_FLAGS_T_modprog__COMPLEXARRAY_4 : IMatrixComplexArray<ACCESS_OFFLINE_FLAGS_T>
    {
        private ACCESS_OFFLINE_FLAGS_T element0;
        private ACCESS_OFFLINE_FLAGS_T element1;
        private ACCESS_OFFLINE_FLAGS_T element2;
        private ACCESS_OFFLINE_FLAGS_T element3;

        public int Count { get { return 4; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public ACCESS_OFFLINE_FLAGS_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<ACCESS_OFFLINE_FLAGS_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RDR_T_modprog__COMPLEXARRAY_2 : IMatrixComplexArray<RDR_T>
    {
        private RDR_T element0;
        private RDR_T element1;

        public int Count { get { return 2; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public RDR_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<RDR_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DOOR_PROG_T_modprog__COMPLEXARRAY_2 : IMatrixComplexArray<DOOR_PROG_T>
    {
        private DOOR_PROG_T element0;
        private DOOR_PROG_T element1;

        public int Count { get { return 2; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public DOOR_PROG_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<DOOR_PROG_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DOOR_DEVICE_MAP_T_modprog__COMPLEXARRAY_2 : IMatrixComplexArray<DOOR_DEVICE_MAP_T>
    {
        private DOOR_DEVICE_MAP_T element0;
        private DOOR_DEVICE_MAP_T element1;

        public int Count { get { return 2; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public DOOR_DEVICE_MAP_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<DOOR_DEVICE_MAP_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    /// <summary>
    /// A reader's offline access options (one byte per offline setting).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ACCESS_OFFLINE_FLAGS_T
    {
        public FLAGS8_T m_flags;
    }

    /// <summary>
    /// A bit list of up to 256 record slots (slot n is bit n % 8 of byte n / 8), as 031 syncs an area,
    /// door, lift, floor or holiday list with its entities.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct LIST_T
    {
        private fixed byte m_bits[32];

        public bool IsSet(byte slot)
        {
            fixed (byte* p = m_bits) return (p[slot >> 3] & (1 << (slot & 7))) != 0;
        }

        public void Set(byte slot, bool value)
        {
            fixed (byte* p = m_bits)
            {
                if (value) p[slot >> 3] |= (byte)(1 << (slot & 7));
                else p[slot >> 3] &= (byte)~(1 << (slot & 7));
            }
        }
    }

    /// <summary>
    /// Kind of an extended user record. 031 writes its permission and credential records as
    /// USER_DATA_SYS_USERP and reads them back as EXT_USER_QPAIR, so both name the one kind.
    /// </summary>
    public enum EXT_USER_TYPE_T : byte
    {
        EXT_USER_QPAIR = 1,
        USER_DATA_SYS_USERP = EXT_USER_QPAIR,
    }

    /// <summary>
    /// A credential's type; 031 accepts 0 to 4 from the controller. Only the Wiegand card is named by a caller.
    /// </summary>
    public enum CRED_TYPE_T : byte
    {
        CRED_TYPE_WIE = 0,
    }

    /// <summary>
    /// The permission pairs and first credential of an extended user record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EUSER_QP_T
    {
        public QPAIR_T_dbstruc__COMPLEXARRAY_12 m_qpair;
        public CREDENTIAL_T m_credential;
        public byte m_qual_start;
        public uint m_qualifications;
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct EUSER_DATA_T
    {
        [FieldOffset(0)] public EUSER_QP_T m_euser_qp;
    }

    /// <summary>
    /// A credential's data (a card's data so far).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct CREDENTIAL_DATA_T
    {
        [FieldOffset(0)] public CARD_CREDENTIAL_T m_card;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CARD_CREDENTIAL_T
    {
        public CARD_DATA_T m_card_data;
    }

    /// <summary>
    /// The 12 bytes of a card's data, set and read whole.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct CARD_DATA_GENERIC_T
    {
        private fixed byte m_data[12];

        public void SetBytes(byte[] data)
        {
            fixed (byte* p = m_data) for (int i = 0; i < 12; i++) p[i] = i < data.Length ? data[i] : (byte)0;
        }

        public byte[] GetBytes(int offset, int count)
        {
            var result = new byte[count];
            fixed (byte* p = m_data) for (int i = 0; i < count; i++) result[i] = p[offset + i];
            return result;
        }
    }

    /// <summary>
    /// A lift program's options (no caller names a bit).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LIFTP_FLAGS_T
    {
        public FLAGS8_T m_flags;
    }

    /// <summary>
    /// A door program's options: the whole byte (Dpg) and the bits 031 names.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DPG_FLAGS_T
    {
        private byte m_bits;

        public byte Dpg { get { return m_bits; } set { m_bits = value; } }
        public bool AreaDoor { get { return (m_bits & 0x01) != 0; } set { m_bits = (byte)(value ? m_bits | 0x01 : m_bits & ~0x01); } }
        public bool Perimeter { get { return (m_bits & 0x02) != 0; } set { m_bits = (byte)(value ? m_bits | 0x02 : m_bits & ~0x02); } }
        public bool Dre { get { return (m_bits & 0x04) != 0; } set { m_bits = (byte)(value ? m_bits | 0x04 : m_bits & ~0x04); } }
    }

    /// <summary>
    /// An aux output's relays and outputs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AUX_OUTPUTS_T
    {
        public byte Relays;
        public byte Outputs;
    }

    /// <summary>
    /// A lift car's options.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LIFT_OPTIONS_T
    {
        private byte m_bits;

        public bool DisableSerialOutputsOnLostComms { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool EnableOtisInput { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool EnableAllFloors { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool EnableAntiPassback { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
        public bool RemoveAccessAfterFloorVisit { get { return (m_bits & (1u << 4)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 4) : m_bits & ~(1u << 4)); } }
        public bool EnableInternalKeypad { get { return (m_bits & (1u << 5)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 5) : m_bits & ~(1u << 5)); } }
    }

    /// <summary>
    /// A holiday's options; the proxies set further bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct HOLIDAY_FLAGS_T
    {
        private byte m_bits;

        public bool Enabled { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool Approved { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct byte_dbstruc__COMPLEXARRAY_10 : IMatrixComplexArray<byte>
    {
        private byte element0;
        private byte element1;
        private byte element2;
        private byte element3;
        private byte element4;
        private byte element5;
        private byte element6;
        private byte element7;
        private byte element8;
        private byte element9;

        public int Count { get { return 10; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public byte this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    case 4: return element4;
                    case 5: return element5;
                    case 6: return element6;
                    case 7: return element7;
                    case 8: return element8;
                    case 9: return element9;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    case 4: element4 = value; break;
                    case 5: element5 = value; break;
                    case 6: element6 = value; break;
                    case 7: element7 = value; break;
                    case 8: element8 = value; break;
                    case 9: element9 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<byte> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
            yield return element4;
            yield return element5;
            yield return element6;
            yield return element7;
            yield return element8;
            yield return element9;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    /// <summary>
    /// What an extended reader shows of its area's status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct READER_AREA_STATUS_T
    {
        private byte m_bits;

        public bool m_armed { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool m_use_alt { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool m_entry_delay { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool m_use_alarms { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
        public bool m_use_troubles { get { return (m_bits & (1u << 4)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 4) : m_bits & ~(1u << 4)); } }
        public bool m_exit_delay { get { return (m_bits & (1u << 5)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 5) : m_bits & ~(1u << 5)); } }
        public bool m_alarm_silence { get { return (m_bits & (1u << 6)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 6) : m_bits & ~(1u << 6)); } }
    }

    /// <summary>
    /// A reader's serial number as the Sifer readers hold it (ASCII, zero padded).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct SIFER_SERIAL_T
    {
        private fixed byte m_text[16];

        public string FromSiferString()
        {
            var bytes = new byte[16];
            fixed (byte* p = m_text) for (int i = 0; i < 16; i++) bytes[i] = p[i];
            return System.Text.Encoding.ASCII.GetString(bytes).TrimEnd('\0');
        }
    }

    /// <summary>
    /// Status programming of an IR or mobile-access (Sifer) reader.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SIFER_STAT_PROG_T
    {
        public SIFER_SERIAL_T m_serial_number;
        public byte m_volume;
        public byte m_max_ind_level;
        public IR_COLOUR_T m_bg_colour0;
        public IR_COLOUR_T m_bg_colour1;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct OSDP_STAT_PROG_T
    {
        public IR_COLOUR_T m_bg_colour;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct INTEGO_STAT_PROG_T
    {
        public byte m_device_addr;
        public byte m_gateway_node;
    }

    /// <summary>
    /// An extended reader's status programming, one form per reader kind.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct READER_STAT_PROG_T
    {
        [FieldOffset(0)] public OSDP_STAT_PROG_T m_gen_osdp;
        [FieldOffset(0)] public SIFER_STAT_PROG_T m_irreader;
        [FieldOffset(0)] public SIFER_STAT_PROG_T m_mob_access;
        [FieldOffset(0)] public INTEGO_STAT_PROG_T m_intego;
    }

    // An extended reader's feedback and idle display modes; 031 converts them by name, no caller names a value.
    public enum READER_FEEDBACK_MODE_T : byte { }
    public enum READER_IDLE_DISPLAY_T : byte { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OPERATOR_T_dbstruc__COMPLEXARRAY_8 : IMatrixComplexArray<OPERATOR_T>
    {
        private OPERATOR_T element0;
        private OPERATOR_T element1;
        private OPERATOR_T element2;
        private OPERATOR_T element3;
        private OPERATOR_T element4;
        private OPERATOR_T element5;
        private OPERATOR_T element6;
        private OPERATOR_T element7;

        public int Count { get { return 8; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public OPERATOR_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    case 4: return element4;
                    case 5: return element5;
                    case 6: return element6;
                    case 7: return element7;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    case 4: element4 = value; break;
                    case 5: element5 = value; break;
                    case 6: element6 = value; break;
                    case 7: element7 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<OPERATOR_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
            yield return element4;
            yield return element5;
            yield return element6;
            yield return element7;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CENTITY_OPERATOR_T_dbstruc__COMPLEXARRAY_8 : IMatrixComplexArray<CENTITY_OPERATOR_T>
    {
        private CENTITY_OPERATOR_T element0;
        private CENTITY_OPERATOR_T element1;
        private CENTITY_OPERATOR_T element2;
        private CENTITY_OPERATOR_T element3;
        private CENTITY_OPERATOR_T element4;
        private CENTITY_OPERATOR_T element5;
        private CENTITY_OPERATOR_T element6;
        private CENTITY_OPERATOR_T element7;

        public int Count { get { return 8; } }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public CENTITY_OPERATOR_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    case 4: return element4;
                    case 5: return element5;
                    case 6: return element6;
                    case 7: return element7;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    case 4: element4 = value; break;
                    case 5: element5 = value; break;
                    case 6: element6 = value; break;
                    case 7: element7 = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }

        public IEnumerator<CENTITY_OPERATOR_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
            yield return element4;
            yield return element5;
            yield return element6;
            yield return element7;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }


    /// <summary>
    /// Kind of a macro record; 031's macro reader stops at UNDEFINED. No caller pins the numbers beyond that order.
    /// </summary>
    public enum MACRO_TYPES : byte
    {
        UNDEFINED = 0,
        HEADER = 1,
        MAPPING = 2,
        STATEMENT = 3,
    }

    /// <summary>
    /// Kind of a macro statement record, in the order of 019's MacroStatement.StatementType
    /// (action, action if, goto, pause, label, set, wait, modify action); MAP (a placeholder) follows.
    /// </summary>
    public enum STATEMENT_TYPES : byte
    {
        STATEMENT_TYPE_ACT = 0,
        STATEMENT_TYPE_ACT_IF = 1,
        STATEMENT_TYPE_GOTO = 2,
        STATEMENT_TYPE_PAUSE = 3,
        STATEMENT_TYPE_LABEL = 4,
        STATEMENT_TYPE_SET = 5,
        STATEMENT_TYPE_WAIT = 6,
        STATEMENT_TYPE_ACT_MODIFY = 7,
        STATEMENT_TYPE_MAP = 8,
    }

    /// <summary>A macro record's kind and, for a statement, its statement kind.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MACRO_FLAGS_T
    {
        public byte m_type;
        public byte m_statement;
    }

    /// <summary>The 24-byte macro name, written through its first element.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 24)]
    [HardwareClass]
    public struct MACRO_NAME_T
    {
        public byte FixedElementField;
    }

    /// <summary>A macro header's options (bit 0 an empty header, bit 1 fail on condition check).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MACRO_HEADER_FLAGS_T
    {
        private byte m_bits;
        public bool IsEmpty { get { return (m_bits & 0x01) != 0; } set { m_bits = (byte)(value ? m_bits | 0x01 : m_bits & ~0x01); } }
        public bool TryCheck { get { return (m_bits & 0x02) != 0; } set { m_bits = (byte)(value ? m_bits | 0x02 : m_bits & ~0x02); } }
    }

    /// <summary>The record that starts (or, with IsEmpty, ends) a macro.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct HEADER_MACRO_T
    {
        public PROCEDURE_T m_procedure;
        public MACRO_HEADER_FLAGS_T m_flags;
        public ushort m_statements;
        public ushort m_mappings;
        public byte m_block_no;
        public MACRO_NAME_T m_name;

        public byte[] GetName(int offset, int count)
        {
            var result = new byte[count];
            fixed (byte* p = &m_name.FixedElementField) for (int i = 0; i < count; i++) result[i] = p[offset + i];
            return result;
        }
    }

    /// <summary>A macro mapping record (031 does not read mappings).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MAPPING_MACRO_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)] [HardwareClass] public struct ACTION_STATE_T { public ACTION_T m_action; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] [HardwareClass] public struct ACTION_IF_STATE_T { public ACTION_T m_action; public EXPRESSION_T m_expres; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] [HardwareClass] public struct PAUSE_STATE_T { public ACTION_T m_action; public EXPRESSION_T m_expres; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] [HardwareClass] public struct SET_STATE_T { public ENTITY_T m_entity; public EXPRESSION_T m_expres; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MODIFY_ACTION_STATE_T
    {
        public ACTION_T m_action;
        public ENTITY_T m_entity1;
        public ENTITY_T m_entity2;
        public ENTITY_T m_entity3;
        public ENTITY_T m_entity4;
    }

    /// <summary>A label statement: the 16-byte label and a 44-byte comment.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct LABEL_STATE_T
    {
        public fixed byte m_name[16];
        public fixed byte m_comment[44];

        public byte[] GetLabel(int offset, int count)
        {
            var result = new byte[count];
            fixed (byte* p = m_name) for (int i = 0; i < count; i++) result[i] = p[offset + i];
            return result;
        }

        public byte[] GetComment(int offset, int count)
        {
            var result = new byte[count];
            fixed (byte* p = m_comment) for (int i = 0; i < count; i++) result[i] = p[offset + i];
            return result;
        }
    }

    /// <summary>A macro statement record, one form per statement kind.</summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct STATEMENT_MACRO_T
    {
        [FieldOffset(0)] public ACTION_STATE_T m_act;
        [FieldOffset(0)] public ACTION_IF_STATE_T m_act_if;
        [FieldOffset(0)] public MODIFY_ACTION_STATE_T m_modify_action;
        [FieldOffset(0)] public GOTO_STATE_T m_gotos;
        [FieldOffset(0)] public PAUSE_STATE_T m_pause;
        [FieldOffset(0)] public SET_STATE_T m_set;
        [FieldOffset(0)] public LABEL_STATE_T m_label;
        [FieldOffset(0)] public WAIT_STATE_T m_wait;
    }

    /// <summary>A macro record's data: header, mapping or statement.</summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct MACRO_DATA_T
    {
        [FieldOffset(0)] public HEADER_MACRO_T m_header;
        [FieldOffset(0)] public MAPPING_MACRO_T m_mapping;
        [FieldOffset(0)] public STATEMENT_MACRO_T m_statement;
    }

    /// <summary>
    /// Options of an automation point: bits 0-3 the flags, bits 4-7 the pulse width (no caller pins the layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AUTOP_COMMON_FLAGS_T
    {
        private byte m_bits;

        public byte Flags { get { return (byte)(m_bits & 0x0F); } }
        public byte PulseWidthMs { get { return (byte)(m_bits >> 4); } }

        /// <summary>Sets the given flag bits (031 sets the follow and resend options one after the other).</summary>
        public void SetFlags(AUTOP_FLAGS_T flags) { m_bits |= (byte)((byte)flags & 0x0F); }
    }

    /// <summary>The part every automation protocol form starts with.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct BMS_COMMON_T
    {
        public BMS_PROTOCOL_T m_type;
        public ACTION_T m_action;
        public AUTOP_COMMON_FLAGS_T m_flags;
        public ENTITY_T m_mapped_entity;
        public ENTITY_T m_qualify_entity;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct BMS_RAWP_T
    {
        public BMS_COMMON_T m_common;
    }

    // C-Bus application codes. No caller pins a number.
    public enum CBUS_APPLICATION_T : byte
    {
        CBUS_APPLICATION_CUSTOM = 1,
        CBUS_APPLICATION_LIGHTING = 2,
        // 031's automation reader: the enable application is the custom form.
        Enable = CBUS_APPLICATION_CUSTOM,
        Lighting = CBUS_APPLICATION_LIGHTING,
    }

    /// <summary>A C-Bus custom application: code and two 8-byte custom blocks.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct CBUS_CUSTOM_T
    {
        public CBUS_APPLICATION_T m_type;
        public byte m_custom_app_code;
        private fixed byte m_custom1[8];
        private fixed byte m_custom2[8];

        public byte[] GetCustom1() { var r = new byte[8]; fixed (byte* p = m_custom1) for (int i = 0; i < 8; i++) r[i] = p[i]; return r; }
        public byte[] GetCustom2() { var r = new byte[8]; fixed (byte* p = m_custom2) for (int i = 0; i < 8; i++) r[i] = p[i]; return r; }
        public void SetCustom1(byte[] data) { fixed (byte* p = m_custom1) for (int i = 0; i < 8; i++) p[i] = i < data.Length ? data[i] : (byte)0; }
        public void SetCustom2(byte[] data) { fixed (byte* p = m_custom2) for (int i = 0; i < 8; i++) p[i] = i < data.Length ? data[i] : (byte)0; }
    }

    /// <summary>A C-Bus lighting application: group, assert and deassert commands, levels and ramps.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CBUS_LIGHTING_PROG_T
    {
        public CBUS_APPLICATION_T m_type;
        public byte m_custom_app_code;
        public byte m_group;
        public CBUS_LIGHTING_T m_assert_command;
        public byte m_assert_ramp_level;
        public CBUS_LIGHTING_RAMP_T m_assert_ramp_rate;
        public CBUS_LIGHTING_T m_deassert_command;
        public byte m_deassert_ramp_level;
        public CBUS_LIGHTING_RAMP_T m_deassert_ramp_rate;
        public byte m_ramp_threshold;
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct CBUS_DATA_T
    {
        [FieldOffset(0)] public CBUS_CUSTOM_T m_custom;
        [FieldOffset(0)] public CBUS_LIGHTING_PROG_T m_lighting;
    }

    /// <summary>
    /// A C-Bus point: the common part, four port/delta bytes (read and written as an array) and the application.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct CBUSP_T
    {
        public BMS_COMMON_T m_common;
        private fixed byte m_port[4];
        public CBUS_DATA_T m_cbus_data;

        public byte[] ToArray(int offset, int count) { var r = new byte[count]; fixed (byte* p = m_port) for (int i = 0; i < count; i++) r[i] = p[offset + i]; return r; }
        public void CopyBytes(byte[] data) { fixed (byte* p = m_port) for (int i = 0; i < 4 && i < data.Length; i++) p[i] = data[i]; }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct INTREPIDP_T
    {
        public BMS_COMMON_T m_common;
        public byte m_module_id;
        public ushort m_starting_input;
        public ushort m_ending_input;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MODBUSP_T
    {
        public BMS_COMMON_T m_common;
        public MODBUS_ENTITY_T m_type;
        public MODBUS_VM_MAP_T m_vm_entity_type;
        public byte m_address;
        public ushort m_data_address;
        public byte m_num_points;
        public byte m_state_bit;
    }

    /// <summary>A Honeywell serial point's option byte, read and written whole.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct HONEYWELL_FLAGS_T
    {
        private byte m_value;
        public byte GetValue() { return m_value; }
        public void SetValue(byte value) { m_value = value; }
    }

    /// <summary>A Honeywell serial point: the common part, a 16-byte serial command, options and zone.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct HONEYWELL_SERIALP_T
    {
        public BMS_COMMON_T m_common;
        private fixed byte m_command[16];
        public HONEYWELL_FLAGS_T m_flags;
        public ushort m_zone_number;

        public sbyte[] ConvertToSbyteArray() { var r = new sbyte[16]; fixed (byte* p = m_command) for (int i = 0; i < 16; i++) r[i] = (sbyte)p[i]; return r; }
        public void CopyBytes(sbyte[] data) { fixed (byte* p = m_command) for (int i = 0; i < 16; i++) p[i] = i < data.Length ? (byte)data[i] : (byte)0; }
    }
    /// <summary>
    /// A schedule's options (set through 031's call proxies; no caller names a bit).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SCHED_FLAGS_T
    {
        private byte m_bits;

        public bool Flag0 { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool Flag1 { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool Flag2 { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool Flag3 { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
        public bool Flag4 { get { return (m_bits & (1u << 4)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 4) : m_bits & ~(1u << 4)); } }
        public bool Flag5 { get { return (m_bits & (1u << 5)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 5) : m_bits & ~(1u << 5)); } }
        public bool Flag6 { get { return (m_bits & (1u << 6)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 6) : m_bits & ~(1u << 6)); } }
        public bool Flag7 { get { return (m_bits & (1u << 7)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 7) : m_bits & ~(1u << 7)); } }
    }

    /// <summary>
    /// A time in seconds held in 16 bits (shown as hours, minutes and seconds); 031's expander writer
    /// passes a holdoff through it and stores the raw value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct U16_HH_MM_SS_SEC
    {
        public ushort m_value;
    }

    /// <summary>
    /// A graphic terminal's broadcast display options (set through 031's call proxies; no caller names a bit).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GT_STATUS_FLAGS_T
    {
        public FLAGS8_T m_flags;
    }

    // An OSDP reader's encryption mode; 031 converts it by name, no caller names a value.
    public enum OSDP_CRYPT_T : byte { }
    /// <summary>
    /// The test-report days of the general program, as 031's reader reads them bit by bit (Flag0 is bit 0) and its writer assigns a DAY_FLAGS_T.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DAY_FLAGS_BITS_T
    {
        private byte m_bits;

        public bool Flag0 { get { return (m_bits & (1u << 0)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 0) : m_bits & ~(1u << 0)); } }
        public bool Flag1 { get { return (m_bits & (1u << 1)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 1) : m_bits & ~(1u << 1)); } }
        public bool Flag2 { get { return (m_bits & (1u << 2)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 2) : m_bits & ~(1u << 2)); } }
        public bool Flag3 { get { return (m_bits & (1u << 3)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 3) : m_bits & ~(1u << 3)); } }
        public bool Flag4 { get { return (m_bits & (1u << 4)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 4) : m_bits & ~(1u << 4)); } }
        public bool Flag5 { get { return (m_bits & (1u << 5)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 5) : m_bits & ~(1u << 5)); } }
        public bool Flag6 { get { return (m_bits & (1u << 6)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 6) : m_bits & ~(1u << 6)); } }
        public bool Flag7 { get { return (m_bits & (1u << 7)) != 0; } set { m_bits = (byte)(value ? m_bits | (1u << 7) : m_bits & ~(1u << 7)); } }
    
        public static implicit operator DAY_FLAGS_BITS_T(DAY_FLAGS_T days) { return new DAY_FLAGS_BITS_T { m_bits = (byte)days }; }
        public static implicit operator DAY_FLAGS_T(DAY_FLAGS_BITS_T days) { return (DAY_FLAGS_T)days.m_bits; }
    }
}
