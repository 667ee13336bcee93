/*
 * Turns a timezone review record into a review entry. Execute resolves only the doer entity and
 * passes it on through SingletonHolder1292. Transitions reports TIMEZONE_EVENT whatever the record
 * holds.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    public sealed class TimezoneReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.TIMEZONE_REV_T review;
        
        public TimezoneReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_timezone_rev;
        }
        
        public override void Execute()
        {
            // As in MTimerReviewRule, the doer goes to SingletonHolder1292 instead of Marker034,
            // which the other doer-resolving rules use.
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity,DuneHarbor.Invoke(this)));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                return ReviewBase.Transitions.TIMEZONE_EVENT;
            }
        }
    }
}
