/*
 * Holds the settings for alerts raised by integration events: which integrated devices or systems
 * and which event types trigger the alert, and how the alerts are grouped. The attributes map the
 * properties to storage, and the device list goes through a many-to-many link table. The chosen
 * trigger events are stored in one comma-separated column, and a cached list is built from that
 * column when first read.
 */
namespace IXLAVO.Integriti.DbObjects.Alert
{
    using IXLAVO.ORM.Mapping;
    using PostSharp.Patterns.Model;
    using System.Collections.Generic;
    using System.ComponentModel;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;        
    using System.Linq;
    using IXLAVO.Integriti.DbObjects.Integrations;
    
    [Union][TypeId(AlertSourceConfig.AlertSourceType.Integration)]
    public class IntegrationAlertSourceConfig : AlertSourceConfig
    {
        /// <summary>
        /// Fixed for this subclass, matching the TypeId given on the class.
        /// </summary>
        public override AlertSourceType SourceType => AlertSourceType.Integration;

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum IntegrationAlertGroupType
        {
            [IRDescription("No Grouping")]
            None = 0,
            [IRDescription("Group By Integrated System")]
            GroupBySystem = 1,
            [IRDescription("Group By Integrated Device")]
            GroupByDevice = 2,
            [IRDescription("Group All")]
            GroupAll = 3,
            [IRDescription("Group By Format String (Advanced)")]
            GroupFormatString = 4,
        }

        [IRDisplayName("Integrated Device Filter")]
        [ManyToMany("RefIntegrationAlertDevices", LocalColumnName = "AlertSourceConfig_ID", CascadeDelete = CascadeType.None)]
        [IRDescription("Select Integrated Devices/Systems to trigger this Alert. When selecting an Integrated System, Alerts will be triggered for both the selected System and any of its children")]
        [TypeFilter(typeof(IntegratedSystem), typeof(IntegratedDeviceEndpoint))]
        public List<IntegratedDevice> IntegratedDevices { get; set; }

        /// <summary>
        /// Backing column for ValidReviewCategories; it holds the integer enum values, each
        /// followed by a comma.
        /// </summary>
        [Column]
        public string ValidReviewCategoriesSerialised { get; set; }

        [IRDescription("Select the types of integration events that should trigger this alert.")]
        [IRDisplayName("Trigger Events")]
        [TransitionTreeFilter(IncludedCategories = new[] { ReviewBase.Categories.Integrations })]
        public List<ReviewBase.Transitions> ValidReviewCategories
        {
            // Parses the column once and caches the list; a null or empty column yields null,
            // which is not cached, so the column is checked again on each read.
            get { return _validReviewCategories ?? (_validReviewCategories = string.IsNullOrEmpty(ValidReviewCategoriesSerialised) ? null : Misc.ConvertCommaSeparatedStringToEnumList<ReviewBase.Transitions>(ValidReviewCategoriesSerialised)); }
            // Updates the cache and the column together, so [1, 5] is stored as "1,5,"; null
            // clears both.
            set { _validReviewCategories = value; ValidReviewCategoriesSerialised = value == null ? null : string.Join(",", value.Cast<int>()) + ",";  }
        }
        private List<ReviewBase.Transitions> _validReviewCategories;
        
        [Column] 
        public IntegrationAlertGroupType GroupType { get; set; }

        [Column, FormatString]
        public string GroupingFormatString { get; set; }
    }
}
