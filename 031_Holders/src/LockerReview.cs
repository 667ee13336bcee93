/*
 * Takes the locker revision from a review context's record when constructed, then on Execute
 * resolves the user, the doer's entity, the locker and the locker bank it references, passing each
 * result to Add. The reported transition comes from the revision's access mode through a static
 * mapping.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public sealed class LockerReview : ReviewProcessor
    {
        private ReviewContext t;
        /// <summary>
        /// The resolvers in Execute receive its members by ref, so they work on this field's data.
        /// </summary>
        private IXLAVO.Integriti.IntegritiPlatformDefinitions.LOCKER_REV_T revision;

        public LockerReview(ReviewContext e)
        {
            t = e;
            revision = e.Record.m_rdata.m_locker_rev;
        }

        public override void Execute()
        {
            Add(ResolveStructEntity<USERID_T, IXLAVO.Integriti.DbObjects.User>(ref revision.m_user, Controller));
            Add(ResolveEntityIdFromEntity(ref revision.m_doer.m_entity, Controller));
            // Locker and bank numbers are cast to uint before lookup by entity type.
            Add(ResolveItemId(IXLAVO.Integriti.DbObjects.EntityType.Locker, (uint)revision.m_locker, Controller));
            Add(ResolveItemId(IXLAVO.Integriti.DbObjects.EntityType.LockerBank, (uint)revision.m_bank, Controller));
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return TransitionForAccessMode(revision.m_access_mode);
            }
        }

        internal static ReviewBase.Transitions TransitionForAccessMode(LAM_T accessMode)
        {
            switch (accessMode)
            {
                case LAM_T.LAM_AUTH: return ReviewBase.Transitions.LockerAction;
                case LAM_T.LAM_FREE: return ReviewBase.Transitions.LockerFreeAccess;
                case LAM_T.LAM_MIXED: return ReviewBase.Transitions.LockerMixedAccess;
                // Any access mode other than authorised, free or mixed maps here.
                default: return ReviewBase.Transitions.LockerUnknownAction;
            }
        }
    }
}
