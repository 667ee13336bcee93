namespace IXLAVO.Util.Cloud
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// This class tracks moving times windows, while enabling the capture (and thereafter removal) of older events that lie outside the window.
    /// The checks for removing older events are done at a set timer interval.
    /// </summary>
    public class EventsInMovingTimeWindow<T>
    {
        private readonly double windowWidthInSeconds;
        private readonly double checkIntervalInSeconds;
        private readonly int maxLatestEvents;
        private readonly Timer cleanupTimer;
        private readonly IDateTimeGetter dateTimeGetter;
        /// <summary>
        /// Events are enqueued in time order, so the oldest is always at the head; cleanup relies
        /// on this to stop at the first event still inside the window.
        /// </summary>
        private readonly Queue<TimestampedEvent> eventTimes = new Queue<TimestampedEvent>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EventsInMovingTimeWindow{T}" /> class.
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
            // A zero or negative interval creates no timer, so old events leave only through
            // RemoveOldEvents or the max-count cap.
            if (checkIntervalInSeconds > 0)
            {
                this.cleanupTimer = new Timer(this.CleanUpExpiredEvents);
                // Seconds become milliseconds for the timer, e.g. 2.5 becomes 2500; the cast
                // truncates, so 0.0005 becomes 0.
                int interval = (int)(checkIntervalInSeconds * 1000);
                this.cleanupTimer.Change(interval, interval);
            }
        }

        public delegate void EventFallenOutOfTimeWindow(DateTime eventDateTime, T eventObject);

        public event EventFallenOutOfTimeWindow OnEventFallenOutOfTimeWindow;

        private void CleanUpExpiredEvents(object state)
        {
            lock (this.eventTimes)
            {
                // suspend processing while doing this work.
                this.cleanupTimer?.Change(int.MaxValue, int.MaxValue);

                while (this.eventTimes.Count > 0)
                {
                    var evt = this.eventTimes.Peek();
                    // The current time is read again on each loop, so the cutoff can move forward
                    // during a long pass. Only ages strictly greater than the window expire; an
                    // event exactly the window width old stays.
                    if ((this.dateTimeGetter.GetNow() - evt.DateTime).TotalSeconds > this.windowWidthInSeconds)
                    {
                        evt = this.eventTimes.Dequeue();
                        // Handlers run inside the lock, so a handler that waits on another thread
                        // touching this instance can deadlock.
                        this.OnEventFallenOutOfTimeWindow?.Invoke(evt.DateTime, evt.EventObject);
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
        public void EventOccured(T eventObject = default(T))
        {
            lock (this.eventTimes)
            {
                // Capacity is enforced after enqueueing, so the newest event is always kept and
                // the oldest is dropped. Dropped events do not raise OnEventFallenOutOfTimeWindow.
                this.eventTimes.Enqueue(new TimestampedEvent { DateTime = this.dateTimeGetter.GetNow(), EventObject = eventObject  });
                if (this.maxLatestEvents > 0)
                {
#pragma warning disable IDE0059 // Unnecessary assignment of a value
                    // Each add can push the count past the cap by at most one, so a single dequeue
                    // restores it to the cap.
                    if (this.eventTimes.Count > this.maxLatestEvents)
                    {
                      var _ = this.eventTimes.Dequeue();
                    }
#pragma warning restore IDE0059 // Unnecessary assignment of a value
                }
            }
        }

        /// <summary>
        /// Returns the number of events within the defined window (including those that have not been removed even if they fall outside the window).
        /// </summary>
        public int NumberOfEventsInWindow => this.eventTimes.Count;

        /// <summary>
        /// Event info.
        /// </summary>
        private class TimestampedEvent
        {
            public DateTime DateTime { get; set; }
            public T EventObject { get; set; }
        }
    }
}
