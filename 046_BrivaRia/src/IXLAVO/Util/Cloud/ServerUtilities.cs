/*
 * Supplies a system-clock IDateTimeGetter and a day-stamped Web API password scheme.
 * GenerateWebApiPassword hashes a shared secret joined to the current UTC date.
 * CheckWebApiPassword recomputes that hash for today, yesterday and tomorrow, so both sides need
 * the same secret.
 */
using BrivaRia.GeneralTools;

using System;
using System.Globalization;

using Microsoft.Azure.Cosmos;

namespace IXLAVO.Util.Cloud
{
    public class RealDateTimeGetter : IDateTimeGetter
    {
        public RealDateTimeGetter() { }

        public DateTime GetNow() { return DateTime.Now; }

        public DateTime GetUtcNow() { return DateTime.UtcNow; }
    }

    public static class WebApiPasswordHelper
    {
        public static bool CheckWebApiPassword(string strWebApiPassword, string hashedPassword)
        {
            // Taking .Date drops the time of day, so every call within one UTC day appends the
            // same ten-character yyyy-MM-dd suffix.
            DateTimeOffset today = DateTimeOffset.UtcNow.Date;

            // Check using today's date
            if (Sha256Hash.HashAsString(strWebApiPassword + today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)) == hashedPassword) return true;

            // Check using YESTERDAY'S date
            if (Sha256Hash.HashAsString(strWebApiPassword + today.AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)) == hashedPassword) return true;

            // Check using tomorrow's date
            if (Sha256Hash.HashAsString(strWebApiPassword + today.AddDays(1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)) == hashedPassword) return true;

            // Reached only when none of the three days matches, so a hash made on UTC day D passes
            // checks run on D-1, D or D+1.
            return false;
        }

        /// <summary>
        /// The date format and invariant culture must match CheckWebApiPassword exactly, or the
        /// recomputed hash will differ.
        /// </summary>
        public static string GenerateWebApiPassword(string strWebApiPassword)
        {
            // Use today's date
            return Sha256Hash.HashAsString(strWebApiPassword + DateTimeOffset.UtcNow.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }
    }
}
