using System;
using PostSharp.Patterns.Diagnostics;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System.Data.SqlClient;

namespace IXLAVO.Integriti.DbObjects.Scheduler
{
    /// <summary>
    /// A trigger that explicitly runs a review
    /// To run a review at the next schedule, automatically
    /// </summary>
    [Serializable]
    [Table, Log]
    public class ScheduledReviewTrigger : DBObject, IScheduledTrigger
    {
        public ScheduledReviewTrigger()
        {
            // Each new trigger gets a fresh ID when it is constructed, so it has a key before it
            // is saved.
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// ID of this trigger
        /// </summary>
        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// Deleting the linked ScheduledTask deletes this trigger too, because CascadeDelete is
        /// All, so a trigger never outlives its schedule.
        /// </summary>
        [ManyToOne(ColumnName = "ScheduledTask_ID", CascadeDelete = CascadeType.Cascade)]
        /// <summary>
        /// Schedule to update
        /// </summary>
        public ScheduledTask Task { get; set; }

        /// <summary>
        /// Review to trigger
        /// </summary>
        [Column]
        public Guid ReviewMessageID { get; set; }
    }
}
