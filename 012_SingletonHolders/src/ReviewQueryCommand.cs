using System;
using IntegritiPlatformDefinitions = IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// Class used to query reviews; it carries no payload of its own
    /// </summary>
    public sealed class ReviewQueryCommand : ProtocolMessage
    {
        /// <summary>
        /// Constructor which specifies the channel
        /// </summary>
        /// <param name="channel"></param>
        public ReviewQueryCommand(IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T channel)
        {
            this.Channel = channel;
        }

        /// <summary>
        /// Constructor for when a received command is decoded
        /// </summary>
        /// <param name="c"></param>
        internal ReviewQueryCommand(Frame c)
        {
            Decode(c);
        }

        /// <summary>
        /// Command type
        /// </summary>
        public override IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T Command
        {
            get
            {
                return IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_CMDT_REVIEW_QUERY;
            }
        }

        private bool Decode(Frame c)
        {
            // A frame may arrive with no data, since this command has no payload, so a null Data
            // is read as zero length.
            int dataLength = c.Payload == null ? 0 : c.Payload.Length;
            Byte[] buffer = new Byte[SubPacket.HeaderSize + dataLength];

            int ofs = 0;
            c.Header.WriteTo(buffer, ref ofs);
            if (c.Payload != null)
            {
                Array.Copy(c.Payload, 0, buffer, ofs, c.Payload.Length);
            }

            // The rebuilt buffer is never turned into a structure because there are no fields to
            // fill; only the base validation runs.
            return Validate();
        }

        /// <summary>
        /// Additional validation after the command has been decoded.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// This command has no payload
        /// </summary>
        /// <returns></returns>
        public override byte[] ToPayload()
        {
            // Returns null rather than an empty array, so anything that serialises the payload
            // must handle null.
            return null;
        }
    }
}
