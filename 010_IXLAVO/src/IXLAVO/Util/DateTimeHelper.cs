using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace IXLAVO.Util
{
	public static class DateTimeHelper
	{
		public const string InternationalDateTimeFormatShort = "yyyy-MM-dd h:mm tt";
		public const string InternationalDateTimeFormatShort24 = "yyyy-MM-dd H:mm";
					
		public const string InternationalDateTimeFormatLong = "yyyy-MM-dd hh:mm:ss tt";
		public const string InternationalDateTimeFormatLong24 = "yyyy-MM-dd HH:mm:ss";
					
		public const string InternationalDateFormat = "yyyy-MM-dd";

		/// <summary>
		/// week 1–5 is the Nth occurrence and 6 means the last one. Out of range returns
		/// DateTime.MinValue, not null, while a day that does not exist returns null.
		/// </summary>
		public static DateTime? GetNthDayOfMonth(int week, DayOfWeek day, int month, int year)
		{
			if ((week > 6) || (week < 0))
				return DateTime.MinValue;

			// week 0 passes the range check and steps back one week from the first occurrence,
			// landing in the previous month, which returns null.
			if (6 != week)
			{
				DateTime firstofMonth = new DateTime(year, month, 1);

				DayOfWeek firstOfMonthDay = firstofMonth.DayOfWeek;

				// Example: a month starting on Friday (5) with Monday (1) wanted gives -4 + 7 = 3
				// days, so the first Monday is the 4th.
				int daysTillFirstSpecifiedDay = (int)day - (int)firstOfMonthDay;

				if (daysTillFirstSpecifiedDay < 0)
					daysTillFirstSpecifiedDay += 7;

				firstofMonth += TimeSpan.FromDays(daysTillFirstSpecifiedDay);

				DateTime dateToReturn = firstofMonth + TimeSpan.FromDays(7 * (week - 1));

				// A fifth occurrence that spills into the next month returns null.
				if (dateToReturn.Month == month)
					return dateToReturn;

				return null;
			}
			else
			{
				// The last occurrence is one week before the first occurrence in the next month.
				// December rolls over to January of the next year.
				int nextMonth = month + 1 > 12 ? 1 : month + 1;
				DateTime? nextMonthLastWeek = GetNthDayOfMonth(1, day, nextMonth, (1 == nextMonth) ? year + 1 : year);
				TimeSpan weekSpan = TimeSpan.FromDays(7);

				if (null == nextMonthLastWeek)
					return null;

				return nextMonthLastWeek.Value - weekSpan;
			}
		}

		/// <summary>
		/// Returns true if 'toTest' is between 'rangeStart' and 'rangeEnd' (inclusive of the starting time).
		/// </summary>
		/// <param name="toTest"></param>
		/// <param name="rangeStart"></param>
		/// <param name="rangeEnd"></param>
		/// <returns></returns>
		public static bool IsDateInRange(DateTime toTest, DateTime rangeStart, DateTime rangeEnd)
		{
			// The start is inclusive and the end exclusive, so adjacent ranges never both match a
			// boundary instant.
			if (rangeStart <= toTest && toTest < rangeEnd)
				return true;

			return false;
		}

		/// <summary>
		/// Returns a list of strings that are the IDs of the time zones installed on the machine.
		/// </summary>
		/// <returns></returns>
		public static List<string> GetTimeZones()
		{
			List<string> result = new List<string>();

			//Get the TimeZoneInfo objects
			ReadOnlyCollection<TimeZoneInfo> systemTimeZones = TimeZoneInfo.GetSystemTimeZones();

			//Transform to strings
			var displayTimeZones = systemTimeZones.Select(tzi => tzi.Id).OrderBy(tzis => tzis).ToList();

			foreach (string displayTimeZone in displayTimeZones)
				result.Add(displayTimeZone);

			return result;
		}
	}
}
