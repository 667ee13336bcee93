using IXLAVO.Integriti.Scheduler.Actions;
using Singletons;

namespace App.Reporting
{
    public sealed class ReportTaskScheduler : ReportTaskFactoryBase, IMessageHandler
    {
        public ReportTaskScheduler(DatabaseManager dbManager) : base(dbManager, ServerApplication.Current.ApiStateSaver)
        {
        }

        ReportOutput IMessageHandler.Run(ExecuteReportTaskAction action)
        {
            var task = new ReportTaskRunner(action);
            task.Run();
            task.WaitForCompletion((int) action.TaskExecutionTimeout.TotalMilliseconds);
            return task.result;
        }
    }
}
