/*
 * Maps a scheduled-task trigger to a database table, linking it to one ScheduledTask with a time
 * and an operator id.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System;

namespace IXLAVO.Integriti.DbObjects.Scheduler
{
    [Serializable]
    [Table]
    public class ScheduledTimeTrigger : DBObject, IScheduledTrigger
    {
        public ScheduledTimeTrigger()
        {
            // The key is generated here, so every new trigger has an ID before it is saved.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; } 

        [ManyToOne(ColumnName = "ScheduledTask_ID", CascadeDelete = CascadeType.Cascade)]
        public ScheduledTask Task { get; set; }

        /// <summary>
        /// DateTimeOffset stores the UTC offset together with the time.
        /// </summary>
        [Column]
        public DateTimeOffset TriggerTime { get; set; }

        [Column]
        public long OperatorToRunAsId { get; set; }
    }
}
