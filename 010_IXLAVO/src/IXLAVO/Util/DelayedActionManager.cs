/*
 * Keeps a locked list of pending DelayedAction entries and drives a single NonReEntrantTimer so
 * that it next fires when the earliest entry is due. Enqueue, reschedule and cancel each change
 * the list and then re-arm the timer through EvaluateTimer. On a tick, due entries are taken out
 * under the lock and run outside it. The timer is re-armed before the first captured exception is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.ExceptionServices;

namespace IXLAVO.Util
{
    public class DelayedActionManager
    {
        private readonly NonReEntrantTimer m_Timer;
        private readonly List<DelayedAction> m_DelayedActions = new List<DelayedAction>();

        public DelayedActionManager()
        {
            // The timer is created with a due time of Timeout.Infinite, and EvaluateTimer later
            // sets the real due time once entries exist.
            m_Timer = new NonReEntrantTimer(OnTimerTick, null, null, Timeout.Infinite);
        }

        public void EnqueueAction(DelayedAction action)
        {
            lock (m_DelayedActions)
            {
                m_DelayedActions.Add(action);

                EvaluateTimer();
            }
        }

        public void RescheduleAction(DelayedAction action)
        {
            lock (m_DelayedActions)
            {
                // Removes every entry that shares the ActionId and then adds the new one, so with
                // no match this behaves like EnqueueAction.
                var numRemoved = m_DelayedActions.RemoveAll(a => a.ActionId == action.ActionId);

                m_DelayedActions.Add(action);

                EvaluateTimer();
            }
        }

        public bool CancelAction(Guid actionId)
        {
            lock (m_DelayedActions)
            {
                var numRemoved = m_DelayedActions.RemoveAll(a => a.ActionId == actionId);

                EvaluateTimer();

                return numRemoved > 0;
            }
        }

        private void OnTimerTick(object _)
        {
            var actionsToRun = new List<DelayedAction>();

            lock (m_DelayedActions)
            {
                var now = Tick.Now;

                // An entry is selected only if it is strictly earlier than now, so one due exactly
                // now waits for a later tick.
                actionsToRun = m_DelayedActions.Where(a => a.ExecuteTime < now).ToList();

                var numRemoved = m_DelayedActions.RemoveAll(a => actionsToRun.Any(ar => a.ActionId == ar.ActionId));
            }

            ExceptionDispatchInfo firstError = null;

            // Actions run outside the lock so other threads are not blocked while they execute,
            // and one failing action does not stop the rest.
            foreach (var action in actionsToRun)
            {
                try
                {
                    action.ActionToRun();
                }
                catch (Exception ex)
                {
                    if (firstError == null)
                    {
                        firstError = ExceptionDispatchInfo.Capture(ex);
                    }
                }
            }

            // The timer is re-armed before rethrowing so that a failing action cannot leave the
            // remaining entries unscheduled.
            EvaluateTimer();

            if (firstError != null)
            {
                firstError.Throw();
            }
        }

        private void EvaluateTimer()
        {
            lock (m_DelayedActions)
            {
                Tick minTimer = m_DelayedActions.Any() ? m_DelayedActions.Min(a => a.ExecuteTime) : Tick.MaxVal;

                var timeout = -1;

                if (minTimer != Tick.MaxVal)
                {
                    // The delay runs to the earliest due time and is clamped at zero. For example,
                    // an entry that fell due 250 ms ago gives 0 rather than -250.
                    timeout = Math.Max((int)(minTimer - Tick.Now).TotalMilliseconds, 0);
                }

                m_Timer.ChangeDueTime(timeout);
            }
        }
    }
}
