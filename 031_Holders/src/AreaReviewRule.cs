/*
 * Turns an area-count review record into a review entry. The constructor picks the area-count part
 * of the record's data. Execute builds an Area entity from the area number, resolves the doer, and
 * hands both on together with the count. Transitions chooses between the duress and no-duress
 * substitution transitions.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    using Area=IXLAVO.Integriti.DbObjects.Area;
    public sealed class AreaReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.ACOUNT_REV_T review;
        
        public AreaReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_acount_rev;
        }
        
        public override void Execute()
        {
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.CreateEntity<Area>(AlderAnchor.Invoke(review.m_area_num),DuneHarbor.Invoke(this)));
            Marker034.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity,DuneHarbor.Invoke(this)));
            SingletonHolder1244.Apply(InstanceHolder03710.Invoke(this),((Int32)review.m_count));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                // Only the doer's m_drf flag, read through SingletonHolder1426, affects the
                // result; the area and the count play no part in the transition.
                return SingletonHolder1426.Invoke(ref review.m_doer.m_drf)?ReviewBase.Transitions.SUBSTITUTION_DURESS:ReviewBase.Transitions.SUBSTITUTION_NO_DURESS;
            }
        }
    }
}
