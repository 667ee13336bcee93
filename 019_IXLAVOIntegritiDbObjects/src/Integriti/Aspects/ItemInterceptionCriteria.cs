using IXLAVO.ORM.Criteria;
using static IXLAVO.ORM.Engine.CriteriaTransformer;

namespace Integriti.Aspects
{
    /// <summary>
    ///     Criteria interceptor of the custom item instances; filters and sorts pass through unchanged
    /// </summary>
    internal class ItemInterceptionCriteria : ICriteriaInterceptor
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
