/*
 * Fills one review-with-text command packet from the reviews waiting in the inherited queue.
 * GetSubpkt sets the packet header, then walks every item slot, dequeuing one ReviewParent per
 * slot and copying its data, flags, level, type, priority, timestamp and rendered text into the
 * wire item. Each dequeued review also advances the controller counter used for sequence numbers,
 * updates the last sequence and timestamp kept by the base builder, and triggers SendStatus for
 * that review.
 */
using System.Collections.Concurrent;
using Emulator;
using IntegritiControllerEmulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Class that builds a review with text packet
    /// </summary>
    sealed class ReviewWithTextBuilder : ReviewBuilderParent, IReviewWithTextPktConstructor
    {
        /// <summary>
        /// Review builder constructor
        /// </summary>
        /// <param name="c">The controller</param>
        /// <param name="sg">State generator</param>
        public ReviewWithTextBuilder(ControllerBase c, StateGenerator sg)
            : base(c, sg)
        {
        }

        /// <summary>
        /// The GetSubPkt base class override function
        /// </summary>
        /// <param name="seq">The packet sequence id</param>
        /// <returns></returns>
        public WELLEVIO_REVIEW2_CMD_T GetSubpkt(ushort seq)
        {
            WELLEVIO_REVIEW2_CMD_T p = new WELLEVIO_REVIEW2_CMD_T();
            p.m_header.m_channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_IRIPV2;
            p.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_V2_WELLEVIO_REVIEW2_CMD;
            p.m_header.m_sequence = seq;
            // The size comes from serializing the freshly built packet, before any item slot has
            // been filled in.
            p.m_header.m_size = (ushort)CommonCodebase.ToBytes(p).Length;

            for (int i = 0; i < p.m_items.Count; i++)
            {
                WELLEVIO_REVIEW2_ITEM_T item = new WELLEVIO_REVIEW2_ITEM_T();
                ReviewParent rp;

                // When the queue runs dry the slot is still filled, with sequence 0 and a null
                // priority, so a packet with fewer waiting reviews than slots carries empty
                // entries at its end.
                if (m_reviewQueue.TryDequeue(out rp) == false)
                {
                    item.m_review.m_content.m_sequence = 0;
                    item.m_review.m_content.m_rpriority_OBSOLETE_V_4_2_1 = IRR_PRIORITY_T.IRPRIORITY_NULL;
                }
                else
                {
                    item.m_review.m_content.m_rdata = rp.ReviewData;
                    item.m_review.m_content.m_controller_id = 0; // Emulator set to 0
                    item.m_review.m_content.m_tstamp.Update_m_tick(rp.TimeStamp.Clone_m_tick(0, 5));
                    item.m_review.m_content.m_tstamp.m_timezone = rp.TimeStamp.m_timezone;
                    ref REVIEW_T review = ref item.m_review.m_content;
                    // Pre-increments the controller's ProtocolVersion and uses the result as the
                    // review sequence; if it holds 10, this review gets 11 and the counter is left
                    // at 11.
                    review.m_sequence = ++m_controller.ProtocolVersion;
                    item.m_review.m_content.m_rclassify = rp.ClassFlags;
                    item.m_review.m_content.m_rlevel = rp.Level;
                    item.m_review.m_content.m_rtype = rp.ReviewType;
                    item.m_review.m_content.m_rpriority_OBSOLETE_V_4_2_1 = rp.Priority;
                    item.m_review.m_content.m_rfg.Present = true;
                    item.text = rp.GetText(m_controller);
                    // Must set the last sequence number
                    m_lastSequence = item.m_review.m_content.m_sequence;
                    m_lastTimeStamp = rp.TimeStamp;
                    // Send the status
                    SendStatus(rp);
                }

                p.m_items[i] = item;

            }

            return p;

        }
    }
}
