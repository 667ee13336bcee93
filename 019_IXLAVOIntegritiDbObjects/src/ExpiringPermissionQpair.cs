/*
 * Adds an optional start and expiry window to a permission pair, where DateTimeOffset.MinValue
 * means a bound is unset. GetConditionStatementType and BelongsInControllers both compare these
 * bounds with the current clock, so their results can change over time while the stored row stays
 * the same.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[EntityDisplayName("Permission", "Permissions")]
	public abstract partial class ExpiringPermissionQpair : PermissionQPair
	{
		protected ExpiringPermissionQpair() { }


		[ColumnAttribute]
		[IRDescription("True when permission has expired")]
		[IRDisplayName("Permission Expired")]
		public bool Expired { get; set; }


		[ColumnAttribute]
		[IRDisplayName("Start Date/Time")]
		[IRDescription("If selected will deny permission prior to datetime selected")]
		public DateTimeOffset StartDateTime { get; set; }


		[ColumnAttribute]
		[IRDisplayName("Expiry Date/Time")]
		[IRDescription("If selected will deny permission after datetime selected")]
		public DateTimeOffset ExpiryDateTime { get; set; }

		
		public override ConditionType GetConditionStatementType()
		{
			// A past expiry returns Never before the base class is asked. A future start is not
			// checked here, so such a pair falls through to the base result or to Variable.
			if (ExpiryDateTime != DateTimeOffset.MinValue && ExpiryDateTime < DateTimeOffset.Now)
				return ConditionType.Never;

			var ret = base.GetConditionStatementType();

			if (ret != ConditionType.Unknown)
				return ret;

			if (!HasStartOrEndTime())
				return ConditionType.Always;

			return ConditionType.Variable;
		}

		public override bool BelongsInControllers()
		{
			return !IsExpiredOrNotStarted();
		}

		public bool IsExpiredOrNotStarted()
		{
			if (!HasStartOrEndTime())
				return false;

			// An unset start (MinValue) is never after Now, so only a real future start makes the
			// second test true. Example: expiry yesterday gives true; expiry tomorrow with no
			// start gives false.
			if ((ExpiryDateTime != DateTimeOffset.MinValue && ExpiryDateTime < DateTimeOffset.Now) ||
			    StartDateTime > DateTimeOffset.Now)
				return true;

			return false;
		}

		public bool HasStartOrEndTime()
		{
			return StartDateTime != DateTimeOffset.MinValue || ExpiryDateTime != DateTimeOffset.MinValue;
		}
	}
}
