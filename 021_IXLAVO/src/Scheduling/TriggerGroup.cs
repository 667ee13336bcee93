/*
 * Collects scheduled triggers together with a running count. A non-null constructor argument
 * starts the list with that trigger and sets the count to 1. A null argument leaves the list empty
 * and the count at 0.
 */
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Integriti.DbObjects.Scheduler;
using System.Collections.Generic;

namespace Scheduling
{
    public sealed class TriggerGroup
    {
        public TriggerGroup(IScheduledTrigger trigger)
        {
            if (trigger != null)
            {
                RunningCount = 1;
                Triggers.Add(trigger);
            }
        }
        public int RunningCount { get; set; }
        public List<IScheduledTrigger> Triggers { get; set; } = new List<IScheduledTrigger>();
    }
}
