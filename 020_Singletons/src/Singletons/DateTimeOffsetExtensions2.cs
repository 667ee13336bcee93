using System;

namespace Singletons
{
    /// <summary>
    /// Extension methods for <see cref="DateTimeOffset"/>.
    /// </summary>
    public static class DateTimeOffsetExtensions2
    {
        /// <summary>
        /// Returns the later of the two values.
        /// </summary>
        public static DateTimeOffset Max(this DateTimeOffset first, DateTimeOffset second)
        {
            // When both values are equal, second is returned, which holds the same value.
            if (first > second)
            {
                return first;
            }
            return second;
        }
    }
}
