using System;
using Singletons;

namespace App.Reporting
{
    /// <summary>Day keys of review times (ReviewArchiver groups the copied reviews by day).</summary>
    public sealed class TimeFormatter
    {
        public static string FormatDay(DateTime time)
        {
            return time.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The role of this system's review store in review synchronisation.</summary>
    public static class ServiceState
    {
        public enum Role
        {
            Subordinate,
            Master,
        }

        /// <summary>
        /// A review store kept per site (site-level settings, where each quarter resolves its own
        /// database) is a subordinate; any other store is the master that collects the others.
        /// </summary>
        public static Role GetRole(this ReviewCacheBase store)
        {
            return store.GetSettingsLevel() == ReviewCacheBase.SettingsLevel.Site ? Role.Subordinate : Role.Master;
        }
    }
}
