/*
 * Runs scheduled report-task actions synchronously: each request starts a ReportTaskRunner, waits
 * up to the action's timeout, then returns the runner's result.
 */
using IXLAVO.Integriti.Scheduler.Actions;
using Singletons;

namespace App.Reporting
{
    public sealed class ReportTaskScheduler : ServerHost, Scheduling.IServiceContext
    {
        public ReportTaskScheduler(DatabaseManager dbManager) : base(dbManager, ServerApplication.Current.ApiStateSaver)
        {
        }

        Scheduling.FileScanResult Scheduling.IServiceContext.ScheduleReportTask(ExecuteReportTaskAction action)
        {
            var task = new ReportTaskRunner(action);
            task.Run();
            // The timeout is cast to int milliseconds, which drops fractions. For example, 1.5
            // seconds becomes 1500.
            task.WaitForCompletion((int) action.TaskExecutionTimeout.TotalMilliseconds);
            return task.result;
        }
    }
}
