using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Watches the database for changed entities of the registered types: while started, it polls
    /// (through the integration's IApi) for objects whose RowVersion is above the last processed
    /// one and reports each non-empty batch, oldest first. A batch is reported again on the next
    /// poll until a handler moves the processed row version past it (SetProcessedRowVersion or
    /// LastSyncedRowVersion), so a failed batch is retried.
    /// </summary>
    public class IntegritiEntityMonitor
    {
        private const int PollIntervalMs = 5000;

        private readonly IApi m_api;
        private readonly object m_sync = new object();
        private Timer m_timer;
        private int m_polling;

        public IntegritiEntityMonitor(IApi api, long initialRowVersion)
        {
            m_api = api;
            LastSyncedRowVersion = initialRowVersion;
            SyncableTypes = new List<Type>();
        }

        /// <summary>Name of the integration, used in log messages.</summary>
        public string Name { get; set; }

        public List<Type> SyncableTypes { get; set; }

        /// <summary>The highest row version already processed; only newer rows are reported.</summary>
        public long LastSyncedRowVersion { get; set; }

        /// <summary>A batch of changed objects (for caches).</summary>
        public event EventHandler<EventArgs<List<IRowVersionedObject>>> CachedObjectsChanged;

        /// <summary>The same batch, for sync managers.</summary>
        public event EventHandler<EventArgs<List<IRowVersionedObject>>> Updates;

        /// <summary>The processed row version changed (to persist it).</summary>
        public event EventHandler<EventArgs<long>> RowVersionChanged;

        public void RegisterTypes(List<Type> types)
        {
            SyncableTypes.AddRange(types.Where(t => !SyncableTypes.Contains(t)));
        }

        public void Initialize(long lastSyncedRowVersion)
        {
            LastSyncedRowVersion = lastSyncedRowVersion;
        }

        public void SetProcessedRowVersion(long rowVersion)
        {
            LastSyncedRowVersion = rowVersion;
            RowVersionChanged?.Invoke(this, new EventArgs<long>(rowVersion));
        }

        /// <summary>Starts again from the beginning: every object is reported on the next poll.</summary>
        public void ClearProcessedRowversion()
        {
            LastSyncedRowVersion = 0;
        }

        public void Start()
        {
            lock (m_sync)
            {
                if (m_timer == null)
                    m_timer = new Timer(_ => Poll(), null, 0, PollIntervalMs);
            }
        }

        public void Stop()
        {
            lock (m_sync)
            {
                m_timer?.Dispose();
                m_timer = null;
            }
        }

        /// <summary>Queries every registered type once and reports what changed.</summary>
        public void Poll()
        {
            // A slow query must not overlap the next tick.
            if (Interlocked.Exchange(ref m_polling, 1) == 1)
                return;
            try
            {
                long since = LastSyncedRowVersion;
                var changed = SyncableTypes.ToList()
                    .SelectMany(t => QueryChanged(t, since))
                    .OrderBy(o => o.RowVersion)
                    .ToList();
                if (changed.Count == 0)
                    return;

                var args = new EventArgs<List<IRowVersionedObject>>(changed);
                CachedObjectsChanged?.Invoke(this, args);
                Updates?.Invoke(this, args);
            }
            catch (Exception ex)
            {
                m_api.LogWarning(string.Format("{0}: entity monitor poll failed: {1}", Name, ex.Message));
            }
            finally
            {
                Interlocked.Exchange(ref m_polling, 0);
            }
        }

        /// <summary>Objects of type whose RowVersion is above since, via IApi.Query&lt;type&gt;().</summary>
        private IEnumerable<IRowVersionedObject> QueryChanged(Type type, long since)
        {
            var query = (IQueryable)typeof(IApi).GetMethods()
                .First(m => m.Name == nameof(IApi.Query) && m.IsGenericMethodDefinition && m.GetParameters().Length == 0)
                .MakeGenericMethod(type)
                .Invoke(m_api, null);

            var item = Expression.Parameter(type, "o");
            var newer = Expression.Lambda(
                Expression.GreaterThan(Expression.Property(item, nameof(IRowVersionedObject.RowVersion)), Expression.Constant(since)),
                item);
            var filtered = query.Provider.CreateQuery(
                Expression.Call(typeof(Queryable), nameof(Queryable.Where), new[] { type }, query.Expression, Expression.Quote(newer)));

            return filtered.OfType<IRowVersionedObject>().ToList();
        }
    }
}
