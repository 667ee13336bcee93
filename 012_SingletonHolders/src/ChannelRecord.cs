/*
 * Wraps a record value holding a channel type, a minimum supported version, a current database
 * version and clear flags, and converts it to and from a frame payload. Parsing rebuilds the full
 * header-plus-payload byte image before mapping it onto the record. ToPayload drops the same
 * header-sized prefix, so the two directions mirror each other. The public helper methods each set
 * a fixed combination of fields, and Validate then rejects channel values the enum does not
 * define.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class ChannelRecord : ProtocolMessage
    {
        /// <summary>
        /// Every property below reads and writes fields of this value, so the helper methods and
        /// serialisation share the same state.
        /// </summary>
        private WELLEVIO_RCHANNEL_T m_data;

        public ChannelRecord(WELLEVIO_CHANNEL_TYPES_T c)
        {
            // This sets the inherited transport channel, not the record's own Channel property,
            // which hides it and is stored inside m_data.
            base.Channel = c;
        }

        internal ChannelRecord(Frame c)
        {
            this.FromMessage(c);
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get { return WELLEVIO_COMMAND_T.WELLEVIO_CMD_RCHANNEL; }
        }

        public uint MinimumSupportedVersion
        {
            get
            {
                return this.m_data.m_low_version;
            }
            set
            {
                this.m_data.m_low_version = value;
            }
        }

        public uint CurrentDBVersion
        {
            get
            {
                return this.m_data.m_db_version;
            }
            set
            {
                this.m_data.m_db_version = value;
            }
        }

        public WELLEVIO_RCHANNEL_TYPE_T Channel
        {
            get
            {
                return this.m_data.m_type;
            }
            set
            {
                this.m_data.m_type = value;
            }
        }

        public bool ClearMonitoredPoints
        {
            get
            {
                // Each clear flag is one bit of m_flags_to_clear, so setting one leaves the other
                // unchanged.
                return this.m_data.m_flags_to_clear.GetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_MONITORED_POINTS);
            }
            set
            {
                this.m_data.m_flags_to_clear.SetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_MONITORED_POINTS, value);
            }
        }

        public bool ClearController
        {
            get
            {
                return this.m_data.m_flags_to_clear.GetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_CONTROLLER);
            }
            set
            {
                this.m_data.m_flags_to_clear.SetBit(WELLEVIO_RCHANNEL_FLAGS_TO_CLEAR_T.WELLEVIO_RC_CLEAR_CONTROLLER, value);
            }
        }

        public void ResetToDefault()
        {
            this.MinimumSupportedVersion = 0;
            this.Channel = (WELLEVIO_RCHANNEL_TYPE_T)0;
        }

        public void ResetToMaxVersion()
        {
            // uint.MaxValue, 4294967295, is the highest version the field can hold.
            this.MinimumSupportedVersion = uint.MaxValue;
            this.Channel = (WELLEVIO_RCHANNEL_TYPE_T)0;
        }

        public void SetVersion(uint c)
        {
            this.MinimumSupportedVersion = c;
            this.Channel = (WELLEVIO_RCHANNEL_TYPE_T)0;
        }

        public void SetVersionOfKindFive(uint c)
        {
            this.MinimumSupportedVersion = c;
            this.Channel = (WELLEVIO_RCHANNEL_TYPE_T)5;
        }

        public void SetMaxVersionOfKindSix()
        {
            this.MinimumSupportedVersion = uint.MaxValue;
            this.Channel = (WELLEVIO_RCHANNEL_TYPE_T)6;
        }

        public void ResetAllVersions()
        {
            // Only this helper also clears the current database version; the other helpers leave
            // it as it was.
            this.CurrentDBVersion = 0;
            this.MinimumSupportedVersion = 0;
            this.Channel = WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RC_CLOUD_DATA_COLLECT;
        }

        public void ResetLowVersionKindOne()
        {
            this.MinimumSupportedVersion = 0;
            this.Channel = (WELLEVIO_RCHANNEL_TYPE_T)1;
        }

        public void SetTypeFourWithPrimaryFlag()
        {
            this.Channel = (WELLEVIO_RCHANNEL_TYPE_T)4;
            // Sets only the monitored-points flag. Any clear-controller bit already set stays set,
            // and both versions are left unchanged.
            this.ClearMonitoredPoints = true;
        }

        public void SetTypeFourWithSecondaryFlag()
        {
            this.Channel = (WELLEVIO_RCHANNEL_TYPE_T)4;
            this.ClearController = true;
        }
        private bool FromMessage(Frame c)
        {
            // With a header of H bytes and a P-byte payload, the header is written at 0 and the
            // payload is copied from the offset the header write leaves in num. This gives one H+P
            // byte image, which is read as the record from offset 0.
            byte[] array = new byte[SubPacket.HeaderSize + c.Payload.Length];
            int num = 0;
            c.Header.WriteTo(array, ref num);
            Array.Copy(c.Payload, 0, array, num, c.Payload.Length);
            this.m_data = CommonCodebase.FromBytes<WELLEVIO_RCHANNEL_T>(array, 0);
            return this.Validate();
        }
        public override bool Validate()
        {
            // An undefined channel value fails validation even when the base checks pass. A cast
            // such as (WELLEVIO_RCHANNEL_TYPE_T)5 is valid only if the enum defines 5.
            return Enum.IsDefined(typeof(WELLEVIO_RCHANNEL_TYPE_T), this.Channel) && base.Validate();
        }

        public override byte[] ToPayload()
        {
            byte[] array = CommonCodebase.ToBytes<WELLEVIO_RCHANNEL_T>(this.m_data);
            // Skips the header-sized prefix of the record image, mirroring FromMessage, so the
            // result holds only the bytes after the header. The image must be at least HeaderSize
            // bytes long or this length goes negative.
            byte[] array2 = new byte[array.Length - SubPacket.HeaderSize];
            Array.Copy(array, SubPacket.HeaderSize, array2, 0, array2.Length);
            return array2;
        }

        public override string ToString()
        {
            return string.Concat(base.ToString(), string.Format(Resources.WELLEVIO_RChannel_ToString, this.Channel));
        }

        
        public override string Description
        {
            get
            { 
                // The fixed local cloud type reports only the current database version; every
                // other type also shows the base text and the minimum supported version.
                if (WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RC_LCCLOUD_FIXED == this.Channel)
                {
                    return string.Format(Resources.WELLEVIO_RChannel_TrackingStringLocal, this.Channel, this.GetType()) + string.Format(Resources.WELLEVIO_RChannel_TrackingStringLocalLow, this.CurrentDBVersion);
                }
                else
                {
                    return string.Format(Resources.WELLEVIO_RChannel_TrackingString, base.ToString()) + string.Format(Resources.WELLEVIO_RChannel_TrackingStringChannel, this.Channel) + string.Format(Resources.WELLEVIO_RChannel_TrackingStringLow, this.MinimumSupportedVersion, this.CurrentDBVersion);
                }
            }
        }
    }
}
