using System;
using System.Collections.Generic;
using System.Data;

using IXLAVO.Util;
using IXLAVO.ORM.XML;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.LinqProvider;

namespace IXLAVO.ORM
{
public interface ISession : IDisposable
{
    ///<summary>
    /// This is a load on the object and must be an exact type match.
    ///</summary>
    T    GetObject<T>(object id);
    /// <summary>
    /// Non-generic twin of GetObject&lt;T&gt; for callers that only know the type at run time; the
    /// same exact-type rule applies.
    /// </summary>
    object GetObject(Type type, object id);

    ///<summary>
    /// An object that is an exact match will be returned or the defaultValue will be returned
    ///</summary>
    T    GetOrDefault<T>(T defaultInstance);
    /// <summary>
    /// Non-generic twin of GetOrDefault&lt;T&gt;; the default instance is returned when no exact
    /// match is found.
    /// </summary>
    object GetOrDefault(Type type, object defaultInstance);

    ///<summary>
    /// Deletes the entitiy from the database if it exists
    ///</summary>
    bool Delete(object entity);
    ///<summary>
    /// Deletes the entitiy with the given id
    ///</summary>
    bool Delete<T>(object id);
    ///<summary>
    /// Deletes the entitiy with the given id
    ///</summary>
    bool Delete(Type type, object id);

    ///<summary>
    /// Saves and/or inserts or updates an entity in the persistent store
    ///</summary>
    void Save(object obj);

    /// <summary>
    /// Save the entire object without saving the memento (will become dirty again on next fetch)
    /// </summary>
    /// <param name="obj">The entity being saved</param>
    void SaveIgnoreMemento (object obj);

    ///<summary>
    /// Creates a query and populates it with the specified parameters.
    ///</summary>
    IQuery<T>    CreateQuery<T>(string queryString, params object[] parameters);

    ///<summary>
    /// Creates a query and populates it with the specified parameters.
    ///</summary>
    IQuery<T>    CreateQuery<T>(FilterExpression filter, SortExpression sort);

    ///<summary>
    /// Creates a query that will return all objects of the specified type
    ///</summary>
    IQuery<T>    CreateQuery<T>();

    ///<summary>
    /// Creates a query and populates it with the specified parameters.
    ///</summary>
    IQuery<T>    CreateQuery<T>(QParams parameters);

    ///<summary>
    /// Creates a query that can be used to query Objects with paging
    ///</summary>
    IPagedQuery<T>    CreatePagedQuery<T>();

    ///<summary>
    /// Creates a query and populates it with the specified parameters.
    ///</summary>
    IQuery    CreateQuery(Type entityType, string queryString, params object[] parameters);

    ///<summary>
    /// Creates a query and populates it with the specified parameters.
    ///</summary>
    IQuery    CreateQuery(Type entityType, FilterExpression filter, SortExpression sort);

    ///<summary>
    /// Creates a query that will return all objects of the specified type
    ///</summary>
    IQuery    CreateQuery(Type entityType);

    ///<summary>
    /// Creates a query and populates it with the specified parameters.
    ///</summary>
    IQuery    CreateQuery(Type entityType, QParams parameters);

    ///<summary>
    /// Creates a query that can be used to query Objects with paging
    ///</summary>
    IPagedQuery    CreatePagedQuery(Type entityType);

    ///<summary>
    /// Creates a query that can be used to query Objects with paging
    ///</summary>
    IPagedQuery    CreatePagedQuery(Type entityType, QParams criteria);

    /// <summary>
    /// Raw SQL entry points bypass the mapping layer, so tracked objects in the session do not see
    /// their effects.
    /// </summary>
    int ExecuteNonQuery(string strQueryString, params object[] parameters);
    object ExecuteScalar(string strQueryString, params object[] parameters);
    IDataReader ExecuteReader(string strQueryString, params object[] parameters);

    /// <summary>
    /// The active transaction is exposed through Transaction, so callers can check it before
    /// starting another one.
    /// </summary>
    ITransaction BeginTransaction();
    ITransaction BeginTransaction( IsolationLevel isolationLevel);
    /// <summary>
    /// Holds the transaction begun on this session, if any.
    /// </summary>
    ITransaction   Transaction { get; }

    ///<summary>
    /// Persist a changeToken to the database and do all the necessary
    /// fixups.  This will return the list of surrogate identities for
    /// the session to persist.
    ///</summary>
    System.Collections.Generic.List<SurrogateIdentity> PersistChangeToken(ChangeToken changeToken);

    ///<summary>
    /// A tag for any client-specific data that will be associated with a session.
    ///</summary>
    object    Tag { get; set; }

    /// <summary>
    /// The serializer is created by the session so it can resolve entity types and references
    /// through it.
    /// </summary>
    DBObjectXMLSerializer CreateXMLSerializer();

    /// <summary>
    /// Resolves a mapped entity type from its name, as used by string-based queries and
    /// serialization.
    /// </summary>
    Type GetEntityType(string typeName);

    /// <summary>
    /// Reads the time from the database server rather than the local clock, so timestamps agree
    /// across clients.
    /// </summary>
    DateTime GetDatabaseUTCNow();

    /// <summary>
    /// Formats a date as a literal for the connected database's SQL dialect, for use in raw query
    /// strings.
    /// </summary>
    string GetSqlDateString(DateTime dt);

    /// <summary>
    /// Entry point for LINQ queries over entities of type T.
    /// </summary>
    QueryableORMData<T> CreateLinqQuery<T>();

    /// <summary>
    /// Invoked with progress updates during long operations; it may be null when no one listens.
    /// </summary>
    Action<ProgressEventArgs> ProgressAction { get; set; }

    /// <summary>
    /// Requests cancellation of the operation currently running on this session.
    /// </summary>
    void Cancel();

    /// <summary>
    /// Gives access to the connection manager behind this session.
    /// </summary>
    ConnectionManager manager();

}

/// <summary>
/// Hands out sessions; messaging services are shared by the provider rather than owned by each
/// session.
/// </summary>
public interface ISessionProvider
{
    ISession GetSession();
    IMessagingServices    MessagingServices { get; }
}
}
