using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.ORM.Query;

namespace IXLAVO.ORM
{
	/// <summary>
	/// Helps with creating Filter Expressions for searching in LINQ Repository.
	/// </summary>
	public static class Filter
	{
		#region Property Expressions

		/// <summary>
		/// Implements SQL Server DATEPART(), which searches for a part of a date value(day, week, year etc.).
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="opType">Filter operator</param>
		/// <param name="datePartType">The Part Of Date to compare.</param>
		/// <param name="args">Values to compare. (>:1, <:2, >=:2, etc...)</param>
		/// <returns>The resultant <see cref="DatePartPropertyExpression"/></returns>
		public static DatePartPropertyExpression DatePart(OperatorType opType, string propertyName, DatePartType datePartType, params object[] args)
		{
			// The argument order here differs from the expression constructor, which takes the
			// date part first and the operator after the property name.
			return new DatePartPropertyExpression(datePartType, propertyName, opType, args);
		}

		/// <summary>
		/// Builds a time-period filter, always using DatePartType.All as the date part.
		/// </summary>
		public static DynamicTimePropertyExpression DynamicTime(OperatorType opType, string propertyName, TimePeriods timePeriod, params object[] args)
		{
			return new DynamicTimePropertyExpression(timePeriod, DatePartType.All, propertyName, opType, args);
		}

		/// <summary>
		/// Implements =.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The value to compare.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression Equal(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.Equals, value);
		}

		/// <summary>
		/// Compares two properties with each other, using an = expression
		/// </summary>
		public static PropertyComparisonExpression PropertyEquals(Column lhs, Column rhs)
		{
			// Compares two columns of the same row rather than a column with a constant.
			return new PropertyComparisonExpression(OperatorType.Equals, lhs, rhs);
		}

		public static PropertyComparisonExpression PropertyEquals(string lhsPropertyName, string rhsPropertyName)
		{
			return new PropertyComparisonExpression(OperatorType.Equals, lhsPropertyName, rhsPropertyName);
		}

		public static PropertyComparisonExpression PropertyLess(string lhsPropertyName, string rhsPropertyName)
		{
			return new PropertyComparisonExpression(OperatorType.Less, lhsPropertyName, rhsPropertyName);
		}

