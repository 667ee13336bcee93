/*
 * Defines the abstract base of the filter tree: every node accepts a visitor and reports through
 * HasValue whether it carries anything to filter on.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Util;
using System.Xml.Serialization;

namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// XmlInclude registers the derived types so that XmlSerializer can write and read them
    /// wherever a FilterExpression is declared.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(LateBoundExpression))]
    [XmlInclude(typeof(DateTimeOffsetSerialized))]
    [XmlInclude(typeof(DynamicTimePropertyExpression))]
    [XmlInclude(typeof(PropertyExpression))]
    [XmlInclude(typeof(OfTypeExpression))]
    [XmlInclude(typeof(PropertyComparisonExpression))]
    [XmlInclude(typeof(DatePartPropertyExpression))]
    [XmlInclude(typeof(NotExpression))]
    [XmlInclude(typeof(AggregateExpression))]
    [XmlInclude(typeof(CastExpression))]
    public abstract class FilterExpression
    {
        public abstract Object Accept(IExpressionVisitor visitor);

        public abstract bool HasValue();

        /// <summary>
        /// A node that does not override this method yields only itself, so composite nodes that
        /// flatten their children return these leaves.
        /// </summary>
        public virtual IEnumerable<FilterExpression> Enumerate()
        {
            yield return this;
        }

        // The builders of IXLAVO.ORM.Filter under the names the model translator (031) calls them by.
        public static FilterExpression And(params FilterExpression[] subExpressions)
        {
            return IXLAVO.ORM.Filter.And(subExpressions);
        }

        public static FilterExpression Equal(string propertyName, object value)
        {
            return IXLAVO.ORM.Filter.Equal(propertyName, value);
        }
    }
}
