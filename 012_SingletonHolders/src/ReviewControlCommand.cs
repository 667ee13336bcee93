using System;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// Class used to handle review control with the controller
    /// </summary>
    public sealed class ReviewControlCommand : ProtocolMessage
    {
        private WELLEVIO_REVIEW_CONTROL_T Data;

        /// <summary>
        /// Constructor which specifies the review function
        /// </summary>
        /// <param name="src"></param>
        public ReviewControlCommand(WELLEVIO_REVIEW_FUNCTION_T src)
        {
            // A fresh structure is created with the enable flag set, so outgoing requests always
            // carry enable as true.
            Data = new WELLEVIO_REVIEW_CONTROL_T();
            Data.m_irc.enable = true;
            Review_Function = src;
            // Review control requests are always sent on the system channel, whatever the caller
            // intends.
            Channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANT_SYS;
        }

        /// <summary>
        /// Constructor used to interpret a received command
        /// </summary>
        /// <param name="c"></param>
        internal ReviewControlCommand(Frame c)
        {
            // The decode result is discarded; a frame that fails validation still yields an
            // object.
            Decode(c);
        }

        /// <summary>
        /// Sequence number of this review
        /// </summary>
        public UInt32 Sequence
        {
            get { return Data.m_sequence; }
            set { Data.m_sequence = value; }
        }

        /// <summary>
        /// Timestamp from the controller
        /// </summary>
        public DateTimeOffset Timestamp
        {
            get { return PacketCodec.ReadTimestamp(Data.m_tstamp); }
            set { PacketCodec.WriteTimestampStruct(value, ref Data.m_tstamp); }
        }

        /// <summary>
        /// Review Function
        /// </summary>
        public WELLEVIO_REVIEW_FUNCTION_T Review_Function
        {
            get { return Data.m_function; }
            set { Data.m_function = value; }
        }

        /// <summary>
        /// Is this review from controller
        /// </summary>
        public bool IsController
        {
            get { return Data.m_irc.irc; }
            set { Data.m_irc.irc = value; }
        }

        /// <summary>
        /// Does review relate to a reviewer
        /// </summary>
        public bool IsReviewer
        {
            get { return Data.m_irc.ird; }
            set { Data.m_irc.ird = value; }
        }

        /// <summary>
        /// Does review relate to a system
        /// </summary>
        public bool IsSystem
        {
            get { return Data.m_irc.ira; }
            set { Data.m_irc.ira = value; }
        }

        /// <summary>
        /// Command type
        /// </summary>
        public override WELLEVIO_COMMAND_T Command
        {
            get { return WELLEVIO_COMMAND_T.WELLEVIO_CMDT_REVIEW_REQ; }
        }

        /// <summary>
        /// Decode the binary command into the structure
        /// </summary>
        /// <param name="c"></param>
        /// <returns><c>true</c> if decode successful, <c>false</c> otherwise.</returns>
        bool Decode(Frame c)
        {
            // The frame's command header is written back in front of the payload so the buffer
            // matches the full structure layout, which begins with a SubPacket.HeaderSize header.
            Byte[] buffer = new Byte[SubPacket.HeaderSize + c.Payload.Length];
            int ofs = 0;

            c.Header.WriteTo(buffer, ref ofs);
            Array.Copy(c.Payload, 0, buffer, ofs, c.Payload.Length);

            // Decodes from offset zero, so the header bytes must already sit at the start of the
            // buffer.
            Data = CommonCodebase.FromBytes<WELLEVIO_REVIEW_CONTROL_T>(buffer, 0);

            return Validate();
        }

        /// <summary>
        /// Validation after the structure has been decoded.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            return base.Validate();
        }


        /// <summary>
        /// Display string
        /// </summary>
        public override string Description
        {
            get
            {
                // Flags that are false add an empty string, so the format string must accept empty
                // values in those positions; IsSystem is not shown.
                string Reply = String.Format(StringTable.GetString(8100),
                    Review_Function,
                    Sequence,
                    Timestamp,
                    IsController ? StringTable.GetString(8272) : "",
                    IsReviewer ? StringTable.GetString(8295) : "");

                return Reply;
            }
        }

        /// <summary>
        /// Encoding
        /// </summary>
        /// <returns>An array of bytes to represent this Review</returns>
        public override byte[] ToPayload()
        {
            // The serialised structure includes the header, which is stripped here because the
            // payload holds only the bytes after SubPacket.HeaderSize.
            Byte[] buffer = CommonCodebase.ToBytes<WELLEVIO_REVIEW_CONTROL_T>(Data);
            // For example, a 40 byte structure with an 8 byte header gives a 32 byte payload.
            Byte[] cmd = new Byte[buffer.Length - SubPacket.HeaderSize];

            Array.Copy(buffer, SubPacket.HeaderSize, cmd, 0, cmd.Length);

            return cmd;
        }

    }
}
