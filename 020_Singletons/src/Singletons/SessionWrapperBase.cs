using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.ORM.Query;
using IXLAVO.ORM.XML;
using IXLAVO.Util;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Singletons
{
	public abstract class SessionWrapperBase
	{
		protected virtual void DisposeCore(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					SingletonHolder595.ReleaseEnumerator(this.session);
					this.ReleaseResources();
				}
				this.disposed = true;
			}
		}

		public void Dispose()
		{
			this.DisposeCore(true);
		}

		internal abstract bool ValidateCriteria(QParams criteria, string name);

		protected abstract void ReleaseResources();

		public abstract IQuery CreateQuery(Type entityType);

		public abstract IQuery CreateQuery(Type entityType, QParams parameters);

		public abstract IPagedQuery CreatePagedQuery(Type entityType);

		public abstract IPagedQuery CreatePagedQuery(Type entityType, QParams criteria);

		public abstract QueryableORMData<T> CreateLinqQuery<T>();

		public abstract IQuery<T> CreateQuery<T>(FilterExpression filter, SortExpression sort);

		public abstract IQuery<T> CreateQuery<T>();

		public abstract IQuery<T> CreateQuery<T>(QParams parameters);

		public abstract IPagedQuery<T> CreatePagedQuery<T>();

		public abstract ITransaction BeginTransaction(IsolationLevel isolationLevel);

		public abstract void Cancel();

		internal SessionWrapperBase(ReviewCacheBase sm1, DatabaseManager mgr)
		{
			this.Factory = sm1;
			this.Settings = mgr;
			this.session = InstanceHolder0618.Invoke(this.Settings);
			this.persistenceContext = InstanceHolder0264.Call(this.session);
		}

		/// <summary>
		/// Filter and sort of the query the RAM cache answers; ExecuteQuery receives them.
		/// </summary>
		public FilterExpression Criteria { get; protected set; }

		public SortExpression Orders { get; protected set; }

		/// <summary>
		/// Answers a query from the RAM cache: the rows it holds are added to results (it holds
		/// none, as it never reports a range cached).
		/// </summary>
		public System.Collections.IList ExecuteQuery(System.Collections.IList results, QParams qparams, System.Reflection.PropertyInfo idProperty, FilterExpression criteria, SortExpression orders)
		{
			foreach (ReviewID id in Factory.RAMCache.LoadIdentities(qparams, idProperty, criteria, orders))
				results.Add(GetObject(idProperty.DeclaringType, id.ID));
			return results;
		}

		public IPersistenceContext PersistenceContext
		{
			get
			{
				return this.persistenceContext;
			}
		}

		public ITransaction Transaction
		{
			get
			{
				return this.transaction;
			}
			protected set
			{
				this.transaction = value;
			}
		}

		public object Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.tag = value;
			}
		}

		public ISession Session
		{
			get
			{
				return this.session;
			}
		}

		public bool AllowCachedAnswers
		{
			get
			{
				return this.allowCachedAnswers;
			}
			set
			{
				this.allowCachedAnswers = value;
			}
		}

		public DateTime MinQueryTime
		{
			get
			{
				return this.minQueryTime;
			}
			protected set
			{
				this.minQueryTime = value;
			}
		}

		public DateTime MaxQueryTime
		{
			get
			{
				return this.maxQueryTime;
			}
			protected set
			{
				this.maxQueryTime = value;
			}
		}

		public Action<ProgressEventArgs> ProgressAction
		{
			get
			{
				return this.progressAction;
			}
			set
			{
				this.progressAction = value;
			}
		}

		public IQuery CreateQuery(Type entityType, FilterExpression filter, SortExpression sort)
		{
			return SingletonHolder714.Invoke(SingletonHolder092.Invoke(InstanceHolder0919.Invoke(this, entityType), filter), sort);
		}

		public T GetObject<T>(object id)
		{
			return (T)SharedHolder001.Invoke(this, InstanceHolder1017.Call(typeof(T).TypeHandle), id);
		}

		public object GetObject(Type type, object id)
		{
			throw InstanceHolder047.Call();
		}

		public T GetOrDefault<T>(T defaultInstance)
		{
			throw InstanceHolder047.Call();
		}

		public object GetOrDefault(Type type, object defaultInstance)
		{
			throw InstanceHolder047.Call();
		}

		public bool Delete(object entity)
		{
			throw InstanceHolder047.Call();
		}

		public bool Delete<T>(object id)
		{
			throw InstanceHolder047.Call();
		}

		public bool Delete(Type type, object id)
		{
			throw InstanceHolder047.Call();
		}

		public void Save(object obj)
		{
			throw InstanceHolder047.Call();
		}

		public void Evict(object entity)
		{
			throw InstanceHolder047.Call();
		}

		public IQuery<T> CreateQuery<T>(string queryString, params object[] parameters)
		{
			throw InstanceHolder047.Call();
		}

		public IQuery CreateQuery(Type entityType, string queryString, params object[] parameters)
		{
			throw InstanceHolder047.Call();
		}

		public int ExecuteNonQuery(string strQueryString, params object[] parameters)
		{
			return SharedHolder048.Invoke(this.session, strQueryString, parameters);
		}

		public object ExecuteScalar(string strQueryString, params object[] parameters)
		{
			return Holder1063.Invoke(this.session, strQueryString, parameters);
		}

		public IDataReader ExecuteReader(string strQueryString, params object[] parameters)
		{
			return InstanceHolder1347.Invoke(this.session, strQueryString, parameters);
		}

		public ITransaction BeginTransaction()
		{
			return SingletonHolder1253.Invoke(this, IsolationLevel.Unspecified);
		}

		public List<SurrogateIdentity> PersistChangeToken(ChangeToken changeToken)
		{
			throw InstanceHolder047.Call();
		}

		public DBObjectXMLSerializer CreateXMLSerializer()
		{
			return ServiceHolder083.Invoke(this.session);
		}

		public Type GetEntityType(string typeName)
		{
			throw InstanceHolder047.Call();
		}

		public DateTime GetDatabaseUTCNow()
		{
			DateTime? a = SingletonHolder0336.Invoke(Holder0812.Invoke(StateHolder116.Invoke(this.Settings)));
			return SingletonHolder0424.Call(ref a);
		}

		public void SaveIgnoreMemento(object obj)
		{
			throw InstanceHolder047.Call();
		}

		public string GetSqlDateString(DateTime dt)
		{
			return Holder81.Invoke(Holder0812.Invoke(StateHolder116.Invoke(this.Settings)), dt);
		}

		public ConnectionManager manager()
		{
			return SingletonHolder464.Invoke(this.Settings);
		}

		public ReviewCacheBase Factory;

		public DatabaseManager Settings;

		protected ISession session;

		private IPersistenceContext persistenceContext;

		private ITransaction transaction;

		private object tag;

		private Action<ProgressEventArgs> progressAction;

		private bool disposed;

		private bool allowCachedAnswers = true;

		private DateTime minQueryTime = DateTime.MinValue;

		private DateTime maxQueryTime = DateTime.MaxValue;
	}
}
