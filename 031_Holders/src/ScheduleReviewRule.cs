/*
 * Turns a schedule review record into a review entry. Execute builds the schedule identifier from
 * the Schedule type handle and the record's schedule id, converted by ReviewScheduleIdConverter.
 * It then resolves the doer and hands both on. Transitions reports the schedule switching on or
 * off.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    public sealed class ScheduleReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.SCHEDULE_REV_T review;
        
        public ScheduleReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_schedule_rev;
        }
        
        public override void Execute()
        {
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),EntityAddressing.BuildIdFromType(Sentinel1404.Invoke(typeof(DbObjects.Schedule).TypeHandle),ReviewScheduleIdConverter.Invoke(review.m_schedule_id),DuneHarbor.Invoke(this)));
            Marker034.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity,DuneHarbor.Invoke(this)));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                // Any nonzero m_state gives SCHEDULE_ON; only 0 gives SCHEDULE_OFF.
                return review.m_state!=0?ReviewBase.Transitions.SCHEDULE_ON:ReviewBase.Transitions.SCHEDULE_OFF;
            }
        }
    }
}
