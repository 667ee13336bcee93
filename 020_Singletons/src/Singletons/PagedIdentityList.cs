/*
 * Keeps an ordered list of review identities, each a Guid with its generation time and review
 * database ID, gathered from one or more partitioned review databases, and hands out pages of
 * fully loaded objects in that order. LoadIdentities must run first: it fills the list either from
 * the RAM cache or by querying every tracked partition in parallel and merging the results by
 * time. CountFiltered can then add newer identities. GetRange turns a slice of the list into
 * objects, taking them from the cache or loading them per database.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
	public class PagedIdentityList : ParallelQueryList, ICountableQuery, IPagedQuery
	{
		/// <summary>
		/// Order of this list defines page positions; it is replaced, not cleared, by each load.
		/// </summary>
		private List<ReviewID> identities=new List<ReviewID>();
		/// <summary>
		/// Mirrors identities so CountFiltered can skip duplicates in constant time; both are
		/// reassigned together.
		/// </summary>
		private HashSet<ReviewID> identitySet=new HashSet<ReviewID>();

		internal PagedIdentityList(DbSession session,Type type) : base(session,type)
		{
		}

		public IList Identities
		{
			get
			{
				return identities;
			}
		}

		public IList GetRange(int index,int count)
		{
			ArrayList list=new ArrayList();
			IList filled=FillRange(index,count,list);
			return list;
		}

		/// <summary>
		/// Returns results unchanged when index is past the end or the list is empty; otherwise the
		/// slice is clamped, e.g. 10 identities, index 8, count 5 gives GetRange(8, 2).
		/// </summary>
		protected IList FillRange(int index,int count,IList results)
		{
			Dictionary<object,int> ranks=null;
			if((index>=identities.Count) || identities.Count==0)
				return results;
			var page=identities.GetRange(index,Math.Min(count,identities.Count - index));
			if(page.Count==0)
				return results;
			// Whatever the cache cannot supply comes back as missing and is loaded from the
			// databases.
			IEnumerable<ReviewID> missing=reviewCache.RAMCache.FindMissing(results,page);
			loadResults(results,missing);
			// Rank maps each identity to its page offset so the sort can restore list order; every
			// object in results must have its partitioned ID in the page, or the lookup throws.
			ranks=new Dictionary<object,int>();
			int position=0;
			while(position < page.Count)
			{
				ranks[page[position]]=position;
				position++;
			}
			ArrayList.Adapter(results).Sort(Comparer<IDBPartitionedObject>.Create(delegate (IDBPartitionedObject first,IDBPartitionedObject second)
			{
				return ranks[first.GetPartitionedID()] - ranks[second.GetPartitionedID()];
			}));
			foreach(object item in results)
			{
				ORMUtilities.SetPersistenceContext(item,source.PersistenceContext);
			}
			return results;
		}

		/// <summary>
		/// Batches the IDs per review database so each database gets one AnyOf query inside a
		/// read-uncommitted transaction.
		/// </summary>
		private void loadResults(IList results,IEnumerable<ReviewID> ids)
		{
			foreach(var group in ids.GroupBy(id => id.ReviewDBId))
			{
				// First throws if no tracked context matches the group's database ID.
				ReviewContext context=source.TrackedItems.Where(item => item.ReviewDB.ID==group.Key).First();
				FilterExpression filter=new PropertyExpression("Identity",OperatorType.AnyOf,group.Select(id => id.ID).ToList());
				using(ISession session=connectionManager.GetSession(connectionManager.DbDriverConfiguration.GetDriverConfiguration(context.DBName)))
				using(ITransaction transaction=session.BeginTransaction(IsolationLevel.ReadUncommitted))
				{
					foreach(object loaded in session.CreateQuery(Type,filter,null).List())
					{
						results.Add(loaded);
					}
				}
			}
		}

		/// <summary>
		/// Matches on the Guid alone, ignoring the database ID; id must be a boxed Guid, and -1
		/// means not found.
		/// </summary>
		public int IndexOf(object id)
		{
			return identities.FindIndex(item => item.ID==((System.Guid)id));
		}

		public int LoadIdentities()
		{
			int count=0;
			using(var log=new AutoLog(LogLevel.Info,"LoadIdentities"))
			{
				BeginExecute();
				// When isPaged is true, the single cache query is used instead of the
				// per-partition parallel path.
				bool withoutPartitions=isPaged;
				if(withoutPartitions)
					count=LoadIdentitiesWithoutPartition();
				else
					count=LoadIdentitiesThreaded();
				log.AppendToMessage(ResourceStrings.FromMilliseconds(33118),withoutPartitions ? "No Partitions" : "Threaded",count);
				ReportStatus(IXLAVO.Util.ProgressEventArgs.ProgressStatus.CompletedOK,null);
			}
			return count;
		}

		private int LoadIdentitiesWithoutPartition()
		{
			identities=reviewCache.RAMCache.LoadIdentities(m_qparams,idProperty,source.Criteria,source.Orders);
			identitySet=new HashSet<ReviewID>(identities);
			RaiseProgress(IXLAVO.Util.ProgressEventArgs.ProgressStatus.CompletedOK,identities.Count,string.Format("{0} & hash",identities.Count));
			return identities.Count;
		}

		private int LoadIdentitiesThreaded()
		{
			var partitions=new ConcurrentBag<List<ReviewID>>();
			// An AggregateException is logged as a warning and the merge continues with whatever
			// partitions finished, so the count can be partial.
			try
			{
				Parallel.ForEach(source.TrackedItems,delegate (ReviewContext context)
				{
					processPartitioned(context,partitions);
				});
			}
			catch(AggregateException ex)
			{
				Log.WriteException(LogLevel.Warning,ex,ResourceStrings.FromMilliseconds(33485));
			}
			using(var log=new AutoLog(LogLevel.Debug,ResourceStrings.FromMilliseconds(33291),partitions.Select(list => list.Count).Sum()))
			{
				identities=mergePartitionedAndSort(partitions);
				identitySet=new HashSet<ReviewID>(identities);
			}
			return identities.Count;
		}

		/// <summary>
		/// Each partition list is sorted newest first so its last element is always its oldest,
		/// which the merge relies on.
		/// </summary>
		private void processPartitioned(ReviewContext context,ConcurrentBag<List<ReviewID>> partitions)
		{
			List<ReviewID> list=new List<ReviewID>();
			using(var log=new AutoLog(LogLevel.Debug,"System.Threading.ThreadPool.SetMaxThreads(: {maxWorkerThreads}, {maxCompletionPortThreads})",ThreadPoolStatus.Capture().MaxThreads))
			{
				log.IgnoreIfShorterThanMS(250L);
				foreach(IList row in context.Session.CreateQuery(Type,QParams).Project(new string[]{"Identity",ResourceStrings.FromMilliseconds(33258)}))
					list.Add(new ReviewID((System.Guid)row[0],(System.DateTime)row[1],context.ReviewDB.ID));
				log.AppendToMessage(ResourceStrings.FromMilliseconds(33609),list.Count);
			}
			using(var log=new AutoLog(LogLevel.Debug,"Adding {count} objects to overall list & {@ThreadPoolMaxThreads}",list.Count,ThreadPoolStatus.Capture().MaxThreads))
			{
				log.IgnoreIfShorterThanMS(200L);
				list.Sort(delegate (ReviewID first,ReviewID second)
				{
					if(first.UTCTimeGenerated < second.UTCTimeGenerated)
						return 1;
					else if(first.UTCTimeGenerated > second.UTCTimeGenerated)
						return -1;
					else
						return 0;
				});
			}
			partitions.Add(list);
		}

		/// <summary>
		/// Queries all partitions for rows newer than since that also match filter, sorts them
		/// oldest first and appends only those not already held.
		/// </summary>
		public int CountFiltered(System.DateTime since,IXLAVO.ORM.Criteria.FilterExpression filter)
		{
			//do a parallel load of identities
			var results=new ConcurrentBag<ReviewID>();
			FilterExpression criteria=Filter.And(Filter.Greater(ResourceStrings.FromMilliseconds(33330),since),filter);
			Parallel.ForEach(source.TrackedItems,delegate (ReviewContext context) //for each partioned table
			{
				using(var log=new AutoLog(LogLevel.Debug,"System.Threading.ThreadPool.SetMaxThreads(: {maxWorkerThreads}, {maxCompletionPortThreads})",ThreadPoolStatus.Capture().MaxThreads))
				{
					log.IgnoreIfShorterThanMS(500L);
					foreach(IList row in context.Session.CreateQuery(Type,QParams).Where(criteria).Project(new string[]{"Identity",ResourceStrings.FromMilliseconds(33258)}))
						results.Add(new ReviewID((System.Guid)row[0],(System.DateTime)row[1],context.ReviewDB.ID));
					log.AppendToMessage(ResourceStrings.FromMilliseconds(33609),results.Count);
				}
			});
			List<ReviewID> loaded=results.ToList();
			using(var log=new AutoLog(LogLevel.Debug,ResourceStrings.FromMilliseconds(33361),results.Count,ThreadPoolStatus.Capture().MaxThreads))
			{
				log.IgnoreIfShorterThanMS(250L);
				loaded.Sort(delegate (ReviewID first,ReviewID second)
				{
					if(first.UTCTimeGenerated > second.UTCTimeGenerated)
						return 1;
					else if(first.UTCTimeGenerated < second.UTCTimeGenerated)
						return -1;
					else
						return 0;
				});
			}
			// Appending in ascending time keeps new rows after the historical ones.
			foreach(ReviewID id in loaded)
			{
				if(!identitySet.Contains(id)) //not in historical, so add
				{
					identities.Add(id);
					bool added=identitySet.Add(id);
				}
			}
			// Counts every matched row, including those already present and therefore not
			// appended.
			return loaded.Count;
		}

		/// <summary>
		/// Repeatedly takes the oldest tail element across the descending partition lists,
		/// producing an ascending list; the input lists are emptied in the process.
		/// </summary>
		private static List<ReviewID> mergePartitionedAndSort(ConcurrentBag<List<ReviewID>> partitions)
		{
			//merge sort results from all the partitions
			List<List<ReviewID>> lists=partitions.ToList();
			int total=partitions.Select(list => list.Count).Sum();
			List<ReviewID> merged=new List<ReviewID>(total);
			// Example: [t5,t3] and [t4,t1] yield t1, then t3, t4, t5; on equal times the first
			// list scanned wins because the test is strict.
			for(int i=0;i < total;i++)
			{
				System.DateTime earliest=System.DateTime.MaxValue;
				List<ReviewID> selected=new List<ReviewID>();
				foreach(var list in lists)
				{
					if(list.Count==0)
						continue;
					System.DateTime last=list[list.Count - 1].UTCTimeGenerated;
					if(last < earliest)
					{
						earliest=last;
						selected=list;
					}
				}
				merged.Add(selected[selected.Count - 1]);
				selected.RemoveAt(selected.Count - 1);
			}
			return merged;
		}

		/// <summary>
		/// The base query is updated and its returned value discarded; returning this keeps chained
		/// calls on the paged interface.
		/// </summary>
		IPagedQuery IPagedQuery.Join(string property,FilterExpression filter,string alias)
		{
			IQuery query=base.Join(property,filter,alias);
			return this;
		}

		IPagedQuery IPagedQuery.OrderBy(string property,SortOrder order)
		{
			IQuery query=base.OrderBy(property,order);
			return this;
		}

		IPagedQuery IPagedQuery.OrderBy(SortExpression sort)
		{
			IQuery query=base.OrderBy(sort);
			return this;
		}

		IPagedQuery IPagedQuery.Where(FilterExpression filter)
		{
			IQuery query=base.Where(filter);
			return this;
		}
	}
}
