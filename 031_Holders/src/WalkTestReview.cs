/*
 * Handles a walk test review record. Execute creates an Area entity from the record's area number
 * as entity 1 and resolves the doer as entity 2. Transitions always returns the walk test
 * transition.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
	public sealed class WalkTestReview : ReviewProcessor
	{
		ReviewContext context;

		IXLAVO.Integriti.IntegritiPlatformDefinitions.RV_WALKTEST_REV_T revData;

		public WalkTestReview(ReviewContext context)
		{
			this.context = context;
			revData = context.Record.m_rdata.m_walktest_rev;
		}

		public override void Execute()
		{
			// Unlike the macro number, the area is used as stored, with no +1 shift. The byte cast
			// keeps only its low eight bits.
			InstanceHolder03710.Get(this).Entity_1_ID = ReviewProcessor.CreateEntity<Area>((byte)revData.m_area, DuneHarbor.Get(this));
			InstanceHolder03710.Get(this).Entity_2_ID = ReviewProcessor.ResolveEntityIdFromEntity(ref revData.m_doer.m_entity, DuneHarbor.Get(this));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.Review_WalkTestRev;
			}
		}
	}
}
