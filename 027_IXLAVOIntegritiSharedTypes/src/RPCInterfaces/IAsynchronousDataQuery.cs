/*
 * Remote query set up with an entity type, filter and sort; Refresh runs it, QueryCompleted is
 * raised on the client, and IndexOf and GetRange read the results.
 */
using System;
using System.Collections;
using IXLAVO.ORM.Criteria;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IAsynchronousDataQuery : IRPCInterface
    {
        event EventHandler<QueryCompletedEventArgs> QueryCompleted;

        void SetQueryParameters(Type entityType, FilterExpression filter, SortExpression sort);

        void Refresh();

        int IndexOf(object id);

        IList GetRange(int index, int count);
    }
}
