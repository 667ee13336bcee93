using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Scheduler;
using System;
using System.Collections.Generic;

namespace Scheduling
{
    /// <summary>
    /// Carries the priority and the triggers for a batch of scheduled actions.
    /// </summary>
    public sealed class TaskScheduledEventArgs : EventArgs
    {
        /// <summary>
        /// Set the task priority for the actions.
        /// </summary>
        public ServerTaskPriority TaskPriority { get; set; }

        /// <summary>
        /// Get the triggers for these actions.
        /// </summary>
        public IEnumerable<IScheduledTrigger> Triggers { get; set; }
    }
}
