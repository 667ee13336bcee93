/*
 * Turns a time period review record into a review entry. Execute builds the time period identifier
 * from the TimePeriod type handle and the record's m_tperiod_id, passed without any converter
 * call. It then resolves the doer. Transitions reports entering or leaving the period.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    public sealed class TimePeriodReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.TPERIOD_REV_T review;
        
        public TimePeriodReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_tperiod_rev;
        }
        
        public override void Execute()
        {
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),EntityAddressing.BuildIdFromType(Sentinel1404.Invoke(typeof(DbObjects.TimePeriod).TypeHandle),review.m_tperiod_id,DuneHarbor.Invoke(this)));
            Marker034.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity,DuneHarbor.Invoke(this)));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                // Any nonzero m_state gives TPERIOD_IN; only 0 gives TPERIOD_OUT.
                return review.m_state!=0?ReviewBase.Transitions.TPERIOD_IN:ReviewBase.Transitions.TPERIOD_OUT;
            }
        }
    }
}
