/*
 * Wraps a System.Threading.Timer so the callback never runs twice at once and can follow two
 * schedules together: a repeating time from the period and a one-off due time. Public methods
 * change those deadlines under one lock and, when the callback is idle, call UpdateTimer, which
 * arms the underlying timer once for the earlier deadline. TriggeredOnTimerSystem marks the timer
 * running, calls the callback outside the lock, then recomputes the repeat time and rearms.
 * Changes made during a run take effect only at that rearm.
 */
using IXLAVO.Logging;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace IXLAVO.Util
{
    public class NonReEntrantTimer : IDisposable
    {
        private int m_period;
        private System.Threading.Timer m_timer;
        private TimerCallback m_callback;
        private bool m_running = false;
        /// <summary>
        /// Tick.MaxVal in either deadline means no such run is pending; with both at MaxVal the
        /// underlying timer is disarmed.
        /// </summary>
        private Tick m_nextStartRepeatTime = Tick.MaxVal;
        private Tick m_restartOneTimeTime = Tick.MaxVal;
        private Object m_lock = new Object();
        public long m_expectedDurationMS = 500;
        private string m_name = "";

        /// <summary>
        /// The underlying timer starts disarmed and ChangePeriod arms it, so with the default
        /// Infinite period nothing runs until a due time or period is set.
        /// </summary>
        public NonReEntrantTimer(TimerCallback callback, string name, object state = null, int period = Timeout.Infinite)
        {
            m_name = name;
            m_callback = callback;
            m_timer = new System.Threading.Timer(TriggeredOnTimerSystem, state, -1, -1);
            ChangePeriod(period);
        }

        /// <summary>
        /// Changes the due time. If the callback is currently executing, the timer is rescheduled when it completes
        /// </summary>
        public void ChangeDueTime(int dueTime)
        {
            lock (m_lock)
            {
                Tick now = Tick.Now;
                if (dueTime == Timeout.Infinite)
                {
                    m_restartOneTimeTime = Tick.MaxVal;
                }
                else
                {
                    // A new due time replaces the old one even if it is later: ChangeDueTime(200)
                    // then ChangeDueTime(5000) leaves the one-off run 5 s away.
                    m_restartOneTimeTime = now + TimeSpan.FromMilliseconds(dueTime);
                }
                if (!m_running)
                    UpdateTimer();
            }
        }

        /// <summary>
        /// Restarts the repeat schedule from now, so the next periodic run is one full period away.
        /// </summary>
        public void ChangePeriod(int period)
        {
            lock (m_lock)
            {
                Tick now = Tick.Now;
                m_period = period;
                m_nextStartRepeatTime = ComputeNextRepeatTime(now);

                if (!m_running)
                {
                    UpdateTimer();
                }
            }
        }

        /// <summary>
        /// Only brings the one-off run earlier: with one due in 5 s, a 1 s limit moves it to 1 s,
        /// while 10 s changes nothing.
        /// </summary>
        public void EnsureWillRunWithin(TimeSpan runWithin)
        {
            lock (m_lock)
            {
                Tick when = Tick.Now + runWithin;
                if (m_running)
                {
                    if (when < m_restartOneTimeTime)
                    {
                        m_restartOneTimeTime = when;
                    }
                }
                else
                {
                    if (when < m_restartOneTimeTime)
                    {
                        m_restartOneTimeTime = when;
                        UpdateTimer();
                    }
                }
            }
        }

        public void Change(int dueTime, int period)
        {
            lock (m_lock)
            {
                Tick now = Tick.Now;
                m_period = period;
                m_nextStartRepeatTime = ComputeNextRepeatTime(now);
                m_restartOneTimeTime = dueTime == Timeout.Infinite ? Tick.MaxVal : now + TimeSpan.FromMilliseconds(dueTime);
                if (!m_running)
                    UpdateTimer();
            }
        }

        private Tick ComputeNextRepeatTime(Tick now)
        {
            if (m_period != Timeout.Infinite)
            {
                return now + TimeSpan.FromMilliseconds(m_period);
            }
            else
            {
                return Tick.MaxVal;
            }
        }

        /// <summary>
        /// Every caller holds m_lock. The underlying timer is armed as one-shot, so each firing
        /// needs this explicit rearm.
        /// </summary>
        private void UpdateTimer()
        {
            Tick nextWhen = Tick.MaxVal;
            if (m_restartOneTimeTime < m_nextStartRepeatTime)
                nextWhen = m_restartOneTimeTime;
            else
                nextWhen = m_nextStartRepeatTime;

            if (nextWhen == Tick.MaxVal)
            {
                try { m_timer.Change(Timeout.Infinite, Timeout.Infinite); }
                catch (ObjectDisposedException) { }
            }
            else
            {
                // A passed deadline gives a negative remainder, clamped to 0 so the timer fires at
                // once; ObjectDisposedException after Dispose is swallowed.
                long timeRemainingMS = nextWhen.TickCount - Tick.Now.TickCount;
                try { m_timer.Change(Math.Max(timeRemainingMS, 0), Timeout.Infinite); }
                catch (ObjectDisposedException) { }
            }
        }

        /// <summary>
        /// +++++++++++++++++ The timer callback wrapper! +++++++++++++++++++
        /// </summary>
        private void TriggeredOnTimerSystem(object state)
        {
            // now is taken before the callback so repeats are measured start to start: with a 1000
            // ms period, a 300 ms run rearms for 700 ms, and a 1500 ms run is followed by another
            // at once.
            var now = Tick.Now;

            lock (m_lock)
            {
                if (m_running)
                {
                    Debugger.Log(1, "debug", $"Timer [{state}] was triggered reentrantly, currentTID={Thread.CurrentThread.ManagedThreadId}, threadName={Thread.CurrentThread.Name},"
                    + $" time={DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture)}");
                    return;
                }
                // Clearing the one-off time consumes it; a due time set during the callback
                // survives to the rearm in finally.
                m_restartOneTimeTime = Tick.MaxVal;
                m_running = true;
            }

            // Running outside the lock lets other threads reschedule meanwhile; an exception is
            // logged with the timer name and the schedule continues.
            try { m_callback(state); }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Warning, e, "Timer '{0}' caused an uncaught exception", m_name);
            }
            finally
            {
                lock (m_lock)
                {
                    m_running = false;
                    m_nextStartRepeatTime = ComputeNextRepeatTime(now);
                    UpdateTimer();
                }
            }
        }

        public void Dispose()
        {
            ((IDisposable)m_timer).Dispose();
        }
    }
}
