/*
 * Runs one query against every item in the session's TrackedItems at the same time and merges the
 * results in memory. OnQueryStarting opens a new session for each tracked item and forwards that
 * session's progress to ReportProgress. Each query method then fans out with Parallel.ForEach,
 * running the same mapping and criteria on each item's session and collecting results in a
 * ConcurrentBag. The bag keeps no order, so Project, GroupBy and ListUncached re-sort the merged
 * results by the criteria's first PropertySort, or by the id property if there is none, before
 * applying the row limit.
 */
namespace Singletons {
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.CSharp.RuntimeBinder;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.Util;
    
    public class ParallelQueryList : ProgressQueryBase {
        
        /// <summary>
        /// The session given to the constructor. Its TrackedItems decide how many sub-queries run,
        /// and GetSessionFactory also hands it back.
        /// </summary>
        protected DbSession source;
        
        internal ParallelQueryList(DbSession session, Type objectType) : 
                base(session, objectType) {
            this.source = session;
        }
        
        protected override SessionWrapperBase GetSessionFactory() {
            return this.source;
        }
        
        protected override void OnQueryStarting() {
            // Any session already stored on an item is passed to ReleaseEnumerator before a new
            // session, opened under the item's name, replaces it.
            foreach (ReviewContext c in source.TrackedItems) {
                if ((SingletonHolder0797.GetSession(c) != null)) {
                    SingletonHolder595.ReleaseEnumerator(SingletonHolder0797.GetSession(c));
                }
                Holder0112.SetSession(c, this.OpenSession(SingletonHolder112.GetName(c)));
                SingletonHolder346.AddProgressHandler(SingletonHolder0797.GetSession(c), new Action<ProgressEventArgs>(this.ReportProgress));
            }
        }
        
        public override int Count() {
            this.BeginExecute();
            int j = 0;
            // Each item is counted on its own thread, so the total is summed with Interlocked.Add,
            // because a plain += could lose updates. Example: items returning 3, 5 and 0 give 8.
            Parallel.ForEach(this.source.TrackedItems, (dbo) => {
                Interlocked.Add(ref j, SharedHolder1243.Count(InstanceHolder1029.Query(SingletonHolder0797.GetSession(dbo), InstanceHolder07.GetMapping(this), SingletonHolder1014.GetCriteria(this))));
            });
            this.ReportStatus(ProgressEventArgs.ProgressStatus.CompletedOK, null);
            return j;
        }
        
        public override IList Project(params string[] toSelect) {
            this.BeginExecute();
            // Copied to a list because the sort column may be appended. toSelect itself stays
            // unchanged, so its Length still tells how many of the caller's columns to return.
            List<string> props = toSelect.ToList();
            PropertySort s = (SingletonHolder08113.GetElements(SingletonHolder662.GetOrdering(SingletonHolder1014.GetCriteria(this))).FirstOrDefault() as PropertySort);
            string order = (((s != null) ? SingletonHolder1143.GetPropertyName(s) : null) ?? DefaultHolder065.GetName(this.idProperty));
            // The sort column has to be fetched from every item for the merged sort. Example:
            // selecting Name and Date sorted by Size gives props Name, Date, Size and
            // orderColIndex 2. Sorting by Date instead gives index 1 and adds nothing.
            int orderColIndex = props.IndexOf(order);
            if ((orderColIndex < 0)) {
                props.Add(order);
                orderColIndex = (props.Count - 1);
            }
            ConcurrentBag<object> o = new ConcurrentBag<object>();
            Parallel.ForEach(this.source.TrackedItems, (dbo) => {
                foreach (object t in InstanceHolder11512.Project(InstanceHolder1029.Query(SingletonHolder0797.GetSession(dbo), InstanceHolder07.GetMapping(this), SingletonHolder1014.GetCriteria(this)), ValueHolder19.ToArray(props))) {
                    // Partitioned objects are attached to the context of the item they came from
                    // before merging, since the bag no longer shows which item produced each row.
                    IDBPartitionedObject p = (t as IDBPartitionedObject);
                    if ((p != null)) {
                        InstanceHolder982.Attach(p, SelfInstanceHolder084.GetContext(SingletonHolder1323.GetSource(dbo)));
                    }
                    o.Add(t);
                }
                });
            int j = InstanceHolder0363.GetLimit(this.m_qparams);
            // A limit of zero means no limit, so Take(Math.Min(o.Count, j)) returns every merged
            // row.
            if ((j == 0)) {
                j = int.MaxValue;
            }
            IEnumerable<object> en;
            if (((s != null) && (SingletonHolder362.GetSortOrder(s) == SortOrder.Descending))) {
                // Rows that are arrays sort by the value at orderColIndex. Any other row, or an
                // index past the row's end, gives a null key.
                en = o.OrderByDescending((db) => (db as object[])?.ElementAtOrDefault(orderColIndex));
            }
            else {
                en = o.OrderBy((db) => (db as object[])?.ElementAtOrDefault(orderColIndex));
            }
            List<object> r;
            // Rows are cut back to the caller's columns, which drops an appended sort column. With
            // one requested column, each row is unwrapped to its first value. Example: toSelect
            // {Name} sorted by Size returns plain Name values.
            if ((toSelect.Length > 1)) {
                r = en.Take(Math.Min(o.Count, j)).Select((db) => ((db is object[] row) ? row.Take(toSelect.Length).ToArray() : db)).ToList();
            }
            else {
                r = en.Take(Math.Min(o.Count, j)).Select((db) => ((db is object[] row) ? row.FirstOrDefault() : db)).ToList();
            }
            this.ReportStatus(ProgressEventArgs.ProgressStatus.CompletedOK, null);
            return r;
        }
        
