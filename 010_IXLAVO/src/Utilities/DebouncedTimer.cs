/*
 * Runs a callback on a one-shot System.Threading.Timer at the earlier of two deadlines. One is a
 * recurring base deadline measured from when the last run started. The other is a one-off pending
 * deadline set by callers. All state is guarded by _lock. While the callback runs, _running stops
 * callers from re-arming the timer, and when the run ends OnTimer recomputes the base deadline and
 * re-arms it. ScheduleDue can only move the pending deadline earlier, while SetPendingDelay and
 * Reset replace it. A delay of -1 turns that deadline off, and when both are off the timer is
 * stopped.
 */
namespace Utilities;

public class DebouncedTimer : System.IDisposable
{
    private int _baseDelay;
    private System.Threading.Timer _timer;
    private System.Threading.TimerCallback _callback;
    private bool _running;
    /// <summary>
    /// MaxValue stands for "no deadline"; Reschedule compares against it to decide whether to stop
    /// the timer.
    /// </summary>
    private TickTime _nextBaseDue = TickTime.MaxValue;
    private TickTime _nextPendingDue = TickTime.MaxValue;
    private object _lock = new();
    public long DebounceMilliseconds = 500L;
    private string _name = "";
    public DebouncedTimer(System.Threading.TimerCallback callback, string name, object state = null, int baseDelay = -1)
    {
        _name = name;
        _callback = callback;
        // Created disabled with period -1, so it never repeats by itself; every firing comes from
        // a Change call in Reschedule.
        _timer = new System.Threading.Timer(OnTimer, state, -1, -1);
        SetBaseDelay(baseDelay);
    }
    public void SetPendingDelay(int pendingDelay)
    {
        lock (_lock)
        {
            TickTime now = TickTime.Now;
            if (pendingDelay == -1)
                _nextPendingDue = TickTime.MaxValue;
            else
                _nextPendingDue = TickTime.Add(now, System.TimeSpan.FromMilliseconds(pendingDelay));

            if (!_running)
                Reschedule();
        }
    }
    public void SetBaseDelay(int baseDelay)
    {
        lock (_lock)
        {
            _baseDelay = baseDelay;
            _nextBaseDue = ComputeBaseDue(TickTime.Now);
            if (!_running)
                Reschedule();
        }
    }

    /// <summary>
    /// Only ever pulls the pending deadline earlier. A later due time than the current pending one
    /// is ignored.
    /// </summary>
    public void ScheduleDue(System.TimeSpan delay)
    {
        lock (_lock)
        {
            TickTime due = TickTime.Add(TickTime.Now, delay);
            if (_running)
            {
                // During a run only the deadline is recorded, because the finally block in OnTimer
                // reschedules when the run ends.
                if (TickTime.IsEarlierThan(due, _nextPendingDue))
                    _nextPendingDue = due;
            }
            else if (TickTime.IsEarlierThan(due, _nextPendingDue))
            {
                _nextPendingDue = due;
                Reschedule();
            }
        }
    }

    /// <summary>
    /// Replaces both delays under one lock, so the timer is re-armed once with the combined result.
    /// </summary>
    public void Reset(int pendingDelay, int baseDelay)
    {
        lock (_lock)
        {
            TickTime now = TickTime.Now;
            _baseDelay = baseDelay;
            _nextBaseDue = ComputeBaseDue(now);

            if (pendingDelay == -1)
                _nextPendingDue = TickTime.MaxValue;
            else
                _nextPendingDue = TickTime.Add(now, System.TimeSpan.FromMilliseconds(pendingDelay));
            if (!_running)
                Reschedule();
        }
    }

    private TickTime ComputeBaseDue(TickTime from)
    {
        if (_baseDelay != -1)
            return TickTime.Add(from, System.TimeSpan.FromMilliseconds(_baseDelay));
        return TickTime.MaxValue;
    }
    /// <summary>
    /// Must be called with _lock held. It arms the timer for whichever deadline is earlier, or
    /// stops it when both are MaxValue.
    /// </summary>
    private void Reschedule()
    {
        TickTime due = TickTime.MaxValue;
        if (TickTime.IsEarlierThan(_nextPendingDue, _nextBaseDue))
            due = _nextPendingDue;
        else
            due = _nextBaseDue;
        if (TickTime.IsEqual(due, TickTime.MaxValue))
        {
            try { _timer.Change(-1, -1); }
            catch (System.ObjectDisposedException) { }
            return;
        }
        // A deadline already in the past gives a negative value, which is clamped to 0 so the
        // timer fires immediately.
        long dueTime = due.TickCount - TickTime.Now.TickCount;
        try { bool b = _timer.Change(System.Math.Max(dueTime, 0), -1); }
        catch (System.ObjectDisposedException) { }
    }
    private void OnTimer(object state)
    {
        // Captured before taking the lock so the base interval counts from the start of the run.
        // For example, with a 1000 ms base and a 300 ms run, the next run comes about 700 ms after
        // this one finishes.
        TickTime started = TickTime.Now;

        lock (_lock)
        {
            // A tick that arrives while a run is in progress is logged and dropped rather than run
            // concurrently.
            if (_running)
            {
                System.Diagnostics.Debugger.Log(1, "Recurring Task", $"kick threaded recurring instance before finished: {state} [threadid = {System.Threading.Thread.CurrentThread.ManagedThreadId} name = {System.Threading.Thread.CurrentThread.Name} time = {System.DateTime.Now.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture)} ]");
                return;
            }
            // This run satisfies any pending request, so it is cleared. Requests made during the
            // run set it again.
            _nextPendingDue = TickTime.MaxValue;
            _running = true;
        }
        // Exceptions are logged as warnings and swallowed, so one failing run does not stop later
        // runs.
        try { _callback(state); }
        catch (System.Exception ex) { IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Warning, ex, "Recurring thread {0} had exception", _name); }
        finally
        {
            lock (_lock)
            {
                _running = false;
                _nextBaseDue = ComputeBaseDue(started);
                Reschedule();
            }
        }
    }
    public void Dispose()
    {
        _timer.Dispose();
    }
}
