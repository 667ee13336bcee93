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
