/*
 * Handles a global state review record. Execute resolves the record's input data into entity 1 and
 * the doer into entity 2. Transitions maps the record's new global state to a transition through a
 * static switch. The two members read different fields of the record and can be called in any
 * order.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
	public sealed class GlobalStateReview : ReviewProcessor
	{
		ReviewContext context;

		IXLAVO.Integriti.IntegritiPlatformDefinitions.ZST_REV_T revData;

		public GlobalStateReview(ReviewContext context)
		{
			this.context = context;
			revData = context.Record.m_rdata.m_zst_rev;
		}

		public override void Execute()
		{
			// The generic arguments pair the record's INPUT_T data with the Input entity type for
			// resolution.
			InstanceHolder03710.Get(this).Entity_1_ID = ReviewProcessor.ResolveStructEntity<INPUT_T, Input>(ref revData.m_input, DuneHarbor.Get(this));
			InstanceHolder03710.Get(this).Entity_2_ID = ReviewProcessor.ResolveEntityIdFromEntity(ref revData.m_doer.m_entity, DuneHarbor.Get(this));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				// Depends only on m_global_new_state, not on anything Execute writes.
				return MapGlobalStateToTransition(revData.m_global_new_state);
			}
		}

		/// <summary>
		/// The pairing of states to transitions lives only in these case labels. When adding a
		/// state, add a case here, or it falls into the default.
		/// </summary>
		internal static ReviewBase.Transitions MapGlobalStateToTransition(GLOBAL_STATES_T state)
		{
			switch (state)
			{
				case GLOBAL_STATES_T.GLOBAL_STATE_ALARM:
					return ReviewBase.Transitions.Review_Dot_MoveToUnlocked;

				case GLOBAL_STATES_T.GLOBAL_STATE_MASK:
					return ReviewBase.Transitions.Review_Dot_MoveToClosed;

				case GLOBAL_STATES_T.GLOBAL_STATE_ORIENT:
					return ReviewBase.Transitions.Review_Dot_NormalUnlock;

				case GLOBAL_STATES_T.GLOBAL_STATE_FAULT:
					return ReviewBase.Transitions.Review_Dot_DoorHeldOpen;

				case GLOBAL_STATES_T.GLOBAL_STATE_RANGE:
					return ReviewBase.Transitions.Review_Dot_UserPulseDoor;

				case GLOBAL_STATES_T.GLOBAL_STATE_TAMPERL:
					return ReviewBase.Transitions.Review_Dot_AutoUnlock;

				case GLOBAL_STATES_T.GLOBAL_STATE_TAMPERH:
					return ReviewBase.Transitions.Review_Dot_AutoClose;

				case GLOBAL_STATES_T.GLOBAL_STATE_TAMPER:
					return ReviewBase.Transitions.Review_Dot_FailSecure;

				case GLOBAL_STATES_T.GLOBAL_STATE_ZST_FAIL:
					return ReviewBase.Transitions.Review_Dot_FailSecureTemp;

				case GLOBAL_STATES_T.GLOBAL_STATE_LOW_BATT:
					return ReviewBase.Transitions.Review_Dot_FailSecurePerm;

				case GLOBAL_STATES_T.GLOBAL_STATE_CRYPT_FAIL:
					return ReviewBase.Transitions.Review_Dot_FailSecurePark;

				case GLOBAL_STATES_T.GLOBAL_STATE_POLL_FAIL:
					return ReviewBase.Transitions.Review_Dot_FailSecureParkOff;

				case GLOBAL_STATES_T.GLOBAL_STATE_12:
					return ReviewBase.Transitions.Review_Dot_LockdownPND;

				case GLOBAL_STATES_T.GLOBAL_STATE_SOAKING:
					return ReviewBase.Transitions.Review_Dot_Lockdown;

				case GLOBAL_STATES_T.GLOBAL_STATE_SOAK_FAIL:
					return ReviewBase.Transitions.Review_Dot_LockdownOff;

				case GLOBAL_STATES_T.GLOBAL_STATE_NONE:
					return ReviewBase.Transitions.Review_Dot_None;

				// Unlisted values, such as a numeric code the enum does not name, return
				// Review_Dot_UPO instead of throwing.
				default:
					return ReviewBase.Transitions.Review_Dot_UPO;
			}
		}
	}
}
