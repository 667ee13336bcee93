/*
 * Walks the cross-reference (XRef) table outward from a set of source entities and returns each
 * source paired with every entity it reaches, with display names filled in. CollectReferences
 * picks a direction strategy and runs a depth-first crawl per source. It then runs, in a fixed
 * order: record user and group links found on the crawled paths, index every tracker by type and
 * ID, load the matching permissions to attach their When entity and write names, and query names
 * for whatever is still unresolved. The crawler's two dictionaries and two link lists are the
 * state these steps share.
 */
using IXLAVO.Integriti.DbObjects;
using System.Collections.Generic;
using System.Linq;

namespace App.Reporting
{
    public sealed class ReferenceCrawler
    {
        private IXLAVO.ORM.ISession session;
        /// <summary>
        /// Per entity type name, the IDs whose names are not yet filled. IndexTrackers adds every
        /// owner, found tracker and path step. RemoveEntityReferences removes an ID once its name
        /// is known, so ResolveNames only queries what is left. Every type name that gets an entry
        /// in trackersByType also gets one here, which RemoveEntityReferences relies on when it
        /// indexes this dictionary without a check.
        /// </summary>
        private Dictionary<string, System.Collections.Generic.ISet<EntityKey>> unresolvedKeys;
        /// <summary>
        /// Maps type name, then entity ID, to every tracker object that stands for that entity. One
        /// resolved name can then be written into all copies on all paths. Keys come from found
        /// trackers and their How steps, not from the root keys built in CollectReferences.
        /// </summary>
        private Dictionary<string, Dictionary<object, List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>>> trackersByType;
        /// <summary>
        /// Set on each call by CollectReferences and matched against tracker type names by
        /// Type.Name only.
        /// </summary>
        private List<System.Type> destTypes;
        /// <summary>
        /// XRef property names the crawl may follow. A reference through any other property is
        /// neither followed nor returned, unless its type is a destination type.
        /// </summary>
        private List<string> requiredProperties;
        /// <summary>
        /// Replaced on each CollectReferences call. The crawl and the permission lookups both read
        /// it, so it must be set before either runs.
        /// </summary>
        private IReferenceStrategy itemIdentifier;
        /// <summary>
        /// Filled by the strategy's PropagateLinks and read back by Populate; the same list
        /// instances are handed to each strategy. Neither these lists nor the two dictionaries are
        /// cleared between calls, so entries from earlier calls on one instance remain.
        /// </summary>
        private UserPermissionLinks userLinks = new UserPermissionLinks();
        private GroupPermissionLinks groupLinks = new GroupPermissionLinks();
        public ReferenceCrawler(IXLAVO.ORM.ISession session)
        {
            this.session = session;
            unresolvedKeys = new Dictionary<string, System.Collections.Generic.ISet<EntityKey>>();
            trackersByType = new Dictionary<string, Dictionary<object, List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>>>();
        }

        private List<System.Type> DestTypes { get => destTypes; set => destTypes = value; }
        private List<string> RequiredProperties { get => requiredProperties; set => requiredProperties = value; }
        public IReferenceStrategy ItemIdentifier { get => itemIdentifier; set => itemIdentifier = value; }

        public IXLAVO.ORM.ISession Session { get => session; }