        public override IList GroupBy(params QueryColumn[] groupColumns) {
            this.BeginExecute();
            List<QueryColumn> groups = groupColumns.ToList();
            PropertySort s = (SingletonHolder08113.GetElements(SingletonHolder662.GetOrdering(SingletonHolder1014.GetCriteria(this))).FirstOrDefault() as PropertySort);
            string order = (((s != null) ? SingletonHolder1143.GetPropertyName(s) : null) ?? DefaultHolder065.GetName(this.idProperty));
            // If no requested column matches the sort property, that property is added as a
            // grouping column. Its alias is the member name that GetDynamicValue and
            // GetDynamicValueDescending read back to sort grouped rows.
            if ((groups.Any((c) => SingletonHolder0932.Matches(SingletonHolder1115.GetName(c), order)) == false)) {
                groups.Add(new QueryColumn(order, ResourceStrings.FromMilliseconds(42100), AggregateFunction.None));
            }
            ConcurrentBag<object> o = new ConcurrentBag<object>();
            Parallel.ForEach(this.source.TrackedItems, (dbo) => {
                foreach (object t in SpriteSheet.Group(InstanceHolder1029.Query(SingletonHolder0797.GetSession(dbo), InstanceHolder07.GetMapping(this), SingletonHolder1014.GetCriteria(this)), SingletonHolder0444.ToArray(groups))) {
                    IDBPartitionedObject p = (t as IDBPartitionedObject);
                    if ((p != null)) {
                        InstanceHolder982.Attach(p, SelfInstanceHolder084.GetContext(SingletonHolder1323.GetSource(dbo)));
                    }
                    o.Add(t);
                }
            });
            int j;
            // Unlike Project and ListUncached, GroupBy treats any limit that is not positive as no
            // limit.
            if ((InstanceHolder0363.GetLimit(this.m_qparams) > 0)) {
                j = InstanceHolder0363.GetLimit(this.m_qparams);
            }
            else {
                j = int.MaxValue;
            }
            IEnumerable<object> en;
            // Both helpers read the same dynamically bound member, so only OrderBy versus
            // OrderByDescending sets the direction. Without a PropertySort, rows go ascending.
            if ((s != null)) {
                if ((SingletonHolder362.GetSortOrder(s) == SortOrder.Descending)) {
                    en = o.OrderByDescending((db) => GetDynamicValue(db));
                }
                else {
                    en = o.OrderBy((db) => GetDynamicValueDescending(db));
                }
            }
            else {
                en = o.OrderBy((db) => GetDynamicValueDescending(db));
            }
            List<object> tk = en.Take(Math.Min(o.Count, j)).ToList();
            this.ReportStatus(ProgressEventArgs.ProgressStatus.CompletedOK, null);
            return tk;
        }
        
