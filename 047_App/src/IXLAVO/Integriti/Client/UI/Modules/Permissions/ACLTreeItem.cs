/*
 * Models a tree of per-type permission entries for editing, where category items group ACL type
 * items and report or set their View, Edit, Create and Delete values as one. Items link through ID
 * and ParentID rather than object references: the root is fixed at 0, categories get a new Guid
 * under 0, and each type item is keyed by its category ID plus type name. AddToList flattens a
 * subtree parent-first into a list. Category values and Can* answers are the shared child value,
 * or null when children differ, while type items read their ACL entry or ask the PermissionContext
 * resolver.
 */
using App.Schematics;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Client.UI.Modules.Permissions
{
    /// <summary>
    /// Common contract for tree rows; the nullable permission values let a category report a mixed
    /// state as null.
    /// </summary>
    public abstract class BaseACLTypeTreeItem
    {
        public abstract object ID { get; }

        public abstract object ParentID { get; }

        public abstract string Name { get; }

        public abstract object ImageKey { get; }

        public abstract PermissionType? View { get; set; }

        public abstract PermissionType? Edit { get; set; }

        public abstract PermissionType? Create { get; set; }

        public abstract PermissionType? Delete { get; set; }

        public abstract bool? CanView(int siteId, PermissionContext resolver);

        public abstract bool? CanEdit(int siteId, PermissionContext resolver);

        public abstract bool? CanCreate(int siteId, PermissionContext resolver);

        public abstract bool? CanDelete(int siteId, PermissionContext resolver);

        public abstract void AddToList(List<BaseACLTypeTreeItem> itemList);
    }

    /// <summary>
    /// A category pinned at ID 0 with ParentID -1, so categories, whose ParentID is 0, hang under
    /// it.
    /// </summary>
    public class ACLTypeRootTreeItem : ACLTypeCategoryTreeItem
    {
        public ACLTypeRootTreeItem(string categoryName, object imageKey)
            : base(categoryName, imageKey)
        {

        }

        public override object ID => 0;

        public override object ParentID => -1;
    }

    public class ACLTypeCategoryTreeItem : BaseACLTypeTreeItem
    {
        /// <summary>
        /// Direct children only; nested categories hold their own Children, so setters and
        /// summaries recurse through them.
        /// </summary>
        public List<BaseACLTypeTreeItem> Children { get; set; } = new List<BaseACLTypeTreeItem>();

        private object m_id;
        private string m_categoryName;
        private object m_imageKey;

        public ACLTypeCategoryTreeItem(string categoryName, object imageKey)
        {
            // A fresh Guid per instance keeps category IDs distinct, but they change every time
            // the tree is rebuilt.
            m_id = Guid.NewGuid();
            m_categoryName = categoryName;
            m_imageKey = imageKey;
        }

        public override object ID => m_id;

        public override object ParentID => 0;

        public override string Name => m_categoryName;

        public override object ImageKey => m_imageKey;

        /// <summary>
        /// Reading returns the value shared by all children; writing pushes the value to every
        /// child, and nested categories pass it further down.
        /// </summary>
        public override PermissionType? View 
        { 
            get { return GetSummaryOfChildren(a => a.View); }
            set { SetChildren(a => a.View = value); }
        }

        public override PermissionType? Edit
        { 
            get { return GetSummaryOfChildren(a => a.Edit); }
            set { SetChildren(a => a.Edit = value); }
        }

        public override PermissionType? Create
        { 
            get { return GetSummaryOfChildren(a => a.Create); }
            set { SetChildren(a => a.Create = value); }
        }

        public override PermissionType? Delete
        { 
            get { return GetSummaryOfChildren(a => a.Delete); }
            set { SetChildren(a => a.Delete = value); }
        }

        /// <summary>
        /// Wraps the ACL entry in a type item that takes this category's ID as its ParentID.
        /// </summary>
        public BaseACLTypeTreeItem AddChild(ACLEntityType acl)
        {
            ACLTypeTreeItem treeItem = new ACLTypeTreeItem(acl, this);
            Children.Add(treeItem);
            return treeItem;
        }

        public BaseACLTypeTreeItem AddChild(BaseACLTypeTreeItem treeItem)
        {
            Children.Add(treeItem);
            return treeItem;
        }

        private void SetChildren(Action<BaseACLTypeTreeItem> setter)
        {
            foreach (BaseACLTypeTreeItem item in Children)
            {
                setter(item);
            }
        }

        /// <summary>
        /// Trace: children A, A give A; A, B give null at the second child; a mixed child category
        /// returns null, which then differs from a sibling's value and makes this summary null too.
        /// </summary>
        private PermissionType? GetSummaryOfChildren(Func<BaseACLTypeTreeItem, PermissionType?> selector)
        {
            PermissionType? summary = null;
            bool hasSummary = false;

            foreach (BaseACLTypeTreeItem item in Children)
            {
                if (hasSummary == false)
                {
                    summary = selector(item);
                    hasSummary = true;
                }
                else if (summary != selector(item))
                {
                    return null;
                }
            }

            // GetValueOrDefault turns "no children" into the enum's default value rather than null;
            // children that all agree on null give null.
            return hasSummary ? summary : summary.GetValueOrDefault();
        }

        /// <summary>
        /// Pre-order walk of this item, then each child's subtree, so a parent always precedes its
        /// descendants in the list.
        /// </summary>
        public override void AddToList(List<BaseACLTypeTreeItem> itemList)
        {
            itemList.Add(this);
            foreach (BaseACLTypeTreeItem child in Children)
            {
                child.AddToList(itemList);
            }
        }

        public override bool? CanView(int siteId, PermissionContext resolver)
        {
            return GetEffectivePermission((c) =>
            {
                return c.CanView(siteId, resolver);
            });
        }

        public override bool? CanEdit(int siteId, PermissionContext resolver)
        {
            return GetEffectivePermission((c) =>
            {
                return c.CanEdit(siteId, resolver);
            });
        }

        public override bool? CanCreate(int siteId, PermissionContext resolver)
        {
            return GetEffectivePermission((c) =>
            {
                return c.CanCreate(siteId, resolver);
            });
        }

        public override bool? CanDelete(int siteId, PermissionContext resolver)
        {
            return GetEffectivePermission((c) =>
            {
                return c.CanDelete(siteId, resolver);
            });
        }

        /// <summary>
        /// No children gives null. Otherwise every child is compared with the first: true, true
        /// gives true; true, false gives null.
        /// </summary>
        private bool? GetEffectivePermission(Func<BaseACLTypeTreeItem, bool?> func)
        {
            if (Children.Count == 0)
            {
                return null;
            }

            bool? first = func(Children[0]);
            foreach (BaseACLTypeTreeItem child in Children)
            {
                bool? temp = func(child);

                if (first != temp)
                {
                    return (bool?)null;
                }
            }

            return first;
        }
    }

    public class ACLTypeTreeItem : BaseACLTypeTreeItem
    {
        /// <summary>
        /// Owning category, used for both ID and ParentID.
        /// </summary>
        private ACLTypeCategoryTreeItem m_category;

        public ACLTypeTreeItem(ACLEntityType aclEntityType, ACLTypeCategoryTreeItem category)
        {
            this.ACL = aclEntityType;
            m_category = category;
        }

        public ACLEntityType ACL { get; private set; }

        /// <summary>
        /// Concatenates the category ID text and the type name, so under the root it is "0"
        /// followed by the type name.
        /// </summary>
        public override object ID => m_category.ID?.ToString() + ACL.TypeName;

        public string TypeName => ACL.TypeName;

        public override object ParentID => m_category.ID;

        /// <summary>
        /// Empty when no EntityInfo registry is present; otherwise the registry's display name for
        /// the ACL type.
        /// </summary>
        public override string Name => EntityInfo.HasRegistry ? EntityInfo.Registry.GetTypeInfo(ACL.Type).DisplayName : "";

        /// <summary>
        /// The image key is the Type object that ORMTypeInfo maps from the ACL type name.
        /// </summary>
        public override object ImageKey => ORMTypeInfo.Get(ACL.TypeName).Type;

        public override PermissionType? View
        {
            get
            {
                return ACL.View;
            }
            // value.Value throws InvalidOperationException for null, so only concrete values may
            // be set on a type item, including those pushed down from a category.
            set
            {
                ACL.View = value.Value;
            }
        }

        public override PermissionType? Edit
        {
            get
            {
                return ACL.Edit;
            }
            set
            {
                ACL.Edit = value.Value;
            }
        }

        public override PermissionType? Create
        {
            get
            {
                return ACL.Create;
            }
            set
            {
                ACL.Create = value.Value;
            }
        }

        public override PermissionType? Delete
        {
            get
            {
                return ACL.Delete;
            }
            set
            {
                ACL.Delete = value.Value;
            }
        }

        public override void AddToList(List<BaseACLTypeTreeItem> itemList)
        {
            itemList.Add(this);
        }

        /// <summary>
        /// Never null here: the bool from the resolver is widened to bool?, unlike a category's
        /// mixed result.
        /// </summary>
        public override bool? CanView(int siteId, PermissionContext resolver)
        {
            return GetEffectivePermission(siteId, resolver, p => p.View);
        }

        public override bool? CanEdit(int siteId, PermissionContext resolver)
        {
            return GetEffectivePermission(siteId, resolver, p => p.Edit);
        }

        public override bool? CanCreate(int siteId, PermissionContext resolver)
        {
            return GetEffectivePermission(siteId, resolver, p => p.Create);
        }

        public override bool? CanDelete(int siteId, PermissionContext resolver)
        {
            return GetEffectivePermission(siteId, resolver, p => p.Delete);
        }

        /// <summary>
        /// Asks the resolver for the CRUD permissions of this ACL type at the given site and
        /// returns the flag chosen by selector.
        /// </summary>
        private bool GetEffectivePermission(int siteId, PermissionContext resolver, Func<App.Mqtt.ICrudPermissions, bool> selector)
        {
            Type type = ACL.Type;
            App.Mqtt.ICrudPermissions permission = resolver.GetPermission(type, siteId);
            return selector(permission);
        }
    }
}
