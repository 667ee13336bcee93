/*
 * Turns the filter comparisons of a LINQ expression into Filter criteria on a QParams built for
 * the query's element type. Build creates the QParams, then the visit walks the whole tree; each
 * supported comparison adds one Where entry, and AndAlso nodes only pass through to their
 * operands, so a chain of && yields one entry per comparison.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.LinqProvider;
using Npgsql;

namespace App.Persistence
{
    /// <summary>
    /// Linq expression handling code
    /// </summary>
    internal sealed class QueryCriteriaVisitor : ExpressionVisitor
    {
        readonly Expression _Expression;
        QParams _Query;

        /// <summary> constructor </summary>
        /// <param name="expression">Expression</param>
        internal QueryCriteriaVisitor(Expression expression)
        {
            _Expression = expression;
        }

        /// <summary> Query being constructed</summary>
        internal QParams Build()
        {
            var type = _Expression.Type;
            // Only these two generic sequence types are unwrapped to their element type; any other
            // expression type is used directly as the record type.
            if (type.Name == "IEnumerable`1" || type.Name == "IQueryable`1")
                type = type.GetGenericArguments()[0];

            _Query = new QParams(type);

            Visit(_Expression);
            return _Query;
        }

        protected override Expression VisitBinary(BinaryExpression be)
        {
            if (be.NodeType == ExpressionType.AndAlso)
                return base.VisitBinary(be);

            // The right side is compiled with no parameters, so it must hold only values known
            // before the query runs, such as a captured variable or a constant.
            var v = Expression.Lambda(be.Right).Compile().DynamicInvoke();

            // The column path is the left text after its first dot: x.Name gives Name,
            // x.Address.City gives Address.City, and text with no dot is kept whole, since IndexOf
            // then gives -1.
            var left = be.Left.ToString().Substring(be.Left.ToString().IndexOf(".") + 1);

            switch (be.NodeType)
            {
                case ExpressionType.Equal:
                    // A string value containing % turns equality into a Like filter, so == "Sm%"
                    // matches by pattern.
                    if (v is string && v.ToString().Contains("%"))
                        _Query.Where(Filter.Like(left,v));
                    else
                        _Query.Where(Filter.Equal(left, v));

                    break;

                case ExpressionType.GreaterThan:
                    _Query.Where(Filter.Greater(left, v));
                    break;

                case ExpressionType.GreaterThanOrEqual:
                    _Query.Where(Filter.GreaterOrEqual(left, v));
                    break;

                case ExpressionType.LessThan:
                    _Query.Where(Filter.Less(left, v));
                    break;

                case ExpressionType.LessThanOrEqual:
                    _Query.Where(Filter.LessOrEqual(left, v));
                    break;


            }
            // Node types not listed, such as NotEqual, add no filter, but their children are still
            // visited.
            return base.VisitBinary(be);
        }
    }
}
