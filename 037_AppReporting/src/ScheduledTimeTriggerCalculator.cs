using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Reporting
{
    /// <summary>
    /// Works out a scheduled task's time triggers again (after its schedule was edited): the
    /// task's pending ScheduledTimeTrigger rows are replaced by one per enabled time trigger of
    /// its trigger list, at that trigger's next time after now.
    /// </summary>
    internal static class ScheduledTimeTriggerCalculator
    {
        internal static void calculateScheduledTimeTrigger(ScheduledTask task)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                foreach (ScheduledTimeTrigger pending in session.CreateQuery<ScheduledTimeTrigger>().Where(Filter.Equal(nameof(ScheduledTimeTrigger.Task), task)).List())
                {
                    session.Delete(pending);
                }

                if (task.Disabled || string.IsNullOrEmpty(task.XmlTriggerList))
                {
                    return;
                }

                DateTimeOffset now = DateTimeOffset.UtcNow;
                var triggers = SerializeHelper.DeserializeItem<List<TriggerBase>>(task.XmlTriggerList) ?? new List<TriggerBase>();
                foreach (TimeTrigger trigger in triggers.OfType<TimeTrigger>().Where(t => t.Enabled))
                {
                    DateTimeOffset? next = trigger.CalculateTriggerTimeAfter(now);
                    if (next.HasValue)
                    {
                        session.Save(new ScheduledTimeTrigger { Task = task, TriggerTime = next.Value });
                    }
                }
            }
        }
    }
}
