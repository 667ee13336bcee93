/*
 * Handles a PIN change review. Execute resolves the affected user into Entity_1_ID. Transitions
 * combines the change type with whether the doer was automatic, and MapPinChangeTransition picks
 * the transition from the two.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed class PinChangeReview : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private PINCHG_REV_T m_data;

        public PinChangeReview(ReviewContext context)
        {
            m_context = context;
            m_data = context.Record.m_rdata.m_pin_chg_rev;
        }

        #endregion
        #region Base members

        public override void Execute()
        {
            Result.Entity_1_ID = ReviewProcessor.ResolveStructEntity<USERID_T, User>(ref m_data.m_user, Controller);
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                // The automatic flag comes from the doer's m_drf field and only matters for
                // deletions.
                return MapPinChangeTransition(m_data.m_type, m_data.m_doer.m_drf.IsAutomatic());
            }
        }

        /// <summary>
        /// Each change type maps to the transition of the same name, except PIN_DEL. A manual
        /// deletion gives PIN_DEL, while an automatic one gives PIN_CODE_AR_REMOVED; for example,
        /// (PIN_DEL, true) returns PIN_CODE_AR_REMOVED. Unlisted types give PINCHG_UNKNOWN.
        /// </summary>
        internal static ReviewBase.Transitions MapPinChangeTransition(PINCHG_REVIEW_T changeType, bool isAutomatic)
        {
            switch (changeType)
            {
                case PINCHG_REVIEW_T.GC_CHG:
                    return ReviewBase.Transitions.GC_CHG;
                case PINCHG_REVIEW_T.PIN_DEL:
                    if (!isAutomatic)
                        return ReviewBase.Transitions.PIN_DEL;
                    return ReviewBase.Transitions.PIN_CODE_AR_REMOVED;
                case PINCHG_REVIEW_T.PIN_CHG:
                    return ReviewBase.Transitions.PIN_CHG;
                case PINCHG_REVIEW_T.PINX_CHG:
                    return ReviewBase.Transitions.PINX_CHG;
                case PINCHG_REVIEW_T.NEW_PIN:
                    return ReviewBase.Transitions.NEW_PIN;
            }
            return ReviewBase.Transitions.PINCHG_UNKNOWN;
        }

        #endregion
    }
}
