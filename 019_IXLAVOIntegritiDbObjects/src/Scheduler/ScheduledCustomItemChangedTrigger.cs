/*
 * Stores a scheduler trigger bound to a single custom item ID, linked many-to-one to its
 * ScheduledTask through the ScheduledTask_ID column, with cascade delete from that task.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System;

namespace IXLAVO.Integriti.DbObjects.Scheduler
{
    [Serializable]
    [Table]
    public class ScheduledCustomItemChangedTrigger : DBObject, IScheduledTrigger
    {
        public ScheduledCustomItemChangedTrigger()
        {
            // The key is set on construction, so each new instance has its own Guid.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [ManyToOne(ColumnName = "ScheduledTask_ID", CascadeDelete = CascadeType.Cascade)]
        public ScheduledTask Task { get; set; }

        [Column]
        public Guid CustomItemID { get; set; }
    }
}
