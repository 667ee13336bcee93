/*
 * Turns an RF_PARADOXRTX_REV_T review record into a review entry. Execute resolves the id of the
 * module named in the record and passes it on through SingletonHolder1292. Transitions reports
 * RF_PARADOX_ZONE whatever the record holds.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    public sealed class RfParadoxReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_PARADOXRTX_REV_T review;
        
        public RfParadoxReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_rf_paradoxrtx_rev;
        }
        
        public override void Execute()
        {
            // The whole module field goes by reference into ResolveModuleId; unlike the RF remote
            // and zone rules, no module type or separate number is given.
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveModuleId(DuneHarbor.Invoke(this),ref review.m_module));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                return ReviewBase.Transitions.RF_PARADOX_ZONE;
            }
        }
    }
}
