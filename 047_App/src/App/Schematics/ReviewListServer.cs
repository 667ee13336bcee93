/*
 * Serves review records to a DevExpress server-mode grid by wrapping a remote review query and
 * fetching rows in small windows on demand. ApplyFilter stores a time filter and filter expression
 * and flags a re-query; the next Apply or OnInitialize pushes them to the query, clears the row
 * cache and reports the new count. The indexer returns a cached row or fetches a block around the
 * requested index, resolving each record through a persistence context before caching it. A
 * descending sort on either time-generated column makes the indexer read rows from the end, and
 * change notifications from the query request a refresh through the base class.
 */
namespace App.Schematics
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using DevExpress.Data;
    using DevExpress.Data.Filtering;

    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.Logging;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.RPC;
    using IXLAVO.Util;

    public class ReviewListServer : App.Grid.ServerListBase
    {
        /// <summary>
        /// Rows fetched on a forward cache miss; a reverse miss fetches twice this many.
        /// </summary>
        private const int CacheDefaultBufferSize = 15;
        private Type type;
        private IReviewQuery query;
        /// <summary>
        /// Resolves references of fetched records before they are cached; its reference cache is
        /// replaced on every forced flush.
        /// </summary>
        private global::Singletons.RemotePersistenceContext packer;

        /// <summary>
        /// Row count last returned by the query; reverse index mapping and
        /// GetAllFilteredAndSortedRows both depend on it.
        /// </summary>
        private int rowCount;

        /// <summary>
        /// Written by ApplyFilter and read in ApplyQueryParameters; volatile makes each read see
        /// the latest write.
        /// </summary>
        private volatile ReviewTimeFilter timeFilter;
        private volatile FilterExpression filterExpression;
        private volatile bool queryRequired;

        /// <summary>
        /// Set only from a sort on a time-generated column; when true the indexer mirrors indices
        /// against rowCount.
        /// </summary>
        private bool reverseRows;

        /// <summary>
        /// Keyed by the query's own row order, not the display order, so forward and reversed reads
        /// share entries.
        /// </summary>
        private readonly ConcurrentDictionary<int, object> cache = new ConcurrentDictionary<int, object>();

        public ReviewListServer(ISynchronizeInvoke invoker, App.Grid.ICountable cancellationManager)
            : base(invoker, cancellationManager) 
        {
            this.query = ClientContext.ClientSession.Services.ReviewServices.CreateQuery();
            this.packer = new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext);

            this.query.DataChanged += this.ApiDataChanged;
            this.query.QueryProgress += this.ForwardQueryProgress;
        }

        public event EventHandler<ProgressEventArgs> Progress;

        public override Type ElementType
        {
            get
            {
                return this.type;
            }

            set
            {
                // Only Review is accepted; any other type throws.
                if (!typeof(Review).Equals(value))
                {
                    throw new NotSupportedException();
                }

                this.type = value;
            }
        }

        public override FilterExpression CurrentFilter
        {
            get
            {
                // Filtering goes through ApplyFilter instead, so this property throws on both get
                // and set.
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public override bool IsAutoLoadEnabled
        {
            get
            {
                return this.query.RefreshEnabled;
            }

            set
            {
                this.query.RefreshEnabled = value;
            }
        }

        public override bool IsBusy
        {
            get
            {
                // Maps busy to the query's paused state.
                return this.query.RefreshPaused;
            }

            set
            {
                this.query.RefreshPaused = value;
            }
        }

        internal void ApplyFilter(ReviewTimeFilter newTimeFilter, FilterExpression newFilterExpression)
        {
            this.timeFilter = newTimeFilter;
            this.filterExpression = newFilterExpression;

            // Makes the next Apply or OnInitialize call ApplyQueryParameters rather than a plain
            // refresh.
            this.queryRequired = true;

            this.ScheduleRefresh(true);
        }

        internal void CancelRefresh()
        {
            this.query.Cancel();
        }

        public override void Apply(
            CriteriaOperator filterCriteria,
            ICollection<ServerModeOrderDescriptor[]> sortInfo,
            int groupCount,
            ICollection<ServerModeSummaryDescriptor> groupSummaryInfo,
            ICollection<ServerModeSummaryDescriptor> totalSummaryInfo)
        {
            // Sort and filter changes are ignored until the base state is Active.
            if (this.CurrentState != State.Active)
            {
                return;
            }

            // Takes the first non-empty group of sort descriptors and the first descriptor in it;
            // any further sorts are ignored, and a null sortInfo yields null.
            var singleSortInfo = sortInfo?.Where(x => x.Any()).FirstOrDefault()?.FirstOrDefault();

            if (singleSortInfo != null)
            {
                var descriptor = singleSortInfo.SortExpression as OperandProperty;

                // A sort on any other column leaves reverseRows unchanged and does not reorder
                // rows.
                if (this.IsTimeGeneratedColumn(descriptor.PropertyName))
                {
                    this.reverseRows = singleSortInfo.IsDesc;
                }
            }

            if (this.queryRequired)
            {
                this.ApplyQueryParameters();
            }
        }

        public bool IsTimeGeneratedColumn(string propertyName)
        {
            // Exact, case-sensitive match on either column name.
            return propertyName.Equals("UTCTimeGenerated") || propertyName.Equals("LocalTimeGenerated");
        }

        protected virtual void ApplyQueryParameters()
        {
            // Cleared before querying so that an ApplyFilter arriving during the call sets it
            // again and is picked up later.
            this.queryRequired = false;

            int recordCount = 0;
            // SyncLock serializes this call with the Refresh in OnDataChanged.
            lock (this.SyncLock)
            {
                recordCount = this.query.SetQueryParameters(this.timeFilter, this.filterExpression);
            }

            // Forces a cache flush because cached rows belong to the previous filter.
            this.SetRecordCount(recordCount, true);
        }

        protected override void OnInitialize()
        {
            // An initial load applies a pending filter; otherwise it refreshes with the current
            // parameters.
            if (this.queryRequired)
            {
                this.ApplyQueryParameters();
            }
            else
            {
                this.OnDataChanged();
            }
        }

        private void OnDataChanged()
        {
            int recordCount = 0;
            lock (this.SyncLock)
            {
                // Refresh returns the new row count; the cache is not flushed, so already cached
                // rows are kept.
                recordCount = this.query.Refresh();
            }

            this.SetRecordCount(recordCount, false);
        }

        private void SetRecordCount(int recordCount, bool forceCacheFlush)
        {
            if (forceCacheFlush)
            {
                this.cache.Clear();

                // A fresh reference cache stops resolved objects from the old result set being
                // reused.
                this.packer.referenceCache = new IXLAVO.ORM.Engine.WeakReferenceCache();
            }

            this.rowCount = recordCount;

            // Passes the flush flag on to the base loading notification.
            base.RaiseLoadingChanged(forceCacheFlush);
        }

        public override IList GetAllFilteredAndSortedRows()
        {
            // Rows come straight from the query in its own order, neither reversed nor resolved
            // through the persistence context.
            return this.query.GetRange(0, this.rowCount);
        }

        public override int Count
        {
            get
            {
                return this.rowCount;
            }
        }

        public override object this[int index]
        {
            set
            {
                throw new NotSupportedException();
            }

            get
            {
                // With 100 rows and reverseRows set, display index 0 reads query row 99.
                return this.reverseRows ? this.GetReverseSortedRow(index) : this.GetRow(index);
            }
        }

        public override int IndexOf(object id)
        {
            // Returns the query's index, not adjusted for reverseRows.
            return this.query.IndexOf(id);
        }

        private object GetRow(int rowIdx)
        {
            // If we don't have the requested row, we need to re-populate the cache. Return the 
            // requested row if it is now cached..
            object record;
            if (!this.cache.TryGetValue(rowIdx, out record))
            {
                // Try and cache the rows ahead of the requested row too. Keep this in mind too when 
                // trying to perform bulk calls for large recordcounts e.g. alert printing.
                this.OnCacheMiss(rowIdx);

                // Still null if the index lies past the query's results or the fetch failed.
                this.cache.TryGetValue(rowIdx, out record);
            }

            return record;
        }

        private object GetReverseSortedRow(int rowIdx)
        {
            // Example: rowCount 100, rowIdx 0 gives 99, rowIdx 99 gives 0.
            var index = this.rowCount - 1 - rowIdx;

            // If we don't have the requested row, we need to re-populate the cache. Return the 
            // requested row if it is now cached..
            object record;
            if (!this.cache.TryGetValue(index, out record))
            {
                // Try and cache the rows around the requested row too. Keep this in mind too when 
                // trying to perform bulk calls for large recordcounts e.g. alert printing.
                this.OnReverseCacheMiss(index);

                // Still null if the fetch failed or returned no row at this index.
                this.cache.TryGetValue(index, out record);
            }

            return record;
        }

        private void OnReverseCacheMiss(int rowIdx)
        {
            try
            {
                // Cache rows
                int rangeStartIdx = Math.Max(0, rowIdx - (CacheDefaultBufferSize - 1));
                // The window starts up to 14 rows before the index and spans 30, covering rows on
                // both sides on screen; index 99 fetches 85 to 114, index 5 fetches 0 to 29.
                int rangeCount = 2 * CacheDefaultBufferSize;
                // Near the end the query may return fewer items than asked, so the loop uses
                // range.Count.
                IList range = this.query.GetRange(rangeStartIdx, rangeCount);
                for (int i = 0; i < range.Count; i++)
                {
                    // Cached values are the resolved objects, not the raw query items.
                    object packed = global::Singletons.RemotePersistenceContext.ResolveReferences(this.packer, range[i], false);
                    this.cache[rangeStartIdx + i] = packed;
                }
            }
            catch (Exception e)
            {
                // The error is logged and swallowed; the caller then returns null for the row.
                Log.WriteException(LogLevel.Error, e, "Error in ListServer.OnCacheMiss ({0})", rowIdx);
            }
        }

        private void OnCacheMiss(int rowIdx)
        {
            try
            {
                // Cache rows
                IList range = this.query.GetRange(rowIdx, CacheDefaultBufferSize);
                // The window starts at the requested index; index 40 caches 40 to 54.
                for (int i = 0; i < range.Count; i++)
                {
                    object packed = global::Singletons.RemotePersistenceContext.ResolveReferences(this.packer, range[i], false);
                    this.cache[rowIdx + i] = packed;
                }
            }
            catch (Exception e)
            {
                // As on a reverse miss, failure leaves the row uncached and GetRow returns null.
                Log.WriteException(LogLevel.Error, e, "Error in ListServer.OnCacheMiss ({0})", rowIdx);
            }
        }

        private void ApiDataChanged(object sender, EventArgs e)
        {
            this.ScheduleRefresh(true);
        }

        private void ForwardQueryProgress(object sender, ProgressEventArgs e)
        {
            // Forwards the query's own sender, not this server.
            this.Progress?.Invoke(sender, e);
        }

        public override void Dispose()
        {
            base.Dispose();

            this.cache.Clear();

            if (this.query != null)
            {
                // The query is released and nulled, so a second Dispose skips the release.
                Util.ReleaseRemoteObject(this.query);

                this.query = null;
            }
        }
    }
}
