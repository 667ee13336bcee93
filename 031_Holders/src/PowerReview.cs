/*
 * Handles a powered power review, which sets no entities. Transitions maps the record's power
 * event type to a transition through MapPowerTransition.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed class PowerReview : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private POWER_REVIEW_POWERED_T m_data;

        public PowerReview(ReviewContext context)
        {
            m_context = context;
            // Only the powered overlay of the record data is read.
            m_data = context.Record.m_rdata.m_pow_rev_powered;
        }

        #endregion
        #region Base members

        public override void Execute()
        {
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return MapPowerTransition(m_data.m_type);
            }
        }

        /// <summary>
        /// DC_LOW_FAULT, DC_NORMAL, DC_FAIR and AC_FAIL each map to the transition of the same
        /// name. Every other value, including ones outside the enum, gives POWER_UNKNOWN. Being
        /// internal static, the mapping needs no record.
        /// </summary>
        internal static ReviewBase.Transitions MapPowerTransition(RT_POWER_REVIEW_T powerType)
        {
            switch (powerType)
            {
                case RT_POWER_REVIEW_T.DC_LOW_FAULT:
                    return ReviewBase.Transitions.DC_LOW_FAULT;
                case RT_POWER_REVIEW_T.DC_NORMAL:
                    return ReviewBase.Transitions.DC_NORMAL;
                case RT_POWER_REVIEW_T.DC_FAIR:
                    return ReviewBase.Transitions.DC_FAIR;
                case RT_POWER_REVIEW_T.AC_FAIL:
                    return ReviewBase.Transitions.AC_FAIL;
            }
            return ReviewBase.Transitions.POWER_UNKNOWN;
        }

        #endregion
    }
}
