/*
 * Translates a filter expression tree into the text of a PostgreSQL WHERE clause. Group, NOT and
 * late-bound expressions recurse through Accept with this same visitor. Property expressions are
 * routed by operator to helpers that fill operator templates. Every value goes through
 * GetFormattedParameter, which inlines subqueries or literal SQL, or registers a parameter through
 * the parameter manager on the shared command. That shared command therefore collects the
 * parameters the returned text refers to, so it must be the command that runs the SQL. Multi-value
 * filters use an array parameter with ANY/ALL when the table-valued manager allows it, and an IN
 * list otherwise.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Npgsql;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Query;
using NpgsqlTypes;

namespace IXLAVO.ORM.Driver.PostgreSQL
{
    public class PostgreSQLWhereClauseTransformer : IExpressionVisitor
    {
        #region Fields (4)

        /// <summary>
        /// Looked up per property to find row-version columns. It is also handed to subquery
        /// building, so nested selects resolve against the same schema.
        /// </summary>
        private DDLSchema _metadataProvider;
        private IParameterManager _paramManager;

        /// <summary>
        /// This is null when the command given to the constructor is not an NpgsqlCommand. In that
        /// case the parameter manager and the subquery builder receive null.
        /// </summary>
        private NpgsqlCommand _sqlCommand;
        /// <summary>
        /// May be null, in which case AnyOf/NoneOf always fall back to an inline IN list.
        /// </summary>
        private TableValuedParametersManager _tableValuedParameterManager;

        #endregion Fields

        #region Constructors (1)

        internal PostgreSQLWhereClauseTransformer(DDLSchema metadataProvider, IParameterManager paramManager, TableValuedParametersManager tableValuedParameterManager, IDbCommand sqlCommand)
        {
            _metadataProvider = metadataProvider;
            _paramManager = paramManager;
            _tableValuedParameterManager = tableValuedParameterManager;
            this._sqlCommand = sqlCommand as NpgsqlCommand;
        }
        #endregion Constructors

        #region Methods (10)

        // Public Methods (10) 

        #region IExpressionVisitor Members

        public object VisitPropertyExpression(PropertyExpression expr)
        {
            string propertyName = expr.PropertyName;

            // The column lookup uses the raw property name before any rewriting. A null result
            // means the property is not treated as a row version.
            DDLColumn ddlCol = _metadataProvider.GetColumnDefinition2(propertyName);

            // Cast is necessary for row versions as the client does expect integers here
            if (ddlCol != null && ddlCol.ColumnType.IsRowVersion)
            {
                // For example, a row-version property "rv" becomes "CAST((rv).n AS <type name>)".
                // The rewritten text is also the name passed on when parameters are created below.
                propertyName = String.Format("CAST(({0}).n AS {1})", propertyName, PostgreSQLDBDriver.GetSqlTypeName(ddlCol.ColumnType));
            }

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
                    {
                        return VisitMathOperatorExpression(propertyName, expr.OperatorType, expr.Args[0]);
                    }
                case OperatorType.StringContains:
                case OperatorType.StringDoesNotContain:
                    {
                        // Wraps the value in wildcards, so "abc" becomes "%abc%". The ~~* template
                        // then matches it case-insensitively. A non-string argument is used via
                        // its formatted text.
                        return VisitMathOperatorExpression(propertyName, expr.OperatorType, string.Format("%{0}%", expr.Args[0]));
                    }
                case OperatorType.StartsWith:
                case OperatorType.NotStartsWith:
                    // Only a trailing wildcard is added, so "ab" becomes "ab%" and matches values
                    // beginning with "ab".
                    return VisitMathOperatorExpression(propertyName, expr.OperatorType, string.Format("{0}%", expr.Args[0]));
                case OperatorType.Between:
                case OperatorType.NotBetween:
                    {
                        // Between needs two arguments, read in order as the lower and upper bound.
                        return VisitBetweenExpression(propertyName, expr.OperatorType, expr.Args[0], expr.Args[1]);
                    }
                case OperatorType.IsNull:
                case OperatorType.IsNotNull:
                    return VisitNullExpression(propertyName, expr.OperatorType);
                case OperatorType.AnyOf:
                case OperatorType.NoneOf:
                    // The whole argument list is passed on; see VisitMultiArgExpression for how
                    // one, many or zero values are handled.
                    return VisitMultiArgExpression(propertyName, expr.OperatorType, expr.Args);
                default:
                    throw new InvalidFilterException(string.Format("The filter expression {0} applied to column '{1}' is not supported by the POSTGRESQL/TSQL database driver", expr.OperatorType, expr.PropertyName));
            }

        }

        public object VisitPropertyComparisonExpression(PropertyComparisonExpression expr)
        {
            // Both sides are column names placed straight into the template with no parameters.
            // For example, Greater with A and B gives "A > B", and EqualIgnoreCase gives "LOWER(A)
            // = LOWER(B)".
            return string.Format(GetOperatorString(expr.OperatorType), expr.LHSPropertyName, expr.RHSPropertyName);
        }

        public object VisitAggregateExpression(AggregateExpression expr)
        {
            //And, Or, NotAnd, NotOr
            string logicalOperator = null;
            switch (expr.OperatorType)
            {
                case GroupOperator.And:
                case GroupOperator.NotAnd:
                    logicalOperator = " AND ";
                    break;
                case GroupOperator.Or:
                case GroupOperator.NotOr:
                    logicalOperator = " OR ";
                    break;
            }

            StringBuilder sqlText = new StringBuilder();
            // Each child is wrapped in its own parentheses and joined by the operator. For
            // example, And over a and b gives "((a) AND (b))". An empty group gives "()".
            foreach (var subExpr in expr.SubExpressions)
            {
                if (sqlText.Length > 0)
                {
                    sqlText.Append(logicalOperator);
                }
                sqlText.Append("(");
                sqlText.Append(subExpr.Accept(this));
                sqlText.Append(")");
            }
            var retVal = string.Format("({0})", sqlText.ToString());
            if (expr.OperatorType == GroupOperator.NotAnd || expr.OperatorType == GroupOperator.NotOr)
            {
                // Negated groups wrap the whole group, so NotOr over a and b gives "( NOT ((a) OR
                // (b)))".
                retVal = string.Format("( NOT {0})", retVal);
            }
            return retVal;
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
            // The raw SQL is returned verbatim, with no parameters and no changes.
            return expr.RawSQL;
        }
        public object VisitNotExpression(NotExpression expr)
        {
            return string.Format(" NOT ( {0} )", expr.Expression.Accept(this));
        }

        public object VisitDatePartPropertyExpression(DatePartPropertyExpression expr)
        {
            // Starts as a copy with the original name and arguments. The DATE_PART cases only
            // rewrite the name, so their arguments reach the comparison unchanged.
            PropertyExpression newExpr = new PropertyExpression(expr.PropertyName, expr.OperatorType, expr.Args);
            switch (expr.PartType)
            {
                case DatePartType.Date:
                    // DateTime arguments become yyyy-MM-dd text to compare against the column cast
                    // to DATE. Other argument types pass through as they are.
                    var args = System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<object>((IEnumerable)expr.Args), x => x is DateTime ? ((DateTime)x).ToString("yyyy-MM-dd") : x);
                    newExpr = new PropertyExpression(string.Format("({0}::DATE)", expr.PropertyName), expr.OperatorType, args);
                    break;

                case DatePartType.Time:
                    // DateTime arguments become short time text, which follows the current
                    // culture's short time pattern. That text is compared against the column cast
                    // to TIME.
                    var timeArgs = System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<object>((IEnumerable)expr.Args), x => x is DateTime ? ((DateTime)x).ToShortTimeString() : x);
                    newExpr = new PropertyExpression(string.Format("({0}::TIME)", expr.PropertyName), expr.OperatorType, timeArgs);
                    break;

                case DatePartType.Year:
                    newExpr.PropertyName = string.Format("DATE_PART('YEAR', {0})", newExpr.PropertyName);
                    break;
                case DatePartType.Quarter:
                    newExpr.PropertyName = string.Format("DATE_PART('QUARTER', {0})", newExpr.PropertyName);
                    break;
                case DatePartType.Month:
                    newExpr.PropertyName = string.Format("DATE_PART('MONTH', {0})", newExpr.PropertyName);
                    break;
                case DatePartType.Day:
                    newExpr.PropertyName = string.Format("DATE_PART('DAY', {0})", newExpr.PropertyName);
                    break;
                case DatePartType.Hour:
                    newExpr.PropertyName = string.Format("DATE_PART('HOUR', {0})", newExpr.PropertyName);
                    break;
                case DatePartType.Minute:
                    newExpr.PropertyName = string.Format("DATE_PART('MINUTE', {0})", newExpr.PropertyName);
                    break;
                case DatePartType.Second:
                    newExpr.PropertyName = string.Format("DATE_PART('SECOND', {0})", newExpr.PropertyName);
                    break;
                case DatePartType.Week:
                    newExpr.PropertyName = string.Format("DATE_PART('WEEK', {0})", newExpr.PropertyName);
                    break;
                case DatePartType.WeekDay:
                    // DATE_PART returns a double in PostgreSQL. The int cast makes the day of week
                    // (0 for Sunday through 6) compare as an integer.
                    newExpr.PropertyName = string.Format("(DATE_PART('DOW' , {0})::int)", newExpr.PropertyName);
                    break;
                // With All the column is compared as a whole, exactly like a plain property
                // expression.
                case DatePartType.All:
                    //Do nothing
                    break;
            }
            // Reuses the normal operator dispatch, so every operator a plain property supports
            // also works on the extracted part.
            return VisitPropertyExpression(newExpr);
        }

        public object VisitDynamicTimePropertyExpression(DynamicTimePropertyExpression expr)
        {
            // Args[0] is the window length in hours; zero means the window is bounded by the
            // current time instead.
            double hours = Convert.ToDouble(expr.Args[0]);
            DateTimeOffset calculatedDate = expr.CalculateDateNow();
            // The current time is taken in UTC or local time depending on the property, so the
            // bound matches the column's time basis.
            DateTimeOffset actualDate = DynamicTimePropertyExpression.IsUTCProperty(expr.PropertyName)
                ? DateTimeOffset.UtcNow
                : DateTimeOffset.Now;

            // Recent and previous windows end at calculatedDate. With zero hours the range is
            // calculatedDate..now. Otherwise, for hours = 6, it runs from PerformTimeShift(-6,
            // calculatedDate) to calculatedDate.
            if (expr.OperatorType == OperatorType.RecentTime || expr.OperatorType == OperatorType.PreviousTime)
            {
                if (hours == 0)
                {
                    return string.Format("{0} BETWEEN {1} AND {2}", expr.PropertyName, GetFormattedParameter(expr.PropertyName, calculatedDate), GetFormattedParameter(expr.PropertyName, actualDate));
                }

                var fromDate = expr.PerformTimeShift(-hours, calculatedDate);
                return string.Format("{0} BETWEEN {1} AND {2}", expr.PropertyName, GetFormattedParameter(expr.PropertyName, fromDate), GetFormattedParameter(expr.PropertyName, calculatedDate));
            }

            // This mirrors the case above going forward. With zero hours the range is
            // now..calculatedDate. Otherwise, for hours = 6, it runs from calculatedDate to
            // PerformTimeShift(6, calculatedDate).
            if (expr.OperatorType == OperatorType.SubsequentTime)
            {
                if (hours == 0)
                {
                    return string.Format("{0} BETWEEN {1} AND {2}", expr.PropertyName, GetFormattedParameter(expr.PropertyName, actualDate), GetFormattedParameter(expr.PropertyName, calculatedDate));
                }

                var toDate = expr.PerformTimeShift(hours, calculatedDate);
                return string.Format("{0} BETWEEN {1} AND {2}", expr.PropertyName, GetFormattedParameter(expr.PropertyName, calculatedDate), GetFormattedParameter(expr.PropertyName, toDate));
            }

            throw new InvalidFilterException(string.Format("The filter expression {0} applied to column '{1}' is not supported by the POSTGRESQL/TSQL database driver", expr.OperatorType, expr.PropertyName));
        }
        #endregion

        #endregion // Methods

        #region Private Methods

        /// <summary>
        /// Only IsNull and IsNotNull reach this from VisitPropertyExpression. No parameter is added
        /// for these tests.
        /// </summary>
        private object VisitNullExpression(string propertyName, OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.IsNull:
                    return string.Format("{0} IS NULL", propertyName);
                case OperatorType.IsNotNull:
                    return string.Format("{0} IS NOT NULL", propertyName);
                default:
                    throw new InvalidFilterException(string.Format("The filter expression {0} applied to column {1} not supported by the chosen POSTGRESQL driver", operatorType, propertyName));
            }

        }


        private object VisitMathOperatorExpression(string propertyName, OperatorType operatorType, object param)
        {
            // Fills the template with the column text and the formatted value. For example, Equals
            // on "Name" gives "Name = " followed by whatever placeholder or inline SQL
            // GetFormattedParameter returns.
            return string.Format(GetOperatorString(operatorType), propertyName, GetFormattedParameter(propertyName, param));

        }

        
        /// <summary>
        /// Templates take the left side as {0} and the right side as {1}. Like, StringContains and
        /// StartsWith share ~~*, the PostgreSQL case-insensitive LIKE operator, and their negations
        /// share !~~*.
        /// </summary>
        private string GetOperatorString(OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.Equals:
                    return "{0} = {1}";
                case OperatorType.DoesNotEqual:
                    return "{0} <> {1}";
                case OperatorType.EqualIgnoreCase:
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
                    return "{0} ~~* {1}";
                case OperatorType.NotLike:
                case OperatorType.StringDoesNotContain:
                case OperatorType.NotStartsWith:
                    return "{0} !~~* {1}";
                default:
                    throw new InvalidFilterException(string.Format("The filter expression {0} is not supported by the POSTGRESQL database driver", operatorType));
            }
        }

        private object VisitBetweenExpression(string propertyName, OperatorType operatorType, object param1, object param2)
        {
            switch (operatorType)
            {
                case OperatorType.Between:
                    // Both bounds become separate parameters, created lower bound first.
                    return string.Format("{0} BETWEEN {1} AND {2}", propertyName, GetFormattedParameter(propertyName, param1), GetFormattedParameter(propertyName, param2));
                case OperatorType.NotBetween:
                    return string.Format("{0} NOT BETWEEN {1} AND {2}", propertyName, GetFormattedParameter(propertyName, param1), GetFormattedParameter(propertyName, param2));
                default:
                    throw new InvalidFilterException(string.Format("The filter expression {0} applied to column {1} not supported by the POSTGRESQL database driver", operatorType, propertyName));
            }
        }
        /// <summary>
        /// Maps the element type to the PostgreSQL type used in the ::type[] array cast. uint is
        /// widened to BIGINT because its range exceeds INT. byte maps to SMALLINT. Any other type
        /// throws.
        /// </summary>
        private string GetTypeNameOfPrimitiveDotNetType(Type netType)
        {
            if (netType == typeof(long))
            {
                return "BIGINT";
            }
            else if (netType == typeof(int))
            {
                return "INT";
            }
            else if (netType == typeof(string))
            {
                return "TEXT";
            }
            else if (netType == typeof(String))
            {
                return "TEXT";
            }
            else if (netType == typeof(short))
            {
                return "SMALLINT";
            }
            else if (netType == typeof(byte))
            {
                return "SMALLINT";
            }
            else if (netType == typeof(Guid))
            {
                return "UUID";
            }
            else if (netType == typeof(ulong))
            {
                return "BIGINT";
            }
            else if (netType == typeof(uint))
            {
                return "BIGINT";
            }
            throw new Exception(string.Format("not implemented for objects (GetSQLDBType) {0}", netType.Name));
        }
        private object VisitMultiArgExpression(string propertyName, OperatorType operatorType, ArrayList array)
        {
            // An empty list is rejected, because neither IN () nor an empty array would express
            // the filter.
            if (array.Count == 0)
            {
                throw new InvalidFilterException(string.Format("The filter expression {0} applied to column {1} cannot have zero arguments", operatorType, propertyName));
            }
            if (array.Count == 1)
            {
                // A single string or value-type argument is collapsed to a plain comparison. For
                // example, AnyOf [5] on Id gives "Id = <param>". Other single values, such as a
                // subquery, continue to the list path.
                if (array[0] is string || array[0].GetType().IsValueType)
                {
                    var downgradedOperator = DowngradeOperatorTypeForZippedArguments(operatorType);
                    if (downgradedOperator != null)
                    {
                        return this.VisitMathOperatorExpression(propertyName, downgradedOperator.Value, array[0]);
                    }
                }
            }

            // The element type is taken from the first element only. It decides both whether an
            // array parameter can be used and the array cast type.
            Type paramType = array[0].GetType();

            string paramStr;
            if (_tableValuedParameterManager != null && _tableValuedParameterManager.CanUseTableValuedParameter(paramType, array.Count))
            {
                // The array parameter is added to the command before the cast type is resolved. An
                // unsupported element type therefore throws after the parameter already exists.
                paramStr = String.Format("{0}", _paramManager.AddTableValuedParameter(_sqlCommand, propertyName, paramType, array));
                switch (operatorType)
                {
                    case OperatorType.AnyOf:
                        // For example, AnyOf over ints on Id gives "Id = ANY(p::INT[])", where p
                        // is the name returned by AddTableValuedParameter.
                        return String.Format("{0} = ANY({1}::{2}[])", propertyName, paramStr, GetTypeNameOfPrimitiveDotNetType(paramType));
                    case OperatorType.NoneOf:
                        // NoneOf uses "<> ALL", which is true only when the column differs from
                        // every array element.
                        return String.Format("{0} <> ALL({1}::{2}[])", propertyName, paramStr, GetTypeNameOfPrimitiveDotNetType(paramType));
                }
            }
            else
            {
                paramStr = BuildArgumentList(propertyName, array);
                switch (operatorType)
                {
                    case OperatorType.AnyOf:
                        // For example, AnyOf over 1 and 2 gives "Id IN (1, 2)".
                        return String.Format("{0} IN {1}", propertyName, paramStr);
                    case OperatorType.NoneOf:
                        return String.Format("{0} NOT IN {1}", propertyName, paramStr);
                }
            }

            // Reached only when the operator is neither AnyOf nor NoneOf.
            throw new InvalidFilterException(String.Format("The filter expression {0} applied to column {1} not supported by the POSTGRESQL database driver", operatorType, propertyName));
        }
        private OperatorType? DowngradeOperatorTypeForZippedArguments(OperatorType operatorType)
        {
            // Returns null for other operators, which makes the caller keep the multi-value path.
            switch (operatorType)
            {
                case OperatorType.AnyOf:
                    return OperatorType.Equals;
                case OperatorType.NoneOf:
                    return OperatorType.DoesNotEqual;
            }
            return null;
        }

        /// <summary>
        /// Builds "(a, b, c)" with the opening parenthesis added before the first item. An empty
        /// list yields an empty string.
        /// </summary>
        private string BuildArgumentList(string propertyName, ArrayList parameters)
        {
            StringBuilder sb = new StringBuilder();


            foreach (object param in parameters)
            {
                if (sb.Length == 0)
                {
                    sb.Append("(");
                }
                else
                {
                    sb.Append(", ");
                }

                if (param is Guid)
                {
                    //If a GUID is used it can't be handled using an SqlParameter, so simply attach it inline
                    sb.AppendFormat("'{0}'", param);
                }
                else if (param is DateTime)
                {
                    // DateTime values are added as parameters rather than written into the text.
                    sb.Append(GetFormattedParameter(propertyName, param));
                }
                else if (param is Enum)
                {
                    // Enums are written as their underlying numeric value, so a member with value
                    // 2 becomes "2".
                    sb.Append(Convert.ToString(Convert.ChangeType(param, Enum.GetUnderlyingType(param.GetType())), CultureInfo.InvariantCulture));
                }
                else if (param.GetType().IsValueType)
                {
                    // Numbers and other value types are written into the SQL text with their
                    // invariant-culture text form.
                    sb.Append(Convert.ToString(param, CultureInfo.InvariantCulture));
                }
                else
                {
                    // Strings and other reference values go through GetFormattedParameter and so
                    // become parameters, subqueries or literal SQL.
                    sb.Append(GetFormattedParameter(propertyName, param));
                }
            }

            if (sb.Length > 0)
            {
                sb.Append(")");
            }

            return sb.ToString();
        }
        /// <summary>
        /// This method will take an Object and return as a string that can be placed into the where clause
        /// of a SQL statement. If the Object is a SelectQuery that SelectQuery will be returned as a string
        /// representing a sub-query, if the object is a literal SQL string the literal string will be returned
        /// and if it's any other object it will be returned as a SQLParameter.
        /// </summary>
        private string GetFormattedParameter(string propertyName, object value)
        {
            SelectQuery subquery = value as SelectQuery;
            if (subquery != null)
            {
                // The subquery is built on the same command and parameter manager, so its
                // parameters join the outer statement's parameters.
                return PostgreSQLDBDriver.BuildSelectQuery(_metadataProvider, subquery, _sqlCommand, _paramManager);
            }
            LiteralSQL literal = value as LiteralSQL;
            if (literal != null)
            {
                return literal.Value;
            }

            // The manager attaches the value to the command and returns the placeholder text that
            // goes into the SQL.
            return _paramManager.AddParameter(_sqlCommand, propertyName, value);
        }

        #endregion // Methods

        #region IExpressionVisitor Members


        public object VisitLateBoundExpression(LateBoundExpression lateBoundExpression)
        {
            // The effective expression is resolved only when visited, then translated by this same
            // visitor so its parameters land on the same command.
            return lateBoundExpression.GetEffectiveExpression().Accept(this);
        }

        #endregion
    }
}
