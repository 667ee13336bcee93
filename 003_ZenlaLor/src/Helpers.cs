/*
 * Formats values for display: the age of a timestamp as a relative phrase, a duration as a compact
 * unit string, and a byte array as a dashed string of base-35 digits. The three methods share no
 * state.
 */
using System;
using System.Text;
using System.Linq;
using System.Numerics;

namespace ZenlaLor
{
    static class Helpers
    {
        /// <summary>
        /// Measures the age against the local clock. A date in the future gives a negative day
        /// count and falls back to d.ToString(). dayDiff is truncated, so 36 hours ago gives 1 and
        /// returns "yesterday".
        /// </summary>
        internal static string GetPrettyDate(DateTime d)
        {
            TimeSpan s = DateTime.Now.Subtract(d);
            int dayDiff = (int)s.TotalDays;
            var secDiff = (int)s.TotalSeconds;
            if (dayDiff < 0)
                return d.ToString();
            if (dayDiff == 0)
            {
                if (secDiff < 60)
                    return "just now";
                if (secDiff < 120)
                    return "1 minute ago";
                // Minutes and hours are rounded down: 150 seconds gives Floor(2.5) = "2 minutes
                // ago", and 10800 seconds gives "3 hours ago".
                if (secDiff < 3600)
                    return String.Format("{0} minutes ago", Math.Floor((double)secDiff / 60));
                if (secDiff < 7200)
                    return "1 hour ago";
                return String.Format("{0} hours ago", Math.Floor((double)secDiff / 3600));
            }
            if (dayDiff == 1)
                return "yesterday";
            if (dayDiff < 7)
                return String.Format("{0} days ago", dayDiff);
            // Weeks and months are rounded up: 10 days gives Ceiling(10/7) = "2 weeks ago", and 90
            // days gives Ceiling(90/30.4) = "3 months ago".
            if (dayDiff < 60)
                return String.Format("{0} weeks ago", Math.Ceiling((double)dayDiff / 7));
            return String.Format("{0} months ago", Math.Ceiling((double)dayDiff / 30.4));
        }

        /// <summary>
        /// Each part is appended with a trailing space. For example, 1 h 30 min 5 s has TotalHours
        /// 1.5, so it yields "1 h 30 min 5 s ". Anything up to one minute takes the else branch, so
        /// 42.25 s yields "42.250 s ".
        /// </summary>
        internal static string FormatTimeSpan(TimeSpan timeSpan)
        {
            StringBuilder result = new StringBuilder();
            if (timeSpan.Days > 0)
            {
                result.AppendFormat("{0} d ", timeSpan.Days);
            }
            if (timeSpan.TotalHours > 1)
            {
                result.AppendFormat("{0} h ", timeSpan.Hours);
            }
            if (timeSpan.TotalMinutes > 1)
            {
                result.AppendFormat("{0} min ", timeSpan.Minutes);
                if (timeSpan.Seconds > 0)
                {
                    result.AppendFormat("{0} s ", timeSpan.Seconds);
                }
            }
            else
            {
                result.AppendFormat("{0}.{1:000} s ", timeSpan.Seconds, timeSpan.Milliseconds);
            }
            return result.ToString();
        }

        /// <summary>
        /// Treats the bytes as one unsigned big-endian number and writes it in base 35 using
        /// digitMap, most significant digit first. For {0x00, 0x23} the value is 35: 35 % 35 = 0
        /// gives '1', the quotient 1 gives '2', and the result is "21". Zero or empty input yields
        /// an empty string.
        /// </summary>
        internal static string FormatBytesAsProductKey(byte[] data)
        {
            try
            {
                const string digitMap = "123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

                // BigInteger reads bytes little-endian, so the array is reversed. The extra
                // trailing zero byte keeps the number non-negative when the top bit is set.
                var bi2 = new BigInteger(data.Reverse().Concat(new byte[] { 0 }).ToArray());
                var sb = new StringBuilder();
                int segmentCount = 0;
                while (bi2 > 0)
                {
                    BigInteger rem = bi2 % digitMap.Length;
                    bi2 -= rem;
                    bi2 /= digitMap.Length;

                    sb.Insert(0, digitMap[(int)rem]);
                    // Puts a dash after every fifth digit, but only while more digits remain, so
                    // the result never starts with a dash.
                    if (((segmentCount++ % 5) == 4) && (bi2 > 0))
                    {
                        sb.Insert(0, "-");
                    }
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                // Any failure, such as null input, returns a hex dump prefixed with "Raw" instead
                // of throwing.
                return string.Format("Raw {0}",data==null?"null":BitConverter.ToString(data));
            }
        }
    }
}
