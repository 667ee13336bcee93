using DevExpress.Data;
using DevExpress.Data.Filtering;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;

namespace App.Grid
{
    // Server mode list source backed by a remote data query.
    //    State changes reported by the query are pushed into the rows already cached locally,
    //    so bound items stay current without a full reload.
    public class RpcServerModeSource : ServerListBase, IDisposable
    {
        // The number of rows fetched from the server per page.
        private const int PageSize = 25;

        private Type mEntityType;
        private IDataQuery mDataQuery;
        private readonly EntityMapper mLocalEntityCache;
        private int mCount;
        private CriteriaOperator mCriteria;
        private IEnumerable<ServerModeOrderDescriptor> mSortInfo;
        private FilterExpression mFilterExpression;
        private PropertyDescriptor mIndexedPropertyDescriptor;
        private readonly CriteriaFilterVisitor mFilterExpressionVisitor = new CriteriaFilterVisitor();
        private readonly RowCache mInMemoryIndexedProperty = new RowCache();
        private volatile bool mNeedsQuerying = true;

        /// <summary>
        /// Initialises a new instance of the <see cref="RpcServerModeSource"/> class.
        /// </summary>
        /// <param name="synchronizingObject">The object used to marshal the event handler calls issued when an element is changed.</param>
        /// <param name="sourceDescriptor">The countable object passed on to the base list.</param>
        public RpcServerModeSource(ISynchronizeInvoke synchronizingObject, ICountable sourceDescriptor) : base(synchronizingObject, sourceDescriptor)
        {
            // Property changes and operator collection changes both raise events that are handled
            // below.
            mDataQuery = ClientContext.ClientSession.DataServices.CreateRefreshQuery(EntityRefreshTypes.Entity |  EntityRefreshTypes.State);
            mLocalEntityCache = new EntityMapper(ClientContext.ClientSession.Services.DefaultPersistenceContext);

            mDataQuery.DataChanged += OnDataChanged;
            mDataQuery.StateChanged += OnDataStateChanged;
        }

        #region Property Overrides

        /// <summary>
        /// Auto loading and the busy state map directly onto the refresh switches of the remote
        /// query.
        /// </summary>
        public override bool IsAutoLoadEnabled { get => mDataQuery.RefreshEnabled; set => mDataQuery.RefreshEnabled = value; }
        public override bool IsBusy { get => mDataQuery.RefreshPaused; set => mDataQuery.RefreshPaused = value; }
        public EntityRefreshTypes RefreshTypes
        {
            get => mDataQuery.RefreshTypes;
            set => mDataQuery.RefreshTypes = value;
        }

        public System.Type EntityType => ElementType;

        /// <summary>The server filter of the rows (CurrentFilter).</summary>
        public FilterExpression Criteria { get => CurrentFilter; set => CurrentFilter = value; }

        /// <summary>When set, the rows stop following the server's changes (IsBusy).</summary>
        public bool LiveRefreshPaused { get => IsBusy; set => IsBusy = value; }