		public static PropertyComparisonExpression PropertyGreater(string lhsPropertyName, string rhsPropertyName)
		{
			return new PropertyComparisonExpression(OperatorType.Greater, lhsPropertyName, rhsPropertyName);
		}
		/// <summary>
		/// Implements <>.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The value to compare.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression DoesNotEqual(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.DoesNotEqual, value);
		}

		/// <summary>
		/// Matches null or the empty string; the value argument is not used.
		/// </summary>
		public static AggregateExpression IsBlank(string propertyName, object value)
		{
			// Both branches are needed because a null column does not equal an empty string in
			// SQL.
			return Filter.Or(Filter.IsNull(propertyName), Filter.Equal(propertyName, ""));
		}

		/// <summary>
		/// Implements =, ignoring case.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The value to compare.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression EqualIgnoreCase(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.EqualIgnoreCase, value);
		}

		/// <summary>
		/// Implements &gt;.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The value to compare.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression Greater(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.Greater, value);
		}

		/// <summary>
		/// Implements &gt;=.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The value to compare.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression GreaterOrEqual(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.GreaterOrEqual, value);
		}

		/// <summary>
		/// Implements &lt;.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The value to compare.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression Less(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.Less, value);
		}

		/// <summary>
		/// Implements &lt;=.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The value to compare.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression LessOrEqual(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.LessOrEqual, value);
		}

		/// <summary>
		/// Implements BETWEEN specification.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="lb">The lower bound of the range.</param>
		/// <param name="ub">The upper bound of the range.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression Between(string propertyName, object lb, object ub)
		{
			// The bounds are passed in order, lower then upper.
			return new PropertyExpression(propertyName, OperatorType.Between, lb, ub);
		}

		/// <summary>
		/// Implements BETWEEN specification negated.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="lb">The lower bound of the range.</param>
		/// <param name="ub">The upper bound of the range.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression NotBetween(string propertyName, object lb, object ub)
		{
			return new PropertyExpression(propertyName, OperatorType.NotBetween, lb, ub);
		}

		/// <summary>
		/// Implements LIKE specification.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The string to compare against.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression Like(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.Like, value);
		}

		/// <summary>
		/// Implements NOT LIKE specification.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The string to compare against.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression NotLike(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.NotLike, value);
		}

		/// <summary>
		/// Implements CONTAINS specification which checks existence of a substring in another string..
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The substring to search for.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression Contains(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.StringContains, value);
		}

		/// <summary>
		/// Implements DOES NOT CONTAIN specification which checks non existence of a substring in another string..
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="value">The substring to search for.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression DoesNotContain(string propertyName, object value)
		{
			return new PropertyExpression(propertyName, OperatorType.StringDoesNotContain, value);
		}

		/// <summary>
		/// Implements IS NULL specification.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression IsNull(string propertyName)
		{
			return new PropertyExpression(propertyName, OperatorType.IsNull);
		}

		/// <summary>
		/// Implements IS NOT NULL specification.
		/// </summary>        
		/// <param name="propertyName">The property name.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression IsNotNull(string propertyName)
		{
			return new PropertyExpression(propertyName, OperatorType.IsNotNull);
		}

		/// <summary>
		/// Implements IN specification taking a set of params.
		/// </summary>
		/// <param name="propertyName">
		/// The case-sensitive property name.
		/// Passing in a string as a 'set of params' will interpret each character as an individual
		/// parameter for the IN clause.
		/// </param>
		/// <param name="args">The possible set of values of the specified property.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression AnyOf(string propertyName, IEnumerable args)
		{
			// A string passed as args is enumerated character by character, so each character
			// becomes a separate IN value.
			return new PropertyExpression(propertyName, OperatorType.AnyOf, args);
		}

		/// <summary>
		/// Implements IN specification taking a set of params generated by a subquery.
		/// </summary>
		/// <param name="propertyName">The case-sensitive property name.</param>
		/// <param name="subquery">The subquery to generate the possible set of values of the specified property.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression AnyOf(string propertyName, QParams subquery)
		{
			return new PropertyExpression(propertyName, OperatorType.AnyOf, subquery);
		}

		/// <summary>
		/// Implements NOT-IN specification taking a set of params.
		/// </summary>
		/// <param name="propertyName">The case-sensitive property name.</param>
		/// <param name="args">The possible set of values that the value of the specified property cannot have.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression NoneOf(string propertyName, IEnumerable args)
		{
			return new PropertyExpression(propertyName, OperatorType.NoneOf, args);
		}

		/// <summary>
		/// Implements NOT-IN specification taking a set of params generated by a subquery.
		/// </summary>
		/// <param name="propertyName">The case-sensitive property name.</param>
		/// <param name="subquery">The subquery to generate the possible set of values that the value of the specified property cannot have.</param>
		/// <returns>The resultant <see cref="PropertyExpression"/></returns>
		public static PropertyExpression NoneOf(string propertyName, QParams subquery)
		{
			return new PropertyExpression(propertyName, OperatorType.NoneOf, subquery);
		}

		/// <summary>
		/// Tests whether a collection property holds any of the given values, as opposed to AnyOf,
		/// which tests a scalar property.
		/// </summary>
		public static PropertyExpression CollectionContains(string propertyName, IEnumerable args)
		{
			return new PropertyExpression(propertyName, OperatorType.CollectionContains, args);
		}

		public static PropertyExpression CollectionContains(string propertyName, QParams subquery)
		{
			return new PropertyExpression(propertyName, OperatorType.CollectionContains, subquery);
		}

		public static PropertyExpression CollectionDoesNotContain(string propertyName, IEnumerable args)
		{
			return new PropertyExpression(propertyName, OperatorType.CollectionDoesNotContain, args);
		}

		#endregion

		#region Logical Expressions

		/// <summary>
		/// Groups the filter expressions passed in this method into a single AggregateExpression.
		/// </summary>
		/// <param name="subExpressions">The set of filter expressions to be grouped with and.</param>
		/// <returns>The resultant <see cref="AggregateExpression"/></returns>
		public static AggregateExpression And(params FilterExpression[] subExpressions)
		{
			// The sub-expressions are combined in the order given.
			return new AggregateExpression(GroupOperator.And, subExpressions);
		}

		public static AggregateExpression And(IEnumerable<FilterExpression> args)
		{
			return new AggregateExpression(GroupOperator.And, args);
		}

		/// <summary>
		/// Groups the filter expressions passed in this method into a single AggregateExpression.
		/// </summary>
		/// <param name="subExpressions">The set of filter expressions to be grouped with or.</param>
		/// <returns>The resultant <see cref="AggregateExpression"/></returns>
		public static AggregateExpression Or(params FilterExpression[] subExpressions)
		{
			return new AggregateExpression(GroupOperator.Or, subExpressions);
		}

		public static AggregateExpression Or(IEnumerable<FilterExpression> args)
		{
			return new AggregateExpression(GroupOperator.Or, args);
		}

		public static CastExpression Cast(Type type, FilterExpression expression)
		{
			return new CastExpression(type, expression);
		}
		/// <summary>
		/// The SQL text is embedded as written, so callers must build it without user-supplied
		/// values.
		/// </summary>
		public static RawSQLExpression RawSQL(string RawSQL)
		{
			return new RawSQLExpression(RawSQL);
		}
		public static RawSQLExpression False()
		{
			// A condition that is always false, used to match no rows.
			return new RawSQLExpression("(1 = 0)");
		}

		/// <summary>
		/// Generates a filter expression negating the specified filter expression.
		/// </summary>
		/// <param name="expression">SubExpression to be negated.</param>
		/// <returns>The resultant <see cref="NotExpression"/></returns>
		public static NotExpression Not(FilterExpression expression)
		{
			return new NotExpression(expression);
		}

		/// <summary>
		/// Composes two exrpessions using 'And' and returns the resulting expressions if existingExpression is not null.
		/// </summary>
		public static FilterExpression AndIfNotEmpty(FilterExpression existingExpression, FilterExpression newExpression)
		{
			// Null on either side counts as no filter; with both null the result is null.
			if (existingExpression != null && newExpression != null)
				return Filter.And(existingExpression, newExpression);
			if (newExpression == null)
				return existingExpression;
			else
				return newExpression;
		}

		#endregion

		#region Subqueries

		/// <summary>
		/// Projects a single column, suitable as the value set of AnyOf or NoneOf.
		/// </summary>
		public static SubqueryParameters Subquery(Type entityType, string projectionColumn)
		{
			return new SubqueryParameters(entityType, new string[] { projectionColumn });
		}

		/// <summary>
		/// Returns a <see cref="OfTypeExpression"/> restricting the query scope 
		/// to the provided types and types inheriting from them.
		/// </summary>
		public static FilterExpression OfType(List<Type> types)
		{
			// Matches the listed types and any types derived from them.
			return new OfTypeExpression(types);
		}

		#endregion
	}
}
