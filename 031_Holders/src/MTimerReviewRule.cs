/*
 * Turns an MTIMER review record into a review entry. Execute resolves only the doer entity and
 * passes it to SingletonHolder1292 with InstanceHolder03710.Invoke(this). Transitions picks the
 * duress or no-duress variant from the doer's m_drf flag.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    public sealed class MTimerReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.MTIMER_REV_T review;
        
        public MTimerReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_mtimer_rev;
        }
        
        public override void Execute()
        {
            // Here the doer goes through SingletonHolder1292, the holder other rules give their
            // main object, and not through Marker034.
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity,DuneHarbor.Invoke(this)));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                return SingletonHolder1426.Invoke(ref review.m_doer.m_drf)?ReviewBase.Transitions.MTIMER_ON_DURESS:ReviewBase.Transitions.MTIMER_ON_NO_DURESS;
            }
        }
    }
}