        public override System.Type ElementType
        {
            get => mEntityType;
            set
            {
                if (mEntityType != value)
                {
                    mEntityType = value;
                    // Rows are patched through this descriptor when the server reports state
                    // changes. If the type has no IndexedProperty, EntityType is used instead.
                    mIndexedPropertyDescriptor = DBObjectTypeInfo.Get(mEntityType).GetPropertyDescriptor(nameof(IDOperator.IndexedProperty));

                    if (mIndexedPropertyDescriptor == null)
                    {
                        mIndexedPropertyDescriptor = DBObjectTypeInfo.Get(mEntityType).GetPropertyDescriptor(nameof(IDOperator.EntityType));
                    }
                    // Cached rows and the count belong to the old type, so they are discarded.
                    mInMemoryIndexedProperty.ClearCache();
                    mCount = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets a custom filter expression which the current instance is filtered with.
        /// </summary>
        /// <value>A <see cref="IXLAVO.ORM.Criteria.FilterExpression"/> object, which represents the filter expression.</value>
        public override FilterExpression CurrentFilter
        {
            get => mFilterExpression;
            set
            {
                // Assigning an equal filter does nothing, so no requery or refresh happens.
                if (!Misc.NullSafeEquals(mFilterExpression, value))
                {
                    mFilterExpression = value;
                    mNeedsQuerying = true;
                    ScheduleRefresh(true);
                }
            }
        }

        #endregion

        #region Server Mode Service IL Query and Convert
        // Note: there is a critical difference between IEnumerable<ServerModeOrderDescriptor[]> and IEnumerable<ServerModeOrderDescriptor>.
        // The first type of element has sorting with priority, the second - doesn't.
        // So, the following is the general notion: that the size of the enumeration suggests what built-in Sorting moves are made.
        // Grouping is simple - its moves are implicit by the Sorting ones and require no special treatment.
        // Here, third parameter is a count of sort criteria that relate to grouping

        public override void Apply(CriteriaOperator filterCriteria,
                                   ICollection<ServerModeOrderDescriptor[]> sortInfo,
                                   int groupCount,
                                   ICollection<ServerModeSummaryDescriptor> groupSummaryInfo,
                                   ICollection<ServerModeSummaryDescriptor> totalSummaryInfo)
        {

            // The filter is compared to the current one, so an unchanged filter does not force a
            // requery by itself.
            if (!Misc.NullSafeEquals(mCriteria, filterCriteria))
            {
                mCriteria = filterCriteria;
                mNeedsQuerying = true;
            }

            // Only the first descriptor of each sort group is kept and empty groups are dropped,
            // so a group sorted on several columns is ordered here by its leading column alone. A
            // null sortInfo leaves the previous sort in place.
            IEnumerable<ServerModeOrderDescriptor> sorting = sortInfo?.Where(x => x.Any()).Select(x => x[0]);
            if (sorting != null && !SortsEqual(mSortInfo, sorting))
            {
                mSortInfo = sorting;
                mNeedsQuerying = true;
            }

            //If we are in the middle of a multi batch update, don't query until they're done with it
            if (suspendCount != 0)
            {
                // While updates are suspended, only the flag is set. The query is rebuilt by a
                // later Apply or OnInitialize once the batch is finished.
                mNeedsQuerying = true;
                return;
            }
            if (mNeedsQuerying)
            {
                RebuildQuery();
            }
        }



        protected virtual void RebuildQuery()
        {
            // The flag is cleared before the rebuild, so a change that arrives while the query
            // runs sets it again rather than being lost.
            mNeedsQuerying = false;

            QParams query = new QParams(mEntityType);

            mFilterExpressionVisitor.EntityType = mEntityType;
            mFilterExpressionVisitor.Criteria = query;

            //Convert the ExpressionCriteria to an FilterExpression object which can the be passed into the server to be run as a server side data query
            FilterExpression filter = null;

            if (null != mCriteria)
            {
                filter = mCriteria.Accept(mFilterExpressionVisitor) as FilterExpression;
            }

            //Add the custom query if it is not null
            if (null != mFilterExpression)
            {
                if (null != filter)
                {
                    // The custom filter and the grid filter must both hold.
                    filter = Filter.And(mFilterExpression, filter);
                }
                else
                {
                    filter = mFilterExpression;
                }
            }

            //Add the sort criteria
            SortExpression sort = new SortExpression();
            if (mSortInfo != null)
            {
                foreach (ServerModeOrderDescriptor expression in mSortInfo)
                {
                    sort.Add(GetFilterPathName(expression, query), expression.IsDesc ? SortOrder.Descending : SortOrder.Ascending);
                }
            }

            //If the quality used did not specify a default sort column, we always add one to prevent exceptions as the 
            //server will try to sort the entities and will break on lights
            if (!sort.SortCriteria.Any())
            {
                if (typeof(Entity).IsAssignableFrom(mEntityType))
                {
                    sort.Add(nameof(Entity.Name), SortOrder.Ascending);
                }
                else if (typeof(AbstractIntegritiObject).IsAssignableFrom(mEntityType))
                {
                    sort.Add(nameof(AbstractIntegritiObject.ModifiedDate), SortOrder.Ascending);
                }
            }

            query.Where(filter);
            query.OrderBy(sort);

            RunQuery(query);
        }

        //Translates the filter name of a property in an object to the corresponding filterable name
        // Default behavior is to just return the passed name
        //This now handles cases where ICriteria type paths are passed e.g. common.lastKnownControllerState
        private string GetFilterPathName(ServerModeOrderDescriptor sortExpression, QParams query)
        {
            // The sort expression must be an OperandProperty. Any other operand leaves the cast
            // null and throws.
            var property = (sortExpression.SortExpression as OperandProperty).PropertyName;
            return GetFilterPathName(mEntityType, property);
        }

        //Utility to get the FilterPathName attribute from a property path of a given entity type
        private string GetFilterPathName(Type entityType, string path)
        {
            var pd = ReflectionHelper.GetPropertyDescriptor(entityType, path);

            if (pd == null)
            {
                // Paths that do not resolve to a property are passed to the server unchanged.
                return path;
            }

            var filterablePath = pd.Attributes.OfType<PersistedPropertyAttribute>().FirstOrDefault();
            if(filterablePath == null || string.IsNullOrEmpty(filterablePath.PropertyName)) 
            { 
                return path; 
            }

            // The attribute renames only the last segment of the path. For example, "common.state"
            // with a PersistedPropertyAttribute name of "stateId" becomes "common.stateId".
            var propParts = path.Split('.');
            if(propParts.Length > 1)
            {
                return string.Join(".", propParts.Take(propParts.Length - 1)) + "." + filterablePath.PropertyName;
            }
            return filterablePath.PropertyName;

        }

        protected override void OnInitialize()
        {
            if (mNeedsQuerying)
            {
                RebuildQuery();
                return;
            }
            // With no pending changes, the existing server query is refreshed instead of rebuilt.
            RunQuery(null);
        }


        #endregion

        #region Indexed Property query and convert
        /// <summary>
        /// Executes the query entities.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Sets the query parameters of the remote data query, clears the local caches and prefetches the current page.
        /// </para>
        /// </remarks>
        /// <param name="query">The query.</param>
        private void RunQuery(QParams query)
        {

            int count = 0;

            lock(SyncLock)
            {
                //Recreate the server-side entity count query
                if (query != null)
                {
                    //run the remote query with the given entity type and query.
                    count = mDataQuery.SetQueryParameters(mEntityType, query);
                }
                else
                {
                    //refresh using the existing query parameters.
                    count = mDataQuery.Refresh();
                }

                mInMemoryIndexedProperty.ClearCache();
                mLocalEntityCache.InstanceCache.Clear();
                // Both caches are emptied before the prefetch, so rows from the previous query can
                // never be returned under their old positions.
                PrefetchCurrentPosition();

                // The count is published only after the prefetch, and both happen under SyncLock.
                mCount = count;
            }

            // A null query means a refresh from OnInitialize, so no loading event is raised.
            RaiseLoadingChanged(query != null /* don't send events when initializing */);
        }

        private void PrefetchCurrentPosition()
        {
            // This fetches 50 rows starting at sourceDescriptor.Count, whatever page size is used
            // elsewhere.
            GetRange(sourceDescriptor.Count, 50);
        }

        public override IList GetAllFilteredAndSortedRows()
        {
            // This fetches every row in the current result, and each one is added to the caches.
            return GetRange(0, mCount);
        }

        public override int Count
        {
            get => mCount;
        }


        /// <summary>
        /// An indexer directly exposed to the Control to retrieve the data in a bound manner
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override Object this[int index]
        {
            get
            {
                if (!mInMemoryIndexedProperty.TryGetRow(index, out var instance))
                {
                    //We don't care if these fail, eventually they will succeed.
                    TryPageInstance(index);
                    // If paging failed, this lookup also misses and the indexer returns null. A
                    // later access retries the fetch.
                    mInMemoryIndexedProperty.TryGetRow(index, out instance);
                }
                return instance;
            }
            set => throw new NotSupportedException();
        }


        //Pages an instance into local memrory
        private void TryPageInstance(int index)
        {
            try
            {
                // A page of PageSize rows is fetched starting at the requested index. For example,
                // index 40 loads rows 40 to 64.
                GetRange(index, PageSize);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, "Index layer out of range crash", index);
            }
        }


        //Gets a portion of the results from the server.
        private IList GetRange(int start, int count)
        {
           
            var range = mDataQuery.GetRange(start, count);
            for (int i = 0; i < range.Count; i++)
            {

                var instance = mLocalEntityCache.GetOrCreate(range[i], false);

                // The value is discarded, and the property is read only so that its getter runs
                // before the row is cached.
                _ = (instance as Entity)?.State;

                //Force all these DBObjects into the local cache
                mInMemoryIndexedProperty[start + i] = instance;
            }
            return range;
        }


        public override int IndexOf(object id)
        {
            // The position comes from the server query, not from the local cache.
            return mDataQuery.IndexOf(id);
        }
        #endregion

        #region OnDataChanged / OnStateChanged

        /// <summary>
        /// Handles the DataChanged event of the remote data query.
        /// </summary>
        /// <param name="sender">The instance raising the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDataChanged(object sender, EventArgs e)
        {
            ScheduleRefresh(true);
        }

        /// <summary>
        /// Handles the StateChanged event of the remote data query.
        /// </summary>
        /// <param name="sender">The instance raising the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDataStateChanged(object sender, EventArgs e)
        {
            if (mIndexedPropertyDescriptor == null)
            {
                return;
            }

            //Ensure any clients in the memory cache get updated
            foreach (DBObject entity in mDataQuery.GetStateChanges())
            {
                // The reported entity goes through the local entity cache, and the result is what
                // is assigned to the row below.
                var cloned = (DBObject)mLocalEntityCache.GetOrCreate(entity, false);
                var id = entity.GetIdentity();

                // Only rows already paged in are patched. Changes for rows that were never fetched
                // are ignored here.
                if (mInMemoryIndexedProperty.TryGetRowByIdentity(id, out var memoryinstance))
                {
                    // The cached row object stays in place and only its indexed property is
                    // replaced, so references held by the grid see the new value.
                    mIndexedPropertyDescriptor.SetValue(memoryinstance, cloned);
                }
            }

            //This removes unnecessary called to Grid ItemsChanged
            ScheduleRefresh(false);
        }

        #endregion

        #region Dispose
        public override void Dispose()
        {
            base.Dispose();

            mInMemoryIndexedProperty.ClearCache();
            // Because the query is set to null after release, a second Dispose skips the release.
            if (null != mDataQuery)
            {
                IXLAVO.RPC.Util.ReleaseRemoteObject(mDataQuery);
                mDataQuery = null;
            }
        }
        #endregion

        // Holds the fetched rows, both by their position in the list and by their identity.
        private class RowCache
        {
            /// <summary>
            /// Concurrent dictionaries allow paging and state updates to touch the cache from
            /// different threads.
            /// </summary>
            private readonly ConcurrentDictionary<int, Object> mMemoryCache = new ConcurrentDictionary<int, object>();
            private readonly ConcurrentDictionary<Object, Object> mIdentityCache = new ConcurrentDictionary<Object, Object>();

            public void ClearCache()
            {
                mMemoryCache.Clear();
                mIdentityCache.Clear();
            }

            public bool TryGetRow(int index, out Object instance)
            {
                return mMemoryCache.TryGetValue(index, out instance);
            }

            public object this[int index]
            {
                get => mMemoryCache[index];
                set
                {
                    mMemoryCache[index] = value;
                    // Each value must be a DBObject or the cast throws. A later row with the same
                    // identity replaces the earlier identity entry.
                    mIdentityCache[((DBObject)value).GetIdentity()] = value;
                }
            }

            internal bool TryGetRowByIdentity(object identity, out object entity)
            {
                return mIdentityCache.TryGetValue(identity, out entity);
            }
        }
    }
}
