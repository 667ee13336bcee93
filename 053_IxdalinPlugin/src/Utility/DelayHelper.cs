using System.Threading;

namespace IxdalinPlugin.Utility
{
    /// <summary>
    /// Runs a callback once a delay has passed; each Postpone starts the delay again, so the callback
    /// runs only after a quiet period. Release stops it for good.
    /// </summary>
    public class DelayHelper
    {
        private readonly Timer timer;

        public DelayHelper(TimerCallback callback, int delayMilliseconds)
        {
            timer = new Timer(callback, null, delayMilliseconds, Timeout.Infinite);
        }

        public void Postpone(int delayMilliseconds)
        {
            timer.Change(delayMilliseconds, Timeout.Infinite);
        }

        public void Release()
        {
            timer.Dispose();
        }
    }
}
