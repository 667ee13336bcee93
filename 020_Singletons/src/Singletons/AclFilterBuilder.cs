using System;
using System.Collections.Generic;

using System.Linq;

namespace Singletons
{
    using System;
    using System.Collections.Concurrent;
    using System.Reflection;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Permissions;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;

    /// <summary>
    /// Caching object for operator's ACLs
    /// </summary>
    public partial class AclFilterBuilder : ActionCommands.OperatorPermissionSet
    {
        private readonly ISessionProvider sessionProvider;

        private readonly ISession session;

        private Operator currentOperator = null;

        private NavigationAccessMap navigationAccess;

        /// <summary>
        /// Type of current cached permissions
        /// </summary>
        public OperatorType OperatorType { get; private set; }

        private AclEntityIndex aclEntities = new AclEntityIndex();

        private PermissionLookup directCache = new PermissionLookup();

        private PermissionLookup inheritedCache = new PermissionLookup();

        private Dictionary<int, ACLSite> aclSites = new Dictionary<int, ACLSite>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AclFilterBuilder" /> class.
        /// </summary>
        /// <param name="sessionProvider">Session provider</param>
        public AclFilterBuilder(ISessionProvider sessionProvider)
        {
            this.sessionProvider = sessionProvider;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AclFilterBuilder" /> class.
        /// </summary>
        /// <param name="session">Reference to SQL connection</param>
        public AclFilterBuilder(ISession session)
        {
            this.session = session;
        }

        private static int refreshCount = 0;

        private static DateTimeOffset lastRefreshed = DateTimeOffset.MinValue;

        private static readonly ConcurrentDictionary<long, int> aclIdCache = CreateCache();

        /// <summary>
        /// Generate all ACLs and cache this objects cache
        /// </summary>
        /// <param name="unitOfWork">db session</param>
        /// <param name="op">Operator to generate cache</param>
        public void LoadForOperator(ISession unitOfWork, Operator op)
        {
            currentOperator = op;

            this.OperatorType = this.currentOperator?.GetResolvedOperatorType();

            // With no operator the old caches are left as they are; every check returns early on a
            // null operator, so they are not read.
            if (this.currentOperator == null)
                return;

            // ToDictionary throws ArgumentException if the operator has two ACL sites with the
            // same SiteID.
            this.aclSites = this.currentOperator.ACLSites.ToDictionary(key => key.SiteID, element => element);

            List<NavigationGroup> siteKeywords = unitOfWork.CreateQuery<NavigationGroup>().ToList();
            // Only the first SiteKeyword found is treated as the keyword; any others are handled
            // like ordinary groups below.
            SiteKeyword keyword = siteKeywords.Where(x => x is SiteKeyword).FirstOrDefault() as SiteKeyword;
            if (keyword != null)
            {
                // The keyword's entry is built only when the operator has none for it; an existing
                // entry is kept and just flagged as the keyword.
                if (!this.aclSites.ContainsKey(keyword.ID))
                {
                    this.aclSites.Add(keyword.ID, keyword.GetSiteACL(op));
                }
                this.aclSites[keyword.ID].IsKeyword = true;
            }

            // Each group without its own entry inherits one from its nearest ancestor, so after
            // this loop every loaded group ID has an entry in aclSites.
            foreach (NavigationGroup group in siteKeywords)
            {
                ACLSite parentACL;
                if (!this.aclSites.TryGetValue(group.ID, out parentACL))
                {
                    NavigationGroup parent = group;
                    // Walk up the SiteKeyword chain until an ancestor with an entry is found;
                    // parentACL then holds that ancestor's entry, or stays unset if the chain runs
                    // out.
                    while (parent != null && (!this.aclSites.TryGetValue(parent.ID, out parentACL)))
                    {
                        parent = parent.SiteKeyword;
                    }

                    if(parent == null)
                    {
                        // No ancestor of this group has an entry, so it falls back to the entry
                        // keyed 1; LoadForOperator throws KeyNotFoundException if the operator's
                        // ACL sites lack it.
                        parentACL = this.aclSites[1];
                    }
                    // The parent's entry is cloned, not shared, so changing this group's copy
                    // leaves the ancestor's rights untouched.
                    ACLSite siteACL = (ACLSite)parentACL.Clone();
                    siteACL.SetParentACL(group);
                    // A copy taken from the site with ID 1 is flagged for deletion, so it can be
                    // told apart from entries inherited from a real ancestor.
                    if (parentACL.Site.ID == 1)
                    {
                        siteACL.DeleteRecord = true;
                    }

                    this.aclSites.Add(group.ID, siteACL);
                }
            }

            // BuildLookups reads navigationAccess, so the map must be assigned before it runs.
            this.navigationAccess = new NavigationAccessMap(siteKeywords, this.currentOperator);
            BuildAclEntries();
            BuildLookups();
        }

        void BuildAclEntries()
        {
            // Built into a local and swapped in at the end, so readers never see a half-filled
            // index.
            AclEntityIndex aclEntities = new AclEntityIndex();

            List<ACLEntity> lookupACLEntity = this.currentOperator.ACLEntities;

            // Only entries with no DepartmentID are indexed; department-scoped entries play no
            // part in these checks.
            foreach (ACLEntity entity in lookupACLEntity.Where(e => e.DepartmentID == null))
            {
                aclEntities.AddTypeHandle(entity.EntityDefinitionType.FullName, entity);
            }

            this.aclEntities = aclEntities;
        }

        /// <summary>
        /// Builds the right lookups from the permissionable types of the navigation access map
        /// </summary>
        void BuildLookups()
        {
            PermissionLookup directCache = new PermissionLookup();
            PermissionLookup inheritedCache = new PermissionLookup();

            using (IEnumerator<IPermissionable> permissionableTypes = this.navigationAccess.PermissionableTypes.GetEnumerator())
            {
                while (permissionableTypes.MoveNext())
                {
                    IPermissionable elementClass = permissionableTypes.Current;

                    // Concrete types without a ClassMappingAttribute are skipped; abstract types
                    // are always kept so their rights can cover derived types.
                    if (!elementClass.RightType.IsAbstract)
                    {
                        if (!elementClass.RightType.IsDefined(typeof(ClassMappingAttribute), false))
                        {
                            continue;
                        }
                    }

                    PermissionLookup rightTypeACLs = null;

                    // Document and SiteKeyword rights go to the direct lookup and Patrol rights to
                    // the inherited one. Any other Kind leaves rightTypeACLs null, and an allowed
                    // right of that kind throws NullReferenceException.
                    switch(elementClass.Kind)
                    {
                        case IXLAVO.Integriti.DbObjects.NavigationGroup.Types.Document:
                            {
                                rightTypeACLs = directCache;
                                break;
                            }
                        case IXLAVO.Integriti.DbObjects.NavigationGroup.Types.Patrol:
                            {
                                rightTypeACLs = inheritedCache;
                                break;
                            }
                        case IXLAVO.Integriti.DbObjects.NavigationGroup.Types.SiteKeyword:
                            {
                                rightTypeACLs = directCache;
                                break;
                            }
                    }

                    if (elementClass.Access.Allowed)
                    {
                        rightTypeACLs.AddRightType(elementClass.RightType, elementClass.Right);
                    }
                }
            }

            // Both lookups are replaced together only after the loop finishes, so the two always
            // come from the same load.
            this.directCache = directCache;
            this.inheritedCache = inheritedCache;
        }


        /// <summary> 
        /// Check if you have a feature permission
        /// </summary>
        /// <param name="permissionCheck">permission to check</param>
        /// <returns>if you have right</returns>
        public bool HasFeaturePermission(Predicate<FeaturePermissions> permissionCheck)
        {
            // no current operator, access is not restricted
            if (this.currentOperator == null)
            {
                return true;
            }

            return permissionCheck(this.currentOperator.FeaturePermissions);
        }

        /// <summary>
        /// The feature permissions of the cached operator's resolved type; none before a load or
        /// without an operator type.
        /// </summary>
        public override IEnumerator<FeaturePermissions> GetEnumerator()
        {
            if (this.OperatorType?.FeaturePermissions != null)
            {
                yield return this.OperatorType.FeaturePermissions;
            }
        }

        /// <summary> 
        /// Check if you have right at site, no permissions returns false 
        /// </summary>
        /// <param name="siteId">id of site</param>
        /// <returns>if you have right</returns>
        public bool HasSiteView(int siteId)
        {
            // no current operator, access is not restricted
            if (this.currentOperator == null)
            {
                return true;
            }

            // A site with no entry means no right, so false is returned rather than throwing.
            if (aclSites.TryGetValue(siteId, out _))
            {
                if (this.aclSites[siteId].SiteView)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary> 
        /// Check if you have right at site, no permissions returns false 
        /// </summary>
        /// <param name="siteId">id of site</param>
        /// <returns>if you have right</returns>
        public bool HasSiteEdit(int siteId)
        {
            // no current operator, access is not restricted
            if (this.currentOperator == null)
            {
                return true;
            }

            if (aclSites.TryGetValue(siteId, out _))
            {
                if (this.aclSites[siteId].SiteEdit)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary> 
        /// Check if you have right at site, no permissions returns false 
        /// </summary>
        /// <param name="siteId">id of site</param>
        /// <returns>if you have right</returns>
        public bool HasSiteManage(int siteId)
        {
            // no current operator, access is not restricted
            if (this.currentOperator == null)
            {
                return true;
            }

            if (aclSites.TryGetValue(siteId, out _))
            {
                // Manage needs both SiteDelete and SiteArm; either one alone gives false.
                if (this.aclSites[siteId].SiteDelete)
                {
                    if (this.aclSites[siteId].SiteArm)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        
        /// <summary> 
        /// Check if you have right at site, no permissions returns false 
        /// </summary>
        /// <param name="siteId">id of site</param>
        /// <returns>if you have right</returns>
        public bool HasSiteAccess(int siteId)
        {
            // no current operator, access is not restricted
            if (this.currentOperator == null)
            {
                return true;
            }
            
            if (aclSites.TryGetValue(siteId, out _))
            {
                if (this.aclSites[siteId].SiteAccess)
                {
                    return true;
                }
            }

            return false; 
        }

        /// <summary> 
        /// Check if you have right at entity and site, no permissions returns false 
        /// </summary>
        /// <param name="siteId">id of site</param>
        /// <param name="permissable">type to check</param>
        /// <param name="permissableObjext">object to check</param>
        /// <returns>if you have right</returns>
        public bool HasEntityPermission(int siteId, Type permissable, object permissableObjext)
        {
            // Types that do not implement IPermissionableObject are never restricted.
            if (this.currentOperator == null || !typeof(IPermissionableObject).IsAssignableFrom(permissable))
            {
                return true;
            }

            // Any enabled entity entry for this object denies access, whatever the type-level
            // right says.
            if (this.aclEntities.GetEntityAcl(permissable, permissableObjext).Any(entry => entry.Enabled))
            {
                return false;
            }

            // Only a right granted directly counts here; the deep check below also accepts
            // inherited rights.
            return this.navigationAccess.GetRight(permissable, siteId).DirectlyAllowed;
        }

        /// <summary> 
        /// Check if you have right at entity and site, no permissions returns false 
        /// </summary>
        /// <param name="siteId">id of site</param>
        /// <param name="permissable">type to check</param>
        /// <param name="permissableObjext">object to check</param>
        /// <returns>if you have right</returns>
        public bool HasEntityPermissionDeep(int siteId, Type permissable, object permissableObjext)
        {
            // no current operator, access is not restricted
            if (this.currentOperator == null)
            {
                return true;
            }

            // recurse if object type
            if (typeof(Entity).IsAssignableFrom(permissable))
            {
                // Entity types are first narrowed to the object's actual type, so its ACL entries
                // are the ones looked up.
                permissable = ResolveEntityType(permissable, permissableObjext);
            }
            else if (permissable.IsAbstract)
            {
                // if abstract type, recurse for all derived
                foreach (Type derivativeType in EntityAPI.GetEntityDerivatives(permissable))
                {
                    // An abstract type is allowed as soon as any derived type is allowed; if none
                    // is, the checks below still run on the abstract type itself.
                    if (HasEntityPermissionDeep(siteId, derivativeType, permissableObjext))
                    {
                        return true;
                    }
                }
            }

            // An enabled entry that is active denies access; an enabled entry that is inactive
            // grants it. Denial is checked first, so it wins when both exist.
            if (this.aclEntities.GetEntityAcl(permissable, permissableObjext).Any(entry => entry.Active && entry.Enabled))
            {
                return false;
            }

            if (this.aclEntities.GetEntityAcl(permissable, permissableObjext).Any(entry => !entry.Active && entry.Enabled))
            {
                return true;
            }

            // else check by right type
            return this.navigationAccess.GetRight(permissable, siteId).Allowed;
        }
    }
}
