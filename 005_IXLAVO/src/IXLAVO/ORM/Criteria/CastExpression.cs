/*
 * Wraps one filter expression with a target Type so that a visitor can treat its value as that
 * type; HasValue and Enumerate pass straight through to SubExpression.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXLAVO.ORM.Criteria
{
    public class CastExpression : FilterExpression
    {
        public CastExpression()
        {
        }

        public CastExpression(Type type, FilterExpression expression)
        {
            Type = type;
            SubExpression = expression;
        }

        public Type Type { get; set; }

        public FilterExpression SubExpression { get; set; }

        public override Object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitCastExpression(this);
        }

        public override bool HasValue()
        {
            return SubExpression.HasValue();
        }

        public override IEnumerable<FilterExpression> Enumerate()
        {
            // Only what SubExpression enumerates is yielded, never the cast node itself.
            foreach (FilterExpression expression in SubExpression.Enumerate())
            {
                yield return expression;
            }
        }
    }
}
