/*
 * Decides from its condition type whether a single PermissionCondition holds now.
 */
using System;

namespace IXLAVO.Integriti.ServerCommon
{
    public class StateOracle : IStateOracle
    {
        public bool IsValid(PermissionCondition when)
        {
            switch (when.GetConditionStatementType())
            {
                case IXLAVO.Integriti.DbObjects.ConditionType.Always:
                    return true;
                case IXLAVO.Integriti.DbObjects.ConditionType.Never:
                    return false;
                // Within its time range the result is true unless Invert is set; when expired or
                // not started it is false whatever Invert says.
                case IXLAVO.Integriti.DbObjects.ConditionType.Variable:
                    {
                        if (when.IsExpiredOrNotStarted())
                            return false;

                        return !when.Invert;
                    }

                default:
                    return false;
            }
        }
    }
}
