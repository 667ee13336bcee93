using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.Scheduler.Actions;

namespace Scheduling
{
    /// <summary>
    /// Runs the tasks whose triggers the trigger processor reports; started by SchedulerService.Start,
    /// stopped by SchedulerService.Shutdown.
    /// </summary>
    public sealed class ScheduledTaskDispatcher
    {
        private readonly INotifier notifier = new ScheduledTriggerProcessor();

        public void ProcessDueTasks()
        {
            notifier.TaskScheduled += OnTaskScheduled;
            notifier.Start();
        }

        public void UnsubscribeTriggerEvents()
        {
            notifier.TaskScheduled -= OnTaskScheduled;
            notifier.Stop();
        }

        /// <summary>Runs an action that the server made (a user message) at once, outside any schedule.</summary>
        public void ExecuteActionNow(TaskAction action, ContextBase context)
        {
            TaskAction.ExecuteAction(action, context);
        }

        /// <summary>Runs an action that an operator asked for at once, outside any schedule.</summary>
        public void RunTaskActionNow(TaskAction action, ContextBase context)
        {
            TaskAction.ExecuteAction(action, context);
        }

        private void OnTaskScheduled(object sender, TaskScheduledEventArgs e)
        {
            foreach (var trigger in e.Triggers)
            {
                if (SchedulerService.Instance.ShuttingDown || trigger.Task.Disabled)
                {
                    continue;
                }
                TaskAction.ExecuteSerializedAction(trigger.Task.XmlTaskToPerform, new ScheduledTaskContext(trigger.Task));
            }
        }
    }
}
