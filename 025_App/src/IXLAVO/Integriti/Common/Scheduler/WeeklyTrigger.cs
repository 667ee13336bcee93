/*
 * Finds when a trigger next fires: at the start date's time of day, on chosen weekdays, every
 * RecurCount weeks counted from the start date's week. GetTriggerTimeAfter counts weeks with
 * NumberOfWeeks. In an active week it tries the reference day through TryCalculateDaysNextTime,
 * then later days through NextValidDayWithinWeek. Otherwise it jumps to the Sunday of the next
 * active week. Weekday checks use client-zone times, and results are built with
 * CombineDateAndTimeUTC and then checked against the expiry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Scheduler
{
    public class WeeklyTrigger : TimeTrigger
    {
        public WeeklyTrigger()
        {
        }

        /// <summary>
        /// Number of weeks between active weeks; 1 means every week. It is used as a modulus, so a
        /// value of 0 throws DivideByZeroException.
        /// </summary>
        public int RecurCount { get; set; }

        private List<DayOfWeek> validDays;

        /// <summary>
        /// Never returns null, because an empty list is created on first read. An empty list makes
        /// GetTriggerTimeAfter return null.
        /// </summary>
        public List<DayOfWeek> ValidDays
        {
            get
            {
                if (validDays == null)
                    validDays = new List<DayOfWeek>();
                return validDays;
            }
            set { validDays = value; }
        }

        protected override DateTimeOffset? GetTriggerTimeAfter(DateTimeOffset? referenceTime)
        {
            if (!Enabled)
                return null;

            if (ValidDays.Count == 0)
                return null;

            if (referenceTime == null)
                referenceTime = DateTimeOffset.UtcNow;

            if ((referenceTime > TriggerExpiryDate))
                return null;

            // Before the start date, the start itself is returned if its client weekday is valid;
            // otherwise the search begins from the start.
            if (referenceTime < TriggerStartDate)
            {
                if (TestValidDays(ToClientLocalTime(TriggerStartDate)))
                    return TriggerStartDate;

                else referenceTime = TriggerStartDate;
            }

            //Determine the number of weeks
            long numWeeks = NumberOfWeeks(TriggerStartDate, (DateTimeOffset)referenceTime);

            // Week 0 is the start's own week, so with RecurCount 2 the active weeks are 0, 2, 4
            // and so on.
            if (numWeeks % RecurCount == 0)
            {
                DateTimeOffset? testRt;
                // Only a valid weekday can yield a time later on the same day, either the first
                // firing or a repeat before EndTime.
                if (TestValidDays(ToClientLocalTime((DateTimeOffset)referenceTime)) &&
                    TryCalculateDaysNextTime(referenceTime, out testRt))
                    return testRt;

                DateTimeOffset? nextTime = NextValidDayWithinWeek((DateTimeOffset)referenceTime);
                if (nextTime.HasValue)
                    return ValidateAgainstExpiry(CombineDateAndTimeUTC(nextTime.Value, TriggerStartDate));
            }

            // Moves to the Sunday of the next active week. Example: RecurCount 2, numWeeks 1,
            // reference on a Wednesday (3) gives daysToAdd 7, so it moves 7 - 3 = 4 days ahead. An
            // active week with nothing left gives RecurCount * 7.
            long daysToAdd = (RecurCount - (numWeeks % RecurCount)) * 7;
            referenceTime = ((DateTimeOffset)referenceTime).AddDays(daysToAdd - (int)ToClientLocalTime((DateTimeOffset)referenceTime).DayOfWeek);
            if (TestValidDays(ToClientLocalTime((DateTimeOffset)referenceTime)))
                return ValidateAgainstExpiry(CombineDateAndTimeUTC((DateTimeOffset)referenceTime, TriggerStartDate));

            // That Sunday is not a valid day, so the first valid day after it in the same week is
            // used.
            var validDayWithinWeek = NextValidDayWithinWeek((DateTimeOffset)referenceTime);


            if (validDayWithinWeek.HasValue)
                return ValidateAgainstExpiry(CombineDateAndTimeUTC(validDayWithinWeek.Value, TriggerStartDate));

            return null;
        }

        private bool TestValidDays(DateTimeOffset localTimeReference)
        {
            return ValidDays.Contains(localTimeReference.DayOfWeek);
        }

        /// <summary>
        /// Returns the next valid date later in the same week.
        /// </summary>
        /// <param name="referenceTime">The reference time.</param>
        /// <returns>The next valid date in UTC, or null if none remains in the week.</returns>
        private DateTimeOffset? NextValidDayWithinWeek(DateTimeOffset referenceTime)
        {
            DateTimeOffset ret = ToClientLocalTime(referenceTime);
            // Steps one day at a time up to Saturday. On a Saturday cMax is 0, so null is returned
            // at once.
            for (int c = 0, cMax = 6 - (int)ret.DayOfWeek; c < cMax; c++)
            {
                ret = ret.AddDays(1);
                if (TestValidDays(ret))
                {
                    return ret.ToUniversalTime();
                }
            }

            return null;
        }

        /// <summary>
        /// Counts how many Sunday-started week boundaries lie between the client dates of the two
        /// times.
        /// </summary>
        public int NumberOfWeeks(DateTimeOffset dateFrom, DateTimeOffset dateTo)
        {
            var clientDtFrom = ToClientLocalTime(dateFrom);
            var clientDtTo = ToClientLocalTime(dateTo);
            if (clientDtTo.Date.Subtract(clientDtFrom.Date).Days < 7)
            {
                // When the dates are under 7 days apart, a boundary is crossed only if the weekday
                // goes backwards: Friday (5) to Monday (1) gives 1.
                return ((int)clientDtFrom.DayOfWeek <= (int)clientDtTo.DayOfWeek) ? 0 : 1;
            }

            // Days past the first full week, offset by the start weekday; the loop then counts the
            // first full week and one more for each further 7 days.
            var days = (clientDtTo.Date.Subtract(clientDtFrom.Date).Days) - 7 + (int)clientDtFrom.DayOfWeek;

            var totalDays = 0;
            var weeks = 0;

            weeks = 0;
            // Example: from a Wednesday (3) to a Sunday 11 days later, days = 11 - 7 + 3 = 7, so
            // the loop runs twice and returns 2.
            while (totalDays <= days)
            {
                totalDays += 7;
                weeks++;
            }
            return weeks;
        }

        /// <summary>
        /// Unlike the base RepeatEnabled, this also needs an EndTime, so ToString adds the repeat
        /// line only when an end time exists.
        /// </summary>
        private bool RepeatingEnabled
        {
            get
            {
                if (EndTime == null)
                    return false;
                return RepeatInterval != TimeSpan.Zero;
            }
        }

        public override string ToString()
        {

            string retVal =
                string.Format(
                    "Weeekly ({1}) {2} at {3}",
                    TriggerStartDate.LocalDateTime,
                    ValidDays.Count < 7 ? string.Join(", ", ValidDays.ToArray()) : "Every Day",
                    RecurCount > 1 ? RecurCount + "weeks" : "week",
                    TriggerStartDate.LocalDateTime);

            if (RepeatingEnabled)
            {
                retVal += string.Format("\nRepeating every {0} until {1}", RepeatInterval.ToString(), EndTime.Value.LocalDateTime);
            }

            return retVal;
        }

        public override void LoadSettingsFrom(TriggerBase loadFrom)
        {
            base.LoadSettingsFrom(loadFrom);

            WeeklyTrigger _loadFrom = loadFrom as WeeklyTrigger;
            if (_loadFrom == null)
                return;

            // Assigns the source's list instance, so both triggers share one list afterwards.
            ValidDays = _loadFrom.ValidDays;

            RecurCount = _loadFrom.RecurCount;
        }

        public override string TriggerType()
        {
            return "IXLAVO.Integriti.Common.Scheduler.WeeklyTrigger";
        }
    }
}
