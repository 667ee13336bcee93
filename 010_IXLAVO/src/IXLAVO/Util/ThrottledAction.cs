/*
 * Limits how often actions run, using a single one-shot Timer. Debounce runs the action at once on
 * the caller's thread when no run happened within the threshold. Otherwise it keeps only the
 * newest pending action and arms the timer for the rest of the interval. DebounceWithNagles keeps
 * pushing the timer back while calls continue, up to a maximum hold-up. _inDelay marks a run in
 * progress, and the timer callback re-arms rather than overlapping with it.
 */
using System;
using System.Threading;
using IXLAVO.Logging;

namespace IXLAVO.Util
{
    public class ThrottledAction : IDisposable
    {
        private Timer threadNotifyTimer;
        private TimeSpan _maximumDelay;
        private TimeSpan _naglesMaximumDelay;
        private bool _timerShutdown;
        private Tick _lastRun;
        private Tick _nagleStart;
        private bool _inDelay;
        private object _lock;
        private Action _deferredAction;
        public ThrottledAction(TimeSpan threshold)
        {
            this._lock = new object();
            // This constructor creates the timer disabled; it only fires after Change arms it.
            this.threadNotifyTimer = new Timer(new TimerCallback(this.timerCallback));
            this._lastRun = Tick.MinVal;
            this._nagleStart = Tick.MinVal;
            this._maximumDelay = threshold;
            this._naglesMaximumDelay = threshold;
        }

        public ThrottledAction(TimeSpan threshold, TimeSpan naglesThreshold)
            : this(threshold)
        {
            this._naglesMaximumDelay = naglesThreshold;
        }

        public void Debounce(Action action, bool alwaysRunOnTimerThread = false)
        {
            Tick now = Tick.Now;
            lock (this._lock)
            {
                // A pending action is replaced so that only the latest one runs. The timer already
                // armed for it is left as it is.
                if (this._deferredAction != null)
                {
                    this._deferredAction = action;
                    return;
                }

                if (this._inDelay || this._lastRun + this._maximumDelay > now || alwaysRunOnTimerThread)
                {
                    this._deferredAction = action;
                    Timer threadNotifyTimer = this.threadNotifyTimer;
                    // The due time is the rest of the interval. For example, with a 500 ms
                    // threshold and the last run 200 ms ago, the timer fires in 300 ms. An
                    // interval that has already elapsed gives a negative value, which is clamped
                    // to 0.
                    TimeSpan timeSpan = this._lastRun + this._maximumDelay - now;
                    long dueTime = (long) Math.Max(0.0, timeSpan.TotalMilliseconds);
                    threadNotifyTimer.Change(dueTime, -1L);
                    return;
                }

                this._lastRun = now;
                this._nagleStart = Tick.MinVal;
                // _inDelay is set under the lock before the action runs outside it, so concurrent
                // calls defer instead of running in parallel.
                this._inDelay = true;
            }

            this.RunAction(action);
        }

        public void DebounceWithNagles(Action action, uint maximumNagelHoldupMS = 60000)
        {
            lock (this._lock)
            {
                this._deferredAction = action;
                // The hold-up window starts at the first call after a run. Each later call within
                // the window pushes the timer back by the Nagle delay. Once the window exceeds
                // maximumNagelHoldupMS, calls only replace the action, so the armed timer fires.
                // For example, with a 1000 ms delay and calls every 500 ms, the action runs about
                // 60 seconds after the first call.
                if (this._nagleStart == Tick.MinVal)
                    this._nagleStart = Tick.Now;
                else if (this._nagleStart + TimeSpan.FromMilliseconds(maximumNagelHoldupMS) < Tick.Now)
                    return;
                this.threadNotifyTimer.Change((long) this._naglesMaximumDelay.TotalMilliseconds, -1L);
            }
        }

        public void Cancel()
        {
            lock (this._lock)
                this._deferredAction = null;
        }

        private void timerCallback(object state)
        {
            Action action;
            lock (this._lock)
            {
                // A null timer means Dispose has run, so nothing is executed.
                if (this.threadNotifyTimer == null)
                    return;
                if (this._inDelay)
                {
                    // While an action is still running, the pending action is kept and the timer
                    // is re-armed for a full interval.
                    this.threadNotifyTimer.Change((long) this._maximumDelay.TotalMilliseconds, -1L);
                    return;
                }

                // The action may be null after Cancel; RunAction then does nothing but clear
                // _inDelay.
                action = this._deferredAction;
                this._deferredAction = null;
                this._lastRun = Tick.Now;
                this._nagleStart = Tick.MinVal;
                this._inDelay = true;
            }

            this.RunAction(action);
        }

        private void RunAction(Action a)
        {
            try
            {
                // After Dispose sets _timerShutdown, actions are skipped and their exceptions are
                // not logged.
                if (!this._timerShutdown)
                {
                    Action action = a;
                    if (action == null)
                        return;
                    action();
                }
            }
            catch (Exception ex)
            {
                if (!this._timerShutdown)
                {
                    string str = a?.Method?.Name ?? StringLookup.Strings.Get(15764);
                    Log.WriteException(LogLevel.Warning, ex, StringLookup.Strings.Get(15767), (object) (int) this._maximumDelay.TotalMilliseconds, (object) str);
                }
            }
            finally
            {
                // _inDelay is cleared even when the action throws, so later timer callbacks can
                // run deferred actions.
                lock (this._lock)
                    this._inDelay = false;
            }
        }

        public void Dispose()
        {
            // The flag is set before taking the lock so that a running action sees shutdown at
            // once.
            this._timerShutdown = true;
            lock (this._lock)
            {
                this.threadNotifyTimer?.Dispose();
                this.threadNotifyTimer = (Timer) null;
                this._deferredAction = null;
            }
        }
    }
}
