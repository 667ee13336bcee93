/*
 * Handles user interaction with a navigation tree: restoring and tracking focus, dragging nodes
 * and objects onto it, in-place renaming, permission checks and opening editors for the focused
 * item. The tree is bound through bindingSource to itemStore, so record lookups go through
 * GetDataRecordByNode and parent walks go through itemStore keys. Renaming sets edit flags and
 * turns off list-change events on the binding source, and ResetColumnEditing sets them back.
 * OnAddingNew calls BeginUpdate on the tree and OnListChanged calls EndUpdate, so the two are
 * expected in pairs. Several handlers return early while isLoaded is set.
 */
using System;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Scheduler;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class NavigationTreeControl
    {
        private void RestoreSelection(object sender, System.EventArgs e)
        {
            // All node changes below happen inside one BeginUpdate/EndUpdate pair, so the tree
            // repaints once, at the end.
            treeList.BeginUpdate();
            // Expanding and then collapsing every node leaves the whole tree collapsed before the
            // stored group and controller are applied again.
            treeList.ExpandAll();
            treeList.CollapseAll();
            // The shared navigation state can be absent, and each of its parts is optional, so
            // each part is applied only when present.
            if (NavigationState.Instance != null)
            {
                if (NavigationState.Instance.FocussedGroup != null)
                {
                    controller.ApplyNavigationGroup(NavigationState.Instance.FocussedGroup);
                }

                if (NavigationState.Instance.CurrentController != null)
                {                    
                    controller.ApplyHardwareInfo(NavigationState.Instance.CurrentController);
                }
            }

            treeList.EndUpdate();                                    
        }

        private void KeepHorizontalScroll(object sender, System.EventArgs e)
        {
            // Reads the tree's non-public scrollInfo field by reflection; if that field is
            // missing, GetField returns null and the GetValue call throws, and if the value has
            // another type it becomes null and nothing is changed.
            var scrollInfo = typeof(TreeList).GetField("scrollInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(treeList) as DevExpress.XtraTreeList.Scrolling.ScrollInfo;
            if (scrollInfo != null)
            {
                // Sets the tree's left offset back to the horizontal scroll bar position held in
                // that internal state.
                treeList.LeftCoord = scrollInfo.HScrollPos;
            }
        }

        private void OnRefreshItemClick(object sender, ItemClickEventArgs e)
        {
            treeList.RefreshDataSource();
        }

        private void OnBeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            NavigationTreeItem item = treeList.GetDataRecordByNode(e.Node) as NavigationTreeItem;
            if (item == null)
            {
                return;
            }

            // A node whose parent is a hardware node cannot be dragged; nodes with no parent key
            // are not blocked here.
            if (item.ParentKey != null && NavigationTreeKey.IsHardwareNode(item.ParentKey.Type))
            {
                e.CanDrag = false;
            }
        }

        private void ResetColumnEditing(object sender, EventArgs e)
        {
            nameColumn.OptionsColumn.AllowEdit = false;
            nameColumn.OptionsColumn.AllowFocus = false;
            bindingSource.RaiseListChangedEvents = true;
            itemStore.RemoveNonHardwareRootItems();
            bindingSource.ResetBindings(false);
        }

        private void OnTreeDragOver(object sender, DragEventArgs e)
        {
            // The effect starts as None, so any early return below rejects the drop.
            e.Effect = DragDropEffects.None;
            TreeListHitInfo hit = treeList.CalcHitInfo(treeList.PointToClient(new Point(e.X, e.Y)));
            if (hit == null || hit.Node == null) return;

            NavigationTreeItem targetItem = (NavigationTreeItem)treeList.GetDataRecordByNode(hit.Node);
            if (targetItem == null)
                return;

            // A node dragged within this tree is in the drag data under the full type name of
            // TreeListNode; other drag sources are handled by the object collection branch below.
            TreeListNode node = e.Data.GetData(typeof(TreeListNode).FullName) as TreeListNode;
            if (node != null)
            {
                NavigationTreeItem draggedItem = (NavigationTreeItem)treeList.GetDataRecordByNode(node);
                // The move is allowed only if the target accepts the dragged item as a child and
                // the dragged item is not the target itself or one of its ancestors, so a node
                // can't be dropped into its own subtree.
                if(targetItem.IsValidChild(draggedItem) && !IsDescendantOf(draggedItem, targetItem))
                {
                    e.Effect = DragDropEffects.Move;
                }
                // For an internal node drag, the object collection check below is skipped even
                // when the move is refused.
                return;
            }

            DBObjectCollectionDragObject dataObj = e.Data.GetData(typeof(DBObjectCollectionDragObject).FullName) as DBObjectCollectionDragObject;
            if (dataObj != null)
                e.Effect = targetItem.OnDragOver( dataObj);
        }

        /// <summary>
        /// Walks upward from node through ParentKey links in itemStore and returns true if parent's
        /// key equals node's key or any ancestor's key. Example: with chain A &gt; B &gt; C,
        /// calling it with (A, C) checks C, then B, then A and returns true; with (C, A) it reaches
        /// the root and returns false.
        /// </summary>
        private bool IsDescendantOf(NavigationTreeItem parent, NavigationTreeItem node){
            NavigationTreeItem testedItem = itemStore.GetItem(node.Key);
            while(testedItem != null){
                if(parent.Key == testedItem.Key){
                    return true;
                }

                // The loop ends when itemStore returns null for a key, which is the case past the
                // root.
                testedItem = itemStore.GetItem(testedItem.ParentKey);
            }

            return false;
        }

        private void OnTreeDragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            var hit = treeList.CalcHitInfo(treeList.PointToClient(new Point(e.X, e.Y)));
            if (hit == null || hit.Node == null)
            {
                return;
            }

            var targetItem = treeList.GetDataRecordByNode(hit.Node) as NavigationTreeItem;
            if (targetItem == null)
            {
                return;
            }

            var dragItem = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            if (dragItem != null)
            {
                var draggedRecord = treeList.GetDataRecordByNode(dragItem) as NavigationTreeItem;
                if (draggedRecord == null)
                {
                    return;
                }

                // A move is saved only if the session has edit permission on the dragged record's
                // entity type; otherwise an error message names the type.
                if (!ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(draggedRecord.ItemID.Type).Edit)
                {
                    var attribute = AttributeHelper.GetFirstCustomAttribute<EntityDisplayNameAttribute>(draggedRecord.ItemID.Type, false);
                    // Uses the type's display-name attribute if it has one, and falls back to the
                    // type name.
                    DevExpress.XtraEditors.XtraMessageBox.Show(TS.TranslateFS("Could not save entity:\r\nYou do not have permission to edit this {0}", attribute?.DisplayName ?? draggedRecord.ItemID.TypeName), TS.Translate("Error saving entity"));
                    return;
                }

                // Sets the new parent first and then saves, so the stored parent is the drop
                // target. The drag effect stays None for this branch.
                draggedRecord.SetParent(targetItem);
                draggedRecord.Save();
                return;
            }

            var dataObj = e.Data.GetData(typeof(DBObjectCollectionDragObject)) as DBObjectCollectionDragObject;
            if (dataObj != null)
            {
                e.Effect = targetItem.OnDragDrop(dataObj);
            }
        }

        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only edits of the name column are saved.
            if (!e.Column.Equals(nameColumn))
            {
                return;
            }

            // The edited record also becomes currentItem, which AddNavigationItem, AddPartition
            // and OpenNavigationItem read.
            currentItem = (NavigationTreeItem)treeList.GetDataRecordByNode(e.Node);
            currentItem?.Save();
        }

        private void AddNavigationItem(NavigationGroup dbObject)
        {
            // Auto-filter conditions are cleared before the item is added, so the search by key
            // can find the new node even if a filter would hide it.
            treeList.ResetAutoFilterConditions();
            var newItem = NavigationTreeItem.CreateNavigationItem(dbObject);
            // The new group goes under the current item, and UpsertItem adds it to the store
            // before its node is looked up by key.
            newItem.SetParent(currentItem);
            itemStore.UpsertItem(newItem);
            var newTreeListNode = treeList.FindNodeByKeyID(newItem.Key);
            treeList.FocusedNode = newTreeListNode;
            nameColumn.OptionsColumn.AllowFocus = true;
            nameColumn.OptionsColumn.AllowEdit = true;
            treeList.FocusedColumn = nameColumn;
            // List-change events are turned off while the in-place editor is open;
            // ResetColumnEditing turns them on again and rebinds.
            bindingSource.RaiseListChangedEvents = false;
            treeList.ShowEditor();
        }

        private void AddPartition()
        {
            treeList.ResetAutoFilterConditions();
            var newItem = new Partition();
            // A parent is set only when the current item is a group item; otherwise the partition
            // is opened with no parent.
            if (currentItem is NavigationGroupItem grouping)
            {
                ((NavigationGroup)newItem).Parent = grouping.Value;
            }

            ClientMetadataHolder.Instance.OpenEntityEditor(newItem, true);
        }

        private bool CanEditNavigationItem(NavigationTreeItem node)
        {
            if (node == null)
                return false;

            // Edit rights are checked by node kind: site nodes need NavigationGroup edit rights,
            // hardware nodes need rights on the entity type for their hardware kind, and every
            // other kind returns false.
            var iType = node.Key.Type;
            switch (iType)
            {
                case NavigationTreeKey.NavigationItemType.Site:
                    return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(NavigationGroup)).Edit;

                case NavigationTreeKey.NavigationItemType.Hardware:
                    var hwItem = (HardwareTreeItem)node;
                    switch (hwItem.Value._Type)
                    {
                        case HardwareInfoType.Controller:
                            return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(Controller)).Edit;

                        case HardwareInfoType.ThirdPartyController:
                            return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(((ThirdPartyControllerHardwareInfo)hwItem.Value).ControllerType).Edit;

                        case HardwareInfoType.LANModule:
                            // LAN modules resolve their entity type through EntityManager from the
                            // module type stored on the hardware info.
                            return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(EntityManager.GetEntityInfo(hwItem.Value.LANModuleType).Type).Edit;

                        case HardwareInfoType.UnibusModule:
                            NavigationState.Instance.GetHardwareInfo(hwItem.Value.ParentID);
                            return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(UnibusModule)).Edit;

                        default:
                            // Hardware kinds not listed here can't be edited.
                            return false;
                    }
                default:
                    return false;
            }
        }

        private void FocusNavigationItem(NavigationTreeItem node)
        {
            if (node == null)
                return;

            // Same edit setup as in AddNavigationItem, but for an existing node, which is found by
            // its key.
            var newTreeListNode = treeList.FindNodeByKeyID(node.Key);
            treeList.FocusedNode = newTreeListNode;
            nameColumn.OptionsColumn.AllowFocus = true;
            nameColumn.OptionsColumn.AllowEdit = true;
            treeList.FocusedColumn = nameColumn;
            bindingSource.RaiseListChangedEvents = false;
            treeList.ShowEditor();
        }

        private void OpenNavigationItem(NavigationTreeItem node)
        {
            // Hardware nodes are opened by entity type and ID: controllers and third-party
            // controllers as ControllerBase, and LAN modules by their resolved type. Other
            // hardware kinds open nothing.
            if (node is HardwareTreeItem hwItem)
            {
                Type type = null;
                if (hwItem.Value._Type == HardwareInfoType.Controller || hwItem.Value._Type == HardwareInfoType.ThirdPartyController)
                {
                    type = typeof(ControllerBase);
                }
                else if (hwItem.Value._Type == HardwareInfoType.LANModule)
                {
                    type = EntityManager.GetEntityInfo(hwItem.Value.LANModuleType).Type;
                }
                else
                {
                    return;
                }

                ClientMetadataHolder.Instance.EditEntityItem(type, hwItem.Value._ID, true);
            }
            else if (currentItem is LabelItem lblItem)
            {
                KeywordEditForm.ShowKeywordEditor(lblItem.Value as LabelKeyword);
            }
            else if (currentItem is SiteItem stItem)
            {
                if (stItem.Value is SiteKeyword siteKeyword)
                {
                    ClientMetadataHolder.Instance.EditEntityItem(typeof(SiteKeyword), ((NavigationGroup)siteKeyword).ID, false);
                }
            }
        }

        private void OnGetStateImage(object sender, GetStateImageEventArgs e)
        {
            NavigationTreeItem item = treeList.GetDataRecordByNode(e.Node) as NavigationTreeItem;
            if (item != null)
            {
                // The state image index is the position of the item's ImageKey in imageCache.
                e.NodeImageIndex = imageCache.IndexOf(item.ImageKey);
            }
        }

        private void OnGetCustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // In the auto-filter row, every column except the name column gets the default editor.
            if (e.Column != nameColumn && e.Node is TreeListAutoFilterNode)
            {
                e.RepositoryItem = defaultRepositoryItem;
                return;
            }

            if (e.Column != colVisible)
            {
                return;
            }

            var treeItem = treeList.GetDataRecordByNode(e.Node) as NavigationTreeItem;
            // In the visible column, rows with no record or with a UnibusModule type (or a type
            // derived from it) get the default editor instead of the column's own editor.
            if ( treeItem == null || typeof(UnibusModule).IsAssignableFrom(treeItem.ItemID.Type))
            {
                e.RepositoryItem = defaultRepositoryItem;
            }
        }

        private void OnAddingNew(object sender, AddingNewEventArgs e)
        {
            // Starts a tree update that OnListChanged ends.
            treeList.BeginUpdate();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            // If the first root node is collapsed, it is expanded later through BeginInvoke rather
            // than during this change notification.
            if (treeList.Nodes.Count > 0 && !treeList.FindNodeByID(0).Expanded)
            {
                BeginInvoke(new MethodInvoker(ExpandRootNode));
            }

            // The change index may point past the end of the list, for example after a delete.
            // Returning here skips the lookup, so EndUpdate is called before returning.
            if (bindingSource.List.Count < e.NewIndex + 1)
            {
                treeList.EndUpdate();
                return;
            }

            // Example: with 5 items and an ItemAdded at index 4, the check above passes because 5
            // is not less than 5, and the node with ID 4 gets focus.
            if (e.ListChangedType.Equals(ListChangedType.ItemAdded)
                || e.ListChangedType.Equals(ListChangedType.ItemDeleted))
            {
                NavigationGroupItem newItem = bindingSource.List[e.NewIndex] as NavigationGroupItem;

                // Adds or deletes that do not come from a group item, or that come from a site,
                // reload the whole data source.
                if (newItem == null || newItem.Key.Type == NavigationTreeKey.NavigationItemType.Site)
                {
                    treeList.RefreshDataSource();
                }

                if (e.NewIndex >= 0)
                {
                    treeList.FocusedNode = treeList.FindNodeByID(e.NewIndex);
                }
            }

            treeList.EndUpdate();
        }

        private void OnFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Auto-filter row nodes and empty focus are not treated as a selection.
            if (e.Node == null || e.Node is TreeListAutoFilterNode)
            {
                return;
            }

            ApplyNodeSelection(e.Node);
        }

        private void OnBeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // The first root node can never be collapsed; every other node can.
            e.CanCollapse = e.Node != treeList.Nodes[0];
        }

        private void FocusSelectedController(object sender, System.EventArgs e)
        {
            // Focus is applied from the shared navigation state only while isLoaded is not set.
            if (isLoaded)
                return;

            if (NavigationState.Instance.FocussedGroup != null)
            {
                treeList.FocusedNode = treeList.FindNodeByKeyID(NavigationTreeKey.FromDTO(NavigationState.Instance.FocussedGroup));
            }

            if (NavigationState.Instance.FocussedController == null)
                return;

            var cntrlKey = new NavigationTreeKey(NavigationTreeKey.NavigationItemType.Hardware, NavigationState.Instance.FocussedController._ID);

            var curNode = treeList.FocusedNode;
            // If the focused node or any of its ancestors is already the focused controller, focus
            // stays on the group node.
            while (curNode != null)
            {
                if ((treeList.GetDataRecordByNode(curNode) as NavigationTreeItem).Key.Equals(cntrlKey))
                    return;
                curNode = curNode.ParentNode;
            }

            // Otherwise focus moves to the controller's own node.
            treeList.FocusedNode = treeList.FindNodeByKeyID(cntrlKey);
        }

        private void OnDataChanged(object sender, System.EventArgs e)
        {
            if (isLoaded)
                return;

            // Reloads the tree from its data source unless isLoaded is set.
            treeList.RefreshDataSource();
        }
    }
}
