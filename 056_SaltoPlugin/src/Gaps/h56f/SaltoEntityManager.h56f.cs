using System.Collections.Generic;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        /// <summary>
        /// Sends the deferred time-period updates, each as its own change, and gives one result per
        /// update (as ProcessEntitySyncs does for the pending changes).
        /// </summary>
        private List<EntitySyncResult> BuildSyncResults(List<QueuedTimePeriodUpdate> updates)
        {
            var results = new List<EntitySyncResult>();
            foreach (var update in updates)
            {
                var res = new EntitySyncResult()
                {
                    EntityId = update.TimePeriodID
                };
                results.Add(ProcessEntitySync(res, update.EntityChange));
            }
            return results;
        }
    }
}
