/*
 * Turns a holiday review record into a review entry. Execute builds the holiday's identifier from
 * the Holiday type handle and the record's holiday value, resolves the doer, and hands both on.
 * Transitions reports whether the holiday began or passed.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    public sealed class HolidayReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.HOLIDAY_REV_T review;
        
        public HolidayReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_holiday_rev;
        }
        
        public override void Execute()
        {
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),EntityAddressing.BuildIdFromType(Sentinel1404.Invoke(typeof(DbObjects.Holiday).TypeHandle),Holder018.Invoke(review.m_holiday),DuneHarbor.Invoke(this)));
            Marker034.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity,DuneHarbor.Invoke(this)));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                // Any nonzero m_state counts as passed, so 1 and 255 both give HOLIDAY_PASSED;
                // only 0 gives HOLIDAY_BEGIN.
                return review.m_state!=0?ReviewBase.Transitions.HOLIDAY_PASSED:ReviewBase.Transitions.HOLIDAY_BEGIN;
            }
        }
    }
}
