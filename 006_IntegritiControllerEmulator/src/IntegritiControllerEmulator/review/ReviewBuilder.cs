/*
 * Builds an upstream review command by moving queued review records into the command's fixed array
 * of slots. GetSubpkt fills the header, then for each dequeued record copies its fields and stamps
 * it with the next value of the controller's ProtocolVersion counter. It also updates the
 * inherited last-sequence and last-timestamp fields and calls SendStatus for that record.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IntegritiControllerEmulator.review;

namespace IntegritiControllerEmulator.review
{
    public class ReviewBuilder : ReviewBuilderParent, IReviewPktConstructor
    {
        public ReviewBuilder(Emulator.ControllerBase c, StateGenerator sg) : base(c, sg)
        {
        }

        public WELLEVIO_REVIEW_CMD_T GetSubpkt(ushort seq)
        {
            var wellevio_REVIEW_CMD_T = new WELLEVIO_REVIEW_CMD_T();
            wellevio_REVIEW_CMD_T.m_header.m_channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_UP_DATA;
            wellevio_REVIEW_CMD_T.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REVIEW;
            wellevio_REVIEW_CMD_T.m_header.m_sequence = seq;
            wellevio_REVIEW_CMD_T.m_header.m_size = (ushort)IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes(wellevio_REVIEW_CMD_T).Length;
            // The loop runs at most once per slot and stops early when the queue is empty. For
            // example, with ten slots and three queued records, slots 3 to 9 keep their default
            // values.
            for (int i = 0; i < wellevio_REVIEW_CMD_T.m_review.Length; i++)
            {
                if (!m_reviewQueue.TryDequeue(out var result))
                {
                    break;
                }

                var wellevio_REVIEW_T = default(WELLEVIO_REVIEW_T);
                wellevio_REVIEW_T.m_content.m_rdata = result.ReviewData;
                wellevio_REVIEW_T.m_content.m_controller_id = 0;
                wellevio_REVIEW_T.m_content.m_tstamp.Update_m_tick(result.TimeStamp.Clone_m_tick(0, 5));
                wellevio_REVIEW_T.m_content.m_tstamp.m_timezone = result.TimeStamp.m_timezone;
                ref var reference = ref wellevio_REVIEW_T.m_content;
                Emulator.ControllerBase controller = m_controller;
                // The counter is incremented before use, so if it was 7 the record gets 8, and
                // later records get higher numbers.
                uint num = controller.ProtocolVersion + 1;
                controller.ProtocolVersion = num;
                reference.m_sequence = num;
                wellevio_REVIEW_T.m_content.m_rclassify = result.ClassFlags;
                wellevio_REVIEW_T.m_content.m_rlevel = result.Level;
                wellevio_REVIEW_T.m_content.m_rtype = result.ReviewType;
                wellevio_REVIEW_T.m_content.m_rpriority_OBSOLETE_V_4_2_1 = result.Priority;
                wellevio_REVIEW_T.m_content.m_rfg.Present = true;
                wellevio_REVIEW_CMD_T.m_review[i] = wellevio_REVIEW_T;
                // These values are overwritten for each record, so after the loop they hold the
                // last record's values. If the queue was empty, they are left unchanged.
                m_lastSequence = wellevio_REVIEW_T.m_content.m_sequence;
                m_lastTimeStamp = result.TimeStamp;
                SendStatus(result);
            }
            return wellevio_REVIEW_CMD_T;
        }
    }
}
