/*
 * Declares the two rewrites each database-specific card interceptor supplies: one for filter
 * property expressions and one for sort elements.
 */
using IXLAVO.ORM.Criteria;

namespace Integriti.Aspects
{
    internal abstract class CardCriteriaInterceptor : ICriteriaInterceptor
    {
        public abstract FilterExpression TransformFilterExpression(
            IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context,
            PropertyExpression propertyExpression);

        public abstract SortElement TransformSortExpression(
            IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context,
            SortElement sortElement);
    }
}
