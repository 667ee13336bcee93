using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    /// <summary>
    /// Results of InvokeAction come back through ActionStatus instead of a return value.
    /// </summary>
    public interface IEntityControlContext : IRPCInterface
    {
        event EventHandler<EntityControlStatusEventArgs> ActionStatus;
        /// <summary>
        /// edge selects which edge of the action is triggered; without one, the default edge (Assert).
        /// </summary>
        void InvokeAction(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge = ActionEdgeType.Assert);
    }
}
