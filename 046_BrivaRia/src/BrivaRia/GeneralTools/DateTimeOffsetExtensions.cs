using System;
using System.Globalization;

namespace BrivaRia.GeneralTools
{

	public static class DateTimeOffsetExtensions
	{
		// IMPORTANT NOTE: Variables passed in as DateTimeOffset get an implicit Local offset!
		//  So if we pass in a UTC DateTime, we should cast it to DateTimeOffset first.
		//  That way, we'll know that the original time is UTC, and the local offset is local.
		//  Then when "ConvertTime(dt, tzInfo)" is called, it knows exactly the math required.

		public static string GetTimeZonedString(this DateTimeOffset dateTime, string strTimeZoneId, string strFormatString)
		{
			DateTimeOffset convertedDate = dateTime.Convert(strTimeZoneId);
			return convertedDate.ToString(strFormatString, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string GetTimeZonedString(this DateTimeOffset dateTime, int offsetMinutes, string strFormatString)
		{
			DateTimeOffset convertedDate = dateTime.Convert(offsetMinutes);
			return convertedDate.ToString(strFormatString, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static DateTimeOffset Convert(this DateTimeOffset dateTime, string strTimeZoneId)
		{
			// FindSystemTimeZoneById throws for an id unknown on this system.
			return TimeZoneInfo.ConvertTime(dateTime, TimeZoneInfo.FindSystemTimeZoneById(strTimeZoneId));
		}

		public static DateTimeOffset Convert(this DateTimeOffset dateTime, int offsetMinutes)
		{
			// ToOffset keeps the instant and changes only the displayed offset, e.g. 12:00+00:00
			// at 120 minutes becomes 14:00+02:00.
			return dateTime.ToOffset(new TimeSpan(0, offsetMinutes, 0));
		}

		public static string GetTodayOrientedString(this DateTimeOffset dateTime, bool bShowToday, int timezoneOffsetMinutes)
		{
			string strResult = null;
			// Days are counted between the date now and the date of dateTime, both taken in the
			// offset passed in, so the label matches the time shown.
			// Positive means past: yesterday gives 1, tomorrow -1.
			int iDate = (int)(DateTimeOffset.Now.Convert(timezoneOffsetMinutes).Date - dateTime.Convert(timezoneOffsetMinutes).Date).TotalDays;
			if (iDate < -1)
			{
				// Future dates beyond tomorrow show only a day count, e.g. -3 gives "In 3 days".
				strResult = "In " + ((-iDate).ToString()) + " days";
			}
			else if (iDate == -1)
			{
				strResult = GetTimeZonedString(dateTime, timezoneOffsetMinutes, "h:mm") + " Tomorrow";
			}
			else if (iDate == 0)
			{
				strResult = GetTimeZonedString(dateTime, timezoneOffsetMinutes, "h:mm") + (bShowToday ? " Today" : "");
			}
			else if (iDate == 1)
			{
				strResult = GetTimeZonedString(dateTime, timezoneOffsetMinutes, "h:mm") + " Yesterday";
			}
			else if (iDate < 7)
			{
				// Past dates of 2 to 6 days show only the count; 7 or more fall through to the
				// full date.
				strResult = (iDate).ToString() + " days ago";
			}
			else
			{
				strResult = GetTimeZonedString(dateTime, timezoneOffsetMinutes, "M/d/yy h:mm");
			}

			return strResult;
		}

		public static string GetTodayOrientedString(this DateTimeOffset dateTime, bool bShowToday, string strTimezoneId)
		{
			string strResult = null;
			// Same day count as the offset overload, taken from the dates converted to the
			// requested zone.
			int iDate = (int)(DateTimeOffset.Now.Convert(strTimezoneId).Date - dateTime.Convert(strTimezoneId).Date).TotalDays;
			if (iDate < -1)
			{
				strResult = "In " + ((-iDate).ToString()) + " days";
			}
			else if (iDate == -1)
			{
				strResult = GetTimeZonedString(dateTime, strTimezoneId, "h:mm") + " Tomorrow";
			}
			else if (iDate == 0)
			{
				strResult = GetTimeZonedString(dateTime, strTimezoneId, "h:mm") + (bShowToday ? " Today" : "");
			}
			else if (iDate == 1)
			{
				strResult = GetTimeZonedString(dateTime, strTimezoneId, "h:mm") + " Yesterday";
			}
			else if (iDate < 7)
			{
				strResult = (iDate).ToString() + " days ago";
			}
			else
			{
				strResult = GetTimeZonedString(dateTime, strTimezoneId, "M/d/yy h:mm");
			}

			return strResult;
		}

	}



}
