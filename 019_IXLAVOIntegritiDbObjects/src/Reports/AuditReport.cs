using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Data;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// Report configuration for the audit report: the audit records matching AuditFilter.
    /// </summary>
    [TypeId(ReportTypes.Audit)]
    [Union]
    public class AuditReport : ReportConfiguration
    {
        public override ReportTypes Type => ReportTypes.Audit;

        public override Type ReportResultDataType => typeof(AuditReportResult);

        [TranslationMustLocalise]
        [Column(FieldType = DbType.Xml), Label("Audit Filter")]
        public string XmlAuditFilterExpression { get; set; }
        [IRDisplayName("Audit Filter")]
        [IRDescription("The filter expression that specifies the Audit records that will be included in the report.")]
        [IRCategory("Filters")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression AuditFilter { get => SerializeHelper.DeserializeItem<FilterExpression>(XmlAuditFilterExpression); set => XmlAuditFilterExpression = SerializeHelper.SerializeItem(value); }
    }
}
