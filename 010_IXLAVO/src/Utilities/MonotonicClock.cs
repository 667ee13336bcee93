using System.Threading;


namespace Utilities
{
    /// <summary>
    /// A time manager.
    /// </summary>


    public class MonotonicClock
    {


        public MonotonicClock()
        {}


        private static long lastTicks = 0;


        public static ICounter tickSource = new SystemTickSource();


        /// <summary>
        /// Extends the 32-bit counter to 64 bits. The upper half counts wraps and the lower half
        /// holds the last raw value. For example, stored 0x1_FFFFFFF0 and raw 0x10 give
        /// 0x2_00000010. A wrap is detected only if this is read at least once per 2^32 ticks.
        /// </summary>
        public static long MonotonicTicks
        {
            get
            {
                // Read old values
                var stored = Interlocked.Read(ref lastTicks);
                uint upper = (uint)((stored >> 32) & 0xFFFFFFFF), lower = (uint)(stored & 0xFFFFFFFF);


                // The cast to uint reinterprets a negative int as a value above 2^31, keeping the
                // range continuous.
                uint current32 = (uint)tickSource.NextValue();


                // If this call returns the same value, there is no new time to compute
                if (current32 == lower)
                    return stored;


                long current;
                if (current32 > lower)
                    current = (long)upper << 32 | current32;
                else // tickCount wrapped
                    current = ((long)upper + 1) << 32 | current32;


                var suspect = Interlocked.CompareExchange(ref lastTicks, current, stored);
                if (suspect != stored)
                    return MonotonicTicks;

                // If another call saved a value first, the read is repeated so that
                // the result is extended from the latest saved value
                return current;
            }
        }
    }
}
