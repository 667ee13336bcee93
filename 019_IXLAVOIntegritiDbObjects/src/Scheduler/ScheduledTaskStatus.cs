/*
 * Holds the persisted run state of one scheduled task as a mapped table row, with columns for
 * owner, start and run times, last result and two counters. Its key is the task's own ID, so each
 * task pairs with at most one status row through the one-to-one link.
 */
using System;
using System.Threading.Tasks;
using IXLAVO.ORM.Mapping;

using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects.Scheduler
{
    [ORM.Mapping.Table]
    [Serializable]
    [EntityDisplayName("Scheduled Task", "Scheduled Tasks")]
    [DelayLoad(false)]
    public class ScheduledTaskStatus : DBObject
    {
        /// <summary>
        /// Copies the task's ID into this row's key and starts SchedulerOwner at Guid.Empty; times,
        /// result and counters keep their default values.
        /// </summary>
        public ScheduledTaskStatus(ScheduledTask task) : this()
        {
            this.ID = task.ID;
            this.Task = task;
            this.SchedulerOwner = Guid.Empty;
        }

        /// <summary>
        /// Also runs first from the task constructor through this(), so any setup placed here
        /// applies to both paths.
        /// </summary>
        public ScheduledTaskStatus()
        {

        }

        [PrimaryKey]
        public Guid ID { get; set; }
        /// <summary>
        /// Marked Inverse, so this side of the one-to-one pairing is not the owning side.
        /// </summary>
        [OneToOne(Inverse = true)]
        public ScheduledTask Task { get; set; }

        [ORM.Mapping.Column]
        [IRDisplayName("Scheduler Owner")]
        public Guid SchedulerOwner { get; set; }

        [ORM.Mapping.Column]
        [IRDisplayName("Last Run Time")]
        public DateTimeOffset LastRunTime { get; set; }

        [ORM.Mapping.Column]
        [IRDisplayName("Last Start Time")]
        public DateTimeOffset LastStartTime { get; set; }

        [ORM.Mapping.Column]
        [IRDisplayName("Last Run Result")]
        public bool LastRunResult { get; set; }

        [ORM.Mapping.Column]
        [IRDisplayName("Re-Run Count")]
        public int ReRunCount { get; set; }

        [ORM.Mapping.Column]
        [IRDisplayName("Retry Count")]
        public int RetryCounter { get; set; }

    }
}
