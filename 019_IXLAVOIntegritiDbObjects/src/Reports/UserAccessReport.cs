/*
 * Holds the stored settings for a user access report, as a ReportConfiguration subtype that adds
 * start and end date global parameters and names UserAccessReportResult as its result type. Each
 * FilterExpression property reads and writes its own XML string column, so only the string is
 * persisted. Preconstructor runs the base defaults first and then sets this report's defaults:
 * granted events, active users and entities, and a review period covering the last day.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    [TypeId(ReportTypes.UserAccess)]
    [Union]
    public class UserAccessReport : ReportConfiguration
    {
        /// <summary>
        /// Keeps every parameter from the base list and appends the start and end dates. Both
        /// default to DateTime.Now, read once for each parameter when this method is called.
        /// </summary>
        public override List<ReportGlobalParameter> GetGlobalParameters()
        {
            List<ReportGlobalParameter> result = base.GetGlobalParameters();

            result.Add(new ReportGlobalParameter(ReportDefinition.rp_StartDate, DateTime.Now, TS.Translate("The start of this reports date range")));
            result.Add(new ReportGlobalParameter(ReportDefinition.rp_EndDate, DateTime.Now, TS.Translate("The end of this reports date range")));

            return result;
        }

        #region The report result
        public override Type ReportResultDataType => typeof(UserAccessReportResult);
        #endregion

        public override ReportTypes Type => ReportTypes.UserAccess;

        /// <summary>
        /// The base runs first so that the values set below override any defaults it applies.
        /// Denied, the inactive flags, GroupMode and the first and last access flags are not set
        /// here, so they keep their C# defaults (false, or None for GroupMode).
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();

            Granted = true;
            IncludeUsersWithActivity = true;
            IncludeEntitiesWithActivity = true;

            // The review period is set through its setter, so it is stored as XML in
            // XmlReviewPeriod. It is a single dynamic-time condition wrapped in Or:
            // LocalTimeGenerated falls within the most recent 1 day.
            ReviewPeriod = Filter.Or(Filter.DynamicTime(OperatorType.RecentTime, nameof(ReviewBase.LocalTimeGenerated), TimePeriods.Days, 1));
        }

        /// <summary>
        /// Persisted XML text behind ReviewPeriod; the FilterExpression property has no storage of
        /// its own.
        /// </summary>
        [TranslationMustLocalise]
        [Column(FieldType = System.Data.DbType.Xml), Label("Review Period")]
        public string XmlReviewPeriod { get; set; }
        /// <summary>
        /// Every get deserializes a new object from XmlReviewPeriod. Changing the returned
        /// expression in place does not change what is stored; assign it back through the setter to
        /// keep the change.
        /// </summary>
        [IRDisplayName("Review Period")]
        [IRDescription("The filter expression that specifies the period in which Review should occur to be considered by the report.")]
        [IRCategory("Filters")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression ReviewPeriod { get => SerializeHelper.DeserializeItem<FilterExpression>(XmlReviewPeriod); set => XmlReviewPeriod = SerializeHelper.SerializeItem(value); }

        [TranslationMustLocalise]
        [Column(FieldType = System.Data.DbType.Xml), Label("User Filter")]
        public string XmlUserFilterExpression { get; set; }
        /// <summary>
        /// Uses the same pattern as ReviewPeriod, with the expression serialized into
        /// XmlUserFilterExpression on set and rebuilt from it on every get.
        /// </summary>
        [IRDisplayName("User Filter")]
        [IRDescription("The filter expression that specifies the Users that will be included in the report.")]
        [IRCategory("Filters")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression UserFilter { get => SerializeHelper.DeserializeItem<FilterExpression>(XmlUserFilterExpression); set => XmlUserFilterExpression = SerializeHelper.SerializeItem(value); }

        [TranslationMustLocalise]
        [Column(FieldType = System.Data.DbType.Xml), Label("Door Filter")]
        public string XmlDoorFilterExpression { get; set; }
        [IRDisplayName("Door Filter")]
        [IRDescription("The filter expression that specifies the Doors that will be included in the report.")]
        [IRCategory("Filters")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression DoorFilter { get => SerializeHelper.DeserializeItem<FilterExpression>(XmlDoorFilterExpression); set => XmlDoorFilterExpression = SerializeHelper.SerializeItem(value); }

        /// <summary>
        /// Areas have two separate filters: one for areas that are armed and one for areas that are
        /// disarmed. An area can therefore be chosen for one outcome without the other.
        /// </summary>
        [TranslationMustLocalise]
        [Column(FieldType = System.Data.DbType.Xml), Label("Arm Area Filter")]
        public string XmlArmAreaFilterExpression { get; set; }
        [IRDisplayName("Arm Area Filter")]
        [IRDescription("The filter expression that specifies Areas that will be included in the report if they become Armed by access events.")]
        [IRCategory("Filters")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression ArmAreaFilter { get => SerializeHelper.DeserializeItem<FilterExpression>(XmlArmAreaFilterExpression); set => XmlArmAreaFilterExpression = SerializeHelper.SerializeItem(value); }

        [TranslationMustLocalise]
        [Column(FieldType = System.Data.DbType.Xml), Label("Disarm Area Filter")]
        public string XmlDisarmAreaFilterExpression { get; set; }
        [IRDisplayName("Disarm Area Filter")]
        [IRDescription("The filter expression the specifies Areas that will be included in the report if they become Disarmed by access events.")]
        [IRCategory("Filters")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression DisarmAreaFilter { get => SerializeHelper.DeserializeItem<FilterExpression>(XmlDisarmAreaFilterExpression); set => XmlDisarmAreaFilterExpression = SerializeHelper.SerializeItem(value); }

        /// <summary>
        /// The lift car and lift floor filters are stored in separate columns and can be set on
        /// their own.
        /// </summary>
        [TranslationMustLocalise]
        [Column(FieldType = System.Data.DbType.Xml), Label("Lift Car Filter")]
        public string XmlLiftCarFilterExpression { get; set; }
        [IRDisplayName("Lift Car Filter")]
        [IRDescription("The filter expression that specifies which Lift Cars will be included in the report.")]
        [IRCategory("Filters")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression LiftCarFilter { get => SerializeHelper.DeserializeItem<FilterExpression>(XmlLiftCarFilterExpression); set => XmlLiftCarFilterExpression = SerializeHelper.SerializeItem(value); }

        [TranslationMustLocalise]
        [Column(FieldType = System.Data.DbType.Xml), Label("Lift Floor Filter")]
        public string XmlLiftFloorFilterExpression { get; set; }
        [IRDisplayName("Lift Floor Filter")]
        [IRDescription("The filter expression that specifies which Lift Floors will be included in the report.")]
        [IRCategory("Filters")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression LiftFloorFilter { get => SerializeHelper.DeserializeItem<FilterExpression>(XmlLiftFloorFilterExpression); set => XmlLiftFloorFilterExpression = SerializeHelper.SerializeItem(value); }

        /// <summary>
        /// Granted and Denied are independent flags. A new report sets only Granted to true, so it
        /// includes granted events but not denied ones.
        /// </summary>
        [Label("Include Granted")]
        [IRDisplayName("Include Granted")]
        [IRCategory("Access Options")]
        [IRDescription("Includes user access events where the user is GRANTED access to the requested resource")]
        [Column]
        [Visibility(Level = VisLevel.Default_WithAutoExpand)]
        public bool Granted { get; set; }

        [Label("Include Denied")]
        [IRDisplayName("Include Denied")]
        [IRCategory("Access Options")]
        [IRDescription("Includes user access events where the user is DENIED access to the requested resource")]
        [Column]
        [Visibility(Level = VisLevel.Default_WithAutoExpand)]
        public bool Denied { get; set; }

        /// <summary>
        /// This has no IXLAVO display attributes, unlike its inactive counterpart, so it is stored
        /// and defaulted but not shown among the editable options.
        /// </summary>
        [Label("Include Active Users")]
        [Column]
        public bool IncludeUsersWithActivity { get; set; }

        [Column]
        [Visibility(Level = VisLevel.Default_WithAutoExpand)]
        [Label("Include Inactive Users")]
        [IRCategory("Included Activity")]
        [IRDisplayName("Include Inactive Users")]
        [IRDescription("Includes records for users that have not had any activity during the report period")]
        public bool IncludeUsersWithNoActivity { get; set; }


        /// <summary>
        /// Like the active-users flag above, this has no display attributes. It is set to true in
        /// Preconstructor and is stored, but it is not offered as an editable option.
        /// </summary>
        [Label("Include Active Entities")]
        [Column]
        public bool IncludeEntitiesWithActivity { get; set; }


        [Label("Include Inactive Entities")]
        [IRCategory("Included Activity")]
        [IRDisplayName("Include Inactive Entities")]
        [Column]
        [Visibility(Level = VisLevel.Default_WithAutoExpand)]
        [IRDescription("Includes records for user access events where the entity has NOT had any activity for the reporting period")]
        public bool IncludeEntitiesWithNoActivity { get; set; }

        /// <summary>
        /// Preconstructor does not assign this property, so a new instance starts at None, the
        /// enum's zero value.
        /// </summary>
        [Label("Grouping Mode")]
        [IRCategory("Access Event Grouping")]
        [IRDisplayName("Grouping Mode")]
        [Column]
        [Visibility(Level = VisLevel.Default_WithAutoExpand)]
        [IRDescription("Specifies whether results should be grouped from the perspective of the User or Entity.")]
        public GroupingModes GroupMode { get; set; }

        /// <summary>
        /// The backing type is byte, and the members take the values 0, 1 and 2 in the order they
        /// are declared. Inserting or reordering members changes which mode each stored number
        /// stands for. The type converter shows the IRDescription text instead of the member name.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum GroupingModes : byte
        {
            [IRDescription("Don't Group - All Access Events")]
            None,
            [IRDescription("Group by Entity")]
            Entity,
            [IRDescription("Group by User")]
            User
        }

        /// <summary>
        /// IncludeFirstAccess and IncludeLastAccess are stored columns without display attributes.
        /// Nothing in this class sets them, so they start as false.
        /// </summary>
        [Label("Include First Access")]
        [Column]
        public bool IncludeFirstAccess { get; set; }

        [Label("Include Last Access")]
        [Column]
        public bool IncludeLastAccess { get; set; }


    }
}
