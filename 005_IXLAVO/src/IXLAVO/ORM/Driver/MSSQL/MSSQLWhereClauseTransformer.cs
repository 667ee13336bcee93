/*
 * Turns a filter expression tree into the text of a T-SQL WHERE clause by visiting each node and
 * returning a string. Property names are mapped through the schema to qualified columns, and
 * values are added to the shared command as parameters through the parameter manager, so building
 * the clause also fills that command's parameter list. Large AnyOf/NoneOf lists can become
 * table-valued parameters when the registry supports them. Date-part and relative-time filters are
 * rewritten into plain property expressions or BETWEEN ranges.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections;
using System.Data;
using System.Globalization;

using IXLAVO.ORM.Query;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.DDL;
using App.Persistence;


namespace IXLAVO.ORM.Driver.MSSQL
{
    /// <summary>
    /// WhereClauseTransformer implements the visitor pattern to walk an expression
    /// tree and generate an SQL-like where clause
    /// </summary>
    public class MSSQLWhereClauseTransformer : IExpressionVisitor
    {
        private DDLSchema _DBSchema;
        private IParameterManager _paramHelper;
        private IDbCommand _Command;
        private TableTypeRegistry _tableTypeRegistry;

        /// <summary>
        /// All four collaborators are kept for the life of the visitor. Parameters from every
        /// visited node, including nested subqueries, are added to the same command.
        /// </summary>
        internal MSSQLWhereClauseTransformer(DDLSchema schema, IParameterManager paramHelper, TableTypeRegistry tableTypeRegistry, IDbCommand command)
        {
            _DBSchema = schema;
            _paramHelper = paramHelper;
            _tableTypeRegistry = tableTypeRegistry;
            _Command = command;
        }

        public object VisitPropertyExpression(PropertyExpression expr)
        {
            // get the actual name of the column
           
            string propName = expr.PropertyName;
            // Two names are kept. propName is used to name parameters, and paramPropName is the
            // column text written into the SQL.
            string paramPropName = expr.PropertyName;

            DDLColumn column = _DBSchema.GetColumnDefinition2(propName);

            // If the schema has no column, both names stay as the raw property text, so
            // expressions such as "DATEPART(YEAR, x)" pass through unchanged.
            if (column == null) paramPropName = propName = expr.PropertyName;
            else if (column.ColumnType.IsRowVersion)
            {
                // A rowversion column is compared through a CAST to its SQL type. The CAST text is
                // used both as the column and as the parameter name.
                paramPropName = propName = $"CAST({MSSQLDBDriver.GetQualifiedColumnName(column)} AS {MSSQLDBDriver.GetSqlTypeName(column.ColumnType)})";
            }
            else paramPropName = MSSQLDBDriver.GetQualifiedColumnName(column);

            switch (expr.OperatorType)
            {
                case OperatorType.Equals:
                case OperatorType.DoesNotEqual:
                case OperatorType.Greater:
                case OperatorType.GreaterOrEqual:
                case OperatorType.Less:
                case OperatorType.LessOrEqual:
                case OperatorType.Like:
                case OperatorType.NotLike:
                case OperatorType.EqualIgnoreCase:
                    return GetSimpleExpressionSQL(propName, paramPropName, expr.OperatorType, expr.Args[0]);
                case OperatorType.StringContains:
                case OperatorType.StringDoesNotContain:
                    // The argument is wrapped in % on both sides, so "abc" becomes the LIKE
                    // pattern "%abc%".
                    return GetSimpleExpressionSQL(propName, paramPropName, expr.OperatorType, string.Format("%{0}%", expr.Args[0]));
                case OperatorType.StartsWith:
                case OperatorType.NotStartsWith:
                    // Only a trailing % is added, so "abc" matches values that begin with "abc".
                    return GetSimpleExpressionSQL(propName, paramPropName, expr.OperatorType, string.Format("{0}%", expr.Args[0]));
                case OperatorType.Between:
                case OperatorType.NotBetween:
                    return GetBetweenExpressionSQL(propName, paramPropName, expr.OperatorType, expr.Args[0], expr.Args[1]);
                case OperatorType.IsNull:
                case OperatorType.IsNotNull:
                    return GetIsNullExpressionSQL(propName, paramPropName, expr.OperatorType);
                case OperatorType.AnyOf:
                case OperatorType.NoneOf:
                    // The column definition is passed along, because its DbType decides the
                    // element type of a table-valued parameter.
                    return GetInExpressionSQL(propName, paramPropName, column, expr.OperatorType, expr.Args);
                default:
                    throw new InvalidFilterException(string.Format("The filter expression {0} applied to column '{1}' is not supported by the MSSQL/TSQL database driver", expr.OperatorType, expr.PropertyName));
            }
        }

        public object VisitPropertyComparisonExpression(PropertyComparisonExpression expr)
        {
            // A resolved column is written as [table].[column]; without one, the property name
            // goes in as written.
            string LHS = expr.LHSColumn == null ? expr.LHSPropertyName : "[" + expr.LHSColumn.TableName + "].[" + expr.LHSColumn.ColumnName + "]";
            string RHS = expr.RHSColumn == null ? expr.RHSPropertyName : "[" + expr.RHSColumn.TableName + "].[" + expr.RHSColumn.ColumnName + "]";

            // The same operator templates as for values are used, so an operator without a
            // template throws InvalidFilterException.
            return string.Format(
                GetSimpleCompareExpressionString(expr.OperatorType),
                LHS,
                RHS);
        }

        public object VisitAggregateExpression(AggregateExpression expr)
        {
            string subOp = null;
            switch (expr.OperatorType)
            {
                case GroupOperator.NotAnd:
                case GroupOperator.And:
                    subOp = " AND ";
                    break;

                case GroupOperator.NotOr:
                case GroupOperator.Or:
                    subOp = " OR ";
                    break;
            }

            var builder = new StringBuilder();

            // Each subexpression is visited recursively and put in its own parentheses. For A and
            // B under And this gives "((a) AND (b))".
            foreach (FilterExpression subExpr in expr.SubExpressions)
            {
                if (builder.Length > 0)
                {
                    builder.Append(subOp);
                }

                builder.Append("(");
                builder.Append(subExpr.Accept(this));
                builder.Append(")");
            }

            var ret = string.Format("({0})", builder.ToString());
            // The negated groups are built like And/Or and then wrapped as "( NOT (...))".
            if (expr.OperatorType == GroupOperator.NotAnd || expr.OperatorType == GroupOperator.NotOr)
            {
                //prepend the ! (negation) operator
                ret = String.Format("( NOT {0})", ret);
            }

            return ret;
        }

        public object VisitCastExpression(CastExpression expr)
        {
            throw new NotSupportedException();
        }

        public object VisitOfTypeExpression(OfTypeExpression ofTypeExpression)
        {
            throw new NotSupportedException();
        }

		public object VisitRawSQLExpression(RawSQLExpression expr)
		{
			// The raw SQL goes into the clause unchanged, with no parameters.
			return expr.RawSQL;
		}

        public object VisitNotExpression(NotExpression expr)
        {
            return string.Format(" NOT ( {0} )", expr.Expression.Accept(this));
        }

        public object VisitDatePartPropertyExpression(DatePartPropertyExpression expr)
        {
            // This unchanged copy is what gets visited for DatePartType.All and for unlisted
            // parts.
            var transformedExpr = new PropertyExpression(expr.PropertyName, expr.OperatorType, expr.Args);
            switch (expr.PartType)
            {
                case DatePartType.Date:
                    // MSSQL workaround for DATE comparison of [DateTime] column
                    var args = expr.Args.Cast<object>().Select(x => x is DateTime ? ((DateTime)x).ToString("yyyy-MM-dd") : x);
                    transformedExpr = new PropertyExpression(
                         string.Format("CAST({0} AS DATE)", expr.PropertyName),
                        expr.OperatorType,
                        args);
                    break;
                case DatePartType.Time:
                    // MSSQL workaround for TIME comparison of [DateTime] column
                    var timeArgs = expr.Args.Cast<object>().Select(x => x is DateTime ? ((DateTime)x).ToString("HH:mm:ss", CultureInfo.InvariantCulture) : x);
                    transformedExpr = new PropertyExpression(
                         string.Format("CAST({0} AS TIME)", expr.PropertyName),
                        expr.OperatorType,
                        timeArgs);
                    break;
                case DatePartType.Year:
                    // The property name becomes a DATEPART expression. When the schema lookup in
                    // VisitPropertyExpression finds no column for it, the expression text is used
                    // as the column.
                    transformedExpr.PropertyName = string.Format("DATEPART(YEAR, {0})", transformedExpr.PropertyName);
                    break;
                case DatePartType.Quarter:
                    transformedExpr.PropertyName = string.Format("DATEPART(QUARTER, {0})", transformedExpr.PropertyName);
                    break;
                case DatePartType.Month:
                    transformedExpr.PropertyName = string.Format("DATEPART(MONTH, {0})", transformedExpr.PropertyName);
                    break;
                case DatePartType.Day:
                    transformedExpr.PropertyName = string.Format("DATEPART(DAY, {0})", transformedExpr.PropertyName);
                    break;
                case DatePartType.Hour:
                    transformedExpr.PropertyName = string.Format("DATEPART(HOUR, {0})", transformedExpr.PropertyName);
                    break;
                case DatePartType.Minute:
                    transformedExpr.PropertyName = string.Format("DATEPART(MINUTE, {0})", transformedExpr.PropertyName);
                    break;
                case DatePartType.Second:
                    transformedExpr.PropertyName = string.Format("DATEPART(SECOND, {0})", transformedExpr.PropertyName);
                    break;
                case DatePartType.Week:
                    // ISO weeks, as PostgreSQL's WEEK part counts them.
                    transformedExpr.PropertyName = string.Format("DATEPART(ISO_WEEK, {0})", transformedExpr.PropertyName);
                    break;
                case DatePartType.WeekDay:
                    // This maps weekdays to Sunday=0 through Saturday=6 whatever @@DATEFIRST is.
                    // With @@DATEFIRST 7, a Monday has WEEKDAY 2, giving (7-1+2)%7=1. With
                    // @@DATEFIRST 1, a Monday has WEEKDAY 1, giving (1-1+1)%7=1.
                    transformedExpr.PropertyName = string.Format("( @@datefirst - 1 + datepart(WEEKDAY, {0}) ) % 7", transformedExpr.PropertyName);
                    break;
                case DatePartType.All:
                default:
                    break;
            }
            // The rewritten expression goes through the normal path, so operators and parameters
            // are handled the same way as for a plain property.
            return VisitPropertyExpression(transformedExpr);
        }

        public object VisitDynamicTimePropertyExpression(DynamicTimePropertyExpression expr)
        {
            // The first argument is the interval size. It is converted to double so that it can be
            // negated and passed to PerformTimeShift.
            var interval = Convert.ToDouble(expr.Args[0]);
            var timeNow = expr.CalculateDateNow();
            // This is the current clock, in UTC when the property is flagged as UTC and in local
            // time otherwise. It is used as the second bound when the interval is zero.
            var timeNowCheck = DynamicTimePropertyExpression.IsUTCProperty(expr.PropertyName) ?
                DateTimeOffset.UtcNow : DateTimeOffset.Now;

            if (expr.OperatorType == OperatorType.RecentTime ||
                expr.OperatorType == OperatorType.PreviousTime)
            {
                // A zero interval gives the range from the computed "now" to the current clock.
                if (interval == 0)
                {
                    return string.Format("{0} BETWEEN {1} AND {2}",
                        expr.PropertyName,
                        ValueToSQLParameterString(expr.PropertyName, timeNow),
                        ValueToSQLParameterString(expr.PropertyName, timeNowCheck));
                }
                else
                {
                    // A nonzero interval is shifted backwards from now. For interval 3 the range
                    // runs from now shifted by -3 up to now.
                    var intervalTime = expr.PerformTimeShift(-interval, timeNow);
                    return string.Format("{0} BETWEEN {1} AND {2}",
                        expr.PropertyName,
                        ValueToSQLParameterString(expr.PropertyName, intervalTime),
                        ValueToSQLParameterString(expr.PropertyName, timeNow));
                }
            }
            else if (expr.OperatorType == OperatorType.SubsequentTime)
            {
                if (interval == 0)
                {
                    return string.Format("{0} BETWEEN {1} AND {2}",
                        expr.PropertyName,
                        ValueToSQLParameterString(expr.PropertyName, timeNowCheck),
                        ValueToSQLParameterString(expr.PropertyName, timeNow));
                }
                else
                {
                    // A subsequent range runs forward from now to now shifted by the interval.
                    var intervalTime = expr.PerformTimeShift(
                        interval,
                        timeNow);
                    return string.Format("{0} BETWEEN {1} AND {2}",
                        expr.PropertyName,
                        ValueToSQLParameterString(expr.PropertyName, timeNow),
                        ValueToSQLParameterString(expr.PropertyName, intervalTime));
                }
            }

            // Any other operator, such as Equals, is rejected for relative-time expressions.
            throw new InvalidFilterException(
                string.Format(
                "The filter expression {0} applied to column '{1}' is not supported by the MSSQL/TSQL database driver",
                expr.OperatorType,
                expr.PropertyName));
        }
        #region Util Methods

        /// <summary>
        /// colName appears only in the error message. The SQL uses filterColName.
        /// </summary>
        private object GetIsNullExpressionSQL(string colName, string filterColName, OperatorType op)
        {
            switch (op)
            {
                case OperatorType.IsNull:
                    return string.Format("{0} IS NULL", filterColName);
                case OperatorType.IsNotNull:
                    return string.Format("{0} IS NOT NULL", filterColName);
            }

            throw new InvalidFilterException(string.Format("The filter expression {0} applied to column {1} not supported by the chosen database driver", op, colName));
        }

        /// <summary>
        /// The value is turned into a parameter, subquery or literal named after colName. The
        /// template is filled with the column text and that result.
        /// </summary>
        private object GetSimpleExpressionSQL(string colName, string filterColName, OperatorType op, object val)
        {
            return string.Format(
                GetSimpleCompareExpressionString(op), 
                filterColName, 
                ValueToSQLParameterString(colName, val));
        }

        /// <summary>
        /// These templates return format strings with {0} for the left side and {1} for the right
        /// side. The pattern-matching operators share LIKE or NOT LIKE, because their wildcards
        /// were already added by the caller.
        /// </summary>
        private string GetSimpleCompareExpressionString(OperatorType op)
        {
            switch (op)
            {
                case OperatorType.Equals:
                    return "{0} = {1}";

                case OperatorType.DoesNotEqual:
                    return "{0} <> {1}";

                case OperatorType.EqualIgnoreCase:
                    // Both sides are wrapped in LOWER, so case is ignored for the comparison.
                    return "LOWER({0}) = LOWER({1})";

                case OperatorType.Greater:
                    return "{0} > {1}";

                case OperatorType.GreaterOrEqual:
                    return "{0} >= {1}";

                case OperatorType.Less:
                    return "{0} < {1}";

                case OperatorType.LessOrEqual:
                    return "{0} <= {1}";

                case OperatorType.Like:
                case OperatorType.StringContains:
                case OperatorType.StartsWith:
                    return "{0} LIKE {1}";

                case OperatorType.NotLike:
                case OperatorType.StringDoesNotContain:
                case OperatorType.NotStartsWith:
                    return "{0} NOT LIKE {1}";

                default:
                    throw new InvalidFilterException(string.Format("The filter expression {0} is not supported by the chosen database driver", op));
            }
        }

        /// <summary>
        /// Both bounds become separate parameters named after the same column.
        /// </summary>
        private object GetBetweenExpressionSQL(string colName, string filterColName, OperatorType op, object val1, object val2)
        {
            switch (op)
            {
                case OperatorType.Between:
                    return string.Format(
                        "{0} BETWEEN {1} AND {2}",
                        filterColName,
                        ValueToSQLParameterString(colName, val1),
                        ValueToSQLParameterString(colName, val2));

                case OperatorType.NotBetween:
                    return string.Format(
                        "{0} NOT BETWEEN {1} AND {2}",
                        filterColName,
                        ValueToSQLParameterString(colName, val1),
                        ValueToSQLParameterString(colName, val2));
            }

            throw new InvalidFilterException(string.Format("The filter expression {0} applied to column {1} not supported by the chosen database driver", op, colName));
        }

        private object GetInExpressionSQL(string colName, string filterColName, DDLColumn column, OperatorType op, ArrayList paramValues)
        {
            // An empty value list is rejected instead of producing "IN ()".
            if (paramValues.Count == 0)
            {
                throw new InvalidFilterException(string.Format("The filter expression {0} applied to column {1} cannot have zero arguments", op, colName));
            }
            // A single string or value-type item becomes a plain comparison. AnyOf [5] becomes
            // "col = @p" and NoneOf [5] becomes "col <> @p". A single subquery or other
            // reference-type item still takes the IN path.
            if (paramValues.Count == 1)
            {
                var anyOfValue = paramValues[0];
                var anyOfOperator = ConvertAnyOfOpToSingleOp(op);
                if ((anyOfValue is string || anyOfValue.GetType().IsValueType) && anyOfOperator.HasValue)
                {
                    return GetSimpleExpressionSQL(colName, filterColName, anyOfOperator.Value, anyOfValue);
                }                
            }

            Type type;
            // Object-typed columns force an object element type. Otherwise the element type comes
            // from the first value, so mixed lists are typed by their first item.
            if (column?.ColumnType?.DbType == DbType.Object)
            {
                type = typeof(object);
            } 
            else type = paramValues[0].GetType();
            string paramList;

            // When the registry supports this type and list length, the values travel as one
            // table-valued parameter and are read back with SELECT n. Without a registry, or when
            // it does not support the list, an inline list is built.
            if (_tableTypeRegistry != null && _tableTypeRegistry.IsLengthSupported(type, paramValues.Count))
            {
                paramList = $"(SELECT n FROM {_paramHelper.AddTableValuedParameter(_Command, colName, type, paramValues)})";
            }
            else paramList = GeneratePropertyValueList(colName, paramValues);

            switch (op)
            {
                case OperatorType.AnyOf:
                    return string.Format("{0} IN {1}", filterColName, paramList);

                case OperatorType.NoneOf:
                    return string.Format("{0} NOT IN {1}", filterColName, paramList);
            }

            throw new InvalidFilterException(string.Format("The filter expression {0} applied to column {1} not supported by the chosen database driver", op, colName));
        }

        private OperatorType? ConvertAnyOfOpToSingleOp(OperatorType anyOfOperator)
        {
            switch (anyOfOperator)
            {
                case OperatorType.AnyOf:
                    return OperatorType.Equals;

                case OperatorType.NoneOf:
                    return OperatorType.DoesNotEqual;
            }
            return null;
        }

        /// <summary>
        /// This builds "(v1, v2, ...)" with one entry per value. The parentheses are added only
        /// when at least one value exists, so an empty list gives "".
        /// </summary>
        private string GeneratePropertyValueList(string propName, ArrayList paramValues)
        {
            var result = new StringBuilder();
            foreach (var value in paramValues)
            {
                if (result.Length == 0)
                {
                    result.Append("(");
                }
                else
                {
                    result.Append(", ");
                }

                if (value is Guid)
                {
                    // Guid values are inlined as quoted text using their default ToString.
                    result.AppendFormat("'{0}'", value);
                }
                else if (value is int || value is long || value is short || value is byte)
                {
                    // Integer values are inlined as invariant text with no quoting or parameter.
                    result.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                else
                {
                    // Other values such as dates, strings or subqueries are sent as parameters, or
                    // rendered as subqueries.
                    result.Append(ValueToSQLParameterString(propName, value));
                }
            }
            if (result.Length > 0)
            {
                result.Append(")");
            }
            return result.ToString();
        }

        /// <summary>
        /// A SelectQuery is built as a nested SELECT on the same command and parameter manager, and
        /// a LiteralSQL is inlined as is. Any other value becomes a new parameter named from
        /// propName, and its placeholder text is returned.
        /// </summary>
        private string ValueToSQLParameterString(string propName, object rhs)
        {
            if (rhs is SelectQuery rhsQuery)
            {
                return MSSQLDBDriver.BuildSelectStatement(
                    _DBSchema,
                    rhsQuery,
                    _Command,
                    _paramHelper);
            }
            else if (rhs is LiteralSQL rhsLiteral)
            {
                return rhsLiteral.Value;
            }
            return _paramHelper.AddParameter(_Command, propName, rhs);
        }
        #endregion

        public object VisitLateBoundExpression(LateBoundExpression lateBoundExpression)
        {
            // The late-bound expression is resolved only when it is visited. The result is visited
            // with this same transformer, so it shares the same command and parameters.
            return lateBoundExpression.GetEffectiveExpression().Accept(this);
        }
    }
}
