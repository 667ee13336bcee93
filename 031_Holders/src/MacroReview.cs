/*
 * Handles a macro review record. Execute resolves the doer into entity 1 and creates a Macro
 * entity from the record's procedure number into entity 2. Transitions maps the macro control type
 * through a static switch.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
	public sealed class MacroReview : ReviewProcessor
	{
		ReviewContext context;

		IXLAVO.Integriti.IntegritiPlatformDefinitions.MACRO_REV_T revData;

		public MacroReview(ReviewContext context)
		{
			this.context = context;
			revData = context.Record.m_rdata.m_macro_rev;
		}

		public override void Execute()
		{
			InstanceHolder03710.Get(this).Entity_1_ID = ReviewProcessor.ResolveEntityIdFromEntity(ref revData.m_doer.m_entity, DuneHarbor.Get(this));
			// The procedure number is shifted up by one before the byte cast, so procedure 0
			// becomes macro 1 and procedure 4 becomes macro 5. Procedure 255 gives 256, which an
			// unchecked byte cast wraps to 0.
			InstanceHolder03710.Get(this).Entity_2_ID = ReviewProcessor.CreateEntity<Macro>((byte)(revData.m_procedure + 1U), DuneHarbor.Get(this));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return MapMacroControlToTransition(revData.m_type);
			}
		}

		internal static ReviewBase.Transitions MapMacroControlToTransition(MACRO_CONTROL_T control)
		{
			switch (control)
			{
				case MACRO_CONTROL_T.MACRO_NONE:
					return ReviewBase.Transitions.Review_Macro_None;

				case MACRO_CONTROL_T.MACRO_ASSIGNED:
					return ReviewBase.Transitions.Review_Macro_Assigned;

				case MACRO_CONTROL_T.MACRO_UNASSIGNED:
					return ReviewBase.Transitions.Review_Macro_Unassigned;

				// Unlisted control values return Review_Macro_UPO.
				default:
					return ReviewBase.Transitions.Review_Macro_UPO;
			}
		}
	}
}
