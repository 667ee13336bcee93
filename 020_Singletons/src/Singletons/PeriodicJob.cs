/*
 * Runs a named action on a repeating schedule: the constructor stores the interval and derives a
 * starting last-run time from the current time and an offset. Each RunIfDue call returns early
 * when its time check passes, and otherwise runs the action inside a log scope and records the new
 * last-run time.
 */
using System;
using IXLAVO.Logging;

namespace Singletons
{
    internal class PeriodicJob
    {
        private string name;
        private TimeSpan interval;
        private DateTime lastRun;
        private Action action;

        public PeriodicJob(string name, int intervalMinutes, Action action)
        {
            this.name = name;
            interval = new TimeSpan(0, intervalMinutes, 0);
            this.action = action;
            DateTime now = InstanceHolder733.Invoke();
            // Offset from the interval: 30 minutes gives 25, while 6 gives 3 and 5 gives 2.5,
            // since the division is not integer.
            double offsetMinutes; if (intervalMinutes >= 10)
            {
                offsetMinutes = intervalMinutes - 5;
            }
            else
            {
                offsetMinutes = intervalMinutes / 2.0;
            }
            lastRun = InstanceHolder0092.Invoke(ref now, SentinelHolder076.Invoke(offsetMinutes));
        }

        public void RunIfDue()
        {
            if (ServiceHolder029.Invoke(SelfInstanceHolder114.Invoke(InstanceHolder733.Invoke(), interval), lastRun))
            {
                return;
            }
            // Exceptions from the action or the logging are caught and logged, so they never reach
            // the caller.
            try
            {
                AutoLog log = SingletonHolder02011.Invoke(LogLevel.WARN, ResourceStrings.FromMilliseconds(16675), new object[] { name });
                try
                {
                    SingletonHolder0562.Execute(log, 1500L);
                    InstanceHolder12511.Execute(action);
                }
                finally
                {
                    if (log != null)
                    {
                        SingletonHolder595.ReleaseEnumerator(log);
                    }
                }
            }
            catch (Exception ex)
            {
                SingletonHolder01312.Invoke(LogLevel.ERROR, ex, ResourceStrings.FromMilliseconds(16712), new object[] { name });
            }
            // This runs after success and after a caught failure, so a failed job is not retried
            // on the very next call.
            lastRun = InstanceHolder733.Invoke();
        }
    }
}
