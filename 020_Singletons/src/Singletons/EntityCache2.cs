/*
 * Keeps a process-wide cache of filter objects keyed by numeric id, loading each one through a
 * database session on first request and answering membership questions against it. Initialize must
 * run before Instance is used, because Instance stays null until then. GetObject fills both the id
 * map and a per-type collection. The message handler uses that per-type collection to pass changed
 * identities to cached filters. Data-change messages received after Subscribe drop or mark cached
 * filters and queue throttled reloads, which open a fresh session to refresh pages or reload stale
 * definitions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    public class EntityCache2
    {
        /// <summary>
        /// The single shared instance; each call to Initialize replaces it wholesale, so references
        /// taken earlier keep pointing at the old cache.
        /// </summary>
        static EntityCache2 _cache;

        readonly ISessionProvider _sessionProvider;
        /// <summary>
        /// Records whether the handler is attached, so Unsubscribe does nothing when Subscribe was
        /// never called.
        /// </summary>
        bool _registered;

        readonly ConcurrentDictionary<long, DbFilterCache> _objectCache = new ConcurrentDictionary<long, DbFilterCache>();
        /// <summary>
        /// Groups cached filters by filter type, so a change message for one entity type reaches
        /// only the filters built over that type.
        /// </summary>
        readonly ConcurrentDictionary<Type, ConcurrentBag<DbFilterCache>> _objectCollections = new ConcurrentDictionary<Type, ConcurrentBag<DbFilterCache>>();
        /// <summary>
        /// Both throttles use a 30-second window, and reload requests go through them instead of
        /// running inline in the message handler.
        /// </summary>
        readonly ThrottledAction _singleErrorResetAction = new ThrottledAction(TimeSpan.FromSeconds(30));
        readonly ThrottledAction _listErrorResetAction = new ThrottledAction(TimeSpan.FromSeconds(30));
        /// <summary>
        /// Serialises the load path in GetObject, so two callers missing the same id do not both
        /// query the database.
        /// </summary>
        private readonly object _fetchLock = new object();

        #region Constructors

        private EntityCache2(DatabaseManager sessionProvider)
        {
            _sessionProvider = sessionProvider;
        }

        #endregion

        #region Static / Singleton

        public static EntityCache2 Instance
        {
            get { return _cache; }
        }

        public static void Initialize(DatabaseManager sessionProvider)
        {
            _cache = new EntityCache2(sessionProvider);
        }

        #endregion

        #region Public

        /// <summary>
        /// Returns false when the filter cannot be loaded, or when a cachable filter finds no entry
        /// of props on a cached page; an empty props therefore gives false.
        /// </summary>
        public bool ContainsAny(long id, object value, IEnumerable<object> props)
        {
            DbFilterCache obj = GetObject(id);

            if (obj == null)
            {
                return false;
            }

            if (obj.IsCachable)
            {
                foreach (var prop in props)
                {
                    if (obj.ContainsPage(prop))
                    {
                        return true;
                    }
                }
                return false;
            }

            // Non-cachable filters fall back to this check, and the static object.Equals also
            // returns true when both values are null.
            return object.Equals(value, obj.DataObject);
        }

        public bool Contains(long id, DBObject value, bool ignorePartialHydration)
        {
            if (value == null)
            {
                return false;
            }

            DbFilterCache obj = GetObject(id);

            if (obj == null)
            {
                return false;
            }

            object propValue = ORMUtilities.GetEntityIdentity(value);

            if (obj.IsCachable)
            {
                // The page lookup is used when partial hydration is ignored or the identity lies
                // outside the filter; an identity inside the filter with hydration respected falls
                // through to the equality check below.
                if (ignorePartialHydration || !obj.IsInFilter(propValue))
                {
                    return obj.ContainsPage(propValue);
                }
            }

            return object.Equals(value, obj.DataObject);
        }

        public void Subscribe()
        {
            // Changes are received only after this runs; until then, cached filters are never
            // dropped or marked stale.
            _sessionProvider.MessagingServices.MessageReceived += Session_OnMessageReceived;
            _registered = true;
        }

        public void Unsubscribe()
        {
            if (!_registered)
            {
                return;
            }

            _sessionProvider.MessagingServices.MessageReceived -= Session_OnMessageReceived;
            _registered = false;
        }

        #endregion

        #region Private

        private void Session_OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            DataChangedMessage msg = e.Message as DataChangedMessage;

            if (msg == null)
            {
                return;
            }

            // Messages about filter definitions themselves go to OnFilterDataChange; any other
            // entity type affects the filters built over that type.
            if (msg.EntityType == typeof (DBObjectFilter))
            {
                OnFilterDataChange(msg);
            }
            else
            {
                ConcurrentBag<DbFilterCache> objects;

                // No cached filter uses this type, so there is nothing to track or reload.
                if (!_objectCollections.TryGetValue(msg.EntityType, out objects) || !objects.Any())
                {
                    return;
                }

                // Only cachable filters keep pages, so only they receive the changed identities.
                foreach (var baseObject in objects.Where(x => x.IsCachable))
                {
                    if (msg.ChangeType == ChangeType.Delete)
                    {
                        baseObject.TrackAdded(msg.Identities);
                    }
                    else if (msg.ChangeType == ChangeType.Update || msg.ChangeType == ChangeType.Create)
                    {
                        baseObject.TrackRemoved(msg.Identities);
                    }
                }

                // Queues a page refresh of every cached filter through the throttle instead of
                // reloading once per message.
                _singleErrorResetAction.Debounce(OnSingleErrorResetAction, true);
            }
        }

        private void OnFilterDataChange(DataChangedMessage msg)
        {
            ChangeType changeType = msg.ChangeType;

            switch (changeType)
            {
                case ChangeType.Delete:

                    foreach (var key in msg.Identities)
                    {
                        DbFilterCache baseObject;
                        // Dropping the entry makes the next GetObject call for this id load the
                        // definition again from the database.
                        _objectCache.TryRemove((long)key, out baseObject);
                    }

                    break;

                case ChangeType.Update:

                    bool flag = false;

                    foreach (var key in msg.Identities)
                    {
                        DbFilterCache obj;

                        if (_objectCache.TryGetValue((long)key, out obj))
                        {
                            // flag records whether any listed id was cached, so the reload is
                            // queued only when something is actually stale.
                            obj.DefinitionIsStale = flag = true;
                        }
                    }

                    if (flag)
                    {
                        _listErrorResetAction.Debounce(OnListErrorResetAction, true);
                    }

                    break;
            }
        }

        private void LoadAllFilteredObjects()
        {
            using (var session = _sessionProvider.GetSession())
            {
                foreach (var value in _objectCache.Values)
                {
                    value.RefreshPages(session);
                }
            }
        }

        private void LoadAllFilteredObjectLists()
        {
            // Takes a snapshot of the stale filters first, so the session loop works on a fixed
            // list even if the map changes meanwhile.
            List<DbFilterCache> baseObjects = _objectCache.Values.Where(x => x.DefinitionIsStale).ToList();

            using (var session = _sessionProvider.GetSession())
            {
                foreach (var baseObject in baseObjects)
                {
                    baseObject.LoadDefinition(session);
                }
            }
        }

        private void OnSingleErrorResetAction()
        {
            LoadAllFilteredObjects();
        }

        private void OnListErrorResetAction()
        {
            LoadAllFilteredObjectLists();
        }

        private DbFilterCache GetObject(long id)
        {
            DbFilterCache obj;

            // Fast path without taking the lock, for ids that are already cached.
            if (_objectCache.TryGetValue(id, out obj))
            {
                return obj;
            }

            lock (_fetchLock)
            {
                // Checked again under the lock, because another thread may have loaded this id
                // while this one was waiting.
                if (_objectCache.TryGetValue(id, out obj))
                {
                    return obj;
                }

                obj = new DbFilterCache(id);

                using (var session = _sessionProvider.GetSession())
                {
                    if (!obj.LoadDefinition(session))
                    {
                        // A failed load is not cached, so the next call for this id tries the
                        // database again; Contains and ContainsAny treat null as false.
                        return null;
                    }
                }

                Type type = obj.FilterType;
                // Registers the filter under its type, so change messages for that entity type can
                // find it.
                _objectCollections.GetOrAdd(type, t => new ConcurrentBag<DbFilterCache>()).Add(obj);

                // GetOrAdd returns whichever entry is already in the map, keeping one instance per
                // id.
                DbFilterCache obj2 = _objectCache.GetOrAdd(id, l => obj);
                return obj2;
            }
        }
        #endregion
    }
}
