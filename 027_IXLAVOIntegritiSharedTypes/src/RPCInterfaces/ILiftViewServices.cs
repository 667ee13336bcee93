/*
 * Lift view services hand out a state query; the query is set to one lift view by Guid, raises
 * StateChanged, and GetStateChanges returns floor states as a list.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface ILiftViewServices : IRPCInterface
    {
        ILiftViewStateQuery CreateLiftViewQuery();
    }

    public interface ILiftViewStateQuery : IRPCInterface
    {
        void InitializeLiftView(Guid id);
        event EventHandler StateChanged;
        List<LiftFloorState> GetStateChanges();
    }
}
