/*
 * NavigationTreeItem is the base for nodes in the navigation tree, where each node is found by a
 * type-and-ID key in the shared NavigationState tree model. Subclasses supply the key, parent key,
 * name and image, and override hooks for assigning, saving, deleting, checking children and
 * drag-and-drop. Assign and Save wrap the DoAssign and DoSave hooks so that the model's lookup is
 * re-keyed after any key change. Parents, children and partition membership are found by walking
 * the model's TreeItems rather than links held in the node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Modules.Navigation
{
    public abstract class NavigationTreeItem
    {
        /// <summary>
        /// Cached keys rebuilt by EnsureKey and EnsureParentKey only when the type or ID they
        /// describe has changed.
        /// </summary>
        protected NavigationTreeKey m_key;
        protected NavigationTreeKey m_parentKey;

        public abstract NavigationTreeKey ParentKey { get; }

        public abstract NavigationTreeKey Key { get; }

        public abstract string Name { get; set; }

        public abstract object ImageKey { get; }

        public abstract TypedIdentifier ItemID { get; }

        protected NavigationTreeItem()
        {
        }

        /// <summary>
        /// Without an override, the default HardwareStatus value is returned, boxed as object.
        /// </summary>
        public virtual object Status
        {
            get { return default(HardwareStatus); }
        }

        public bool Visible { get; set; }

        public void Assign(NavigationTreeItem item)
        {
            // The key is read before DoAssign because the assigned data can change the ID, and
            // ResetLookup needs the old key to find and move the entry.
            NavigationTreeKey oldKey = Key;
            DoAssign(item);
            NavigationState.Instance.TreeModel.TreeItems.ResetLookup(oldKey, this);
        }

        protected virtual void DoAssign(NavigationTreeItem item)
        {
        }

        public virtual bool IsValidChild(NavigationTreeItem item)
        {
            return false;
        }

        public virtual void SetParent(NavigationTreeItem item)
        {
        }

        public void Save()
        {
            // As in Assign, the old key is taken before DoSave; saving can change the entity's ID,
            // and the lookup is then re-keyed under the new one.
            NavigationTreeKey oldKey = Key;
            DoSave();
            NavigationState.Instance.TreeModel.TreeItems.ResetLookup(oldKey, this);
        }

        protected virtual void DoSave()
        {
        }

        public virtual void Delete()
        {
        }

        internal virtual DragDropEffects OnDragOver(DBObjectCollectionDragObject dragEntity)
        {
            return DragDropEffects.None;
        }

        internal virtual DragDropEffects OnDragDrop(DBObjectCollectionDragObject dropEntity)
        {
            return DragDropEffects.None;
        }

        /// <summary>
        /// A new key is created only when none exists or its type or ID differs, so repeated
        /// property reads return the same instance.
        /// </summary>
        protected void EnsureKey(NavigationTreeKey.NavigationItemType type, long id)
        {
            if (m_key == null || !m_key.ID.Equals(id) || !m_key.Type.Equals(type))
                m_key = new NavigationTreeKey(type, id);
        }

        protected void EnsureParentKey(NavigationTreeKey.NavigationItemType type, long id)
        {
            // A parent ID of 0 means no parent, so the parent key becomes null rather than a key
            // with ID 0.
            if (id == 0L)
                m_parentKey = null;
            else if (m_parentKey == null || !m_parentKey.ID.Equals(id) || !m_parentKey.Type.Equals(type))
                m_parentKey = new NavigationTreeKey(type, id);
        }

        /// <summary>
        /// Maps a data object to its tree item by runtime type and throws ArgumentException for any
        /// other type, including null.
        /// </summary>
        public static NavigationTreeItem CreateNavigationItem(object item)
        {
            if (item is HardwareInfo)
                return new HardwareTreeItem((HardwareInfo)item);

            // Partition is tested before SiteKeyword because PartitionItem passes a Partition to
            // SiteItem's SiteKeyword constructor; testing SiteKeyword first could make a plain
            // SiteItem from a partition.
            if (item is Partition)
                return new PartitionItem((Partition)item);

            if (item is SiteKeyword)
                return new SiteItem((SiteKeyword)item);

            if (item is LabelKeyword)
                return new LabelItem((LabelKeyword)item);

            throw new ArgumentException(string.Format("Unable to create Navigation Tree Item for {0}", item != null ? item.ToString() : "(null)"));
        }

        /// <summary>
        /// Yields ancestors from the nearest parent upward, looked up in the tree model, and stops
        /// early at the first parent key the model cannot resolve.
        /// </summary>
        public IEnumerable<NavigationTreeItem> GetParentsToRoot()
        {
            NavigationTreeKey rootKey = new NavigationTreeKey(NavigationTreeKey.NavigationItemType.Site, 1L);
            NavigationTreeKey parentKey = ParentKey;

            while (parentKey != rootKey)
            {
                NavigationTreeItem parent = NavigationState.Instance.TreeModel.GetItem(parentKey);
                if (parent == null)
                    yield break;

                yield return parent;
                parentKey = parent.ParentKey;
            }
        }

        /// <summary>
        /// Flattens the subtree by expanding each immediate child's own immediate children
        /// recursively through SelectRecursive.
        /// </summary>
        public IEnumerable<NavigationTreeItem> GetAllChildren()
        {
            return IEnumerableExtensions.SelectRecursive(GetImmediateChildren(), nti => nti.GetImmediateChildren());
        }

        public IEnumerable<NavigationTreeItem> GetImmediateChildren()
        {
            // An empty list stands in when the model has no children for this key, so callers can
            // enumerate without a null check.
            return NavigationState.Instance.TreeModel.TreeItems.GetChildren(Key) ?? new List<NavigationTreeItem>();
        }

        public IEnumerable<T> GetChildrenOfType<T>() where T : NavigationTreeItem
        {
            return GetAllChildren().OfType<T>();
        }

        /// <summary>
        /// Returns the node's own ID if it is a partition, otherwise the ID of the nearest
        /// partition ancestor, or null when there is none.
        /// </summary>
        public long? GetPartitionId()
        {
            if (Key.Type == NavigationTreeKey.NavigationItemType.Partition)
                return Key.ID;

            return GetParentsToRoot().FirstOrDefault(i => i.Key.Type == NavigationTreeKey.NavigationItemType.Partition)?.Key?.ID;
        }
    }
}
