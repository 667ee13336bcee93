/*
 * The numbered step methods each call exactly one private routine, so a step number picks one
 * task. Only ProcessGroupedReviews has its body here. It opens one session, reads the pending
 * review rows through the session's dialect, and groups them by the second tuple item. Each
 * group's first-item ids go back to the dialect with the group key, and any error text that comes
 * back is logged as a warning.
 */
using System;
using System.Linq;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        private void ProcessGroupedReviews()
        {
            // One session serves both the read and every group's processing, and it is disposed
            // after the last group.
            using (ISession session = context.GetSession())
            {
                var pending = ProviderExtensions.ToDialect(session).GetPendingReviewGroups(session);
                // Rows are grouped by Item2. For example, (1,A),(2,A),(3,B) gives group A with ids
                // [1,2] and group B with [3].
                foreach (var group in pending.GroupBy(x => x.Item2))
                {
                    var ids = group.Select(x => x.Item1).ToList();
                    // The dialect is looked up again from the same session for each group and
                    // returns error text rather than throwing for a failed group.
                    string error = ProviderExtensions.ToDialect(session).ProcessReviewGroup(session, ids, group.Key);
                    // A null or empty result means the group succeeded. A non-empty one is only
                    // logged, so the loop goes on to the remaining groups.
                    if (!string.IsNullOrEmpty(error))
                    {
                        // The format arguments are the number of ids in the group and the returned
                        // error text.
                        Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(21695), new object[] { ids.Count, error });
                    }
                }
            }
        }

        private void RunStep01()
        {
            RefreshReviews();
        }

        private void RunStep02()
        {
            DeleteControllerPreAllocations();
        }

        private void RunStep03()
        {
            ReviewDoors();
        }

        private void RunStep04()
        {
            ReviewUnlicensedEndpoints();
        }

        private void RunStep05()
        {
            ReviewActiveUsers();
        }

        private void RunStep06()
        {
            ReviewExpiringQualifications();
        }

        private void RunStep07()
        {
            CreateReviewsForCards();
        }

        private void RunStep08()
        {
            ReviewCredentials();
        }

        private void RunStep09()
        {
            DeleteStaleClientConnections();
        }

        private void RunStep10()
        {
            PurgeExpiredPendingWrites();
        }

        private void RunStep11()
        {
            SendHeartBeat();
        }

        private void RunStep12()
        {
            ExpirePermissions();
        }

        private void RunStep13()
        {
            ProcessDoorSchedules();
        }

        private void RunStep14()
        {
            ReviewOperatorPolicies();
        }

        private void RunStep15()
        {
            ScheduleSessionWork();
        }

        private void RunStep16()
        {
            LoadCommunicationServiceIds();
        }

        private void RunStep17()
        {
            SyncPermissionGroups();
        }

        private void RunStep18()
        {
            SyncDevices();
        }

        private void RunStep19()
        {
            UpdateThirdPartyControllerStates();
        }

        private void RunStep20()
        {
            SyncIntegrationStates();
        }

        private void RunStep21()
        {
            ProcessReviews();
        }

        private void RunStep22()
        {
            FlagBatteryReplacements();
        }

        private void RunStep23()
        {
            ExecuteDatabaseStatements();
        }

        private void RunStep24()
        {
            RunDatabaseCheck();
        }

        private void RunStep25()
        {
            PurgeExpiredEvidence();
        }

        private void RunStep26()
        {
            CheckServerHealth();
        }

        private void RunStep27()
        {
            CheckDriveSpace();
        }

        private void RunStep28()
        {
            // Step 28 is the one step whose routine is defined in this file.
            ProcessGroupedReviews();
        }

        private void RunStep29()
        {
            RecordPerformanceSnapshot();
        }

        private void RunStep30()
        {
            RunSessionOperation();
        }
    }
}
