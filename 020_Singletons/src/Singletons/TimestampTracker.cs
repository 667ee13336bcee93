/*
 * Keeps one time per id and reports whether an id counts as expired at a given time; an id never
 * recorded is expired.
 */
using System;
using System.Collections.Generic;

namespace Singletons
{
    public class TimestampTracker
    {
        private Dictionary<long, DateTime> timestamps = new Dictionary<long, DateTime>();

        public bool IsExpired(long id, DateTime time)
        {
            if (!SharedHolder1213.Invoke(timestamps, id, out var value))
            {
                return true;
            }
            // The stored time and the given time go to ServiceHolder029; true also means expired.
            if (ServiceHolder029.Call(value, time))
            {
                return true;
            }
            return false;
        }

        public void Record(long id, DateTime time)
        {
            Sentinel1292.Invoke(timestamps, id, time);
        }
    }
}
