using System.Collections;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The actions' filters written on the property name: each is the matching <see cref="Filter"/> expression.
    /// </summary>
    internal static class FilterExtensions
    {
        public static FilterExpression Lt(this string propertyName, object value)
        {
            return Filter.Less(propertyName, value);
        }

        public static FilterExpression Ge(this string propertyName, object value)
        {
            return Filter.GreaterOrEqual(propertyName, value);
        }

        public static FilterExpression In(this string propertyName, IEnumerable values)
        {
            return Filter.AnyOf(propertyName, values);
        }

        /// <summary>
        /// All of the expressions together.
        /// </summary>
        public static FilterExpression Aggregate(this IEnumerable<FilterExpression> expressions)
        {
            return Filter.And(expressions);
        }
    }

    /// <summary>
    /// Composite formatting written on the format text.
    /// </summary>
    internal static class FormatExtensions
    {
        public static string F(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
