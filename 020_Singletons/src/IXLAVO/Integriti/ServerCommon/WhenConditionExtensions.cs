using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.ServerCommon
{
    internal static class WhenConditionExtensions
    {
        /// <summary>
        /// The condition as one value, read as PermissionCache2 reads it: a deny that always applies
        /// makes it never; otherwise it is as the allow rules, variable while a deny rule may apply.
        /// </summary>
        internal static ConditionType ToConditionType(this WhenCondition condition)
        {
            if (condition.DenyWhen.ConditionType == ConditionType.Always)
                return ConditionType.Never;
            if (condition.AllowWhen.ConditionType == ConditionType.Always && condition.DenyWhen.ConditionType == ConditionType.Never)
                return ConditionType.Always;
            return condition.AllowWhen.ConditionType == ConditionType.Never ? ConditionType.Never : ConditionType.Variable;
        }
    }
}
