/*
 * Waits under the given lock until a condition holds or the timeout in milliseconds passes;
 * Monitor.Wait releases the lock, so another thread can Pulse syncRoot to force an early recheck.
 */
using System;
using System.Threading;

namespace Utilities
{
	public static class WaitHelper
	{
		public static bool WaitUntil(object syncRoot, int timeout, Func<bool> condition)
		{
			lock (syncRoot)
			{
				TickTime deadline = TickTime.Add(TickTime.Now, TimeSpan.FromMilliseconds(timeout));
				while (TickTime.IsLaterThan(deadline, TickTime.Now))
				{
					if (condition())
						return true;

					TimeSpan remaining = TickTime.Subtract(deadline, TickTime.Now);
					int remainingMilliseconds = (int)remaining.TotalMilliseconds;
					if (remainingMilliseconds > 0)
						Monitor.Wait(syncRoot, remainingMilliseconds);
				}

				// After the deadline the condition gets one last check.
				return condition();
			}
		}
	}
}
