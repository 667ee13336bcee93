using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.ORM.Criteria;

namespace App.Reporting
{
	/// <summary>
	/// Holds one loaded paged query over its own database session and reloads it when data-change
	/// messages arrive. Every mutable field is guarded by m_queryLock. Only one load task runs at a
	/// time, and later requests collapse into a single pending query.
	/// </summary>
	public sealed class PagedQueryCache : IAsynchronousDataQuery, IDisposable
	{
		public event EventHandler<QueryCompletedEventArgs> QueryCompleted;

		public PagedQueryCache()
		{
			this.m_session = ServerApplication.Current.GetDatabaseSession();
			((IXLAVO.ORM.BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived += this.OnMessageReceived;
			// The timer is created without a due time, so it does not fire until OnMessageReceived
			// calls Change.
			this.m_refreshTimer = new Timer(this.OnRefreshTimer);
		}

		private void OnQueryCompleted(int count)
		{
			EventHandler<QueryCompletedEventArgs> queryCompleted = this.QueryCompleted;
			if (queryCompleted != null)
			{
				// The count passed on is the result of LoadIdentities.
				queryCompleted(null, new QueryCompletedEventArgs(count));
			}
		}

		public void SetQueryParameters(Type entityType, FilterExpression filter, SortExpression sort)
		{
			// The query is built outside the lock. If a load is running, it replaces any earlier
			// pending query, so only the latest parameters are loaded next.
			var pagedQuery = this.m_session.CreatePagedQuery(entityType).Where(filter).OrderBy(sort);
			lock (this.m_queryLock)
			{
				if (!this.m_isReading)
				{
					this.m_isReading = true;
					var task = this.m_queryTask = new Task(this.RunQuery, pagedQuery);
					var task2 = task.ContinueWith(this.OnQueryFinished);
					task.Start();
				}
				else
				{
					this.m_pendingQuery = pagedQuery;
				}
			}
		}

		public void Refresh()
		{
			lock (this.m_queryLock)
			{
				this.m_lastRefresh = IXLAVO.Util.Tick.Now;
				if (!this.m_isReading)
				{
					this.m_isReading = true;
					// Reruns the current query. Before any load has succeeded, m_pagedQuery is
					// null, and RunQuery returns without raising QueryCompleted.
					var task = this.m_queryTask = new Task(this.RunQuery, this.m_pagedQuery);
					var task2 = task.ContinueWith(this.OnQueryFinished);
					task.Start();
				}
				else if (this.m_pendingQuery == null)
				{
					// While a load runs, the query it is loading is queued once more unless
					// something is already pending, so repeated refreshes collapse into one extra
					// run.
					this.m_pendingQuery = this.m_queryTask.AsyncState as IXLAVO.ORM.IPagedQuery;
				}
			}
		}

		public int IndexOf(object id)
		{
			IXLAVO.ORM.IPagedQuery pagedQuery;
			lock (this.m_queryLock)
			{
				pagedQuery = this.m_pagedQuery;
			}
			// Uses the query captured under the lock, so a concurrent swap does not affect this
			// call. Before the first successful load, it is null.
			return pagedQuery.IndexOf(id);
		}

		public IList GetRange(int index, int count)
		{
			IXLAVO.ORM.IPagedQuery pagedQuery;
			lock (this.m_queryLock)
			{
				pagedQuery = this.m_pagedQuery;
			}
			return pagedQuery.GetRange(index, count);
		}

		private void RunQuery(object state)
		{
			var pagedQuery = state as IXLAVO.ORM.IPagedQuery;
			try
			{
				if (pagedQuery == null)
				{
					return;
				}
				var result = pagedQuery.LoadIdentities();
				lock (this.m_queryLock)
				{
					// The new query is published only after LoadIdentities succeeds. On an
					// exception, the previous query stays and the error is logged.
					this.m_pagedQuery = pagedQuery;
				}
				this.OnQueryCompleted(result);
			}
			catch (Exception exception)
			{
				Log.WriteException(LogLevel.WARN, exception, "Error while running paged query", new object[0]);
			}
		}

		private void OnQueryFinished(Task finishedTask)
		{
			lock (this.m_queryLock)
			{
				finishedTask.Dispose();
				// Each load task ends here. It either chains the pending query or clears
				// m_isReading, so m_isReading stays true across chained loads.
				if (this.m_pendingQuery != null)
				{
					var task = this.m_queryTask = new Task(this.RunQuery, this.m_pendingQuery);
					var task2 = task.ContinueWith(this.OnQueryFinished);
					this.m_pendingQuery = null;
					task.Start();
				}
				else
				{
					this.m_queryTask = null;
					this.m_isReading = false;
				}
			}
		}

		private void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
		{
			var dataChangedMessage = e.Message as IXLAVO.ORM.DataChangedMessage;
			if (dataChangedMessage == null)
			{
				return;
			}
			lock (this.m_queryLock)
			{
				if (!(this.m_pagedQuery == null || this.m_isRefreshTimerRunning || !this.IsRelevant(dataChangedMessage)))
				{
					// If the last refresh was under 100 ms ago, a one-shot refresh is scheduled
					// instead. For example, a refresh at 0 ms and a message at 40 ms give a timer
					// refresh at 140 ms, and messages before then are dropped.
					if (this.m_lastRefresh > IXLAVO.Util.Tick.Now - TimeSpan.FromMilliseconds(100.0))
					{
						this.m_isRefreshTimerRunning = true;
						var flag = this.m_refreshTimer.Change(RefreshDelay, 0);
					}
					else
					{
						this.Refresh();
					}
				}
			}
		}

		private bool IsRelevant(IXLAVO.ORM.DataChangedMessage message)
		{
			var type = this.m_pagedQuery.Type;
			if (type.IsAssignableFrom(message.EntityType))
			{
				return true;
			}
			// For EntityState messages, each identity's entity type is looked up from its natural
			// key.
			if (typeof(EntityState).IsAssignableFrom(message.EntityType) && typeof(Entity).IsAssignableFrom(type))
			{
				return ((List<object>)message.Identities).Any(delegate(object id)
				{
					var entityType = EntityManager.GetEntityInfo(NaturalKey.GetEntityType((long)id)).Type;
					return type.IsAssignableFrom(entityType);
				});
			}
			return false;
		}

		private void OnRefreshTimer(object state)
		{
			lock (this.m_queryLock)
			{
				// The flag is cleared first so later messages can schedule another delay. Refresh
				// takes the same lock again, which Monitor locks allow.
				this.m_isRefreshTimerRunning = false;
				this.Refresh();
			}
		}

		public void Dispose()
		{
			((IXLAVO.ORM.BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived -= this.OnMessageReceived;
			this.m_refreshTimer.Dispose();
			this.m_session.Dispose();
			this.m_pagedQuery = null;
			this.m_pendingQuery = null;
		}

		/// <summary>
		/// Milliseconds, used as the timer's due time.
		/// </summary>
		private const int RefreshDelay = 100;

		private IXLAVO.ORM.ISession m_session;

		private IXLAVO.ORM.IPagedQuery m_pagedQuery;

		private object m_queryLock = new object();

		private Task m_queryTask;

		private IXLAVO.ORM.IPagedQuery m_pendingQuery;

		private bool m_isReading;

		private bool m_isRefreshTimerRunning;

		private Timer m_refreshTimer;

		/// <summary>
		/// Starting at MinVal makes the first relevant message refresh at once instead of waiting
		/// on the timer.
		/// </summary>
		private IXLAVO.Util.Tick m_lastRefresh = IXLAVO.Util.Tick.MinVal;
	}
}
