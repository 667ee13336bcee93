/*
 * Holds the saved settings for a contact trace report: the subject user, the time window, and the
 * settings for same-room and same-door detection. The review period filter is stored as XML in a
 * mapped column and exposed through a typed wrapper property. Preconstructor fills in defaults for
 * a new configuration. Type and ReportResultDataType tell callers the report kind and its result
 * row type. GetGlobalParameters adds start, end and subject parameters to the list built by the
 * base class.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// The TypeId attribute and the Type property both use ReportTypes.ContactTrace.
    /// </summary>
    [Union, TypeId(ReportTypes.ContactTrace)]
    public class ContactTraceReport : ReportConfiguration
    {
        #region Properties

        /// <summary>
        /// Mapped as a many-to-one link through the Subject_ID column rather than as a plain value
        /// column.
        /// </summary>
        [IRCategory("General"), IRDisplayName("Subject"), ManyToOne(ColumnName = "Subject_ID"), Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("The report will identify other users who have been in contact with this user.")]
        public User Subject { get; set; }

        /// <summary>
        /// Together with EndTime, this bounds when a contact may start, per the two descriptions.
        /// </summary>
        [IRCategory("General"), IRDisplayName("Start Time"), Column]
        [IRDescription("Only contact that started after this time will be included in the report results.")]
        public DateTimeOffset StartTime { get; set; }

        [IRCategory("General"), IRDisplayName("End Time"), Column]
        [IRDescription("Only contact that started before this time will be included in the report results.")]
        public DateTimeOffset EndTime { get; set; }

        #region Same Room Detection

        [IRCategory("General"), IRDisplayName("Same Room Detection"), Column]
        [IRDescription("'Location Changed' review events are used to track the movements of users, and determine if any other users spent more than the configured time in the same Area / Location.\n")]
        public bool IncludeSameRoom { get; set; }

        /// <summary>
        /// Declared as Entity, but TypeFilter limits the choices to an Area or a Location.
        /// </summary>
        [IRCategory("Same Room Detection"), IRDisplayName("Off Site Area / Location"), ManyToOne(ColumnName = "Area_ID"), TypeFilter(typeof(Area), typeof(Location))]
        [IRDescription("If specified, this Area / Location will be treated as off-site (ie when users move into this area/location their 'stay' will end).")]
        public Entity OffSiteAreaOrLocation { get; set; }

        /// <summary>
        /// Preconstructor sets this to 15 minutes.
        /// </summary>
        [IRCategory("Same Room Detection"), IRDisplayName("Minimum Contact Duration (Minutes)"), Column]
        [IRDescription("Only contacts of at least this duration will be included in the report results.")]
        public int MinimumContactDurationMinutes { get; set; }

        [IRCategory("Same Room Detection"), IRDisplayName("End Contact on Area Arm"), Column]
        [IRDescription("If selected, for the purpose of detecting 'Area' based contacts all users are considered to be placed 'off site' if they are still recorded as being in an area when it is armed.")]
        public bool EmptyAreaOnArm { get; set; }

        /// <summary>
        /// Preconstructor sets this to 12 hours.
        /// </summary>
        [IRCategory("Same Room Detection"), IRDisplayName("Maximum Stay Time (Hours)"), Column]
        [IRDescription("The maximum stay time helps minimize inaccurate results if no read-out readers are present, or if users leave site without using their access token.")]
        public int MaximumStayTimeHours { get; set; }

        [IRCategory("Same Room Detection"), IRDisplayName("Show All Subject Room Stays"), Column]
        [IRDescription("When selected, extra report rows will be generated that are not 'contact events' but all of the qualifying 'stays' in any areas / locations they have been.")]
        public bool IncludeAllSubjectStays { get; set; }

        #endregion Same Room Detection

        #region Same Door Detection

        [IRCategory("General"), IRDisplayName("Used Same Door Detection"), Column]
        [IRDescription("Access Events are analyzed to determine which users have accessed the same Doors / Lifts / Keypads within the configured time.")]
        public bool IncludeSameDoor { get; set; }

        /// <summary>
        /// Worked example with the defaults of 2 before and 15 after: if the subject uses a door at
        /// 10:00, a contacted user's access on that door between 9:58 and 10:15 falls within range.
        /// </summary>
        [IRCategory("Same Door Detection"), IRDisplayName("Time Before (Minutes)"), Column]
        [IRDescription("The 'Contacted User' access event must not be longer than this time before the 'Subject Users' access.")]
        public int AccessTemporalProximityBeforeMinutes { get; set; }

        [IRCategory("Same Door Detection"), IRDisplayName("Access After (Minutes)"), Column]
        [IRDescription("The 'Contacted User' access event must not be longer than this time after the 'Subject Users' access.")]
        public int AccessTemporalProximityAfterMinutes { get; set; }

        #endregion Same Door Detection

        /// <summary>
        /// Backing store for ReviewPeriod; the wrapper property has no Column attribute, so this
        /// XML string is the value that gets persisted.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string XmlReviewPeriod { get; set; }

        [IRCategory("General"), IRDisplayName("Review Period"), Visibility(VisLevel.Hidden)]
        [IRDescription("The filter expression specifying the period in which Review must occur to be included in this report")]
        public FilterExpression ReviewPeriod
        {

            // There is no cached field, so each get deserializes the current XmlReviewPeriod text
            // and each set replaces that text.
            get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlReviewPeriod); }
            set { XmlReviewPeriod = SerializeHelper.SerializeItem<FilterExpression>(value); }
        }

        #endregion Properties

        #region Contructor

        public ContactTraceReport() : base() { }

        /// <summary>
        /// Sets defaults for a new configuration; the base defaults run first, so these values
        /// override any the base assigns to the same members.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();

            // StartTime and EndTime each read the clock on their own call, giving a window of
            // about 14 days that ends at the moment of creation.
            StartTime = DateTimeOffset.Now.AddDays(-14);
            EndTime = DateTimeOffset.Now;
            MinimumContactDurationMinutes = 15;
            AccessTemporalProximityBeforeMinutes = 2;
            AccessTemporalProximityAfterMinutes = 15;
            IncludeSameDoor = true;
            IncludeSameRoom = true;
            MaximumStayTimeHours = 12;
            // Goes through the ReviewPeriod setter, so this default is written into
            // XmlReviewPeriod: a recent-time filter on UTCTimeGenerated covering the last 14 days.
            ReviewPeriod = Filter.DynamicTime(OperatorType.RecentTime, "UTCTimeGenerated", TimePeriods.Days, 14);
        }

        #endregion Contructor

        #region Static / ReadOnly

        public override ReportTypes Type
        {
            get { return ReportTypes.ContactTrace; }
        }

        public override Type ReportResultDataType
        {
            get { return typeof(ContactTraceReportResult); }
        }

        public override List<ReportGlobalParameter> GetGlobalParameters()
        {
            var list = base.GetGlobalParameters();
            // The start and end date parameters both default to the current local time.
            list.Add(new ReportGlobalParameter(ReportDefinition.rp_StartDate, DateTime.Now, TS.Translate("The start of this reports date range")));
            list.Add(new ReportGlobalParameter(ReportDefinition.rp_EndDate, DateTime.Now, TS.Translate("The end of this reports date range")));
            // The subject parameter has no default value, so null is passed.
            list.Add(new ReportGlobalParameter(ReportDefinition.rp_Subject, null, TS.Translate("The 'subject' (User) of this report.")));
            return list;
        }

        #endregion Static / ReadOnly
    }
}
