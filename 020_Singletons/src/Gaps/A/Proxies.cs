using IXLAVO.ORM.Criteria;

namespace Singletons
{
    /// <summary>Call proxy: the filter a query's QParams carries (DeferredPagedQuery, DeferredUntypedPagedQuery).</summary>
    internal static class DefaultHolder009
    {
        internal static FilterExpression Invoke(QParams qParams) => qParams.Filter;
    }
}
