/*
 * Reports queued Salto sync statuses as warning transitions in the log. FlushQueuedStatuses takes
 * a snapshot of the shared queue and clears it. It then passes the RemoveFailed statuses and the
 * Pending statuses to ReportSyncStatuses as two separate groups. ReportSyncStatuses writes one
 * entry per non-empty group, with a breakdown by entity type.
 */
using DevExpress.XtraEditors.Registrator;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Access;
using IXLAVO.Integriti.DbObjects.Salto;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM.Interface.Model.Password;
using IXLAVO.Util;
using SaltoAPI;
using SaltoAPI.API;
using SaltoAPI.Model;
using SaltoAPI.Web.ApiModels;
using SaltoAPI.Web.ApiModels.Requests.AccessGroup;
using SaltoAPI.Web.ApiModels.Requests.Door;
using SaltoAPI.Web.ApiModels.Requests.PinCode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using static IXLAVO.Integriti.DbObjects.Salto.SaltoPlugin;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager : CustomFieldManager
    {
        private void FlushQueuedStatuses()
        {
            List<QueuedEntitySyncStatus> accumulated;
            // Copies and clears under queuedStatusLock so statuses queued while reporting go to the next
            // flush and none is reported twice.
            lock (queuedStatusLock)
            {
                accumulated = queuedEntitySyncStatuses.ToList();
                queuedEntitySyncStatuses.Clear();
            }

            // Failures are reported before pending items, and each call receives statuses of a
            // single state.
            var failures = accumulated.Where(s => s.State == SaltoSyncState.RemoveFailed);
            ReportSyncStatuses(failures);

            var pending = accumulated.Where(s => s.State == SaltoSyncState.Pending);
            ReportSyncStatuses(pending);
        }
        private void ReportSyncStatuses(IEnumerable<QueuedEntitySyncStatus> statuses)
        {
            // An empty group logs nothing, so a flush with nothing queued writes no entry.
            if (!statuses.Any())
                return;

            var total = statuses.Count();
            // This equals total for a RemoveFailed group and is zero for a Pending group; for
            // example, three pending items give 0 of 3.
            var batchItems = statuses.Where(s => s.State == SaltoSyncState.RemoveFailed).Count();
            var typeSummaries = new List<string>();
            // Only types found among the EntityMap keys get a summary line, but every status still
            // counts in total.
            foreach (var t in entityStateManager.EntityMap.Keys.Select(t => t.GetSaltoPluginEntityType()).Distinct())
            {
                var batchStatuses = statuses.Where(s => s.Type.GetSaltoPluginEntityType() == t);
                if (batchStatuses == null)
                    continue;

                if (!batchStatuses.Any())
                    continue;

                // The attribute's Name labels this type's summary line, which also carries its
                // failure count and its item count.
                var statusAttr = t.GetCustomAttribute<QueueForSaltoSyncAttribute>(false);
                var typeFailures = batchStatuses.Where(s => s.State == SaltoSyncState.RemoveFailed);
                typeSummaries.Add(string.Format(LanguageManager.GetString(ILanguageStringsIntegration.SaltoBatchPendingType), typeFailures.Count(), batchStatuses.Count(), statusAttr.Name));
            }

            // The first item's state stands for the whole group, because FlushQueuedStatuses
            // passes only one state per call.
            var statusString = statuses.First().State == SaltoSyncState.RemoveFailed ? LanguageManager.GetString(ILanguageStringsIntegration.SaltoSyncStateRemoveFailed) : LanguageManager.GetString(ILanguageStringsIntegration.SaltoSyncStatePending);
            var opCode = statuses.First().State == SaltoSyncState.RemoveFailed ? Transitions.SaltoOfflineRemoveFailed : Transitions.SaltoOfflineBatchPending;
            var logString = string.Format(LanguageManager.GetString(ILanguageStringsIntegration.SaltoSyncStatePendingReasons), batchItems, total, statusString, string.Join("\n", typeSummaries));
            IXLAVO.Integriti.Extensions.Logging_LogTransition(logger, logString, m_deviceInfo, null, opCode, Levels.Warning, DateTimeOffset.Now);
        }
    }
}
