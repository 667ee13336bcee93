using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.LinqProvider;
using System;
using System.Data;

namespace Singletons
{
	/// <summary>
	/// DbSession2 object.
	/// </summary>
	internal class DbSession2 : SessionWrapperBase, ICachedAnswerSession, ISession, IDisposable
	{
		internal DbSession2(ReviewCacheBase source, DatabaseManager manager)
			: base(source, manager)
		{
		}

		/// <summary>
		/// Cancels the underlying session.
		/// </summary>
		public override void Cancel()
		{
			session.Cancel();
		}

		/// <summary>
		/// Creates a new queryable needed for Linq integration.
		/// </summary>
		/// <returns>The new queryable.</returns>
		public override QueryableORMData<T> CreateLinqQuery<T>()
		{
			return new DBLinq<T>(this);
		}

		public override IPagedQuery CreatePagedQuery(Type entityType)
		{
			return new ReviewIdentityList(this, entityType);
		}

		public override IPagedQuery CreatePagedQuery(Type entityType, QParams criteria)
		{
			var query = new ReviewIdentityList(this, entityType);
			query.QParams = criteria;
			return query;
		}

		public override IPagedQuery<T> CreatePagedQuery<T>()
		{
			return new PagedQuery2<T>(this);
		}

		/// <summary>
		/// Creates a new IQuery for a  given type (used when the type isn't known at compile time).
		/// </summary>
		/// <param name="entityType"></param>
		/// <returns>A new query.</returns>
		public override IQuery CreateQuery(Type entityType)
		{
			return new SessionQuery(this, entityType);
		}

		public override IQuery CreateQuery(Type entityType, QParams parameters)
		{
			var query = new SessionQuery(this, entityType);
			query.QParams = parameters;
			return query;
		}

		public override IQuery<T> CreateQuery<T>(FilterExpression filter, SortExpression sort)
		{
			// The filter is applied before the sort, and the chained result is cast back to
			// IQuery<T>.
			return (IQuery<T>)new SessionEntityQuery<T>(this).Where(filter).OrderBy(sort);
		}

		/// <summary>
		/// Creates a new IQuery from a generic type.
		/// </summary>
		/// <typeparam name="T">The ORM entity type.</typeparam>
		/// <returns>The resultant IQuery.</returns>
		public override IQuery<T> CreateQuery<T>()
		{
			return new SessionEntityQuery<T>(this);
		}

		public override IQuery<T> CreateQuery<T>(QParams parameters)
		{
			var query = new SessionEntityQuery<T>(this);
			query.QParams = parameters;
			return query;
		}

		protected override void ReleaseResources()
		{
		}

		/// <summary>
		/// Determines whether the date range requested by the query parameters is held in the cache.
		/// </summary>
		/// <param name="criteria">The query parameters.</param>
		/// <param name="entityTypeName">The full name of the entity type.</param>
		/// <returns>True if the requested date range is held in the cache; otherwise false.</returns>
		internal override bool ValidateCriteria(QParams criteria, string entityTypeName)
		{
			// Collects only the date bounds the filter sets for this entity type.
			var range = new DateRangeExtractor(new string[] { entityTypeName });
			criteria.Filter.Accept(range);

			// BeginTime and EndTime are recorded whatever the cache decision, so they hold the
			// last checked range even when this returns false.
			MinQueryTime = range.StartTime.DateTime;
			MaxQueryTime = range.EndTime.DateTime;
			// The cache answers only when caching is on, the filter yields a non-empty date range,
			// and the cache reports that range as held. A filter with no date bounds for this type
			// always returns false.
			bool isCached = AllowCachedAnswers && !range.IsEmpty && Factory.RAMCache.IsRangeCached(range.StartTime.DateTime, range.EndTime.DateTime);
			Log.Write(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(42216), 1, isCached ? ResourceStrings.FromMilliseconds(33204) : ResourceStrings.FromMilliseconds(36122));
			return isCached;
		}

		public override ITransaction BeginTransaction(IsolationLevel isolationLevel)
		{
			return session.BeginTransaction(isolationLevel);
		}
	}
}
