/*
 * Counter that returns Environment.TickCount, a wrapping 32-bit millisecond count, to
 * MonotonicClock.
 */
using System;


namespace Utilities
{
    class SystemTickSource : ICounter
    {
        public SystemTickSource()
        { }


        public int NextValue()
            => Environment.TickCount;
    }
}
