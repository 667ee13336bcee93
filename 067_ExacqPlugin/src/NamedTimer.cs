using System.Threading;

namespace ExacqPlugin
{
    /// <summary>
    /// A timer with a name, for the persisted connection's heartbeat and reconnect rounds: it is
    /// created idle with its period and fires once Change arms it; ForceCloseTimer ends it.
    /// </summary>
    public class NamedTimer
    {
        private readonly Timer timer;

        public NamedTimer(TimerCallback callback, string name, object state, int period)
        {
            Name = name;
            timer = new Timer(callback, state, Timeout.Infinite, period);
        }

        public string Name { get; }

        public bool Change(int dueTime, int period) => timer.Change(dueTime, period);

        public void ForceCloseTimer() => timer.Dispose();
    }
}
