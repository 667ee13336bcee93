/*
 * DbSession is a query session that takes a date range from a query's filter before a query runs.
 * It records the range as MinQueryTime and MaxQueryTime. When cached answers are allowed and the
 * filter has no raw SQL, it checks whether the RAM cache holds that range. It then replaces
 * TrackedItems with the review contexts fetched from Factory for that range; their sessions are
 * later disposed or cancelled. The query factory methods bind new query objects to this session.
 * BeginTransaction wraps the inner session's transaction in a SessionTransaction that passes
 * commit, rollback and dispose on to it and raises events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.LinqProvider;

namespace Singletons
{
	public class DbSession : SessionWrapperBase, ISessionScope, ICachedAnswerSession, ISession, IDisposable
    {
		/// <summary>
		/// Holds the contexts fetched by the last ValidateCriteria call; each one with a non-null
		/// Session owns that session until ReleaseResources disposes it.
		/// </summary>
		internal List<ReviewContext> TrackedItems = new List<ReviewContext>();

		internal DbSession( ReviewCacheBase modelCache, DatabaseManager connectionManager )
				: base( modelCache, connectionManager )
		{

		}

		internal override bool ValidateCriteria( QParams entityMap, string keyToResolve )
		{
			ReleaseResources();
			var dbEntitiyMap = new DateRangeExtractor( new string[]{keyToResolve} );
			// A null map or a null Filter throws before any time bounds are set, so the old bounds
			// stay in place.
			if(entityMap == null || entityMap.Filter == null)
				throw new Exception( DatabaseString.EntityTypeMapRequired );

			entityMap.Filter.Accept( dbEntitiyMap );

			var l = dbEntitiyMap.StartTime;
			this.MinQueryTime = l.DateTime;
			var k = dbEntitiyMap.EndTime;
			this.MaxQueryTime = k.DateTime;
			// b stays false unless both checks pass: cached answers must be allowed and the filter
			// must have no raw SQL, and only then is IsRangeCached asked.
			bool b = false;
			if(this.AllowCachedAnswers)
			{
				if(!dbEntitiyMap.HasRawSql)
				{
					ReviewCache4 mt = Factory.RAMCache;
					var t1 = dbEntitiyMap.StartTime.DateTime;
					b = mt.IsRangeCached( t1, dbEntitiyMap.EndTime.DateTime );
				}
			}
			// TrackedItems is replaced whatever the cache check returned, so a cached answer still
			// fetches the contexts for the range.
			this.TrackedItems = Factory.FetchReviews( dbEntitiyMap.StartTime.DateTime, dbEntitiyMap.EndTime.DateTime );
			IXLAVO.Logging.Log.Write( IXLAVO.Logging.LogLevel.Trace, ResourceStrings.FromMilliseconds(42216), TrackedItems.Count, b ? ResourceStrings.FromMilliseconds(33204) : ResourceStrings.FromMilliseconds(36122) );
			return b;
		}

        protected override void ReleaseResources()
		{
			if(this.TrackedItems == null)
				return;
			foreach(var mapper in TrackedItems.Where( m => m.Session != null ))
				mapper.Session.Dispose();
			TrackedItems.Clear();
		}

		public override IQuery CreateQuery( Type entityType )
		{
			return new ParallelQueryList( this, entityType );
		}

		public override IQuery CreateQuery( Type entityType, QParams parameters )
		{
			var q = new ParallelQueryList( this, entityType );
			q.QParams = parameters;
			return q;
		}

		public override QueryableORMData<T> CreateLinqQuery<T>()
		{
			return new DBLinq<T>( this );
		}

		public override IPagedQuery CreatePagedQuery( Type entityType )
		{
			return new PagedIdentityList( this, entityType );
		}

		public override IPagedQuery CreatePagedQuery( Type entityType, QParams criteria )
		{
			var q = new PagedIdentityList( this, entityType );
			q.QParams = criteria;
			return q;
		}

		public override IPagedQuery<T> CreatePagedQuery<T>()
		{
			return new PagedQuery<T>( this );
		}

		/// <summary>
		/// Clean up resources used by the session such as open data readers.
		/// </summary>
		public override void Cancel()
		{
			// As in the release path, items without a reader are skipped.
			foreach(var mapper in TrackedItems.Where( m => m.Session != null ))
				mapper.Session.Cancel( );
		}

		/// <summary>
		/// The cast makes Where and OrderBy bind to the IQuery&lt;T&gt; members, so the filter is
		/// applied before the sort.
		/// </summary>
		public override IQuery<T> CreateQuery<T>( FilterExpression filter, SortExpression sort )
		{
			return ((IQuery<T>)new EntityQuery<T>( this )).Where( filter ).OrderBy( sort );
		}

		public override IQuery<T> CreateQuery<T>()
		{
			return new EntityQuery<T>( this );
		}

        public override IQuery<T> CreateQuery<T>( QParams parameters )
		{
			var q = new EntityQuery<T>( this );
			q.QParams = parameters;
			return q;
		}

		/// <summary>
		/// Gathers the enlisted transactions so that one Commit, Rollback or Dispose reaches each
		/// of them in enlistment order.
		/// </summary>
		private class SessionTransaction : ITransaction
		{
			private List<ITransaction> m_Transactions = new List<ITransaction>();

			private IsolationLevel m_IsolationLevel;
			public IsolationLevel IsolationLevel
			{
				get
				{
					return m_IsolationLevel;
				}
				private set
				{
					m_IsolationLevel = value;
				}
			}

			public event EventHandler Committed;

			public event EventHandler RolledBack;

			public event EventHandler Disposed;

            internal void Enlist( ITransaction transaction )
            {
                m_Transactions.Add( transaction );
            }

			/// <summary>
			/// If an enlisted Commit throws, the later commits, the Committed event and the Dispose
			/// are all skipped.
			/// </summary>
			public void Commit()
			{
                foreach( var transaction in m_Transactions )
                    transaction.Commit();
                EventHandler ev = this.Committed;
                if( ev != null )
                    ev( this, null );
                Dispose();
			}

			public void Rollback()
			{
                foreach( var transaction in m_Transactions )
                    transaction.Rollback();
                EventHandler ev = this.RolledBack;
                if( ev != null )
                    ev( this, null );
                Dispose();
            }

			private bool m_disposed;

			/// <summary>
			/// The m_disposed flag makes a second call do nothing, so Commit or Rollback followed
			/// by an explicit Dispose disposes the inner transactions and raises Disposed once.
			/// </summary>
			public void Dispose()
			{
				if( m_disposed )
					return;
				m_disposed = true;
                foreach( var transaction in m_Transactions )
                    transaction.Dispose();
                EventHandler ev = this.Disposed;
                if( ev == null )
                    return;
                ev( this, null );
			}

            internal SessionTransaction( IsolationLevel isolation )
            {
                this.IsolationLevel = isolation;
            }
        }

        private void RequestStarted( ITransaction transaction )
        {
            Transaction = transaction;
        }

        private ITransaction CreateParentTransaction()
        {
            return Transaction;
        }

        /// <summary>
        /// Only the inner session's transaction is enlisted; RequestStarted stores the wrapper in
        /// Transaction, and CreateParentTransaction returns that same wrapper.
        /// </summary>
        public override ITransaction BeginTransaction( IsolationLevel isolationLevel  )
        {
			var then = new SessionTransaction( isolationLevel );
			then.Enlist( session.BeginTransaction( isolationLevel ) );
            RequestStarted( then );
            return CreateParentTransaction();
        }
	}
}
