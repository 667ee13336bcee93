/*
 * Date helpers: shared format strings, finding the nth or last weekday of a month, a half-open
 * range test, and a sorted list of the system's time zone ids.
 */
namespace Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    static public class DateTimeHelper
    {
        #region DateFormat

        public const string Format12HourShort = "yyyy-MM-dd h:mm tt";
        public const string Format24HourShort = "yyyy-MM-dd H:mm";
        public const string Format12HourLong = "yyyy-MM-dd hh:mm:ss tt";
        public const string Format24HourLong = "yyyy-MM-dd HH:mm:ss";
        public const string FormatDate = "yyyy-MM-dd";

        #endregion

        /// <summary>
        /// 产生 weekindex/month 的 Begin Date
        /// </summary>
        /// <param name="weekNum">weekIndex</param>
        /// <param name="dayOfWeek">DayOfWeek</param>
        /// <param name="month">Month</param>
        /// <param name="year">Year</param>
        /// <returns></returns>
        public static DateTime? GetNthWeekdayOfMonth(
            int weekNum,
            DayOfWeek dayOfWeek,
            int month,
            int year)
        {
            // Out-of-range weekNum returns DateTime.MinValue, not null, so callers see two
            // different failure values.
            if (weekNum > 6 || weekNum < 0)
                return DateTime.MinValue;

            // weekNum 6 means the last such weekday: take the first one in the next month and step
            // back 7 days. December rolls over to January of year + 1.
            if (weekNum == 6)
            {
                var nextMonth = (month + 1) > 12 ? 1 : month + 1; // month

                return GetNthWeekdayOfMonth(
                    1,
                    dayOfWeek,
                    nextMonth,
                    nextMonth == 1 ? year + 1 : year)
                - TimeSpan.FromDays(7);
            }

            var firstDay = new DateTime(year, month, 1);
            var firstDayOfWeek = firstDay.DayOfWeek;

            // DayOfWeek values run from Sunday = 0, so the difference counts forward days mod 7.
            // For example, if the 1st is a Friday (5) and Monday (1) is wanted, 1 - 5 = -4, plus 7
            // gives 3, so the first Monday is the 4th.
            var daysOffset = dayOfWeek - firstDayOfWeek;
            if (daysOffset < 0) daysOffset += 7;


            firstDay += TimeSpan.FromDays(daysOffset);

            // A fifth occurrence can spill into the next month, and weekNum 0 steps back into the
            // previous one. In both cases the month check returns null.
            var ret = firstDay + TimeSpan.FromDays((weekNum - 1) * 7);
            if (ret.Month == month)
                return ret;
            return null;
        }

        /// <summary>
        /// 是否在指定的 date range [ <paramref name="begin"/> , <paramref name="end"/> )
        /// </summary>
        /// <param name="target">pointer</param>
        /// <param name="begin">range begin</param>
        /// <param name="end">range end</param>
        /// <returns></returns>
        public static bool IsInRange(DateTime target, DateTime begin, DateTime end)
        {
            // Begin is inclusive and end exclusive, so back-to-back ranges never both match the
            // same instant.
            return (
                begin <= target
                && target < end
                );
        }


        /// <summary>
        /// get system time zone ids
        /// </summary>
        /// <returns></returns>
        public static List<string> GetTimeZoneIds()
        {
            List<string> ret = new();
            // The ids are sorted with the default culture-aware string comparison.
            foreach (var p in TimeZoneInfo.GetSystemTimeZones().Select(t => t.Id).OrderBy(t => t).ToList())
            {
                ret.Add(p);
            }

            return ret;
        }
    }
}
