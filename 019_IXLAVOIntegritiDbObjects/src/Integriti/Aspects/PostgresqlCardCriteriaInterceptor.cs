/*
 * Gives the PostgreSQL forms of the card filter and sort rewrites. Filters and sorts are matched
 * on the first segment of the property path. Unmatched properties, and sorts that are not property
 * sorts, return null.
 */
using IXLAVO.ORM.Criteria;

namespace Integriti.Aspects
{
    internal class PostgresqlCardCriteriaInterceptor
        : CardCriteriaInterceptor, IPostgresqlInterceptor
    {
        public override FilterExpression TransformFilterExpression(
            IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context,
            PropertyExpression propertyExpression)
        {
            if (propertyExpression.PropertyName.Split('.')[0] == "CardDataHex") {
                // Encode gives lowercase hex, so upper makes the text uppercase, as the SQL Server
                // convert does.
                return new PropertyExpression("^upper(encode(carddata, 'hex'))",
                    propertyExpression.OperatorType, propertyExpression.Args);
            }
            return null;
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
                    // Sorting by the raw bytes keeps the same order as their hex text.
                    return new PropertySort("CardData", propertySort.SortOrder);
                case "CardNumber":
                    // RPAD on a single zero fills the zero out to the missing length, e.g. 3
                    // characters give 97 zeros before the number; nulls and values of 100 or more
                    // characters stay unpadded.
                    return new PropertySort("^CASE when CardNumber is null or char_length(CardNumber) >= 100 \r\n" +
                                            "                                            then CardNumber else RPAD(N'0', 100 - char_length(CardNumber), N'0') || CardNumber end", propertySort.SortOrder);
                default:
                    return null;
            }
        }
    }
}
