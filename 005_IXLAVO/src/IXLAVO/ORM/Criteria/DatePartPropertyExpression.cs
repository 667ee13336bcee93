/*
 * Filters on one component of a date-time property, such as its date, time, year or week, by
 * carrying a DatePartType alongside the property, operator and arguments. ConvertValue pulls that
 * component out of a stored DateTime. ToPropertyExpression turns the expression into a plain
 * PropertyExpression whose date arguments are trimmed or rebuilt to match the part being compared.
 * IsValidDatePart decides whether an operator and property type may be used with a date part at
 * all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;
using System.Collections;
using System.Xml.Serialization;

namespace IXLAVO.ORM.Criteria
{
    public class DatePartPropertyExpression : PropertyExpression
    {
        public DatePartPropertyExpression()
            : base()
        {
        }

        public DatePartPropertyExpression(DatePartType partType, String property, OperatorType opType, String arg)
            : this(partType, property, opType, new object[] { arg })
        {
        }

        public DatePartPropertyExpression(DatePartType partType, String property, OperatorType opType, params object[] args)
            : this(partType, property, opType, (IEnumerable)args)
        {
        }

        public DatePartPropertyExpression(DatePartType partType, String property, OperatorType opType, IEnumerable args) : base(property, opType, args)
        {
            PartType = partType;
        }

        public DatePartType PartType { get; set; }

        public override Object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitDatePartPropertyExpression(this);
        }

        public override bool HasValue()
        {
            return base.HasValue();
        }

        /// <summary>
        /// A DateTimeOffset is reduced to its clock time in its own offset and its offset is
        /// dropped; any other value must be a boxed DateTime or the cast throws.
        /// </summary>
        private static DateTime ToDateTime(object value)
        {
            return value is DateTimeOffset ? ((DateTimeOffset)value).DateTime : (DateTime)value;
        }


        public override string ToString()
        {
            if (PartType == DatePartType.Time)
            {
                // Each date-time argument is shown as a short time in the current culture, and any
                // other argument renders as an empty entry between the commas.
                return String.Format("{0} {1} {2}", PropertyName, IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(this.OperatorType), Args != null ? String.Join(",", Args.OfType<object>().Select(c => Misc.IsAnyDateTimeType(c.GetType()) ? ToDateTime(c).ToShortTimeString() : "" )) : "");
            }
            else
            {
                return base.ToString();
            }
        }

        public PropertyExpression ToPropertyExpression(object val)
        {
            // The base constructor reuses this expression's Args instance rather than copying it,
            // so the assignments below also change this expression's arguments; the arity checks
            // run again here.
            PropertyExpression newExp = new PropertyExpression(PropertyName, this.OperatorType, Args);
            // Arguments are adjusted only when val is a DateTime; for any other value they are
            // left as they are.
            if (val is DateTime)
            {
                DateTime dt = (DateTime)val;
                //Case #5638 - need to convert query dates
                if (newExp.Args.Count >= 1 && Misc.IsAnyDateTimeType(newExp.Args[0].GetType()))//This could be legally be of other types, not just DateTime
                {
                    DateTime argTime = ToDateTime(newExp.Args[0]);
                    if (PartType == DatePartType.Date)//We need to compare just the DATE (time part should be 0)
                    {
                        newExp.Args[0] = argTime.Date;
                    }
                    else if (PartType == DatePartType.Time)
                    {
                        // Rebuilds the argument on val's day with the argument's hour, minute and
                        // second. An argument of 14:30:15.250 therefore compares as 14:30:15 on
                        // val's day, with the milliseconds dropped.
                        newExp.Args[0] = new DateTime(dt.Year, dt.Month, dt.Day, argTime.Hour, argTime.Minute, argTime.Second);
                    }
                }
                // The second argument is handled the same way, which covers two-argument operators
                // such as Between.
                if (newExp.Args.Count >= 2 && Misc.IsAnyDateTimeType(newExp.Args[1].GetType()))//This could be legally be of other types, not just DateTime
                {
                    DateTime argTime = ToDateTime(newExp.Args[1]);
                    if (PartType == DatePartType.Date)//We need to compare just the DATE (time part should be 0)
                    {
                        newExp.Args[1] = argTime.Date;
                    }
                    else if (PartType == DatePartType.Time)
                    {
                        newExp.Args[1] = new DateTime(dt.Year, dt.Month, dt.Day, argTime.Hour, argTime.Minute, argTime.Second);
                    }
                }
            }

            return newExp;
        }

        public Object ConvertValue(Object val)
        {
            // val must be a boxed DateTime; the unboxing cast throws for any other type, including
            // DateTimeOffset.
            DateTime dt = (DateTime)val;
            Object result = val;

            switch (PartType)
            {

                case DatePartType.Date:
                    result = dt.Date;
                    break;
                case DatePartType.Year:
                    result = dt.Year;
                    break;
                case DatePartType.Quarter:
                    // Months 1 to 3 give quarter 1, and so on; for month 8 the result is (8 - 1) /
                    // 3 + 1 = 3.
                    result = (dt.Month - 1) / 3 + 1;
                    break;
                case DatePartType.Month:
                    result = dt.Month;
                    break;
                case DatePartType.Day:
                    result = dt.Day;
                    break;
                case DatePartType.Hour:
                    result = dt.Hour;
                    break;
                case DatePartType.Minute:
                    result = dt.Minute;
                    break;
                case DatePartType.Second:
                    result = dt.Second;
                    break;
                case DatePartType.Week:
                    // ISO-style week of the year, as the SQL drivers count it.
                    result = System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                    break;
                case DatePartType.WeekDay:
                    // Sunday is 0 and Saturday is 6, following the DayOfWeek enumeration.
                    result = (int)dt.DayOfWeek;
                    break;
                case DatePartType.All:
                // All, and any unlisted part, returns val unchanged.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns false for property types that are not date-time types and for the null checks
        /// and relative-time operators. Every other operator, Today included, is accepted.
        /// </summary>
        public static bool IsValidDatePart(OperatorType operatorType, Type propertyType)
        {
            if (!Misc.IsAnyDateTimeType(propertyType))
            {
                return false;
            }

            switch (operatorType)
            {
                case OperatorType.IsNull:
                case OperatorType.IsNotNull:
                case OperatorType.RecentTime:
                case OperatorType.PreviousTime:
                case OperatorType.SubsequentTime:
                    return false;
                default:
                    break;
            }

            return true;
        }
    }

}
