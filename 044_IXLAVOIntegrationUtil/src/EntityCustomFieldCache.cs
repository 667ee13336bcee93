/*
 * Keeps the custom field values of entities of type T in memory, keyed by entity ID, and refreshes
 * them from an IntegritiEntityMonitor registered for T. Either call Initialise with a row version
 * and then StartAfterInitialised, or call Start, which builds and starts a monitor without
 * initialising it. Each batch of changes the monitor reports rewrites the cache entries of the
 * changed entities and advances the monitor's LastSyncedRowVersion. It then raises CacheUpdated
 * with only the objects newer than the row version given to Initialise or Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integration.Util
{
    public class EntityCustomFieldCache<T> : CustomFieldManager where T : IXLAVO.Integriti.DbObjects.Entity
    {
        LoggingOracle m_logOracle;

        protected Dictionary<long, CachedCustomFieldInfo> m_cachedInfo = new Dictionary<long, CachedCustomFieldInfo>();

        public EventHandler<EventArgs<List<IRowVersionedObject>>> CacheUpdated;

        IntegritiEntityMonitor m_monitor;
        long m_lastSyncedRowVersion;
        bool m_initialized = false;
        public EntityCustomFieldCache(IApi api, InterfaceTypes.DeviceInfo deviceInfo, LoggingOracle loggingOracle,
            string integrationName) 
            : base(api, deviceInfo, integrationName)
        {
            m_logOracle = loggingOracle;
            m_cachedInfo = new Dictionary<long, CachedCustomFieldInfo>();
        }

        public void Initialise(long lastSyncedRowVersion)
        {
            // Unsubscribes any earlier monitor first, so the handler is not attached twice and an
            // old monitor stops feeding the cache.
            Stop(); //Clean up any old monitors

            m_lastSyncedRowVersion = lastSyncedRowVersion;

            m_monitor = new IntegritiEntityMonitor(m_api, 0);
            m_monitor.RegisterTypes(new List<Type>() { typeof(T) });
            m_monitor.CachedObjectsChanged += MonitoredTypesUpdatedHandler;
            m_monitor.Initialize(lastSyncedRowVersion);
            m_initialized = true;
        }

        public void StartAfterInitialised()
        {
            // Only Initialise sets this flag, so this guards against starting before Initialise
            // has built and initialised a monitor.
            if (!m_initialized)
            {
                throw new Exception("You must call Initialize first.");
            }

            m_monitor.Start();
        }

        public void Start(long lastSyncedRowVersion)
        {
            m_lastSyncedRowVersion = lastSyncedRowVersion;
            Start();
        }

        /// <summary>
        /// Unlike Initialise, this never passes a row version to the monitor.
        /// m_lastSyncedRowVersion only filters the objects passed on to CacheUpdated.
        /// </summary>
        public void Start()
        {
            Stop(); //Clean up any old stuff

            m_monitor = new IntegritiEntityMonitor(m_api, 0);
            m_monitor.RegisterTypes(new List<Type>() { typeof(T) });
            m_monitor.CachedObjectsChanged += MonitoredTypesUpdatedHandler;
            m_monitor.Start();
        }

        public void Stop()
        {
            if (m_monitor != null)
            {
                m_monitor.CachedObjectsChanged -= MonitoredTypesUpdatedHandler;
                m_monitor.Stop();
            }
        }

        void MonitoredTypesUpdatedHandler(object sender, EventArgs<List<IRowVersionedObject>> e)
        {
            UpdateCachedInfo(e.Data);
            // Expects each event to carry at least one object, because Max throws on an empty
            // list. With versions 99, 101 and 105 in a batch and m_lastSyncedRowVersion at 100,
            // the monitor moves to 105 and the event carries the 101 and 105 objects.
            m_monitor.LastSyncedRowVersion = e.Data.Select(x => x.RowVersion).Max();
            List<IRowVersionedObject> versionedObjects = e.Data.Where(x => x.RowVersion > m_lastSyncedRowVersion ).ToList(); 
            FireCacheUpdated(new EventArgs<List<IRowVersionedObject>>(versionedObjects));
        }

        /// <summary>
        /// Re-reads the cached custom field values of every changed T in the batch, one entry per
        /// entity ID holding the value of each custom field this integration defines for T.
        /// </summary>
        protected virtual void UpdateCachedInfo(List<IRowVersionedObject> e)
        {
            var typeInfo = DBObjectTypeInfo.Get(typeof(T));
            // OfType skips any object in the batch that is not a T.
            foreach (T entity in e.OfType<T>())
            {
                var info = new CachedCustomFieldInfo();
                foreach (FieldEntryInfo field in GetCustomFieldData(typeof(T)).FieldEntries)
                    info.UpdateValue(field.CustomFieldKeyname, typeInfo.GetPropertyDescriptor(field.CustomFieldKeyname)?.GetValue(entity));
                // Replaces the whole entry for the entity. This method only adds or replaces
                // entries.
                m_cachedInfo[entity.ID] = info;
            }
        }

        void FireCacheUpdated(EventArgs<List<IRowVersionedObject>> e)
        {
            // Copies the delegate to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            EventHandler<EventArgs<List<IRowVersionedObject>>> handler = CacheUpdated;

            if (handler == null)
                return;

            handler(this, e);
        }

        public CachedCustomFieldInfo GetCustomFieldInfo(long entityID)
        {
            CachedCustomFieldInfo cachedInfo;

            // Returns null for any entity that no batch has cached yet.
            if (!m_cachedInfo.TryGetValue(entityID, out cachedInfo))
            {
                return null;
            }

            return cachedInfo;
        }

        /// <summary>
        /// Scans every cached entity and returns the ID of the first match in dictionary order.
        /// value must not be null, because Equals is called on it.
        /// </summary>
        public long? FindMatchingCustomFieldValue(string fieldKeyName, object value)
        {
            foreach (var cachedItems in m_cachedInfo)
            {
                if (value.Equals(cachedItems.Value[fieldKeyName])) //Relies on UInt64[0] != UInt32[0]
                {
                    return cachedItems.Key;
                }
            }

            return null;
        }

        bool IsVersionSinceLastSync(IRowVersionedObject obj)
        {
            return obj.RowVersion > m_lastSyncedRowVersion;
        }
    }
}
