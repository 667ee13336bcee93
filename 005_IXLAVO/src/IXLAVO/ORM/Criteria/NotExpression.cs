/*
 * Negates a single wrapped filter expression and hands itself to visitors through
 * VisitNotExpression.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXLAVO.ORM.Criteria
{
    public class NotExpression : FilterExpression
    {
        public NotExpression()
        {

        }

        public NotExpression(FilterExpression expression)
        {
            Expression = expression;
        }

        public FilterExpression Expression { get; set; }
        
        public override object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitNotExpression(this);
        }

        public override bool HasValue()
        {
            // Unlike ToString, this does not guard against a null Expression and throws in that
            // case.
            return this.Expression.HasValue();
        }

        public override IEnumerable<FilterExpression> Enumerate()
        {
            // Yields exactly what the wrapped expression enumerates and adds nothing of its own.
            foreach (FilterExpression subexpr in this.Expression.Enumerate())
            {
                yield return subexpr;
            }

            yield break;
        }

        public override string ToString()
        {
            return $"NOT ( {(this.Expression == null ? "null" : this.Expression.ToString())} )";
        }
    }
}
