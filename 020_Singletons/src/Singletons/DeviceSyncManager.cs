using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// The server's sync engine for the ISyncState workers (the elevator user sync and the like): each
    /// registered worker is handed the rows of its synchronised types, and the deletions of them, whose
    /// row version is above the one it has synced, and its high-water mark then moves past them. Asking
    /// for a sync (RequestSync) switches a worker on and wakes the engine at once, cancelling it switches
    /// the worker off; every switched-on worker also gets a pass each PollIntervalMs. The server creates it with its
    /// database (ServerApplication: new DeviceSyncManager(DbManager), Start, Stop); workers reach it as
    /// Instance.
    /// </summary>
    public sealed class DeviceSyncManager : IDisposable
    {
        private static DeviceSyncManager instance;
        public static DeviceSyncManager Instance => instance ?? Interlocked.CompareExchange(ref instance, new DeviceSyncManager(null), null) ?? instance;

        private readonly ConcurrentDictionary<Guid, ISyncState> states = new ConcurrentDictionary<Guid, ISyncState>();
        private readonly AutoResetEvent wake = new AutoResetEvent(false);
        private Thread thread;
        private volatile bool running;

        public int PollIntervalMs = 30000;

        public DeviceSyncManager(DatabaseManager databaseManager)
        {
            Database = databaseManager;
            if (databaseManager != null)
            {
                // The server's engine takes over the workers that registered before it was made.
                var earlier = Interlocked.Exchange(ref instance, this);
                if (earlier != null && earlier != this)
                    foreach (var state in earlier.states.Values) Register(state);
            }
        }

        public DatabaseManager Database { get; set; }

        public void Register(ISyncState state) => states[state.SourceId] = state;

        public void Unregister(Guid sourceId) => states.TryRemove(sourceId, out _);

        public void RequestSync(Guid sourceId)
        {
            if (states.TryGetValue(sourceId, out var state)) state.Disabled = false;
            wake.Set();
        }

        public void CancelPendingSync(Guid sourceId)
        {
            if (states.TryGetValue(sourceId, out var state)) state.Disabled = true;
        }

        public void Start()
        {
            if (running) return;
            running = true;
            thread = new Thread(Loop) { IsBackground = true, Name = "DeviceSyncManager" };
            thread.Start();
        }

        public void Stop()
        {
            running = false;
            wake.Set();
            if (thread != null && thread != Thread.CurrentThread) thread.Join();
        }

        public void Dispose() => Stop();

        private void Loop()
        {
            while (running)
            {
                wake.WaitOne(PollIntervalMs);
                if (!running) break;
                foreach (var state in states.Values.ToList())
                {
                    if (state.Disabled) continue;
                    try { SyncOnce(state); }
                    catch (Exception ex) { Log.WriteException(LogLevel.Error, ex, "Sync of " + state.SourceId + " failed"); }
                }
            }
        }

        /// <summary>One pass for one worker: its changed rows and deletions, in row-version order.</summary>
        public int SyncOnce(ISyncState state)
        {
            if (Database == null) return 0;
            using (ISession session = Database.GetSession())
            {
                long since = state.HighestSyncedRowVersion;
                var records = new List<EntityChangeRecord>();
                foreach (EntityType entityType in state.SynchronisedTypes)
                {
                    Type type = EntityManager.GetEntityInfo(entityType)?.Type;
                    if (type == null) continue;
                    foreach (DBObject row in session.CreateQuery(type).Where(Filter.Greater("RowVersion", since)).List())
                        records.Add(new EntityChangeRecord(row));
                }
                foreach (DeletedEntity deleted in session.CreateQuery<DeletedEntity>().Where(Filter.Greater("RowVersion", since)).List())
                    if (state.SynchronisedTypes.Contains(NaturalKey.GetEntityType(deleted.ID)))
                        records.Add(new EntityChangeRecord(deleted));
                if (records.Count == 0) return 0;
                records = records.OrderBy(r => r.RowVersion).ToList();
                state.ApplyChanges(session, null, records);
                state.HighestSyncedRowVersion = Math.Max(since, records[records.Count - 1].RowVersion);
                return records.Count;
            }
        }
    }
}
