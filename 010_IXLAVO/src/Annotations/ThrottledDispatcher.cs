using System;
using System.ComponentModel;

namespace Annotations;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("DO NOT USE", true)]
public class ThrottledDispatcher : IDisposable
{
    /// <summary>
    /// Every member forwards to this action. Dispose releases it.
    /// </summary>
    private readonly IXLAVO.Util.ThrottledAction throttledAction;

    public ThrottledDispatcher(TimeSpan threshold)
    {
        throttledAction = new IXLAVO.Util.ThrottledAction(threshold);
    }

    public ThrottledDispatcher(TimeSpan threshold, TimeSpan naglesThreshold)
    {
        throttledAction = new IXLAVO.Util.ThrottledAction(threshold, naglesThreshold);
    }

    public void Debounce(Action action, bool alwaysRunOnTimerThread = false)
    {
        throttledAction.Debounce(action, alwaysRunOnTimerThread);
    }

    /// <summary>
    /// The default hold-up of 60,000 ms is one minute.
    /// </summary>
    public void DebounceWithNagles(Action action, uint maximumNagelHoldupMS = 60_000u)
    {
        throttledAction.DebounceWithNagles(action, maximumNagelHoldupMS);
    }

    public void Cancel()
    {
        throttledAction.Cancel();
    }

    public void Dispose()
    {
        throttledAction.Dispose();
    }
}
