/*
 * Represents a point in time as a 64-bit count of milliseconds on the MonotonicClock scale. Static
 * helpers shift a point by a TimeSpan, take differences, and compare two points by their raw
 * counts; Now reads MonotonicClock.MonotonicTicks.
 */
using System;
namespace Utilities
{
    public struct TickTime : IComparable
{
        private readonly long ticks;


        public TickTime(long ticks)
            => this.ticks = ticks;


        /// <summary>
        /// Zero also serves as "unset" in DelayedAction, which tests for it with IsEqual.
        /// </summary>
        public static TickTime Zero = new TickTime(0);
        public static TickTime MaxValue = new TickTime(9223372036854775807);
        public static TickTime Now
        { get { return new TickTime(MonotonicClock.MonotonicTicks); } }


        public static TickTime Subtract(TickTime left, TimeSpan right)
            => new TickTime(left.TickCount - (long)right.TotalMilliseconds);


        /// <summary>
        /// The raw difference is read as milliseconds; for example, 1500 minus 1200 gives 300 ms.
        /// </summary>
        public static TimeSpan Subtract(TickTime left, TickTime right)
            => TimeSpan.FromMilliseconds(left.TickCount - right.TickCount);


        /// <summary>
        /// Truncates to whole milliseconds like Subtract, so adding 500.7 ms to 1000 gives 1500.
        /// </summary>
        public static TickTime Add(TickTime left, TimeSpan right)
            => new TickTime(left.TickCount + (long)right.TotalMilliseconds);


        public static TimeSpan Add(TickTime left, TickTime right)
            => TimeSpan.FromMilliseconds(left.TickCount + right.TickCount);


        public static bool IsEqual(TickTime left, TickTime right)
            => left.TickCount == right.TickCount;


        public static bool IsNotEqual(TickTime left, TickTime right)
            => left.TickCount != right.TickCount;


        public static bool IsEarlierThan(TickTime left, TickTime right)
            => left.TickCount < right.TickCount;


        public static bool IsLaterThan(TickTime left, TickTime right)
            => left.TickCount > right.TickCount;


        public static bool IsNotLaterThan(TickTime left, TickTime right)
            => left.TickCount <= right.TickCount;


        public static bool IsNotEarlierThan(TickTime left, TickTime right)
            => left.TickCount >= right.TickCount;


        public readonly long TickCount => ticks;


        public override int GetHashCode()
            => TickCount.GetHashCode();


        public override bool Equals(object obj)
        {
            // Null and objects of other types are never equal; otherwise only the raw counts
            // decide.
            if (obj == null || !(obj is TickTime))
                return false;


            long count = TickCount;
            return count.Equals(((TickTime)obj).TickCount);
        }


        /// <summary>
        /// Null sorts before any TickTime, so 1 is returned; any other non-TickTime argument
        /// throws.
        /// </summary>
        public int CompareTo(object value)
        {
            // If value is not a time, throw an exception.
            if (value == null)
                return 1;
            if (!(value is TickTime))
                throw new System.ArgumentException("Argument must be TickRate");
            return CompareToTick((TickTime)value);
        }


        /// <summary>
        /// Returns 1, -1 or 0 from the raw counts alone.
        /// </summary>
        public int CompareToTick(TickTime other)
        {
            if (TickCount > other.TickCount)
                return 1;
            if (TickCount < other.TickCount)
                return -1;
            return 0;
        }
}
}