        /// <summary>
        /// Returns one EntityReferenceObject per pair of source and found reference; a source with
        /// no found references yields no row. The order of steps matters. Links must be collected
        /// before Populate reads them, and trackers must be indexed before any name can be written.
        /// Permission population runs before ResolveNames so names already taken from permission
        /// objects are not queried again.
        /// </summary>
        public List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceObject> CollectReferences(List<IXLAVO.ORM.TypedIdentifier> sources, List<System.Type> destinationTypes, List<string> requiredPropertyNames, bool fromReferences)
        {
            // Keyed by one root tracker per source under the tracker comparer; a second source
            // that compares equal makes Add throw.
            Dictionary<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker, List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>> references = new Dictionary<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker, List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>>(new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker.Comparer());
            DestTypes = destinationTypes;
            RequiredProperties = requiredPropertyNames;
            // True follows each XRef row to its From side, false to its To side.
            if (fromReferences)
            {
                ItemIdentifier = new FromReferenceStrategy(userLinks, groupLinks);
            }
            else
            {
                ItemIdentifier = new ToReferenceStrategy(userLinks, groupLinks);
            }

            foreach (var source in sources)
            {
                // FindReferences builds its own root tracker, so this key and the path steps that
                // copy the root are different objects.
                references.Add(new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(source, null, null), FindReferences(source));
            }

            CollectPermissionLinks(references);
            IndexTrackers(references);
            PopulatePermissionLinks();
            ResolveNames();
            var result = new List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceObject>();
            foreach (var entry in references)
            {
                foreach (var reference in entry.Value)
                {
                    // How[0] is the copy of the root that GetDirectReferences puts at the start of
                    // every path. IndexTrackers indexed it, so it now holds the resolved name.
                    // Every found reference has at least that step. The key object is shared by
                    // all rows of its source.
                    entry.Key.Name = reference.How[0].Name;
                    result.Add(new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceObject(entry.Key, reference));
                }
            }

            return result;
        }

        /// <summary>
        /// Lets the strategy scan each found path for steps that create user or group links.
        /// </summary>
        private void CollectPermissionLinks(Dictionary<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker, List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>> references)
        {
            foreach (var entry in references)
            {
                foreach (var reference in entry.Value)
                {
                    ItemIdentifier.PropagateLinks(reference, entry.Key);
                }
            }
        }

        private void IndexTrackers(Dictionary<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker, List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>> references)
        {
            foreach (var entry in references)
            {
                IndexTrackers(entry.Key, entry.Value);
            }
        }

        /// <summary>
        /// Recurses one level per found reference: each reference is indexed as the owner of its
        /// own How steps. Its ID joins unresolvedKeys and each step joins trackersByType. Example:
        /// root A reaches B with How [A']. The call for A adds A, recurses on B, which adds B and
        /// indexes A' under A's type and ID, then indexes B. A name later found for A therefore
        /// lands on A'.
        /// </summary>
        private void IndexTrackers(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker owner, List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> references)
        {
            if (!unresolvedKeys.ContainsKey(owner.EntityID.TypeName))
            {
                unresolvedKeys.Add(owner.EntityID.TypeName, new System.Collections.Generic.HashSet<EntityKey>(new EntityKey.EntityKeyComparer()));
            }

            unresolvedKeys[owner.EntityID.TypeName].Add(new EntityKey(owner.EntityID.ID));
            foreach (var reference in references)
            {
                IndexTrackers(reference, reference.How);
                if (!trackersByType.ContainsKey(reference.EntityID.TypeName))
                {
                    trackersByType.Add(reference.EntityID.TypeName, new Dictionary<object, List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>>());
                }

                // The out value is not used; this check only decides whether to create the list
                // that the next lines fetch by key.
                if (!trackersByType[reference.EntityID.TypeName].TryGetValue(reference.EntityID.ID, out List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> existing))
                {
                    trackersByType[reference.EntityID.TypeName].Add(reference.EntityID.ID, new List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>());
                }

                trackersByType[reference.EntityID.TypeName][reference.EntityID.ID].Add(reference);
            }
        }

        /// <summary>
        /// The user list runs before the group list. Each queries permissions for the source IDs
        /// its links hold and writes names through RemoveEntityReferences.
        /// </summary>
        private void PopulatePermissionLinks()
        {
            userLinks.Populate(this);
            groupLinks.Populate(this);
        }

