using System;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.ServerCommon
{
    /// <summary>
    /// A single condition of a permission chain: an optional schedule entity, an inversion flag and
    /// an optional start/expiry window. MinValue in a time field means that bound is unset.
    /// </summary>
    public class PermissionCondition
    {
        /// <summary>
        /// These shared singletons stand for an unconditional true and false. Having no entity and
        /// no time makes Always reduce to TrueStatic, and the inverted Never to FalseStatic.
        /// </summary>
        public static PermissionCondition Always { get; } = new PermissionCondition();

        public static PermissionCondition Never { get; } = new PermissionCondition { Invert = true };

        private PermissionCondition() { }

        private PermissionCondition(PermissionQPair permission)
        {
            // An entity id of 0 means no schedule entity, which also covers a missing one.
            this.WhenEntityId = permission.When?.ID ?? 0;
            this.Invert = permission.Invert;

            if (!(permission is ExpiringPermissionQpair expiration))
            {
                return;
            }

            this.StartDateTime = expiration.StartDateTime;
            this.ExpiryDateTime = expiration.ExpiryDateTime;
        }

        /// <summary>
        /// The ID of the when entity. for A permission query pair.
        /// </summary>
        public long WhenEntityId { get; private set; }

        /// <summary>
        /// Determines if the condition should be inverted.
        /// </summary>
        public bool Invert { get; private set; }

        /// <summary>
        /// The start time of the condition.
        /// </summary>
        public DateTimeOffset StartDateTime { get; private set; }

        /// <summary>
        /// The end time of the condition.
        /// </summary>
        public DateTimeOffset ExpiryDateTime { get; private set; }

        /// <summary>
        /// Creates a condition pair from a permission query pair.
        /// </summary>
        /// <param name="permission">The permission.</param>
        /// <returns></returns>
        public static PermissionCondition CreatePermissionCondition(PermissionQPair permission)
        {
            // Static outcomes are swapped for the shared singletons, so equal static conditions
            // always compare and hash the same.
            switch (permission.GetConditionStatementType())
            {
                case ConditionType.Variable:
                    return new PermissionCondition(permission);
                case ConditionType.Never:
                    return PermissionCondition.Never;
                case ConditionType.Always:
                    return PermissionCondition.Always;
            }

            return new PermissionCondition(permission);
        }

        /// <summary>
        /// Evaluates if this statement is a definite true, false, or  dynamic
        /// </summary>
        /// <returns></returns>
        public ConditionType GetConditionStatementType()
        {
            // We have a time limit.
            var hasTimeLimit = this.HasStartOrEndTime();

            // The reduction depends on DateTimeOffset.Now, so a Dynamic or FalseStatic result can
            // change as time passes. It should be recomputed rather than cached for long.
            var notStarted = hasTimeLimit && this.StartDateTime > DateTimeOffset.Now;

            if (notStarted)
            {
                // A non-inverted condition before its start is false, whatever entity it has.
                if (!this.Invert)
                {
                    return ConditionType.Never;
                }
            }

            // Second we must have an entity ID.
            if (this.WhenEntityId != 0)
            {
                return ConditionType.Variable;
            }

            if (hasTimeLimit)
            {
                // An inverted condition before its start is statically true. An expiry that has
                // already passed is not reduced here; it stays Dynamic.
                if (notStarted && this.Invert)
                {
                    return ConditionType.Always;
                }

                return ConditionType.Variable;
            }

            if (this.Invert)
            {
                return ConditionType.Never;
            }

            // Lastly, if we get here we know it is statically true.
            return ConditionType.Always;
        }

        /// <summary>
        /// Is the condition expired.
        /// </summary>
        /// <returns></returns>
        public bool IsExpiredOrNotStarted()
        {
            if (!this.HasStartOrEndTime())
            {
                return false;
            }

            // Unset bounds count as MinValue. An unset start never blocks, and an unset expiry
            // never expires.
            return this.StartDateTime > DateTimeOffset.Now ||
                (this.ExpiryDateTime != DateTimeOffset.MinValue && this.ExpiryDateTime < DateTimeOffset.Now);
        }

        /// <summary>
        /// Determines if this condition statement has either a start or expiry time.
        /// </summary>
        /// <returns></returns>
        public bool HasStartOrEndTime()
        {
            return this.ExpiryDateTime != DateTimeOffset.MinValue || this.StartDateTime != DateTimeOffset.MinValue;
        }

        public override bool Equals(object obj)
        {
            if (obj is PermissionCondition statement)
            {
                // The tuple comparison compares DateTimeOffset values by instant, not by offset.
                // Two times written with different offsets but the same moment are equal.
                return
                    (this.WhenEntityId, this.Invert, this.ExpiryDateTime, this.StartDateTime) ==
                    (statement.WhenEntityId, statement.Invert, statement.ExpiryDateTime, statement.StartDateTime);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return (WhenEntityId, Invert, ExpiryDateTime, StartDateTime).GetHashCode();
        }
    }
}