        protected override IList ListUncached(IList list) {
            // Full objects are read from each item's session in parallel and attached to their
            // source item's context before they are merged.
            ConcurrentBag<IDBPartitionedObject> o = new ConcurrentBag<IDBPartitionedObject>();
            Parallel.ForEach(this.source.TrackedItems, (dbo) => {
                foreach (IDBPartitionedObject t in InstanceHolder34.Read(InstanceHolder1029.Query(SingletonHolder0797.GetSession(dbo), InstanceHolder07.GetMapping(this), SingletonHolder1014.GetCriteria(this)))) {
                    InstanceHolder982.Attach(t, SelfInstanceHolder084.GetContext(SingletonHolder1323.GetSource(dbo)));
                    o.Add(t);
                }
            });
            // Reported as still running once the merge finishes, while sorting and binding remain.
            this.RaiseProgress(ProgressEventArgs.ProgressStatus.Running, 0, SingletonHolder14010.Format(ResourceStrings.FromMilliseconds(42113), Array.Empty<object>()));
            PropertySort by = (SingletonHolder08113.GetElements(SingletonHolder662.GetOrdering(SingletonHolder1014.GetCriteria(this))).FirstOrDefault() as PropertySort);
            IEnumerable<IDBPartitionedObject> en;
            if (((by != null) && (SingletonHolder362.GetSortOrder(by) == SortOrder.Descending))) {
                // GetSortValue gives the key for each object. With no PropertySort, by is null and
                // the order is ascending.
                en = o.OrderByDescending((c) => this.GetSortValue(c, by));
            }
            else {
                en = o.OrderBy((c) => this.GetSortValue(c, by));
            }
            // The limit follows the same rule as Project, with zero meaning no limit. The
            // enumerator is walked by hand and disposed in finally.
            IEnumerator<IDBPartitionedObject> dbo = en.Take(Math.Min(o.Count, ((InstanceHolder0363.GetLimit(this.m_qparams) != 0) ? InstanceHolder0363.GetLimit(this.m_qparams) : int.MaxValue))).GetEnumerator();
            try {
                while (dbo.MoveNext()) {
                    IDBPartitionedObject t = dbo.Current;
                    // Only objects within the limit are bound to the session's PersistenceContext
                    // and added to the caller's list. That list is both filled and returned.
                    RavenBadge.Bind(t, this.source.PersistenceContext);
                    list.Add(t);
                }
            }
            finally {
                dbo?.Dispose();
            }
            this.RaiseProgress(ProgressEventArgs.ProgressStatus.CompletedOK, 0, SingletonHolder14010.Format(ResourceStrings.FromMilliseconds(42154), Array.Empty<object>()));
            return list;
        }
        
        /// <summary>
        /// Three names, when the item is a ReviewBase, are read through their own getters. Any
        /// other name falls through to a generic property read. The name comes from the sort, or
        /// from the id property when there is no sort.
        /// </summary>
        private object GetSortValue(IDBPartitionedObject item, PropertySort sort) {
            string d = (((sort != null) ? SingletonHolder1143.GetPropertyName(sort) : null) ?? DefaultHolder065.GetName(this.idProperty));
            ReviewBase review = (item as ReviewBase);
            if ((review != null)) {
                if (SingletonHolder0932.Matches(d, ResourceStrings.FromMilliseconds(33258))) {
                    return SingletonHolder802.GetValue(review);
                }
                if (SingletonHolder0932.Matches(d, ResourceStrings.FromMilliseconds(33330))) {
                    return InstanceHolder0908.GetValue(review);
                }
                if (SingletonHolder0932.Matches(d, ResourceStrings.FromMilliseconds(42179))) {
                    return InstanceHolder0672.GetValue(review);
                }
            }
            // With a sort, the read uses idProperty. Without one, it looks up the property named d
            // on the item's object type.
            return DefaultHolder004.GetValue(((sort != null) ? this.idProperty : InstanceHolder050.Find(SingletonHolder733.GetObjectType(item), d)), item);
        }
        
        /// <summary>
        /// Reads, at run time, the member named by the alias that GroupBy gives its added sort
        /// column, using a cached dynamic call site. A null row gives a null key.
        /// </summary>
        private static object GetDynamicValue(object db) {
            object dynamicSetter = db;
            if ((dynamicSetter == null)) {
                return null;
            }
            // The call site is built on first use and then reused for every later key.
            if ((DynamicSites.descendingKeySite == null)) {
                DynamicSites.descendingKeySite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, ResourceStrings.FromMilliseconds(42100), typeof(ParallelQueryList), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
            }
            return DynamicSites.descendingKeySite.Target(DynamicSites.descendingKeySite, dynamicSetter);
        }
        
        /// <summary>
        /// Does the same member lookup as GetDynamicValue but keeps its own cached site. GroupBy
        /// uses it for ascending order.
        /// </summary>
        private static object GetDynamicValueDescending(object db) {
            object dynamicSetter = db;
            if ((dynamicSetter == null)) {
                return null;
            }
            if ((DynamicSites.ascendingKeySite == null)) {
                DynamicSites.ascendingKeySite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, ResourceStrings.FromMilliseconds(42100), typeof(ParallelQueryList), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
            }
            return DynamicSites.ascendingKeySite.Target(DynamicSites.ascendingKeySite, dynamicSetter);
        }
        
        /// <summary>
        /// Holds the two call sites created on demand, so each binding is built once and not once
        /// per sort key.
        /// </summary>
        private static class DynamicSites {
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> descendingKeySite;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ascendingKeySite;
        }
    }
}
