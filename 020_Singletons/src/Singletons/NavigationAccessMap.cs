using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace Singletons
{
    /// <summary>One type right at one navigation group, as AclFilterBuilder's lookups read it.</summary>
    public interface IPermissionable
    {
        Type RightType { get; }

        /// <summary>The navigation group the right holds at.</summary>
        int Right { get; }

        /// <summary>SiteKeyword/Document for a right set on the group itself, Patrol for one inherited from an ancestor.</summary>
        NavigationGroup.Types Kind { get; }

        TypeRight Access { get; }
    }

    /// <summary>What an operator may do with a type at one group.</summary>
    public class TypeRight : IPermissionable
    {
        public Type RightType { get; set; }
        public int Right { get; set; }
        public NavigationGroup.Types Kind { get; set; }
        public TypeRight Access => this;

        /// <summary>View granted on the group itself or inherited from an ancestor.</summary>
        public bool Allowed { get; set; }

        /// <summary>View granted on the group's own ACL.</summary>
        public bool DirectlyAllowed { get; set; }

        public bool AllowsView => Allowed;

        /// <summary>Edit granted on the group or inherited.</summary>
        public bool AllowsAccess { get; set; }

        /// <summary>The group itself may be viewed.</summary>
        public bool AllowsSiteView { get; set; }
    }

    /// <summary>
    /// The operator type's site ACLs over the navigation tree: each group's type rights come from its
    /// own ACL, else from the nearest ancestor that sets them (Inherit passes up the tree).
    /// </summary>
    public class NavigationAccessMap
    {
        private readonly Dictionary<int, NavigationGroup> groups;
        private readonly Dictionary<int, ACLSite> siteAcls;

        public NavigationAccessMap(List<NavigationGroup> groups, Operator op)
        {
            this.groups = groups.ToDictionary(g => g.ID);
            this.siteAcls = (op.OperatorType?.SiteACL ?? new List<ACLSite>()).Where(a => a.Group != null).ToDictionary(a => a.Group.ID);
        }

        public IEnumerable<IPermissionable> PermissionableTypes
        {
            get
            {
                List<Type> types = siteAcls.Values.SelectMany(a => a.ValidTypePermissions).Select(p => p.Type).Distinct().ToList();
                foreach (NavigationGroup group in groups.Values)
                {
                    foreach (Type type in types)
                    {
                        yield return GetRight(type, group.ID);
                    }
                }
            }
        }

        public TypeRight GetRight(Type type, int groupId)
        {
            groups.TryGetValue(groupId, out NavigationGroup group);
            TypeRight right = new TypeRight { RightType = type, Right = groupId, Kind = group is LabelKeyword ? NavigationGroup.Types.Document : NavigationGroup.Types.SiteKeyword };
            right.AllowsSiteView = siteAcls.TryGetValue(groupId, out ACLSite own) && own.View;
            PermissionType view = PermissionType.Inherit, edit = PermissionType.Inherit;
            for (NavigationGroup current = group; current != null && (view == PermissionType.Inherit || edit == PermissionType.Inherit); current = current.Parent)
            {
                if (!siteAcls.TryGetValue(current.ID, out ACLSite acl))
                    continue;
                ACLEntityType permission = acl.ValidTypePermissions.FirstOrDefault(p => p.Type.IsAssignableFrom(type));
                if (permission == null)
                    continue;
                if (view == PermissionType.Inherit && permission.View != PermissionType.Inherit)
                {
                    view = permission.View;
                    right.DirectlyAllowed = current == group && view == PermissionType.Grant;
                    if (current != group)
                        right.Kind = NavigationGroup.Types.Patrol;
                }
                if (edit == PermissionType.Inherit)
                    edit = permission.Edit;
            }
            right.Allowed = view == PermissionType.Grant;
            right.AllowsAccess = edit == PermissionType.Grant;
            return right;
        }

        public TypeRight GetFilteredACLEntity(Type type, int groupId) => GetRight(type, groupId);
    }
}
