/*
 * Matches objects from an import to objects in the destination database, and serves them back
 * through IDBObjectGetter.GetObject by source type and id. Each registered source object gets a
 * lookup key built from its type's key fields. Sources with equal keys share one LinkEntry through
 * entriesByKey, and entriesBySource maps every source identifier to its entry. Calls depend on
 * order: LoadMappings fills the settings that every key and entry needs, and RegisterLink runs
 * once per source object. ApplyMappings attaches existing objects and loads destination
 * controllers and sites, ResolveLinks uses them to create or allocate the rest, and
 * StoreObjectGuids fills whatever is still empty.
 */
namespace Singletons
{
    using IXLAVO.Integriti.Common.ImportExport;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM.Engine;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;

    public partial class ImportObjectGetter : IDBObjectGetter
    {
        /// <summary>
        /// Keyed by runtime type and read with the indexer in several places, so a type with no
        /// settings throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Type, TypeImportSettings> importSettings = new Dictionary<Type, TypeImportSettings>();
        /// <summary>
        /// Keyed by source controller id; each DestinationController is filled by ApplyMappings.
        /// </summary>
        private Dictionary<int, ControllerMapping> controllerMappings = new Dictionary<int, ControllerMapping>();
        /// <summary>
        /// Keyed by source site id; each DestinationSite is filled by ApplyMappings.
        /// </summary>
        private Dictionary<int, SiteMapping> siteMappings = new Dictionary<int, SiteMapping>();
        /// <summary>
        /// Holds only entries whose key has at least one property, so source objects with equal
        /// keys (by ObjectLookupKey equality) resolve to one shared entry.
        /// </summary>
        private Dictionary<ObjectLookupKey, LinkEntry> entriesByKey = new Dictionary<ObjectLookupKey, LinkEntry>();
        /// <summary>
        /// Holds every registered source identifier, including entries with empty keys that never
        /// enter entriesByKey.
        /// </summary>
        private Dictionary<TypedIdentifier, LinkEntry> entriesBySource = new Dictionary<TypedIdentifier, LinkEntry>();
        /// <summary>
        /// Filled by LoadKnownObjects; GetObject returns null for most unregistered IntegritiObject
        /// requests absent from this list.
        /// </summary>
        private List<TypedIdentifier> knownObjects = new List<TypedIdentifier>();
        /// <summary>
        /// A type's set is created only in ResolveLinks, so AddId ignores types that have none yet.
        /// </summary>
        private Dictionary<Type, HashSet<long>> allocatedIds = new Dictionary<Type, HashSet<long>>();

        /// <summary>
        /// Replaces all three lookups at once; ToDictionary throws ArgumentException when two
        /// settings share a type or two mappings share a source id.
        /// </summary>
        public void LoadMappings(IEnumerable<TypeImportSettings> typeImportSettings, IEnumerable<ControllerMapping> controllers, IEnumerable<SiteMapping> sites)
		{
			this.importSettings = typeImportSettings.ToDictionary((TypeImportSettings settings) => settings.Type);
			this.controllerMappings = controllers.ToDictionary((ControllerMapping mapping) => mapping.SourceControllerId);
			this.siteMappings = sites.ToDictionary((SiteMapping mapping) => mapping.SourceSiteId);
		}

		/// <summary>
		/// The key is built before PrepareEntry runs, but PrepareEntry edits the same property
		/// dictionary in place. The key stored below therefore already carries the destination
		/// partition or controller id.
		/// </summary>
		public void RegisterLink(TypedIdentifier sourceId, DBObject sourceObject)
		{
			ObjectLookupKey lookupKey = this.GetLookupKey(sourceObject);
			LinkEntry entry = new LinkEntry(sourceId, lookupKey);
			if (!this.PrepareEntry(sourceObject, entry))
			{
				return;
			}
			// Empty keys come from CreateNew types or from a card-only key with no usable card;
			// such entries are never shared, so each source object gets its own destination.
			if (entry.LookupKey.ObjectProperties.Count == 0)
			{
				this.entriesBySource[sourceId] = entry;
				return;
			}
			// Reusing the existing entry makes both source ids resolve to one destination; the new
			// entry's partition and controller ids are dropped.
			if (this.entriesByKey.TryGetValue(lookupKey, out LinkEntry existingEntry))
			{
				entry = existingEntry;
			}
			else
			{
				this.entriesByKey[lookupKey] = entry;
			}
			this.entriesBySource[sourceId] = entry;
		}

