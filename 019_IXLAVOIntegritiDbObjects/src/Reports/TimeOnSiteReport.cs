using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects.Reports
{
	
	/// <summary>
	/// Report configuration for time on site, registered under the TimeOnSite report type; Type
	/// below returns the same value, and the two should stay in step.
	/// </summary>
	[Union]
	[TypeId(ReportTypes.TimeOnSite)]
	public class TimeOnSiteReport : ReportConfiguration
	{
        #region Mode Setting

            /// <summary>
            /// Chooses how time on site is counted; the filters below apply only in certain modes,
            /// as their descriptions state.
            /// </summary>
            [Column]
            public TimeOnSiteMode Mode
            {
                get;set;
            }

            /// <summary>
            /// Display text for each mode comes from IRDescription through the type converter; the
            /// member names are what gets stored, so renaming a member would break saved reports.
            /// </summary>
            [TypeConverter(typeof(EnumDescriptionTypeConverter))]
            public enum TimeOnSiteMode
            {
                [IRDescription ("In / Out")]
                        InOut,
                [IRDescription("First / Last Badge")]
                        FirstLast,
                [IRDescription("By Area/Location (User Access)")]
                        PerArea,
                [IRDescription("By Area/Location (Location Change)")]
                        PerAreaLocationChange
            }

            #endregion

            public TimeOnSiteReport()
        {
            
		}

		public override ReportTypes Type
		{
			get { return ReportTypes.TimeOnSite; }
		}

        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlReviewPeriod
        {
            get;set;
        }

        /// <summary>
        /// A <see cref="FilterExpression"/> that filters the Evaluation Review for the report
        /// This is wrapped for the convenience of being able to serialize and store FilterExpression
        /// in the database (Object references)
        /// </summary>
        [IRCategory("Filters"), IRDescription("The filter expression specifying the period in which Review must occur to be included in this report"), IRDisplayName("Review Period")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression ReviewPeriod
        {
            // Every read deserializes a new FilterExpression from the XML column, so edits made to
            // the returned object are lost unless the whole expression is assigned back.
            get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlReviewPeriod); }
            // The setter replaces the stored XML with the serialized value; the XML column is what
            // is persisted, not this property.
            set { XmlReviewPeriod = SerializeHelper.SerializeItem(value); }
        }
        [Column, IRDisplayName("Summarize by Day")]
        public bool SummarizeDaily
        {
            get;set;
        }

        [IRDisplayName("Include Door Unlock Events")]
        [Column]
        public bool IncludeDoorUnlockEvents
        {
            get;
            set;
        }

        #region Shifts

        public class ShiftDefinition
            {
                [IRDisplayName("Name")]
                public string Name { get; set; }
                /// <summary>
                /// This raw tick count is the value that gets serialized, because the DateTime
                /// wrapper below is marked XmlIgnore; renaming it changes the stored XML of every
                /// saved shift list.
                /// </summary>
                public long ShiftStartTimeTicks { get; set; }
                [IRDisplayName("Shift Start Time"), XmlIgnore, IRCategory("Shift")]
                public DateTime ShiftStartTime { get { return new DateTime().Add( TimeSpan.FromTicks(this.ShiftStartTimeTicks)); } set { this.ShiftStartTimeTicks = value.TimeOfDay.Ticks; } }
                public long ShiftEndTimeTicks { get; set; }
                [IRDisplayName("Shift End Time"), XmlIgnore, IRCategory("Shift")]
                public DateTime ShiftEndTime { get { return new DateTime().Add( TimeSpan.FromTicks(this.ShiftEndTimeTicks)); } set { this.ShiftEndTimeTicks = value.TimeOfDay.Ticks; } }
            }
            /// <summary>
            /// Holds the serialized shift list; Shifts reads and writes through this column.
            /// </summary>
            [Column(FieldType = System.Data.DbType.Xml)]
            public string XMLShifts
            {
                get; set;
            }
            [IRCategory("General"), IRDisplayName("Shifts"), IRDescription("List of all Shift Definitions for this report"), Visibility(VisLevel.Hidden)]
            public List<ShiftDefinition> Shifts
            {
                // Each read deserializes a fresh list from XMLShifts, so adding to the returned
                // list changes nothing stored; modify a copy and assign it back through the setter
                // to persist changes.
                get { return SerializeHelper.DeserializeItem<List<ShiftDefinition>>(XMLShifts); }
                set { XMLShifts = SerializeHelper.SerializeItem(value); }
            }

        #endregion

        [IRDisplayName("Include Absent Users")]
        [Column]
        public bool IncludeAbsentUsers
        {
            get;
            set;
        }
            /// <summary>
            /// Stored XML for the entry door filter; SiteEntryDoors is the typed view over it.
            /// </summary>
            [Column(FieldType = System.Data.DbType.Xml)]
            public string XmlSiteEntryDoors
            {
                get;set;
            }
            /// <summary>
            /// A <see cref="FilterExpression"/> that filters the Doors that are to be considered Entry Doors
            /// This is wrapped for the convenience of being able to serialize and store FilterExpression
            /// in the database (Object references)
            /// </summary>
            [IRCategory("Filters"), IRDescription("The filter expression that specifies which Doors are considered Entry Doors."), IRDisplayName("Site Entry Doors")]
            [Visibility(VisLevel.Hidden)]
            public FilterExpression SiteEntryDoors
            {
                get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlSiteEntryDoors); }
                set { XmlSiteEntryDoors = SerializeHelper.SerializeItem(value); }
            }

            [Column(FieldType = System.Data.DbType.Xml)]
            public string XmlSiteEntryLifts
            {
                get; set;
            }
            /// <summary>
            /// A <see cref="FilterExpression"/> that filters the Lift Cars that are to be considered Entry points
            /// This is wrapped for the convenience of being able to serialize and store FilterExpression
            /// in the database (Object references)
            /// </summary>
            [IRCategory("Filters"), IRDescription("The filter expression that specifies which Lift Cars are considered Entry points."), IRDisplayName("Site Entry Lifts")]
            [Visibility(VisLevel.Hidden)]
            public FilterExpression SiteEntryLifts
            {
                get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlSiteEntryLifts); }
                set { XmlSiteEntryLifts = SerializeHelper.SerializeItem(value); }
            }

            /// <summary>
            /// Exit doors are described as used in In / Out mode.
            /// </summary>
            [Column(FieldType = System.Data.DbType.Xml)]
            public string XmlSiteExitDoors
            {
                get; set;
            }
            /// <summary>
            /// A <see cref="FilterExpression"/> that filters the Doors that are to be considered Exit Doors (Valid for In/Out)
            /// This is wrapped for the convenience of being able to serialize and store FilterExpression
            /// in the database (Object references)
            /// </summary>
            [IRCategory("Filters"), IRDescription("If in In/Out Mode, this filter expression specifies which Doors are considered Exit Doors."), IRDisplayName("Site Exit Doors")]
            [Visibility(VisLevel.Hidden)]
            public FilterExpression SiteExitDoors
            {
                get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlSiteExitDoors); }
                set { XmlSiteExitDoors = SerializeHelper.SerializeItem(value); }
            }

            

            [Column(FieldType = System.Data.DbType.Xml)]
            public string XmlUserFilter
            {
                get;set;
            }

            /// <summary>
            /// A <see cref="FilterExpression"/> that filters the Users that are to be included in this report
            /// This is wrapped for the convenience of being able to serialize and store FilterExpression
            /// in the database (Object references)
            /// </summary>
            [IRCategory("Filters"), IRDescription("The filter expression that specifies which Users will be included in the report."), IRDisplayName("User Filter")]
            [Visibility(VisLevel.Hidden)]
            public FilterExpression UserFilter
            {
                get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlUserFilter); }
                set { XmlUserFilter = SerializeHelper.SerializeItem(value); }
            }

            [Column(FieldType = System.Data.DbType.Xml)]
            public string XmlReviewFilter
            {
                get; set;
            }
            /// <summary>
            /// A <see cref="FilterExpression"/> that filters the Review for the report
            /// This is wrapped for the convenience of being able to serialize and store FilterExpression
            /// in the database (Object references)
            /// </summary>
            [IRCategory("Filters"), IRDescription("The filter expression used on Review to specify which access events are retained by the report."), IRDisplayName("Review Filter")]
            [Visibility(VisLevel.Hidden)]
            public FilterExpression ReviewFilter
            {
                get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlReviewFilter); }
                set { XmlReviewFilter = SerializeHelper.SerializeItem(value); }
            }

            /// <summary>
            /// Area and Location filters are described as used in the per-area modes to decide what
            /// counts as on site.
            /// </summary>
            [Column(FieldType = System.Data.DbType.Xml)]
            public string XmlAreaFilter
            {
                get;set;
            }
            /// <summary>
            /// If in Location/Area, this A <see cref="FilterExpression"/> that filters the areas considered to be On Site
            /// This is wrapped for the convenience of being able to serialize and store FilterExpression
            /// in the database (Object references)
            /// </summary>
            [IRCategory("Filters"), IRDescription("If in Per Area Mode, this filter expression specifies which Areas are considered 'On Site' for the purposes of the report."), IRDisplayName("Area Filter")]
            [Visibility(VisLevel.Hidden)]
            public FilterExpression AreaFilter
            {
                get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlAreaFilter); }
                set { XmlAreaFilter = SerializeHelper.SerializeItem(value); }
            }

            [Column(FieldType = System.Data.DbType.Xml)]
            public string XmlLocationFilter
            {
                get;set;
            }
            /// <summary>
            /// If in Location/Area, this A <see cref="FilterExpression"/>   filters the locations considered to be On Site
            /// This is wrapped for the convenience of being able to serialize and store FilterExpression
            /// in the database (Object references)
            /// </summary>
            [IRCategory("Filters"), IRDescription("If in Per Area Mode, this filter expression specifies which Locations are considered 'On Site' for the purposes of the report."), IRDisplayName("Location Filter")]
        [Visibility(VisLevel.Hidden)]
            public FilterExpression LocationFilter
            {
                get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlLocationFilter); }
                set { XmlLocationFilter = SerializeHelper.SerializeItem(value); }
            }

            public override System.Type ReportResultDataType
            {
                get
                {
                    // The result row type follows SummarizeDaily, so changing that flag changes
                    // the shape of the report output and any consumer bound to the other result
                    // type.
                    return SummarizeDaily ? typeof(TimeOnSiteSummaryResult) : typeof(TimeOnSiteReportResult);
                }
            }

		/// <summary>
		/// Adds start and end date parameters on top of whatever the base configuration supplies.
		/// </summary>
		public override List<ReportGlobalParameter> GetGlobalParameters()
		{
			List<ReportGlobalParameter> parms = base.GetGlobalParameters();
            // Both dates default to the current moment, so without user input the range starts and
            // ends at the same instant.
            parms.Add(new ReportGlobalParameter(ReportDefinition.rp_StartDate, DateTime.Now, TS.Translate("The start of this reports date range")));
			parms.Add(new ReportGlobalParameter(ReportDefinition.rp_EndDate, DateTime.Now, TS.Translate("The end of this reports date range")));
            return parms;
		}
		
		/// <summary>
		/// Sets defaults for a new report: an empty shift list and a review period covering the
		/// last day of events by local time.
		/// </summary>
		protected override void Preconstructor()
		{
            // The base defaults are applied first so the values set below take precedence over
            // them.
            base.Preconstructor();
            this.Shifts = new List<ShiftDefinition>();
            // Review period defaults to events whose LocalTimeGenerated falls within one day of
            // the current time, wrapped in an Or group so more conditions can be added alongside
            // it.
            this.ReviewPeriod = Filter.Or(Filter.DynamicTime(OperatorType.Greater, "LocalTimeGenerated", TimePeriods.Days, 1));
        }
		
	}
}
