/*
 * Hook that is handed a CriteriaTransformerContext and returns a filter for a property expression,
 * or a sort element for a sort element, during criteria transformation.
 */
using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Engine;
using static IXLAVO.ORM.Engine.CriteriaTransformer;

namespace IXLAVO.ORM.Criteria
{
public interface ICriteriaInterceptor
{
    FilterExpression TransformFilterExpression( CriteriaTransformerContext context, PropertyExpression propertyExpression);
    SortElement      TransformSortExpression( CriteriaTransformerContext context, SortElement sortElement);
}
}
