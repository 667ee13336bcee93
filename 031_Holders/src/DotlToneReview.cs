/*
 * Handles a DOTL tone review. Execute resolves the door or door list entity in the record into
 * Entity_1_ID. Transitions passes the record's event type through MapDotlToneTransition.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed class DotlToneReview : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private DOTL_TONE_REV_T m_data;

        public DotlToneReview(ReviewContext context)
        {
            m_context = context;
            m_data = context.Record.m_rdata.m_dotl_tone_rev;
        }

        #endregion
        #region Base members

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return MapDotlToneTransition(m_data.m_event_type);
            }
        }

        public override void Execute()
        {
            Result.Entity_1_ID = ReviewProcessor.ResolveEntityIdFromEntity(ref m_data.m_door_or_door_list, Controller);
        }

        internal static ReviewBase.Transitions MapDotlToneTransition(DOTL_TONE_SILENCE_T toneEvent)
        {
            // Every tone event value gives DOTL_TONE_SILENCE; the parameter is not consulted.
            return ReviewBase.Transitions.DOTL_TONE_SILENCE;
        }

        #endregion
    }
}
