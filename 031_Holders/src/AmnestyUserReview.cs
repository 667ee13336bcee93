/*
 * Handles an amnesty review that names a user. Transitions uses the same grant test as the plain
 * amnesty review. Execute resolves the user identifier stored in the record into Entity_1_ID for
 * this controller.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed class AmnestyUserReview : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private AMNESTY_USER_REV_T m_data;

        public AmnestyUserReview(ReviewContext context)
        {
            m_context = context;
            m_data = context.Record.m_rdata.m_amnesty_user_rev;
        }

        #endregion
        #region Base members

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                // A nonzero grant maps to BEGIN_RE_RULE_ANTIPASSBACK, and zero maps to the
                // override variant.
                return m_data.m_grant != 0 ? ReviewBase.Transitions.BEGIN_RE_RULE_ANTIPASSBACK : ReviewBase.Transitions.BEGIN_RE_RULE_ANTIPASSBACK_OVERRIDE;
            }
        }

        public override void Execute()
        {
            Result.Entity_1_ID = ReviewProcessor.ResolveStructEntity<USERID_T, User>(ref m_data.m_user, Controller);
        }

        #endregion
    }
}
