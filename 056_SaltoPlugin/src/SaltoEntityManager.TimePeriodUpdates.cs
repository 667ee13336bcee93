using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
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
                // The result names the period's change (the period rebuilt from its id, as a delete rebuilds
                // its entity), which ProcessEntitySync reads for the change's row version.
                var res = new EntitySyncResult()
                {
                    EntityId = update.TimePeriodID,
                    Change = PendingEntitySync.Create(EntityChange.Create((Entity)EntityManager.CreateInstance(update.TimePeriodID)), update.EntityChange)
                };
                results.Add(ProcessEntitySync(res, update.EntityChange));
            }
            return results;
        }
    
        /// <summary>
        /// The time periods a time-period, holiday or remote-unlock change touches: a time period
        /// is its own; a holiday touches every period with elements that follow holidays; a remote
        /// unlock carries none.
        /// </summary>
        private List<TimePeriod> GetIntegritiTimePeriods(EntityChange change)
        {
            if (change.DBObject is TimePeriod period)
                return new List<TimePeriod> { period };
            if (NaturalKey.GetEntityType(change.EntityId) == EntityType.Holiday)
            {
                using (IApiSession session = m_api.CreateSession())
                {
                    return session.Query<TimePeriod>().ToList().Where(p => p.Periods.Any(e => e.Holidays)).ToList();
                }
            }
            return new List<TimePeriod>();
        }

        /// <summary>
        /// Defers one lock-side table request per time period (the timezone or timed-period table
        /// the sub type names, built as CreateShipRequest builds a field's table), sent by the next
        /// sync ahead of the pending changes (BuildSyncResults). A period with no lock id is
        /// skipped, as its table builder logs.
        /// </summary>
        private void QueueEntityChanges(EntityType type, SaltoEntityType subType, SaltoSHIPRequestType requestType, long entityId, List<TimePeriod> timePeriods)
        {
            foreach (var period in timePeriods)
            {
                var propertyBagElement = new XElement($"{SaltoSHIPConstants.ObTagPrefix}{GetEntityTypeLabel(subType)}");
                bool added = subType == SaltoEntityType.TimedPeriodTable
                    ? AppendTimedPeriodTable(period, propertyBagElement, null)
                    : AppendTimezoneTable(period, propertyBagElement, null);
                if (!added) continue;

                var itemElement = new XElement(SaltoSHIPConstants.XmlTagItem, propertyBagElement);
                var tableElement = new XElement($"{SaltoSHIPConstants.ObTagPrefix}table",
                    new XElement($"{SaltoSHIPConstants.ObTagPrefix}attribute", string.Format("Table{0}", GetEntityTypeLabel(subType))),
                    itemElement);
                queuedTimePeriodUpdates.Add(new QueuedTimePeriodUpdate(
                    new SaltoSHIPRequest(tableElement, GetEntityValue(period, subType), period, subType, requestType)));
            }
        }

        /// <summary>
        /// Defers the timezone tables a permission container's door and zone records name, so they
        /// reach the lock with the container (always-allowed records, -1, and records without a
        /// period, 0, name none).
        /// </summary>
        private void QueueTimePeriodChanges(SaltoSHIPRequestType requestType, long containerId, List<PeriodRecord> records)
        {
            var timePeriodIds = records.Select(r => r.TimePeriodID).Where(id => id > 0).Distinct().ToList();
            if (!timePeriodIds.Any()) return;
            using (IApiSession session = m_api.CreateSession())
            {
                var periods = timePeriodIds.Select(id => session.GetObject<TimePeriod>(id)).Where(p => p != null).ToList();
                QueueEntityChanges(EntityType.TimePeriod, SaltoEntityType.TimezoneTable, requestType, containerId, periods);
            }
        }
    }
}
