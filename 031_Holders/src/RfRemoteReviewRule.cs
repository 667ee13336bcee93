/*
 * Turns an RF remote review record into a review entry. Execute hands on four values, each through
 * a holder's Apply with InstanceHolder03710.Invoke(this): the RF module, the user, the item found
 * from the fob template record, and the device id. Transitions maps the common message field
 * through MapRfDeviceMessageTransition.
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
    public sealed class RfRemoteReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_REMOTE_REV_T review;
        
        public RfRemoteReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_rf_remote;
        }
        
        public override void Execute()
        {
            // The module is looked up by the fixed type MOD_RE and the record's module number, the
            // same call RfZoneReviewRule makes.
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveModuleId(DuneHarbor.Invoke(this),IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_RE,InstanceHolder0735.Invoke(review.m_common.m_mod_num)));
            // ResolveStructEntity is generic over the record struct USERID_T and the target
            // DbObjects.User. The user is therefore resolved from the record's user id, not from a
            // doer entity.
            Marker034.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveStructEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.USERID_T, IXLAVO.Integriti.DbObjects.User>(ref review.m_user,DuneHarbor.Invoke(this)));
            // The fob template record, converted by InstanceHolder0426 and cast to uint, is
            // resolved as an item of entity type 8.
            AreaRecorder.Apply(InstanceHolder03710.Invoke(this),ResolveItemId((DbObjects.EntityType)8,(uint)InstanceHolder0426.Invoke(review.m_fob_template_rec),DuneHarbor.Invoke(this)));
            // SelfHolder069 takes the device id by reference along with resource string 6482, the
            // same pair RfZoneReviewRule uses.
            SingletonHolder1244.Apply(InstanceHolder03710.Invoke(this),SelfHolder069.Invoke(ref review.m_common.m_device_id, ResourceStrings.GetString(6482)));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                return MapRfDeviceMessageTransition(review.m_common.m_message);
            }
        }
        
        /// <summary>
        /// Maps each of the eight RF_DEVICE_MSG_T responses to its RF_REMOTE transition. Any other
        /// message gives RF_REMOTE_UNKNOWN, not the general UNKNOWN that the door mapping uses.
        /// </summary>
        internal static ReviewBase.Transitions MapRfDeviceMessageTransition(IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_DEVICE_MSG_T message)
        {
            switch(message)
            {case IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_DEVICE_MSG_T.RV_RF_RESP_NO_LEARN:return ReviewBase.Transitions.RF_REMOTE_NO_LEARN;case IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_DEVICE_MSG_T.RV_RF_RESP_LEARN_FULL:return ReviewBase.Transitions.RF_REMOTE_LEARN_FULL;case IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_DEVICE_MSG_T.RV_RF_RESP_LTYPE_FULL:return ReviewBase.Transitions.RF_REMOTE_LEARN_TYPE_FULL;case IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_DEVICE_MSG_T.RV_RF_RESP_LEARN_OK:return ReviewBase.Transitions.RF_REMOTE_LEARN_OK;case IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_DEVICE_MSG_T.RV_RF_RESP_LEARNED:return ReviewBase.Transitions.RF_REMOTE_LEARNED;case IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_DEVICE_MSG_T.RV_RF_RESP_JAMMED:return ReviewBase.Transitions.RF_REMOTE_JAMMED;case IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_DEVICE_MSG_T.RV_RF_RESP_BATT_LOW:return ReviewBase.Transitions.RF_REMOTE_BATT_LOW;case IXLAVO.Integriti.IntegritiPlatformDefinitions.RF_DEVICE_MSG_T.RV_RF_RESP_INACTIVE:return ReviewBase.Transitions.RF_REMOTE_INACTIVE;default:return ReviewBase.Transitions.RF_REMOTE_UNKNOWN;}
        }
    }
}
