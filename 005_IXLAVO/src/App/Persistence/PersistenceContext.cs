/*
 * Loads mapped entities, counts, identities, projections and groupings from the database through
 * the ORM session, and fills entity associations in batches. Each query is built from an
 * EntityMapping plus QParams and run through session.CreateSelectCommand inside an
 * SqDebuglWatcher, which is told of any failure before the exception is rethrown. Every entity row
 * passes through a per-context cache keyed by type and identity, so repeated rows resolve to one
 * instance and stubs can later be linked to the real entity. After parent rows are read,
 * LoadCollections runs one batched command with a result set per association, assigns the
 * children, and recurses into the children's own associations. Progress goes out through
 * session.RaiseQueryProgress, with a warning when a result count reaches MaxRecords.
 */
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.ORM.Session;
using IXLAVO.Util;
using static IXLAVO.Util.ProgressEventArgs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using Filter=IXLAVO.ORM.Filter;
namespace App.Persistence {
    /// <summary>
    /// Sealed, and implements IPersistenceContext explicitly for the reference and stub loads that
    /// entities trigger later; the public and internal members are the query entry points.
    /// </summary>
    internal sealed class PersistenceContext : IPersistenceContext, IDisposable {
        /// <summary>
        /// Column aliases shared by the query builders and the readers below. A builder adds a
        /// column under one of these names and the matching reader looks it up with GetOrdinal, so
        /// renaming one side breaks the other.
        /// </summary>
        private const string EntityTypeColumn = "_EntityType";
        private const string PropertyName = "_PropertyName";
        private const string ParentEntityIDColumn = "_ParentEntityID";
        private const string EntityIDColumn = "_EntityID";
        private const string EntityKeyColumn = "_EntityKey";
        private const string EntityCountColumn = "_EntityCount";
        /// <summary>
        /// Projection columns are aliased as this prefix, an underscore and a 1-based index, giving
        /// "P__1", "P__2", and so on.
        /// </summary>
        private const string ProjectionAlias = "P_";
        private DBSession session;
        private MappingManager mapping;
        private bool disposed;
        /// <summary>
        /// Keyed by entity type and identity. An entry holds either a loaded IEntity or an
        /// EntityStub whose cachedEntity may point at the loaded instance. Every loader consults it
        /// first, so one database row maps to one object within this context.
        /// </summary>
        private WeakReferenceCache cache = new WeakReferenceCache();
        public PersistenceContext(MappingManager mapping, DBSession session) {
            this.session = session;
            this.mapping = mapping;
        }
        internal void ResetCache() {
            cache.Clear();
        }
        internal void AddToCache(Type entitytype, object entityID) {
            cache.RemoveEntry(entitytype, entityID);
        }
        /// <summary>
        /// Returns the entity with primary key id, or null when no row matches. A cached instance
        /// is returned at once, without touching the database or loading associations.
        /// </summary>
        public IEntity LoadEntity(string entityname, object id) {
            using(AutoLog log = new AutoLog(LogLevel.Trace, "LoadEntity {0}:{1}", new object[] {
                entityname,
                id
            })) {
                // Only loads that take at least 500 ms are kept in the trace log.
                log.IgnoreIfShorterThanMS(500L);
                EntityMapping em = mapping.GetEntityMapping(entityname);
                IEntity entity = GetEntityFromCache(em.EntityType, id);
                if (entity != null) {
                    log.AppendToMessage("From Cache");
                    return entity;
                }
                // Filters on the primary key. The one-element array carries the single value
                // compared with Equals.
                FilterExpression filter = new PropertyExpression(em.PrimaryKey.Column, OperatorType.Equals, new object[] {
                    id
                });
                List<SelectQuery> sql = new List<SelectQuery>();
                sql.Add(CreateSelectQuery(em, filter));
                IEntity result = null;
                Dictionary<object, IEntity> loadedEntities = new Dictionary<object, IEntity>();
                using(IDbCommand cmd = session.CreateSelectCommand(sql, null)) {
                    using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "LoadEntity")) {
                        try {
                            using(IDataReader reader = cmd.ExecuteReader()) {
                                if (reader.Read()) {
                                    // Only the first row is read; a primary key filter should
                                    // yield at most one.
                                    result = LoadEntityFromReader(em, reader);
                                    // The key is read back from the row rather than taken from id,
                                    // so the dictionary key has the type the reader returned.
                                    // LoadCollections matches that type against _ParentEntityID
                                    // values.
                                    object loadedId = em.PrimaryKey.ReadColumnValue(reader);
                                    loadedEntities.Add(loadedId, result);
                                }
                            }
                        } catch (Exception err) {
                            context.OperationFailed(err);
                            throw;
                        }
                    }
                }
                // Fills the entity's associations. Default QParams for the type decide, per
                // association, whether children load fully or as stubs. With no row,
                // loadedEntities is empty and LoadCollections returns early.
                LoadCollections(em, loadedEntities, new QParams(em.EntityType), "");
                if (result != null) {
                    // Accepting changes after the associations are set leaves the entity
                    // unmodified, even though setters were used to populate it.
                    result.AcceptChanges();
                }
                session.RaiseQueryProgress(ProgressStatus.CompletedOK, 1);
                return result;
            }
        }
        /// <summary>
        /// Returns the ToString text of the entity with this key, or an empty string when no row
        /// matches. It reads the entity row through the cache but does not load its associations.
        /// </summary>
        public string GetEntityName(string entityname, object id) {
            using(AutoLog log = new AutoLog(LogLevel.Trace, "GetEntityName {0}:{1}", new object[] {
                entityname,
                id
            })) {
                log.IgnoreIfShorterThanMS(500L);
                EntityMapping em = mapping.GetEntityMapping(entityname);
                IEntity entity = GetEntityFromCache(em.EntityType, id);
                if (entity != null) {
                    log.AppendToMessage("From Cache");
                    return entity.ToString();
                }
                FilterExpression filter = new PropertyExpression(em.PrimaryKey.Column, OperatorType.Equals, new object[] {
                    id
                });
                List<SelectQuery> sql = new List<SelectQuery>();
                sql.Add(CreateSelectQuery(em, filter));
                IEntity result = null;
                Dictionary<object, IEntity> loadedEntities = new Dictionary<object, IEntity>();
                using(IDbCommand cmd = session.CreateSelectCommand(sql, null)) {
                    using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "GetEntityName")) {
                        try {
                            using(IDataReader reader = cmd.ExecuteReader()) {
                                if (reader.Read()) {
                                    result = LoadEntityFromReader(em, reader);
                                    object loadedId = em.PrimaryKey.ReadColumnValue(reader);
                                    loadedEntities.Add(loadedId, result);
                                }
                            }
                        } catch (Exception err) {
                            context.OperationFailed(err);
                            throw;
                        }
                    }
                }
                string name = result != null ? result.ToString() : null;
                return name ?? "";
            }
        }
        /// <summary>
        /// Runs the query described by qparams, appends each entity to results, then batch-loads
        /// associations for all of them. Progress is raised once per row.
        /// </summary>
        internal void LoadCollection(QParams qparams, IList results) {
            EntityMapping em = mapping.GetEntityMapping(qparams.TypeName);
            SelectQuery query = CreateSelectQuery(qparams);
            using(IDbCommand cmd = session.CreateSelectCommand(query, null)) {
                using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "LoadCollection")) {
                    try {
                        using(IDataReader reader = cmd.ExecuteReader()) {
                            while (reader.Read()) {
                                IEntity entity = LoadEntityFromReader(em, reader);
                                results.Add(entity);
                                session.RaiseQueryProgress(ProgressStatus.Running, results.Count);
                            }
                        }
                    } catch (Exception err) {
                        context.OperationFailed(err);
                        throw;
                    }
                }
            }
            // Results can mix subclasses, so associations are loaded per runtime type with that
            // type's own mapping. Grouping by identity first removes repeated instances; the cache
            // hands back the same object for a repeated key, and ToDictionary would throw on
            // duplicate keys.
            foreach (var group in results.Cast<IEntity>().GroupBy(e => e.GetType())) {
                LoadCollections(mapping.GetEntityMapping(group.Key), group.GroupBy(e => e.GetIdentity()).ToDictionary(g => g.Key, g => g.First()), qparams, "");
            }
            // Accepted only after the associations are attached, so the assignments made during
            // loading do not count as changes.
            foreach (IEntity entity in results) {
                entity.AcceptChanges();
            }
            // A count equal to MaxRecords means the limit may have cut the result. For example, a
            // limit of 100 that returns 100 rows reports CompletedWarning, while 99 rows reports
            // CompletedOK.
            if (results.Count == qparams.MaxRecords) {
                session.RaiseQueryProgress(ProgressStatus.CompletedWarning, results.Count, TS.Translate("Result set may be incomplete"));
            } else {
                session.RaiseQueryProgress(ProgressStatus.CompletedOK, results.Count);
            }
        }
        /// <summary>
        /// Returns the COUNT(*) value from the single row of the count query, or 0 if the reader
        /// yields no row.
        /// </summary>
        internal int GetCount(QParams qparams) {
            SelectQuery query = CreateSelectCountQuery(qparams);
            using(IDbCommand cmd = session.CreateSelectCommand(query, null)) {
                using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "GetCount")) {
                    try {
                        using(IDataReader reader = cmd.ExecuteReader()) {
                            if (reader.Read()) {
                                int count = reader.GetInt32(reader.GetOrdinal(EntityCountColumn));
                                session.RaiseQueryProgress(ProgressStatus.CompletedOK, count);
                                return count;
                            }
                        }
                    } catch (Exception err) {
                        context.OperationFailed(err);
                        throw;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Collects only primary key values, read from the _EntityID alias, without materializing
        /// entities.
        /// </summary>
        internal void GetIdentities(QParams qparams, IList results) {
            SelectQuery query = CreateSelectIdQuery(qparams);
            using(IDbCommand cmd = session.CreateSelectCommand(query, null)) {
                using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "GetIdentities")) {
                    try {
                        using(IDataReader reader = cmd.ExecuteReader()) {
                            while (reader.Read()) {
                                results.Add(reader.GetValue(reader.GetOrdinal(EntityIDColumn)));
                                session.RaiseQueryProgress(ProgressStatus.Running, results.Count);
                            }
                        }
                    } catch (Exception err) {
                        context.OperationFailed(err);
                        throw;
                    }
                }
            }
            if (results.Count == qparams.MaxRecords) {
                session.RaiseQueryProgress(ProgressStatus.CompletedWarning, results.Count, TS.Translate("Result set may be incomplete"));
            } else {
                session.RaiseQueryProgress(ProgressStatus.CompletedOK, results.Count);
            }
        }
        /// <summary>
        /// Selects the named properties only. With one property each result is the bare value; with
        /// several it is an object array in projection order.
        /// </summary>
        internal void GetProjection(string[] projection, QParams qparams, IList results) {
            SelectQuery query = CreateSelectQuery(qparams, projection);
            using(IDbCommand cmd = session.CreateSelectCommand(query, null)) {
                using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "GetProjection")) {
                    try {
                        using(IDataReader reader = cmd.ExecuteReader()) {
                            while (reader.Read()) {
                                if (projection.Length == 1) {
                                    results.Add(reader.GetValue(reader.GetOrdinal(ProjectionAlias + "_1")));
                                    session.RaiseQueryProgress(ProgressStatus.Running, results.Count);
                                } else {
                                    object[] result = new object[projection.Length];
                                    int i = 0;
                                    foreach (string prop in projection) {
                                        // The array index is evaluated before i increments, and
                                        // the alias then uses the new i. On the first pass
                                        // result[0] receives column "P__1", matching the 1-based
                                        // aliases from CreateSelectQuery(qparams, projection).
                                        result[i++] = reader.GetValue(reader.GetOrdinal(ProjectionAlias + "_" + (i)));
                                    }
                                    results.Add(result);
                                    session.RaiseQueryProgress(ProgressStatus.Running, results.Count);
                                }
                            }
                        }
                    } catch (Exception err) {
                        context.OperationFailed(err);
                        throw;
                    }
                }
            }
            if (results.Count == qparams.MaxRecords) {
                session.RaiseQueryProgress(ProgressStatus.CompletedWarning, results.Count, TS.Translate("Result set may be incomplete"));
            } else {
                session.RaiseQueryProgress(ProgressStatus.CompletedOK, results.Count);
            }
        }
        /// <summary>
        /// Runs an aggregate query. Every projection column without an aggregate function becomes a
        /// GROUP BY term, and each row is returned as an ExpandoObject keyed by column alias.
        /// </summary>
        internal void GetGrouping(QueryColumn[] projection, QParams qparams, IList results) {
            EntityMapping em = mapping.GetEntityMapping(qparams.TypeName);
            SelectQuery query = CreateSelectQuery(qparams, projection);
            // The group-by strings come from the same conversion used for the select list, so
            // grouped columns match the selected expressions exactly.
            query.GroupBy = projection.Where(c => c.AggregateFunction == AggregateFunction.None).Select(c => GetColumnStringForPropertyName(c, em)).ToList();
            using(IDbCommand cmd = session.CreateSelectCommand(query, null)) {
                using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "GetGrouping")) {
                    try {
                        using(IDataReader reader = cmd.ExecuteReader()) {
                            while (reader.Read()) {
                                IDictionary<string, object> rowResult = new ExpandoObject();
                                foreach (QueryColumn prop in projection) {
                                    rowResult[prop.Alias] = reader.GetValue(reader.GetOrdinal(prop.Alias));
                                }
                                results.Add(rowResult);
                                session.RaiseQueryProgress(ProgressStatus.Running, results.Count);
                            }
                        }
                    } catch (Exception err) {
                        context.OperationFailed(err);
                        throw;
                    }
                }
            }
            if (results.Count == qparams.MaxRecords) {
                session.RaiseQueryProgress(ProgressStatus.CompletedWarning, results.Count, TS.Translate("Result set may be incomplete"));
            } else {
                session.RaiseQueryProgress(ProgressStatus.CompletedOK, results.Count);
            }
        }
        /// <summary>
        /// Loads every inherited association of the parents in one command that carries one SELECT
        /// per association, then assigns the children to their parents. Eagerly loaded children are
        /// then recursed into with description extended by their table name. For example, children
        /// from table B loaded under description "" are processed again with description "[B]".
        /// </summary>
        private void LoadCollections(EntityMapping entityMapping, Dictionary<object, IEntity> parents, QParams qparams, string description = "") {
            // The queries follow the order of InheritedRelations, which is what lets
            // associationIndex below pair each result set with its association.
            List<SelectQuery> sql = CreateSelectQuery(entityMapping, new ParameterCollection(parents.Keys), qparams);
            // No parents means nothing to filter on, and no associations means no command to run.
            if (parents.Count == 0 || sql.Count == 0)
                return;
            var associations = entityMapping.InheritedRelations;
            int associationIndex = 0;
            PrefetchState state = new PrefetchState(description);
            using(IDbCommand cmd = session.CreateSelectCommand(sql, null)) {
                using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, string.Concat("PrefetchAssociations.", description))) {
                    try {
                        using(IDataReader reader = cmd.ExecuteReader()) {
                            // Each pass of the do-while consumes one result set, moving to the
                            // next association. The body runs for the first set before NextResult
                            // is called.
                            do {
                                AssociationPropertyMapping association = (AssociationPropertyMapping) associations[associationIndex];
                                var loadedChildByParentIdMap = new Dictionary<object, List<object>>();
                                while (reader.Read()) {
                                    // _ParentEntityID is the owner key that
                                    // CreateAssociationSelectQuery adds as a column, so rows group
                                    // by the parent they belong to.
                                    object parentId = reader.GetValue(reader.GetOrdinal(ParentEntityIDColumn));
                                    List<object> children;
                                    if (!loadedChildByParentIdMap.TryGetValue(parentId, out children)) {
                                        children = new List<object>();
                                        loadedChildByParentIdMap.Add(parentId, children);
                                    }
                                    // Lazy associations yield stubs only. Full children are also
                                    // recorded for the next level of prefetching.
                                    if (association.NeedsLazyLoad(qparams)) {
                                        EntityStub child = LoadEntityStubForAssociation(association, reader);
                                        children.Add(child);
                                    }
                                    else {
                                        EntityMapping childEntityMapping = mapping.GetEntityMapping(association.TargetType);
                                        IEntity child = LoadEntityFromReader(childEntityMapping, reader);
                                        children.Add(child);
                                        state.RecordEntity(child, childEntityMapping);
                                    }
                                }
                                // Parents with no child rows are still marked as loaded for this
                                // property, so an empty association is not fetched again on
                                // access.
                                foreach (var parent in parents.Values.Where(e => !loadedChildByParentIdMap.ContainsKey(e.GetIdentity()))) {
                                    using (new SetEntityLoading(parent)) {
                                        // A many-to-one composition that already holds a value is
                                        // left as it is, not marked as loaded.
                                        if (association.RelationType == RelationType.ManyToOne && association.IsComposition && association.GetPropertyValue(parent) != null)
                                            continue;
                                        parent.GetChanges2().MarkPropertyLoaded(association.PropertyInfo);
                                    }
                                }
                                foreach (var pair in loadedChildByParentIdMap) {
                                    IEntity parent;
                                    // Rows whose parent key is not in the dictionary are ignored,
                                    // for example when the database value's type differs from the
                                    // dictionary key's type.
                                    if (parents.TryGetValue(pair.Key, out parent)) {
                                        // SetEntityLoading wraps the assignment so it is done in
                                        // loading mode for that parent.
                                        using (new SetEntityLoading(parent)) {
                                            if (association.NeedsLazyLoad(qparams)) {
                                                // Lazy associations receive a binder over stubs
                                                // through the change tracker rather than through the
                                                // property setter.
                                                parent.GetChanges2().SetAssociation(association.PropertyInfo, ToListStub(association, pair.Value));
                                            }
                                            else {
                                                association.SetPropertyValue(parent, ToSingleOrTyped(ToList(association, pair.Value)));
                                            }
                                        }
                                    }
                                }
                                associationIndex++;
                            } while (reader.NextResult());
                        }
                    } catch (Exception err) {
                        context.OperationFailed(err);
                        throw;
                    }
                }
            }
            // Recurses once per child entity type. Each level extends description with the table
            // name, and PrefetchState refuses tables already named in it, which bounds the
            // recursion on cyclic mappings.
            foreach (var pair in state.prefetched) {
                EntityMapping em = mapping.GetEntityMapping(pair.Key);
                LoadCollections(em, pair.Value, qparams, description + "[" + em.TableName + "]");
            }
        }
        /// <summary>
        /// Loads one association of one owner on demand, through a connection of its own that is
        /// disposed when the read ends. The result is shaped as a single entity or a typed list by
        /// the association's collection type.
        /// </summary>
        private object LoadAssociation(EntityMapping entityMapping, AssociationPropertyMapping association, object id) {
            SelectQuery sql = CreateAssociationSelectQuery(entityMapping, id, association, false);
            List<IEntity> results = new List<IEntity>();
            using(IDbConnection connection = session.GetDBConnection()) {
                using(IDbCommand cmd = session.CreateSelectCommand(sql, connection)) {
                    using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "LoadAssociation")) {
                        try {
                            using(IDataReader reader = cmd.ExecuteReader()) {
                                while (reader.Read()) {
                                    IEntity child = LoadEntityFromReader(association.TargetEntityMapping, reader);
                                    results.Add(child);
                                }
                            }
                        } catch (Exception err) {
                            context.OperationFailed(err);
                            throw;
                        }
                    }
                }
            }
            return ToSingleOrTyped(ToList(association, results));
        }
        /// <summary>
        /// Shapes loaded children for the property. With CollectionType.None it gives the first
        /// child or null, with List it gives a new list from CreateDefaultValue filled in order,
        /// and with Dictionary or any other value it gives null.
        /// </summary>
        private object ToList(AssociationPropertyMapping association, IEnumerable<object> loadedObjects) {
            switch (association.CollectionType) {
                case CollectionType.None:
                    return loadedObjects.FirstOrDefault();
                case CollectionType.List:
                    IList list = (IList) association.CreateDefaultValue();
                    foreach (object item in loadedObjects) {
                        list.Add(item);
                    }
                    return list;
                case CollectionType.Dictionary:
                default:
                    return null;
            }
        }
        /// <summary>
        /// Returns its argument after accepting changes on each non-new entity in it, whether the
        /// argument is one entity or an enumerable of entities. A null result passes through
        /// unchanged.
        /// </summary>
        private object ToSingleOrTyped(object result) {
            if (result is IEntity) {
                CleanUp((IEntity) result);
            }
            if (result is IEnumerable) {
                // Each element is cast to IEntity, so the lists given here must contain entities
                // only.
                foreach (IEntity obj in (IEnumerable) result) {
                    CleanUp(obj);
                }
            }
            return result;
        }
        /// <summary>
        /// New entities keep their pending state; only entities that are not new have their changes
        /// accepted.
        /// </summary>
        private void CleanUp(IEntity entity) {
            if (entity.GetChanges2().IsNew() == false) {
                entity.AcceptChanges();
            }
        }
        /// <summary>
        /// The stub counterpart of ToList. It returns the first stub as a binder for a single
        /// reference, wraps all stubs in an ArrayStubApplier for a list, and returns null
        /// otherwise.
        /// </summary>
        private IPropertyBinder ToListStub(AssociationPropertyMapping association, IEnumerable<object> loadedObjects) {
            switch (association.CollectionType) {
                case CollectionType.None:
                    return loadedObjects.FirstOrDefault() as IPropertyBinder;
                case CollectionType.List:
                    return new ArrayStubApplier(loadedObjects.Cast<EntityStub>().ToArray());
                case CollectionType.Dictionary:
                default:
                    return null;
            }
        }
        /// <summary>
        /// Like LoadAssociation, but the query selects stub columns only and the result is a binder
        /// over EntityStubs.
        /// </summary>
        private IPropertyBinder LoadAssociationStubForAssociation(EntityMapping entityMapping, AssociationPropertyMapping association, object id) {
            SelectQuery sql = CreateAssociationSelectQuery(entityMapping, id, association, true);
            List<object> results = new List<object>();
            using(IDbConnection connection = session.GetDBConnection()) {
                using(IDbCommand cmd = session.CreateSelectCommand(sql, connection)) {
                    using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "LoadStubForAssociation")) {
                        try {
                            using(IDataReader reader = cmd.ExecuteReader()) {
                                while (reader.Read()) {
                                    EntityStub result = LoadEntityStubForAssociation(association, reader);
                                    results.Add(result);
                                }
                            }
                        } catch (Exception err) {
                            context.OperationFailed(err);
                            throw;
                        }
                    }
                }
            }
            return ToListStub(association, results);
        }
        /// <summary>
        /// Returns the cached instance for the row's primary key when one exists, so fields already
        /// in memory are not overwritten by the row. Otherwise it materializes the row, links the
        /// entity to this context and caches it.
        /// </summary>
        private IEntity LoadEntityFromReader(EntityMapping entityMapping, IDataReader reader) {
            // The key is read through the mapped column alias. The query that produced the reader
            // must therefore come from this mapping's select query.
            object id = reader.GetValue(reader.GetOrdinal(entityMapping.PrimaryKey.Column.Alias));
            IEntity result = GetEntityFromCache(entityMapping.EntityType, id);
            if (result != null)
                return result;
            result = entityMapping.LoadEntity(reader, null);
            result.GetChanges2().PersistenceContext = this;
            SetEntityCache(entityMapping.EntityType, result.GetIdentity(), result);
            return result;
        }
        /// <summary>
        /// Resolves a stub against the cache. If a real entity is cached, the fresh stub is
        /// returned linked to it but not stored. If a stub is cached, that stub is reused. If
        /// nothing is cached, the fresh stub is stored.
        /// </summary>
        private EntityStub LoadEntityStubForAssociation(AssociationPropertyMapping association, IDataReader reader) {
            EntityStub result = association.TargetEntityMapping.LoadStub(reader);
            object refEnt = cache.Get(result.Type, result.ID);
            EntityStub entity = refEnt as EntityStub;
            IEntity realEntity = refEnt as IEntity;
            if (realEntity != null) {
                entity = result;
                entity.cachedEntity = realEntity;
            }
            if (entity == null) {
                entity = result;
                cache.Store(entity.Type, entity.ID, entity);
            }
            return entity;
        }
        /// <summary>
        /// Returns the cached entity, or the entity linked from a cached stub, or null when the key
        /// is absent or only an unlinked stub is cached.
        /// </summary>
        private IEntity GetEntityFromCache(Type entityType, object id) {
            object result = cache.Get(entityType, id);
            EntityStub refEnt = result as EntityStub;
            IEntity entity = result as IEntity;
            if (entity != null)
                return entity;
            if (refEnt != null && refEnt.cachedEntity != null)
                return refEnt.cachedEntity;
            return null;
        }
        /// <summary>
        /// When a stub already occupies the key, the entity is attached to it instead of replacing
        /// it, so references that hold the stub reach the loaded entity.
        /// </summary>
        private void SetEntityCache(Type entityType, object entityID, IEntity entity) {
            EntityStub refEnt = cache.Get(entityType, entityID) as EntityStub;
            if (refEnt != null)
                refEnt.cachedEntity = entity;
            else
                cache.Store(entityType, entityID, entity);
        }
        /// <summary>
        /// Reached when an entity needs a reference that was not loaded. The property is assumed to
        /// be mapped as an association; the cast throws otherwise.
        /// </summary>
        object IPersistenceContext.LoadReference(Type entityType, string propertyName, object parentID) {
            EntityMapping entityMapping = mapping.GetEntityMapping(entityType);
            AssociationPropertyMapping association = (AssociationPropertyMapping) entityMapping.GetProperty(propertyName);
            return LoadAssociation(entityMapping, association, parentID);
        }
        /// <summary>
        /// Fills an existing entity instance in place from its row, then loads its associations.
        /// The instance keeps its identity for everyone who holds it.
        /// </summary>
        void IPersistenceContext.LoadStub(object entity) {
            IEntity e = (IEntity) entity;
            EntityMapping entityMapping = mapping.GetEntityMapping(e.GetType());
            FilterExpression filter = new PropertyExpression(entityMapping.PrimaryKey.Column, OperatorType.Equals, new object[] {
                e.GetIdentity()
            });
            SelectQuery sql = CreateSelectQuery(entityMapping, filter);
            using(IDbCommand cmd = session.CreateSelectCommand(sql, null)) {
                using(SqDebuglWatcher context = new SqDebuglWatcher(cmd, "LoadStub")) {
                    try {
                        using(IDataReader reader = cmd.ExecuteReader()) {
                            if (reader.Read()) {
                                // Passing e makes the mapping write into that instance rather than
                                // create a new one. If no row matches, the instance is left as it
                                // was, but its associations are still queried.
                                entityMapping.LoadEntity(reader, e);
                            }
                        }
                    } catch (Exception err) {
                        context.OperationFailed(err);
                        throw;
                    }
                }
            }
            var loadedEntities = new Dictionary<object, IEntity> {
                {
                    e.GetIdentity(),
                    e
                }
            };
            LoadCollections(entityMapping, loadedEntities, new QParams(entity.GetType()), "");
        }
        /// <summary>
        /// Clears the cache on the first disposing call. The disposed flag turns later calls into
        /// no-ops.
        /// </summary>
        protected void ReleaseResources(bool disposing) {
            if (!disposed) {
                if (disposing) {
                    cache.Clear();
                }
                disposed = true;
            }
        }
        void IDisposable.Dispose() {
            ReleaseResources(true);
        }
        /// <summary>
        /// A collection of zero or one elements is reduced to that single value, or to null when
        /// empty, and compared with Equal. Larger collections become AnyOf. A string stays a scalar
        /// even though it is enumerable. For example, owner keys {7} filter column = 7, while {7,
        /// 9} filter by membership in 7 and 9.
        /// </summary>
        private static FilterExpression CreateFilterExpression(Column column, object value) {
            IEnumerable<object> valueList = value as IEnumerable<object>;
            if (valueList != null && valueList.Count() <= 1) {
                value = valueList.FirstOrDefault();
            }
            if (!(value is IEnumerable) || value is string)
                return Filter.Equal(column, value);
            else
                return Filter.AnyOf(column, (IEnumerable)value);
        }
        private SelectQuery CreateSelectQuery(EntityMapping entityMapping, FilterExpression filter) {
            SelectQuery query = entityMapping.CreateSelectQuery();
            query.FilterExpression = filter;
            return query;
        }
        private static SelectQuery CreateStubSelectQuery(EntityMapping entityMapping, FilterExpression filter, SortExpression sortExpression) {
            SelectQuery query = entityMapping.CreateStubQuery();
            query.FilterExpression = filter;
            query.SortExpression = sortExpression;
            return query;
        }
        /// <summary>
        /// One association query per inherited relation, in InheritedRelations order, each filtered
        /// to the given owner keys. LoadCollections depends on that order.
        /// </summary>
        private List<SelectQuery> CreateSelectQuery(EntityMapping entityMapping, IEnumerable owner, QParams qparams) {
            List<SelectQuery> results = new List<SelectQuery>();
            foreach (AssociationPropertyMapping association in entityMapping.InheritedRelations) {
                results.Add(CreateAssociationSelectQuery(entityMapping, owner, association, association.NeedsLazyLoad(qparams)));
            }
            return results;
        }
        /// <summary>
        /// Builds the query for one association's target rows, filtered to owner keys and tagged
        /// with the owner key in _ParentEntityID. localColumn is the column that holds the owner
        /// key for each relation type.
        /// </summary>
        private SelectQuery CreateAssociationSelectQuery(EntityMapping entityMapping, object owner, AssociationPropertyMapping association, bool stub) {
            EntityMapping em = mapping.GetEntityMapping(association.TargetType);
            SelectQuery query = stub ? CreateStubSelectQuery(em, null, null) : CreateSelectQuery(em, (FilterExpression) null);
            Column localColumn = null;
            switch (association.RelationType) {
                case RelationType.OneToOne:
                    // One-to-one: the target's own primary key equals the owner key.
                    localColumn = em.PrimaryKey.Column;
                    break;
                case RelationType.ManyToOne:
                    // Many-to-one: the owner table is joined under alias _E1, matching the target
                    // key with _E1's association column. The owner key is then read from _E1's
                    // primary key column.
                    query.Joins.Add(new JoinParameters(JoinType.Inner, association.Column.TableName, 
                        Filter.PropertyEquals(em.PrimaryKey.Column, 
                            new Column("_E1", association.Column.ColumnName)),
                        "_E1"));
                    localColumn = new Column("_E1", entityMapping.PrimaryKey.Column.ColumnName);
                    break;
                case RelationType.OneToMany:
                    // One-to-many: the target's foreign key column holds the owner key.
                    localColumn = ((OneToManyMapping)association).ForeignColumn;
                    break;
                case RelationType.ManyToMany:
                    var association2 = (ManyToManyMapping)association;
                    // Many-to-many: the link table is joined on the target key, and its local
                    // column holds the owner key.
                    query.Joins.Add(new JoinParameters(JoinType.Inner, association2.ReferenceTableName, 
                        Filter.PropertyEquals(em.PrimaryKey.Column, association2.ForeignColumn)));
                    localColumn = association2.LocalColumn;
                    break;
            }
            query.FilterExpression = CreateFilterExpression(localColumn, owner);
            query.AddColumn(localColumn, ParentEntityIDColumn);
            var cl = association as AssociationMapping;
            // Keyed collections also return the key as _EntityKey and sort ascending on it, so
            // children arrive in key order.
            if (cl != null && cl.RequiresCollectionKey) {
                query.AddColumn(cl.KeyColumn, EntityKeyColumn);
                query.SortExpression = new SortExpression(cl.KeyColumn.ColumnName, SortOrder.Ascending);
            }
            return query;
        }
        private SelectQuery CreateSelectQuery(QParams qparams) {
            EntityMapping entityMapping = mapping.GetEntityMapping(qparams.TypeName);
            SelectQuery result = entityMapping.CreateSelectQuery();
            SetQueryParams(result, entityMapping, qparams);
            result.MaxResults = qparams.MaxRecords;
            result.TableHint = qparams.TableHint;
            return result;
        }
        /// <summary>
        /// Uses inheritance joins and the qparams filter, but selects only COUNT(*) under
        /// _EntityCount. The sort is dropped because the single count row has nothing to order.
        /// </summary>
        private SelectQuery CreateSelectCountQuery(QParams qparams) {
            EntityMapping entityMapping = mapping.GetEntityMapping(qparams.TypeName);
            SelectQuery result = new SelectQuery();
            entityMapping.AddInheritanceJoins(result);
            result.AddColumn("COUNT(*)", EntityCountColumn);
            SetQueryParams(result, entityMapping, qparams);
            result.SortExpression = null;
            return result;
        }
        private SelectQuery CreateSelectIdQuery(QParams qparams) {
            EntityMapping entityMapping = mapping.GetEntityMapping(qparams.TypeName);
            SelectQuery result = new SelectQuery();
            result.MaxResults = qparams.MaxRecords;
            result.TableHint = qparams.TableHint;
            entityMapping.AddInheritanceJoins(result);
            result.AddColumn(entityMapping.PrimaryKey.Column, EntityIDColumn);
            SetQueryParams(result, entityMapping, qparams);
            return result;
        }
        /// <summary>
        /// Turns property names into columns without aggregates, aliased "P__1", "P__2" and so on
        /// in projection order, which is what GetProjection reads back.
        /// </summary>
        private SelectQuery CreateSelectQuery(QParams qparams, string[] projection) {
            List<QueryColumn> queryColumns = new List<QueryColumn>();
            int i = 1;
            foreach (string prop in projection) {
                queryColumns.Add(new QueryColumn(prop, string.Format("{0}_{1}", ProjectionAlias, i++), AggregateFunction.None));
            }
            return CreateSelectQuery(qparams, queryColumns.ToArray());
        }
        private SelectQuery CreateSelectQuery(QParams qparams, QueryColumn[] projection) {
            EntityMapping entityMapping = mapping.GetEntityMapping(qparams.TypeName);
            SelectQuery result = new SelectQuery();
            result.MaxResults = qparams.MaxRecords;
            result.TableHint = qparams.TableHint;
            entityMapping.AddInheritanceJoins(result);
            foreach (QueryColumn prop in projection) {
                string columnString = GetColumnStringForPropertyName(prop, entityMapping);
                result.AddColumn(columnString, prop.Alias);
            }
            SetQueryParams(result, entityMapping, qparams);
            return result;
        }
        /// <summary>
        /// A name starting with "^" is taken as a raw column expression without the caret. Any
        /// other name is resolved through the mapping. An aggregate wraps the result as the enum
        /// name followed by the column in parentheses, for example "F(C)".
        /// </summary>
        private string GetColumnStringForPropertyName(QueryColumn prop, EntityMapping entityMapping) {
            string result;
            if (prop.PropertyName.StartsWith("^")) {
                result = prop.PropertyName.Substring(1);
            }
            else {
                result = entityMapping.GetProperty(prop.PropertyName).Column;
            }
            if (prop.AggregateFunction != AggregateFunction.None) {
                result = string.Format("{0}({1})", prop.AggregateFunction, result);
            }
            return result;
        }
        /// <summary>
        /// Converts the criteria filter, join criteria and sort from qparams into SQL terms and
        /// merges them into the query. The new filter is ANDed with any filter already on the
        /// query, but the sort is replaced.
        /// </summary>
        private void SetQueryParams(SelectQuery query, EntityMapping entityMapping, QParams qparams) {
            CriteriaTransformer transformer = new CriteriaTransformer(mapping, entityMapping);
            FilterExpression filter = null;
            if (qparams.Filter != null) {
                filter = (FilterExpression) qparams.Filter.Accept(transformer);
            }
            transformer.HandleJoinCriteria(qparams.Joins);
            SortExpression sort = transformer.ConvertSortExpression(qparams.SortExpression);
            query.FilterExpression = Filter.AndIfNotEmpty(query.FilterExpression, filter);
            query.SortExpression = sort;
            // Joins are taken from the transformer after the filter, join criteria and sort have
            // all been passed through it.
            query.Joins.AddRange(transformer.ConsumeJoins());
        }
        public sealed class DynamicRecord : DynamicObject {
        }
        /// <summary>
        /// Collects fully loaded children per entity type during one LoadCollections level, so
        /// their associations can be loaded in the next batch.
        /// </summary>
        private sealed class PrefetchState {
            private string description;
            public Dictionary<Type, Dictionary<object, IEntity>> prefetched = new Dictionary<Type, Dictionary<object, IEntity>>();
            public PrefetchState(string description) {
                this.description = description;
            }
            internal void RecordEntity(IEntity entity, EntityMapping entityMapping) {
                // Tables already named in the description path are skipped, so a chain that
                // returns to an earlier table stops there.
                if (description.Contains("[" + entityMapping.TableName + "]"))
                    return;
                Dictionary<object, IEntity> entities;
                if (!prefetched.TryGetValue(entity.GetType(), out entities)) {
                    entities = new Dictionary<object, IEntity>();
                    prefetched.Add(entity.GetType(), entities);
                }
                // The indexer keeps one entry per identity even if the same child arrives under
                // several parents.
                entities[entity.GetIdentity()] = entity;
            }
        }
    }
}
