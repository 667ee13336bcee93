/*
 * Evaluates a filter expression tree in memory against one object and reports whether it matches.
 * IsMatch creates an evaluator for the object, and the tree calls back into the Visit methods.
 * Aggregate, not and late-bound nodes recurse. Property and date nodes read the named property by
 * reflection and reduce to CalcPropertyExpression, which relies on Compare, IsAnyOf or the
 * LIKE-to-regex translation in IsLike. Visits return boxed bools; comparison, cast and raw SQL
 * nodes throw NotImplementedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using App.Persistence;
using IXLAVO.Util;

namespace IXLAVO.ORM.Criteria
{
	public class TruthEvaluator : IExpressionVisitor
	{
		private readonly object testedObject = null;
        private readonly Type testedObjectType;
		/// <summary>
		/// toMatch must not be null, since its type is read immediately.
		/// </summary>
		public TruthEvaluator(object toMatch)
		{
			testedObject = toMatch;
			testedObjectType = testedObject.GetType();
		}

		public object VisitPropertyExpression(PropertyExpression expr)
		{
		    object val;
            // If the property cannot be read, the node is false whatever the operator, so even
            // IsNull or NoneOf fail rather than throw.
            if (!ReflectionHelper.TryGetPropertyValue(testedObject, expr.PropertyName, out val))
		    {
		        return false;
		    }

		    // Entity references are compared by identity, so filter arguments for such properties
		    // must hold ids, not entities.
		    if (val is IEntity)
                val = ((IEntity)val).GetIdentity();
		    
            // A generic list of entities becomes a list of their identities. The element type is
            // taken from the first generic argument, and IsAnyOf later matches any element of the
            // list.
            if (val != null && Misc.IsGenericList(val.GetType()) && typeof(IEntity).IsAssignableFrom(val.GetType().GetGenericArguments()[0]))
            {
                val = ((IList)val).OfType<IEntity>().Select(i => i.GetIdentity()).ToList();
            }
            
		    return CalcPropertyExpression(val, expr);
		}

        /// <summary>
        /// this method can be used to compare a single raw object value 
        /// against a PropertyExpression
        /// </summary>
        private object CalcPropertyExpression(object actualPropValue, PropertyExpression expr)
        {
            // Ordering operators rely on Compare, which places null below any value; for example,
            // Less against 5 is true for a null property.
            switch (expr.OperatorType)
            {

                case OperatorType.Equals:
                    return Compare(actualPropValue, expr.Args[0]) == 0;
                case OperatorType.DoesNotEqual:
                    return Compare(actualPropValue, expr.Args[0]) != 0;
                case OperatorType.IsNull:
                    return actualPropValue == null;
                case OperatorType.IsNotNull:
                    return actualPropValue != null;
                case OperatorType.GreaterOrEqual:
                    return Compare(actualPropValue, expr.Args[0]) >= 0;
                case OperatorType.Greater:
                    return Compare(actualPropValue, expr.Args[0]) > 0;
                case OperatorType.Less:
                    return Compare(actualPropValue, expr.Args[0]) < 0;
                case OperatorType.LessOrEqual:
                    return Compare(actualPropValue, expr.Args[0]) <= 0;
                case OperatorType.Between:
                    // Between is inclusive at both ends: with bounds 1 and 5, the values 1 and 5
                    // match and 6 does not.
                    return Compare(actualPropValue, expr.Args[0]) >= 0 && !(Compare(actualPropValue, expr.Args[1]) > 0);
                case OperatorType.NotBetween:
                    // NotBetween is the exact complement of Between for comparable values.
                    return Compare(actualPropValue, expr.Args[0]) < 0 || Compare(actualPropValue, expr.Args[1]) > 0;
                case OperatorType.Like:
                    // A null value or argument becomes an empty string through Convert.ToString,
                    // so a null value matches only patterns that can match empty text, such as %.
                    return IsLike(Convert.ToString(actualPropValue), Convert.ToString(expr.Args[0]));
                case OperatorType.NotLike:
                    return (!IsLike(Convert.ToString(actualPropValue), Convert.ToString(expr.Args[0])));
                case OperatorType.StringContains:
                    // The argument is wrapped in % on both sides without escaping, so a % or _
                    // inside it still acts as a wildcard.
                    return IsLike(Convert.ToString(actualPropValue), string.Format("%{0}%", Convert.ToString(expr.Args[0])));
                case OperatorType.StringDoesNotContain:
                    return (!IsLike(Convert.ToString(actualPropValue), string.Format("%{0}%", Convert.ToString(expr.Args[0]))));
                case OperatorType.StartsWith:
                    return IsLike(Convert.ToString(actualPropValue), string.Format("{0}%", Convert.ToString(expr.Args[0])));
                case OperatorType.NotStartsWith:
                    return !IsLike(Convert.ToString(actualPropValue), string.Format("{0}%", Convert.ToString(expr.Args[0])));
                case OperatorType.AnyOf:
                    return IsAnyOf(actualPropValue, expr.Args);
                case OperatorType.NoneOf:
                    return !IsAnyOf(actualPropValue, expr.Args);

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns a three-way result. Enum values become Int64, and the specified value is
        /// converted to the actual value's type before comparing; for example, an enum with value 2
        /// against int 2 compares as Int64 2 to 2 and gives 0.
        /// </summary>
        private static int Compare(object actualPropValue, object specifiedValue)
        {
            //convert enums to compare numerically
            object actual = actualPropValue != null && actualPropValue.GetType().IsEnum ? (object)Convert.ToInt64(actualPropValue) : actualPropValue;
            // Conversion is skipped when either side is null; a specified value that cannot be
            // converted to the actual type throws.
            object specified = actual == null || specifiedValue == null ? specifiedValue : Convert.ChangeType(specifiedValue, actual.GetType());

            // Two nulls are equal, and a null sorts below any non-null value.
            if (actual == null && specified == null)
                return 0;
            if (actual == null)
                return -1;
            if (specified == null)
                return 1;

            IComparable actualComparable = actual as IComparable;
            IComparable specifiedComparable = specified as IComparable;
            if (actualComparable != null && specifiedComparable != null)
                return actualComparable.CompareTo(specifiedComparable);

            // Without IComparable on both sides only equality is known, so unequal values report 1
            // in both directions and Less never holds.
            return actual.Equals(specified) ? 0 : 1;
        }

        /// <summary>
        /// True when the actual value equals any argument, or, for a generic list such as entity
        /// identities, when any element equals any argument. An empty argument list gives false, so
        /// NoneOf then gives true.
        /// </summary>
        private static bool IsAnyOf(object actualPropValue, IEnumerable specifiedValues)
        {
            //convert enums to compare numerically
            if (actualPropValue != null && actualPropValue.GetType().IsEnum)
                actualPropValue = Convert.ToInt64(actualPropValue);

            foreach (object specifiedValue in specifiedValues)
            {
                if (actualPropValue != null && Misc.IsGenericList(actualPropValue.GetType()))
                {
                    foreach (object val in (IList)actualPropValue)
                    {
                        if (Compare(val, specifiedValue) == 0)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (Compare(actualPropValue, specifiedValue) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Turns a SQL LIKE pattern into an anchored, case-insensitive regex. Regex metacharacters
        /// are escaped first, then _ becomes . and % becomes .*; for example, a_c% becomes
        /// \Aa.c.*\z and matches ABCdef. Singleline lets the wildcards cross newlines.
        /// </summary>
        private static bool IsLike(string val, string toMatchString)
        {
            var metaStringRegex = new System.Text.RegularExpressions.Regex(@"\.|\$|\^|\{|\[|\(|\||\)|\*|\+|\?|\\");
            var metaCharacter = new MatchEvaluator(c => @"\" + c);
            string regexReadyToMatch = metaStringRegex.Replace(toMatchString, metaCharacter);
            var atPosition = new Regex(@"\A" + regexReadyToMatch.Replace('_', '.').Replace("%", ".*") + @"\z", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return atPosition.IsMatch(val);
        }

	    public object VisitPropertyComparisonExpression(PropertyComparisonExpression expr)
		{
			throw new NotImplementedException();
		}

		public object VisitCastExpression(CastExpression expr)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// A sub-result counts only when it is the boxed bool true. And over no subexpressions is
		/// true, Or over none is false, and NotAnd and NotOr negate these.
		/// </summary>
		public object VisitAggregateExpression(AggregateExpression expr)
		{
			switch (expr.OperatorType)
			{
				case GroupOperator.And:
					return expr.SubExpressions.All(e => true.Equals(e.Accept(this)));
				case GroupOperator.Or:
					return expr.SubExpressions.Any(e => true.Equals(e.Accept(this)));
				case GroupOperator.NotAnd:
					return !expr.SubExpressions.All(e => true.Equals(e.Accept(this)));
				case GroupOperator.NotOr:
					return !expr.SubExpressions.Any(e => true.Equals(e.Accept(this)));
				default:
					throw new NotImplementedException();
			}
		}

        public object VisitRawSQLExpression(RawSQLExpression expr)
        {
            throw new NotImplementedException();
        }

        public object VisitNotExpression(NotExpression expr)
        {
            // The inner node must return a bool, otherwise the cast throws.
            return !(bool)expr.Expression.Accept(this);
        }
        
		/// <summary>
		/// Throws if toMatch is null or the tree contains a node this evaluator does not support.
		/// </summary>
		public static bool IsMatch(object toMatch, FilterExpression expression)
		{
			return (bool)expression.Accept(new TruthEvaluator(toMatch));
		}

        #region IExpressionVisitor Members

        public object VisitOfTypeExpression(OfTypeExpression ofTypeExpression)
		{
            // Matches when the tested object is an instance of any listed type, subclasses
            // included; an empty Types list gives false.
            return ofTypeExpression.Types.Any(t => t.IsInstanceOfType(testedObject));
		}

		public object VisitDatePartPropertyExpression(DatePartPropertyExpression expr)
		{
		    object actualPropValue;
            // Unreadable, null or non-date values fail the node. Otherwise the value goes through
            // ConvertValue and the node is rebuilt as a PropertyExpression, so the shared operator
            // code evaluates it.
            if (!ReflectionHelper.TryGetPropertyValue(testedObject, expr.PropertyName, out actualPropValue) || actualPropValue == null || !Misc.IsAnyDateTimeType(actualPropValue.GetType()))
            {
                return false;
            }
		    
            actualPropValue = expr.ConvertValue(actualPropValue);
            var convertedExpr = expr.ToPropertyExpression(actualPropValue);
		    return CalcPropertyExpression(actualPropValue, convertedExpr);
		}

		public object VisitDynamicTimePropertyExpression(DynamicTimePropertyExpression expr)
		{
            object actualPropValue;
            if (!ReflectionHelper.TryGetPropertyValue(testedObject, expr.PropertyName, out actualPropValue) || actualPropValue == null || !Misc.IsAnyDateTimeType(actualPropValue.GetType()))
            {
                return false;
            }

            DateTime convertedPropValue;
		    DateTimeOffset actualPropValueOffset;
            // A DateTimeOffset becomes a UTC or local DateTime, depending on IsUTCProperty for
            // this property; a DateTime is used as stored.
            if (actualPropValue is DateTimeOffset)
            {
                actualPropValueOffset = (DateTimeOffset)actualPropValue;
                convertedPropValue = DynamicTimePropertyExpression.IsUTCProperty(expr.PropertyName) ? actualPropValueOffset.UtcDateTime : actualPropValueOffset.LocalDateTime;
            }
            else
            {
                //actualPropValue is already a DateTime
                convertedPropValue = (DateTime)actualPropValue;
            }
            
            // Args[0] is the shift amount that PerformTimeShift applies to the anchor from
            // CalculateDateNow; now uses UTC or local time to match the property.
            double timeOffset = Convert.ToDouble(expr.Args[0]);
		    
            DateTimeOffset dateToday = expr.CalculateDateNow();
            DateTimeOffset now = DynamicTimePropertyExpression.IsUTCProperty(expr.PropertyName) ? DateTimeOffset.UtcNow : DateTimeOffset.Now;
		    // Recent and previous windows look back and end at the anchor. With offset 0 the
		    // window runs from the anchor to the current time; otherwise it runs from the anchor
		    // shifted back by the offset up to the anchor.
		    if (expr.OperatorType == OperatorType.RecentTime || expr.OperatorType == OperatorType.PreviousTime)
		    {
                if (timeOffset == 0)
                {
                    return convertedPropValue >= dateToday && convertedPropValue <= now;
                }
		        return convertedPropValue >= expr.PerformTimeShift(-timeOffset, dateToday) && convertedPropValue <= dateToday;
		    }
		    // Subsequent windows look forward. With offset 0 they span from the current time to
		    // the anchor; otherwise they run from the anchor to the anchor shifted forward by the
		    // offset.
		    if (expr.OperatorType == OperatorType.SubsequentTime)
		    {
		        if (timeOffset == 0)
		        {
		            return convertedPropValue >= now && convertedPropValue <= dateToday;
		        }
                return convertedPropValue <= expr.PerformTimeShift(timeOffset, dateToday) && convertedPropValue >= dateToday;
            }
            throw new NotImplementedException();
		}

        public object VisitLateBoundExpression(LateBoundExpression lateBoundExpression)
        {
            // Resolves the late-bound node to its effective expression at evaluation time and
            // evaluates that instead.
            return lateBoundExpression.GetEffectiveExpression().Accept(this);
        }

        #endregion
    }
}
