namespace Singletons
{
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.ORM.LinqProvider;
    using IXLAVO.ORM.XML;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Util;

    /// <summary>
    ///  <see cref="ISession"/> that checks every read, delete, save and query against the permissions of an operator.
    /// </summary>
    public class OperatorSession : ISession, IDisposable, ISessionProvider2, IDBObjectGetter {
        /// <summary>
        /// Every checked call is forwarded here only after the filter builder has validated it;
        /// handing this session out directly lets callers bypass the access checks.
        /// </summary>
        private readonly ISession innerSession;
        private readonly Operator sessionOperator;
        private readonly AclFilterBuilder filterBuilder;
        
        private Object tag;

        public OperatorSession(ISession session,  Operator oper) : this(session, oper, null)
        {
        }

        public OperatorSession(ISession session, Operator oper, AclFilterBuilder transactionTracker)            
        {
            innerSession = session;
            sessionOperator = oper;
            // A null operator leaves both tags unset but still builds a filter builder for it in
            // the non-shared branch.
            if (sessionOperator != null)
            {
                ((ISession)this).Tag = sessionOperator.ID;
                // The inner session is tagged as well, so code that receives it through
                // ISessionProvider2 still sees the operator's ID.
                innerSession.Tag = sessionOperator.ID;
            }
            // A supplied filter builder is used as is and not reloaded, so it must already hold
            // this operator's permissions.
            if (transactionTracker != null)
            {
                filterBuilder = transactionTracker;
            }
            else
            {
                filterBuilder = new AclFilterBuilder(innerSession);
                // Permissions are loaded once here; later permission changes are not seen by this
                // session.
                filterBuilder.LoadForOperator(session, sessionOperator);
            }
        }

        /// <summary>
        /// Disposing this wrapper disposes the wrapped session, so the wrapper owns it.
        /// </summary>
        void IDisposable.Dispose()
        {
            innerSession.Dispose();
        }

        T ISession.GetObject<T>(object id)         
        {
            filterBuilder.ValidateObjectAccess(innerSession, typeof(T), id);
            return innerSession.GetObject<T>(id);
        }

        object IDBObjectGetter.GetObject(Type type, object id)
        {
            filterBuilder.ValidateObjectAccess(innerSession, type, id);
            return ((IDBObjectGetter)innerSession).GetObject(type, id);
        }

        string IDBObjectGetter.GetObjectName(Type type, object id)
        {
            filterBuilder.ValidateObjectAccess(innerSession, type, id);
            return ((IDBObjectGetter)innerSession).GetObjectName(type, id);
        }

        object ISession.GetObject(Type type, object id)
        {
            filterBuilder.ValidateObjectAccess(innerSession, type, id);
            return innerSession.GetObject(type, id);
        }

        /// <summary>
        /// No identity is involved, so no access check is made before returning the default.
        /// </summary>
        T ISession.GetOrDefault<T>(T defaultVal)
        {
            return innerSession.GetOrDefault<T>(defaultVal);
        }

        object ISession.GetOrDefault(Type type, object defaultVal)
        {
            return innerSession.GetOrDefault(type, defaultVal);
        }

        /// <summary>
        /// Deletes the object of the specified identity after checking that the operator may access it.
        /// </summary>
        /// <param name="id">The identity of the object.</param>
        /// <returns>True if the object is deleted, otherwise false.</returns>
        bool ISession.Delete(object id) {

            // Only the identity is known here, so the check runs on an untyped identifier.
            filterBuilder.ValidateIdentifiers(innerSession, new TypedIdentifier[] { new TypedIdentifier(id) });
            return innerSession.Delete(id);
        }

        bool ISession.Delete<T>(object id)
        {
            filterBuilder.ValidateIdentifiers(innerSession, new TypedIdentifier[] { new TypedIdentifier(typeof(T), id) });
            return innerSession.Delete<T>(id);
        }

        /// <summary>
        /// Deletes the object of the specified type and identity after checking that the operator may access it.
        /// </summary>
        /// <param name="type">The type of object being deleted.</param>
        /// <param name="id">The identity of the object.</param>
        /// <returns>True if the object is deleted, otherwise false.</returns>
        bool ISession.Delete(Type type, object id)
        {
            filterBuilder.ValidateIdentifiers(innerSession, new TypedIdentifier[] { new TypedIdentifier(type, id) });
            return innerSession.Delete(type, id);
        }

        void ISession.Save(object obj)
        {
            ISurrogateIdentityManager surIdManager;

            // Objects with no pending changes return early, so nothing is validated or persisted
            // for them.
            ChangeToken ch = ChangeToken.GetChangeTokenOrSetOwnerAndMementoChange(obj, out surIdManager);
            if (!ch.HasChanges)
                return;

            
            // Goes through this session's PersistChangeToken rather than the inner one, so the
            // change is checked against the operator's permissions before it is written.
            List<SurrogateIdentity> surIds = ((ISession)this).PersistChangeToken(ch);
            // Surrogate identities are registered only after the persist succeeds; if the check
            // throws, the object keeps its unsaved state.
            surIdManager.FixupSurrogateIdentities(surIds);
            
            ChangeToken.SaveChangeToken(obj);
        }
        
        /// <summary>
        /// Text queries cannot be rewritten, so rows are filtered by the wrapper as results are
        /// read.
        /// </summary>
        IQuery<T> ISession.CreateQuery<T>(string str, params object[] parameters) {
            return new FilteredQuery<T>(innerSession.CreateQuery<T>(str,parameters), filterBuilder);
        }