        /// <summary>
        /// Mappings with destination id 0 keep a null destination controller or site.
        /// </summary>
        public void ApplyMappings(ISession session)
        {
            foreach (ControllerMapping controllerMapping in (from mapping in this.controllerMappings.Values
                                      where mapping.DestinationControllerId != 0
                                      select mapping))
            {
                controllerMapping.DestinationController = session.GetObject<ControllerBase>(controllerMapping.DestinationControllerId);
            }
            foreach (SiteMapping siteMapping in (from mapping in this.siteMappings.Values
                                                 where mapping.DestinationSiteId != 0
                                                 select mapping))
            {
                siteMapping.DestinationSite = session.GetObject<SiteKeyword>(siteMapping.DestinationSiteId);
            }
            foreach (Type type in this.importSettings.Keys)
            {
                // Each existing object's key is rebuilt without PrepareEntry, so its identity
                // value stays as stored and must equal the rewritten value of a registered key to
                // attach.
                foreach (DBObject dbobject in this.FindExistingObjects(session, type))
                {
                    ObjectLookupKey key = this.GetLookupKey(dbobject);
                    LinkEntry value;
                    if (this.entriesByKey.TryGetValue(key, out value))
                    {
                        value.DestinationObject = dbobject;
                    }
                }
            }
            // Must follow the site loop, because LoadKnownObjects reads DestinationSite.
            this.LoadKnownObjects(session);
        }

		/// <summary>
		/// The filters are per-property AnyOf lists ORed together, so a row may match on only one
		/// property; exact matching happens later through key equality in ApplyMappings. The
		/// filters are sent 500 per query, for example 1200 filters give three queries of 500, 500
		/// and 200. Distinct removes rows that more than one chunk returned.
		/// </summary>
		private IEnumerable<DBObject> FindExistingObjects(ISession session, Type type)
		{
			List<FilterExpression> list = this.BuildLookupFilters(type);
			if (list.Count == 0)
			{
				// No registered keys for the type means nothing to search for, so no query is
				// issued.
				return new DBObject[0];
			}
			FilterExpression scopeFilter = this.GetScopeFilter(type);
			ArrayList arrayList = new ArrayList();
			using (IEnumerator<IEnumerable<FilterExpression>> enumerator = Misc.SplitEnumerable(list, 500).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					AggregateExpression filter = new AggregateExpression(GroupOperator.Or, enumerator.Current);
					if (scopeFilter != null)
					{
						filter = new AggregateExpression(GroupOperator.And, new FilterExpression[]
						{
							scopeFilter,
							filter
						});
					}
					arrayList.AddRange(session.CreateQuery(type).Where(filter).List());
				}
			}
			return arrayList.Cast<DBObject>().Distinct<DBObject>();
		}

        /// <summary>
        /// Records the identity of every row of each mapped, non-abstract IntegritiObject type
        /// whose SystemID lies in the destination sites or their descendant groups. Calling it
        /// again appends duplicates.
        /// </summary>
        private void LoadKnownObjects(ISession session)
        {
            Assembly assembly = typeof(IntegritiObject).Assembly;
            IEnumerable<int> siteIds = this.CollectGroupIds(from pair in this.siteMappings
                                                            select pair.Value.DestinationSite);
            foreach (Type type in from candidate in assembly.GetTypes()
                                  where !candidate.IsAbstract && typeof(IntegritiObject).IsAssignableFrom(candidate)
                                  select candidate)
            {
                // Types without ClassMappingAttribute are skipped, since they cannot be queried.
                if (type.GetCustomAttributes(typeof(ClassMappingAttribute), false).Any<object>())
                {
                    foreach (object id in session.CreateQuery(type).Where(new PropertyExpression("SystemID", OperatorType.AnyOf, siteIds)).Project(new string[] { ResourceStrings.FromMilliseconds(3385) }))
                    {
                        this.knownObjects.Add(new TypedIdentifier(type, id));
                    }
                }
            }
        }

