namespace IXLAVO.Util.Cloud
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// This class tracks moving times windows, while enabling the capture (and thereafter removal) of older events that lie outside the window.
    /// The checks for removing older events are done at a set timer interval.
    /// </summary>
    public class EventsInMovingTimeWindow
    {
        private readonly double windowWidthInSeconds;
        private readonly double checkIntervalInSeconds;
        private readonly int maxLatestEvents;
        private readonly Timer cleanupTimer;
        private readonly IDateTimeGetter dateTimeGetter;
        /// <summary>
        /// Only timestamps are stored; their enqueue order keeps them oldest first.
        /// </summary>
        private readonly Queue<DateTime> eventTimes = new Queue<DateTime>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EventsInMovingTimeWindow" /> class.
        /// </summary>
        /// <param name="timeWindowsWidthInSeconds">The width of the moving time window in seconds.</param>
        /// <param name="checkIntervalInSeconds">If greater than 0, checks for past events removal are done at an internal timer interval set by this value. If set the 'OnEventFallenOutOfTimeWindow' event will be raised for removed events.</param>
        /// <param name="onlyCaptureMaxLatestEvents">If set to greater than 0, only these many latest events are retained in total. But note that the removal of events beyond the time window might bring the total below this number (and likewise, total might increase to upto this number only between removals).</param>
        public EventsInMovingTimeWindow(IDateTimeGetter dateTimeGetter, double timeWindowsWidthInSeconds, double checkIntervalInSeconds = -1, int onlyCaptureMaxLatestEvents = -1)
        {
            this.dateTimeGetter = dateTimeGetter;
            this.windowWidthInSeconds = timeWindowsWidthInSeconds;
            this.checkIntervalInSeconds = checkIntervalInSeconds;
            this.maxLatestEvents = onlyCaptureMaxLatestEvents;
            // With no timer, expired timestamps stay until RemoveOldEvents or the cap removes
            // them, so counts can include stale failures.
            if (this.checkIntervalInSeconds > 0)
            {
                this.cleanupTimer = new Timer(this.CleanUpExpiredEvents);
                int interval = (int)(checkIntervalInSeconds * 1000);
                this.cleanupTimer.Change(interval, interval);
            }
        }

        public delegate void EventFallenOutOfTimeWindow(DateTime eventDateTime);

        public event EventFallenOutOfTimeWindow OnEventFallenOutOfTimeWindow;

        private void CleanUpExpiredEvents(object state)
        {
            lock (this.eventTimes)
            {
                // suspend processing while doing this work.
                this.cleanupTimer?.Change(int.MaxValue, int.MaxValue);

                // Now is read once per pass, so every event is judged against the same cutoff. For
                // example, with a 300 s window and now at 12:10:00, events from 12:04:59 or
                // earlier are removed.
                var now = this.dateTimeGetter.GetNow();
                while (this.eventTimes.Count > 0)
                {
                    var evt = this.eventTimes.Peek();
                    // The comparison is strict, so an event exactly the window width old is kept
                    // for this pass.
                    if ((now - evt).TotalSeconds > this.windowWidthInSeconds)
                    {
                        evt = this.eventTimes.Dequeue();
                        // The handler is invoked while the lock is held; it should not block on
                        // other users of this instance.
                        this.OnEventFallenOutOfTimeWindow?.Invoke(evt);
                    }
                    else break;
                }

                // reactivate check timer
                if (this.checkIntervalInSeconds > 0)
                {
                    int interval = (int)(this.checkIntervalInSeconds * 1000);
                    this.cleanupTimer?.Change(interval, interval);
                }
            }
        }

        /// <summary>
        /// Can be invoked to force an immediate check for any past events that fall outside the time window. (This function is asynchronously invoked by the internal timer - if any check interval set for the class).
        /// So this function needs to be called only if the event needs to get removed before the internal timer event occurs.
        /// </summary>
        public void RemoveOldEvents()
        {
            this.CleanUpExpiredEvents(null);
        }

        /// <summary>
        /// Adds a new event to the internal queue.
        /// </summary>
        public void EventOccured()
        {
            lock (this.eventTimes)
            {
                this.eventTimes.Enqueue(this.dateTimeGetter.GetNow());
                if (this.maxLatestEvents > 0)
                {
#pragma warning disable IDE0059 // Unnecessary assignment of a value
                    // The cap of maxLatestEvents is what CanTryLogin compares against, so with a
                    // cap of 5 the queue never holds more than 5 failures.
                    if (this.eventTimes.Count > this.maxLatestEvents)
                    {
                        DateTime _ = this.eventTimes.Dequeue();
                    }
#pragma warning restore IDE0059 // Unnecessary assignment of a value
                }
            }
        }

        /// <summary>
        /// Returns false if the number of events within the window has reached the "only capture max of ..." limit. So you can log false events captured within the moving window attempting retries, but can still deny login access if log of events, even after removing the ones that fell outside the window, is above limits.
        /// In other words this function :
        /// 1) checks to see if the capture of events has not reached an allowed threshold
        /// 2) ONLY If there the thresholds IS breached (but including events older than window) then it explictly removes older events that fall outside the window, and rechecks the count.
        /// VERY IMPORTANT NOTE: This function - CanTryLogin SHOULD ONLY be called before actually registering a new event, in this case a 'login failure'
        /// </summary>
        public bool CanTryLogin()
        {
            // If maxLatestEvents is 0 or negative, Count can never be below it, so this method
            // always returns false. The LoginFailuresThrottler passes its max attempts here, so
            // that value must be positive.
            if (this.eventTimes.Count < this.maxLatestEvents) return true;  // its inevitable that we only capture the max of onlyCaptureMaxLatestEvents irrespective of what time window these events are in. So if the count of events is below this, then its OK to login. WE DON'T HAVE TO RUN THROUGH THE LIST OF EVENTS AT THIS POINT ANYWAY because even depending on whether these older events are now irrelevant due to being outside the moving time window they will get removed at the next time interval, and hence allow login.
            // Expiry runs only when the cap is reached, so the cost of scanning is paid just for
            // logins at the limit.
            this.RemoveOldEvents();             // If 'onlyCaptureMaxLatestEvents' has been breached, first check if older events need removing before attempting to block to login.
            // For example, with a cap of 3 and three failures inside the window, this returns
            // false until the oldest failure ages out.
            return this.eventTimes.Count < this.maxLatestEvents;   // Yes - count might still be above limits
        }

        /// <summary>
        /// Returns true if any events are held (including those that fall outside the window but have not been removed yet).
        /// </summary>
        public bool HasEvents => this.eventTimes.Count > 0;
    }

}
