using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Data;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// Report configuration for the card history report: the assignment history of the cards matching CardFilter.
    /// </summary>
    [TypeId(ReportTypes.CardHistory)]
    [Union]
    public class CardHistoryReport : ReportConfiguration
    {
        public override ReportTypes Type => ReportTypes.CardHistory;

        public override Type ReportResultDataType => typeof(CardHistoryResult);

        [TranslationMustLocalise]
        [Column(FieldType = DbType.Xml), Label("Card Filter")]
        public string XmlCardFilterExpression { get; set; }
        [IRDisplayName("Card Filter")]
        [IRDescription("The filter expression that specifies the Cards that will be included in the report.")]
        [IRCategory("Filters")]
        [Visibility(VisLevel.Hidden)]
        public FilterExpression CardFilter { get => SerializeHelper.DeserializeItem<FilterExpression>(XmlCardFilterExpression); set => XmlCardFilterExpression = SerializeHelper.SerializeItem(value); }
    }
}
