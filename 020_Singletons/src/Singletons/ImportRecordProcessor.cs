/*
 * Imports one mapped row of source data into database objects of the configured target type. The
 * constructor loads the navigation group through a short-lived session and builds a ValueAccessor
 * over the row settings. Callers run Import first, which prepares every transformation in the
 * mapping tree, and then call TryImportRow or TryImportRowWithValue for each column. For each
 * column, an existing object is matched by key filters or else looked up or created, then filled
 * through ValueAccessor, prepared and persisted, with retries on credential clashes. The identity
 * of every processed object is kept in _importedIds, and QueryExisting excludes those identities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using FilterExpression = IXLAVO.ORM.Criteria.FilterExpression;

namespace Singletons
{
    public partial class ImportRecordProcessor
    {
        protected DatabaseManager Job;
        protected ISessionProvider SessionProvider;
        private IntegritiMappingSettings _importRow;
        protected ValueAccessor ValueAccessor;
        /// <summary>
        /// Holds the identities of all objects that passed through SaveObject, whether or not they
        /// were persisted; QueryExisting filters these out so already processed records are not
        /// matched again.
        /// </summary>
        private HashSet<object> _importedIds = new HashSet<object>();

        public ImportRecordProcessor(ISessionProvider sessionProvider, DatabaseManager job, IntegritiMappingSettings importRow)
        {
            this.SessionProvider = sessionProvider;
            this.Job = job;
            this._importRow = importRow;

            // Runs first so that _importRow.NavigationGroup is loaded before PrepareObject,
            // LookupObject or IsCurrentLabel read it.
            InitialiseNavigationGroup();
            ValueAccessor = new ValueAccessor(_importRow);
        }

        /// <summary>
        /// Replaces the row's NavigationGroup with the object loaded by ID. The ID comes from the
        /// serialized group, or is 1 when no serialized group is set. The session is disposed on
        /// return.
        /// </summary>
        private void InitialiseNavigationGroup()
        {
            using (ISession session = SessionProvider.GetSession())
            {
                object navigationGroupId = _importRow.NavigationGroupSerialized == null
                    ? 1
                    : _importRow.NavigationGroupSerialized.ID;
                _importRow.NavigationGroup = session.GetObject<NavigationGroup>(navigationGroupId);
            }
        }

        /// <summary>
        /// Walks the whole column-mapping tree against the given session, so that each transform
        /// has its referenced entities loaded and is initialised before rows are imported.
        /// </summary>
        public void Import(ISession session)
        {
            Import(session, _importRow.ColumnMappings);
        }

        /// <summary>
        /// Imports the values of the given column into a database object and saves it.
        /// </summary>
        /// <param name="column">the column values to import.</param>
        /// <param name="session">the session to use for the data object.</param>
        /// <param name="target">an existing object to import into, or null to look one up.</param>
        /// <returns>true if the object was saved.</returns>
        public bool TryImportRow(ImportColumn column, ISession session, DBObject target = null)
        {
            // A column with no nodes carries no values, so nothing is resolved or saved.
            if (column.Nodes.Count == 0)
                return false;

            bool skipped;
            bool modified;
            DBObject dbObject = ResolveObject(target, session, column, out skipped, out modified);
            if (skipped)
                return false;

            // Returns false when there was nothing to persist or every attempt failed; the
            // identity is still recorded in either case.
            return SaveObject(session, dbObject, modified);
        }

        /// <summary>
        /// Follows the same flow as TryImportRow but also returns the resolved object's identity.
        /// The value stays null when the column is empty or the row is skipped.
        /// </summary>
        public bool TryImportRowWithValue(ImportColumn column, ISession session, out object value, DBObject target = null)
        {
            value = null;
            if (column.Nodes.Count == 0)
                return false;

            bool skipped;
            bool modified;
            DBObject dbObject = ResolveObject(target, session, column, out skipped, out modified);
            if (skipped)
                return false;

            // Read before SaveObject runs, so the value is the identity the object holds at this
            // point.
            value = dbObject.GetIdentity();
            return SaveObject(session, dbObject, modified);
        }

        /// <summary>
        /// Persists only when ValueAccessor reported a modification and the change token has
        /// pending changes. It makes up to five attempts. A CredentialClashException is logged as a
        /// warning and passed to TryResolveClash with the row's clash behaviour; a true result
        /// retries, and false stops the loop. Example: a clash on attempt 0 is resolved and attempt
        /// 1 succeeds, so the method returns true. Five clashes that are each resolved exhaust the
        /// loop and return false.
        /// </summary>
        private bool SaveObject(ISession session, DBObject dbObject, bool modified)
        {
            // PrepareObject may add a label keyword or import user credentials, so it runs before
            // GetChanges is called.
            PrepareObject(session, dbObject);
            ChangeToken changes = dbObject.GetChanges();

            if (modified && changes.HasChanges)
            {
                for (int attempt = 0; attempt < 5; attempt++)
                {
                    try
                    {
                        session.PersistChangeToken(changes);
                        _importedIds.Add(dbObject.GetIdentity());
                        return true;
                    }
                    catch (CredentialClashException ex)
                    {
                        Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(115553), new object[] { dbObject.ToString() });
                        if (!CredentialImporterBase.TryResolveClash(session, dbObject, _importRow.CredentialClashBehaviour, ex))
                            break;
                    }
                }
            }

            // Reached when nothing needed saving or the loop ended without success. The identity
            // is still recorded so QueryExisting excludes this object.
            _importedIds.Add(dbObject.GetIdentity());
            return false;
        }

        /// <summary>
        /// Picks the object to fill: the given target, else the match from FindExisting, else the
        /// parsed, allocated or newly created instance from LookupObject. ValueAccessor.Apply fills
        /// it and sets skip and modified. skipped is raised only when a target or match existed, so
        /// a skip request on a fresh object is ignored and that object is still returned.
        /// </summary>
        public DBObject ResolveObject(DBObject target, ISession session, ImportColumn column, out bool skipped, out bool modified)
        {
            DBObject existing = target ?? FindExisting(session, column);
            skipped = false;
            modified = false;
            bool skip = false;

            DBObject result = ValueAccessor.Apply(column, existing ?? LookupObject(session, column), ref skip, ref modified);
            if (skip && existing != null)
            {
                skipped = true;
            }
            return result;
        }

        /// <summary>
        /// Counts objects of the row's type in the given site or label that this instance has not
        /// already processed.
        /// </summary>
        public int CountMatches(TypedIdentifier identifier)
        {
            return QueryExisting(identifier).Count;
        }

        public IList QueryExisting(TypedIdentifier identifier)
        {
            using (ISession session = SessionProvider.GetSession())
            {
                Type targetType = DBObjectTypeInfo.Get(_importRow.TypeName).Type;
                // The first property marked with PrimaryKeyAttribute is the key compared against
                // _importedIds. A type without such a property yields an empty list.
                PropertyInfo keyProperty = targetType.GetProperties().FirstOrDefault(p => Attribute.IsDefined(p, typeof(PrimaryKeyAttribute)));
                if (keyProperty == null)
                    return new ArrayList();

                // Combines the exclusion of imported identities with the site or label condition.
                // BuildNavigationFilter throws NotSupportedException for any other identifier
                // type.
                IList results = session.CreateQuery(targetType)
                    .Where(Filter.And(
                        Filter.NoneOf(keyProperty.Name, _importedIds),
                        BuildNavigationFilter(identifier)))
                    .List();


                return results;
            }
        }

        /// <summary>
        /// Depth-first recursion: each mapping's transform is prepared before its nested columns
        /// are visited.
        /// </summary>
        private void Import(ISession session, IEnumerable<ImportColumnMapping> mappings)
        {
            foreach (ImportColumnMapping mapping in mappings)
            {
                PrepareTransform(session, mapping.Transformation);
                Import(session, mapping.NestedColumns);
            }
        }

        /// <summary>
        /// Reloads, through the given session, the entities that the transform references by ID. It
        /// then calls Initialise on every non-null transform, including types not handled by the
        /// branches below.
        /// </summary>
        private void PrepareTransform(ISession session, CSVImportTransform transform)
        {
            if (transform == null)
                return;

            if (transform is CSVTransformConstantValue constantValue)
            {
                // A constant without a ValueID keeps its current Value.
                if (constantValue.ValueID != null)
                {
                    constantValue.Value = (DBObject)session.GetObject(DBObjectTypeInfo.Get(constantValue.TypeName).Type, constantValue.ValueID);
                }
            }
            else if (transform is CSVTransformMapStringToEntity mapToEntity)
            {
                // Resolves only entries that still lack EntityTo but hold a ToId. These are
                // grouped by target type so that each type needs a single query.
                IEnumerable<IGrouping<Type, CSVTransformMapStringToEntity.EntityMapping>> groups = mapToEntity.Entries
                    .Where(m => m.EntityTo == null && m.ToId != null)
                    .GroupBy(m => DBObjectTypeInfo.Get(m.ToType).Type);

                foreach (IGrouping<Type, CSVTransformMapStringToEntity.EntityMapping> group in groups)
                {
                    // One AnyOf query per type fetches all distinct ids, keyed by identity in a
                    // dictionary. Entries whose id is not found keep a null EntityTo.
                    Dictionary<object, DBObject> existing = session.CreateQuery(group.Key)
                        .Where(Filter.AnyOf(ResourceStrings.FromMilliseconds(3385), group.Select<CSVTransformMapStringToEntity.EntityMapping, object>(m => m.ToId).Distinct()))
                        .List()
                        .OfType<DBObject>()
                        .ToDictionary<DBObject, object>(o => o.GetIdentity());

                    foreach (CSVTransformMapStringToEntity.EntityMapping mapping in group)
                    {
                        DBObject entity;
                        if (existing.TryGetValue(mapping.ToId, out entity))
                        {
                            mapping.EntityTo = entity;
                        }
                    }
                }
            }
            else if (transform is CSVTransformNameLookup nameLookup)
            {
                if (nameLookup.DefaultSite != null)
                {
                    // Swaps the default site for the copy loaded in this session with the same ID.
                    nameLookup.DefaultSite = session.GetObject<SiteKeyword>(nameLookup.DefaultSite.ID);
                }
                nameLookup.LoadKeywords(session);
                // Supplies ControllerIdAllocator.FindAllocatedId as the lookup's GetNextID
                // delegate.
                nameLookup.GetNextID = ControllerIdAllocator.FindAllocatedId;
            }

            transform.Initialise();
        }

        /// <summary>
        /// Produces the object to fill when no existing match was found. A key-lookup node whose
        /// PropertyName equals resource string 3385 and whose value parses as a long selects the
        /// object through FromId. For controller entities, the controller derived from that id by
        /// NaturalKey.GetPartitionOrControllerID must also exist, otherwise null is returned.
        /// Without such a key, global entities get an id allocated for the site's partition, and
        /// other types are built with their parameterless constructor.
        /// </summary>
        public DBObject LookupObject(ISession session, ImportColumn column)
        {
            long id;
            DBObject result = null;

            MappingNode keyNode = column.Nodes.Find(n => n.Mapping.KeyLookupSet && string.Equals(n.Mapping.PropertyName, ResourceStrings.FromMilliseconds(3385)));
            Type targetType = DBObjectTypeInfo.Get(column.TableName).Type;

            if (keyNode != null && long.TryParse(keyNode.Value, out id))
            {
                if (typeof(IControllerEntity).IsAssignableFrom(targetType))
                {
                    ControllerBase controller = session.GetObject<ControllerBase>((int)NaturalKey.GetPartitionOrControllerID(id));
                    if (controller != null)
                    {
                        result = FromId(targetType, id);
                    }
                    return result;
                }

                return FromId(targetType, id);
            }

            if (typeof(GlobalEntity).IsAssignableFrom(targetType))
            {
                SiteKeyword site = _importRow.NavigationGroup as SiteKeyword;
                // A missing or non-site navigation group allocates in partition 0.
                int siteNumber = site == null ? 0 : site.PartitionID;
                result = FromId(targetType, ControllerIdAllocator.FindAllocatedId(session, (ushort)siteNumber, targetType));
            }
            else
            {
                // The as cast yields null if the target type is not a DBObject.
                result = Activator.CreateInstance(targetType) as DBObject;
            }

            return result;
        }

        /// <summary>
        /// Returns the first object of the row's type that matches every key filter, or null when
        /// the column yields no filter value.
        /// </summary>
        private DBObject FindExisting(ISession session, ImportColumn column)
        {
            FilterExpression filter = BuildFilter(column);
            if (!filter.HasValue())
                return null;

            // In SelectedSite mode, the match is also restricted to the serialized navigation
            // group.
            if (_importRow.ExistingEntityLookupMode == ExistingEntityLookupMode.SelectedSite)
            {
                filter = Filter.And(filter, BuildNavigationFilter(_importRow.NavigationGroupSerialized));
            }

            return session.CreateQuery(DBObjectTypeInfo.Get(_importRow.TypeName).Type)
                .Where(filter)
                .FirstResult() as DBObject;
        }

        /// <summary>
        /// Site identifiers match a single-valued property. Label identifiers match a keyword
        /// collection that contains the id. Any other type throws.
        /// </summary>
        private FilterExpression BuildNavigationFilter(TypedIdentifier identifier)
        {
            if (typeof(SiteKeyword).IsAssignableFrom(identifier.Type))
                return Filter.Equal(ResourceStrings.FromMilliseconds(11955), identifier.ID);

            if (typeof(LabelKeyword).IsAssignableFrom(identifier.Type))
                return Filter.CollectionContains(ResourceStrings.FromMilliseconds(27898), new object[] { identifier.ID });

            throw new NotSupportedException();
        }

        /// <summary>
        /// ANDs one condition per key-lookup node. A node with an empty value and a non-empty child
        /// group is matched through BuildChildFilter. Otherwise the node is used only when the
        /// target type has that property, and it is compared with the value converted to the
        /// property type. Example: node A holding a value and node B empty with child nodes give
        /// And(Equal(A, value), child filter of B).
        /// </summary>
        private FilterExpression BuildFilter(ImportColumn column)
        {
            IEnumerable<MappingNode> keyNodes = column.Nodes.Where(n => n.Mapping.KeyLookupSet);
            List<FilterExpression> filters = new List<FilterExpression>();
            DBObjectTypeInfo typeInfo = DBObjectTypeInfo.Get(column.TableName);

            foreach (MappingNode node in keyNodes)
            {
                if (string.IsNullOrEmpty(node.Value)
                    && node.ChildGroup != null
                    && node.ChildGroup.Nodes.Count > 0)
                {
                    filters.Add(BuildChildFilter(node));
                    continue;
                }

                DBObjectPropertyDescriptor descriptor = typeInfo.GetPropertyDescriptor(node.Mapping.PropertyName);
                if (descriptor != null)
                {
                    filters.Add(Filter.Equal(node.Mapping.PropertyName, ValueAccessor.GetValue(column, node.Mapping.PropertyName, descriptor.PropertyType)));
                }
            }

            // The list may be empty. FindExisting checks HasValue before it runs a query.
            return Filter.And(filters);
        }

        /// <summary>
        /// Turns a child group's values into a condition on the parent property. An unknown child
        /// table, or a UserPermission child with no entity, gives an empty Or.
        /// </summary>
        private FilterExpression BuildChildFilter(MappingNode node)
        {
            DBObjectTypeInfo typeInfo = DBObjectTypeInfo.Get(node.ChildGroup.TableName);
            if (typeInfo == null)
                return Filter.Or(Array.Empty<FilterExpression>());

            if (typeInfo.Type == typeof(UserPermission))
            {
                // For permissions, the parent property must be among the ids of UserPermission
                // rows whose resource-string 116642 property equals the child's entity ID.
                Entity entity = ValueAccessor.GetValue<Entity>(node.ChildGroup, ResourceStrings.FromMilliseconds(116642));
                if (entity != null)
                {
                    return Filter.AnyOf(node.Mapping.PropertyName,
                        Filter.Subquery(typeof(UserPermission), ResourceStrings.FromMilliseconds(3385))
                            .Where(Filter.Equal(ResourceStrings.FromMilliseconds(116642), entity.ID)));
                }
            }
            else
            {
                // Cards and RF remotes match on their number plus template. A missing template
                // matches only rows whose template is null, not rows with any template.
                if (typeInfo.Type == typeof(Card))
                {
                    CardTemplate cardTemplate = ValueAccessor.GetValue<CardTemplate>(node.ChildGroup, ResourceStrings.FromMilliseconds(26441));
                    string cardNumber = ValueAccessor.GetValue<string>(node.ChildGroup, ResourceStrings.FromMilliseconds(26458));
                    if (cardTemplate != null)
                    {
                        return Filter.AnyOf(node.Mapping.PropertyName,
                            Filter.Subquery(typeof(Card), ResourceStrings.FromMilliseconds(3385))
                                .Where(Filter.And(
                                    Filter.Equal(ResourceStrings.FromMilliseconds(26441), cardTemplate.ID),
                                    Filter.Equal(ResourceStrings.FromMilliseconds(26458), cardNumber))));
                    }
                    return Filter.AnyOf(node.Mapping.PropertyName,
                        Filter.Subquery(typeof(Card), ResourceStrings.FromMilliseconds(3385))
                            .Where(Filter.And(
                                Filter.IsNull(ResourceStrings.FromMilliseconds(26441)),
                                Filter.Equal(ResourceStrings.FromMilliseconds(26458), cardNumber))));
                }

                if (typeInfo.Type == typeof(RfRemote))
                {
                    FobTemplate fobTemplate = ValueAccessor.GetValue<FobTemplate>(node.ChildGroup, ResourceStrings.FromMilliseconds(116651));
                    string fobId = ValueAccessor.GetValue<string>(node.ChildGroup, ResourceStrings.FromMilliseconds(116668));
                    if (fobTemplate != null)
                    {
                        return Filter.AnyOf(node.Mapping.PropertyName,
                            Filter.Subquery(typeof(RfRemote), ResourceStrings.FromMilliseconds(3385))
                                .Where(Filter.And(
                                    Filter.Equal(ResourceStrings.FromMilliseconds(116651), fobTemplate.ID),
                                    Filter.Equal(ResourceStrings.FromMilliseconds(116668), fobId))));
                    }
                    return Filter.AnyOf(node.Mapping.PropertyName,
                        Filter.Subquery(typeof(RfRemote), ResourceStrings.FromMilliseconds(3385))
                            .Where(Filter.And(
                                Filter.IsNull(ResourceStrings.FromMilliseconds(116651)),
                                Filter.Equal(ResourceStrings.FromMilliseconds(116668), fobId))));
                }

                // Other child types compare the property named by resource string 3385 directly
                // with the child group's value for that same name, not with the node's own
                // property.
                string value = ValueAccessor.GetValue<string>(node.ChildGroup, ResourceStrings.FromMilliseconds(3385));
                return Filter.Equal(ResourceStrings.FromMilliseconds(3385), value);
            }

            return Filter.Or(Array.Empty<FilterExpression>());
        }

        /// <summary>
        /// Only AbstractIntegritiObject instances are changed. Under a label navigation group, an
        /// entity without that label gets a dummy label keyword carrying the label's ID. A user
        /// also has credentials imported with the row's clash behaviour.
        /// </summary>
        private void PrepareObject(ISession session, DBObject dbObject)
        {
            if (!(dbObject is AbstractIntegritiObject))
                return;

            Entity entity = dbObject as Entity;
            if (entity != null && _importRow.NavigationGroup is LabelKeyword)
            {
                if (!entity.Keywords.Any(IsCurrentLabel))
                {
                    entity.Keywords.Add(NavigationGroup.DummySite<LabelKeyword>(_importRow.NavigationGroup.ID));
                }
            }

            if (dbObject is User)
            {
                CredentialImporterBase.ImportUserCredentials(session, (User)dbObject, _importRow.CredentialClashBehaviour);
            }
        }

        /// <summary>
        /// Records an installer-detailed import review attributed to the current operator. When
        /// there is no operator, nothing is tracked.
        /// </summary>
        protected void QueueReview(string message)
        {
            if (Job.CurrentOperator == null)
                return;

            Job.CurrentProvider.TrackReview(new Review(
                DateTimeOffset.Now,
                new OperatorActor { Name = Job.CurrentOperator.Name },
                ReviewBase.Transitions.Import,
                ReviewBase.Levels.InstallerDetailed,
                string.Format(message, Array.Empty<object>()),
                null));
        }

        /// <summary>
        /// Compares IDs only, so a different instance of the same label counts as already present.
        /// </summary>
        private bool IsCurrentLabel(LabelKeyword label)
        {
            return label.ID == _importRow.NavigationGroup.ID;
        }
    }
}
