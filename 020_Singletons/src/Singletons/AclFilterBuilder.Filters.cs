/*
 * Builds ORM filter expressions that limit query results by access-control list ids for the
 * current user. It also has helpers that collect ACL ids for controllers or for one object, and
 * that group permission ids by type. BuildFilter picks a permission type, which an attribute can
 * swap. It then returns one of three things: the caller's filter unchanged, that filter plus a
 * view filter for Review types, or that filter plus an ACL filter. The ACL filter is built from
 * direct references, inherited references for entities, and ACLEntity subqueries on the current
 * user's id. The helpers read the directCache and aclSites state and DelegateCache's static
 * delegates, which are created on first use.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Singletons {
    public partial class AclFilterBuilder {
        /// <summary>
        /// Walks the ControllerType values and maps each to an object type. For each type held in
        /// directCache, it queries that type limited to the cached ids and projects one column. Ids
        /// from all types are appended in order and duplicates are kept, so the result is empty
        /// when no type is cached.
        /// </summary>
        public System.Collections.Generic.List<int> GetControllerAclIds(IXLAVO.ORM.ISession session) {
            System.Collections.Generic.List<int> aclIds = new System.Collections.Generic.List<int>();
            foreach (object value in Enum.GetValues(typeof(IXLAVO.Integriti.DbObjects.ControllerType))) {
                if (!(value is IXLAVO.Integriti.DbObjects.ControllerType)) {
                    continue;
                }
                IXLAVO.Integriti.DbObjects.ControllerType controllerType = (IXLAVO.Integriti.DbObjects.ControllerType)value;
                // These two values are skipped before the object-type lookup, so they never reach
                // the cache check.
                if (controllerType == IXLAVO.Integriti.DbObjects.ControllerType.None || controllerType == IXLAVO.Integriti.DbObjects.ControllerType.UnknownThirdPartyController) {
                    continue;
                }
                System.Type objectType = Holder0703.GetObjectType(controllerType);
                if (SingletonHolder0509.Contains(directCache, objectType)) {
                    System.Collections.Generic.List<int> cachedIds = SingletonHolder10213.Get(directCache, objectType);
                    IXLAVO.ORM.IQuery query = SingletonHolder1003.CreateQuery(session, objectType, MarkerFf.In(ResourceStrings.FromMilliseconds(11955), cachedIds), null);
                    // Enumerable.Cast<int> throws InvalidCastException if a projected value is not
                    // a boxed int.
                    aclIds.AddRange(System.Linq.Enumerable.Cast<int>(InstanceHolder11512.Select(query, new string[]{ResourceStrings.FromMilliseconds(3385)})));
                }
            }
            return aclIds;
        }
        /// <summary>
        /// Entities must be passed a boxed long as objectId, because any other boxed type makes the
        /// unbox throw. They yield an optional primary id followed by one id per keyword reference.
        /// Permissionable types yield at most one positive id, read through their key column. Any
        /// other type gives an empty list.
        /// </summary>
        private System.Collections.Generic.List<int> GetObjectAclIds(IXLAVO.ORM.ISession session, System.Type objectType, object objectId) {
            System.Collections.Generic.List<int> aclIds = new System.Collections.Generic.List<int>();
            if (StateHolder071.IsAssignable(typeof(IXLAVO.Integriti.DbObjects.Entity), objectType)) {
                long entityId = (long)objectId;
                // The as int? cast gives null when the scalar is null or not an int, and in that
                // case nothing is added.
                int? primaryAclId = Holder1063.ExecuteScalar(session, ResourceStrings.FromMilliseconds(27526), new object[]{entityId}) as int?;
                System.Collections.IList keywordAclIds = InstanceHolder1254.List(InstanceHolder0039.Where(session.CreateQuery<IXLAVO.Integriti.DbObjects.KeywordEntityReference>(), LiftHolder16.Equal(ResourceStrings.FromMilliseconds(27846), entityId)), new string[]{ResourceStrings.FromMilliseconds(27863)});
                if (primaryAclId.HasValue) {
                    aclIds.Add(primaryAclId.Value);
                }
                // Each list element is unboxed to int, so a null or non-int element throws.
                foreach (int keywordAclId in keywordAclIds) {
                    aclIds.Add(keywordAclId);
                }
            } else if (StateHolder071.IsAssignable(typeof(IXLAVO.Integriti.DbObjects.IPermissionableObject), objectType)) {
                IXLAVO.ORM.Engine.ORMTypeInfo typeInfo = SharedHolder47.GetTypeInfo(objectType);
                // OfType drops nulls and non-int values, and FirstOrDefault returns 0 when no row
                // matches, so only a positive value passes the check below.
                int aclId = System.Linq.Enumerable.FirstOrDefault<int>(System.Linq.Enumerable.OfType<int>(InstanceHolder11512.Select(SingletonHolder092.Where(SingletonHolder383.CreateQuery(session, objectType), LiftHolder16.Equal(ServiceHolder028.GetName(SingletonHolder0711.GetKeyColumn(typeInfo)), objectId)), new string[]{ResourceStrings.FromMilliseconds(11955)})));
                if (aclId > 0) {
                    aclIds.Add(aclId);
                }
            }
            return aclIds;
        }
        /// <summary>
        /// Navigation groups get a single reference whose ids come from the allowed sites. Other
        /// types get one reference per distinct id set fetched from lookup, and each related type
        /// either joins the reference that matcher.MatchesIds accepts or starts a new one. A type
        /// that has no entry in lookup adds nothing.
        /// </summary>
        private System.Collections.Generic.List<ObjectReference> CollectPermissionGroups(System.Type type, PermissionLookup lookup) {
            IdSequenceMatcher matcher = new IdSequenceMatcher();
            System.Collections.Generic.List<ObjectReference> references;
            ObjectReference siteReference;
            if (StateHolder071.IsAssignable(typeof(IXLAVO.Integriti.DbObjects.NavigationGroup), type)) {
                // The filter and projection delegates are stored in DelegateCache's static fields
                // on the first call and reused after that.
                siteReference = new ObjectReference(type, System.Linq.Enumerable.ToList<int>(System.Linq.Enumerable.Select<IXLAVO.Integriti.DbObjects.Permissions.ACLSite, int>(System.Linq.Enumerable.Where<IXLAVO.Integriti.DbObjects.Permissions.ACLSite>(aclSites.Values, DelegateCache.SiteIsValid ?? (DelegateCache.SiteIsValid = new Func<IXLAVO.Integriti.DbObjects.Permissions.ACLSite, bool>(DelegateCache.Instance.SiteIsAllowed))), DelegateCache.SiteSortKey ?? (DelegateCache.SiteSortKey = new Func<IXLAVO.Integriti.DbObjects.Permissions.ACLSite, int>(DelegateCache.Instance.GetSiteSortKey)))));
                // The arguments here are swapped compared with the other IsAssignable calls. This
                // tests the keyword type against type, so it adds only the keyword types that type
                // can hold.
                if (StateHolder071.IsAssignable(type, typeof(IXLAVO.Integriti.DbObjects.SiteKeyword))) {
                    UnitConverter.Add(InstanceHolder0166.GetTypes(siteReference), typeof(IXLAVO.Integriti.DbObjects.SiteKeyword));
                }
                if (StateHolder071.IsAssignable(type, typeof(IXLAVO.Integriti.DbObjects.LabelKeyword))) {
                    UnitConverter.Add(InstanceHolder0166.GetTypes(siteReference), typeof(IXLAVO.Integriti.DbObjects.LabelKeyword));
                }
                if (StateHolder071.IsAssignable(type, typeof(IXLAVO.Integriti.DbObjects.Partition))) {
                    UnitConverter.Add(InstanceHolder0166.GetTypes(siteReference), typeof(IXLAVO.Integriti.DbObjects.Partition));
                }
                System.Collections.Generic.List<ObjectReference> siteReferences = new System.Collections.Generic.List<ObjectReference>();
                siteReferences.Add(siteReference);
                return siteReferences;
            }
            references = new System.Collections.Generic.List<ObjectReference>();
            // TryGet overwrites matcher.ExpectedIds through ref on each call. The predicate bound
            // to matcher therefore sees the ids fetched most recently.
            if (SingletonHolder374.TryGet(lookup, type, ref matcher.ExpectedIds)) {
                references.Add(new ObjectReference(type, matcher.ExpectedIds));
            }
            foreach (System.Type relatedType in Holder098.GetRelatedTypes(type)) {
                if (SingletonHolder374.TryGet(lookup, relatedType, ref matcher.ExpectedIds)) {
                    // The predicate is created once and cached on matcher, so later iterations
                    // reuse it.
                    ObjectReference existing = references.Find(matcher.Matcher ?? (matcher.Matcher = new Predicate<ObjectReference>(matcher.MatchesIds)));
                    if (existing != null) {
                        UnitConverter.Add(InstanceHolder0166.GetTypes(existing), relatedType);
                    } else {
                        references.Add(new ObjectReference(relatedType, matcher.ExpectedIds));
                    }
                }
            }
            return references;
        }
        public IXLAVO.ORM.Criteria.FilterExpression BuildFilter(System.Type type, IXLAVO.ORM.Criteria.FilterExpression filter) {
            // Without a current user no restriction is added, and the caller's filter is returned
            // as is.
            if (InstanceHolder0334.GetCurrentUser(this) == null) {
                return filter;
            }
            System.Type permissionType = type;
            // Inherited attributes count too. An attribute with no alternate type leaves
            // permissionType as type.
            IXLAVO.Integriti.DbObjects.AlternatePermissionTypeAttribute alternate = type.GetCustomAttribute<IXLAVO.Integriti.DbObjects.AlternatePermissionTypeAttribute>(true);
            if (alternate != null) {
                if (InstanceHolder0727.GetAlternateType(alternate) != null) {
                    permissionType = InstanceHolder0727.GetAlternateType(alternate);
                }
            }
            if (StateHolder071.IsAssignable(typeof(IXLAVO.Integriti.DbObjects.Review), permissionType)) {
                // Review types skip the ACL logic and add the view filter instead.
                return InstanceHolder68.CombineAll(new IXLAVO.ORM.Criteria.FilterExpression[]{filter, BuildViewFilter()});
            }
            // A type that is neither permissionable nor a navigation group is left unrestricted.
            if (!StateHolder071.IsAssignable(typeof(IXLAVO.Integriti.DbObjects.IPermissionableObject), permissionType)) {
                if (!StateHolder071.IsAssignable(typeof(IXLAVO.Integriti.DbObjects.NavigationGroup), permissionType)) {
                    return filter;
                }
            }
            System.Collections.Generic.List<ObjectReference> directReferences = GetDirectReferences(permissionType);
            System.Collections.Generic.List<IXLAVO.ORM.Criteria.FilterExpression> filters = new System.Collections.Generic.List<IXLAVO.ORM.Criteria.FilterExpression>();
            IXLAVO.ORM.Criteria.FilterExpression fullControlFilter, aclFilter;
            // Each direct reference becomes a type filter combined with an id-in test. Navigation
            // groups match their ids on a different column than permissionable types. With no
            // direct references, StateHolder055.Create() takes the place of the list.
            if (directReferences.Count > 0) {
                foreach (ObjectReference reference in directReferences) {
                    if (StateHolder071.IsAssignable(typeof(IXLAVO.Integriti.DbObjects.NavigationGroup), permissionType)) {
                        filters.Add(InstanceHolder98.Combine(TokenHolder040.TypeFilter(InstanceHolder0166.GetTypes(reference)), MarkerFf.In(ResourceStrings.FromMilliseconds(3385), DualHolder125.GetIds(reference))));
                    } else {
                        filters.Add(InstanceHolder98.Combine(TokenHolder040.TypeFilter(InstanceHolder0166.GetTypes(reference)), MarkerFf.In(ResourceStrings.FromMilliseconds(11955), DualHolder125.GetIds(reference))));
                    }
                }
            } else {
                filters.Add(StateHolder055.Create());
            }
            fullControlFilter = null;
            // Entities also accept matches through inherited references and through an ACLEntity
            // subquery on the current user. The two subqueries differ only in their first boolean:
            // the false one joins the alternatives, and the true one becomes fullControlFilter.
            if (StateHolder071.IsAssignable(typeof(IXLAVO.Integriti.DbObjects.Entity), permissionType)) {
                foreach (ObjectReference reference in GetInheritedReferences(permissionType)) {
                    filters.Add(InstanceHolder98.Combine(TokenHolder040.TypeFilter(InstanceHolder0166.GetTypes(reference)), InstanceHolder0963.Create(ResourceStrings.FromMilliseconds(27898), DualHolder125.GetIds(reference))));
                }
                filters.Add(Singleton096.Create(ResourceStrings.FromMilliseconds(3385), InstanceHolder13510.Subquery(InstanceHolder0305.Select(typeof(IXLAVO.Integriti.DbObjects.Permissions.ACLEntity), new string[]{ResourceStrings.FromMilliseconds(27915)}), InstanceHolder68.CombineAll(new IXLAVO.ORM.Criteria.FilterExpression[]{LiftHolder16.Equal(ResourceStrings.FromMilliseconds(27928), false), LiftHolder16.Equal(ResourceStrings.FromMilliseconds(27937), true), LiftHolder16.Equal(ResourceStrings.FromMilliseconds(27946), SingletonHolder10115.GetId(InstanceHolder0334.GetCurrentUser(this)))}))));
                fullControlFilter = SubqueryFilterHolder.Create(ResourceStrings.FromMilliseconds(3385), InstanceHolder13510.Subquery(InstanceHolder0305.Select(typeof(IXLAVO.Integriti.DbObjects.Permissions.ACLEntity), new string[]{ResourceStrings.FromMilliseconds(27915)}), InstanceHolder68.CombineAll(new IXLAVO.ORM.Criteria.FilterExpression[]{LiftHolder16.Equal(ResourceStrings.FromMilliseconds(27928), true), LiftHolder16.Equal(ResourceStrings.FromMilliseconds(27937), true), LiftHolder16.Equal(ResourceStrings.FromMilliseconds(27946), SingletonHolder10115.GetId(InstanceHolder0334.GetCurrentUser(this)))})));
            }
            if (filters.Count == 0) {
                aclFilter = fullControlFilter;
            } else {
                // The alternatives are combined as any-of and then combined with
                // fullControlFilter, which is still null for non-entity types.
                aclFilter = InstanceHolder98.Combine(fullControlFilter, DefaultInstanceHolderM.CombineAny(filters));
            }
            // The caller's filter and the ACL filter are combined, so a result has to satisfy
            // both.
            return InstanceHolder98.Combine(filter, aclFilter);
        }
    }
}
