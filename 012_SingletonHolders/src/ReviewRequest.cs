/*
 * Decodes a plain review frame. The header is re-serialized ahead of the payload so the bytes map
 * onto the review command structure. Each review with a nonzero sequence becomes an entry primed
 * into Records, and Validate gives the result.
 */
namespace IXLAVO.Integriti.WELLEVIO
{
    using System;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;

    public sealed class ReviewRequest : ReviewBatch
    {
        private WELLEVIO_REVIEW_CMD_T it;

        public ReviewRequest()
        {
        }

        internal ReviewRequest(Frame frame)
        {
            this.Parse(frame);
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get
            {
                return WELLEVIO_COMMAND_T.CMD_WELLEVIO_REVIEW;
            }
        }

        private bool Parse(Frame frame)
        {
            bool flag;
            byte[] data_ = new byte[SubPacket.HeaderSize + frame.Payload.Length];
            int st = 0;
            frame.Header.WriteTo(data_, ref st);
            Array.Copy(frame.Payload, 0, data_, st, frame.Payload.Length);
            // This field is filled only on the frame constructor's path and keeps its default
            // otherwise.
            it = CommonCodebase.FromBytes<WELLEVIO_REVIEW_CMD_T>(data_, 0);
            int i = 0;
            while (i < it.m_review.Length)
            {
                // Reviews whose sequence is zero produce no entry.
                if (it.m_review[i].m_content.m_sequence != 0)
                {
                    ReviewEntry ce;
                    ce = new ReviewEntry(it.m_review[i]);
                    CallingLog.PrimeEvent(Records, ce);
                }
                i++;
            }
            flag = this.Validate();
            return flag;
        }
    }
}
