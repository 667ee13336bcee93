/*
 * Caches the primary-key values of records that match a stored filter definition, and updates that
 * set in steps. LoadDefinition reads the filter row by FilterID and records its target type, key
 * column and expression. It then decides whether the type can be cached and, if so, fills pages
 * with every matching key. TrackAdded and TrackRemoved queue changed keys under a reader-writer
 * lock. RefreshPages later drains those queues, drops the queued keys from pages and re-queries
 * only the ones TrackRemoved queued. LoadDefinition must succeed before RefreshPages, which
 * depends on the column, type and criteria it sets.
 */
using System;
using System.Threading;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM.LinqProvider;

namespace Singletons
{
    /// <summary>
    /// Represents a related set of integriti objects defined by a filter.
    /// </summary>
    internal class DbFilterCache
    {
        /// <summary>
        /// Only the ID is set here; the column, type, criteria and cachable flag stay null or false
        /// until LoadDefinition succeeds.
        /// </summary>
        public DbFilterCache(long FilterID)
        {
            FilterIDCache = FilterID;
        }
        public long FilterID
        {
            get { return FilterIDCache; }
            private set { FilterIDCache = value; }
        }
        public string FilterIDColName
        {
            get { return filterIdColumnName; }
            private set { filterIdColumnName = value; }
        }
        public Type FilterType
        {
            get { return filterType; }
            private set { filterType = value; }
        }
        public FilterExpression Filter_Criteria
        {
            get { return filterCriteria; }
            private set { filterCriteria = value; }
        }

        /// <summary>
        /// Other code sets this flag; IsInFilter returns it as the answer for keys that are in
        /// neither pending set.
        /// </summary>
        public bool DefinitionIsStale
        {
            get { return definitionIsStaleCache; }
            internal set { definitionIsStaleCache = value; }
        }

        public bool IsCachable
        {
            get { return isCachableCache; }
            private set { isCachableCache = value; }
        }
    
        /// <summary>
        /// The filter definition this entry was loaded from.
        /// </summary>
        public DBObjectFilter DataObject { get; private set; }

        private long FilterIDCache;
        private string filterIdColumnName;
        private Type filterType;
        private FilterExpression filterCriteria;
        private bool definitionIsStaleCache;
        private bool isCachableCache = false;

        /// <summary>
        /// Used as a set: keys are projected primary-key values and every value is null.
        /// LoadDefinition replaces the whole dictionary, while RefreshPages edits it in place.
        /// </summary>
        public ConcurrentDictionary<object, object> pages = new ConcurrentDictionary<object, object>();

