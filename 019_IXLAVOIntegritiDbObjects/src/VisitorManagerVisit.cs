using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Extensibility;
using System;
using System.ComponentModel;
using System.Linq;
using CT = IXLAVO.ORM.Mapping.CascadeType;

namespace IXLAVO.Integriti.DbObjects
{

    /// <summary>
    /// The Visitor Managment Visit.
    /// Used with Integriti's Visitor Management feature.
    /// </summary>
    [Serializable, Table, EntityDisplayName("Visitor Manager Visit", "Visitor Manager Visits")]
    public class VisitorManagerVisit : DBObject, IPermissionableObject
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public VisitorManagerVisit()
        {
            // Each new visit gets its key at construction, so a key exists before the first save.
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// The primary key of the Visit.
        /// </summary>
        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// The Site Object.
        /// </summary>
        [DelayLoad(false), ManyToOne(ColumnName = "Site_ID"), ReadOnly(true)]
        public SiteKeyword Site
        {
            // Site is derived from the visitor and is null when there is no visitor, so the visit
            // never holds a site of its own.
            get => Visitor?.Site;
            // Assignments are ignored so the mapper can populate the Site_ID column without the
            // value drifting from the visitor's site.
            set { }
        }

        /// <summary>
        /// The Scheduled Arrival time for this Visitor.
        /// </summary>
        [Column(ColumnName = "ScheduledArrivalTimeColumn", FieldType = System.Data.DbType.DateTimeOffset)]
        [IRCategory("Options"), IRDescription("The Scheduled Arrival time for this Visitor."), IRDisplayName("Scheduled Arrival Time")]
        public DateTimeOffset ScheduledArrivalTime { get; set; }

        /// <summary>
        /// The Scheduled Depature time for this Visitor.
        /// </summary>
        [Column(ColumnName = "ScheduledDepatureTimeColumn", FieldType = System.Data.DbType.DateTimeOffset)]
        [IRCategory("Options"), IRDescription("The Scheduled Depature time for this Visitor."), IRDisplayName("Scheduled Depature Time")]
        public DateTimeOffset ScheduledDepatureTime { get; set; }

        /// <summary>
        /// The time the Visitor Checked In.
        /// </summary>
        [Column(ColumnName = "CheckInTimeColumn", FieldType = System.Data.DbType.DateTimeOffset)]
        [IRCategory("Options"), IRDescription("The time the Visitor Checked In for this Visit."), IRDisplayName("Check In Time")]
        public DateTimeOffset? CheckInTime { get; set; }

        /// <summary>
        /// The time the Visitor Checked Out.
        /// </summary>
        [Column(ColumnName = "CheckOutTimeColumn", FieldType = System.Data.DbType.DateTimeOffset)]
        [IRCategory("Options"), IRDescription("The time the Visitor Checked Out for this Visit."), IRDisplayName("Check Out Time")]
        public DateTimeOffset? CheckOutTime { get; set; }

        /// <summary>
        /// The User the Visitor will be seeing
        /// </summary>
        [ManyToOne(ColumnName = "HostUser_ID")]
        [IRCategory("Options"), IRDescription("Select a User that will Host the Visitor."), IRDisplayName("Host")]
        public User HostUser { get; set; }

        /// <summary>
        /// The User object which represents the Visitor
        /// </summary>
        [ManyToOne(CascadeDelete = CT.Cascade, CascadeUpdate = CT.Cascade, ColumnName = "VisitorUser_ID")]
        [IRCategory("Options"), IRDescription("The Associated Visitor for the current Visit."), IRDisplayName("Visitor")]
        public User Visitor { get; set; }

        /// <summary>
        /// The Notes from the User the Visitor will be seeing
        /// </summary>
        [Column]
        [IRCategory("Options"), IRDescription("Enter any notes you have on the Visit or Visitor."), IRDisplayName("Notes")]
        public string VisitNotes { get; set; }

        /// <summary>
        /// The Visitor Management Schedule the Visit is part of
        /// </summary>
        [ManyToOne(CascadeDelete = CT.Cascade, CascadeUpdate = CT.Cascade)]
        [IRDescription("The Associated Visitor Management Configuration for this Visit."), IRDisplayName("Associated Visitor Management Configuration")]

        public VisitorManagementConfiguration AssociatedVisitConfiguration { get; set; }

        protected override void ValidateBeforeSave()
        {
            // The base checks run before the visit checks, so a failure there stops the save
            // before these rules are tested.
            base.ValidateBeforeSave();

            // Equal arrival and departure times pass; only an arrival strictly later than
            // departure is rejected. DateTimeOffset compares the UTC instants, so 10:00 +10:00 and
            // 00:00 +00:00 count as the same time.
            if (DateTimeOffset.Compare(ScheduledArrivalTime, ScheduledDepatureTime) > 0)
                throw new Exception(TS.Translate("Scheduled Arrival Time is later than the Scheduled Depature Time."));

            // A visit without a host is refused even when the times are valid; the time check runs
            // first, so a record with both faults reports the time error.
            if (HostUser == null)
                throw new Exception(TS.Translate("Please enter a Host User before saving."));
        }

        /// <summary>
        /// Returns the Name of the Visitor as the entity's display text
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // This yields an empty string rather than null when there is no visitor or the visitor
            // has no name.
            return Visitor?.Name ?? string.Empty;
        }
    }
}
