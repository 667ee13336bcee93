/*
 * Rewrites card criteria for SQL Server. A filter on CardDataHex becomes a filter on the hex text
 * of carddata. A sort on CardDataHex or CardNumber becomes a sort on an equivalent expression. Any
 * other property, or a sort that is not a property sort, returns null.
 */
using IXLAVO.ORM.Criteria;

namespace Integriti.Aspects
{
    internal class MssqlCardCriteriaInterceptor
        : CardCriteriaInterceptor, IMssqlInterceptor
    {
        public override FilterExpression TransformFilterExpression(
            IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context,
            PropertyExpression propertyExpression)
        {
            // Only the first segment of a dotted property path is compared, so a longer path that
            // begins with CardDataHex also matches.
            if (propertyExpression.PropertyName.Split('.')[0] == "CardDataHex") {
                // Convert with style 2 gives hex digits without a 0x prefix; the operator and
                // arguments are kept.
                return new PropertyExpression("^convert(nvarchar(100), carddata,2)",
                    propertyExpression.OperatorType, propertyExpression.Args);
            } else {
                return null;
            }
        }

        public override SortElement TransformSortExpression(
            IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context,
            SortElement sortElement)
        {
            PropertySort propertySort = sortElement as PropertySort;
            if (propertySort == null) {
                return null;
            }
            switch (propertySort.PropertyName.Split('.')[0]) {
                case "CardDataHex":
                    return new PropertySort("CardData", propertySort.SortOrder);
                case "CardNumber":
                    // Numbers are left-padded with zeros to 100 characters so text order follows
                    // numeric order, e.g. 42 becomes 98 zeros then 42 and sorts before 100; nulls
                    // and values of 100 or more characters stay unpadded.
                    return new PropertySort("^CASE when CardNumber is null or Len(CardNumber) >= 100 then CardNumber else Replicate(N'0', 100 - Len(CardNumber)) + CardNumber end", propertySort.SortOrder);
                default:
                    return null;
            }
        }
    }
}
