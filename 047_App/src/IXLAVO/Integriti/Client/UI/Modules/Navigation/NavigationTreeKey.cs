/*
 * NavigationTreeKey is the value identity of a tree node, made of an item type and a numeric ID.
 * It compares by both parts so that equal keys built separately match in lookups.
 * NavigationGroupItem adapts a NavigationGroup entity to the tree, taking ID, parent, name, save,
 * delete and drop handling from it. SiteItem, PartitionItem and LabelItem build on it with their
 * own key type, image, child rules and accepted drag types. SiteItem's child check compares
 * partition membership of both nodes, and PartitionItem adds a second save that writes the
 * partition's own ID into its PartitionID.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Client.UI.Modules.Navigation
{
    public class NavigationTreeKey
    {
        public enum NavigationItemType
        {
            Partition,
            Site,
            Label,
            Hardware,
            HardwareType,
        }

        readonly NavigationTreeKey.NavigationItemType m_keywordType;
        readonly long m_id;

        public NavigationTreeKey(NavigationItemType keywordType, long id)
        {
            m_keywordType = keywordType;
            m_id = id;
        }

        public NavigationItemType Type
        {
            get { return m_keywordType; }
        }

        public long ID
        {
            get { return m_id; }
        }

        public static bool IsHardwareNode(NavigationItemType navItemType)
        {
            return navItemType == NavigationItemType.Hardware || navItemType == NavigationItemType.HardwareType;
        }

        public static NavigationItemType FromNavGroupType(NavigationGroup.Types navGroupType)
        {
            switch (navGroupType)
            {
                case NavigationGroup.Types.Label:
                    return NavigationItemType.Label;
                case NavigationGroup.Types.Partition:
                    return NavigationItemType.Partition;
                case NavigationGroup.Types.Site:
                    return NavigationItemType.Site;
            }

            throw new System.ArgumentException("Invalid Navigation Group Type");
        }

        /// <summary>
        /// The hash is consistent with Equals because it is built from the same two fields, type
        /// and ID.
        /// </summary>
        public override int GetHashCode()
        {
            return m_keywordType.GetHashCode() ^ m_id.GetHashCode();
        }

        /// <summary>
        /// Equal only to another NavigationTreeKey with the same type and ID; null and other types
        /// give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            NavigationTreeKey key = obj as NavigationTreeKey;
            if (key == null)
                return false;

            return m_keywordType.Equals(key.m_keywordType) && m_id.Equals(key.m_id);
        }

        /// <summary>
        /// Formats as type name, colon, ID, for example "Site:1".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}", m_keywordType, m_id);
        }

        /// <summary>
        /// The DTO's group type goes through FromNavGroupType, so a type with no mapping throws
        /// ArgumentException here as well.
        /// </summary>
        internal static NavigationTreeKey FromDTO(NavigationGroup navGroup)
        {
            return new NavigationTreeKey(NavigationTreeKey.FromNavGroupType(navGroup.NavigationGroupType), navGroup.ID);
        }
    }
}

namespace App.Schematics
{
    using System;
    using System.Linq;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.Client.UI.Modules.Navigation;
    using System.Windows.Forms;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.ORM;
    using IXLAVO.Util;

    /// <summary>
    /// Base for nodes backed by a NavigationGroup entity; the entity held in Value supplies
    /// identity, name and parent, and persistence goes through the client session services.
    /// </summary>
    public abstract class NavigationGroupItem : NavigationTreeItem
    {
        private NavigationGroup _Value;

        public NavigationGroupItem(NavigationGroup navGroup)
        {
            this.Value = navGroup;
        }

        public NavigationGroup Value
        {
            get { return _Value; }
            private set { _Value = value; }
        }

        /// <summary>
        /// The identifier pairs the entity's runtime type with its ID.
        /// </summary>
        public override TypedIdentifier ItemID
        {
            get { return new TypedIdentifier(Value.GetType(), Value.ID); }
        }

        public override NavigationTreeKey ParentKey
        {
            get
            {
                // The parent key's type is taken from the loaded parent entity, while the ID comes
                // from ParentId; with ParentId 0 the parent key is null.
                EnsureParentKey(GetNavigationItemTypeFromParent(), Value.ParentId);
                return m_parentKey;
            }
        }

        public override string Name
        {
            get { return Value.Name; }
            set { Value.Name = value; }
        }

        /// <summary>
        /// Takes over the source's entity, which must come from a NavigationGroupItem or the cast
        /// throws InvalidCastException.
        /// </summary>
        protected override void DoAssign(NavigationTreeItem item)
        {
            NavigationGroupItem source = (NavigationGroupItem)item;
            this.Value = source.Value;
            base.DoAssign(item);
        }

        /// <summary>
        /// Only the entity's Parent is changed; saving is left to Save, and a parent that is not a
        /// NavigationGroupItem leaves the entity unchanged.
        /// </summary>
        public override void SetParent(NavigationTreeItem item)
        {
            base.SetParent(item);

            var val = item as NavigationGroupItem;
            if (val != null)
                this.Value.Parent = val.Value;
        }

        protected override void DoSave()
        {
            ClientContext.ClientSession.DataServices.SaveEntity(Value);
        }

        /// <summary>
        /// The server deletes the item by ID while a wait form is shown; the tree model is not
        /// updated here.
        /// </summary>
        public override void Delete()
        {
            using (new WaitFormScope(TS.Translate("Deleting items, please wait"), ""))
            {
                ClientContext.ClientSession.Services.NavigationServices.DeleteNavigationItem(Value.ID);
            }
        }

        /// <summary>
        /// With no parent entity, or a group type not listed, the parent is treated as a Site.
        /// </summary>
        private NavigationTreeKey.NavigationItemType GetNavigationItemTypeFromParent()
        {
            if (Value.Parent != null)
            {
                switch (Value.Parent.NavigationGroupType)
                {
                    case NavigationGroup.Types.Site:
                        return NavigationTreeKey.NavigationItemType.Site;
                    case NavigationGroup.Types.Label:
                        return NavigationTreeKey.NavigationItemType.Label;
                    case NavigationGroup.Types.Partition:
                        return NavigationTreeKey.NavigationItemType.Partition;
                }
            }
            return NavigationTreeKey.NavigationItemType.Site;
        }

        internal override DragDropEffects OnDragDrop(DBObjectCollectionDragObject dropEntity)
        {
            // The drop repeats the drag-over check so that a rejected drop does nothing and
            // returns None.
            DragDropEffects dragDropEffect = OnDragOver(dropEntity);

            if (dragDropEffect == DragDropEffects.None)
                return dragDropEffect;

            try
            {
                var validChildren = dropEntity.Items.OfType<IPermissionableObject>();

                // Items are grouped by runtime type so each call to AssociateToKeyword carries one
                // type and the identities of all its items.
                foreach (var group in validChildren.GroupBy(op => op.GetType()))
                {
                    ClientContext.ClientSession.Services.NavigationServices.AssociateToKeyword(this.Value.ID, group.Key, group.Select<IPermissionableObject, object>(entity => ORMUtilities.GetEntityIdentity(entity)).ToList());
                }
            }
            catch (Exception ex)
            {
                // A failure is shown in a message box instead of being rethrown, and the drag-over
                // effect is still returned.
                MessageBox.Show(String.Format("Error moving entity into site '{0}'" + Environment.NewLine + ex.Message, Value.Name), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return dragDropEffect;
        }
    }

    /// <summary>
    /// Site node; a site can hold hardware and other groups as long as their partition membership
    /// matches.
    /// </summary>
    public class SiteItem : NavigationGroupItem
    {
        public SiteItem(SiteKeyword site)
            : base(site)
        {
        }

        public override NavigationTreeKey Key
        {
            get
            {
                EnsureKey(NavigationTreeKey.NavigationItemType.Site, Value.ID);
                return m_key;
            }
        }

        public override object ImageKey
        {
            get { return NavigationGroup.Types.Site; }
        }

        /// <summary>
        /// Hardware and hardware-type nodes are always accepted, whatever their partition.
        /// </summary>
        public override bool IsValidChild(NavigationTreeItem item)
        {
            if (NavigationTreeKey.IsHardwareNode(item.Key.Type))
                return true;

            long? parentPartitionID = GetPartitionId();

            // The candidate's partition comes from its ancestors, or, failing that, from the first
            // partition found among its descendants.
            long? siteItemPartitionID = item.GetParentsToRoot().FirstOrDefault(i => i.Key.Type == NavigationTreeKey.NavigationItemType.Partition)
                ?.Key
                ?.ID;

            long? childPartitionID = item.GetAllChildren().FirstOrDefault(i => i.Key.Type == NavigationTreeKey.NavigationItemType.Partition)
                ?.Key
                ?.ID;

            if (!siteItemPartitionID.HasValue)
                siteItemPartitionID = childPartitionID;

            // A candidate that contains a partition may go under a site with no partition.
            if (childPartitionID.HasValue && !parentPartitionID.HasValue)
                return true;

            // Otherwise both sides must match: under partition 5 a candidate in partition 5 passes
            // and one in 7 fails; with neither in a partition, null equals null and it passes.
            return parentPartitionID == siteItemPartitionID;
        }

        internal override DragDropEffects OnDragOver(DBObjectCollectionDragObject dragEntity)
        {
            // Move is allowed only when every dragged type implements IPermissionableObject and
            // none derives from LANModuleBase; an empty type list also gives Move.
            if (!dragEntity.ItemTypes.Exists(t => !typeof(IPermissionableObject).IsAssignableFrom(t) || typeof(LANModuleBase).IsAssignableFrom(t)))
                return DragDropEffects.Move;

            return DragDropEffects.None;
        }

        protected override void DoSave()
        {
            // A plain site takes its PartitionID from its parent site, or 0 when the parent is
            // missing or not a SiteKeyword; partition keys skip this step.
            if (this.Key.Type != NavigationTreeKey.NavigationItemType.Partition)
                ((SiteKeyword)Value).PartitionID = (Value.Parent as SiteKeyword)?.PartitionID ?? 0;
            base.DoSave();
        }
    }
}

namespace App.Schematics
{
    using System;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.Client.UI.Modules.Navigation;
    using System.Linq;
    using System.Windows.Forms;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.ORM;

    /// <summary>
    /// Partition node: a site whose key type is Partition and which keeps the typed Partition
    /// entity.
    /// </summary>
    public class PartitionItem : SiteItem
    {
        private readonly Partition _partition;

        public PartitionItem(Partition p)
            : base(p)
        {
            this._partition = p;
        }

        public override NavigationTreeKey Key
        {
            get
            {
                EnsureKey(NavigationTreeKey.NavigationItemType.Partition, Value.ID);
                return m_key;
            }
        }

        public override object ImageKey
        {
            get { return NavigationGroup.Types.Partition; }
        }

        public Partition Partition
        {
            get { return this._partition; }
        }

        public override bool IsValidChild(NavigationTreeItem item)
        {
            if (!base.IsValidChild(item))
                return false;

            // Partitions cannot be nested, so a partition candidate is rejected even when the site
            // rules allow it.
            if (item.Key.Type == NavigationTreeKey.NavigationItemType.Partition)
                return false;

            return true;
        }

        internal override DragDropEffects OnDragOver(DBObjectCollectionDragObject dragEntity)
        {
            if (!dragEntity.ItemTypes.Exists(t => !typeof(IPermissionableObject).IsAssignableFrom(t) || typeof(LANModuleBase).IsAssignableFrom(t)))
                return DragDropEffects.Move;

            return DragDropEffects.None;
        }

        protected override void DoSave()
        {
            // The base save runs first and skips the PartitionID step because this key is a
            // Partition; PartitionID is then set to the entity's ID as it stands after that save,
            // and the entity is saved again.
            base.DoSave();
            ((SiteKeyword)(Partition)Value).PartitionID = Value.ID;
            ClientContext.ClientSession.DataServices.SaveEntity(Value);
        }
    }
}

namespace App.Schematics
{
    using System;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.Client.UI.Modules.Navigation;
    using System.Linq;
    using IXLAVO.Integriti.DbObjects;
    using System.Windows.Forms;

    /// <summary>
    /// Label node; labels nest only under labels and link entities to themselves rather than moving
    /// them.
    /// </summary>
    public class LabelItem : NavigationGroupItem
    {
        public LabelItem(IXLAVO.Integriti.DbObjects.LabelKeyword label)
            : base(label)
        {
        }

        public override NavigationTreeKey Key
        {
            get
            {   
                EnsureKey(NavigationTreeKey.NavigationItemType.Label, Value.ID);
                return m_key;
            }
        }

        public override object ImageKey
        {
            get {  return NavigationGroup.Types.Label ; }
        }

        /// <summary>
        /// Only other labels are valid children; hardware, sites and partitions are rejected.
        /// </summary>
        public override bool IsValidChild(NavigationTreeItem item)
        {
            if (item is LabelItem)
                return true;

            return false;
        }

        internal override DragDropEffects OnDragOver(DBObjectCollectionDragObject dragEntity)
        {
            // Link is allowed only when every dragged type derives from Entity or
            // IntegratedDevice; an empty type list also gives Link.
            if (!dragEntity.ItemTypes.Any(t => !typeof(Entity).IsAssignableFrom(t) && !typeof(IntegratedDevice).IsAssignableFrom(t)))
                return DragDropEffects.Link;

            return DragDropEffects.None;
        }
    }
}
