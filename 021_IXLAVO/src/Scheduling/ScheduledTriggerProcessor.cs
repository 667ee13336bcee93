/*
 * Periodically loads scheduled custom-item-changed triggers from the database and hands them to
 * subscribers of TaskScheduled, grouped by task priority. A non-re-entrant timer drives LoadTasks.
 * Start sets it to fire after 500 ms and then every QueryInterval, and a data-change message for
 * that trigger type forces an immediate reload. LoadTasks queries a session, DispatchTriggers
 * groups the results, and RaiseTaskScheduled raises the event once per group, with the groups
 * handled in parallel.
 */
#pragma warning disable 1591

namespace Scheduling
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    
    /// <summary>
    /// Handles scheduling tasks for Integriti.
    /// </summary>
    internal sealed class ScheduledTriggerProcessor : INotifier
    {
        /// <summary>
        /// Raised once per priority group, possibly at the same time from several threads, with a
        /// null sender, so handlers must be thread-safe.
        /// </summary>
        public event EventHandler<TaskScheduledEventArgs> TaskScheduled;
        
        /// <summary>
        /// Query for more tasks every 2 minutes.
        /// </summary>
        private const int QueryInterval = 120000;
        
        private readonly global::IXLAVO.Util.NonReEntrantTimer timer;
        
        public ScheduledTriggerProcessor()
        {
            timerPeriod = -1;
            // Built while timerPeriod is still -1, the Timer value for infinite; Start later sets
            // both the due time and the period through Change.
            timer = new global::IXLAVO.Util.NonReEntrantTimer(new TimerCallback(LoadTasks), StringResourceReader.ReadString(995), null, timerPeriod);
            // Subscribed before Start, so a message arriving earlier calls Change(0, -1): one
            // immediate load with no repeat.
            SchedulerService.Instance.SchedulerEnvironment.Messaging.MessageReceived += new EventHandler<global::IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived);
        }
        
        private int timerPeriod;
        
        /// <summary>
        /// Starts the scheduler. This will queue up aall the scheduled tasks and begin processing..
        /// </summary>
        public void Start()
        {
            timerPeriod = QueryInterval;
            // The first load runs after 500 ms, then again every 120000 ms (two minutes).
            timer.Change(500, timerPeriod);
        }
        
        /// <summary>
        /// stops the scheduler
        /// </summary>
        public void Stop()
        {
            // Passing -1 for both values halts the timer; timerPeriod is left at QueryInterval.
            timer.Change(-1, -1);
            // Removing a newly created delegate works because delegates with the same target and
            // method compare equal.
            SchedulerService.Instance.SchedulerEnvironment.Messaging.MessageReceived -= new EventHandler<global::IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived);
        }
        
        /// <summary>
        /// Handles messages that our sent across the Messaging Bus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="IXLAVO.ORM.MessageReceivedEventArgs"/> instance containing the event data.</param>
        private void OnMessageReceived(object sender, global::IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            global::IXLAVO.ORM.DataChangedMessage message = e.Message as global::IXLAVO.ORM.DataChangedMessage;

            if (message != null)
            {
                // Only changes to the trigger entity matter; messages about other entity types are
                // ignored.
                if (typeof(global::IXLAVO.Integriti.DbObjects.Scheduler.ScheduledCustomItemChangedTrigger) == message.EntityType)
                {
                    // Fires a load now while keeping the current period, so the regular cycle
                    // restarts from this moment.
                    timer.Change(0, timerPeriod);
                }
            }
        }
        
        /// <summary>
        /// Loads the tasks.
        /// </summary>
        /// <param name="state">The state.</param>
        private void LoadTasks(object state)
        {
            try
            {
                using (global::IXLAVO.ORM.ISession session = SchedulerService.Instance.SchedulerEnvironment.GetSession())
                {
                    global::IXLAVO.Integriti.DbObjects.ServerInstance server = SchedulerService.Instance.SchedulerEnvironment.Server;
                    
                    List<global::IXLAVO.Integriti.DbObjects.Scheduler.ScheduledCustomItemChangedTrigger> triggers;

                    // If the system is licensed, only pick up tasks the server should run.
                    if (SchedulerService.Instance.SchedulerEnvironment.IsFeatureEnabled(global::IXLAVO.Integriti.Common.Licensing.FeatureType.HighAvailabilityMultiActivation))
                    {
                        IQueryable<global::IXLAVO.Integriti.DbObjects.Scheduler.ScheduledCustomItemChangedTrigger> query = session.CreateLinqQuery<global::IXLAVO.Integriti.DbObjects.Scheduler.ScheduledCustomItemChangedTrigger>();
                        // The range is inclusive: with a minimum of 2 and a highest of 4, tasks of
                        // priority 2, 3 and 4 are loaded, and tasks of priority 1 or 5 are
                        // skipped.
                        triggers = query.Where(t => (int)t.Task.TaskPriority >= (int)server.MinimumPriorityToProcess && (int)t.Task.TaskPriority <= (int)server.HighestPriorityToProcess).ToList();
                    }
                    else
                    {
                        // Without the feature, every trigger is loaded regardless of priority.
                        triggers = session.CreateLinqQuery<global::IXLAVO.Integriti.DbObjects.Scheduler.ScheduledCustomItemChangedTrigger>().ToList();
                    }
                    
                    if (triggers != null)
                    {
                        if (triggers.Count > 0)
                        {
                            DispatchTriggers(triggers.Cast<global::IXLAVO.Integriti.DbObjects.Scheduler.IScheduledTrigger>());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the exception does not escape the timer
                // callback.
                global::IXLAVO.Logging.Log.WriteException(global::IXLAVO.Logging.LogLevel.Important, ex, StringResourceReader.ReadString(894));
            }
        }
        
        private void DispatchTriggers(IEnumerable<global::IXLAVO.Integriti.DbObjects.Scheduler.IScheduledTrigger> triggers)
        {
            // Triggers with no Task are dropped before grouping, since the priority is read from
            // the Task. Each priority group is then raised separately and in parallel, and this
            // call returns only after every group's handlers finish.
            Parallel.ForEach(triggers.Where(t => t.Task != null).GroupBy(t => t.Task.TaskPriority), new Action<IGrouping<global::IXLAVO.Integriti.DbObjects.ServerTaskPriority, global::IXLAVO.Integriti.DbObjects.Scheduler.IScheduledTrigger>>(RaiseTaskScheduled));
        }
        
        private void RaiseTaskScheduled(IGrouping<global::IXLAVO.Integriti.DbObjects.ServerTaskPriority, global::IXLAVO.Integriti.DbObjects.Scheduler.IScheduledTrigger> group)
        {
            // Copying the delegate first keeps a handler removed between the check and the call
            // from causing a null invocation.
            EventHandler<TaskScheduledEventArgs> handler = TaskScheduled;
            if (handler != null)
            {
                TaskScheduledEventArgs args = new TaskScheduledEventArgs();
                args.Triggers = group;
                args.TaskPriority = group.Key;
                // The grouping itself becomes Triggers, and the sender is null.
                handler(null, args);
            }
        }
    }
}
