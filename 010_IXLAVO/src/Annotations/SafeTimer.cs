using System;
using System.ComponentModel;
using System.Threading;

namespace Annotations;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("DO NOT USE", true)]
public class SafeTimer : IDisposable
{
    /// <summary>
    /// Every member forwards to this timer. Dispose releases it.
    /// </summary>
    private readonly IXLAVO.Util.NonReEntrantTimer timer;

    /// <summary>
    /// The default period of -1 is passed through unchanged. State defaults to null.
    /// </summary>
    public SafeTimer(TimerCallback callback, string name, object state = null, int period = -1)
    {
        timer = new IXLAVO.Util.NonReEntrantTimer(callback, name, state, period);
    }

    public void ChangeDueTime(int dueTime)
    {
        timer.ChangeDueTime(dueTime);
    }

    public void ChangePeriod(int period)
    {
        timer.ChangePeriod(period);
    }

    public void EnsureWillRunWithin(TimeSpan runWithin)
    {
        timer.EnsureWillRunWithin(runWithin);
    }

    /// <summary>
    /// Forwards to Change, so the due time and the period are replaced together.
    /// </summary>
    public void Reschedule(int dueTime, int period)
    {
        timer.Change(dueTime, period);
    }

    public void Dispose()
    {
        timer.Dispose();
    }
}
