/*
 * Three cleanup routines for the scheduler, each opening its own session from CreateSession and
 * deleting rows through it. One deletes client connections that belong to other servers of type 1
 * that pass IsServerReady. One deletes controller ID pre-allocations owned by servers of type 0.
 * One purges pending out-of-band controller writes older than two minutes, deleting by sequence ID
 * and then by age.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        void DeleteStaleClientConnections()
        {
            using (ISession session = CreateSession())
            {
                var serverQuery = session
                    .CreateLinqQuery<ServerInstance>();
                // Drops the local server by matching its ID against MachineSettings.LocalServerId.
                List<ServerInstance> servers = serverQuery
                    .Where(server => (int)server.ServerType == 1 && server.ID != MachineSettings.LocalServerId)
                    .ToList();

                // This LINQ sequence is deferred, so IsServerReady runs when the connection query
                // consumes it, not at this line.
                IEnumerable<Guid> serverIds = servers
                    .Where(server => IsServerReady(server))
                    .Select(server => server.ID);
                var connectionQuery = session
                    .CreateLinqQuery<ClientConnection>();

                // ToList materializes the matches before any delete, so the loop does not run over
                // a query while rows are being removed.
                foreach (ClientConnection connection in connectionQuery
                             .Where(item => serverIds.Contains(item.Server.ID))
                             .ToList())
                {
                    session.Delete(connection);
                }
            }
        }

        void DeleteControllerPreAllocations()
        {
            using (ISession session = CreateSession())
            {
                var servers = session
                    .CreateLinqQuery<ServerInstance>().ToList();
                IEnumerable<Guid> serverIds = servers
                    .Where(server => (int)server.ServerType == 0)
                    .Select(server => server.ID);
                // Returns before the pre-allocation query when no server has type 0.
                if (!serverIds.Any())
                    return;
                var preAllocationQuery = session
                    .CreateLinqQuery<ControllerIDPreAllocation>();

                List<ControllerIDPreAllocation> preAllocations = preAllocationQuery
                    .Where(item => serverIds.Contains(item.OwningServerInstance.ID))
                    .ToList();

                if (!preAllocations.Any())
                    return;
                VocaUtilities.Log(LogLevel.Debug,
                    "Deleting {0} ControllerIDPreAllocation for servers which are now serverType=0",
                    preAllocations.Count);
                foreach (ControllerIDPreAllocation control in preAllocations)
                {
                    session.Delete(control);
                }
            }
        }

        void PurgeExpiredPendingWrites()
        {
            using (ISession session = CreateSession())
            {
                var pendingWriteQuery = session
                    .CreateLinqQuery<PendingOutOfBandControllerWrite>();
                // The cutoff comes from the current time, so a run at 10:05 selects writes added
                // before 10:03.
                List<PendingOutOfBandControllerWrite> expiredWrites = pendingWriteQuery
                    .Where(write => write.DateTimeAdded < DateTimeOffset.Now.AddMinutes(-2))
                    .ToList();
                if (!expiredWrites.Any())
                {
                    return;
                }

                // Each distinct sequence ID gets one DELETE, which removes every row with that ID,
                // including rows newer than the cutoff. For example, expired IDs 7, 7 and 9 give
                // two statements.
                foreach (IGrouping<long, PendingOutOfBandControllerWrite> group in expiredWrites
                             .GroupBy(write => write.OutOfBandSequenceID))
                {
                    int num = ((IDataSession)session).Execute(
                        "DELETE FROM PendingControllerOobWrite WHERE OutOfBandSequenceID = @0",
                        group.Key);
                }

                // Deletes rows added at or before the newest expired timestamp, except rows whose
                // sequence ID is among the five most recent with DecodeAttempt = 0. Max only runs
                // here because the early return above guarantees expiredWrites is not empty.
                int num2 = ((IDataSession)session).Execute(
                    "DELETE FROM PendingControllerOobWrite WHERE DateTimeAdded <= @0 AND OutOfBandSequenceID NOT IN (SELECT TOP 5 OutOfBandSequenceID FROM PendingControllerOobWrite WHERE DecodeAttempt = 0 ORDER BY DateTimeAdded DESC)",
                    expiredWrites.Max(write => write.DateTimeAdded));
            }
        }
    }
}
