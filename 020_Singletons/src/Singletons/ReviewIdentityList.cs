/*
 * Holds an ordered list of ReviewID values for one query and loads the matching objects a page at
 * a time. LoadIdentities fills the list from the RAM cache when the query is paged, or otherwise
 * from a database projection of Id and DateModified sorted newest first. CountFiltered appends
 * further IDs from a start time onward, using knownIdentities to skip ones already held. GetRange
 * and FillRange slice that list, ask the cache which objects are still needed, load them one
 * partition at a time, then sort the results into slice order. Paging returns nothing until the
 * list has been loaded.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace Singletons
{
    internal class ReviewIdentityList : SessionQuery, ICountableQuery, IPagedQuery
    {
        /// <summary>
        /// Ordered identities; positions here are the indexes used by GetRange, FillRange and
        /// IndexOf.
        /// </summary>
        List<IXLAVO.Integriti.DbObjects.ReviewID> identities = new List<IXLAVO.Integriti.DbObjects.ReviewID>();
        /// <summary>
        /// Set kept alongside identities for duplicate checks; both loaders replace the list and
        /// the set together.
        /// </summary>
        HashSet<IXLAVO.Integriti.DbObjects.ReviewID> knownIdentities = new HashSet<IXLAVO.Integriti.DbObjects.ReviewID>();

        internal ReviewIdentityList(DbSession2 dbSession, Type dbObjecType)
            : base(dbSession, dbObjecType)
        {
        }

        public IList Identities
        {
            get
            {
                return identities;
            }
        }

        /// <summary>
        /// Starts from an empty ArrayList, so the result holds only objects loaded for this slice.
        /// </summary>
        public IList GetRange(int index, int count)
        {
            ArrayList toReturn = new ArrayList();
            FillRange(index, count, toReturn);
            return toReturn;
        }

        protected IList FillRange(int originalIndex, int originalCount, IList alreadyStored)
        {
            // An index past the end, or an empty list, returns the caller's list unchanged.
            if (originalIndex >= identities.Count || identities.Count == 0)
            {
                return alreadyStored;
            }

            // The count is clamped to what remains, e.g. 10 identities, index 8, count 5 gives
            // GetRange(8, 2).
            var list = identities.GetRange(originalIndex, Math.Min(originalCount, identities.Count - originalIndex));
            if (list.Count == 0)
            {
                return alreadyStored;
            }

            // The cache picks which IDs of the slice still need loading, given what alreadyStored
            // holds.
            IEnumerable<ReviewID> ids = reviewCache.RAMCache.FindMissing(alreadyStored, list);
            PopulatePartitions(alreadyStored, ids);

            Dictionary<object, int> indexer = new Dictionary<object, int>(); //lookup table of each ID's position in the requested range
            int cnt = 0;
            // Dictionary.Add throws if the same ID appears twice in the slice.
            while (cnt < list.Count)
            {
                indexer.Add(list[cnt], cnt);
                cnt++;
            }
            // ArrayList.Adapter sorts the caller's list in place. Every object's partitioned ID
            // must be in the slice or the lookup throws. With slice [A, B, C] at 0, 1, 2,
            // comparing C's object with A's gives 2 - 0 = 2, so C's object sorts after A's.
            ArrayList.Adapter(alreadyStored).Sort(Comparer<IDBPartitionedObject>.Create((objectA, objectB) => indexer[objectA.GetPartitionedID()] - indexer[objectB.GetPartitionedID()]));

            // Objects were loaded in short-lived sessions, so each is attached to this query's
            // persistence context.
            foreach (object existingThing in alreadyStored)
            {
                ORMUtilities.SetPersistenceContext(existingThing, session.PersistenceContext);
            }

            return alreadyStored;
        }

        private void PopulatePartitions(IList alreadyStored, IEnumerable<ReviewID> ids)
        {
            // IDs are grouped by ReviewDBId so each partition is fetched with one query whose Id
            // filter is AnyOf that group's IDs.
            foreach (IGrouping<long, ReviewID> partitionGrouping in ids.GroupBy(x => x.ReviewDBId))
            {
                FilterExpression partitionFilter = new PropertyExpression("Id", OperatorType.AnyOf,
                    partitionGrouping.Select(x => x.ID).ToList());

                // A separate session on the initial catalog is opened and disposed for each
                // partition group.
                using (ISession session = connectionManager.GetSession(connectionManager.DbDriverConfiguration.GetDriverConfiguration(connectionManager.DbDriverConfiguration.GetInitialCatalog())))
                {
                    using (ITransaction loadTransaction = session.BeginTransaction(IsolationLevel.ReadUncommitted))
                    {
                        foreach (object loadedObj in session.CreateQuery(Type, partitionFilter, null).List())
                        {
                            alreadyStored.Add(loadedObj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search; id must be a boxed Guid or the cast throws, and -1 means not found.
        /// </summary>
        public int IndexOf(Object id)
        {
            return identities.FindIndex(i => i.ID == (Guid)id);
        }

        /// <summary>
        /// BeginExecute runs first; isPaged then picks the cache or the database as the source, and
        /// the count loaded is returned after completion is reported.
        /// </summary>
        public int LoadIdentities()
        {
            int loaded;
            using (AutoLog autoLog = new AutoLog(LogLevel.DEBUG, "IReviewIDPagedQuery::LoadIdentities", Array.Empty<object>()))
            {
                BeginExecute();
                bool paged = isPaged;
                if (paged)
                {
                    loaded = loadUsingSearchLogReviewIDs();
                }
                else
                {
                    loaded = loadIdentitiesUsingQuery();
                }
                autoLog.AppendToMessage("Loading identities {0} {1}", new object[] { paged ? "fully" : "fully from DB", loaded });
                ReportStatus(ProgressEventArgs.ProgressStatus.CompletedOK, null);
            }
            return loaded;
        }

        private int loadUsingSearchLogReviewIDs()
        {
            // The cache result replaces the list outright, built from the query parameters, id
            // property, criteria and orders.
            identities = reviewCache.RAMCache.LoadIdentities(m_qparams, idProperty, session.Criteria, session.Orders);
            knownIdentities = new HashSet<IXLAVO.Integriti.DbObjects.ReviewID>(identities);
            RaiseProgress(ProgressEventArgs.ProgressStatus.CompletedOK, identities.Count, string.Format(Strings.IDS_SERVER_REPLY_LOADING_ROWS_PD, identities.Count));

            return identities.Count;
        }

        private int loadIdentitiesUsingQuery()
        {
            List<IXLAVO.Integriti.DbObjects.ReviewID> toReturn = new List<IXLAVO.Integriti.DbObjects.ReviewID>();
            // Only Id and DateModified are projected, enough to build each ReviewID without
            // loading whole objects.
            foreach (IList row in session.Session.CreateQuery(Type, QParams).Project(new string[] { "Id", "DateModified" }))
            {
                toReturn.Add(new ReviewID((Guid)row[0], (DateTime)row[1], 0L));
            }
            // Returns 1 when x is older, so the list runs newest first: times 3, 9, 5 sort to 9,
            // 5, 3.
            toReturn.Sort((x, y) =>
            {
                if (x.UTCTimeGenerated < y.UTCTimeGenerated)
                {
                    return 1;
                }
                if (x.UTCTimeGenerated > y.UTCTimeGenerated)
                {
                    return -1;
                }
                return 0;
            });
            using (AutoLog autoLog = new AutoLog(LogLevel.INFO, "Query found {0}", new object[] { toReturn.Count }))
            {
                // The new list and its rebuilt set are swapped in together so duplicate checks
                // match the list.
                identities = toReturn;
                knownIdentities = new HashSet<IXLAVO.Integriti.DbObjects.ReviewID>(identities);
            }

            return identities.Count;
        }

        /// <summary>
        /// Matches rows with DateModified at or after start that also pass extraFilter, then
        /// appends the new ones to the end of identities. The return value counts every match,
        /// including IDs already known.
        /// </summary>
        public int CountFiltered(DateTime start, FilterExpression extraFilter)
        {
            ConcurrentBag<IXLAVO.Integriti.DbObjects.ReviewID> filterIds = new ConcurrentBag<IXLAVO.Integriti.DbObjects.ReviewID>();

            FilterExpression tempFilt = Filter.And(Filter.GreaterOrEqual("DateModified", start), extraFilter);
            foreach (IList res in session.Session.CreateQuery(Type, QParams).Where(tempFilt).Project(new string[] { "Id", "DateModified" }))
            {
                filterIds.Add(new ReviewID((Guid)res[0], (DateTime)res[1], 0L));
            }
            List<IXLAVO.Integriti.DbObjects.ReviewID> rawList = filterIds.ToList();
            using (AutoLog autoLog = new AutoLog(LogLevel.INFO, "ReviewIDPagedQuery::tempIdFilter {0} {1}", new object[] { filterIds.Count, Thread.CurrentThread.ManagedThreadId }))
            {
                autoLog.WarningIfLongerThanMS(250L);
                // Ascending here, oldest first, the reverse of loadIdentitiesUsingQuery, so
                // appended IDs follow the existing order rather than merging into it.
                rawList.Sort((x, y) =>
                {
                    if (x.UTCTimeGenerated > y.UTCTimeGenerated)
                    {
                        return 1;
                    }
                    if (x.UTCTimeGenerated < y.UTCTimeGenerated)
                    {
                        return -1;
                    }
                    return 0;
                });
            }
            foreach (var r in rawList)
            {
                // Only unseen IDs are appended, keeping identities free of repeats from earlier
                // loads.
                if(!knownIdentities.Contains(r))
                {
                    identities.Add(r);
                    bool test=knownIdentities.Add(r);
                }
            }

            return rawList.Count;
        }

        /// <summary>
        /// Each inner list is expected oldest at its end; every step takes the list whose last item
        /// has the lowest time and moves that item out, emptying the input lists. E.g. [t5, t2] and
        /// [t4, t1] yield t1, t2, t4, t5. On equal times the list seen first wins because the test
        /// is strict.
        /// </summary>
        private static List<IXLAVO.Integriti.DbObjects.ReviewID> multipleListMergeOrderBy(ConcurrentBag<List<IXLAVO.Integriti.DbObjects.ReviewID>> filterIds)
        {
            List<List<IXLAVO.Integriti.DbObjects.ReviewID>> pagedDates = filterIds.ToList();
            int count = filterIds.Select(x => x.Count).Sum();
            List<IXLAVO.Integriti.DbObjects.ReviewID> resultList = new List<IXLAVO.Integriti.DbObjects.ReviewID>(count);

            for (int j = 0; j < count; j++)
            {
                DateTime lowestTimeFound = DateTime.MaxValue;
                List<IXLAVO.Integriti.DbObjects.ReviewID> bestCandidate = new List<IXLAVO.Integriti.DbObjects.ReviewID>();
                foreach (List<IXLAVO.Integriti.DbObjects.ReviewID> checkThisList in pagedDates)
                {
                    if (checkThisList.Count != 0)
                    {
                        var newchecktime = checkThisList[checkThisList.Count - 1].UTCTimeGenerated;
                        if (newchecktime < lowestTimeFound)
                        {
                            lowestTimeFound = newchecktime;
                            bestCandidate = checkThisList;
                        }
                    }
                }

                resultList.Add(bestCandidate[bestCandidate.Count - 1]);
                bestCandidate.RemoveAt(bestCandidate.Count - 1);
            }

            return resultList;
        }

        /// <summary>
        /// Explicit IPagedQuery members forward to the base query and return this so calls can be
        /// chained.
        /// </summary>
        IPagedQuery IPagedQuery.Join(string path, FilterExpression filter, string alias)
        {
            base.Join(path, filter, alias);
            return this;
        }

        IPagedQuery IPagedQuery.OrderBy(string path, SortOrder sortOrder)
        {
            base.OrderBy(path, sortOrder);
            return this;
        }

        IPagedQuery IPagedQuery.OrderBy(SortExpression sortExpression)
        {
            base.OrderBy(sortExpression);
            return this;
        }

        IPagedQuery IPagedQuery.Where(FilterExpression filter)
        {
            base.Where(filter);
            return this;
        }
    }
}
