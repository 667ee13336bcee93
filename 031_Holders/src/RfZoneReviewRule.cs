/*
 * Turns an RF zone review record into a review entry. Execute resolves the RF module and the
 * device id as the RF remote rule does, then adds the zone index through SelfHolder0192.
 * Transitions splits zones into low and high inputs by index.
 */
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using System.Data;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    public sealed class RfZoneReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_ZONE_REV_T review;
        
        public RfZoneReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_rf_zone;
        }
        
        public override void Execute()
        {
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveModuleId(DuneHarbor.Invoke(this),IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_RE,InstanceHolder0735.Invoke(review.m_common.m_mod_num)));
            SingletonHolder1244.Apply(InstanceHolder03710.Invoke(this),SelfHolder069.Invoke(ref review.m_common.m_device_id, ResourceStrings.GetString(6482)));
            SelfHolder1003.Apply(InstanceHolder03710.Invoke(this),SelfHolder0192.Invoke(ref review.m_zone_index));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                // Indexes below 32 give RF_DEVICE_ZONE_INPUT_LOW and 32 upward give
                // RF_DEVICE_ZONE_INPUT_HIGH. For example, index 31 is low and index 32 is high.
                return review.m_zone_index<32?ReviewBase.Transitions.RF_DEVICE_ZONE_INPUT_LOW:ReviewBase.Transitions.RF_DEVICE_ZONE_INPUT_HIGH;
            }
        }
    }
}
