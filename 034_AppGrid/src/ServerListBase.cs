/*
 * Serves as the abstract, read-only base for a DevExpress server-mode list. Subclasses supply the
 * row count, indexer, filtering and sorting, while this class supplies refresh plumbing and
 * minimal answers for the rest of IListServer, IList and ICollection. Refresh requests pass
 * through a 100 ms throttle into RequestRefresh, which runs OnInitialize on the first call or
 * after a reinitializing request. It then raises Changed on the synchronizer's thread, collapsing
 * queued invocations into one. SuspendUpdates and ResumeUpdates nest by count, and the outermost
 * resume schedules a reinitializing refresh. Column descriptors come from EntityCatalog when it
 * knows the element type, otherwise from reflection.
 */
using System;
using System.ComponentModel;
using System.Collections;
using DevExpress.Data;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using System.Linq;
using System.Reflection;
using DevExpress.Utils;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects;
using System.Threading;
using IXLAVO.Util;

namespace App.Grid
{
    public abstract class ServerListBase : IListServer, IList, ICollection, IEnumerable, ITypedList, IDisposable
    {
        protected readonly object SyncLock = new object();

        /// <summary>
        /// Both ScheduleRefresh and QueueRefresh pass their requests through this one throttle's
        /// Debounce with a 100 ms window.
        /// </summary>
        protected ThrottledAction RefreshThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(100));
        protected static PropertyDescriptorFactory DescriptorFactory = new PropertyDescriptorFactory();

        /// <summary>
        /// This flag is set just before RaiseChanged is queued with BeginInvoke and cleared when
        /// RaiseChanged runs, so off-thread refreshes made in between queue no second invocation.
        /// </summary>
        private volatile bool invokePending = false;
        private ISynchronizeInvoke synchronizer;
        protected int suspendCount;

        public event EventHandler<bool> LoadingChanged;
        public event EventHandler Changed;

        protected ICountable sourceDescriptor;

        protected abstract void OnInitialize();

        public enum State { Inactive, Active }

        /// <summary>Active once the list has been initialized the first time.</summary>
        public State CurrentState { get; private set; }
        /// <summary>
        /// Unlike Changed, LoadingChanged is delivered with a blocking Invoke when called off the
        /// synchronizer's thread, so the caller waits for its handlers. The handler is copied to a
        /// local first, so an unsubscribe between the check and the call cannot null it.
        /// </summary>
        protected void RaiseLoadingChanged(bool isLoading)
        {
            // send the event(s)
            var evt = LoadingChanged;
            if (evt != null)
            {
                if (synchronizer.InvokeRequired)
                {
                    synchronizer.Invoke(evt, new object[] { this, isLoading });
                }
                else
                {
                    evt(this, isLoading);
                }
            }
        }

        /// <summary>
        /// This starts true, so the first RequestRefresh runs OnInitialize; ScheduleRefresh(true)
        /// sets it again, while QueueRefresh leaves it alone.
        /// </summary>
        private bool needsInitialize = true;

        protected void RequestRefresh()
        {
            // The flag is read and cleared before OnInitialize runs, so a refresh arriving during
            // initialization does not initialize again.
            var initialize = needsInitialize;
            needsInitialize = false;

            if (initialize)
            {
                OnInitialize();
                CurrentState = State.Active;
            }

            // Debounced calls ask to run on the timer thread, so this path marshals Changed onto
            // the synchronizer's thread asynchronously.
            if (synchronizer.InvokeRequired)
            {
                // is there an invokation already in queue?
                if (invokePending)
                {
                    return; // there is already an invokation in queue
                }

                invokePending = true;

                // queue invokation
                synchronizer.BeginInvoke(new System.Action(RaiseChanged), new object[] { });
            }
            else
            {
                RaiseChanged();
            }
        }
            
        private void RaiseChanged()
        {            
            invokePending = false;
            Changed?.Invoke(this, new EventArgs());
        }
        
        /// <summary> 
        ///  Marks the start of a batch of changes during which no refresh is scheduled.
        /// </summary>
        public void SuspendUpdates()
        {
            // In this class only ResumeUpdates reads this count; subclasses can also see it
            // because it is protected.
            suspendCount++;
        }


        /// <summary> 
        ///  Marks the end of a batch of changes; the last one schedules a refresh.
        /// </summary>
        public void ResumeUpdates()
        {
            // Unbalanced resumes are ignored rather than driving the count negative; two suspends
            // then three resumes schedule one refresh, on the second resume.
            if (suspendCount > 0)
            {                
                if (--suspendCount == 0)
                {
                    ScheduleRefresh(true);
                }
            }
        }

        protected void ScheduleRefresh(bool reinitialize)
        {
            if(reinitialize)
                needsInitialize = true;

            RefreshThrottle.Debounce(() =>
            {
                RequestRefresh();
            }, alwaysRunOnTimerThread: true);
        }

        /// <summary>
        /// Unlike ScheduleRefresh, this never sets needsInitialize, so OnInitialize reruns only if
        /// an earlier request already asked for it.
        /// </summary>
        public void QueueRefresh()
        {
            RefreshThrottle.Debounce(() =>
            {
                RequestRefresh();
            }, alwaysRunOnTimerThread: true);
        }

        #region IListServer implementation

        /// <summary>
        /// Handlers added to these two events are discarded, so nothing is ever raised through
        /// them.
        /// </summary>
        event EventHandler<ServerModeExceptionThrownEventArgs> IListServer.ExceptionThrown { add { } remove { } }
        event EventHandler<ServerModeInconsistencyDetectedEventArgs> IListServer.InconsistencyDetected { add { } remove { } }

