/*
 * Three scheduler tasks run on this part of the class. The first gathers process, thread-pool,
 * review-count and database-size metrics into a snapshot, logs them and saves the snapshot. The
 * second runs a dialect-specific operation against a session. The third flags LAN modules whose
 * batteries have outlived their rated life. Each task opens its own session through CreateSession
 * and disposes it when done. Only the snapshot task catches exceptions; errors in the other two
 * reach their caller.
 */
using System;
using System.Diagnostics;
using System.Linq;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        /// <summary>
        /// Fills one snapshot for the current server from several metric sources, then stores it in
        /// a new session.
        /// </summary>
        private void RecordPerformanceSnapshot()
        {
            try
            {
                var performanceSnapshot = ServerPerformanceMonitoringSnapshot.Create(context.ServerId);
                performanceSnapshot.CpuUsagePercent = (int)MemoryMetrics.GetProcessorUsagePercent();
                // Keeps the larger of the current reading and whatever value Create left in the
                // field, so the stored figure never drops below it: a reading of 512 against a
                // field holding 600 stores 600. Elapsed seconds below follow the same rule.
                performanceSnapshot.PrivateMemoryMb = Math.Max((int)MemoryMetrics.GetPrivateBytesMb(), performanceSnapshot.PrivateMemoryMb);
                performanceSnapshot.WorkingSetMb = (int)MemoryMetrics.GetWorkingSetMb();
                performanceSnapshot.ElapsedSeconds = Math.Max((int)MemoryMetrics.GetElapsedSeconds(), performanceSnapshot.ElapsedSeconds);
                performanceSnapshot.TimestampUtc = DateTime.UtcNow;
                performanceSnapshot.PagedMemoryMb = (int)MemoryMetrics.GetPagedMemoryMb();
                performanceSnapshot.ThreadCount = (int)MemoryMetrics.GetThreadCount();
                performanceSnapshot.VirtualMemoryMb = (int)MemoryMetrics.GetVirtualMemoryMb();

                using (ICachedAnswerSession reviewSession = context.CurrentProvider.OpenSession())
                {
                    // Counts reviews generated in the last hour, comparing UTC timestamps against
                    // UTC now. The query session is disposed before the snapshot is saved in a
                    // separate session.
                    performanceSnapshot.ReviewsLastHour = reviewSession.CreateLinqQuery<Review>()
                        .Where(r => r.UTCTimeGenerated > DateTime.UtcNow.AddHours(-1))
                        .Count();
                }

                performanceSnapshot.DatabaseSizeMb = context.CurrentProvider.GetDatabaseSizeMb();

                // Deconstructs the four thread-pool worker figures in the order available,
                // occupied, minimum, maximum, matching the order of the assignments that follow.
                var (
                    available,
                    occupied,
                    threadMinimum,
                    threadMaximum) = Diagnostics
                    .GetSnapshot();

                performanceSnapshot.ThreadPoolWorkerThreadAvailable = available;
                performanceSnapshot.ThreadPoolWorkerThreadOccupied = occupied;
                performanceSnapshot.ThreadPoolWorkerThreadMinimum = threadMinimum;
                performanceSnapshot.ThreadPoolWorkerThreadMaximum = threadMaximum;
                // Process start time comes back in local time and is converted so it matches the
                // other UTC fields.
                performanceSnapshot.ProcessStartTimeUtc = Process.GetCurrentProcess().StartTime.ToUniversalTime();

                Log.Write(LogLevel.ServerPerformanceLoggingRunning, "{ServerNode}, CPU:{CPUUsage}, Memory:{MemoryPerc}, MemoryMB:{Memory}, MemoryVirtualMB:{MemoryVirtual}, Threads:{Threads}, Handles:{Handles}, RequestsPerSec:{RequestsPerSec}, HourlyRequestsPerSec:{HourlyRequestsPerSec}, RequestCount:{RequestCount}, ResponseCount:{ResponseCount}, ErrorResponseCount:{ErrorResponseCount}, UnhandledExceptionCount:{UnhandledExceptionCount}, AverageResponseTimeMs:{AverageResponseTimeMs}, WebApiReflectionSuccessCount 30Minutes:{WebApiReflectionSuccessCount}, WebApiReflectionFailureCount 30Minutes:{WebApiReflectionFailureCount}, TcpComponentRestartCount 30Minutes:{TcpComponentRestartCount}, SchedulerExecutionCount 30Minutes:{SchedulerExecutionCount}, SchedulerExceptionCount 30Minutes:{SchedulerExceptionCount}, AuthFailureCount 30Minutes:{AuthFailureCount}, AverageResponseTimeMs 30Minutes:{AverageResponseTimeMs30Minutes}, MaximumResponseTimeMs 30Minutes:{MaximumResponseTimeMs30Minutes}, ThreadPoolWorkerThreadAvailable:{ThreadPoolWorkerThreadAvailable}, ThreadPoolWorkerThreadOccupied:{ThreadPoolWorkerThreadOccupied}, ThreadPoolWorkerThreadMinimum:{ThreadPoolWorkerThreadMinimum}, ThreadPoolWorkerThreadMaximum:{ThreadPoolWorkerThreadMaximum}",
                    performanceSnapshot.PrivateMemoryMb,
                    performanceSnapshot.WorkingSetMb,
                    performanceSnapshot.ElapsedSeconds,
                    performanceSnapshot.CpuUsagePercent,
                    performanceSnapshot.PagedMemoryMb,
                    performanceSnapshot.CpuUsagePercent,
                    performanceSnapshot.ThreadCount,
                    performanceSnapshot.VirtualMemoryMb,
                    performanceSnapshot.ReviewsLastHour,
                    performanceSnapshot.DatabaseSizeMb,
                    performanceSnapshot.ThreadPoolWorkerThreadAvailable,
                    performanceSnapshot.ThreadPoolWorkerThreadOccupied,
                    performanceSnapshot.ProcessStartTimeUtc);

                using (ISession session = CreateSession())
                    session.Save(performanceSnapshot);
            }
            catch (Exception ex)
            {
                // Any failure while gathering, querying, logging or saving is logged at the error
                // level and not rethrown, so one failed snapshot does not stop the caller.
                Log.WriteException(LogLevel.ServerPerformanceLoggingError, ex, string.Empty);
            }
        }

        private void RunSessionOperation()
        {
            // Converts the session to its dialect object and runs that object against the same
            // session, which is disposed afterwards.
            using (ISession session = CreateSession())
                ProviderExtensions.ToDialect(session).Run(session);
        }

        private void FlagBatteryReplacements()
        {
            using (var session = CreateSession())
            {
                // Only modules installed in the past and not yet flagged are loaded, so
                // already-flagged modules are not saved again.
                var lanControllersNotMonitoringBattery = session.CreateLinqQuery<LANModuleBase>()
                    .Where(p => p.BatteryInstallationDate < DateTime.Now)
                    .Where(p => !p.BatteryNeedsReplacement)
                    .ToList();

                foreach (var lanModule in lanControllersNotMonitoringBattery)
                {
                    // Battery life is 365 days per rated year, leap days ignored. With
                    // BatteryLifeYears of 3 the limit is 1095 days: a battery installed 1000 days
                    // ago is skipped, one installed 1100 days ago is flagged.
                    if (lanModule.BatteryInstallationDate + TimeSpan.FromDays(365 * lanModule.BatteryLifeYears) >= DateTime.Now)
                        continue;

                    lanModule.BatteryNeedsReplacement = true;
                    session.Save(lanModule);
                }
            }
        }
    }
}
