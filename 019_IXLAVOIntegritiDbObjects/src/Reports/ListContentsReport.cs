/*
 * Defines a report configuration that keeps its list filter and target list type as strings in
 * mapped columns, and exposes both as typed properties that convert on every access. The filter is
 * held as XML and goes through the serialize helper on each get and set. The list type is held by
 * its full name and resolved back to a Type on each get. Preconstructor sets AreaList as the
 * default target. The second class is the report's result data type and pairs a list with a
 * controller entity.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    [TypeId(ReportTypes.ListContentsReport)]
    [Union]
    public class ListContentsReport : ReportConfiguration
    {
        public ListContentsReport() { }

        public override ReportTypes Type
        {
            get { return ReportTypes.ListContentsReport; }
        }

        public override System.Type ReportResultDataType
        {
            get
            {
                return typeof (ListContentsReportResult);
            }
        }

        [Column(FieldType = DbType.Xml)]
        public string XmlListFilterExpression { get; set; }

        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("List Filter")]
        [IRCategory("Filters")]
        [IRDescription("The filter expression that specifies which Lists will be included in the report")]
        public FilterExpression ListFilter
        {
            // Only XmlListFilterExpression is mapped to a column, so every read and write of
            // ListFilter passes through that XML string.
            get { return SerializeHelper.DeserializeItem<FilterExpression>(XmlListFilterExpression); }
            set { XmlListFilterExpression = SerializeHelper.SerializeItem(value); }
        }

        [Column]
        public string ListTypeName { get; set; }

        [XmlIgnore]
        [IRDisplayName("Target Type")]
        [PersistedProperty("TargetTypeName")]
        [IRDescription("Indicates the type this Custom Enhancement is targeting.")]
        [EntityType]
        public System.Type ListType
        {
            get
            {
                // A null or empty name reads back as null rather than being resolved.
                if(string.IsNullOrEmpty(ListTypeName)) return null;
                return ReflectionHelper.GetType(ListTypeName);
            }
            set
            {
                // Only FullName is stored; the getter resolves it in the loaded assemblies, so a
                // type from another assembly reads back too.
                ListTypeName = value != null ? value.FullName : null;
            }
        }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // This default goes through the setter, so ListTypeName starts as AreaList's full
            // name.
            ListType = typeof(AreaList);
        }
    }

    public class ListContentsReportResult
    {
        public ListContentsReportResult(){}

        public GlobalEntity List { get; set; }
        public ControllerEntity Entity { get; set; }
    }
}