        IQuery<T> ISession.CreateQuery<T>(FilterExpression whereParams, SortExpression orderBy)
        {            
            // Filter-expression queries get the access filter merged in before they reach the
            // database, as well as being wrapped.
            whereParams = ApplyAccessFilter(typeof (T),whereParams);
            return new FilteredQuery<T>(innerSession.CreateQuery<T>(whereParams, orderBy), filterBuilder);
        }

        IQuery<T> ISession.CreateQuery<T>()
        {
            var query = new FilteredQuery<T>(innerSession.CreateQuery<T>(), filterBuilder);
            return query;
        }

        public IQuery<T> CreateQuery<T>(QParams parameters) {
            return new FilteredQuery<T>(innerSession.CreateQuery<T>(parameters), filterBuilder);
        }

        IPagedQuery<T> ISession.CreatePagedQuery<T>()
        {
            
            // The paged query is wrapped so that filtering is deferred until pages are fetched.
            return new DeferredPagedQuery<T>(innerSession.CreatePagedQuery<T>(), filterBuilder);
        }                

        IQuery ISession.CreateQuery(Type type, string str, params object[] parameters)
        {
            return new CachedQuery(innerSession.CreateQuery(type, str, parameters), filterBuilder);
        }

        IQuery ISession.CreateQuery(Type type, FilterExpression whereParams, SortExpression orderBy)
        {
            whereParams = ApplyAccessFilter(type, whereParams);
            return new CachedQuery(innerSession.CreateQuery(type, whereParams, orderBy), filterBuilder);
        }

        private FilterExpression ApplyAccessFilter(Type type, FilterExpression whereParams)
        {
            return filterBuilder.BuildFilter(type, whereParams);
        }

        IQuery ISession.CreateQuery(Type type)
        {
            return new CachedQuery(innerSession.CreateQuery(type), filterBuilder);
        }

        public IQuery CreateQuery(Type entityType, QParams parameters) {
            return new CachedQuery(innerSession.CreateQuery(entityType, parameters), filterBuilder);
        }

        public QueryableORMData<T> CreateLinqQuery<T>()
        {
            // Built over this wrapper rather than the inner session, so LINQ queries also pass
            // through the filtered CreateQuery paths.
            return new DBLinq<T>(this);
        }

        IPagedQuery ISession.CreatePagedQuery(Type type)
        {
            IPagedQuery q = innerSession.CreatePagedQuery(type);
            return new DeferredUntypedPagedQuery(q, filterBuilder);
        }

        IPagedQuery ISession.CreatePagedQuery(Type type, QParams parameters)
        {
            return new DeferredUntypedPagedQuery(innerSession.CreatePagedQuery(type, parameters), filterBuilder);
        }

        /// <summary>
        /// Raw SQL cannot be checked against permissions, so all three raw SQL entry points always
        /// throw.
        /// </summary>
        int ISession.ExecuteNonQuery(String str, params object[] parameters) {
            throw new InvalidOperationException(ResourceStrings.FromMilliseconds(4154));
        }

        object ISession.ExecuteScalar(String str, params object[] parameters) {
            throw new InvalidOperationException(ResourceStrings.FromMilliseconds(4154));
        }

        IDataReader ISession.ExecuteReader(String str, params object[] parameters) {
            throw new InvalidOperationException(ResourceStrings.FromMilliseconds(4154));
        }

        /// <summary>
        /// Transactions belong to the inner session; commit and rollback are not checked.
        /// </summary>
        ITransaction ISession.Transaction {
            get {
                return innerSession.Transaction;
            }
        }

        ITransaction ISession.BeginTransaction()
        {
            return innerSession.BeginTransaction();
        }

        ITransaction ISession.BeginTransaction(IsolationLevel isolationLevel)
        {
            return innerSession.BeginTransaction(isolationLevel);
        }

        List<SurrogateIdentity> ISession.PersistChangeToken(ChangeToken ch)
        {
            // Runs before the inner persist so that a refused change throws before anything is
            // written.
            filterBuilder.HandleEntityChange(innerSession, (EntityChange)ch);
            return innerSession.PersistChangeToken(ch);
        }
        
        /// <summary>
        /// Separate from the inner session's tag; setting it after construction does not update the
        /// inner tag.
        /// </summary>
        object ISession.Tag { get { return tag; } set { tag = value; } }

        public Operator Operator { get { return sessionOperator; } }

        public Action<ProgressEventArgs> ProgressAction { get { return innerSession.ProgressAction; } set { innerSession.ProgressAction = value; } }

        public DBObjectXMLSerializer CreateXMLSerializer()
        {
            return innerSession.CreateXMLSerializer();
        }

        public Type GetEntityType(string typeName)
        {
            return innerSession.GetEntityType(typeName);
        }

        public DateTime GetDatabaseUTCNow() {
            return innerSession.GetDatabaseUTCNow();
        }        

        /// <summary>
        /// Returns the unrestricted inner session; anything using it is not checked against
        /// permissions.
        /// </summary>
        ISession ISessionProvider2.GetSession()
        {
            return innerSession;
        }

        public void Cancel()
        {
            innerSession.Cancel();
        }

        public String GetSqlDateString(DateTime dt) {
            return innerSession.GetSqlDateString(dt);
        }

        /// <summary>
        /// Saving without a memento skips change tracking, so it cannot be validated and always
        /// throws.
        /// </summary>
        public void SaveIgnoreMemento(Object obj)
        {
            throw new NotSupportedException();
        }
        
        public ConnectionManager manager()
        {
            return innerSession.manager();
        }
    }
}
