/*
 * Reassigns permission-summary maintenance of non-premonition permission groups to this machine in
 * one transaction. It picks groups that have no managing server, or whose managing server is
 * another machine missing from a filtered server list.
 */
#nullable enable
using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        /// <summary>
        /// Assigns permission groups that have no maintaining server to this machine
        /// </summary>
        private void SyncPermissionGroups()
        {
            using var session = CreateSession();
            var servers = session.CreateLinqQuery<ServerInstance>().Where(s => (int)s.ServerType == 1 && s.DisablePermissionSummaryMaintenance != true).ToList();
            // Only servers that pass IsServerDisabled contribute IDs, and the groups they manage
            // are left alone.
            var serverIds = servers.Where(DelegateCache.SharedInstance.IsServerDisabled).Select(DelegateCache.SharedInstance.GetServerGuid);
            // Groups already managed by this machine are excluded, so repeated runs do not save
            // them again.
            var groups = session.CreateLinqQuery<PermissionGroup>().Where(group => !group.IsPremonition && (group.ServerManagingPermissionSummary == null || (group.ServerManagingPermissionSummary.ID != MachineSettings.MachineId && !serverIds.Contains(group.ServerManagingPermissionSummary.ID)))).ToList();

            using var transaction = session.BeginTransaction();
            try
            {
                foreach (PermissionGroup group in groups)
                {
                    group.ServerManagingPermissionSummary = new ServerInstance(MachineSettings.MachineId);
                    session.Save(group);
                }

                transaction.Commit();
                return;
            }
            catch (Exception)
            {
                // Any failure undoes every reassignment from this run and is swallowed, so the
                // caller gets no error.
                transaction.Rollback();
                return;
            }
        }
    }
}
