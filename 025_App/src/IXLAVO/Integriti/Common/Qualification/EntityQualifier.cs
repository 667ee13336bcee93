/*
 * Decides whether an entity counts as inactive, either from its current state or, for a time
 * period, from whether a given moment falls inside one of its period elements; it also holds the
 * serializable settings of a qualification trigger. Both public tests XOR their result with an
 * invert flag. IsInactiveAt passes time periods to IsActive, which picks UTC or local time, checks
 * holidays, then tests each element with WithinTimeRange and ContainsDay.
 */
namespace IXLAVO.Integriti.Common.Qualification
{
    using App.Mqtt;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Permissions;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.Util.Translation;
    using System;
    using System.Collections;
    using System.Collections.Generic;
#pragma warning disable CA1416 // Validate platform compatibility
#pragma warning restore CA1416 // Validate platform compatibility
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable]
    public static class EntityQualifier
    {
        /// <summary>
        /// The result is IsNormal, flipped when bInvert is set; since a null entity counts as
        /// normal, IsInactive(null) returns true.
        /// </summary>
        public static bool IsInactive(Entity e, bool bInvert = false)
        {
            // Simple base state test.
            return bInvert ^ IsNormal(e);
        }

        /// <summary>
        /// Only time periods use scheduledTime; any other entity is judged by its current state,
        /// with bInvert applied once here.
        /// </summary>
        public static bool IsInactiveAt(Entity e, DateTime scheduledTime, bool bInvert = false)
        {
            if (e is TimePeriod)
                return bInvert ^ IsActive(e as TimePeriod, scheduledTime);
            return bInvert ^ IsInactive(e);
        }

        /// <summary>
        /// An entity with no state information counts as normal; with a state, a missing summary
        /// hint or Low or Off intensity makes it not normal.
        /// </summary>
        private static bool IsNormal(Entity e)
        {
            if (e == null)
                return true;

            if (e.State == null)
                return true;

            if (e.State.EntityStateType == EntityStateType.None)
                return true;

            var hint = e.State.SummaryDisplayHint(e);
            if (hint == null || (hint.Intensity == StatusIntensity.Low || hint.Intensity == StatusIntensity.Off))
                return false;

            return true;
        }

        private static bool IsActive(TimePeriod timePeriod, DateTime scheduledTime)
        {
            if (timePeriod == null)
                throw new ArgumentNullException(nameof(timePeriod));

            // With an Unspecified kind the UTC and local conversions below would have to guess
            // which clock the value is in, so it is rejected.
            if (scheduledTime.Kind == DateTimeKind.Unspecified)
                throw new ArgumentException("scheduledTime must be either UTC or Local time");

            DateTime utcTime = scheduledTime.ToUniversalTime();
            DateTime localTime = scheduledTime.ToLocalTime();

            DateTime dt = timePeriod.IsUTC ? utcTime : localTime;
            // Each holiday is compared in its own clock, UTC when UseGMT is set, with a
            // start-inclusive, end-exclusive window, regardless of the period's IsUTC.
            bool isHoliday = timePeriod.Holidays.Any(h => h.UseGMT ? (h.StartDateTime <= utcTime && utcTime < h.EndDateTime) : (h.StartDateTime <= localTime && localTime < h.EndDateTime));

            long timeOfDay = dt.TimeOfDay.Ticks;

            foreach (TimePeriodElement element in timePeriod.Periods)
            {
                long start = element.StartTicks;
                long end = element.EndTicks;
                DayOfWeek today = dt.DayOfWeek;
                bool appliesToday = ContainsDay(element, today);
                // Example: Sunday is 0, so (0 + 6) % 7 = 6 gives Saturday.
                DayOfWeek yesterday = (DayOfWeek)(((int)today + 6) % 7); // C# DayOfWeek is not cyclical, with 0 == Sunday, so we need to increment by 6.
                bool appliesYesterday = ContainsDay(element, yesterday);

                if (WithinTimeRange(start, timeOfDay, end))
                {
                    bool checkDaysOfWeek;
                    // For a wrapping range such as 22:00 to 06:00, a time of 02:00 lies before the
                    // start, so it belongs to the span that began yesterday and uses yesterday's
                    // day flag; 23:00 uses today's.
                    if (start < end)
                    {
                        checkDaysOfWeek = appliesToday;
                    }
                    else if (timeOfDay < start)
                    {
                        checkDaysOfWeek = appliesYesterday;
                    }
                    else
                    {
                        checkDaysOfWeek = appliesToday;
                    }

                    // An element marked for holidays applies on a holiday too; otherwise a
                    // matching holiday suppresses it. The first matching element returns true, and
                    // an empty Periods list yields false.
                    if (checkDaysOfWeek && (element.Holidays || !isHoliday))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool ContainsDay(TimePeriodElement element, DayOfWeek day)
        {
            if (
                (day == DayOfWeek.Sunday && element.Sunday) ||
                (day == DayOfWeek.Monday && element.Monday) ||
                (day == DayOfWeek.Tuesday && element.Tuesday) ||
                (day == DayOfWeek.Wednesday && element.Wednesday) ||
                (day == DayOfWeek.Thursday && element.Thursday) ||
                (day == DayOfWeek.Friday && element.Friday) ||
                (day == DayOfWeek.Saturday && element.Saturday))
                return true;
            return false;
        }

        /// <summary>
        /// Ranges are start-inclusive and end-exclusive; when start is not less than end the range
        /// wraps midnight, so 08:00 to 08:00 matches every time of day.
        /// </summary>
        private static bool WithinTimeRange(long startTicks, long timeOfDay, long endTicks)
        {
            if (startTicks >= endTicks)
            {
                if (timeOfDay >= startTicks || timeOfDay < endTicks)
                    return true;
            }
            else if (timeOfDay >= startTicks && timeOfDay < endTicks)
            {
                return true;
            }

            return false;
        }
    }

    [Serializable]
    public class QualificationTrigger
    {
        public List<long> TriggerDBFilterIDs { get; set; } = new List<long>();

        [IRDisplayName("Enabled")]
        public EnabledMode EnabledMode { get; set; }
        /// <summary>
        /// Reading gives true for any mode except Disabled; writing only switches between Enabled
        /// and Disabled when the current mode's value is at most Enabled's, leaving higher modes
        /// unchanged.
        /// </summary>
        public bool Enabled { get { return EnabledMode != EnabledMode.Disabled; } set { if ((int)EnabledMode <= (int)EnabledMode.Enabled) EnabledMode = value ? EnabledMode.Enabled : EnabledMode.Disabled; } }
        [IRDisplayName("Filter Stack")]
        public FilterExpression FilterStack { get; set; }

        public override string ToString()
        {
            // Empty if FilterStack was never set.
            return FilterStack?.ToString() ?? string.Empty;
        }

        [IRDisplayName("Operator")]
        public QualificationChangeDirection ChangeDirection { get; set; }
        [IRDisplayName("Change")]
        public object ChangeAmount { get; set; }
    }
}
