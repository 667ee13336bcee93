/*
 * Handles a licensed review. Transitions always returns Licensed, and Execute resolves the generic
 * entity held in the record into Entity_1_ID for this controller.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed class LicensedReview : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private LICENSED_REV_T m_data;

        public LicensedReview(ReviewContext context)
        {
            m_context = context;
            m_data = context.Record.m_rdata.m_licensed_rev;
        }

        #endregion
        #region Base members

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return ReviewBase.Transitions.Licensed;
            }
        }

        public override void Execute()
        {
            // The record's entity field is passed by ref to the same resolver that
            // DoorAccessReview uses for its reader entity.
            Result.Entity_1_ID = ReviewProcessor.ResolveEntityIdFromEntity(ref m_data.m_entity, Controller);
        }

        #endregion
    }
}
