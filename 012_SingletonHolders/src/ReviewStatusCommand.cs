/*
 * Carries a review status message in both directions. The channel constructor starts a zeroed
 * outgoing status whose type is then set through type, while the frame constructor decodes an
 * incoming one. ToPayload serializes the structure and drops its leading header-sized bytes.
 * Description adds the type and, for the contains-events status, the contiguous sequence and
 * timestamp.
 */
namespace IXLAVO.Integriti.WELLEVIO
{
    using System;
    using System.Text;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;

    public sealed class ReviewStatusCommand : ProtocolMessage
    {
        private WELLEVIO_REVIEW_STAT_CMD_T rv_status;

        public ReviewStatusCommand(WELLEVIO_CHANNEL_TYPES_T channel)
        {
            Channel = channel;
            // The status starts zeroed, so every field other than the type stays zero unless it is
            // changed through the structure.
            rv_status = default(WELLEVIO_REVIEW_STAT_CMD_T);
        }

        internal ReviewStatusCommand(Frame frame)
        {
            this.Parse(frame);
        }

        public WELLEVIO_RV_STAT_T type
        {
            get
            {
                return rv_status.m_type;
            }
            set
            {
                rv_status.m_type = value;
            }
        }

        public WELLEVIO_REVIEW_STAT_CMD_T rv_status_
        {
            get
            {
                return rv_status;
            }
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get
            {
                return WELLEVIO_COMMAND_T.CMD_WELLEVIO_REVIEW_STAT;
            }
        }

        private bool Parse(Frame frame)
        {
            bool flag;
            // The header is placed before the payload so the structure maps from offset 0,
            // matching the header-sized prefix that ToPayload strips.
            byte[] data_ = new byte[SubPacket.HeaderSize + frame.Payload.Length];
            int st = 0;
            frame.Header.WriteTo(data_, ref st);
            Array.Copy(frame.Payload, 0, data_, st, frame.Payload.Length);
            rv_status = CommonCodebase.FromBytes<WELLEVIO_REVIEW_STAT_CMD_T>(data_, 0);
            flag = this.Validate();
            return flag;
        }

        public override bool Validate()
        {
            // A type outside the enum's members fails and is shown in LastParseError. Base
            // validation runs only when the type passes, and its result is not used.
            if (Enum.IsDefined(typeof(WELLEVIO_RV_STAT_T), type) == false)
            {
                LastParseError = string.Format(StringTable.GetString(12859), type);
                return false;
            }
            base.Validate();
            return true;
        }

        public override byte[] ToPayload()
        {
            byte[] data = CommonCodebase.ToBytes<WELLEVIO_REVIEW_STAT_CMD_T>(rv_status);

            // For example, if the serialized structure is H+12 bytes with header size H, only the
            // last 12 bytes are returned.
            byte[] dataToSend = new byte[data.Length - SubPacket.HeaderSize];

            Array.Copy(data, SubPacket.HeaderSize, dataToSend, 0, dataToSend.Length);

            return dataToSend;
        }

        public override string Description
        {
            get
            {
                string op = ToString();

                op += string.Format(StringTable.GetString(12906), type);

                // The sequence and timestamp of the contiguous data are appended only for this
                // status type.
                if (type == WELLEVIO_RV_STAT_T.WELLEVIO_RV_STAT_CONTAINS_EVENTS)
                {
                    op += string.Format(StringTable.GetString(12969), rv_status_.m_data.m_rev_contiguous.m_sequence, PacketCodec.ReadTimestamp(rv_status_.m_data.m_rev_contiguous.m_timestamp));
                }

                return op;
            }
        }
    }
}
