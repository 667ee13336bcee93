/*
 * Builds a date-part filter on a property whose comparison value is a moment relative to the
 * current time rather than a fixed date. CalculateDateNow picks local or UTC now through
 * IsUTCProperty, truncates it to the start of the current Period and, for SubsequentTime, moves it
 * one period ahead. PerformTimeShift then moves such an end point by a number of periods, and
 * ShiftAmountEstimate gives a rough duration for the same shift. Accept routes the expression to
 * its own visitor method.
 */
using System;
using System.Xml.Serialization;
using IXLAVO.Util;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.ORM.Criteria
{
    public class DynamicTimePropertyExpression : DatePartPropertyExpression
    {
        public DynamicTimePropertyExpression() { }

        /// <summary>
        /// A single string argument is wrapped in a one-element array and passed down the same
        /// chain as the params form.
        /// </summary>
        public DynamicTimePropertyExpression(TimePeriods period, DatePartType partType, string property, OperatorType opType, string arg) : this(period, partType, property, opType, new object[] { arg })
        { }
        
        /// <summary>
        /// The cast to IEnumerable makes this call bind to the IEnumerable constructor instead of
        /// back to itself.
        /// </summary>
        public DynamicTimePropertyExpression(TimePeriods period, DatePartType partType, string property, OperatorType opType, params object[] args) 
            : this(period, partType, property, opType, (IEnumerable)args)
        { }

        public DynamicTimePropertyExpression(
		    TimePeriods period, DatePartType partType, string property, OperatorType opType, IEnumerable args) 
            : base(partType, property, opType, args)
        {
            this.Period = period;
        }

        public TimePeriods Period { get; set; }

        public override object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitDynamicTimePropertyExpression(this);
        }

        public override bool HasValue()
        {
            return base.HasValue();
        }

        public DateTimeOffset CalculateDateNow()
        {
            // Names that IsUTCProperty marks as UTC compare against UtcNow and all others against
            // local Now; RecentTime returns this instant with no truncation.
            DateTimeOffset dtoNow = IsUTCProperty(this.PropertyName) ? DateTimeOffset.UtcNow : DateTimeOffset.Now;
            if (OperatorType == OperatorType.RecentTime)
                return dtoNow;

            // Each field finer than Period is reset when Period's numeric value exceeds that
            // field's unit, so the enum order stands for unit size; this constructor also drops
            // milliseconds. With Hours ranked above Minutes and Seconds, 14:37:52 becomes
            // 14:00:00.
            var dtoPeriodEnd = new DateTimeOffset
                (
                    dtoNow.Year,
                    (int)Period >(int)TimePeriods.Months ? 1 : dtoNow.Month,
                    (int)Period > (int)TimePeriods.Days ? 1 : dtoNow.Day,
                    (int)Period > (int)TimePeriods.Hours ? 0 : dtoNow.Hour,
                    (int)Period > (int)TimePeriods.Minutes ? 0 : dtoNow.Minute,
                    (int)Period > (int)TimePeriods.Seconds ? 0 : dtoNow.Second,
                    dtoNow.Offset
                );

            if (Period == TimePeriods.Weeks)
            {
                // move the end to the start of the week
                dtoPeriodEnd += TimeSpan.FromDays(dtoNow.Day - Convert.ToInt32(dtoNow.DayOfWeek) - 1);
            }

            // SubsequentTime moves the truncated start one whole period ahead, so 14:00:00 with
            // Hours gives 15:00:00; periods not in the switch fall through and return the
            // truncated value.
            if (OperatorType == OperatorType.SubsequentTime)
            {
                switch (Period)
                {
                    case TimePeriods.Seconds:
                        return dtoPeriodEnd.AddSeconds(1);
                    case TimePeriods.Minutes:
                        return dtoPeriodEnd.AddMinutes(1);
                    case TimePeriods.Hours:
                        return dtoPeriodEnd.AddHours(1);
                    case TimePeriods.Days:
                        return dtoPeriodEnd.AddDays(1);
                    case TimePeriods.Weeks:
                        return dtoPeriodEnd.AddDays(7);
                    case TimePeriods.Months:
                        return dtoPeriodEnd.AddMonths(1);
                    case TimePeriods.Years:
                        return dtoPeriodEnd.AddYears(1);
                }
            }

            return dtoPeriodEnd;
        }        

        public DateTimeOffset PerformTimeShift(double shiftAmount, DateTimeOffset endTime)
        {
            // Seconds through Weeks accept fractional amounts, with a week counted as seven days.
            // Months and Years round the amount with Convert.ToInt32, which rounds halves to even,
            // so 2.5 months shifts by 2 and 3.5 by 4. Other periods throw InvalidFilterException.
            switch (Period)
            {
                case TimePeriods.Seconds:
                    return endTime.AddSeconds(shiftAmount);
                case TimePeriods.Minutes:
                    return endTime.AddMinutes(shiftAmount);
                case TimePeriods.Hours:
                    return endTime.AddHours(shiftAmount);
                case TimePeriods.Days:
                    return endTime.AddDays(shiftAmount);
                case TimePeriods.Weeks:
                    return endTime.AddDays(shiftAmount * 7);
                case TimePeriods.Months:
                    return endTime.AddMonths(Convert.ToInt32(shiftAmount));
                case TimePeriods.Years:
                    return endTime.AddYears(Convert.ToInt32(shiftAmount));
                default:
                    throw new InvalidFilterException(string.Format("The time period {0} is not supported by the chosen database driver", Period));
            }
        }

        /// <summary>
        /// Estimates how much date-time amount of time the filter will represent
        /// </summary>
        /// <param name="period"></param>
        /// <param name="shiftAmount"></param>
        /// <returns></returns>
        public static TimeSpan ShiftAmountEstimate(TimePeriods period, double shiftAmount)
        {
            // A month counts as 31 days and a year as 366, so an amount of 3 months estimates 93
            // days.
            switch (period)
            {
                case TimePeriods.Seconds:
                    return TimeSpan.FromSeconds(shiftAmount);
                case TimePeriods.Minutes:
                    return TimeSpan.FromMinutes(shiftAmount);
                case TimePeriods.Hours:
                    return TimeSpan.FromHours(shiftAmount);
                case TimePeriods.Days:
                    return TimeSpan.FromDays(shiftAmount);
                case TimePeriods.Weeks:
                    return TimeSpan.FromDays(shiftAmount * 7);
                case TimePeriods.Months:
                    return TimeSpan.FromDays(shiftAmount * 31);
                case TimePeriods.Years:
                    return TimeSpan.FromDays(shiftAmount * 366);
                default:
                    throw new InvalidFilterException(string.Format("The time period {0} is not supported by the chosen database driver", period));
            }
        }

        /// <summary>
        /// Returns true if the property in question is defined to be in UTC time
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static bool IsUTCProperty(string propertyName)
        { 
            // Upper-casing with the invariant culture makes the match case-insensitive, so
            // createdUtc and UtcCreated both match; a null name throws here.
            string strippedPropertyName = propertyName.ToUpperInvariant();

            if (strippedPropertyName.StartsWith("UTC"))
                return true;

            if (strippedPropertyName.EndsWith("UTC"))
                return true;

            // A dotted path also matches when its last segment begins with UTC. In Order.UtcDate,
            // .UTC is found at index 5 with no dot after it, so the result is true; in A.UtcX.Name
            // a later dot makes it false.
            int utcIndex = strippedPropertyName.IndexOf(".UTC");
            if (utcIndex > 0 && strippedPropertyName.IndexOf('.', utcIndex + 1) == -1)
                return true;

            return false;
        } 
        
        public override string ToString()
        {
            // Args are joined with commas and left empty when null; the operator and the period
            // are shown by their enum descriptions.
            return $"{PropertyName} {EnumDescriptionTypeConverter.GetEnumDescription(OperatorType)} {(Args != null ? string.Join(",", ((IEnumerable)Args).OfType<object>()) : "")} {EnumDescriptionTypeConverter.GetEnumDescription(Period)}";
        }
    }
}
