/*
 * Decides whether the current session context may access, view or site-view a permissionable
 * object, and builds the filter that limits view/review rows. Each check runs in the same order. A
 * missing session context or a non-permissionable type grants at once. Next come explicit
 * per-entity entries in aclEntities, where any None entry denies before any positive entry grants.
 * Last, the object's ACL ids are looked up, and the first filtered navigation entry that allows
 * the relevant kind of access grants. BuildViewFilter joins a permission-level filter with an
 * optional group filter and a TypeId filter built from accessible control module ids and
 * controller ACL ids.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace Singletons
{
    public partial class AclFilterBuilder
    {
        /// <summary>
        /// Entity types are narrowed to the concrete type encoded in the instance's natural key.
        /// Interface types are first tried against every derived type, granting on the first
        /// success. If none grants, checking continues with the interface type itself.
        /// </summary>
        public bool HasAccess(ISession session, Type typeToCheck, object instance)
        {
            if (SessionContext == null || !typeof (IPermissionableObject).IsAssignableFrom(typeToCheck))
            {
                return true;
            }

            if (typeof (Entity).IsAssignableFrom(typeToCheck))
            {
                // ResolveEntityType casts instance to long, so for Entity types the instance must
                // be a boxed long natural key.
                typeToCheck = ResolveEntityType(typeToCheck, instance);
            }
            else if (typeToCheck.IsInterface)
            {
                foreach (var type in ReflectionHelper.GetDerivedTypes(typeToCheck))
                {
                    if (HasAccess(session, type, instance))
                    {
                        return true;
                    }
                }
            }

            // A None entry outranks positive ones, so an instance carrying both kinds of entry is
            // denied.
            if (aclEntities.GetEntityAcl(typeToCheck, instance).Any(a => a.Permission == ViewReviewPermission.None))
            {//default to no permission if a blank acl exists
                return false;
            }
            if (aclEntities.GetEntityAcl(typeToCheck, instance).Any(a => a.Permission > ViewReviewPermission.None))
            {//has permission
                return true;
            }

            var aclIds = GetObjectAclIds(session, typeToCheck, instance);
            
            // An object with no ACL ids is treated as unrestricted.
            if (aclIds.Count == 0)
                return true;

            foreach (var id in aclIds)
            {
                if (navigationAccess.GetFilteredACLEntity(typeToCheck, id).AllowsAccess)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Follows the same steps as HasAccess but skips entity type resolution and interface
        /// expansion, and tests AllowsView instead of AllowsAccess.
        /// </summary>
        private bool HasViewAccess(ISession session, Type typeToCheck, object instance)
        {
            if (SessionContext == null)
                return true;

            if (!typeof (IPermissionableObject).IsAssignableFrom(typeToCheck))
                return true;

            if (aclEntities.GetEntityAcl(typeToCheck, instance).Any(a => a.Permission == ViewReviewPermission.None))
            {//default to no permission if a blank acl exists
                return false;
            }

            if (aclEntities.GetEntityAcl(typeToCheck, instance).Any(a => a.Permission > ViewReviewPermission.None))
            {//has permission
                return true;
            }

            var aclIds = GetObjectAclIds(session, typeToCheck, instance);

            if (aclIds.Count == 0)
                return true;

            foreach (var id in aclIds)
            {
                if (navigationAccess.GetFilteredACLEntity(typeToCheck, id).AllowsView)
                {
                    return true;
                }
            }

            return false;
        }

        private bool HasAccessToAll(ISession session, IEnumerable<TypedIdentifier> ids)
        {
            // All returns true for an empty sequence, so no ids means access. Each ID is passed as
            // the instance for its own type.
            return ids.All(a => HasAccess(session, a.Type, a.ID));
        }

        private bool HasSiteAccess(ISession session, Type typeToCheck, object instance)
        {
            if (SessionContext == null)
                return true;

            // SiteProperties is handled before the permissionable check, and its instance must be
            // a boxed int site id.
            if (typeToCheck == typeof (SiteProperties))
                return HasSiteView((int)instance);

            if (!typeof (IPermissionableObject).IsAssignableFrom(typeToCheck))
                return true;
            typeToCheck = ResolveEntityType(typeToCheck, instance);

            if (aclEntities.GetEntityAcl(typeToCheck, instance).Any(a=>a.Permission == ViewReviewPermission.None))
            {//default to no permission if a blank acl exists
                return false;
            }

            if (aclEntities.GetEntityAcl(typeToCheck, instance).Any(a => a.Permission > ViewReviewPermission.None))
            {//has permission
                return true;
            }

            // There is no empty-list shortcut here, so an object with no ACL ids ends in false,
            // unlike the other two checks.
            foreach (var id in GetObjectAclIds(session, typeToCheck, instance))
            {
                if (navigationAccess.GetFilteredACLEntity(typeToCheck, id).AllowsSiteView)
                {
                    return true;
                }
            }

            return false;
        }

        private Type ResolveEntityType(Type typeToCheck, object instance)
        {
            if (typeof(Entity).IsAssignableFrom(typeToCheck))
            {                
                // Reads the entity type from the natural key and maps it to its registered CLR
                // type; non-Entity types pass through unchanged.
                return EntityManager.GetEntityInfo(NaturalKey.GetEntityType((long)instance)).Type;
            }
            return typeToCheck;
        }

        private List<ObjectReference> GetDirectReferences(Type typeToCheck)
        {
            // Both reference lookups share CollectPermissionGroups and differ only in which cache
            // they use.
            return CollectPermissionGroups(typeToCheck, directCache);
        }

        private List<ObjectReference> GetInheritedReferences(Type typeToCheck)
        {
            return CollectPermissionGroups(typeToCheck, inheritedCache);
        }

        public FilterExpression BuildViewFilter()
        {
            if (SessionContext == null)
            {
                return null;
            }

            // A permission equal to the enum's default value means no restriction, so a filter
            // that is always true is returned.
            if (SessionContext.ViewReview.Permission == default(ViewReviewPermission))
            {//Allow system to see all
                return SqlExpression.True();
            }

            PropertyExpression permissionExpression = new PropertyExpression("Permission", SessionContext.ViewReview.PermissionLevel);
            PropertyExpression groupExpression = SessionContext.ViewReview.SpecifiedUserGroupId != null ? Filter.AnyOf("GroupId", SessionContext.ViewReview.SpecifiedUserGroupId) : null;
            // This can be null when no database session is available; the filter then has only the
            // permission and optional group terms.
            AggregateExpression whereInExpressions = BuildAggregateFilter();
            FilterExpression expression = permissionExpression;

            if (whereInExpressions != null)
            {
                // With both optional parts present, the result nests as And(And(permission,
                // typeFilter), group).
                expression = Filter.And(new FilterExpression[] { expression, whereInExpressions });
            }

            if (groupExpression != null)
            {
                expression = Filter.And(new FilterExpression[] { expression, groupExpression });
            }

            return expression;
        }

        private AggregateExpression BuildAggregateFilter()
        {
            ISession iSession;
            if (sessionProvider != null)
            {
                // The provider's session is preferred over the stored one and is disposed once the
                // expression has been built.
                using (iSession = sessionProvider.GetSession())
                {
                    return BuildAggregateFilter(iSession);
                }
            }
            else if (session != null)
            {
                return BuildAggregateFilter(session);
            }
            else
            {
                Log.Write(LogLevel.Warning, "Foundation ViewReview Manager was unable to get read access to the db, this may indicate an error in startup");
                return null;
            }
        }

        private AggregateExpression BuildAggregateFilter(ISession session)
        {

            var cusIds = GetAccessibleIds(session, typeof (ControlModule));
            var fsModIds = GetControllerAclIds(session);
            // Rows with a null or zero TypeId always pass the type filter.
            var WhereInPermissions = Filter.Or(new FilterExpression[]
            {
                Filter.IsNull("TypeId"), Filter.Equal("TypeId", 0)
            });

            if (!cusIds.Any() && !fsModIds.Any())
            {
                return WhereInPermissions;
            }

            var WhereInIds = new List<int>();

            if (cusIds.Any())
            {
                // Control module ids are narrowed to int so they can share one list with the
                // controller ACL ids.
                WhereInIds.AddRange(cusIds.Select(a => (int)a).ToList());                
            }

            if (fsModIds.Any())
            {
                WhereInIds.AddRange(fsModIds);                
            }

            // For example, control module ids {5} and controller ids {7} give TypeId null OR
            // TypeId = 0 OR TypeId in {5, 7}.
            return Filter.Or(new FilterExpression[]
            {
                WhereInPermissions
                , Filter.AnyOf("TypeId", WhereInIds)
            });
        }

        /// <summary>
        /// Collects ids only for registered Entity types. It gathers ids found through cached
        /// direct permission groups, then adds aclEntities keys of the same entity type that hold a
        /// positive entry. An id found both ways appears twice.
        /// </summary>
        public List<long> GetAccessibleIds(ISession session, Type typeToCheck)
        {
            var ids = new List<long>();
            EntityType entityType = EntityManager.GetEntityType(typeToCheck);

            // Unregistered or non-Entity types yield an empty list rather than null.
            if (entityType == default(EntityType))
            {
                return ids;
            }

            if (!typeof (Entity).IsAssignableFrom(typeToCheck))
            {
                return ids;
            }

            if (directCache.ContainsKey(typeToCheck))
            {
                List<int> groupIds = directCache[typeToCheck];
                // Queries the type for rows whose group property, named by a resource string,
                // matches any cached group id, then projects a second resource-string property and
                // casts each value to long.
                ids = session.CreateQuery(typeToCheck, Filter.AnyOf(ResourceStrings.FromMilliseconds(11955), groupIds), null)
                    .Project(new string[] { ResourceStrings.FromMilliseconds(3385) })
                    .Cast<long>()
                    .ToList();
            }

            foreach (var entry in aclEntities)
            {
                if (NaturalKey.GetEntityType(entry.Key) == entityType)
                {
                    // Only a positive entry is required here, so a key that also has a None entry
                    // is still listed, even though HasAccess would deny it.
                    if (entry.Value.Find(a => a.Permission > ViewReviewPermission.None) != null)
                    {
                        ids.Add(entry.Key);
                    }
                }
            }

            return ids;
        }
    }
}
