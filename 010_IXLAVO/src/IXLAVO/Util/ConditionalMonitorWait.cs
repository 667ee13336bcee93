 using System;
using System.Threading;

namespace IXLAVO.Util
{
	/// <summary>
	/// Provides a way to wait on a condition in a System.Threading.Monitor with a timeout.
	/// </summary>
	public static class ConditionalMonitorWait
	{
		/// <summary>
		/// Waits on a condition until it is true or a timeout
		/// </summary>
		/// <param name="oSyncObject">object to synchronize the wait on</param>
		/// <param name="nTimeoutMs">number of milliseconds to wait for the event to return true before this function returns</param>
		/// <param name="condition">a function that returns true if the wait condition has changed</param>
		/// <returns>true if the wait condition happened before the timeout</returns>
		/// <note>You will see the term "monitor" used here and in the platform.  A monitor provides some lower-level 
		/// primitives to get exclusive access via a lock and to allow you to wait for a condition to change.</note>
		public static bool WaitOnCondition(object oSyncObject, int nTimeoutMs, Func<bool> condition)
		{
			lock (oSyncObject)
			{
				// The deadline is fixed once, before the loop, so repeated wakeups never extend
				// the total wait.
				Tick timeout = Tick.Now + TimeSpan.FromMilliseconds(nTimeoutMs);

				while (timeout > Tick.Now)
				{
					if (condition())
						return true;

					// Monitor.Wait releases the lock while waiting, so condition() is always
					// evaluated while holding the lock. A pulse wakes it early to re-check the
					// condition.
					TimeSpan diff = timeout - Tick.Now;
					int timeoutRemainingMs = (int)diff.TotalMilliseconds;
					// The int cast can truncate to 0 just before the deadline, and Wait(0) would
					// only yield, so the loop re-checks the deadline instead.
					if (timeoutRemainingMs > 0)
						Monitor.Wait(oSyncObject, timeoutRemainingMs);
				}

				// potential race.  See if condition now holds
				return condition();
			}
		}
	}
}
