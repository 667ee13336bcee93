/*
 * Turns a battery test review record into holder fields. The constructor keeps the record's
 * battery test data. Execute resolves the module into entity 1 and the doer into entity 2, and
 * Transitions always returns the board test transition.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
	public sealed class BatteryTestReview : ReviewProcessor
	{
		ReviewContext context;

		IXLAVO.Integriti.IntegritiPlatformDefinitions.RV_BTEST_REV_T revData;

		public BatteryTestReview(ReviewContext context)
		{
			this.context = context;
			revData = context.Record.m_rdata.m_btest_rev;
		}

		public override void Execute()
		{
			// ResolveModuleId here takes the module field by reference, unlike the type-and-number
			// overload used for module and unibus info records.
			InstanceHolder03710.Get(this).Entity_1_ID = ReviewProcessor.ResolveModuleId(DuneHarbor.Get(this), ref revData.m_module);
			InstanceHolder03710.Get(this).Entity_2_ID = ReviewProcessor.ResolveEntityIdFromEntity(ref revData.m_doer.m_entity, DuneHarbor.Get(this));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.Review_BoardTestRev;
			}
		}
	}
}
