/*
 * Walks a filter expression tree and appends each LateBoundExpression it reaches to
 * LateBoundExpressions, in the order visited. Only aggregate and NOT nodes are descended into.
 * Other nodes, and the inner expressions of a late-bound node, are returned untouched, and each
 * visit returns its argument, so the list is the only result.
 */
using System.Collections.Generic;

namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// Visits criteria expressions and collects those that are late-bound expressions in an
    /// ordered list. This enables processing a collection of late-bound expressions in a 
    /// pre-determined order.
    /// </summary>
    public class LateBoundExpressionVisitor : IExpressionVisitor
    {
        public LateBoundExpressionVisitor()
        {
            this.LateBoundExpressions = new List<LateBoundExpression>();
        }

        public List<LateBoundExpression> LateBoundExpressions { get; private set; }

        public object VisitAggregateExpression(AggregateExpression expr)
        {
            // Sub-expressions are visited in the order Enumerate yields them, which fixes the
            // order of the collected list.
            foreach (FilterExpression subExpr in expr.Enumerate())
                subExpr.Accept(this);

            return expr;
        }

        public object VisitCastExpression(CastExpression expr)
        {
            return expr;
        }

        public object VisitDatePartPropertyExpression(DatePartPropertyExpression expr)
        {
            return expr;
        }

        public object VisitDynamicTimePropertyExpression(DynamicTimePropertyExpression expr)
        {
            return expr;
        }

        public object VisitNotExpression(NotExpression expr)
        {
            // The wrapped expression must be set, or this call throws.
            expr.Expression.Accept(this);
            return expr;
        }

        public object VisitOfTypeExpression(OfTypeExpression ofTypeExpression)
        {
            return ofTypeExpression;
        }

        public object VisitPropertyComparisonExpression(PropertyComparisonExpression expr)
        {
            return expr;
        }

        public object VisitPropertyExpression(PropertyExpression expr)
        {
            return expr;
        }

        public object VisitRawSQLExpression(RawSQLExpression expr)
        {
            return expr;
        }

        public object VisitLateBoundExpression(LateBoundExpression deferedPropertyExpression)
        {
            // An instance reached twice is added twice, and the list is never cleared, so reusing
            // one visitor accumulates results.
            LateBoundExpressions.Add(deferedPropertyExpression);
            return deferedPropertyExpression;
        }
    }
}
