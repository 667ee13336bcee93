namespace Singletons
{
    using System.Collections.Generic;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;

    /// <summary>
    /// Query restriction builders that ModuleLocks (and the server's default-operator lookup) name,
    /// over the ORM's own filter builders (IXLAVO.ORM.Filter).
    /// </summary>
    internal static class Restrictions
    {
        /// <summary>The property equals the value.</summary>
        internal static PropertyExpression Eq(string propertyName, object value) => Filter.Equal(propertyName, value);

        /// <summary>Any one of the expressions holds.</summary>
        internal static FilterExpression Disjunction(IEnumerable<PropertyExpression> expressions) => Filter.Or(expressions);

        /// <summary>All of the expressions hold.</summary>
        internal static FilterExpression And(params FilterExpression[] expressions) => Filter.And(expressions);
    }
}
