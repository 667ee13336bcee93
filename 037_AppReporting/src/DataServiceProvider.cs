/*
 * Serves data requests from remote callers. Each call opens its own database session and disposes
 * it before returning, so results are fully read (List, Count, Project, GroupBy) inside that
 * scope. Queries always go through Permissions.BuildFilter. Reads and deletes check access by id
 * first, except for a small allow-list read. The constructor listens for data-change messages and
 * raises three change events for custom definitions; Dispose removes that listener. Multi-item
 * deletes and saves share one session and one transaction, so a failure undoes the whole batch.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace App.Reporting
{
    [RPCServerInterface]
    sealed public partial class DataServiceProvider : IDataServices
    {
        /// <summary>
        /// These three events are raised with a null sender and null args when a DataChangedMessage
        /// for the matching type arrives. Subscribers learn only that something of that type
        /// changed, not which row.
        /// </summary>
        public event EventHandler CustomFieldDefinitionChanged;
        public event EventHandler CustomItemDefinitionChanged;
        public event EventHandler CustomEnhancementChanged;

        /// <summary>
        /// The cast requires the current DbManager to be a BaseDBManager, or construction throws.
        /// The handler delegate holds a reference to this instance, so it stays reachable and keeps
        /// raising events until Dispose detaches it.
        /// </summary>
        public DataServiceProvider()
        {
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived += new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Messages of any other kind come out as null here and are ignored.
            DataChangedMessage dataChangedMessage = e.Message as DataChangedMessage;
            if (dataChangedMessage == null)
            {
                return;
            }

            // The checks use exact Type equality, so a derived type would not match. They are
            // independent ifs, but a message carries one EntityType, so at most one event fires.
            if (dataChangedMessage.EntityType.Equals(typeof(CustomFieldDefinition)))
            {
                this.CustomFieldDefinitionChanged?.Invoke(null, null);
            }

            if (dataChangedMessage.EntityType.Equals(typeof(CustomItemDefinition)))
            {
                this.CustomItemDefinitionChanged?.Invoke(null, null);
            }

            if (dataChangedMessage.EntityType.Equals(typeof(CustomEnhancement)))
            {
                this.CustomEnhancementChanged?.Invoke(null, null);
            }
        }

        /// <summary>
        /// The caller's filter is replaced by the result of BuildFilter for EntityType before
        /// sorting. List() runs the query while the session is still open.
        /// </summary>
        public List<EntityType> GenericQuery<EntityType>(FilterExpression filter, SortExpression sort)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                return session.CreateQuery<EntityType>()
                    .Where(OperatorContext2.OperatorContext.Permissions.BuildFilter(typeof(EntityType), filter))
                    .OrderBy(sort)
                    .List();
            }
        }

        /// <summary>
        /// The permission filter is built for the type named by parameters.TypeName, while the
        /// query itself is typed by EntityType.
        /// </summary>
        public List<EntityType> GenericQuery<EntityType>(QParams parameters)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Type entityType = ORMTypeInfo.Get(parameters.TypeName).Type;
                // Where yields the QParams used for the query, carrying the filter BuildFilter
                // produced from parameters.Filter. Query, Project, GroupBy and Count repeat this
                // step.
                QParams parameterRestricted = parameters
                    .Where(OperatorContext2.OperatorContext.Permissions.BuildFilter(entityType, parameters.Filter));

                return session.CreateQuery<EntityType>(parameterRestricted).List();
            }
        }

        /// <summary>
        /// This is the runtime-type twin of the first GenericQuery and returns an untyped IList.
        /// </summary>
        public IList GenericQuery(Type entityType, FilterExpression filter, SortExpression sort)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                return session.CreateQuery(entityType)
                    .Where(OperatorContext2.OperatorContext.Permissions.BuildFilter(entityType, filter))
                    .OrderBy(sort)
                    .List();
            }
        }

        /// <summary>
        /// The entity type comes only from parameters.TypeName, so ORMTypeInfo.Get must recognise
        /// that name.
        /// </summary>
        public IList Query(QParams parameters)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Type entityType = ORMTypeInfo.Get(parameters.TypeName).Type;
                QParams parameterRestricted = parameters
                    .Where(OperatorContext2.OperatorContext.Permissions.BuildFilter(entityType, parameters.Filter));

                return session.CreateQuery(entityType, parameterRestricted).List();
            }
        }

        /// <summary>
        /// Only the columns named in toSelect are returned, for rows that pass the permission
        /// filter. GetTypedListEditContents reads such results as object[] rows in toSelect order.
        /// </summary>
        public IList Project(QParams parameters, params string[] toSelect)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Type entityType = ORMTypeInfo.Get(parameters.TypeName).Type;
                QParams parameterRestricted = parameters
                    .Where(OperatorContext2.OperatorContext.Permissions.BuildFilter(entityType, parameters.Filter));

                return session.CreateQuery(entityType, parameterRestricted).Project(toSelect);
            }
        }

        /// <summary>
        /// Permitted rows are grouped by groupColumns; each grouped row's shape is whatever the
        /// query's GroupBy returns.
        /// </summary>
        public IList GroupBy(QParams parameters, params QueryColumn[] groupColumns)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Type entityType = ORMTypeInfo.Get(parameters.TypeName).Type;
                QParams parameterRestricted = parameters.Where(OperatorContext2.OperatorContext.Permissions.BuildFilter(entityType, parameters.Filter));
                return session.CreateQuery(entityType, parameterRestricted).GroupBy(groupColumns);
            }
        }

        /// <summary>
        /// The count uses the same permission-restricted filter as Query, not the raw caller
        /// filter.
        /// </summary>
        public int Count(QParams parameters)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Type entityType = ORMTypeInfo.Get(parameters.TypeName).Type;
                QParams parameterRestricted = parameters
                    .Where(OperatorContext2.OperatorContext.Permissions.BuildFilter(entityType, parameters.Filter));

                return session.CreateQuery(entityType, parameterRestricted).Count();
            }
        }

        /// <summary>
        /// ValidateObjectAccess runs before the read, so the object is loaded only after the check.
        /// SafeGetObject differs: it reports denial as a result value.
        /// </summary>
        public object GetObject(Type entityType, object id)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                OperatorContext2.OperatorContext.Permissions.ValidateObjectAccess(session, entityType, id);
                return session.GetObject(entityType, id);
            }
        }

        /// <summary>
        /// The generic form keeps the same check-then-read order.
        /// </summary>
        public EntityType GetObject<EntityType>(object id)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                OperatorContext2.OperatorContext.Permissions.ValidateObjectAccess(session, typeof(EntityType), id);
                return session.GetObject<EntityType>(id);
            }
        }

        /// <summary>
        /// This method skips permission checks, but only for a fixed allow-list of layout, card and
        /// media types. Any other EntityType throws before a session is opened.
        /// </summary>
        public EntityType GetObject_BypassPermissions<EntityType>(object id)
        {
            HashSet<Type> baseEntityTypes = new HashSet<Type>();
            bool result = baseEntityTypes.Add(typeof(IXLAVO.Integriti.DbObjects.Layout));
            result = baseEntityTypes.Add(typeof(IXLAVO.Integriti.DbObjects.PersonalLayout));
            result = baseEntityTypes.Add(typeof(IXLAVO.Integriti.DbObjects.SystemLayout));
            result = baseEntityTypes.Add(typeof(IXLAVO.Integriti.DbObjects.EditorLayoutSet));
            result = baseEntityTypes.Add(typeof(IXLAVO.Integriti.DbObjects.CardFormat));
            result = baseEntityTypes.Add(typeof(IXLAVO.Integriti.DbObjects.CardTemplate));
            result = baseEntityTypes.Add(typeof(IXLAVO.Integriti.DbObjects.MediaFileData));

            // For example, GetObject_BypassPermissions<CardFormat>(7) reads id 7, while
            // GetObject_BypassPermissions<User>(7) throws with the type name in the message.
            if (!baseEntityTypes.Contains(typeof(EntityType))
                || typeof(User).Equals(typeof(EntityType)))
            {
                throw new Exception(string.Format("GetObject_BypassPermissions is not supported for type {0}.", typeof(EntityType)));
            }

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                return session.GetObject<EntityType>(id);
            }
        }

        /// <summary>
        /// Denial and absence come back as values rather than exceptions. NoAccess means HasAccess
        /// failed and the object was never read. MissingObject means the read returned null. Fine
        /// means Object is set.
        /// </summary>
        public GetObjectResult SafeGetObject(Type type, object id)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                GetObjectResult result = new GetObjectResult();

                if (!OperatorContext2.OperatorContext.Permissions.HasAccess(session, type, id))
                {
                    result.Result = GetObjectResult.ResultTypes.NoAccess;
                }
                else
                {
                    result.Object = session.GetObject(type, id);

                    result.Result = (result.Object != null) ?
                        GetObjectResult.ResultTypes.Fine :
                        GetObjectResult.ResultTypes.MissingObject;
                }

                return result;
            }
        }

        /// <summary>
        /// ValidateIdentifiers takes a list, so the single id is wrapped in a one-element list. No
        /// transaction is opened, and the bool from session.Delete is returned as is.
        /// </summary>
        public bool Delete<EntityType>(object id)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                var typedIdentifers = new List<TypedIdentifier>()
                {
                    new TypedIdentifier(typeof(EntityType), id)
                };

                OperatorContext2.OperatorContext.Permissions.ValidateIdentifiers(session, typedIdentifers);

                return session.Delete<EntityType>(id);
            }
        }

        /// <summary>
        /// This is the runtime-type twin of Delete&lt;EntityType&gt;, with the same
        /// validate-then-delete order.
        /// </summary>
        public bool Delete(Type entityType, object id)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                var typedIdentifers = new List<TypedIdentifier>()
                {
                    new TypedIdentifier(entityType, id)
                };

                OperatorContext2.OperatorContext.Permissions.ValidateIdentifiers(session, typedIdentifers);

                return session.Delete(entityType, id);
            }
        }

        public bool Delete(IEnumerable<TypedIdentifier> typedIdentifiers)
        {
            // ToList walks the enumerable once, so the same items are both validated and deleted.
            var ids = typedIdentifiers.ToList();

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // The whole list is validated before the transaction starts and before any delete
                // runs.
                OperatorContext2.OperatorContext.Permissions.ValidateIdentifiers(session, ids);

                using (var tx = session.BeginTransaction())
                {
                    try
                    {
                        // All stops at the first delete that returns false, so later items are not
                        // attempted, and the rollback undoes earlier ones. For example, with A, B,
                        // C where B returns false, C is never deleted and A is rolled back.
                        if (!ids.All(item => session.Delete(item.Type, item.ID)))
                        {
                            tx.Rollback();
                            return false;
                        }

                        tx.Commit();
                        return true;
                    }
                    catch (Exception)
                    {
                        // An exception also rolls back. The bare throw then rethrows it with its
                        // original stack.
                        tx.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Both public Save overloads use this so they apply the same permission step on the
        /// caller's session. Only EntityChange tokens pass through HandleEntityChange; other
        /// ChangeToken kinds go straight to PersistChangeToken.
        /// </summary>
        private List<SurrogateIdentity> Save(ISession session, ChangeToken changeToken)
        {
            var entityChange = changeToken as EntityChange;
            if (entityChange != null)
            {
                OperatorContext2.OperatorContext.Permissions.HandleEntityChange(session, entityChange);
            }
            return session.PersistChangeToken(changeToken);
        }

        /// <summary>
        /// A single token is saved in its own session with no explicit transaction.
        /// </summary>
        public List<SurrogateIdentity> Save(ChangeToken changeToken)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                return Save(session, changeToken);
            }
        }

        /// <summary>
        /// All tokens share one session and one transaction. Either every save commits, or on any
        /// exception everything rolls back and the exception propagates.
        /// </summary>
        public List<SurrogateIdentityPair> Save(IEnumerable<ChangeToken> changeTokens)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                var tx = session.BeginTransaction();
                var results = new List<SurrogateIdentityPair>();
                try
                {
                    foreach (var changeToken in changeTokens)
                    {
                        List<SurrogateIdentity> identity = this.Save(session, changeToken);
                        // Only EntityChangeBase tokens add a pair, made of the returned surrogate
                        // ids and the token's Identity. So results can be shorter than
                        // changeTokens and is not index-aligned with it.
                        if (changeToken is IXLAVO.ORM.Entity.Changes.EntityChangeBase)
                        {
                            var entityID = ((IXLAVO.ORM.Entity.Changes.EntityChangeBase)changeToken).Identity;
                            results.Add(new SurrogateIdentityPair(identity, entityID));
                        }
                    }

                    // The null-conditional calls mean that if BeginTransaction returns null, the
                    // tokens are saved without a transaction.
                    tx?.Commit();
                }
                catch (Exception)
                {
                    tx?.Rollback();
                    throw;
                }
                finally
                {
                    // The transaction is disposed on both paths, and results is returned only
                    // after Commit completed without throwing.
                    tx?.Dispose();
                }

                return results;
            }
        }

        /// <summary>
        /// No session is opened here; the LiveQuery only carries the requested refresh types.
        /// </summary>
        public IDataQuery CreateServerList(EntityRefreshTypes refreshTypes)
        {
            return new LiveQuery() { RefreshTypes = refreshTypes };
        }

        public int GetAvailableControllerID(ControllerType controllerType)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // Guid.Empty is passed as the allocator's Guid argument, and no explicit
                // transaction is opened.
                return Singletons.ControllerIdAllocator.AllocateControllerId(session, Guid.Empty, controllerType);
            }
        }

        public object GetNextID(ushort partition, Type type)
        {
            // Dynamic entity types get null. Other types get whatever FindAllocatedId returns for
            // the partition and type.
            if (EntityManager.GetEntityType(type) == EntityType.Dynamic)
            {
                return null;
            }

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                return Singletons.ControllerIdAllocator.FindAllocatedId(session, partition, type);
            }
        }

        /// <summary>
        /// Dynamic types get null, not an empty list. Otherwise numGhosts ids are allocated for the
        /// type in the partition, and the transaction is committed before the list is returned.
        /// </summary>
        public List<long> Haunt(ushort partition, Type type, int numGhosts)
        {
            if (EntityManager.GetEntityType(type) == EntityType.Dynamic)
            {
                return null;
            }

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                var result = Singletons.ControllerIdAllocator.AllocateIds(session, partition, type, numGhosts);
                tx.Commit();
                return result;
            }
        }

        public IDataImportContext CreateDataImportContext()
        {
            // Each call builds a new DataImportContext; the provider keeps no reference to it.
            return new DataImportContext();
        }

        public TypedListEditData GetTypedListEditContents(Type type, int partitionID)
        {
            // Controller and module entities have GroupID projected as a third column, and rows
            // without a group are dropped.
            bool bWithGroup = typeof(ControllerEntity).IsAssignableFrom(type)
                || typeof(ModuleEntity).IsAssignableFrom(type);

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // A partitionID of 0 means no partition restriction, so only the permission filter
                // from BuildFilter applies.
                PropertyExpression propertyFilter = (partitionID == 0) ? null : new PropertyExpression("Partition", OperatorType.Equal, partitionID);

                FilterExpression filterEx =
                    OperatorContext2.OperatorContext.Permissions.BuildFilter(
                        type,
                        propertyFilter);

                IList items = 
                    session.CreateQuery(type)
                    .Where(filterEx)
                    .Project(bWithGroup
                        ? new string[] { "ID", "Name", "GroupID" }
                        : new string[] { "ID", "Name" });

                TypedListEditData resultData = new TypedListEditData();

                foreach (object[] item in items)
                {
                    // For grouped types, a row with a null or DBNull GroupID is skipped. For other
                    // types item[2] is never read because the short-circuit stops first, which
                    // matters since those rows hold only two columns. For example, (12, "Door A",
                    // DBNull) is dropped for a controller type, while (12, "Door A", 3) becomes
                    // Item(12, "Door A", 3).
                    if (!bWithGroup || (item[2] != null && item[2] != DBNull.Value))
                    {
                        resultData.m_Items.Add(new TypedListEditData.Item(
                            Convert.ToInt64(item[0]), 
                            Convert.ToString(item[1]), 
                            bWithGroup ? (int?)Convert.ToInt32(item[2]) : null));
                    }
                }

                return resultData;
            }
        }

        public IXLAVO.Integriti.SharedTypes.DTO.CrossReferenceDetail GetCrossReferences(Type type, object id)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // Access to the object itself is checked first. If the object cannot be loaded,
                // its label is "Missing" and the cross-references are still listed.
                OperatorContext2.OperatorContext.Permissions.ValidateObjectAccess(session, type, id);
                DBObject dbObject = session.GetObject(type, id) as DBObject;
                IXLAVO.Integriti.SharedTypes.DTO.CrossReferenceDetail result = new IXLAVO.Integriti.SharedTypes.DTO.CrossReferenceDetail(
                    type,
                    id,
                    dbObject == null ? "Missing" : dbObject.ToString());

                // refsTo holds XRef rows whose From side is this object, sorted by target type
                // then id. refsFrom holds rows whose To side is this object.
                List<XRef> refsTo = session.CreateQuery<XRef>().Where(Filter.And(
                            Filter.Equal("TypeFrom", type.Name),
                            Filter.Equal("IdFrom", id)))
                    .OrderBy("TypeTo", SortOrder.Ascending)
                    .OrderBy("IdTo", SortOrder.Ascending)
                    .List();

                List<XRef> refsFrom = session.CreateQuery<XRef>().Where(Filter.And(
                            Filter.Equal("TypeTo", type.Name),
                            Filter.Equal("IdTo", id)))
                    .OrderBy("TypeFrom", SortOrder.Ascending)
                    .OrderBy("IdFrom", SortOrder.Ascending)
                    .List();

                // Rows with a null id are skipped. For Entity types the id is cast to long and
                // rows failing HasAccess are skipped. Non-Entity types are added without a
                // permission check, and an object that cannot be loaded gets an empty label.
                foreach (XRef xref in refsFrom)
                {
                    Type toType = session.GetEntityType(xref.TypeFrom);
                    if (xref.IdFrom == null)
                    {
                        continue;
                    }
                    if (typeof(Entity).IsAssignableFrom(toType) && !OperatorContext2.OperatorContext.Permissions.HasAccess(session, toType, (long)xref.IdFrom))
                    {
                        continue;
                    }
                    DBObject dbObject2 = session.GetObject(toType, xref.IdFrom) as DBObject;
                    var item = new IXLAVO.Integriti.SharedTypes.DTO.CrossReferenceDetail.Item(
                        toType,
                        xref.IdFrom,
                        dbObject2 == null ? "" : dbObject2.ToString(),
                        xref.Property);

                    result.ReferencesFrom.Add(item);
                }

                // This loop applies the same skipping rules to the To side and fills ReferencesTo.
                foreach (XRef xref in refsTo)
                {
                    Type fromType = session.GetEntityType(xref.TypeTo);
                    if (xref.IdTo == null)
                    {
                        continue;
                    }
                    if (typeof(Entity).IsAssignableFrom(fromType) && !OperatorContext2.OperatorContext.Permissions.HasAccess(session, fromType, (long)xref.IdTo))
                    {
                        continue;
                    }
                    DBObject dbObject2 = session.GetObject(fromType, xref.IdTo) as DBObject;
                    var item = new IXLAVO.Integriti.SharedTypes.DTO.CrossReferenceDetail.Item(
                        fromType,
                        xref.IdTo,
                        dbObject2 == null ? "" : dbObject2.ToString(),
                        xref.Property);

                    result.ReferencesTo.Add(item);
                }

                return result;
            }
        }

        public DateTime GetDatabaseUTCNow()
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // The time comes from the database server through the session, not from this
                // machine's clock.
                return session.GetDatabaseUTCNow();
            }
        }

        public List<EntityReferenceObject> GetRelatedEntities(List<TypedIdentifier> tiSources, List<Type> destTypes, List<string> requiredProperties, bool bFrom)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // The crawler runs on a fresh session, with bFrom and the other arguments passed
                // through unchanged. No permission call is made in this method.
                ReferenceCrawler helper = new ReferenceCrawler(session);
                return helper.CollectReferences(tiSources, destTypes, requiredProperties, bFrom);
            }
        }

        public bool CanViewEntity(TypedIdentifier tId)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // The answer comes from HasAccess for the typed identifier; the object itself is
                // not read.
                return OperatorContext2.OperatorContext.Permissions.HasAccess(session, tId.Type, tId.ID);
            }
        }

        /// <summary>
        /// A new delegate still matches the one added in the constructor, because delegate equality
        /// compares target and method. Without this call, the messaging service keeps this instance
        /// alive and raising events.
        /// </summary>
        public void Dispose()
        {
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived -= new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
        }
    }
}
