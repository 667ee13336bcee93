using System.Collections;
using System.Collections.Generic;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    /// <summary>Short-hands for the ORM's filter expressions, as the warning cache builds them.</summary>
    internal static class ExpressionUtils
    {
        internal static FilterExpression And(IEnumerable<FilterExpression> filters) => new AggregateExpression(GroupOperator.And, filters);

        internal static FilterExpression Or(IEnumerable<FilterExpression> filters) => new AggregateExpression(GroupOperator.Or, filters);

        internal static FilterExpression WithValue(string property, object value) => new PropertyExpression(property, OperatorType.Equals, value);

        internal static FilterExpression In(string property, IEnumerable values) => new PropertyExpression(property, OperatorType.AnyOf, values);
    }
}
