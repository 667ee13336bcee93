/*
 * Typed and untyped ORM queries. EntityQuery<T> and SessionEntityQuery<T> implement IQuery<T> by
 * calling the inherited untyped methods and casting each result back to IQuery<T>, T or List<T>.
 * SessionQuery runs the count, projection, grouping and listing through
 * session.Session.CreateQuery(Type, QParams). It sets DatabaseID to zero on partitioned entities
 * and caps results at MaxRecords, where zero means no cap. Each execution calls BeginExecute first
 * and reports CompletedOK last.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace Singletons
{
	/// <summary>
	/// Each explicit IQuery&lt;T&gt; member forwards to the base method and casts its result, so
	/// the cast throws InvalidCastException unless that result really is the typed interface or T.
	/// </summary>
	internal class EntityQuery<T> : ParallelQueryList, IQuery<T>
	{
		internal EntityQuery(DbSession session)
			: base(session, typeof(T))
		{
		}

		IQuery<T> IQuery<T>.Where(FilterExpression filter)
		{
			return (IQuery<T>)Where(filter);
		}

		IQuery<T> IQuery<T>.OrderBy(string property, SortOrder order)
		{
			return (IQuery<T>)OrderBy(property, order);
		}

		IQuery<T> IQuery<T>.OrderBy(SortExpression sort)
		{
			return (IQuery<T>)OrderBy(sort);
		}

		IQuery<T> IQuery<T>.Join(string property, FilterExpression filter, string alias)
		{
			return (IQuery<T>)Join(property, filter, alias);
		}

		IQuery<T> IQuery<T>.Top(int count)
		{
			return (IQuery<T>)Top(count);
		}

		T IQuery<T>.FirstResult()
		{
			return (T)FirstResult();
		}

		List<T> IQuery<T>.List()
		{
			// A fresh List<T> is passed in for the base to fill, and the returned IList must
			// itself be a List<T> for the cast to succeed.
			return (List<T>)List(new List<T>());
		}
	}

	internal class SessionQuery : ProgressQueryBase
	{
		/// <summary>
		/// Held as DbSession2 rather than the base type so the methods can reach Session and
		/// PersistenceContext.
		/// </summary>
		protected DbSession2 session;

		internal SessionQuery(DbSession2 session, Type entityType)
			: base(session, entityType)
		{
			this.session = session;
		}

		/// <summary>
		/// Executes the query and returns the count of the number of results it would have returned.
		/// </summary>
		/// <returns>Count</returns>
		public override int Count()
		{
			// Status runs in order: BeginExecute, then the query, then CompletedOK. No completion
			// is reported if the count throws.
			BeginExecute();
			int countResult = session.Session.CreateQuery(Type, QParams).Count();
			ReportStatus(ProgressEventArgs.ProgressStatus.CompletedOK, null);
			return countResult;
		}

		/// <summary>
		/// Executes the query and projects the values.
		/// </summary>
		/// <param name="toSelect">The projection columns.</param>
		/// <returns>A list of entities of the same type with only the <paramref name="toSelect"/> values populated.</returns>
		public override IList Project(params string[] toSelect)
		{
			BeginExecute();
			var result = new List<object>();

			foreach (object entity in session.Session.CreateQuery(Type, QParams).Project(toSelect))
			{
				var asDBPartitionedObject = entity as IDBPartitionedObject;
				if (asDBPartitionedObject != null)
				{
					// default(long) is 0, so every partitioned result leaves with DatabaseID 0.
					var tableVersion = default(long);
					asDBPartitionedObject.DatabaseID = tableVersion;
				}
				result.Add(entity);
			}

			// A MaxRecords of 0 means unlimited. For example, 120 results with MaxRecords 50 keep
			// 50, and with 0 they keep all 120.
			var qm = m_qparams.MaxRecords;
			if (qm == 0)
			{
				qm = int.MaxValue;
			}

			// The sort key is the same idProperty value for every element, and LINQ OrderBy is
			// stable, so the source order is kept before Take.
			var ret = result.OrderBy(s => idProperty).Take(Math.Min(result.Count, qm)).ToList();
			ReportStatus(ProgressEventArgs.ProgressStatus.CompletedOK, null);
			return ret;
		}

		/// <summary>
		/// Works like Project, but the rows come from the session query's GroupBy on groupColumns.
		/// </summary>
		public override IList GroupBy(params QueryColumn[] groupColumns)
		{
			BeginExecute();
			var result = new List<object>();

			foreach (object entity in session.Session.CreateQuery(Type, QParams).GroupBy(groupColumns))
			{
				var asDBPartitionedObject = entity as IDBPartitionedObject;
				if (asDBPartitionedObject != null)
				{
					var tableVersion = default(long);
					asDBPartitionedObject.DatabaseID = tableVersion;
				}
				result.Add(entity);
			}

			var qm = m_qparams.MaxRecords;
			if (qm == 0)
			{
				qm = int.MaxValue;
			}

			var ret = result.OrderBy(s => idProperty).Take(Math.Min(result.Count, qm)).ToList();
			ReportStatus(ProgressEventArgs.ProgressStatus.CompletedOK, null);
			return ret;
		}

		#region protected methods

		protected override SessionWrapperBase GetSessionFactory()
		{
			return session;
		}

		protected override IList ListUncached(IList list)
		{
			var partitioned = new List<IDBPartitionedObject>();
			// The typed foreach casts each element, so every listed entity must implement
			// IDBPartitionedObject or the loop throws.
			foreach (IDBPartitionedObject entity in session.Session.CreateQuery(Type, QParams).List())
			{
				entity.DatabaseID = 0L;
				partitioned.Add(entity);
			}

			RaiseProgress(ProgressEventArgs.ProgressStatus.Running, 0, string.Format(ResourceStrings.FromMilliseconds(42113)));

			var maxResults = m_qparams.MaxRecords != 0 ? m_qparams.MaxRecords : int.MaxValue;
			foreach (var entity in partitioned.OrderBy(s => idProperty).Take(Math.Min(partitioned.Count, maxResults)))
			{
				// Each capped entity is attached to the session's persistence context before it
				// goes into the caller's list.
				ORMUtilities.SetPersistenceContext(entity, session.PersistenceContext);
				list.Add(entity);
			}

			RaiseProgress(ProgressEventArgs.ProgressStatus.CompletedOK, 0, string.Format(ResourceStrings.FromMilliseconds(42154)));
			return list;
		}

		/// <summary>
		/// Left empty, so nothing happens when a query starts.
		/// </summary>
		protected override void OnQueryStarting()
		{
		}

		#endregion protected methods
	}

	/// <summary>
	/// This is the same typed wrapper as EntityQuery&lt;T&gt;, but over the session-backed
	/// SessionQuery.
	/// </summary>
	internal class SessionEntityQuery<T> : SessionQuery, IQuery<T>
	{
		internal SessionEntityQuery(DbSession2 session)
			: base(session, typeof(T))
		{
		}

		IQuery<T> IQuery<T>.Where(FilterExpression filter)
		{
			return (IQuery<T>)Where(filter);
		}

		IQuery<T> IQuery<T>.OrderBy(string property, SortOrder order)
		{
			return (IQuery<T>)OrderBy(property, order);
		}

		IQuery<T> IQuery<T>.OrderBy(SortExpression sort)
		{
			return (IQuery<T>)OrderBy(sort);
		}

		IQuery<T> IQuery<T>.Join(string property, FilterExpression filter, string alias)
		{
			return (IQuery<T>)Join(property, filter, alias);
		}

		IQuery<T> IQuery<T>.Top(int count)
		{
			return (IQuery<T>)Top(count);
		}

		T IQuery<T>.FirstResult()
		{
			return (T)FirstResult();
		}

		List<T> IQuery<T>.List()
		{
			return (List<T>)List(new List<T>());
		}
	}
}