        /// <summary>
        /// Guards only the two pending sets below, not pages.
        /// </summary>
        private ReaderWriterLockSlim fixedCriteriaIDsMutex = new ReaderWriterLockSlim();
        /// <summary>
        /// Keys passed to TrackAdded since the last refresh. Each Track method removes the key from
        /// the other set, so a key sits in at most one of the two.
        /// </summary>
        private HashSet<object> fixedCriteriaIDs = new HashSet<object>();
        /// <summary>
        /// Keys passed to TrackRemoved since the last refresh; RefreshPages re-checks only these
        /// against the filter.
        /// </summary>
        private HashSet<object> cachedFixedCriteriaIDs = new HashSet<object>();
        /// <summary>
        /// Returns false when no filter row has FilterID or when either query throws, and logs the
        /// exception. A type that can't be cached returns true and leaves pages unchanged.
        /// </summary>
        internal bool LoadDefinition(ISession session)
        {
            try
            {
                var session2 = session.CreateLinqQuery<DBObjectFilter>();

                var obj = session2
                        .Where(dbObjectFilter => dbObjectFilter.ID == this.FilterID)
                        .FirstOrDefault();

                if(obj == null)
                {
                    return false;
                }
                // The target type's primary-key property, used as the projection column and as the
                // AnyOf column in RefreshPages.
                this.FilterIDColName = IXLAVO.ORM.Engine.ORMTypeInfo.Get(obj.TargetType).PrimaryKey.PropertyName;
                this.DataObject = obj;
                this.FilterType = obj.TargetType;
                this.Filter_Criteria = obj.FilterExpression;
                this.IsCachable = IsCachableFilter(obj.TargetType);
            }
            catch(Exception err)
            {
                Log.WriteException(LogLevel.ERROR, err, "Error updating the Filter with id {0}", this.FilterID);
                return false;
            }

            if (!this.IsCachable)
            {
                return true;
            }

            // A full reload supersedes any queued changes, so both pending sets are emptied first.
            WriteLock lk = new WriteLock(fixedCriteriaIDsMutex);
            try
            {
                fixedCriteriaIDs.Clear();
                cachedFixedCriteriaIDs.Clear();
            }
            finally
            {
                if(lk != null)
                    lk.Dispose();
            }

            try
            {
                // Projects only the key column, so each element is one key value.
                IList statusDescriptions = session.CreateQuery(this.FilterType, this.Filter_Criteria, null).Project(new string[] { this.FilterIDColName });

                ConcurrentDictionary<object, object> blocklist = new ConcurrentDictionary<object, object>();
                foreach (var blockID in statusDescriptions)
                {
                    blocklist.TryAdd(blockID, null);
                }
                // Assigned only after the full set is built, so a failed query leaves the previous
                // pages in place.
                pages = blocklist;
            }
            catch (Exception err)
            {
                Log.WriteException(LogLevel.ERROR, err, "Error updating the result of filter {0}", this.FilterID);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The order of the checks matters. A type deriving from both Entity and ReviewBase is
        /// accepted at the Entity check, before the exclusions are reached.
        /// </summary>
        private bool IsCachableFilter(Type type)
        {
            if (type == null || type.IsInterface)
            {
                return false;
            }
            if (typeof(Entity).IsAssignableFrom(type))
            {
                return true;
            }
            if(typeof(AbstractIntegritiObject).IsAssignableFrom(type))
            {
                return true;
            }
            if (typeof(ReviewBase).IsAssignableFrom(type) ||
                typeof(IXLAVO.Integriti.DbObjects.Alert.Alert).IsAssignableFrom(type) ||
                typeof(CommunicationMessage).IsAssignableFrom(type) ||
                typeof(ChallengeResponse).IsAssignableFrom(type))
            {
                return false;
            }
            if (typeof(IXLAVO.ORM.DBObject).IsAssignableFrom(type))
            {
                return true;
            }
            return false;
        }

        internal void RefreshPages(ISession session)
        {
            List<object> localFixedCriteriaIDs;
            List<object> localCachedFixedCriteriaIDs;
            // The sets are snapshotted and cleared under the lock, so tracking calls made during
            // the query land in the next refresh.
            WriteLock lk = new WriteLock(fixedCriteriaIDsMutex);
            try
            {
                localFixedCriteriaIDs = fixedCriteriaIDs.ToList();
                localCachedFixedCriteriaIDs = cachedFixedCriteriaIDs.ToList();
                fixedCriteriaIDs.Clear();
                cachedFixedCriteriaIDs.Clear();
            }
            finally
            {
                if(lk != null)
                    lk.Dispose();
            }

            // The sets are cleared even for a type that can't be cached, which keeps them from
            // growing.
            if (!this.IsCachable)
            {
                return;
            }

            // Keys queued by TrackAdded are only dropped, not re-queried.
            foreach (var add in localFixedCriteriaIDs)
            {
                object removed;
                pages.TryRemove(add, out removed);
            }
            // Example: if TrackRemoved queued 5 and 9 and only 9 still matches, the query returns
            // 9. Key 5 is then removed and 9 is kept or re-added.
            FilterExpression criteria = Filter.And(Filter.AnyOf(this.FilterIDColName, localCachedFixedCriteriaIDs), this.Filter_Criteria);

            IList statusDescriptions = session.CreateQuery(this.FilterType, criteria, null).Project(new string[] { this.FilterIDColName });

            var blocklist = new HashSet<object>(statusDescriptions.Cast<object>());
            foreach (var blockID in localCachedFixedCriteriaIDs.Where(c => !blocklist.Contains(c)))
            {
                object value;
                pages.TryRemove(blockID, out value);
            }

            // TryAdd leaves keys that are already present untouched.
            foreach (var blockID in statusDescriptions)
            {
                pages.TryAdd(blockID, null);
            }
        }

        /// <summary>
        /// Reads pages without the lock, relying on ConcurrentDictionary.
        /// </summary>
        internal bool ContainsPage(object id)
        {
            return pages.ContainsKey(id);
        }

        internal void TrackAdded(List<object> CachedID)
        {
            WriteLock lk = new WriteLock(fixedCriteriaIDsMutex);
            try
            {
                foreach (var id in CachedID)
                {
                    fixedCriteriaIDs.Add(id);
                    cachedFixedCriteriaIDs.Remove(id);
                }
            }
            finally
            {
                if (lk != null)
                    lk.Dispose();
            }
        }
        internal void TrackRemoved(List<object> CachedID)
        {
            WriteLock lk = new WriteLock(fixedCriteriaIDsMutex);
            try
            {
                foreach (var id in CachedID)
                {
                    cachedFixedCriteriaIDs.Add(id);
                    fixedCriteriaIDs.Remove(id);
                }
            }
            finally
            {
                if (lk != null)
                    lk.Dispose();
            }
        }
        /// <summary>
        /// Checks only the pending sets, not pages. A key that is already cached but not queued
        /// yields DefinitionIsStale.
        /// </summary>
        internal bool IsInFilter(object id)
        {
            ReadLock lk = new ReadLock(fixedCriteriaIDsMutex);
            try
            {
                if (fixedCriteriaIDs.Contains(id) || cachedFixedCriteriaIDs.Contains(id))
                {
                    return true;
                }
                return DefinitionIsStale;
            }
            finally
            {
                if (lk != null)
                    lk.Dispose();
            }
        }
    }

    /// <summary>
    /// HandleHealthEvent has an empty body, so every event it receives is ignored.
    /// </summary>
    internal class HealthMonitorLogEventListener : IHealthEventHandler
    {
        public HealthMonitorLogEventListener()
        {
        }

        public void HandleHealthEvent(HealthMonitorLogEventTypes ID)
        {
        }
    }
}
