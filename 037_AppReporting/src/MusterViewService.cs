/*
 * Answers muster view queries over RPC by returning a new MusterViewTracker for the requested view
 * ID.
 */
using System;

namespace App.Reporting
{
    sealed class MusterViewService : IXLAVO.Integriti.SharedTypes.RPCInterfaces.IMusterViewServices, IXLAVO.RPC.IRPCInterface
    {
        public IXLAVO.Integriti.SharedTypes.RPCInterfaces.IMusterViewStateQuery CreateMusterViewQuery(Guid musterViewID)
        {
            // No caching, so repeated calls with one ID yield separate trackers.
            MusterViewTracker ret = new MusterViewTracker(musterViewID);
            return ret;
        }
    }
}
