/*
 * Wraps a WELLEVIO_PANEL_INFO_T record as the panel-info protocol message. A Frame with an empty
 * payload only sets SendEmpty. Otherwise the frame header and payload are joined into one buffer
 * and deserialised into m_info. The properties read and write m_info's fields, and PacketCodec
 * converts its timestamps. ToPayload does the reverse by serialising m_info and removing the
 * header, and Description lists every field plus the connection count for each channel.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class PanelInfoCommand : ProtocolMessage
    {
        /// <summary>
        /// Holds all panel data behind the properties; the Frame constructor assigns it only for a
        /// non-empty payload, so an empty frame leaves it at its default value.
        /// </summary>
        WELLEVIO_PANEL_INFO_T m_info;

        /// <summary>
        /// Defaults to false, so an instance built with the parameterless constructor serialises
        /// m_info in ToPayload.
        /// </summary>
        private bool m_SendEmpty = false;
        /// <summary>
        /// This is really a hack so that a response is actually generated but no data is populated
        /// </summary>
        public bool SendEmpty
        {
            get { return m_SendEmpty; }
            set { m_SendEmpty = value; }
        }
        public PanelInfoCommand() { m_info = new WELLEVIO_PANEL_INFO_T(); }
        public PanelInfoCommand(Frame c)
        { 
            // The bool from SetData is discarded, so the object is still constructed when
            // validation fails.
            SetData(c);
        }

        private bool SetData(Frame c)
        {
            if (c.Payload.Length == 0)
            {
                SendEmpty = true;
                return true;
            }
            // The struct layout starts with the header, so the buffer must hold header plus
            // payload; a 100-byte payload gives SubPacket.HeaderSize + 100 bytes.
            byte[] pieces = new byte[SubPacket.HeaderSize + c.Payload.Length];
            int i = 0;
            // WriteTo advances i past the header bytes it writes, so the payload copy below starts
            // right after them.
            c.Header.WriteTo(pieces, ref i);
            Array.Copy(c.Payload, 0, pieces, i, c.Payload.Length);
            m_info = CommonCodebase.FromBytes<WELLEVIO_PANEL_INFO_T>(pieces, 0);

            // Validate only defers to the base class, so its result depends on the base message
            // state and not on m_info.
            return Validate();
        }

        public override bool Validate()
        {
            return base.Validate();
        }

        public override byte[] ToPayload()
        {
            // Matches the empty-payload branch of SetData, so an empty frame produces an empty
            // payload again when it is sent.
            if (SendEmpty)
                return new byte[0];
            byte[] answer_buffer = CommonCodebase.ToBytes<WELLEVIO_PANEL_INFO_T>(m_info);
            // Mirrors SetData: the struct is serialised with its leading header, and the first
            // SubPacket.HeaderSize bytes are dropped so only the payload is returned.
            byte[] data = new byte[answer_buffer.Length - SubPacket.HeaderSize];
            Array.Copy(answer_buffer, SubPacket.HeaderSize, data, 0, data.Length);
            return data;
        }
        public override WELLEVIO_COMMAND_T Command { get { return WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_PANEL_INFO; } }
        
        public DateTimeOffset LastStartUp
        {
            get
            {
                // The record keeps timestamps in their raw wire form; PacketCodec converts in both
                // directions and writes through a ref into m_info.
                return PacketCodec.ReadTimestamp(m_info.m_start_tstamp);
            }
            set
            {
                PacketCodec.WriteTimestampStruct(value, ref m_info.m_start_tstamp);
            }
        }
        public DateTimeOffset CurrentTime
        {
            get
            {
                return PacketCodec.ReadTimestamp(m_info.m_tstamp);
            }
            set
            {
                PacketCodec.WriteTimestampStruct(value, ref m_info.m_tstamp);
            }
        }

        public string ConfigName
        {
            get
            {
                // Uses the two-argument StringFromArr overload on the whole record, while
                // PanelSerialNumber reads an explicit range.
                return CommonCodebase.StringFromArr(ref m_info);
            }

            set
            {
                CommonCodebase.StringToArr(ref m_info, value);
            }
        }

        public PanelVersion PanelVersionNumber
        {
            // Version and build are kept as separate fields and combined here on each read.
            get { return new PanelVersion(m_info.m_version, m_info.m_build); }
        }

        public uint FirmwareVersion
        {
            get
            {
                return m_info.m_ffs_version;
            }
        }

        /// <summary>
        /// The hardware version text the panel reports (the emulator sends "1.1.1.0").
        /// </summary>
        public string HardwareVersion
        {
            get
            {
                return m_info.hware_string;
            }
        }

        public uint NumberOfModulesConnected
        {
            get
            {
                return m_info.m_nmodules;
            }
        }

        public uint DonglePortSerialNumber
        {
            get
            {
                return m_info.m_dongle_sn;
            }
        }

        public byte CTNumber
        {
            get
            {
                return m_info.m_ct_number;
            }
        }

        public PanelSerialNumber PanelSerialNumber
        {
            get
            {
                // Reads with arguments 0 and 8 (eight characters from offset 0) and passes 0 as
                // the second PanelSerialNumber argument.
                return new PanelSerialNumber(
      CommonCodebase.StringFromArr(ref m_info, 0, 8), 0); 
            }
            set
            {
                CommonCodebase.StringToArr(ref m_info, value.ToString());
            }
        }
        public int Language 
        {
            get
            {
                // Maps the raw value onto bands of ten: 19 or less gives 1, 20–29 gives 2, and so
                // on up to 160–169 giving 16. For example, a raw 45 gives 4, and 170 or more falls
                // through to 1.
                if (m_info.m_language <= 19)
                    return 1;
                else if (m_info.m_language <= 29)
                    return 2;
                else if (m_info.m_language <= 39)
                    return 3;
                else if (m_info.m_language <= 49)
                    return 4;
                else if (m_info.m_language <= 59)
                    return 5;
                else if (m_info.m_language <= 69)
                    return 6;
                else if (m_info.m_language <= 79)
                    return 7;
                else if (m_info.m_language <= 89)
                    return 8;
                else if (m_info.m_language <= 99)
                    return 9;
                else if (m_info.m_language <= 109)
                    return 10;
                else if (m_info.m_language <= 119)
                    return 11;
                else if (m_info.m_language <= 129)
                    return 12;
                else if (m_info.m_language <= 139)
                    return 13;
                else if (m_info.m_language <= 149)
                    return 14;
                else if (m_info.m_language <= 159)
                    return 15;
                else if (m_info.m_language <= 169)
                    return 16;

                return 1;
            }
        }

        public uint BundleDistributorID
        {
            get
            {
                return m_info.m_disty;
            }
            set
            {
                m_info.m_disty = value;
            }
        }
        public uint BundleLicenseKey
        {
            get
            {
                return m_info.m_license;
            }
            set
            {
                m_info.m_license = value;
            }
        }

        public int ScheduleLength
        {
            get 
            {
                // Fixed at 6 no matter how many entries m_schema reports.
                return 6;
            }
        }
        public Dictionary<int, GLOBAL_STATES_T> ScheduleStates
        {
            get
            {
                // Keys are the schema positions 0 to Count-1, so the dictionary is rebuilt on each
                // read, and changing it does not change m_info.
                Dictionary<int, GLOBAL_STATES_T> ans = new Dictionary<int, GLOBAL_STATES_T>();
                for (int i = 0; i < m_info.m_schema.Count(); i++)
                {
                    ans.Add(i, m_info.m_schema.Get(i));
                }

                return ans;
            }
            set
            {
                // Indexes value by position, so the dictionary must contain every key from 0 to
                // Count-1, or value[i] throws KeyNotFoundException.
                for (int i = 0; i < value.Count; i++)
                {
                    m_info.m_schema.Set(i, value[i]);
                }
            }
        }

        public override string ToString()
        {
            string ans = base.ToString();
            // When SendEmpty is set, only the flag is appended; otherwise only the serial number
            // is added, and Description gives the full listing.
            if (m_SendEmpty)
            {
                ans += "SendEmpty: True";
                return ans;
            }
            ans += @"
PanelSerialNumber: " + this.PanelSerialNumber.ToString();

            return ans;
        }

        #region Copying

        public override string Description
        {
            get
            {
                string ans = base.Description;
                if (m_SendEmpty)
                {
                    ans += "SendEmpty: True";
                    return ans;
                }
                ans += String.Format(@"
LastStartUp: {0}", this.LastStartUp);
                ans += String.Format(@"
CurrentTime: {0}", this.CurrentTime);
                ans += String.Format(@"
ConfigName: {0}", this.ConfigName);
                ans += String.Format(@"
VersionNumber: {0}", this.PanelVersionNumber.ToString());
                ans += String.Format(@"
FirmwareVersion: {0}", this.FirmwareVersion);
                ans += String.Format(@"
NumberOfModulesConnected: {0}", this.NumberOfModulesConnected);
                ans += String.Format(@"
DonglePortSerialNumber: {0}", this.DonglePortSerialNumber);
                ans += String.Format(@"
PanelSerialNumber: {0}", this.PanelSerialNumber.ToString());
                ans += String.Format(@"
Language: {0}", this.Language);
                ans += String.Format(@"
BundleDistributorID: {0}", this.BundleDistributorID);
                ans += String.Format(@"
BundleLicenseKey: {0}", this.BundleLicenseKey);
                // Writes one line for each defined channel. IRIPC_MAX is skipped because
                // GetChannelValue throws for it.
                foreach (var v in Enum.GetValues(typeof(WELLEVIO_CHANNEL_TYPES_T)))
                {
                    if (WELLEVIO_CHANNEL_TYPES_T.IRIPC_MAX == (WELLEVIO_CHANNEL_TYPES_T)v)
                        continue;
                    ans += String.Format(@"
{1}: {0} number of connections", this.GetChannelValue((WELLEVIO_CHANNEL_TYPES_T)v), v);
                }
                return ans;
            }
        }
        public uint GetChannelValue(WELLEVIO_CHANNEL_TYPES_T c)
        {
            // Rejects undefined enum values and IRIPC_MAX, then reads one count starting at the
            // channel's numeric index.
            if (typeof(WELLEVIO_CHANNEL_TYPES_T).IsEnumDefined(c) == false || WELLEVIO_CHANNEL_TYPES_T.IRIPC_MAX == c)
                throw new Exception(String.Format("Can't get number of handlers for channel{0}", c));
            return m_info.GetNumChnlCurrConnect((int)c, 1).First();
        }
        public void SetChannelValue(WELLEVIO_CHANNEL_TYPES_T c, uint number)
        {
            if (typeof(WELLEVIO_CHANNEL_TYPES_T).IsEnumDefined(c) == false || WELLEVIO_CHANNEL_TYPES_T.IRIPC_MAX == c)
                throw new Exception(String.Format("Can't get number of handlers for channel{0}", c));
            // Reads six counts starting at index 0, replaces the one for this channel, and assigns
            // the whole array back, so the other channels keep their current counts.
            uint[] vals = m_info.GetNumChnlCurrConnect(0, 6);

            vals[(int)c] = number;
            // Assigning the array back is what stores the change; editing vals alone would not
            // change m_info unless the getter returned its own array.
            m_info.m_num_chnl_curr_connect = vals;
        }
        #endregion
    }
}