        int IListServer.FindIncremental(CriteriaOperator expression, string value, int startIndex, bool searchUp, bool ignoreStartRow, bool allowLoop)
        {
            throw new NotSupportedException();
        }

        object[] IListServer.GetUniqueColumnValues(CriteriaOperator expression, int maxCount, CriteriaOperator filterExpression, bool ignoreAppliedFilter)
        {
            return new object[] { };
        }

        int IListServer.LocateByValue(CriteriaOperator expression, object value, int startIndex, bool searchUp)
        {
            throw new NotSupportedException();
        }

        int IListServer.LocateByExpression(CriteriaOperator expression, int startIndex, bool searchUp)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Empty answers here and in GetTotalSummary mean the list reports no groups and no total
        /// summaries.
        /// </summary>
        List<ListSourceGroupInfo> IListServer.GetGroupInfo(ListSourceGroupInfo parentGroup)
        {
            return new List<ListSourceGroupInfo>();
        }

        List<object> IListServer.GetTotalSummary()
        {
            return new List<object>();
        }

        /// <summary>
        /// Row keys are just row positions: GetRowKey returns the index and this casts it back, so
        /// key 7 maps to row 7 and a key that is not a boxed int throws.
        /// </summary>
        int IListServer.GetRowIndexByKey(object key)
        {
            return (int)key;
        }

        object IListServer.GetRowKey(int index)
        {
            return index;
        }

        void IListServer.Refresh()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Reports success without fetching anything.
        /// </summary>
        public bool PrefetchRows(ListSourceGroupInfo[] groupsToPrefetch, CancellationToken cancellationToken)
        {
            return true;
        }
        #endregion

        public abstract Type ElementType { get; set; }

        /// <summary>
        /// Returns null while ElementType is unset or EntityCatalog is not loaded. Otherwise it
        /// prefers the catalog's descriptors, and falls back to non-hidden public instance
        /// properties, inherited ones included, that carry a DisplayNameAttribute.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            if (null == ElementType || !EntityCatalog.IsLoaded)
                return null;

            var catalog = EntityCatalog.FromType(ElementType);
            if (catalog != null)
                return catalog.GetItemProperties(listAccessors);

            var descriptors = new List<PropertyDescriptor>();
            foreach (PropertyInfo info in ReflectionHelper.GetNonHiddenPropertyInfos(ElementType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy))
            {
                if (AttributeHelper.HasCustomAttribute<DisplayNameAttribute>(info, true))
                    descriptors.Add(DescriptorFactory.Create(info));
            }

            return new PropertyDescriptorCollection(descriptors.ToArray());
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return ElementType.Name;
        }

        #region IList Members

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        bool IList.Contains(object value)
        {
            throw new NotSupportedException();
        }

        int IList.IndexOf(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        bool IList.IsFixedSize { get { throw new NotSupportedException(); } }
        public abstract int Count { get; }
        public abstract object this[int index] { get; set; }
        public abstract int IndexOf(object id);
        /// <summary>
        /// The list reports itself read-only; Add, Insert, Remove, RemoveAt and Clear all throw.
        /// </summary>
        bool IList.IsReadOnly { get { return true; } }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ICollection Members

        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        bool ICollection.IsSynchronized { get { throw new NotSupportedException(); } }
        object ICollection.SyncRoot { get { throw new NotSupportedException(); } }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotSupportedException();
        }

        #endregion

        public abstract bool IsAutoLoadEnabled { get; set; }
        public abstract bool IsBusy { get; set; }

        public abstract IXLAVO.ORM.Criteria.FilterExpression CurrentFilter { get; set; }

        public abstract void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor[]> sortInfo, int groupCount, ICollection<ServerModeSummaryDescriptor> groupSummaryInfo, ICollection<ServerModeSummaryDescriptor> totalSummaryInfo);
        public abstract IList GetAllFilteredAndSortedRows();

        /// <summary>
        /// The synchronizer drives the thread hops in RaiseLoadingChanged and RequestRefresh;
        /// sourceDescriptor is kept for subclasses.
        /// </summary>
        public ServerListBase(ISynchronizeInvoke synchronizer, ICountable sourceDescriptor)
        {
            this.synchronizer = synchronizer;
            this.sourceDescriptor = sourceDescriptor;
        }

        /// <summary>
        /// Two nulls count as equal and a single null as unequal. Otherwise lengths must match and
        /// each position must agree on IsDesc and on SortExpression via Equals, so Name ascending
        /// versus Name descending fails at position 0.
        /// </summary>
        protected static bool SortsEqual(IEnumerable<ServerModeOrderDescriptor> first, IEnumerable<ServerModeOrderDescriptor> second)
        {
            if (first == null || second == null)
                return (first == null && second == null);

            if (first.Count() != second.Count())
                return false;

            for (int i = 0; i < first.Count(); i++)
            {
                // Compare Desc/Asc.
                if (first.ElementAt(i).IsDesc != second.ElementAt(i).IsDesc)
                    return false;

                // Compare name.
                if (!first.ElementAt(i).SortExpression.Equals(second.ElementAt(i).SortExpression))
                    return false;
            }
            return true;
        }

        public virtual void Dispose()
        {
            // Only the throttle is released here; overrides can dispose more.
            RefreshThrottle.Dispose();
        }
    }
}
