/*
 * Handles a backup-cards review. Execute turns the record's user number into a User entity id for
 * Entity_1_ID. Transitions returns BACKUP_CARDS_WILL_FAIL whatever the record holds.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed class BackupCardsReview : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private BACKUP_CARDS_REV_T m_data;

        public BackupCardsReview(ReviewContext context)
        {
            m_context = context;
            m_data = context.Record.m_rdata.m_backup_cards_rev;
        }

        #endregion
        #region Base members

        public override void Execute()
        {
            // The user number is cast to int and passed with Controller, so the id is built for
            // this controller's User of that number.
            Result.Entity_1_ID = EntityAddressing.BuildIdFromType(typeof(User), (int)m_data.m_userNumber, Controller);
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return ReviewBase.Transitions.BACKUP_CARDS_WILL_FAIL;
            }
        }

        #endregion
    }
}
