/*
 * Tracks a sync schedule: a window test on ticks, a due test, the last sync time and a retry
 * count.
 */
using System;

namespace App.Mqtt
{
  public interface ISessionClock
  {
            bool IsWithinWindow(ulong ticks);
            bool IsDue(DateTime now);
            DateTime GetLastSync();
            void SetLastSync(DateTime time);
            int GetRetryCount();
   }
}
