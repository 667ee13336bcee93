/*
 * Turns a door review record into a review entry. The constructor takes the door part of the
 * record's data. Execute builds an identifier for the door from its number and resolves the doer
 * entity, handing both on with InstanceHolder03710.Invoke(this). Transitions turns the record's
 * review type into a ReviewBase transition through the static MapDoorReviewTransition, which other
 * code in the same assembly can also call because it is internal.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using ReviewBase=IXLAVO.Integriti.DbObjects.ReviewBase;
using DbObjects=IXLAVO.Integriti.DbObjects;
namespace Holders
{
    public sealed class DoorReviewRule : ReviewProcessor
    {
        ReviewContext context;IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REV_T review;
        
        public DoorReviewRule(ReviewContext reviewContext)
        {
            context=reviewContext;review=reviewContext.Record.m_rdata.m_door_rev;
        }
        
        public override void Execute()
        {
            // Unlike the area rule, the door identifier comes from Holder003 and is built from
            // three parts. These are SelfHolder65.Apply on DuneHarbor's result narrowed to ushort,
            // the fixed entity type 18, and the door number passed through SingletonHolder0510.
            SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this),Holder003.Invoke((ushort)SelfHolder65.Apply(DuneHarbor.Invoke(this)),(DbObjects.EntityType)18,SingletonHolder0510.Invoke(review.m_door_num)));
            // The doer is resolved the same way as in the area, holiday, schedule and time period
            // rules: the record's entity goes by reference into ResolveEntityIdFromEntity.
            Marker034.Apply(InstanceHolder03710.Invoke(this),ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity,DuneHarbor.Invoke(this)));
        }
        
        public override ReviewBase.Transitions Transitions
        {
            get 
            {
                // The transition depends only on m_type; neither the door number nor the doer
                // affects it.
                return MapDoorReviewTransition(review.m_type);
            }
        }
        
        /// <summary>
        /// Translates each DOOR_REVIEW_T value to the ReviewBase transition of matching meaning,
        /// with twenty explicit cases. The input cases swap word order, so RV_DOOR_IN_INPUT_ACTIVE
        /// becomes DOOR_INPUT_IN_ACTIVE. A new case therefore cannot always be written by just
        /// dropping the RV_ prefix.
        /// </summary>
        internal static ReviewBase.Transitions MapDoorReviewTransition(IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T doorReview)
        {
            // Any value without a case falls to default and yields UNKNOWN rather than throwing.
            // This includes a member added to DOOR_REVIEW_T later and a raw number cast into the
            // enum.
            switch(doorReview)
            {case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_LATENT_ALARM:return ReviewBase.Transitions.DOOR_LATENT_ALARM;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_LATENT_ALARM_RST:return ReviewBase.Transitions.DOOR_LATENT_ALARM_RST;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_FORCE_ALARM:return ReviewBase.Transitions.DOOR_FORCE_ALARM;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_FORCE_ALARM_RST:return ReviewBase.Transitions.DOOR_FORCE_ALARM_RST;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_EXIT_GRANT:return ReviewBase.Transitions.DOOR_EXIT_GRANT;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_EXIT_DOUR_TIMEOUT:return ReviewBase.Transitions.DOOR_EXIT_DOUR_TIMEOUT;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_EXIT_RTT_TIMEOUT:return ReviewBase.Transitions.DOOR_EXIT_RTT_TIMEOUT;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_ENTRY_GRANT:return ReviewBase.Transitions.DOOR_ENTRY_GRANT;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_ENTRY_DOUR_TIMEOUT:return ReviewBase.Transitions.DOOR_ENTRY_DOUR_TIMEOUT;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_ENTRY_WKT_TIMEOUT:return ReviewBase.Transitions.DOOR_ENTRY_WKT_TIMEOUT;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_ENTRY_RTT_TIMEOUT:return ReviewBase.Transitions.DOOR_ENTRY_RTT_TIMEOUT;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_IN_INPUT_ACTIVE:return ReviewBase.Transitions.DOOR_INPUT_IN_ACTIVE;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_IN_INPUT_INACTIVE:return ReviewBase.Transitions.DOOR_INPUT_IN_INACTIVE;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_EX_INPUT_ACTIVE:return ReviewBase.Transitions.DOOR_INPUT_EX_ACTIVE;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_EX_INPUT_INACTIVE:return ReviewBase.Transitions.DOOR_INPUT_EX_INACTIVE;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_FRZ_INPUT_ACTIVE:return ReviewBase.Transitions.DOOR_INPUT_FRZ_ACTIVE;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_FRZ_INPUT_INACTIVE:return ReviewBase.Transitions.DOOR_INPUT_FRZ_INACTIVE;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_MODECHANGE: return ReviewBase.Transitions.DOOR_MODECHANGE;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_LIFT_MODECHANGE: return ReviewBase.Transitions.DOOR_LIFT_MODECHANGE;case IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_REVIEW_T.RV_DOOR_AUX_OUTPUT_ON:return ReviewBase.Transitions.DOOR_AUX_OUTPUT_ON;default:return ReviewBase.Transitions.UNKNOWN;}
        }
    }
}
