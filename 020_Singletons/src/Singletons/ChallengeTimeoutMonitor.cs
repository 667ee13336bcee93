using System;
using System.Collections.Concurrent;
using System.Threading;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// A challenge sent to operators by ChallengeNotifier, waiting for its response timeout.
    /// </summary>
    public class ChallengeTimeout
    {
        public ChallengeTimeout(User user, Door door, ChallengeDefinition definition, bool requireOperatorIntervention, ChallengeDefinition.DoorDirection direction)
        {
            User = user;
            Door = door;
            Definition = definition;
            RequireOperatorIntervention = requireOperatorIntervention;
            Direction = direction;
        }

        public User User { get; }
        public Door Door { get; }
        public ChallengeDefinition Definition { get; }
        public bool RequireOperatorIntervention { get; }
        public ChallengeDefinition.DoorDirection Direction { get; }
    }

    /// <summary>
    /// Raises TimedOut for each registered challenge once its timeout (in seconds) has passed.
    /// </summary>
    public static class ChallengeTimeoutMonitor
    {
        private static readonly ConcurrentDictionary<ChallengeTimeout, Timer> pending = new ConcurrentDictionary<ChallengeTimeout, Timer>();

        public static event EventHandler<ChallengeTimeout> TimedOut;

        public static void Register(int timeoutSeconds, ChallengeTimeout timeout)
        {
            var timer = new Timer(_ =>
            {
                if (pending.TryRemove(timeout, out var t))
                {
                    t.Dispose();
                    TimedOut?.Invoke(null, timeout);
                }
            });
            pending[timeout] = timer;
            timer.Change(TimeSpan.FromSeconds(Math.Max(0, timeoutSeconds)), Timeout.InfiniteTimeSpan);
        }
    }
}
