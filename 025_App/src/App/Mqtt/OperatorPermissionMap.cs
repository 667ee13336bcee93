using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Mqtt
{
    /// <summary>
    /// Precomputes an operator's view, edit, create and delete rights for every navigation group
    /// and every entity type named anywhere in the operator's ACL.
    /// </summary>
    public class OperatorPermissionMap
    {
        #region Members

        //NavigationGroups indexed by ID
        private Dictionary<int, NavigationGroup> m_navGroups;

        //ACL entries for each navgroup/entityType combination.
        private Dictionary<Tuple<int, Type>, ACLEntityType> m_navGroupACLTypeEntityMap = new Dictionary<Tuple<int, Type>, ACLEntityType>();
        private Dictionary<Tuple<int, Type>, GroupPermissionEntry> m_permissions = new Dictionary<Tuple<int, Type>, GroupPermissionEntry>();
        private HashSet<Type> m_types = new HashSet<Type>();
        #endregion

        #region Construction
        /// <summary>
        /// Rebuild the Permission model using the specified data.
        /// </summary>
        /// <param name="navGroups">All NavigationGroups.</param>
        /// <param name="operatorType">an OperatorType containing the Operator's ACL.</param>
        public OperatorPermissionMap(IEnumerable<NavigationGroup> navGroups, OperatorType operatorType)
        {
            //Store the NavGroups by ID.
            m_navGroups = navGroups.ToDictionary(group => group.ID);

            //Explode all ACL tuples into a dictionary keyed by NavGroup, Type.
            foreach (ACLSite site in operatorType.SiteACL)
            {
                foreach (ACLEntityType entityType in site.ValidTypePermissions)
                {
                    Type t = entityType.Type;

                    m_types.Add(t);

                    // Add throws if the same group and type appear twice across the ACL sites.
                    m_navGroupACLTypeEntityMap.Add(new Tuple<int, Type>(site.Group.ID, t), entityType);
                }
            }

            //Recalculate the navgroup permissions map
            RebuildPermissionMap();
        }
        #endregion

        #region Interface
        /// <summary>
        /// Get all valid NavGroup/Type permissions.
        /// </summary>
        public IEnumerable<GroupPermissionEntry> Permissions
        {
            get { return m_permissions.Values; }
        }

        /// <summary>
        /// Recalculate the permissions that would be assigned to any entity with the given ID and type.
        /// This can be invoked after modifying the NavigationGroup map while keeping fairly static identity.
        /// </summary>
        public void RebuildPermissionMap()
        {
            //Clear the navgroup/type permission map.
            m_permissions.Clear();

            //Foreach navgroup and for each type in the collection, calculate a combined permission and assign that to the navgroup combination.
            foreach (NavigationGroup group in m_navGroups.Values)
            {
                foreach(Type t in m_types)
                {
                    int navID = group.ID;
                    // Every group gets an entry for every known type, even where it has no ACL
                    // entry of its own. The value then comes only from its ancestors.
                    m_permissions.Add(new Tuple<int, Type>(navID, t), GetEquipmentPermissions(navID, t));
                }
            }
        }

        public ICrudPermissions GetPermissions(Type t, int navigationID)
        {
            Tuple<int, Type> key = new Tuple<int, Type>(navigationID, t);
            GroupPermissionEntry permissions;
            if (!m_permissions.TryGetValue(key, out permissions))
            {
                // Unknown group or type pairs get a set with all four rights false.
                return new PermissionSet();
            }
            return permissions.Permissions;
        }
            
        #endregion

        #region Utilility
        /// <summary>
        /// Each right takes its value from the nearest group, walking upward, whose ACL says Allow
        /// or Deny. Unspecified defers to the parent. A right that no ancestor specifies stays
        /// false. For example, Edit unspecified on the group, Deny on its parent and Allow on the
        /// grandparent gives Edit false.
        /// </summary>
        private GroupPermissionEntry GetEquipmentPermissions(int navID, Type t)
        {
            //Re-query NavGroupType and ACLEntityType from the collections using their keys.
            //The keys may have been modified.
            ACLEntityType entityType = GetACLEntityTypeFromNavigationGroup(navID, t);
            // navID must be a key of m_navGroups, or this indexer throws.
            NavigationGroup group = m_navGroups[navID];
            
            PermissionSet permissions = new PermissionSet(); //Stage 1

            //Walk up the NavigationGroup heirarchy.
            bool[] bComputedAllStages = new bool[4];
            // Stops once all four rights are settled or the root is passed. This loop does not
            // guard against a cycle in ParentId, so a cycle where some right is never specified
            // would not end.
            while (group != null && bComputedAllStages.Any(b => b == false)) //Stage 2
            {
                //Set any unset flags where we have a value in the ACL.
                if (!bComputedAllStages[0])
                {
                    if (entityType.View != PermissionType.Inherit)
                    {
                        permissions.View = entityType.View == PermissionType.Grant;
                        bComputedAllStages[0] = true;
                    }
                }
                if (!bComputedAllStages[1])
                {
                    if (entityType.Edit != PermissionType.Inherit)
                    {
                         permissions.Edit = entityType.Edit == PermissionType.Grant;
                        bComputedAllStages[1] = true;
                    }
                }
                if (!bComputedAllStages[2])
                {
                    if (entityType.Create != PermissionType.Inherit)
                    {
                         permissions.Create = entityType.Create == PermissionType.Grant;
                        bComputedAllStages[2] = true;
                    }
                }
                if (!bComputedAllStages[3])
                {
                    if (entityType.Delete != PermissionType.Inherit)
                    {
                         permissions.Delete = entityType.Delete == PermissionType.Grant;
                        bComputedAllStages[3] = true;
                    }
                }

                //Move up the tree
                group = GetParent(group);
                if (group != null)
                {
                    entityType = GetACLEntityTypeFromNavigationGroup(group.ID, t);
                }
            }

            // entityType may belong to an ancestor by this point. Its Type is still t, because
            // every lookup uses t.
            return new GroupPermissionEntry(entityType.Type, m_navGroups[navID].NavigationGroupType, navID, permissions);
        }

        private ACLEntityType GetACLEntityTypeFromNavigationGroup(int navGroupID, Type t)
        {
            ACLEntityType ACLType;
            if (!m_navGroupACLTypeEntityMap.TryGetValue(new Tuple<int, Type>(navGroupID, t), out ACLType))
            {
                // A group with no ACL entry for the type acts as all-unspecified, so the walk
                // simply continues upward.
                ACLType = new ACLEntityType(t);
            }

            return ACLType;
        }

        private NavigationGroup GetParent(NavigationGroup group)
        {
            NavigationGroup parent;
            // A ParentId with no matching group ends the walk, so that group is treated as the
            // root.
            if (m_navGroups.TryGetValue(group.ParentId, out parent))
            {
                return parent;
            }

            return null;
        }

        #endregion
    }

    internal class PermissionSet : ICrudPermissions
    {
        bool m_canView = false;
        bool m_canEdit = false;
        bool m_canCreate = false;
        bool m_canDelete = false;

        public PermissionSet() : base()
        { }

        public bool View
        {
            get { return m_canView; }
            set { m_canView = value; }
        }

        public bool Edit
        {
            get { return m_canEdit; }
            set { m_canEdit = value; }
        }

        public bool Create
        {
            get { return m_canCreate; }
            set { m_canCreate = value; }
        }

        public bool Delete
        {
            get { return m_canDelete; }
            set { m_canDelete = value; }
        }
    }
}
