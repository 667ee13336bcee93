namespace IXLAVO.Util.Cloud
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// This class tracks the failed login attempts for anyone and enables a check if login should be allowed or not, using a 'CanTryLogin' function that returns a 'LoginFailuresThrottlerCheckResult' with a 'CanLogin' property.
    /// </summary>
    public class LoginFailuresThrottler
    {
        private readonly double movingWindowsWidthInMins;
        private readonly int maxAllowedFailedAttemptsInWindow;
        private readonly int removeOldEventsIntervalInSecsInThousands;
        private readonly Timer timer;
        private readonly IDateTimeGetter dateTimeGetter;
        private readonly Dictionary<string, EventsInMovingTimeWindow> eventsInWindows = new Dictionary<string, EventsInMovingTimeWindow>();

        /// <param name="movingWindowsWidthInMins">The width of the moving time window in minutes.</param>
        /// <param name="maxAllowedFailedAttemptsInWindow">Only these many of these latest events are retained in total for the time window. But note that the removal of events beyond the time window might bring the total below this number (and likewise, total might increase to upto this number only between removals</param>
        /// <param name="removeOldEventsIntervalInSecs">A timer ticks every 'removeOldEventsIntervalInSecs' seconds. At tick removes old events that are outside the time window.</param>
        public LoginFailuresThrottler(IDateTimeGetter dateTimeGetter, double movingWindowsWidthInMins, int maxAllowedFailedAttemptsInWindow, int removeOldEventsIntervalInSecs)
        {
            this.dateTimeGetter = dateTimeGetter;
            this.movingWindowsWidthInMins = movingWindowsWidthInMins;
            this.maxAllowedFailedAttemptsInWindow = maxAllowedFailedAttemptsInWindow;
            // Seconds become milliseconds, e.g. 30 becomes 30000; a value of 0 or less disables
            // the timer.
            this.removeOldEventsIntervalInSecsInThousands = removeOldEventsIntervalInSecs * 1000;
            if (this.removeOldEventsIntervalInSecsInThousands > 0)
            {
                this.timer = new Timer(this.TimerTick);
                int interval = this.removeOldEventsIntervalInSecsInThousands;
                this.timer.Change(interval, interval);
            }
        }

        public LoginFailuresThrottlerCheckResult CanTryLogin(string loginId)
        {
            // Null is returned here, not a result, so callers must handle null as well as
            // CanLogin.
            if (string.IsNullOrEmpty(loginId)) return null;
            // With no timer, every check runs a full sweep of all logins instead, which costs time
            // in proportion to how many logins are tracked.
            if (this.timer == null) this.TimerTick(null);

            var ret = new LoginFailuresThrottlerCheckResult
            {
                MaxFailedAttemps = this.maxAllowedFailedAttemptsInWindow,
                MovingWindowsWidthInMins = (int)this.movingWindowsWidthInMins
            };
            EventsInMovingTimeWindow windows = null;
            lock (this.eventsInWindows)
            {
                this.eventsInWindows.TryGetValue(loginId, out windows);
            }
            // A login with no recorded failures is always allowed.
            ret.CanLogin = windows == null || windows.CanTryLogin();
            return ret;
        }

        public void LoginFailed(string loginId)
        {
            // Blank or whitespace logins are ignored here, but CanTryLogin accepts whitespace ids.
            if (string.IsNullOrWhiteSpace(loginId)) return;
            EventsInMovingTimeWindow events = null;
            lock (this.eventsInWindows)
            {
                this.eventsInWindows.TryGetValue(loginId, out events);
                if (events == null)
                {
                    // Minutes become seconds for the window. Passing -1 gives each login no timer
                    // of its own, so expiry comes from TimerTick or from CanTryLogin at the cap.
                    events = new EventsInMovingTimeWindow(this.dateTimeGetter, this.movingWindowsWidthInMins * 60, -1, this.maxAllowedFailedAttemptsInWindow);
                    this.eventsInWindows.Add(loginId, events);
                }
            }
            // The failure is recorded outside the dictionary lock; the window's own lock guards
            // the queue.
            events.EventOccured();
        }

        private void TimerTick(object state)
        {
            lock (this.eventsInWindows)
            {
                this.timer?.Change(int.MaxValue, int.MaxValue);
                // The entries are copied with ToList so that entries can be removed while
                // iterating.
                foreach (var ev in this.eventsInWindows.ToList())
                {
                    ev.Value.RemoveOldEvents();
                    if (!ev.Value.HasEvents)
                    {
                        // Logins left with no failures are dropped, so the dictionary holds only
                        // logins that have recent failures.
                        this.eventsInWindows.Remove(ev.Key);
                    }
                }
                this.timer?.Change(this.removeOldEventsIntervalInSecsInThousands, this.removeOldEventsIntervalInSecsInThousands);
            }
        }
    }

    public class LoginFailuresThrottlerCheckResult
    {
        public bool CanLogin { get; set; }
        public int MaxFailedAttemps { get; set; }
        public int MovingWindowsWidthInMins { get; set; }
    }
}
