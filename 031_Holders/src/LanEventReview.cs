/*
 * Handles a LAN event review record. Execute resolves the doer held inside the record's LAN state
 * into entity 1. Transitions maps the event's category type to an information, warning or error
 * transition.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
	public sealed class LanEventReview : ReviewProcessor
	{
		ReviewContext context;

		IXLAVO.Integriti.IntegritiPlatformDefinitions.RT_LAN_EVENTS_T revData;

		public LanEventReview(ReviewContext context)
		{
			this.context = context;
			revData = context.Record.m_rdata.m_lan_event_rev;
		}

		public override void Execute()
		{
			// The doer sits one level deeper here than in the other review records, under
			// m_lan_state.
			InstanceHolder03710.Get(this).Entity_1_ID = ReviewProcessor.ResolveEntityIdFromEntity(ref revData.m_lan_state.m_doer.m_entity, DuneHarbor.Get(this));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return MapCategoryToTransition(revData.m_category.m_type);
			}
		}

		internal static ReviewBase.Transitions MapCategoryToTransition(RT_LAN_EVENT_CAT_T category)
		{
			switch (category)
			{
				case RT_LAN_EVENT_CAT_T.RT_LAN_EVENT_INFORMATION:
					return ReviewBase.Transitions.Review_LanEventCat_Information;

				case RT_LAN_EVENT_CAT_T.RT_LAN_EVENT_WARNING:
					return ReviewBase.Transitions.Review_LanEventCat_Warning;

				case RT_LAN_EVENT_CAT_T.RT_LAN_EVENT_ERROR:
					return ReviewBase.Transitions.Review_LanEventCat_Error;

				// Any other category value returns Review_LanEventCat_UPO.
				default:
					return ReviewBase.Transitions.Review_LanEventCat_UPO;
			}
		}
	}
}
