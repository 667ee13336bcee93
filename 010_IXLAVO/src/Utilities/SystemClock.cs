namespace Utilities
{
    using System;

    /// <summary>
    /// This is the default date time provider
    /// </summary>
    public class SystemClock : ITimeSource
    {
        /// <summary>
        /// Current local time
        /// </summary>
        /// <returns>date time</returns>
        public DateTime Now()
        {
            // Local time follows the machine's time zone, so it can repeat or skip an hour at
            // daylight-saving changes.
            return DateTime.Now;
        }

        /// <summary>
        /// Now UTC
        /// </summary>
        /// <returns>date time</returns>
        public DateTime UtcNow()
        {
            // Unaffected by time zone and daylight-saving changes.
            return DateTime.UtcNow;
        }
    }
}
