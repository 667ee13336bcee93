/*
 * Holds one scheduled task as a database record with a Guid key, a disabled flag, a priority, XML
 * text for its triggers and its action, a linked status object, a running response and retry
 * settings. Most values sit in plain backing fields. NextTimeTrigger is not stored with the other
 * values; raw SQL for SQL Server and PostgreSQL computes it from the task's earliest
 * ScheduledTimeTrigger row. Preconstructor sets the default priority to Medium.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System.Linq;
using IXLAVO.Util;
using System.ComponentModel;

using IXLAVO.Util.Translation;

#pragma warning disable 1591

namespace IXLAVO.Integriti.DbObjects.Scheduler
{
    [Serializable]
    [Audit(Enabled = true)]
    [Table]
    [EntityDisplayName("Scheduled Task","Scheduled Tasks")]
    public class ScheduledTask : IntegritiObject
    {
        private bool _disabled;
        private ServerTaskPriority _taskPriority;
        private string _xmlTriggerList;
        private string _xmlTaskToPerform;
        private ScheduledTaskStatus _status;
        private TaskRunningResponse _runningResponse;
        /// <summary>
        /// Each new instance gets a fresh random Guid, so ID already has a value before the first
        /// save; assigning ID afterwards replaces it.
        /// </summary>
        public ScheduledTask()
        {
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// The base setup runs first, and then the default priority is applied; a later assignment
        /// to TaskPriority overrides Medium.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            TaskPriority = ServerTaskPriority.Medium;
        }

        [IRDisplayName("Database ID")]
        [ReadOnly(true)]
        [PrimaryKey]
        [IRDescription("The ID of this object in the database.")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public Guid ID { get; set; }

        [IRDisplayName("Disabled")]
        [Column]
        public bool Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        [IRDisplayName("Task Priority")]
        [Column]
        [IRDescription("Specify the priority of this task. This determines which servers the Task is able to be run on in HA configurations with multiple Application Serers configured. This task will only be run on Application Servers with a 'Minimum Priority To Process' lower than the priority selected for this task.")]
        public ServerTaskPriority TaskPriority
        {
            get { return _taskPriority; }
            set { _taskPriority = value; }
        }

        /// <summary>
        /// Both XML properties keep raw strings in Xml-typed columns; this class neither parses nor
        /// validates them.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlTriggerList
        {
            get { return _xmlTriggerList; }
            set { _xmlTriggerList = value; }
        }

        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlTaskToPerform
        {
            get { return _xmlTaskToPerform; }
            set { _xmlTaskToPerform = value; }
        }

        [OneToOne(Inverse = true)]
        public ScheduledTaskStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }



        [IRDisplayName("Running Response")]
        [Column]
        public TaskRunningResponse RunningResponse
        {
            get { return _runningResponse; }
            set { _runningResponse = value; }
        }

        /// <summary>
        /// Returns an empty string instead of null when Name is unset, so display code always gets
        /// a string.
        /// </summary>
        public override string ToString()
        {
            if (Name != null)
                return Name;
            return "";
        }

        private DateTime __nextTimeTrigger;
        /// <summary>
        /// Both SQL forms take the task's earliest ScheduledTimeTrigger row by TriggerTime and
        /// shift it by the server's current time-zone offset. SQL Server reads the stored time as
        /// offset +00:00, applies SWITCHOFFSET with the offset from SYSDATETIMEOFFSET, then casts
        /// back to datetime. PostgreSQL adds date_part('timezone', now()) seconds. For example, a
        /// stored 02:00 with an offset of +10:00 gives 12:00 in both. A task with no trigger rows
        /// makes the subquery return null.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Next Time Trigger")]
        [IXLAVO.ORM.Mapping.ProjectedColumn(Alias = "NextTimeTrigger",
            RawSQL = @"CONVERT(datetime, SWITCHOFFSET(CONVERT(datetimeoffset, (select top 1 stt.TriggerTime from ScheduledTimeTrigger stt where stt.ScheduledTask_ID = ScheduledTask.ID order by stt.TriggerTime)), DATENAME(TzOffset, SYSDATETIMEOFFSET())))",
            RawSQLPostgresql = @"(select (stt.TriggerTime + ((date_part('timezone', now())::int ) || 'seconds')::interval) from dbo.ScheduledTimeTrigger stt where stt.ScheduledTask_ID = ScheduledTask.ID order by stt.TriggerTime limit 1)")]
        [ReadOnly(true)]
        [Visibility(Level = VisLevel.InGrid)]
        public DateTime NextTimeTrigger
        {
            get { return __nextTimeTrigger; }
            set { __nextTimeTrigger = value; }
        }

        private bool __retryOnFail;
        [Column]
        [IXLAVO.Util.Translation.IRDisplayName("Retry On Fail")]
        public bool RetryOnFail
        {
            get { return __retryOnFail; }
            set { __retryOnFail = value; }
        }

        /// <summary>
        /// The value is stored as given, with no range check, and nothing in this class ties it to
        /// RetryOnFail.
        /// </summary>
        private int __maxRetryCount;
        [Column]
        [IXLAVO.Util.Translation.IRDisplayName("Max Retry Count")]
        public int MaxRetryCount
        {
            get { return __maxRetryCount; }
            set { __maxRetryCount = value; }
        }
    }
}
