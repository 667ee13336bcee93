/*
 * Holds the settings for a muster report: five filter expressions stored as XML text columns and a
 * time window stored as a tick count. Each filter property converts between a FilterExpression and
 * its XML column through SerializeHelper on every get and set. Nothing is cached, so each read
 * deserializes the current column text, and a filter edited in place must be assigned back before
 * the column changes. MusterWindow does the same for a TimeSpan over MusterWindowTicks. The two
 * overrides tie this configuration to the muster report type and its MusterReportResults data.
 */
using System;

using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util.Translation;

using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    [TypeId(ReportTypes.Muster)]
    [IXLAVO.ORM.Mapping.Union]
    public class MusterReportConfiguration : ReportConfiguration
    {
        public MusterReportConfiguration() : base() { }

        /// <summary>
        /// Tells callers which type holds the results produced from this configuration.
        /// </summary>
        public override Type ReportResultDataType => typeof(MusterReportResults);
        public override ReportTypes Type => ReportTypes.Muster;

        #region User Filter

        /// <summary>
        /// The persisted form of UserFilter; code that reads or writes it directly bypasses
        /// FilterExpression and must keep it valid for SerializeHelper.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlUserFilterExpression { get; set; }

        [IRCategory("Filters")]
        [IRDescription("The filter expression that specifies which Users will be included in the report")]
        [IRDisplayName("User Filter")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression UserFilter
        {
            // Deserializes on every access, so repeated reads in a loop repeat the XML parsing.
            get => SerializeHelper.DeserializeItem<FilterExpression>(XmlUserFilterExpression);
            set => XmlUserFilterExpression = SerializeHelper.SerializeItem(value);
        }

        #endregion

        #region Muster Area Filter

        /// <summary>
        /// Muster area and muster location filters pick which places count as muster points,
        /// separately from the area and location filters that pick what appears in the report.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlMusterAreaFilterExpression { get; set; }

        [IRCategory("Filters")]
        [IRDescription("The filter expression that specifies which Areas are considered Muster Points")]
        [IRDisplayName("Muster Area Filter")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression MusterAreaFilter
        {
            get => SerializeHelper.DeserializeItem<FilterExpression>(XmlMusterAreaFilterExpression);
            set => XmlMusterAreaFilterExpression = SerializeHelper.SerializeItem(value);
        }

        #endregion

        #region Area Filter

        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlAreaFilterExpression { get; set; }

        [IRCategory("Filters")]
        [IRDescription("The filter expression that specifies which Areas will be included in the report")]
        [IRDisplayName("Area Filter")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression AreaFilter
        {
            get => SerializeHelper.DeserializeItem<FilterExpression>(XmlAreaFilterExpression);
            set => XmlAreaFilterExpression = SerializeHelper.SerializeItem(value);
        }
        #endregion

        #region Muster Location Filter

        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlMusterLocationFilterExpression { get; set; }

        [IRCategory("Filters")]
        [IRDescription("The filter expression that specifies which Locations are considered Muster Points")]
        [IRDisplayName("Muster Location Filter")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression MusterLocationFilter
        {
            get => SerializeHelper.DeserializeItem<FilterExpression>(XmlMusterLocationFilterExpression);
            set => XmlMusterLocationFilterExpression = SerializeHelper.SerializeItem(value);
        }

        #endregion

        #region Location Filter

        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlLocationFilterExpression { get; set; }

        [IRCategory("Filters")]
        [IRDescription("The filter expression that specifies which Locations will be included in the report")]
        [IRDisplayName("Location Filter")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression LocationFilter
        {
            get => SerializeHelper.DeserializeItem<FilterExpression>(XmlLocationFilterExpression);
            set => XmlLocationFilterExpression = SerializeHelper.SerializeItem(value);
        }

        #endregion

        #region Muster Window

        /// <summary>
        /// Only this tick count is stored; MusterWindow has no storage of its own.
        /// </summary>
        [Column]
        public long MusterWindowTicks { get; set; }

        /// <summary>
        /// Maps the TimeSpan view onto the MusterWindowTicks column so the persistence layer can
        /// relate the two.
        /// </summary>
        [PersistedProperty("MusterWindowTicks")]
        [IRCategory("General")]
        [IRDescription("If zero, all users will be included in the report.  Otherwise, the user's area must have been updated within this window for the user to be included in the report.")]
        [IRDisplayName("Muster Window")]
        [TimeEditor(MinimumValueMS = 0, EditMask = "dd \'days,\' hh \'hours\' mm \'mins\' ss \'secs\'")]
        public TimeSpan MusterWindow
        {
            // One tick is 100 ns, so 5,400,000,000,000 ticks reads back as 6 days 6 hours, and
            // zero reads back as TimeSpan.Zero.
            get => TimeSpan.FromTicks(MusterWindowTicks);
            // Stores the full tick count, so a window with sub-second parts keeps them.
            set => MusterWindowTicks = value.Ticks;
        }

        #endregion
    }
}
