using System;
using System.Collections;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IDataServices : IRPCInterface
    {
        // generic queries: strategy is an application requests a query object from the server
        // then monitors the objects returned by the query for changes/updates. The client
        // requests a set of updates for the last state of the view and then requests more updates
        // when the server sends the update notification 


        // this is really a fallback: it is useful for making specific server side requests for 
        // validation purposes or other 1-off queries, but if used to just fill a data grid
        // increases both server and client side memory overhead and doesn't seem to noticeably
        // speed up initial response time. Always use queries to fill data grids.
        List<EntityType> GenericQuery<EntityType>(FilterExpression filter, SortExpression sort);
        /// <summary>
        /// Non-generic form for callers that hold only a runtime Type.
        /// </summary>
        IList GenericQuery(Type entityType, FilterExpression filter, SortExpression sort);

        IList Query(QParams parameters);

        /// <summary>
        /// Returns only the named properties instead of whole entities.
        /// </summary>
        IList Project(QParams parameters, params string[] toSelect);

        /// <summary>
        /// Groups the matched rows by the given columns.
        /// </summary>
        IList GroupBy(QParams parameters, params QueryColumn[] groupColumns);

        int Count(QParams parameters);

        List<EntityType> GenericQuery<EntityType>(QParams parameters);

        EntityType GetObject<EntityType>(object id);

        /// <summary>
        /// Skips the permission checks that GetObject applies, so its results must not reach users
        /// who lack rights.
        /// </summary>
        EntityType GetObject_BypassPermissions<EntityType>(object id);

        object GetObject(Type entityType, object id);

        string GetObjectName(Type entityType, object id);

        /// <summary>
        /// A non-throwing form that reports the outcome inside GetObjectResult.
        /// </summary>
        GetObjectResult SafeGetObject(Type type, object id);

        /// <summary>
        /// Delete an entity by id, throws exception if the entity does not exist or if the
        /// entity delete fails
        /// </summary>
        /// <typeparam name="EntityType">the type of the entity to be deleted</typeparam>
        /// <param name="id">the id id of the entity to be deleted</param>
        bool Delete<EntityType>(object id);

        /// <summary>
        /// Delete an entity by id, throws exception if the entity does not exist or if the
        /// entity delete fails
        /// </summary>
        /// <param name="id">the id id of the entity to be deleted</param>
        /// <param name="entityType">the type of the entity to be deleted</param>
        bool Delete(Type entityType, object id);

        /// <summary>
        /// Delete multiple entities 
        /// </summary>
        /// <param name="typedIdentifiers">the identifiers of the entities to be deleted</param>
        bool Delete(IEnumerable<TypedIdentifier> typedIdentifiers);

        /// <summary>
        /// Commits the changes in the provided changetoken
        /// </summary>
        List<SurrogateIdentity> Save(ChangeToken changeToken);

        /// <summary>
        /// Commits the changes in the provided changetoken
        /// </summary>
        List<SurrogateIdentityPair> Save(IEnumerable<ChangeToken> changeTokens);

        /// <summary>
        /// Generates a query for an entity on the server that may be updated and queried
        /// externally. such as to populate a list view for an entity
        /// </summary>
        /// <param name="refreshTypes">the types of entity refreshes delivered by the query</param>
        /// <returns>the query object for the server list</returns>
        IDataQuery CreateServerList(EntityRefreshTypes refreshTypes);

        /// <summary>
        /// Retrives the next available controller id based on the types of modules configured
        /// for the controller type.
        /// </summary>
        /// <returns>the next available controller id that can be assigned to a controller
        /// of the specified type</returns>
        int GetAvailableControllerID(ControllerType controllerType = ControllerType.InceptionController);

        /// <summary>
        /// Gets the next id within a partition; it returns object because id types differ between
        /// entity types.
        /// </summary>
        object GetNextID(ushort partition, Type type);

        IDataImportContext CreateDataImportContext();

        /// <summary>
        ///  Request that this many new entities be created and deleted on the server.  Useful for entity types which have a range.
        /// </summary>
        /// <param name="numGhosts">Number of entites to create and delete</param>
        List<long> Haunt(ushort partition, Type type, int numGhosts);

        /// <summary>
        /// Requests a list of entities matching the specified entity type, filtered
        /// by the provided partition id.
        /// </summary>
        TypedListEditData GetTypedListEditContents(Type type, int partitionID);

        /// <summary>
        /// Lists which entities refer to the given one, for example before it is deleted.
        /// </summary>
        CrossReferenceDetail GetCrossReferences(Type type, object id);
        
        /// <summary>
        /// Uses the database clock so every client stamps times against the same source.
        /// </summary>
        DateTime GetDatabaseUTCNow();

        /// <summary>
        /// Gets Referenced or Linked entities
        /// </summary>
        List<EntityReferenceObject> GetRelatedEntities(List<TypedIdentifier> tiSources, List<Type> destTypes, List<string> requiredProperties, bool bFrom);


        #region EntityDefinition Events

        event EventHandler CustomFieldDefinitionChanged;
        event EventHandler CustomItemDefinitionChanged;
        event EventHandler CustomEnhancementChanged;

        #endregion

        event EventHandler DataChanged;
        event EventHandler DataDeleted;
        event EventHandler DataReloaded;

        void ExpireObject(List<TypedIdentifier> typedIdentifiers);

        void ExpireObject(Type entityType, object id);

        /// <summary>
        /// Each context watches its own configured type and ids.
        /// </summary>
        IDBObjectChangedContext CreateDBObjectChangeContext();

        /// <summary>
        /// Checks view permission for a single entity.
        /// </summary>
        bool CanViewEntity(TypedIdentifier tId);
    }
}