        /// <summary>
        /// Walks depth-first, parent before children. For example, group 5 with children 7 and 9,
        /// where 9 also has child 7, yields 5,7,9,7 and then 5,7,9 after Distinct.
        /// </summary>
        private IEnumerable<int> CollectGroupIds(IEnumerable<NavigationGroup> groups)
        {
            List<int> ids = new List<int>();
            foreach (NavigationGroup group in groups)
            {
                ids.Add(group.ID);
                if (group.Children != null)
                {
                    if (group.Children.Any<NavigationGroup>())
                    {
                        ids.AddRange(this.CollectGroupIds(group.Children));
                    }
                }
            }
            return ids.Distinct<int>();
        }

        /// <summary>
        /// Runs four passes in order, and each pass only touches entries still lacking a
        /// destination, so a later pass never overrides an earlier result.
        /// </summary>
        public void ResolveLinks(ISession session)
        {
            // LAN modules with a long identity get a new entity that is saved only when
            // ShouldImport accepts it; rejected ones stay null for the later passes.
            foreach (LinkEntry entry in this.entriesByKey.Values.Where(linkEntry => linkEntry.DestinationObject == null && typeof(LANModuleBase).IsAssignableFrom(linkEntry.LookupKey.ObjectType)))
            {
                object value;
                if (entry.LookupKey.ObjectProperties.TryGetValue(ResourceStrings.FromMilliseconds(3385), out value) && value is long)
                {
                    long id = (long)value;
                    Entity entity = EntityManager.CreateInstance(id, default(ControllerType));
                    if (this.ShouldImport(entity))
                    {
                        session.Save(entity);
                        entry.DestinationObject = entity;
                    }
                }
            }
            // Controller id 0 or a reserved id keeps the default controller type. Any other id
            // must have a mapping, otherwise KeyNotFoundException is thrown. The identity value is
            // preferred; otherwise a natural key is built from partition, controller id and name.
            foreach (LinkEntry entry in this.entriesByKey.Values.Where(linkEntry => linkEntry.DestinationObject == null && typeof(Entity).IsAssignableFrom(linkEntry.LookupKey.ObjectType)))
            {
                ControllerType controllerType = default(ControllerType);
                if (entry.ControllerId != 0)
                {
                    if (!ControllerBase.IsReservedID(entry.ControllerId))
                    {
                        ControllerMapping mapping;
                        if (!this.controllerMappings.TryGetValue(entry.ControllerId, out mapping))
                        {
                            throw new KeyNotFoundException(string.Format(ResourceStrings.FromMilliseconds(115882), entry.ControllerId));
                        }
                        controllerType = mapping.DestinationController.ControllerType;
                    }
                }
                object id;
                object name;
                if (entry.LookupKey.ObjectProperties.TryGetValue(ResourceStrings.FromMilliseconds(3385), out id))
                {
                    entry.DestinationObject = EntityManager.CreateInstance((long)id, controllerType);
                }
                else if (entry.LookupKey.ObjectProperties.TryGetValue(ResourceStrings.FromMilliseconds(12441), out name))
                {
                    entry.DestinationObject = EntityManager.CreateInstance(EntityManager.GetNaturalKey(entry.PartitionId, entry.ControllerId, (string)name), controllerType);
                }
            }
            // Distinct counts shared entries once (LinkEntry has no Equals, so this is by
            // reference). Entries are grouped by type and partition because ids are allocated per
            // partition.
            foreach (IGrouping<Tuple<Type, ushort>, LinkEntry> group in this.entriesBySource.Values.Distinct()
                .Where(linkEntry => linkEntry.DestinationObject == null && typeof(GlobalEntity).IsAssignableFrom(linkEntry.LookupKey.ObjectType))
                .GroupBy(linkEntry => Tuple.Create(linkEntry.LookupKey.ObjectType, linkEntry.PartitionId)))
            {
                HashSet<long> existingIds;
                // Creates the type's set on first sight so the allocated ids below can be
                // recorded.
                if (!this.allocatedIds.TryGetValue(group.Key.Item1, out existingIds))
                {
                    this.allocatedIds.Add(group.Key.Item1, new HashSet<long>());
                }
                // Each batch of up to 500 gets its own transaction. For example, 1200 entries of
                // one type and partition make three transactions allocating 500, 500 and 200 ids.
                foreach (IEnumerable<LinkEntry> batch in Misc.SplitEnumerable(group, 500))
                {
                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        List<LinkEntry> entries = batch.ToList();
                        List<long> newIds = ControllerIdAllocator.AllocateIds(session, group.Key.Item2, group.Key.Item1, entries.Count);
                        // The allocated ids are used positionally, so entry i receives newIds[i].
                        for (int index = 0; index < entries.Count; index++)
                        {
                            entries[index].DestinationObject = EntityManager.CreateInstance(newIds[index]);
                        }
                        transaction.Commit();
                        HashSet<long> allocated;
                        if (this.allocatedIds.TryGetValue(group.Key.Item1, out allocated))
                        {
                            foreach (long newId in newIds)
                            {
                                allocated.Add(newId);
                            }
                        }
                    }
                }
            }
            // Controllers are taken from the current machine by the ControllerType on the type's
            // TypeIdAttribute; types lacking one stay null for StoreObjectGuids.
            foreach (LinkEntry entry in this.entriesBySource.Values.Where(linkEntry => linkEntry.DestinationObject == null && typeof(ControllerBase).IsAssignableFrom(linkEntry.LookupKey.ObjectType)))
            {
                TypeIdAttribute attribute = AttributeHelper.GetFirstCustomAttribute<TypeIdAttribute>(entry.LookupKey.ObjectType, false);
                object typeId = attribute == null ? null : attribute.TypeId;
                if (typeId is ControllerType)
                {
                    ControllerBase controller = ControllerIdAllocator.GetController(session, MachineSettings.MachineId, (ControllerType)typeId);
                    entry.DestinationObject = controller;
                }
            }
        }

        /// <summary>
        /// Fetches every allocated id through the session; failures are logged per id and skipped,
        /// and successes are logged together in one info line only if there is at least one.
        /// </summary>
        public void ReloadIds(ISession session)
        {
            List<long> reloadedIds = new List<long>();
            foreach (KeyValuePair<Type, HashSet<long>> pair in this.allocatedIds)
            {
                foreach (long id in pair.Value)
                {
                    try
                    {
                        session.GetObject(pair.Key, id);
                        reloadedIds.Add(id);
                    }
                    catch (Exception exception)
                    {
                        Log.WriteException(LogLevel.ERR, exception, string.Format(ResourceStrings.FromMilliseconds(116032), pair.Key, id));
                    }
                }
            }
            if (reloadedIds.Count != 0)
            {
                Log.Write(LogLevel.INF, string.Format(ResourceStrings.FromMilliseconds(116141), string.Join<long>(ResourceStrings.FromMilliseconds(10939), reloadedIds)));
            }
        }

        /// <summary>
        /// Silently ignores types ResolveLinks never allocated for.
        /// </summary>
        public void AddId(Type type, long id)
        {
            HashSet<long> ids;
            if (this.allocatedIds.TryGetValue(type, out ids) && ids != null)
            {
                ids.Add(id);
            }
        }

        /// <summary>
        /// A fallback for entries that nothing else resolved: a fresh instance of the key's type.
        /// Only Guid source ids are carried over as identity.
        /// </summary>
        public void StoreObjectGuids()
        {
            foreach (LinkEntry entry in this.entriesBySource.Values.Where(linkEntry => linkEntry.DestinationObject == null))
            {
                ORMTypeInfo typeInfo = ORMTypeInfo.Get(entry.LookupKey.ObjectType);
                entry.DestinationObject = typeInfo.CreateInstance();
                if (entry.SourceID.ID is Guid)
                {
                    entry.DestinationObject.SetIdentity(entry.SourceID.ID);
                }
            }
        }

        /// <summary>
        /// DontImport always refuses. UpdateOrIgnore accepts only existing objects, NewOrIgnore
        /// only new ones, and any other behaviour accepts.
        /// </summary>
        public bool ShouldImport(DBObject dbobject)
        {
            TypeImportSettings settings = this.importSettings[dbobject.GetType()];
            if (settings.Behaviour == TypeImportBehaviour.DontImport)
            {
                return false;
            }
            if (settings.Behaviour == TypeImportBehaviour.UpdateOrIgnore && dbobject.IsNew())
            {
                return false;
            }
            if (settings.Behaviour == TypeImportBehaviour.NewOrIgnore && !dbobject.IsNew())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returning false keeps a DontImport object out of both lookups. For mapped sites and
        /// controllers, the destination partition or controller id replaces the source one, and the
        /// (ushort) cast truncates larger ids.
        /// </summary>
        private bool PrepareEntry(DBObject dbobject, LinkEntry entry)
        {
            TypeImportSettings settings = this.importSettings[dbobject.GetType()];
            if (settings.Behaviour == TypeImportBehaviour.DontImport)
            {
                return false;
            }
            GlobalEntity globalEntity = dbobject as GlobalEntity;
            if ((globalEntity != null ? globalEntity.Site : null) != null)
            {
                entry.PartitionId = (ushort)(this.siteMappings.ContainsKey(globalEntity.Site.ID) ? this.siteMappings[globalEntity.Site.ID].DestinationSite.PartitionID : globalEntity.Site.PartitionID);
            }
            IControllerEntity controllerEntity = dbobject as IControllerEntity;
            if ((controllerEntity != null ? controllerEntity.Controller : null) != null)
            {
                entry.ControllerId = (ushort)(this.controllerMappings.ContainsKey(controllerEntity.Controller.ID) ? this.controllerMappings[controllerEntity.Controller.ID].DestinationControllerId : controllerEntity.Controller.ID);
            }
            // CreateNew clears the key before any identity rewrite, so these objects never match
            // existing rows.
            if (settings.Behaviour == TypeImportBehaviour.CreateNew)
            {
                entry.LookupKey = new ObjectLookupKey(entry.LookupKey.ObjectType, new Dictionary<string, object>());
                return true;
            }
            if (globalEntity != null)
            {
                if (entry.LookupKey.ObjectProperties.ContainsKey(ResourceStrings.FromMilliseconds(3385)))
                {
                    entry.LookupKey.ObjectProperties[ResourceStrings.FromMilliseconds(3385)] = NaturalKey.SetPartition((long)dbobject.GetIdentity(), entry.PartitionId);
                }
            }
            // For an object that is both a global and a controller entity, this rewrite starts
            // again from the raw identity, so the controller id replaces the partition.
            if (controllerEntity != null)
            {
                if (entry.LookupKey.ObjectProperties.ContainsKey(ResourceStrings.FromMilliseconds(3385)))
                {
                    entry.LookupKey.ObjectProperties[ResourceStrings.FromMilliseconds(3385)] = NaturalKey.SetPartition((long)dbobject.GetIdentity(), entry.ControllerId);
                }
            }
            return true;
        }

		/// <summary>
		/// A key field equal to resource 12441 stores the identity under resource 3385. Card
		/// collections key on their first card. If no field yields a value, the primary key
		/// property with the identity is used.
		/// </summary>
		private ObjectLookupKey GetLookupKey(DBObject dbobject)
		{
			DBObjectTypeInfo dbobjectTypeInfo = DBObjectTypeInfo.Get(dbobject.GetType());
			TypeImportSettings typeSettings = this.importSettings[dbobjectTypeInfo.Type];
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			foreach (string text in typeSettings.KeyFields)
			{
				if (text == ResourceStrings.FromMilliseconds(12441))
				{
					dictionary[ResourceStrings.FromMilliseconds(3385)] = dbobject.GetIdentity();
				}
				else
				{
					object obj = dbobjectTypeInfo.GetPropertyDescriptor(text).GetValue(dbobject);
					if (obj is IEnumerable<Card>)
					{
						Card card = ((IEnumerable<Card>)obj).FirstOrDefault<Card>();
						if (card == null || string.IsNullOrEmpty(card.CardNumber))
						{
							// A card-only key with no usable card returns an empty key at once,
							// skipping the primary-key fallback. For example, KeyFields [A, cards]
							// with no card gives {A}, while [cards] gives an empty key.
							if (typeSettings.KeyFields.Count == 1)
							{
								return new ObjectLookupKey(dbobjectTypeInfo.Type, dictionary);
							}
							continue;
						}
						else
						{
							obj = new CardLookupKey(card);
						}
					}
					dictionary[text] = obj;
				}
			}
			if (!dictionary.Any<KeyValuePair<string, object>>())
			{
				dictionary[dbobjectTypeInfo.ORMTypeInfo.PrimaryKey.PropertyName] = dbobject.GetIdentity();
			}
			return new ObjectLookupKey(dbobjectTypeInfo.Type, dictionary);
		}

		/// <summary>
		/// Restricts the search to the type's navigation group: SystemID for a site, a SiteID
		/// parameter for a label. Any other group type throws ArgumentOutOfRangeException.
		/// </summary>
		private FilterExpression GetScopeFilter(Type type)
		{
			TypedIdentifier typedIdentifier = this.importSettings[type].NavigationGroup;
			if (typedIdentifier == null)
			{
				return null;
			}
			if (typeof(SiteKeyword).IsAssignableFrom(typedIdentifier.Type))
			{
				return Filter.Equal("SystemID", this.importSettings[type].NavigationGroup.ID);
			}
			if (typeof(LabelKeyword).IsAssignableFrom(typedIdentifier.Type))
			{
				return new RawSQLExpression("SiteID = @SiteID")
				{
					QueryParameters = new List<IXLAVO.ORM.Query.QueryParameter> { new IXLAVO.ORM.Query.QueryParameter("@SiteID", System.Data.DbType.Int32, this.importSettings[type].NavigationGroup.ID) }
				};
			}
			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// Collects every value per property name across keys whose type has the same FullName. The
		/// first value's type decides the filter shape for the whole list.
		/// </summary>
		private List<FilterExpression> BuildLookupFilters(Type type)
		{
			Dictionary<string, List<object>> dictionary = new Dictionary<string, List<object>>();
			using (IEnumerator<ObjectLookupKey> enumerator = (from lookupKey in this.entriesByKey.Keys
			                                                  where lookupKey.ObjectType.FullName == type.FullName
			                                                  select lookupKey).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					foreach (KeyValuePair<string, object> keyValuePair in enumerator.Current.ObjectProperties)
					{
						List<object> list;
						if (!dictionary.TryGetValue(keyValuePair.Key, out list))
						{
							list = new List<object>();
							dictionary[keyValuePair.Key] = list;
						}
						list.Add(keyValuePair.Value);
					}
				}
			}
			List<FilterExpression> filters = new List<FilterExpression>();
			using (Dictionary<string, List<object>>.Enumerator enumerator = dictionary.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, List<object>> keyValuePair = enumerator.Current;
					if (keyValuePair.Value.Count > 0)
					{
						if (keyValuePair.Value[0] is CardLookupKey)
						{
							// Cards produce one filter each, because facility code and number must
							// match together.
							filters.AddRange(keyValuePair.Value.Cast<CardLookupKey>().Select(BuildCardFilter));
							continue;
						}
					}
					if (keyValuePair.Value.Count > 0)
					{
						if (keyValuePair.Value[0] is string)
						{
							// Strings are trimmed before deduplication. For example, " Bob", "Bob"
							// and "Ann" become one AnyOf on Bob and Ann.
							filters.Add(new PropertyExpression(keyValuePair.Key, OperatorType.AnyOf, (from value in keyValuePair.Value.Cast<string>()
							                                                      select value.Trim()).Distinct<string>().ToList<string>()));
							continue;
						}
					}
					filters.Add(new PropertyExpression(keyValuePair.Key, OperatorType.AnyOf, keyValuePair.Value.Distinct<object>().ToList<object>()));
				}
			}
			return filters;
		}

		/// <summary>
		/// Matches rows whose resource 159958 property is among the Card identities having both
		/// this facility code and card number.
		/// </summary>
		private static PropertyExpression BuildCardFilter(CardLookupKey cardKey)
		{
			return Filter.AnyOf(ResourceStrings.FromMilliseconds(159958), Filter.Subquery(typeof(Card), ResourceStrings.FromMilliseconds(3385)).Where(new AggregateExpression(GroupOperator.And, new FilterExpression[]
			{
				Filter.Equal(ResourceStrings.FromMilliseconds(26441), cardKey.FacilityCode),
				Filter.Equal(ResourceStrings.FromMilliseconds(26479), cardKey.CardNumber)
			})));
		}

		/// <summary>
		/// A registered source returns its destination, which may be null. Controller and site ids
		/// are unboxed as int, so another boxed type throws InvalidCastException, and an unmapped
		/// controller id throws KeyNotFoundException.
		/// </summary>
		object IDBObjectGetter.GetObject(Type type, object id)
		{
			TypedIdentifier typedIdentifier = new TypedIdentifier(type, id);
			LinkEntry entry;
			if (this.entriesBySource.TryGetValue(typedIdentifier, out entry))
			{
				return entry.DestinationObject;
			}
			if (typeof(ControllerBase).IsAssignableFrom(type))
			{
				return this.controllerMappings[(int)id].DestinationController;
			}
			if (typeof(SiteKeyword).IsAssignableFrom(type))
			{
				if (this.siteMappings.ContainsKey((int)id))
				{
					return this.siteMappings[(int)id].DestinationSite;
				}
				return null;
			}
			else
			{
				DBObject dbobject = ORMTypeInfo.Get(type).CreateInstance();
				// Credentials and integrated devices skip the known-object check.
				if (!(dbobject is CredentialBase) && !(dbobject is IntegratedDevice) && dbobject is IntegritiObject)
				{
					if (!this.knownObjects.Contains(typedIdentifier))
					{
						if (dbobject != null)
							Log.Write(LogLevel.ERR, "Unknown object {0}", new object[] { type.FullName });
						return null;
					}
				}
				object obj = dbobject.GetIdentity();
				// The requested id is set only when the fresh instance's default identity is
				// non-null, compatible with the id and the type is permissionable. Otherwise the
				// instance keeps its default identity.
				if (obj != null && obj.GetType().IsAssignableFrom(id.GetType()) && dbobject is IPermissionableObject)
				{
					dbobject.SetIdentity(id);
				}
				return dbobject;
			}
		}

		public string GetObjectName(Type type, object id)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Mutable and possibly shared by several source ids, so setting DestinationObject resolves
		/// all of them at once.
		/// </summary>
		private class LinkEntry
		{
			public LinkEntry(TypedIdentifier sourceId, ObjectLookupKey lookupKey)
			{
				this.SourceID = sourceId;
				this.LookupKey = lookupKey;
			}

			public TypedIdentifier SourceID 
			{ 
				get;
				set;
			}

			public ObjectLookupKey LookupKey 
			{ 
				get;
				set;
			}

			public DBObject DestinationObject 
			{ 
				get;
				set;
			}

			/// <summary>
			/// Stays 0 when the source object has no site.
			/// </summary>
			public ushort PartitionId 
			{ 
				get;
				set;
			}

			/// <summary>
			/// Stays 0 when the source has no controller; ResolveLinks then uses the default
			/// controller type.
			/// </summary>
			public ushort ControllerId 
			{ 
				get;
				set;
			}
		}
	}
}