        /// <summary>
        /// For each type that still holds unresolved IDs, loads those entities in one AnyOf query,
        /// filtered and sorted on the same column. Each entity's Name is written into all trackers
        /// indexed under its runtime type name and ID.
        /// </summary>
        private void ResolveNames()
        {
            foreach (var entry in unresolvedKeys)
            {
                var ids = new List<object>();
                foreach (var key in entry.Value)
                {
                    ids.Add(key.ID);
                }

                // Skips types whose IDs were all named during permission population.
                if (ids.Count != 0)
                {
                    foreach (Entity entity in session.CreateQuery(IXLAVO.ORM.Engine.ORMTypeInfo.Get(entry.Key).Type, IXLAVO.ORM.Filter.AnyOf(StringPool.ReadString(1952), ids), new IXLAVO.ORM.Criteria.SortExpression(StringPool.ReadString(1952), IXLAVO.ORM.SortOrder.Ascending)).List())
                    {
                        RemoveEntityReferences(entity.GetType().Name, entity.ID, entity.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a known name into every tracker indexed for this type and ID, and marks the ID as
        /// resolved. Returns without change when the type has no trackers. When the type is indexed
        /// but the ID is not, only the unresolved entry is removed. Also called by the permission
        /// lists with entities they loaded.
        /// </summary>
        public void RemoveEntityReferences(string typeName, object id, string name)
        {
            if (!trackersByType.TryGetValue(typeName, out Dictionary<object, List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>> trackersById))
            {
                return;
            }

            if (trackersById.TryGetValue(id, out List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> trackers))
            {
                trackers.ForEach(tracker =>
                {
                    tracker.Name = name;
                });
                trackersById[id] = trackers;
            }

            // EntityKey equality is by ID value, so a fresh key removes the stored one.
            unresolvedKeys[typeName].Remove(new EntityKey(id));
        }

        /// <summary>
        /// Starts a fresh visited set per source, so an entity reachable from several sources is
        /// crawled again for each. A null destination list is replaced by an empty one, which makes
        /// leaves the result.
        /// </summary>
        private List<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> FindReferences(IXLAVO.ORM.TypedIdentifier source)
        {
            HashSet<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> visited = new HashSet<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>(new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker.Comparer());
            if (DestTypes == null)
            {
                DestTypes = new List<System.Type>();
            }

            return Collect(new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(source, null, null), visited, source.Type).ToList();
        }

        /// <summary>
        /// Depth-first crawl returning the trackers to report below this node. A reference of a
        /// destination type is returned and not followed. Otherwise a reference through a required
        /// property is followed once, guarded by the visited set. With no destination types, a
        /// non-root node with no XRef rows at all returns itself. Example: A links to B via
        /// required p and to C via another property, and B has no rows. Collect(A) follows B, which
        /// returns {B} with How [A]; C is dropped.
        /// </summary>
        private System.Collections.Generic.ISet<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> Collect(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker, System.Collections.Generic.ISet<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> visited, System.Type sourceType)
        {
            System.Collections.Generic.ISet<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> result = new System.Collections.Generic.HashSet<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>(new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker.Comparer());
            var directReferences = GetDirectReferences(tracker);
            // Counts rows before any filtering. A node whose rows all go through non-required
            // properties therefore returns an empty set, not itself.
            if (directReferences.Count == 0)
            {
                // How is empty only for the root, so a source without references never reports
                // itself.
                if (DestTypes.Count == 0 && tracker.How.Count != 0)
                {
                    result.Add(tracker);
                    return result;
                }
            }

            foreach (var reference in directReferences)
            {
                // Compared by simple type name. This check runs before the source-type rule, so a
                // destination type equal to the source's type is still returned.
                if (DestTypes.Where(type => type.Name == reference.EntityID.TypeName).Count() != 0)
                {
                    result.Add(reference);
                    continue;
                }

                // References back to the source's own type are neither reported nor followed.
                if (reference.EntityID.TypeName == sourceType.Name)
                {
                    continue;
                }

                if (RequiredProperties.Contains(reference.EntityInfo))
                {
                    // Add returns false for a tracker the comparer has already seen, which stops
                    // cycles and repeat visits within one source.
                    if (visited.Add(reference))
                    {
                        result.UnionWith(Collect(reference, visited, sourceType));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the XRef rows that the strategy's filter selects for this tracker, sorted by the
        /// strategy's two columns, and makes a new tracker for each linked entity. The new
        /// tracker's How is the parent's How plus a copy of the parent, so How lists the full path
        /// from the root, root first. EntityInfo holds the XRef property the link came through.
        /// </summary>
        private System.Collections.Generic.ISet<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> GetDirectReferences(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker)
        {
            System.Collections.Generic.ISet<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker> result = new System.Collections.Generic.HashSet<IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker>(new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker.Comparer());
            foreach (var xref in session.CreateQuery<IXLAVO.Integriti.DbObjects.XRef>().Where(ItemIdentifier.BuildFilter(tracker)).OrderBy(ItemIdentifier.PrimarySortColumn, IXLAVO.ORM.SortOrder.Ascending).OrderBy(ItemIdentifier.SecondarySortColumn, IXLAVO.ORM.SortOrder.Ascending).List())
            {
                var linkedType = ItemIdentifier.GetLinkedType(xref);
                var linkedId = ItemIdentifier.GetLinkedId(xref);
                var entityType = session.GetEntityType(linkedType);
                // Only Entity types are checked against the current operator's permissions. A row
                // the operator cannot access is dropped, so the crawl never passes through it. The
                // cast needs the linked ID to be a boxed long.
                if (typeof(IXLAVO.Integriti.DbObjects.Entity).IsAssignableFrom(entityType))
                {
                    if (!OperatorContext2.OperatorContext.Permissions.HasAccess(session, entityType, (long)linkedId))
                        continue;
                }

                IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker reference = new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(new IXLAVO.ORM.TypedIdentifier(linkedType, linkedId), null, null);
                reference.How.AddRange(tracker.How);
                // The copy takes the parent's name and property as they are now; later name
                // resolution reaches it through trackersByType.
                reference.How.Add(new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(tracker.EntityID, tracker.Name, tracker.EntityInfo));
                reference.EntityInfo = xref.Property;
                // The set's comparer merges rows that produce equal trackers.
                result.Add(reference);
            }

            return result;
        }

        /// <summary>
        /// Wraps an ID so the per-type sets in unresolvedKeys compare by ID value through
        /// EntityKeyComparer.
        /// </summary>
        public sealed class EntityKey
        {
            private object id;
            private string name;
            public EntityKey(object id)
            {
                ID = id;
            }

            public object ID { get => id; set => id = value; }
            public string Name { get => name; set => name = value; }
            public sealed class EntityKeyComparer : System.Collections.Generic.IComparer<EntityKey>, System.Collections.Generic.IEqualityComparer<EntityKey>
            {
                public int Compare(EntityKey x, EntityKey y)
                {
                    // Orders by the difference of hash codes, so distinct IDs with equal hash
                    // codes compare as zero.
                    return x.ID.GetHashCode() - y.ID.GetHashCode();
                }

                public bool Equals(EntityKey x, EntityKey y)
                {
                    // Equality and hashing both use ID alone, so they agree with each other.
                    return IXLAVO.Util.Misc.NullSafeEquals(x.ID, y.ID);
                }

                public int GetHashCode(EntityKey obj)
                {
                    return obj.ID.GetHashCode();
                }
            }
        }

        /// <summary>
        /// Records a user or group (SrcID) on a path step through the fixed property that AddLink
        /// checks. ParentID is the other end of that step and TargetReference is the crawled
        /// tracker to annotate. Which end counts as parent depends on the strategy.
        /// </summary>
        public sealed class PermissionLink
        {
            private object parentId;
            private object srcId;
            private IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker targetReference;
            public PermissionLink(object srcId, object parentId, IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker targetReference)
            {
                ParentID = parentId;
                SrcID = srcId;
                TargetReference = targetReference;
            }

            public object ParentID { get => parentId; set => parentId = value; }
            public object SrcID { get => srcId; set => srcId = value; }
            public IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker TargetReference { get => targetReference; set => targetReference = value; }

            public sealed class PermissionLinkComparer : System.Collections.Generic.IComparer<PermissionLink>, System.Collections.Generic.IEqualityComparer<PermissionLink>
            {
                public int Compare(PermissionLink x, PermissionLink y)
                {
                    // Orders by SrcID hash, then by target ID hash.
                    if (x.SrcID.GetHashCode() == y.SrcID.GetHashCode())
                    {
                        return x.TargetReference.EntityID.ID.GetHashCode() - y.TargetReference.EntityID.ID.GetHashCode();
                    }

                    return x.SrcID.GetHashCode() - y.SrcID.GetHashCode();
                }

                public bool Equals(PermissionLink x, PermissionLink y)
                {
                    // Equal only when parent, source and target IDs all match. The hash uses
                    // source and target IDs only, which stays consistent because equal links share
                    // both.
                    if (IXLAVO.Util.Misc.NullSafeEquals(x.ParentID, y.ParentID))
                        if (IXLAVO.Util.Misc.NullSafeEquals(x.SrcID, y.SrcID))
                            if (IXLAVO.Util.Misc.NullSafeEquals(x.TargetReference.EntityID.ID, y.TargetReference.EntityID.ID))
                                return true;
                    return false;
                }

                public int GetHashCode(PermissionLink obj)
                {
                    int hash = obj.SrcID.GetHashCode() ^ obj.TargetReference.EntityID.ID.GetHashCode();
                    return hash;
                }
            }
        }

        /// <summary>
        /// Follows each row's From side. When a step goes through the checked property, the found
        /// tracker is the user or group itself and its parent on the path is the entity the
        /// permission names as What.
        /// </summary>
        private sealed class FromReferenceStrategy : IReferenceStrategy
        {
            private UserPermissionLinks userLinks;
            private GroupPermissionLinks groupLinks;
            public FromReferenceStrategy(UserPermissionLinks userLinks, GroupPermissionLinks groupLinks)
            {
                this.userLinks = userLinks;
                this.groupLinks = groupLinks;
            }

            public string PrimarySortColumn { get => StringPool.ReadString(27165); }
            public string SecondarySortColumn { get => StringPool.ReadString(27182); }
            public IXLAVO.ORM.Criteria.AggregateExpression BuildFilter(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker)
            {
                // Filters on the pair of columns that ToReferenceStrategy sorts by, and sorts on
                // the pair that it filters by; the two strategies mirror each other.
                return IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.Equal(StringPool.ReadString(27195), tracker.EntityID.TypeName), IXLAVO.ORM.Filter.Equal(StringPool.ReadString(27208), tracker.EntityID.ID));
            }

            public string GetLinkedType(IXLAVO.Integriti.DbObjects.XRef xref)
            {
                return xref.TypeFrom;
            }

            public object GetLinkedId(IXLAVO.Integriti.DbObjects.XRef xref)
            {
                return xref.IdFrom;
            }

            public PermissionLink CreateUserLink(IXLAVO.Integriti.DbObjects.UserPermission userPermission)
            {
                // SrcID is the user, ParentID the permission's What, and the target the user,
                // matching what AddLink records in this direction so PermissionLinkComparer.Equals
                // can pair them.
                var link = new PermissionLink(userPermission.User.ID, userPermission.What.ID, new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(new IXLAVO.ORM.TypedIdentifier(typeof(IXLAVO.Integriti.DbObjects.User).Name, userPermission.User.ID), null, null));
                return link;
            }

            public PermissionLink CreateGroupLink(IXLAVO.Integriti.DbObjects.PermissionGroupPermission groupPermission)
            {
                var link = new PermissionLink(groupPermission.PermissionGroup.ID, groupPermission.What.ID, new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(new IXLAVO.ORM.TypedIdentifier(typeof(IXLAVO.Integriti.DbObjects.PermissionGroup).Name, groupPermission.PermissionGroup.ID), null, null));
                return link;
            }

            /// <summary>
            /// Pairs the found tracker, then each How step in order, with a predecessor, starting
            /// from the source key. AddLink takes the parent from the tracker's own How when it is
            /// not empty. For the found tracker that is its last step. A step with an empty How
            /// takes the passed predecessor.
            /// </summary>
            public void PropagateLinks(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker, IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker source)
            {
                AddLink(tracker, source);
                var previous = source;
                foreach (var step in tracker.How)
                {
                    AddLink(step, previous);
                    previous = step;
                }
            }

            private void AddLink(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker, IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker source)
            {
                // Only a tracker reached through this one property name creates a link. Its own
                // type picks the user or group list, and any other type adds nothing.
                if (tracker.EntityInfo == StringPool.ReadString(41236))
                {
                    IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker parent = null;
                    if (tracker.How.Count == 0)
                    {
                        parent = source;
                    }
                    else
                    {
                        parent = tracker.How[tracker.How.Count - 1];
                    }

                    if (tracker.EntityID.TypeName == typeof(IXLAVO.Integriti.DbObjects.User).Name)
                    {
                        userLinks.Add(new PermissionLink(tracker.EntityID.ID, parent.EntityID.ID, tracker));
                        return;
                    }

                    if (tracker.EntityID.TypeName == typeof(IXLAVO.Integriti.DbObjects.PermissionGroup).Name)
                    {
                        groupLinks.Add(new PermissionLink(tracker.EntityID.ID, parent.EntityID.ID, tracker));
                    }
                }
            }
        }

        /// <summary>
        /// Follows each row's To side. When a step goes through the checked property, the parent is
        /// the user or group and the tracker is what the permission names as What.
        /// </summary>
        private sealed class ToReferenceStrategy : IReferenceStrategy
        {
            private UserPermissionLinks userLinks;
            private GroupPermissionLinks groupLinks;
            public ToReferenceStrategy(UserPermissionLinks userLinks, GroupPermissionLinks groupLinks)
            {
                this.userLinks = userLinks;
                this.groupLinks = groupLinks;
            }

            public string PrimarySortColumn { get => StringPool.ReadString(27195); }
            public string SecondarySortColumn { get => StringPool.ReadString(27208); }
            public IXLAVO.ORM.Criteria.AggregateExpression BuildFilter(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker)
            {
                return IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.Equal(StringPool.ReadString(27165), tracker.EntityID.TypeName), IXLAVO.ORM.Filter.Equal(StringPool.ReadString(27182), tracker.EntityID.ID));
            }

            public string GetLinkedType(IXLAVO.Integriti.DbObjects.XRef xref)
            {
                return xref.TypeTo;
            }

            public object GetLinkedId(IXLAVO.Integriti.DbObjects.XRef xref)
            {
                return xref.IdTo;
            }

            public PermissionLink CreateUserLink(IXLAVO.Integriti.DbObjects.UserPermission userPermission)
            {
                var link = new PermissionLink(userPermission.User.ID, userPermission.What.ID, new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(new IXLAVO.ORM.TypedIdentifier(userPermission.What.GetType().Name, userPermission.What.ID), null, null));
                return link;
            }

            public PermissionLink CreateGroupLink(IXLAVO.Integriti.DbObjects.PermissionGroupPermission groupPermission)
            {
                var link = new PermissionLink(groupPermission.PermissionGroup.ID, groupPermission.What.ID, new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(new IXLAVO.ORM.TypedIdentifier(groupPermission.What.GetType().Name, groupPermission.What.ID), null, null));
                return link;
            }

            /// <summary>
            /// The found tracker is paired with its last path step, or with the source key when the
            /// path is empty. Then each How step in order is paired with the entry before it; the
            /// first step is paired with the found tracker.
            /// </summary>
            public void PropagateLinks(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker, IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker source)
            {
                IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker previous = null;
                if (tracker.How.Count == 0)
                {
                    previous = source;
                }
                else
                {
                    previous = tracker.How[tracker.How.Count - 1];
                }

                AddLink(tracker, previous);
                previous = tracker;
                foreach (var step in tracker.How)
                {
                    AddLink(step, previous);
                    previous = step;
                }
            }

            private void AddLink(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker, IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker parent)
            {
                // A link is recorded only when the parent is a User or PermissionGroup. SrcID is
                // that owner and ParentID the tracker's own ID, the same shape CreateUserLink and
                // CreateGroupLink build here.
                if (tracker.EntityInfo == StringPool.ReadString(41236))
                {
                    IXLAVO.ORM.TypedIdentifier ownerId = null;
                    ownerId = parent.EntityID;
                    if (ownerId.TypeName == typeof(IXLAVO.Integriti.DbObjects.User).Name)
                    {
                        userLinks.Add(new PermissionLink(ownerId.ID, tracker.EntityID.ID, tracker));
                        return;
                    }

                    if (ownerId.TypeName == typeof(IXLAVO.Integriti.DbObjects.PermissionGroup).Name)
                    {
                        groupLinks.Add(new PermissionLink(ownerId.ID, tracker.EntityID.ID, tracker));
                    }
                }
            }
        }

        /// <summary>
        /// Base list of collected links; Populate does nothing here and is overridden by the user
        /// and group lists.
        /// </summary>
        private class PermissionLinkList : System.Collections.Generic.List<PermissionLink>
        {
            public virtual void Populate(ReferenceCrawler crawler)
            {
            }
        }

        private sealed class UserPermissionLinks : PermissionLinkList
        {
            /// <summary>
            /// Loads the user permissions for every distinct user ID among the collected links,
            /// sorted by two columns. For each permission with a What, any When is attached to each
            /// matching link's target. The names of When, User and What are written into the
            /// crawl's trackers.
            /// </summary>
            public override void Populate(ReferenceCrawler crawler)
            {
                var context = new UserLinkContext();
                var sourceIds = new HashSet<object>();
                foreach (var link in this)
                {
                    sourceIds.Add(link.SrcID);
                }

                IList<UserPermission> permissions = null;
                if (sourceIds.Count == 0)
                {
                    // With no collected links no query is made.
                    return;
                }

                // One ID uses an Equal filter and several use AnyOf; both sort the same way.
                if (1 == sourceIds.Count)
                {
                    permissions = crawler.Session.CreateQuery<UserPermission>().Where(IXLAVO.ORM.Filter.Equal(StringPool.ReadString(31433), sourceIds.ToList()[0])).OrderBy(StringPool.ReadString(31433), IXLAVO.ORM.SortOrder.Ascending).OrderBy(StringPool.ReadString(41269), IXLAVO.ORM.SortOrder.Ascending).List();
                }
                else
                {
                    permissions = crawler.Session.CreateQuery<UserPermission>().Where(IXLAVO.ORM.Filter.AnyOf(StringPool.ReadString(31433), sourceIds.ToList())).OrderBy(StringPool.ReadString(31433), IXLAVO.ORM.SortOrder.Ascending).OrderBy(StringPool.ReadString(41269), IXLAVO.ORM.SortOrder.Ascending).List();
                }

                context.comparer = new PermissionLink.PermissionLinkComparer();
                foreach (var userPermission in permissions.Where(permission => permission.What != null))
                {
                    var closure = new UserLinkClosure();
                    closure.context = context;
                    closure.userPermission = userPermission;
                    // Without a When there is nothing to attach, but the User and What names are
                    // still written below.
                    if (closure.userPermission.When != null)
                    {
                        // Built by the current direction's strategy so it has the same shape as
                        // the links recorded during the crawl.
                        closure.sourceLink = crawler.ItemIdentifier.CreateUserLink(closure.userPermission);
                        // Every link in this list equal to sourceLink gets the When entity. The
                        // links hold the crawl's own tracker objects, so the returned rows show
                        // it.
                        ForEach(closure.AttachTargetEntity);
                        crawler.RemoveEntityReferences(closure.userPermission.When.GetType().Name, closure.userPermission.When.ID, closure.userPermission.When.Name);
                    }

                    crawler.RemoveEntityReferences(closure.userPermission.User.GetType().Name, closure.userPermission.User.ID, closure.userPermission.User.Name);
                    crawler.RemoveEntityReferences(closure.userPermission.What.GetType().Name, closure.userPermission.What.ID, closure.userPermission.What.Name);
                }
            }

            /// <summary>
            /// Holds one comparer per Populate call, shared by every closure.
            /// </summary>
            private sealed class UserLinkContext
            {
                public PermissionLink.PermissionLinkComparer comparer;
            }

            /// <summary>
            /// Carries one permission and its source link into AttachTargetEntity, which
            /// List.ForEach calls once per link.
            /// </summary>
            private sealed class UserLinkClosure
            {
                public UserPermission userPermission;
                public PermissionLink sourceLink;
                public UserLinkContext context;
                public void AttachTargetEntity(PermissionLink link)
                {
                    if (context.comparer.Equals(link, sourceLink))
                    {
                        link.TargetReference.AssociatedEntity = new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(new IXLAVO.ORM.TypedIdentifier(userPermission.When.GetType().Name, userPermission.When.ID), userPermission.When.Name, null);
                    }
                }
            }
        }

        private sealed class GroupPermissionLinks : PermissionLinkList
        {
            /// <summary>
            /// Same steps as the user list, over group permissions selected by group ID; the
            /// PermissionGroup name is written in place of the user name.
            /// </summary>
            public override void Populate(ReferenceCrawler crawler)
            {
                var context = new GroupLinkContext();
                var sourceIds = new HashSet<object>();
                foreach (var link in this)
                {
                    sourceIds.Add(link.SrcID);
                }

                IList<PermissionGroupPermission> permissions = null;
                if (sourceIds.Count == 0)
                {
                    return;
                }

                if (1 == sourceIds.Count)
                {
                    permissions = crawler.Session.CreateQuery<PermissionGroupPermission>().Where(IXLAVO.ORM.Filter.Equal(StringPool.ReadString(41278), sourceIds.ToList()[0])).OrderBy(StringPool.ReadString(41278), IXLAVO.ORM.SortOrder.Ascending).OrderBy(StringPool.ReadString(41269), IXLAVO.ORM.SortOrder.Ascending).List();
                }
                else
                {
                    permissions = crawler.Session.CreateQuery<PermissionGroupPermission>().Where(IXLAVO.ORM.Filter.AnyOf(StringPool.ReadString(41278), sourceIds.ToList())).OrderBy(StringPool.ReadString(41278), IXLAVO.ORM.SortOrder.Ascending).OrderBy(StringPool.ReadString(41269), IXLAVO.ORM.SortOrder.Ascending).List();
                }

                context.comparer = new PermissionLink.PermissionLinkComparer();
                foreach (var groupPermission in permissions.Where(permission => permission.What != null))
                {
                    var closure = new GroupLinkClosure();
                    closure.context = context;
                    closure.groupPermission = groupPermission;
                    if (closure.groupPermission.When != null)
                    {
                        closure.sourceLink = crawler.ItemIdentifier.CreateGroupLink(closure.groupPermission);
                        ForEach(closure.AttachTargetEntity);
                        crawler.RemoveEntityReferences(closure.groupPermission.When.GetType().Name, closure.groupPermission.When.ID, closure.groupPermission.When.Name);
                    }

                    crawler.RemoveEntityReferences(closure.groupPermission.PermissionGroup.GetType().Name, closure.groupPermission.PermissionGroup.ID, closure.groupPermission.PermissionGroup.Name);
                    crawler.RemoveEntityReferences(closure.groupPermission.What.GetType().Name, closure.groupPermission.What.ID, closure.groupPermission.What.Name);
                }
            }

            private sealed class GroupLinkContext
            {
                public PermissionLink.PermissionLinkComparer comparer;
            }

            private sealed class GroupLinkClosure
            {
                public PermissionGroupPermission groupPermission;
                public PermissionLink sourceLink;
                public GroupLinkContext context;
                public void AttachTargetEntity(PermissionLink link)
                {
                    if (context.comparer.Equals(link, sourceLink))
                    {
                        link.TargetReference.AssociatedEntity = new IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker(new IXLAVO.ORM.TypedIdentifier(groupPermission.When.GetType().Name, groupPermission.When.ID), groupPermission.When.Name, null);
                    }
                }
            }
        }

        /// <summary>
        /// Holds what differs between the two crawl directions. That covers which XRef columns
        /// select and sort rows for a tracker, and which side of a row is the next entity. It also
        /// covers how a loaded permission becomes a comparable link and how a found path records
        /// links.
        /// </summary>
        public interface IReferenceStrategy
        {
            IXLAVO.ORM.Criteria.AggregateExpression BuildFilter(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker);
            string PrimarySortColumn { get; }
            string SecondarySortColumn { get; }
            string GetLinkedType(IXLAVO.Integriti.DbObjects.XRef xref);
            object GetLinkedId(IXLAVO.Integriti.DbObjects.XRef xref);
            PermissionLink CreateUserLink(IXLAVO.Integriti.DbObjects.UserPermission userPermission);
            PermissionLink CreateGroupLink(IXLAVO.Integriti.DbObjects.PermissionGroupPermission groupPermission);
            void PropagateLinks(IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker tracker, IXLAVO.Integriti.SharedTypes.DTO.EntityReferenceTracker source);
        }
    }
}
