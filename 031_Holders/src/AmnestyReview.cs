/*
 * Handles an amnesty review record. The constructor copies the amnesty part of the context's
 * record data. Transitions then picks one of two antipassback transitions from its grant value,
 * and Execute sets no entities.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed class AmnestyReview : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private AMNESTY_REV_T m_data;

        public AmnestyReview(ReviewContext context)
        {
            m_context = context;
            m_data = context.Record.m_rdata.m_amnesty_rev;
        }

        #endregion
        #region Base members

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                // Any nonzero m_grant gives BEGIN_RE_RULE_ANTIPASSBACK; zero gives the override
                // transition.
                return m_data.m_grant != 0 ? ReviewBase.Transitions.BEGIN_RE_RULE_ANTIPASSBACK : ReviewBase.Transitions.BEGIN_RE_RULE_ANTIPASSBACK_OVERRIDE;
            }
        }

        public override void Execute()
        {
        }

        #endregion
    }
}
