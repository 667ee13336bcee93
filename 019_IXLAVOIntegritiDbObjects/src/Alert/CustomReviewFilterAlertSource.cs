/*
 * Stores a review-filter alert source's trigger and restore filter expressions, and its database
 * filter ID lists, as serialized strings in columns, with typed properties layered over those
 * strings. Filter expressions are deserialized on first read and cached until reassigned. ID lists
 * are rebuilt from their string on every read, so any change must be assigned back to be stored.
 */
#region Using Directives

using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using System.Xml.Serialization;
using System.ComponentModel;
using IXLAVO.Util.Translation;

#endregion

namespace IXLAVO.Integriti.DbObjects.Alert
{
    [TypeId(AlertSourceConfig.AlertSourceType.ReviewFilter)]
    [Union]
    public class CustomReviewFilterAlertSource : ReviewAlertSourceConfig
    {
        public override AlertSourceType SourceType => AlertSourceType.ReviewFilter;

        public CustomReviewFilterAlertSource()
        {
            // Assigning through the setters serializes an empty And group into both XML columns
            // and leaves the caches null, so a new source starts with real XML values.
            this.FilterExpression = new AggregateExpression() { OperatorType = GroupOperator.And };
            this.RestoreFilterExpression = new AggregateExpression() { OperatorType = GroupOperator.And };
        }

        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlFilterExpression { get; set; }

        FilterExpression filterExpression = null;
        public FilterExpression FilterExpression
        {
            // The cached object is returned on later reads, so changes made to it reach
            // XmlFilterExpression only when it is assigned back through the setter.
            get => filterExpression ?? (filterExpression = SerializeHelper.DeserializeItem<FilterExpression>(this.XmlFilterExpression));
            set
            {
                XmlFilterExpression = SerializeHelper.SerializeItem(value);
                // Clearing the cache makes the next read deserialize the newly written XML.
                this.filterExpression = null;
            }
        }

        public List<long> TriggerDBFilterIDs
        {
            // Each read returns a fresh list, or an empty one when deserialization yields null, so
            // adding to the returned list alone changes nothing stored.
            get => SerializeHelper.DeserializeItem<List<long>>(this.TriggerDBFiltersString) ?? new List<long>();
            set => this.TriggerDBFiltersString = SerializeHelper.SerializeItem(value);
        }

        [Column]
        public string TriggerDBFiltersString { get; set; }



        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlRestoreFilterExpression { get; set; }

        FilterExpression restoreFilterExpression = null;
        public FilterExpression RestoreFilterExpression
        {
            get => this.restoreFilterExpression ?? (this.restoreFilterExpression = SerializeHelper.DeserializeItem<FilterExpression>(this.XmlRestoreFilterExpression));
            set
            {
                this.XmlRestoreFilterExpression = SerializeHelper.SerializeItem(value);
                this.restoreFilterExpression = null;
            }
        }


        public List<long> RestoreDBFilterIDs
        {
            get => SerializeHelper.DeserializeItem<List<long>>(this.RestoreDBFiltersString) ?? new List<long>();
            set => this.RestoreDBFiltersString = SerializeHelper.SerializeItem(value);
        }

        [Column]
        public string RestoreDBFiltersString { get; set; }


        [Column]
        public bool GroupAll { get; set; }

        [Column]
        public ReviewGroupType GroupType { get; set; }

        [Column]
        public string GroupingFormatString { get; set; }

        /// <summary>
        /// The converter shows each value's IRDescription text in place of the member name.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ReviewGroupType
        {
            [IRDescription("No Grouping")]
            None,
            [IRDescription("Group All Active Alerts for this Alert Definition")]
            GroupAll,
            [IRDescription("Group By Format String (Advanced)")]
            GroupFormatString

        }

    }
}
