/*
 * Listens on the database manager's messaging service for scheduler report requests, runs each
 * requested report on a background task, and replies with the report's line count, path and time
 * taken. Subscribe attaches the handler; Unsubscribe detaches it only after Subscribe has run, and
 * other message types are ignored.
 */
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using Singletons;

namespace App.Reporting
{
    public sealed class SchedulerReportHandler
    {
        private DatabaseManager databaseManager;

        /// <summary>
        /// Lets Unsubscribe detach the handler only after Subscribe has attached it.
        /// </summary>
        private bool isSubscribed;

        public SchedulerReportHandler(DatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public void Subscribe()
        {
            ((BaseDBManager)databaseManager).MessagingServices.MessageReceived += OnMessageReceived;
            isSubscribed = true;
        }

        public void Unsubscribe()
        {
            if (isSubscribed)
            {
                ((BaseDBManager)databaseManager).MessagingServices.MessageReceived -= OnMessageReceived;
                isSubscribed = false;
            }
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (!(e.Message is SchedulerReportRequestMessage request))
            {
                return;
            }

            Log.Write(LogLevel.Debug, StringPool.ReadString(39261));
            // The report runs off the messaging thread, so this handler returns at once; the task
            // is not awaited.
            Task task = Task.Factory.StartNew(delegate
            {
                ProcessReportRequest(request);
            });
        }

        private void ProcessReportRequest(SchedulerReportRequestMessage request)
        {
            // The action arrives serialized inside the request; its timeout in milliseconds bounds
            // the wait, so a two-minute timeout gives 120000.
            ExecuteReportTaskAction executeReportTaskAction = SerializeHelper.DeserializeItem<ExecuteReportTaskAction>(request.ExecuteReportAction);
            ReportTaskRunner runner = new ReportTaskRunner(executeReportTaskAction);
            runner.Run();
            runner.WaitForCompletion((int)executeReportTaskAction.TaskExecutionTimeout.TotalMilliseconds);
            SchedulerReportResponseMessage message = new SchedulerReportResponseMessage(runner.result.NumLines, runner.result.Path, runner.result.TimeTaken);
            request.Reply(message);
        }
    }
}
