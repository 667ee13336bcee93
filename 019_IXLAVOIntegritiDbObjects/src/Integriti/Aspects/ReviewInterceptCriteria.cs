using IXLAVO.ORM.Criteria;
using static IXLAVO.ORM.Engine.CriteriaTransformer;

namespace Integriti.Aspects
{
    /// <summary>
    ///     Criteria interceptor of the review records; filters and sorts pass through unchanged
    /// </summary>
    internal class ReviewInterceptCriteria : ICriteriaInterceptor
    {
        public FilterExpression TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression propertyExpression)
        {
            return null;
        }

        public SortElement TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement)
        {
            return null;
        }
    }
}
