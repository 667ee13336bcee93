/*
 * Defines a serializable, table-mapped record linking a scheduled task to an integrated device
 * endpoint and system, with an event type and an event time.
 */
#pragma warning disable CS8603
#pragma warning restore CS8604
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;


namespace IXLAVO.Integriti.DbObjects.Scheduler
{
    /*
     * Represents a single scheduled trigger for a task.
     */
    [Serializable]
    [Table]
    public class ScheduledIntegrationTrigger:DBObject, IScheduledTrigger
    {
        [PrimaryKey]
        public Guid ID{ get; set; }

        /// <summary>
        /// Links to the owning task through the ScheduledTask_ID column, mapped with cascade
        /// delete.
        /// </summary>
        [ManyToOne(ColumnName = "ScheduledTask_ID", CascadeDelete = CascadeType.Cascade)]
        public ScheduledTask Task{ get; set; }

        [Column]
        public Guid IntegratedDeviceEndpointId{ get; set; }

        [Column]
        public Guid IntegratedSystemId{ get; set; }

        [Column]
        public ReviewBase.Transitions EventType{ get; set; }

        [Column]
        public DateTimeOffset EventTime{ get; set; }

        public ScheduledIntegrationTrigger()
        {
            // Each new instance gets a fresh GUID at construction, so it already has a key before
            // it is stored.
            this.ID = Guid.NewGuid();
        }
    }
}
