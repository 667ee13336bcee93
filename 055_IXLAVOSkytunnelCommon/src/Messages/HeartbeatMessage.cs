/*
 * Defines two device messages that share one way of packing tri-state flags into two 32-bit words.
 * RawFlags0_Enabled marks which bits carry a value, RawFlags0 holds the values, and each bool?
 * property reads or writes one bit of both words. The bool? views are marked JsonIgnore, so JSON
 * carries the flags only as the two integers, next to CommsPath, Rssi or HeartbeatIntervalMs.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Newtonsoft.Json;

namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Carries the health status flags reported by a device.
    /// Sent by the device; the server can respond with a HeartbeatResponseMessage.
    /// </summary>
    public class HeartbeatMessage : DeviceMessage
    {
        #region Private Members

        /// <summary>
        /// DefaultValueHandling.Ignore is set on its property, so the enum's zero value is left out
        /// of JSON, and a missing entry reads back as that same zero.
        /// </summary>
        private DEVICE_INTERFACE _CommsPath;
        /// <summary>
        /// Nullable, so "no reading" is null. The Ignore handling omits only null, so an Rssi of 0
        /// is still written.
        /// </summary>
        private sbyte? _Rssi;
        /// <summary>
        /// Holds the value bits. A bit here counts only where the same bit is also set in
        /// _RawFlags0_Enabled.
        /// </summary>
        private UInt32 _RawFlags0;
        /// <summary>
        /// Presence mask: a set bit n means the flag at bit n was reported, and a clear bit means
        /// unknown, which reads as null.
        /// </summary>
        private UInt32 _RawFlags0_Enabled;

        #endregion

        #region Constructor

        public HeartbeatMessage()
        {
        }

        #endregion

        #region Public Methods

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_HEARTBEAT;
        }

        #endregion

        #region Public Properties
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public DEVICE_INTERFACE CommsPath
        {
            get
            {
                return this._CommsPath;
            }
            set
            {
                this._CommsPath = value;
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public sbyte? Rssi
        {
            get
            {
                return this._Rssi;
            }
            set
            {
                this._Rssi = value;
            }
        }

        /// <summary>
        /// Has no DefaultValueHandling attribute, so the word is written to JSON even when 0.
        /// Setting it directly can leave value bits whose enabled bits are clear, and the views
        /// ignore those bits.
        /// </summary>
        public UInt32 RawFlags0
        {
            get
            {
                return this._RawFlags0;
            }
            set
            {
                this._RawFlags0 = value;
            }
        }

        /// <summary>
        /// Assigning this word as a whole changes which flags read as null. For example, setting it
        /// to 0 makes every view return null while RawFlags0 keeps its bits.
        /// </summary>
        public UInt32 RawFlags0_Enabled
        {
            get
            {
                return this._RawFlags0_Enabled;
            }
            set
            {
                this._RawFlags0_Enabled = value;
            }
        }
        #endregion

                /// <summary>
                /// Bit 0, mask 0x1. The view is null when the enabled bit is clear and otherwise
                /// returns the value bit. Example: Enabled = 0x3 and Raw = 0x1 give vin_supply
                /// true, battery_present false and battery_supply null.
                /// </summary>
                [JsonIgnore]
                public bool? vin_supply
                {
                        get { return (_RawFlags0_Enabled & (1u << 0)) != 0 ? ((_RawFlags0 & (1u << 0)) != 0) : (bool?)null; }
                        set {
                                // A non-null value marks the bit as reported, and null clears it,
                                // which turns the flag back to unknown.
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 0)) : (_RawFlags0_Enabled & ~(1u << 0));
                                // null counts as false here, so clearing a flag also zeroes its
                                // value bit and keeps the value bits inside the enabled mask. Only
                                // bit 0 of each word changes.
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 0)) : (_RawFlags0 & ~(1u << 0));
                        }
                }

                /// <summary>
                /// Bit 1, mask 0x2. Setting false on a fresh message gives Enabled 0x2 and Raw 0,
                /// so the flag then reads false rather than null.
                /// </summary>
                [JsonIgnore]
                public bool? battery_present
                {
                        get { return (_RawFlags0_Enabled & (1u << 1)) != 0 ? ((_RawFlags0 & (1u << 1)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 1)) : (_RawFlags0_Enabled & ~(1u << 1));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 1)) : (_RawFlags0 & ~(1u << 1));
                        }
                }

                /// <summary>
                /// Bit 2, mask 0x4. Setting true and then null returns both words to 0 for this
                /// bit.
                /// </summary>
                [JsonIgnore]
                public bool? battery_supply
                {
                        get { return (_RawFlags0_Enabled & (1u << 2)) != 0 ? ((_RawFlags0 & (1u << 2)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 2)) : (_RawFlags0_Enabled & ~(1u << 2));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 2)) : (_RawFlags0 & ~(1u << 2));
                        }
                }

                /// <summary>
                /// Bit 3, mask 0x8. Reads true only when both words have 0x8 set.
                /// </summary>
                [JsonIgnore]
                public bool? panel_pabx_connected
                {
                        get { return (_RawFlags0_Enabled & (1u << 3)) != 0 ? ((_RawFlags0 & (1u << 3)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 3)) : (_RawFlags0_Enabled & ~(1u << 3));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 3)) : (_RawFlags0 & ~(1u << 3));
                        }
                }

                /// <summary>
                /// Bit 4, mask 0x10. It is tracked apart from panel2_serial_comms at bit 21, and a
                /// write to one leaves the other unchanged.
                /// </summary>
                [JsonIgnore]
                public bool? panel_serial_comms
                {
                        get { return (_RawFlags0_Enabled & (1u << 4)) != 0 ? ((_RawFlags0 & (1u << 4)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 4)) : (_RawFlags0_Enabled & ~(1u << 4));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 4)) : (_RawFlags0 & ~(1u << 4));
                        }
                }

                /// <summary>
                /// Bit 5, mask 0x20. Enabled 0x20 with Raw 0 reads false, and Enabled 0 reads null
                /// whatever Raw holds.
                /// </summary>
                [JsonIgnore]
                public bool? gsm_ok
                {
                        get { return (_RawFlags0_Enabled & (1u << 5)) != 0 ? ((_RawFlags0 & (1u << 5)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 5)) : (_RawFlags0_Enabled & ~(1u << 5));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 5)) : (_RawFlags0 & ~(1u << 5));
                        }
                }

                /// <summary>
                /// Bit 6, mask 0x40. Setting it true after gsm_ok is set true leaves both words at
                /// 0x60.
                /// </summary>
                [JsonIgnore]
                public bool? gsm_registered
                {
                        get { return (_RawFlags0_Enabled & (1u << 6)) != 0 ? ((_RawFlags0 & (1u << 6)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 6)) : (_RawFlags0_Enabled & ~(1u << 6));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 6)) : (_RawFlags0 & ~(1u << 6));
                        }
                }

                /// <summary>
                /// Bit 7, mask 0x80, the top bit of the lowest byte of each word.
                /// </summary>
                [JsonIgnore]
                public bool? ethernet_ok
                {
                        get { return (_RawFlags0_Enabled & (1u << 7)) != 0 ? ((_RawFlags0 & (1u << 7)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 7)) : (_RawFlags0_Enabled & ~(1u << 7));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 7)) : (_RawFlags0 & ~(1u << 7));
                        }
                }

                /// <summary>
                /// Bit 8, mask 0x100, the first flag above the lowest byte, so a word cut to one
                /// byte would lose it.
                /// </summary>
                [JsonIgnore]
                public bool? ethernet_static
                {
                        get { return (_RawFlags0_Enabled & (1u << 8)) != 0 ? ((_RawFlags0 & (1u << 8)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 8)) : (_RawFlags0_Enabled & ~(1u << 8));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 8)) : (_RawFlags0 & ~(1u << 8));
                        }
                }

                /// <summary>
                /// Bit 9, mask 0x200. The setters touch only this bit, so flags set earlier keep
                /// their state.
                /// </summary>
                [JsonIgnore]
                public bool? mip_comms_ethernet
                {
                        get { return (_RawFlags0_Enabled & (1u << 9)) != 0 ? ((_RawFlags0 & (1u << 9)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 9)) : (_RawFlags0_Enabled & ~(1u << 9));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 9)) : (_RawFlags0 & ~(1u << 9));
                        }
                }

                /// <summary>
                /// Bit 10, mask 0x400. With Enabled 0x600 and Raw 0x200 this reads false while
                /// mip_comms_ethernet reads true.
                /// </summary>
                [JsonIgnore]
                public bool? mip_comms_gsm
                {
                        get { return (_RawFlags0_Enabled & (1u << 10)) != 0 ? ((_RawFlags0 & (1u << 10)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 10)) : (_RawFlags0_Enabled & ~(1u << 10));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 10)) : (_RawFlags0 & ~(1u << 10));
                        }
                }

                /// <summary>
                /// Bit 11, mask 0x800. An Enabled word of 0xFFF marks bits 0 through 11, up to this
                /// flag, as reported.
                /// </summary>
                [JsonIgnore]
                public bool? sky_comms_ethernet
                {
                        get { return (_RawFlags0_Enabled & (1u << 11)) != 0 ? ((_RawFlags0 & (1u << 11)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 11)) : (_RawFlags0_Enabled & ~(1u << 11));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 11)) : (_RawFlags0 & ~(1u << 11));
                        }
                }

                /// <summary>
                /// Bit 12, mask 0x1000. Setting it false still adds 0x1000 to Enabled, leaving Raw
                /// clear at that bit.
                /// </summary>
                [JsonIgnore]
                public bool? sky_comms_gsm
                {
                        get { return (_RawFlags0_Enabled & (1u << 12)) != 0 ? ((_RawFlags0 & (1u << 12)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 12)) : (_RawFlags0_Enabled & ~(1u << 12));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 12)) : (_RawFlags0 & ~(1u << 12));
                        }
                }

                /// <summary>
                /// Bit 13, mask 0x2000. With Enabled 0x2000 and Raw 0x2000 this reads true.
                /// </summary>
                [JsonIgnore]
                public bool? shutdown_comms
                {
                        get { return (_RawFlags0_Enabled & (1u << 13)) != 0 ? ((_RawFlags0 & (1u << 13)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 13)) : (_RawFlags0_Enabled & ~(1u << 13));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 13)) : (_RawFlags0 & ~(1u << 13));
                        }
                }

                /// <summary>
                /// Bit 14, mask 0x4000. Setting null removes 0x4000 from both words.
                /// </summary>
                [JsonIgnore]
                public bool? gsm_reset_required
                {
                        get { return (_RawFlags0_Enabled & (1u << 14)) != 0 ? ((_RawFlags0 & (1u << 14)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 14)) : (_RawFlags0_Enabled & ~(1u << 14));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 14)) : (_RawFlags0 & ~(1u << 14));
                        }
                }

                /// <summary>
                /// Bit 15, mask 0x8000, the highest bit of the low 16.
                /// </summary>
                [JsonIgnore]
                public bool? uncommitted_dbase
                {
                        get { return (_RawFlags0_Enabled & (1u << 15)) != 0 ? ((_RawFlags0 & (1u << 15)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 15)) : (_RawFlags0_Enabled & ~(1u << 15));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 15)) : (_RawFlags0 & ~(1u << 15));
                        }
                }

                /// <summary>
                /// Bit 16, mask 0x10000, the lowest bit of the upper half of each word.
                /// </summary>
                [JsonIgnore]
                public bool? sms_for_panel
                {
                        get { return (_RawFlags0_Enabled & (1u << 16)) != 0 ? ((_RawFlags0 & (1u << 16)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 16)) : (_RawFlags0_Enabled & ~(1u << 16));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 16)) : (_RawFlags0 & ~(1u << 16));
                        }
                }

                /// <summary>
                /// Bit 17, mask 0x20000. Enabled 0x30000 with Raw 0x10000 reads false here and true
                /// for sms_for_panel.
                /// </summary>
                [JsonIgnore]
                public bool? sms_for_mip
                {
                        get { return (_RawFlags0_Enabled & (1u << 17)) != 0 ? ((_RawFlags0 & (1u << 17)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 17)) : (_RawFlags0_Enabled & ~(1u << 17));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 17)) : (_RawFlags0 & ~(1u << 17));
                        }
                }

                /// <summary>
                /// Bit 18, mask 0x40000. Like every view, it reads null on a new message because
                /// both words start at 0.
                /// </summary>
                [JsonIgnore]
                public bool? defaulted_dbase
                {
                        get { return (_RawFlags0_Enabled & (1u << 18)) != 0 ? ((_RawFlags0 & (1u << 18)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 18)) : (_RawFlags0_Enabled & ~(1u << 18));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 18)) : (_RawFlags0 & ~(1u << 18));
                        }
                }

                /// <summary>
                /// Bit 19, mask 0x80000. A Raw bit at 0x80000 without the same Enabled bit is
                /// ignored and reads null.
                /// </summary>
                [JsonIgnore]
                public bool? review_running
                {
                        get { return (_RawFlags0_Enabled & (1u << 19)) != 0 ? ((_RawFlags0 & (1u << 19)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 19)) : (_RawFlags0_Enabled & ~(1u << 19));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 19)) : (_RawFlags0 & ~(1u << 19));
                        }
                }

                /// <summary>
                /// Bit 20, mask 0x100000. Setting true ORs 0x100000 into both words.
                /// </summary>
                [JsonIgnore]
                public bool? alternate_gsm_auth
                {
                        get { return (_RawFlags0_Enabled & (1u << 20)) != 0 ? ((_RawFlags0 & (1u << 20)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 20)) : (_RawFlags0_Enabled & ~(1u << 20));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 20)) : (_RawFlags0 & ~(1u << 20));
                        }
                }

                /// <summary>
                /// Bit 21, mask 0x200000, the second serial-comms flag, kept apart from bit 4.
                /// </summary>
                [JsonIgnore]
                public bool? panel2_serial_comms
                {
                        get { return (_RawFlags0_Enabled & (1u << 21)) != 0 ? ((_RawFlags0 & (1u << 21)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 21)) : (_RawFlags0_Enabled & ~(1u << 21));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 21)) : (_RawFlags0 & ~(1u << 21));
                        }
                }

                /// <summary>
                /// Bit 22, mask 0x400000. Setting false clears 0x400000 in Raw but sets it in
                /// Enabled.
                /// </summary>
                [JsonIgnore]
                public bool? reporting_enabled
                {
                        get { return (_RawFlags0_Enabled & (1u << 22)) != 0 ? ((_RawFlags0 & (1u << 22)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 22)) : (_RawFlags0_Enabled & ~(1u << 22));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 22)) : (_RawFlags0 & ~(1u << 22));
                        }
                }

                /// <summary>
                /// Bit 23, mask 0x800000, the top bit of the third byte.
                /// </summary>
                [JsonIgnore]
                public bool? response_heartbeat
                {
                        get { return (_RawFlags0_Enabled & (1u << 23)) != 0 ? ((_RawFlags0 & (1u << 23)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 23)) : (_RawFlags0_Enabled & ~(1u << 23));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 23)) : (_RawFlags0 & ~(1u << 23));
                        }
                }

                /// <summary>
                /// Bit 24, mask 0x1000000, the highest bit with a view here. Bits 25 to 31 have no
                /// property, keep their values through every view write, and can be changed only
                /// through the raw words.
                /// </summary>
                [JsonIgnore]
                public bool? ignore_timestamp
                {
                        get { return (_RawFlags0_Enabled & (1u << 24)) != 0 ? ((_RawFlags0 & (1u << 24)) != 0) : (bool?)null; }
                        set {
                                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 24)) : (_RawFlags0_Enabled & ~(1u << 24));
                                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 24)) : (_RawFlags0 & ~(1u << 24));
                        }
                }
    }

    /// <summary>
    /// Acknowledgement sent by the server back to the device after receiving
    /// the device's HeartbeatMessage.
    /// </summary>
    public class HeartbeatResponseMessage : DeviceMessage
    {
        #region Private Members

        /// <summary>
        /// A plain Int32 with no check, so zero or negative values pass through. It is 0 until set.
        /// </summary>
        private Int32 _HeartbeatIntervalMs;
        private UInt32 _RawFlags0;
        private UInt32 _RawFlags0_Enabled;

        #endregion

        public HeartbeatResponseMessage()
        {
        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_HEARTBEAT_RESPONSE;
        }

        /// <summary>The device's heartbeat interval (ms).</summary>
        public Int32 HeartbeatIntervalMs
        {
            get
            {
                return this._HeartbeatIntervalMs;
            }
            set
            {
                this._HeartbeatIntervalMs = value;
            }
        }

        /// <summary>
        /// These words are separate from HeartbeatMessage's words: bit 0 here is receiver_online,
        /// not vin_supply.
        /// </summary>
        public UInt32 RawFlags0
        {
            get
            {
                return this._RawFlags0;
            }
            set
            {
                this._RawFlags0 = value;
            }
        }

        public UInt32 RawFlags0_Enabled
        {
            get
            {
                return this._RawFlags0_Enabled;
            }
            set
            {
                this._RawFlags0_Enabled = value;
            }
        }

        /// <summary>
        /// Bit 0, mask 0x1, using the same tri-state scheme as HeartbeatMessage. Enabled 0x1 with
        /// Raw 0 reads false, and Enabled 0 reads null.
        /// </summary>
        [JsonIgnore]
        public bool? receiver_online
        {
            get { return (_RawFlags0_Enabled & (1u << 0)) != 0 ? ((_RawFlags0 & (1u << 0)) != 0) : (bool?)null; }
            set {
                _RawFlags0_Enabled = value != null ? (_RawFlags0_Enabled | (1u << 0)) : (_RawFlags0_Enabled & ~(1u << 0));
                _RawFlags0 = (value ?? false) ? (_RawFlags0 | (1u << 0)) : (_RawFlags0 & ~(1u << 0));
            }
        }
    }
}
