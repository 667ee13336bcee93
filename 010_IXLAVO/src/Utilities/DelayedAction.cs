/*
 * Runs a supplied action at most once per interval and merges calls that arrive while waiting into
 * a single pending action, which a one-shot timer runs later. Trigger runs the action at once on
 * the caller's thread when it is free to do so; otherwise it stores the action and arms the timer.
 * TriggerWithMaxWait keeps postponing, but only up to a maximum wait. Shared state is guarded by
 * syncRoot, while actions run outside it.
 */
using System;
using System.Threading;
using IXLAVO.Logging;
namespace Utilities
{
    public class DelayedAction : IDisposable
{
        private Timer timer;
        private Action pendingAction;
        private TimeSpan interval;
        private TimeSpan retriggerDelay;
        private bool isRunning;
        private bool isDisposed;
        private TickTime lastRun = TickTime.Zero;
        /// <summary>
        /// Zero means no postponement since the action last ran; TriggerWithMaxWait measures its
        /// maximum wait from this value.
        /// </summary>
        private TickTime firstRetrigger = TickTime.Zero;
        private object syncRoot = new object ( );


        public DelayedAction(TimeSpan interval)
        { timer = new Timer(OnTimer);
            this.interval = interval;
            retriggerDelay = interval; }

        public DelayedAction(TimeSpan interval, TimeSpan retriggerDelay) : this(interval)
        { this.retriggerDelay = retriggerDelay; }

        public void Trigger(Action action, bool deferred = false)
        { var now = TickTime.Now;


            lock (syncRoot)
            {
                // The timer is already armed for the earlier pending action, so the newer action
                // replaces it and only the latest one runs.
                if (pendingAction != null)
                { pendingAction = action; return; }


                if (isRunning
                || TickTime.IsLaterThan(TickTime.Add(lastRun, interval), now)
                || deferred)
                {
                    pendingAction = action;
                        // The due time is whatever remains of the interval, clamped at 0; for
                        // example, lastRun 1000, an interval of 500 ms and now 1200 give 300 ms.
                        var changed = timer.Change((long)Math.Max(0.0, TickTime.Subtract(TickTime.Add(lastRun, interval), now).TotalMilliseconds), -1);
                    return;
                }


                lastRun = now;
                firstRetrigger = TickTime.Zero;
                isRunning = true;
            }


            // Run action out of lock
            RunAction(action);
        }


        public void TriggerWithMaxWait(Action action, uint maxWaitMs = 60000u)
        { 
            lock (syncRoot)
            {
                pendingAction = action;


                // First postponement since the action last ran
                if (TickTime.IsEqual(firstRetrigger, TickTime.Zero))
                    firstRetrigger = TickTime.Now;
                // Additional calls to reset timeout
                else
                {
                    // Maximum wait exceeded; keep the current schedule
                    if (TickTime.IsEarlierThan(TickTime.Add(firstRetrigger, TimeSpan.FromMilliseconds(maxWaitMs)), TickTime.Now))
                        return;
                }


                // Each accepted call moves the run to the full retrigger delay from now, so a
                // steady stream of calls keeps postponing it.
                var changed = timer.Change((long)retriggerDelay.TotalMilliseconds, -1);


                return;
            }
        }


        public void Cancel()
        { 
            lock (syncRoot) pendingAction = null;
        }


        void OnTimer(object state)
        { 
            Action action;


            lock (syncRoot)
            {
                // Dispose sets the timer to null, so a callback that fires afterwards does
                // nothing.
                if (timer == null)
                    return;


                if (isRunning)
                { 
                    // The action is still executing, so check again one interval later instead of
                    // running concurrently; the pending action is kept.
                    var changed = timer.Change((long)interval.TotalMilliseconds, -1);
                    return;
                }


                action = pendingAction;
                pendingAction = null;


                lastRun = TickTime.Now;
                firstRetrigger = TickTime.Zero;
                isRunning = true;
            }


            // Run action out of lock
            RunAction(action);
        }


        void RunAction(Action action)
        {
            try
            {
                if (!isDisposed)
                    action?.Invoke();
            }
            catch (Exception ex)
            {
                if (!isDisposed)
                {
                    string name = action?.Method?.Name ?? "null";
                    Log.WriteException(LogLevel.Warning, ex, "Timeout occured (had to wait {0} ms) on {1}", (int)interval.TotalMilliseconds, name);
                }
            }
            finally
            {
                // Cleared under the lock in every case, including when the action throws, so later
                // triggers are no longer deferred.
                lock (syncRoot) isRunning = false;
            }
        }
        #region IDisposable Members
        /// <summary>
        /// Dispose of this object's resources.
        /// </summary>
        public void Dispose() {
            isDisposed = true;


            lock (syncRoot)
            {
                timer?.Dispose();
                timer = null;
                pendingAction = null;
            }
        }


        #endregion
}
}
