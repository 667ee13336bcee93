/*
 * Provides DateTime helpers for time-zone display and calendar bucketing. The display methods
 * treat the incoming value as UTC via AsUtc, convert it into a named system time zone with
 * Convert, and format it with the invariant culture; GetTodayOrientedString compares that
 * converted date against the current UTC time converted the same way. GetIntervalPeriod maps a
 * moment to the start and end of its year, quarter, month, week, day, hour, half hour or fifteen
 * minutes, optionally shifted by whole intervals. Week bounds come from GetFirstDayOfWeek, which
 * follows a culture's first day of week.
 */
using System;
using System.Text;

namespace BrivaRia.GeneralTools
{
    /// <summary>
    /// Holds an inclusive range: every bound built by GetIntervalPeriod ends on the last whole
    /// second (for example 23:59:59), not on the start of the next interval.
    /// </summary>
    public class TimePeriod
    {
        public DateTime FromDateTime;
        public DateTime ToDateTime;
    }

    public static class DateTimeExtensions
    {
        /// <summary>
        /// SpecifyKind relabels the value as UTC without shifting its clock time, so 09:00 local
        /// becomes 09:00 UTC.
        /// </summary>
        public static DateTime AsUtc(this DateTime dt)
        {
            return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
        }

        /// <summary>
        /// The value is always read as UTC before conversion, whatever its original Kind, so
        /// callers must pass UTC times.
        /// </summary>
        public static string GetTimeZonedString(this DateTime dateTime, string strTimeZoneId, string strFormatString)
        {
            DateTime dtTimeZoned = dateTime.AsUtc().Convert(strTimeZoneId);

            return dtTimeZoned.ToString(strFormatString, System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// FindSystemTimeZoneById throws when the id is unknown to the system, so every method
        /// taking a time zone id can fail on a bad id.
        /// </summary>
        public static DateTime Convert(this DateTime dateTime, string strTimeZoneId)
        {
            return TimeZoneInfo.ConvertTime(dateTime, TimeZoneInfo.FindSystemTimeZoneById(strTimeZoneId));
        }


        /// <summary>
        /// Example with today the 10th in that zone: a date on the 10th gives "h:mm tt" plus an
        /// optional "  Today", the 9th gives "  Yesterday", the 8th gives "2 Days Ago", and the 3rd
        /// or earlier (seven or more days) falls back to the full date.
        /// </summary>
        public static string GetTodayOrientedString(this DateTime dateTime, bool bShowToday, string strTimezoneId)
        {
            string sTimeZonedString = null;

            DateTime dtCurrentTime = DateTime.UtcNow.Convert(strTimezoneId);

            // Counts whole days from the date to today, both taken in the given time zone. A
            // negative result means a future date.
            int iNOD = (int)(dtCurrentTime.Date - dateTime.AsUtc().Convert(strTimezoneId).Date).TotalDays;

            // For dates more than one day ahead, the full date and time are shown.
            if (iNOD < -1)
                sTimeZonedString = dateTime.GetTimeZonedString(strTimezoneId, "MMM dd, yyyy  h:mm tt");

            else if (iNOD == -1)
                sTimeZonedString = dateTime.GetTimeZonedString(strTimezoneId, "h:mm tt") + "  Tomorrow";

            else if (iNOD == 0)
                sTimeZonedString = dateTime.GetTimeZonedString(strTimezoneId, "h:mm tt") + (bShowToday ? "  Today" : "");

            else if (iNOD == 1)
                sTimeZonedString = dateTime.GetTimeZonedString(strTimezoneId, "h:mm tt") + "  Yesterday";

            else if (iNOD < 7)
                sTimeZonedString = iNOD.ToString() + " Days Ago";
            else
                sTimeZonedString = dateTime.GetTimeZonedString(strTimezoneId, "MMM dd, yyyy  h:mm tt");

            return sTimeZonedString;
        }

        /// <summary>
        /// The DateTimeOffset constructor takes its offset from the value's Kind, UTC giving zero
        /// and Local or Unspecified giving the machine's local offset, before the DateTimeOffset
        /// overload applies offsetMinutes.
        /// </summary>
        public static string GetTimeZonedString(this DateTime dateTime, int offsetMinutes, string strFormatString)
        {
            return (new DateTimeOffset(dateTime)).GetTimeZonedString(offsetMinutes, strFormatString);
        }



        /// <summary>
        /// Only the listed intervals are handled; any other value returns a TimePeriod whose fields
        /// keep the default DateTime. Results carry Unspecified kind, and a negative offset moves
        /// the range backwards.
        /// </summary>
        public static TimePeriod GetIntervalPeriod(DateTime dt, TimeInterval interval, int iIntervalOffset = 0)
        {
            TimePeriod timePeriod = new TimePeriod();

            if (interval == TimeInterval.Year)
            {
                timePeriod.FromDateTime = new DateTime(dt.Year, 1, 1, 0, 0, 0);
                timePeriod.ToDateTime = new DateTime(dt.Year, 12, System.DateTime.DaysInMonth(dt.Year, 12), 23, 59, 59);
                timePeriod.FromDateTime = timePeriod.FromDateTime.AddYears(iIntervalOffset);
                timePeriod.ToDateTime = timePeriod.ToDateTime.AddYears(iIntervalOffset);
            }
            else if (interval == TimeInterval.Quarter)
            {
                // The month is rounded down to its quarter's first month: May gives (5 - 1) / 3 *
                // 3 + 1 = 4, so April 1 to June 30.
                timePeriod.FromDateTime = new DateTime(dt.Year, (dt.Month - 1) / 3 * 3 + 1, 1, 0, 0, 0);
                timePeriod.ToDateTime = new DateTime(dt.Year, (dt.Month - 1) / 3 * 3 + 3, System.DateTime.DaysInMonth(dt.Year, (dt.Month - 1) / 3 * 3 + 3), 23, 59, 59);
                timePeriod.FromDateTime = timePeriod.FromDateTime.AddMonths(3 * iIntervalOffset);
                // Rebuilding the end from the shifted start keeps the day count right; shifting
                // June 30 by three months would land on September 30, but shifting March 31 would
                // not reach June 30.
                timePeriod.ToDateTime = new DateTime(timePeriod.FromDateTime.Year, timePeriod.FromDateTime.Month + 2, System.DateTime.DaysInMonth(timePeriod.FromDateTime.Year, timePeriod.FromDateTime.Month + 2), 23, 59, 59);
            }
            else if (interval == TimeInterval.Month)
            {
                timePeriod.FromDateTime = new DateTime(dt.Year, dt.Month, 1, 0, 0, 0);
                timePeriod.ToDateTime = new DateTime(dt.Year, dt.Month, System.DateTime.DaysInMonth(dt.Year, dt.Month), 23, 59, 59);
                // The end is rebuilt from the moved start, so it always falls on the last day of
                // that month. The same applies to quarters.
                timePeriod.FromDateTime = timePeriod.FromDateTime.AddMonths(iIntervalOffset);
                timePeriod.ToDateTime = new DateTime(timePeriod.FromDateTime.Year, timePeriod.FromDateTime.Month, System.DateTime.DaysInMonth(timePeriod.FromDateTime.Year, timePeriod.FromDateTime.Month), 23, 59, 59);
            }
            else if (interval == TimeInterval.Week)
            {
                // Depends on the current thread culture, so the same date can fall in different
                // weeks on differently configured machines.
                timePeriod.FromDateTime = dt.GetFirstDayOfWeek();
                timePeriod.FromDateTime = new DateTime(timePeriod.FromDateTime.Year, timePeriod.FromDateTime.Month, timePeriod.FromDateTime.Day, 0, 0, 0);
                // Six days after the first day reaches the last day of the seven-day week, which
                // is then pushed to 23:59:59.
                timePeriod.ToDateTime = timePeriod.FromDateTime.AddDays(6);
                timePeriod.ToDateTime = new DateTime(timePeriod.ToDateTime.Year, timePeriod.ToDateTime.Month, timePeriod.ToDateTime.Day, 23, 59, 59);
                timePeriod.FromDateTime = timePeriod.FromDateTime.AddDays(7 * iIntervalOffset);
                timePeriod.ToDateTime = timePeriod.ToDateTime.AddDays(7 * iIntervalOffset);
            }
            else if (interval == TimeInterval.Day)
            {
                timePeriod.FromDateTime = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
                timePeriod.ToDateTime = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59);
                timePeriod.FromDateTime = timePeriod.FromDateTime.AddDays(iIntervalOffset);
                timePeriod.ToDateTime = timePeriod.ToDateTime.AddDays(iIntervalOffset);
            }
            else if (interval == TimeInterval.Hour)
            {
                timePeriod.FromDateTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0);
                timePeriod.ToDateTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 59, 59);
                timePeriod.FromDateTime = timePeriod.FromDateTime.AddHours(iIntervalOffset);
                timePeriod.ToDateTime = timePeriod.ToDateTime.AddHours(iIntervalOffset);
            }
            else if (interval == TimeInterval.HalfHour)
            {
                // A minute of 47 lands in the second half, giving 10:30:00 to 10:59:59; a shift of
                // one moves both by 30 minutes.
                timePeriod.FromDateTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute < 30 ? 0 : 30, 0);
                timePeriod.ToDateTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute < 30 ? 29 : 59, 59);
                timePeriod.FromDateTime = timePeriod.FromDateTime.AddMinutes(30 * iIntervalOffset);
                timePeriod.ToDateTime = timePeriod.ToDateTime.AddMinutes(30 * iIntervalOffset);
            }
            else if (interval == TimeInterval.FifteenMinutes)
            {
                // Integer division rounds down: minute 47 gives 47 / 15 * 15 = 45, so 10:45:00 to
                // 10:59:59.
                timePeriod.FromDateTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute / 15 * 15, 0);
                timePeriod.ToDateTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute / 15 * 15 + 14, 59);
                timePeriod.FromDateTime = timePeriod.FromDateTime.AddMinutes(15 * iIntervalOffset);
                timePeriod.ToDateTime = timePeriod.ToDateTime.AddMinutes(15 * iIntervalOffset);
            }

            return timePeriod;
        }

        public static DateTime GetFirstDayOfWeek(this DateTime date)
        {
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            return GetFirstDayOfWeek(date, ci);
        }

        /// <summary>
        /// Walks back one day at a time from midnight of the given date, at most six steps, and
        /// returns the date itself when it already falls on the culture's first day.
        /// </summary>
        public static DateTime GetFirstDayOfWeek(this DateTime date, System.Globalization.CultureInfo cultureInfo)
        {
            System.DayOfWeek fd = cultureInfo.DateTimeFormat.FirstDayOfWeek;
            DateTime firstDay = date.Date;

            while (firstDay.DayOfWeek != fd)
                firstDay = firstDay.AddDays(-1);
            return firstDay;
        }
    }
}
