/*
 * Maps a count review record to holder fields and a transition, branching on the type of entity
 * the record names. Execute and Transitions each resolve that entity themselves, so Transitions
 * does not depend on Execute having run. Door counts are stored as a user state change; other
 * counts keep the raw number.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
	public sealed class CountReview : ReviewProcessor
	{
		ReviewContext context;

		IXLAVO.Integriti.IntegritiPlatformDefinitions.COUNT_REV_T revData;

		public CountReview(ReviewContext context)
		{
			this.context = context;
			revData = context.Record.m_rdata.m_count_rev;
		}

		public override void Execute()
		{
			long doerId = ReviewProcessor.ResolveEntityIdFromEntity(ref revData.m_doer.m_entity, DuneHarbor.Get(this));
			long entityId = ReviewProcessor.ResolveEntityIdFromEntity(ref revData.m_entity, DuneHarbor.Get(this));

			// A door puts the doer first and looks the count up as an input number. Every other
			// entity type takes the else branch.
			if (NaturalKey.GetEntityType(entityId) == EntityType.Door)
			{
				InstanceHolder03710.Get(this).Entity_1_ID = doerId;
				InstanceHolder03710.Get(this).Entity_2_ID = entityId;
				// In an unchecked context the byte cast keeps only the low eight bits, so a count
				// of 260 resolves input 4.
				InstanceHolder03710.Get(this).Object_1 = ReviewProcessor.ResolveEntityId(DuneHarbor.Get(this), EntityType.Input, (byte)revData.m_count);
				InstanceHolder03710.Get(this).Type = ReviewBase.ReviewTypes.UserStateChange;
				InstanceHolder03710.Get(this).m_containsUserStateChange = true;
			}
			else
			{
				// Here the order flips: the counted entity is entity 1 and the doer is entity 2,
				// and the count is stored as a plain number.
				InstanceHolder03710.Get(this).Entity_1_ID = entityId;
				InstanceHolder03710.Get(this).Entity_2_ID = doerId;
				InstanceHolder03710.Get(this).Object_1 = (int)revData.m_count;
			}
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				long entityId = ReviewProcessor.ResolveEntityIdFromEntity(ref revData.m_entity, DuneHarbor.Get(this));

				// Any entity type other than input or door yields Review_Count_Unknown.
				if (NaturalKey.GetEntityType(entityId) == EntityType.Input)
				{
					return ReviewBase.Transitions.Review_Count_Input;
				}
				else if (NaturalKey.GetEntityType(entityId) == EntityType.Door)
				{
					return ReviewBase.Transitions.Review_Count_Door;
				}
				else
				{
					return ReviewBase.Transitions.Review_Count_Unknown;
				}
			}
		}
	}
}
