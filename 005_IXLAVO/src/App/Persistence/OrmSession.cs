/*
 * Wraps a connection manager's driver session and its persistence context behind ISession, so
 * callers can load, save, delete and query mapped entities and run raw SQL on one shared
 * DBSession. Both constructors build the DBSession first and hand it to the PersistenceContext.
 * Every query object receives the same mapping, driver, session and context. Saves and deletes
 * become change tokens funnelled through PersistChangeToken, which builds an ordered statement
 * batch and runs it in the current transaction or a new one. It returns the surrogate identities
 * the database assigned. Disposal releases the context before the DB session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.ORM.Query;
using IXLAVO.ORM.Session;
using IXLAVO.ORM.XML;
using IXLAVO.Logging;
namespace App.Persistence
{
	internal sealed class OrmSession : ISession, IDisposable, IDBObjectGetter
	{
		/// <summary>
		/// Supplies the mapping, driver and change events; the DBSession and PersistenceContext
		/// below are created from it and share its lifetime with this object.
		/// </summary>
		private ConnectionManager m_connectionManager;
		private DBSession m_dbSession;
		private PersistenceContext m_persistenceContext;

		internal OrmSession(ConnectionManager manager)
		{
			m_connectionManager = manager;
			m_dbSession = new DBSession(m_connectionManager);
			m_persistenceContext = new PersistenceContext(m_connectionManager.Mapping, m_dbSession);
		} 
		/// <summary>
		/// Same wiring as the internal constructor, except that the DBSession is built with an
		/// explicit driver configuration.
		/// </summary>
		public OrmSession(ConnectionManager manager, DriverConfiguration configuration)
		{
			m_connectionManager = manager;
			m_dbSession = new DBSession(m_connectionManager, configuration);
			m_persistenceContext = new PersistenceContext(m_connectionManager.Mapping, m_dbSession);
		}
		/// <summary>
		/// Forwards straight to the DBSession's query progress callback; Dispose clears it.
		/// </summary>
		public Action<ProgressEventArgs> ProgressAction
		{
			get { return m_dbSession.QueryProgress; }
			set { m_dbSession.QueryProgress = value; }
		}
		T ISession.GetObject<T>(object identityValue)
	     {
	          return (T)((ISession)this).GetObject(typeof(T), identityValue);	          
	     }

		object IDBObjectGetter.GetObject(Type type, object identityValue)
		{
			return ((ISession)this).GetObject(type, identityValue);
		}

		/// <summary>
		/// Lookups are keyed by type.Name, the short class name, so the mapping must use those
		/// names.
		/// </summary>
		string IDBObjectGetter.GetObjectName(Type type, object identityValue)
		{
			return m_persistenceContext.GetEntityName(type.Name, identityValue);
		}

		object ISession.GetObject(System.Type type, object identityValue)
	     {
	          return m_persistenceContext.LoadEntity(type.Name, identityValue);
	     }

	    
	
		T ISession.GetOrDefault<T>(T defaultValue) 
		{
			 return (T)((ISession)this).GetOrDefault(typeof(T), defaultValue);
		}

		/// <summary>
		/// Loads the stored copy of defaultValue by its identity and returns defaultValue itself
		/// when nothing is found; a null or non-IEntity defaultValue throws
		/// InvalidChangeTokenException before any load.
		/// </summary>
		object ISession.GetOrDefault(Type type, object defaultValue)
		{
			var value = ((ISession)this).GetObject(type, UnwrapIEntity(defaultValue).GetIdentity());
			return  value ?? defaultValue;
		}
		/// <summary>
		/// The exception message names the offending runtime type, or "null" when o is null.
		/// </summary>
		private static IEntity UnwrapIEntity(object o)
		{
			var entity = o as IEntity;
			if(entity == null)
				throw new InvalidChangeTokenException(string.Format("Object of type {0} does not implement IEntity",o != null ? o.GetType().Name : "null"));
			return entity;
		}


		/// <summary>
		/// Uses the entity's runtime type and identity, so deleting through a proxy or subclass
		/// resolves to that type's mapping.
		/// </summary>
		bool ISession.Delete(object o)
		{
			// This should really be a batch operation really
			var entity = UnwrapIEntity(o);
			((ISession) this).Delete(entity.GetType(), entity.GetIdentity());
			return true;
		}

		bool ISession.Delete<T>(object identityValue)
	     {
	          return ((ISession)this).Delete(typeof(T), identityValue);
	     }

		/// <summary>
		/// Always returns true; a failed delete surfaces as an exception from PersistChangeToken,
		/// and in that case the cache call is not reached.
		/// </summary>
		bool ISession.Delete(Type type, object identityValue)
		{
			ChangeToken changeToken = new EntityDelete(type, identityValue);
			((ISession)this).PersistChangeToken(changeToken);
			m_persistenceContext.AddToCache(type,identityValue); 
			return true;
		}

		void ISession.Save(object o)
		{
			UpdateWithChangeToken(o,false);
		}

		void ISession.SaveIgnoreMemento(object o)
		{
			UpdateWithChangeToken(o,true);
		}

		/// <summary>
		/// Order matters: the token is taken from the entity, persisted, then database-assigned
		/// identities are written back through the same SurrogateIdentityManager before
		/// AcceptChanges. If persisting throws, AcceptChanges is skipped and the entity keeps its
		/// pending changes.
		/// </summary>
		void UpdateWithChangeToken(object o,bool ignoreMemento)
		{
			var entity = UnwrapIEntity(o);
			var updateArgs = new SurrogateIdentityManager();
			updateArgs.IgnoreMementoValue = ignoreMemento;
			var token = entity.GetChange(updateArgs);
			var newSurrogateIdentities = ((ISession)this).PersistChangeToken(token);
			updateArgs.FixupSurrogateIdentities(newSurrogateIdentities);
			entity.AcceptChanges();
			// We need to swicth back to our persistence context if it
			// was swyapped durign the batch operation, like adding a collection
			entity.GetChanges2().PersistenceContext = m_persistenceContext;
		}

		/// <summary>
		/// Always throws NotSupportedException, so text queries cannot be created through this
		/// session.
		/// </summary>
		IQuery<T> ISession.CreateQuery<T>(string query, params object[] parameters)
        {
			MiscHelpers.GetParameterNames(query);
            throw new NotSupportedException("Text queries are not supported.");
		}

		/// <summary>
		/// The filter is applied before the sort, and the new query shares this session's DBSession
		/// and persistence context.
		/// </summary>
		IQuery<T> ISession.CreateQuery<T>(FilterExpression filterExpr, SortExpression sortExpr)
        {
            return ((IQuery<T>)new EntityQuery<T>(m_connectionManager.Mapping, m_connectionManager.Driver, m_dbSession, m_persistenceContext, null)).Where(filterExpr).OrderBy(sortExpr);
		}

		IQuery<T> ISession.CreateQuery<T>()
        {
            return new EntityQuery<T>(m_connectionManager.Mapping, m_connectionManager.Driver, m_dbSession, m_persistenceContext, null);
		}

		/// <summary>
		/// Only this overload and the QParams overloads pass parameters; the others pass null.
		/// </summary>
		IQuery<T> ISession.CreateQuery<T>(QParams parameters)
       {
			return new EntityQuery<T>(m_connectionManager.Mapping, m_connectionManager.Driver, m_dbSession, m_persistenceContext, parameters);
       }

		IPagedQuery<T> ISession.CreatePagedQuery<T>()
        {
            return new PagedQuery<T>(m_connectionManager.Mapping, m_connectionManager.Driver, m_dbSession, m_persistenceContext);
		}


		IQuery ISession.CreateQuery(Type type,string query, params object[] parameters)
        {
			MiscHelpers.GetParameterNames(query);
            throw new NotSupportedException("Text queries are not supported.");
		}

		IQuery ISession.CreateQuery(Type type, FilterExpression filterExpr, SortExpression sortExpr)
        {
            return ((IQuery)new EntityQueryBase(type, m_connectionManager.Mapping, m_connectionManager.Driver, m_dbSession, m_persistenceContext, null)).Where(filterExpr).OrderBy(sortExpr);
		}

		IQuery ISession.CreateQuery(Type type)
        {
            return new EntityQueryBase(type, m_connectionManager.Mapping, m_connectionManager.Driver, m_dbSession, m_persistenceContext, null);
		}
		public IQuery CreateQuery(Type type, QParams parameters)
        {
			return new EntityQueryBase(type, m_connectionManager.Mapping, m_connectionManager.Driver, m_dbSession, m_persistenceContext, parameters);
        }

		/// <summary>
		/// Delegates with null QParams, matching CreateQuery(Type).
		/// </summary>
		IPagedQuery ISession.CreatePagedQuery(Type type)
		{
		    return ((ISession)this).CreatePagedQuery(type, (QParams)null);
		}
		
		IPagedQuery ISession.CreatePagedQuery(Type type, QParams qParams)
		{
		    return new PagedIdentityQuery(type, m_connectionManager.Mapping, m_connectionManager.Driver, m_dbSession, m_persistenceContext, qParams);
		}

		int ISession.ExecuteNonQuery(string commandText, params object[] parameterValues)
		{
			using (var cmd = m_dbSession.CreateCommand(null)) 
			{
				BindParameters(parameterValues,cmd);
				cmd.CommandText = commandText;
		        using (var watcher = new SqDebuglWatcher(cmd, "ExecNonQuery"))
		        {
		            try
		            {
		                return cmd.ExecuteNonQuery();
		            }
		            catch (Exception ex)
		            {
		                watcher.OperationFailed(ex);
		                throw;
		            }
		        }
		    }
		}

		object ISession.ExecuteScalar(string commandText, params object[] parameterValues)
		{
			using (var cmd = m_dbSession.CreateCommand(null)) 
			{
				BindParameters(parameterValues,cmd);
				cmd.CommandText = commandText;
        		using (var watcher = new SqDebuglWatcher(cmd, "ExecScalar"))
			    {
			        try
			        {
			            return cmd.ExecuteScalar();
			        }
			        catch (Exception ex)
			        {
			            watcher.OperationFailed(ex);
			            throw;
			        }
			    }
			}
		}

		IDataReader ISession.ExecuteReader(string commandText, params object[] parameterValues)
		{
			using (var cmd = m_dbSession.CreateCommand(null)) 
			{
				BindParameters(parameterValues,cmd);
				cmd.CommandText = commandText;
				using (var watcher = new SqDebuglWatcher(cmd, "ExecReader"))
       		 	{
       			    try
	       			{
		       		    return cmd.ExecuteReader();
			        }
		            catch (Exception ex)
			        {
			            watcher.OperationFailed(ex);
			            throw;
			        }
			    }
			}        
		}

		private void BindParameters(object[] parameters, IDbCommand cmd)
		{
			int i = 0;
			foreach(var p in parameters)
			{
				string name = string.Format("@{0}",i++);
				if(p is System.Collections.IList && p.GetType().IsGenericType)
				{
					// if this parameter is a generic IList, we are in a for a world of hurt
					var dbParam = m_dbSession.CreateParameter((System.Collections.IList)p,name);
					cmd.Parameters.Add(dbParam);
				}
				else
				{
					var dbParam = cmd.CreateParameter();
					dbParam.ParameterName = name;
					dbParam.Value = p;
					cmd.Parameters.Add(dbParam);
				}
			}
		}
		ITransaction ISession.Transaction
		{
			get { return m_dbSession.Transaction; }
		}
		/// <summary>
		/// Unspecified leaves the isolation level to the provider's default.
		/// </summary>
		ITransaction ISession.BeginTransaction()
		{
			return ((ISession) this).BeginTransaction(System.Data.IsolationLevel.Unspecified);					
		}
		ITransaction ISession.BeginTransaction(IsolationLevel isolationLevel)
		{
			return m_dbSession.BeginTransaction(isolationLevel);					
		}
       
		/// <summary>
		/// A null or change-free token returns an empty list without touching the database or
		/// raising events. Otherwise the steps run in a fixed order: the before event, batch build,
		/// statement ordering, execution, the after event, and finally a commit if this call opened
		/// the transaction.
		/// </summary>
		List<SurrogateIdentity> ISession.PersistChangeToken(ChangeToken changeToken)
		{
			// Is the token empty?
			if (changeToken == null || !changeToken.HasChanges)
			{
				return new List<SurrogateIdentity>();
			}
			
			// Do we have to begin a transaction?
			ITransaction transaction = null;
			if (m_dbSession.Transaction == null)
			{
				transaction = m_dbSession.BeginTransaction(System.Data.IsolationLevel.Unspecified);	
			}
			else
			{
				// The current operation will roll back this transaction
				m_dbSession.Transaction.SetWriteFlag(true);
			}
			try
			{
				// Let listeners inspect the change before it is applied
				m_connectionManager.RaiseBeforeChangeApplied(this, changeToken);
				// Generate change Queries that use token deltas to create the db operations
				var updateBatch = new ChangeBatchBuilder(m_connectionManager.Mapping).BuildUpdateBatch(changeToken);
				// Put the statements in execution order
				updateBatch.OrderStatements();
				// Grab our new Ids from anyone who was inserted
				var result = ExecuteUpdateBatch(updateBatch);
				// Let listeners know the change was applied
				m_connectionManager.RaiseAfterChangeApplied(this, changeToken);
				// Only a transaction opened by this call is committed here; an outer transaction
				// is left to whoever began it.
				if (transaction != null)
				{
					transaction.Commit();
				}
				return result;				
			}
			catch(Exception ex)
			{
				// On failure only the transaction this call owns is rolled back; listeners are
				// told of the error and the exception is rethrown unchanged.
				if(transaction != null)
				{
					transaction.Rollback();
				}
				m_connectionManager.RaiseErrorDuringSave(this, ex);
				throw;
			}
			finally
			{
				if(transaction != null)
				{
					transaction.Dispose();
				}
			}
		}

		/// <summary>
		/// Free slot for callers; nothing in this class reads it.
		/// </summary>
		object ISession.Tag
		{
			get;
			set;
		}

		DBObjectXMLSerializer ISession.CreateXMLSerializer()
		{
			return new DBObjectXMLSerializer(this);
		}
		
		/// <summary>
		/// Resolves the entity name through the mapping and returns the CLR type registered for it.
		/// </summary>
		Type ISession.GetEntityType(string entityName)
		{
			var entityMap = m_connectionManager.Mapping.GetEntityMapping(entityName);
			return entityMap.EntityType;
		}
		public IPersistenceContext GetPersistenceContext()
		{
			return m_persistenceContext;
		}
		/// <summary>
		/// Clears the progress callback first, then disposes the context while the DBSession it
		/// uses still exists, and the DBSession last.
		/// </summary>
		void IDisposable.Dispose()
		{
			ProgressAction = null;
			if(m_persistenceContext != null)
			{
				((IDisposable)m_persistenceContext).Dispose();
			}
			m_dbSession.Dispose();
		}

		
		/// <summary>
		/// The statements are copied to a list and run in batch order; RunUpdateStatements appends
		/// each surrogate identity the database produces to newSurrogateIdentities, which becomes
		/// the result.
		/// </summary>
		private List<SurrogateIdentity> ExecuteUpdateBatch(UpdateBatch updateBatch)
		{
			List<SurrogateIdentity> newSurrogateIdentities = new List<SurrogateIdentity>();
			var l = m_dbSession.GetDBConnection();
			
			try
			{
				// Run the modification until we have resovled all surrogate identities
				var updateStatements = updateBatch.Statements.ToList();
				m_dbSession.RunUpdateStatements(updateStatements,newSurrogateIdentities);
				return newSurrogateIdentities;
			}
			catch (Exception )
			{
				throw;
			}
		}




		/// <summary>
		/// Asks the database server for its UTC time. If the scalar is not a DateTime, for example
		/// DBNull, the local clock's UtcNow is used instead. The ticks are kept and the Kind is
		/// forced to Utc.
		/// </summary>
		public DateTime GetDatabaseUTCNow()
		{
			using (var cmd = m_dbSession.CreateCommand(null))
			{
				// Get DB Server's UTC
				cmd.CommandText = "SELECT GETUTCDATE()";			
				try
				{
					var dt = (cmd.ExecuteScalar() as DateTime?) ?? DateTime.UtcNow;
					dt = new DateTime(dt.Ticks, DateTimeKind.Utc);
					return dt;	
				}				
				catch (Exception e)
				{
					// The logged text includes the inner exception's message, or a translated "No
					// Details Available" when there is none, before the original exception is
					// rethrown.
					var e_str = TS.TranslateFS
					            (
					             "Database GETUTCDATE Error :\n{0}\n\nDetails:\n{1}",
					             e.Message,
					             ((e.InnerException == null)
					              	? TS.Translate("No Details Available")
					              	: e.InnerException.Message)
					            );
					Log.Write(LogLevel.ERROR, e_str);
					throw;
				}
			}
	     }
		
		public string GetSqlDateString(DateTime dt)
		{			
			return m_dbSession.GetSqlDateString(dt);
		}


	     /// <summary>
	     /// The LINQ provider is given this session, so its queries run through the same DBSession
	     /// and persistence context.
	     /// </summary>
	     public QueryableORMData<T> CreateLinqQuery<T>()
	     {
	          return new DBLinq<T>(this);
	     }

		/// <summary>
		/// Forwards to the DBSession so that it can cancel its running command.
		/// </summary>
		public void Cancel()
		{
			m_dbSession.CancelCurrentCommand();
		}
		public ConnectionManager manager()
		{
			return m_connectionManager;
		}
	}
}
