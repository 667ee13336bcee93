namespace App.Schematics
{
	using System;
	using System.Linq;

	public class TimeSpanParser
	{
		const char TimeDelimiter = ':';
		const char DaysDelimiter = '.';

		/// <summary>
		/// Returns a TimeSpan instance from the given string.
		/// The string can be represented in 3 different ways.
		/// 1. The string can be a unix timestamp in milliseconds.
		/// 2. The string can have two time spans seperated by a period.
		/// The first timespan represents days and the second ':' 
		/// delimited timespan can represent hours, minutes and seconds.
		/// </summary>
		public static TimeSpan ParseTimeSpan(string value)
		{
			// Tries the standard format first. For example, "1.02:03:04" parses directly.
			try
			{
				return TimeSpan.Parse(value);
			}
			catch (OverflowException)
			{
				//This case is thrown when the Timespan contains days.
				try
				{
					return ParseWithDays(value);
				}
				catch
				{
					return new TimeSpan(0, 0, 0);
				}

			}
			catch
			{
				// Any other parse failure gives zero, never an exception.
				return new TimeSpan(0, 0, 0);
			}
		}

		private static TimeSpan ParseWithDays(string value)
		{
			// The first part is days or a time, the second is a time or milliseconds, and an
			// optional third part adds milliseconds.
			string[] split = value.Split(new char[] { DaysDelimiter });


			if (split.Length == 1)
			{
				if (split[0].Contains(TimeDelimiter))
				{
					// Two parts are hours and minutes, as in the standard format.
					if (split[0].Count(c => c == TimeDelimiter) == 1)
						return ParseTime(split[0] + TimeDelimiter + "0");
					return ParseTime(split[0]);
				}
				else
				{
					try
					{
						// A bare number is read as milliseconds. For example, "100000000"
						// overflows as days but becomes 1.03:46:40 here.
						return TimeSpan.FromMilliseconds(Int64.Parse(split[0]));
					}
					catch
					{
						// A single part that is not a number gives zero.
						return new TimeSpan(0);
					}
				}
			}
			else
			{
				TimeSpan result;
				if (split[0].Contains(TimeDelimiter))
				{
					result = ParseTime(split[0]);
				}
				else
				{
					// Int64.Parse throws on bad input. The caller catches this and returns zero.
					result = TimeSpan.FromDays(Int64.Parse(split[0]));
				}

				if (split[1].Contains(TimeDelimiter))
				{
					var time = ParseTime(split[1]);
					// Out-of-range components add up here. For example, "1.25:00:00" becomes
					// 2.01:00:00.
					result = result.Add(time);
				}
				else
				{
					result = result.Add(TimeSpan.FromMilliseconds(Int64.Parse(split[1])));
				}

				if (split.Length > 2)
					result = result.Add(TimeSpan.FromMilliseconds(Int64.Parse(split[2])));

				return result;
			}
		}

		private static TimeSpan ParseTime(string text)
		{
			var h = 0;
			var m = 0;
			var s = 0;

			try
			{
				// Parts are read from the right: the last is seconds, then minutes, then hours.
				// "5:30" is 5 minutes 30 seconds, and parts left of hours are ignored.
				var parts = text.Split(new char[] { TimeDelimiter });
				for (int i = parts.Length - 1; i >= 0; i--)
				{
					if (i == parts.Length - 1)
						s = int.Parse(parts[i]);
					else if (i == parts.Length - 2)
						m = int.Parse(parts[i]);
					else if (i == parts.Length - 3)
						h = int.Parse(parts[i]);
				}
			}
			catch
			{
				// One bad part zeroes the whole time, not just that part.
				return new TimeSpan(0);
			}

			return new TimeSpan(h, m, s);
		}

		public static char TimeSeparator { get { return TimeDelimiter; } }

		public static char DaysSeparator { get { return DaysDelimiter; } }
	}
}
