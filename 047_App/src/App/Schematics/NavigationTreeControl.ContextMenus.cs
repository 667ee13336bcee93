/*
 * Drives the navigation tree's custom sort order, keyboard expand and collapse, and the menus tied
 * to the selected or right-clicked node. Selecting a node goes through ApplyNodeSelection into
 * ShowGroupMenu or ShowHardwareMenu. Each of those hides every managed bar item first, re-shows
 * the ones allowed for that item, then passes the item to controller. A right-click goes through
 * OnTreeMouseUp to GetContextMenu, which picks a PopupMenu from the key type and hardware type.
 * GetContextMenu also fills the door slot items through ConfigureDoorMenu and sets every other bar
 * item through UpdateMenuVisibility. These methods share the navigationItems, entityItems and
 * contextItems lists, plus currentItem and isLoaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class NavigationTreeControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Init

        /// <summary>
        /// Groups sort ahead of other items; when sorting by health, hardware that is not online sorts ahead of online hardware.
        /// </summary>
        private void SortCustomColumn(object sender, DevExpress.XtraTreeList.CustomColumnSortEventArgs e)
        {
            // Return early if we're not sorting.
            if (treeList.Nodes is null || treeList.Nodes.Any() is false ||
                sortingOption == NavigationTreeSortingOption.None) return;

            // Only one row being a group decides the order here; two groups or two non-groups
            // leave e.Result untouched. Ascending gives -1 (group first) and descending gives 1.
            if (e.RowObject1 is NavigationGroupItem && e.RowObject2 is not NavigationGroupItem)
                e.Result = e.SortOrder == SortOrder.Ascending ? -1 : 1;

            // Mirror of the rule above for when the group is the second row.
            if (e.RowObject1 is not NavigationGroupItem && e.RowObject2 is NavigationGroupItem)
                e.Result = e.SortOrder == SortOrder.Ascending ? 1 : -1;

            // Return early if we're not sorting by health.
            if (sortingOption != NavigationTreeSortingOption.Health) return;

            // The as-casts give null for rows that are not hardware, so the health rules below
            // apply only when both rows are hardware; otherwise any result set above stands.
            var obj1 = e.RowObject1 as HardwareTreeItem;
            var obj2 = e.RowObject2 as HardwareTreeItem;
            // Only mixed pairs are decided. For example, an offline row against an online row in
            // ascending order gives -1. Two rows that are both online, or both not online, keep
            // the result from above.
            if (obj1 is not null && obj1.Value.Status != HardwareStatus.Online && obj2 is not null && obj2.Value.Status == HardwareStatus.Online)
                e.Result = e.SortOrder == SortOrder.Ascending ? -1 : 1;

            if (obj1 is not null && obj1.Value.Status == HardwareStatus.Online && obj2 is not null && obj2.Value.Status != HardwareStatus.Online)
                e.Result = e.SortOrder == SortOrder.Ascending ? 1 : -1;
        }

        /// <summary>
        /// Apply the check box state to every node and refresh the tree.
        /// </summary>
        private void ToggleCheckAll(Object sender, EventArgs e)
        {
            // The handler assumes its sender is a CheckEdit; any other sender makes this cast
            // throw.
            var checkEdit = (CheckEdit)sender;
            // Every node gets the same checked state before the controller is re-initialized once,
            // rather than once per node.
            treeList.NodesIterator.DoOperation(node => SetNodeVisibilityRecursively(node, checkEdit.Checked));

            // Runs only after the whole tree has been walked, so the controller sees the final
            // state of every node.
            controller.Initialize();
        }

        /// <summary>
        /// Reload the navigation and rebuild the tree.
        /// </summary>
        private void OnRefreshClick(object sender, ItemClickEventArgs e)
        {
            // Navigation data is reloaded first so that RefreshTree rebuilds from the fresh data.
            NavigationState.Instance.LoadNavigation();
            RefreshTree();
        }

        /// <summary>
        /// The item is now active.
        /// </summary>
        private void ApplyNodeSelection(TreeListNode node)
        {
            // isLoaded is raised while the menus and controller are updated and lowered again at
            // the end of the method.
            isLoaded = true;

            // The data record can be of another type; then the as-cast gives null and the method
            // stops.
            var navItem = treeList.GetDataRecordByNode(node) as NavigationTreeItem;

            if (navItem is null) return;
            // A group whose value reports IsNew is ignored, and currentItem keeps the previous
            // item.
            if (navItem is NavigationGroupItem group && group.Value.IsNew()) return;
            currentItem = navItem;
            // Sites and partitions get the group menu and hardware gets the hardware menu. Other
            // key types, such as labels, still become currentItem but leave the menus unchanged.
            switch (navItem.Key.Type)
            {
                case NavigationTreeKey.NavigationItemType.Site:
                case NavigationTreeKey.NavigationItemType.Partition:
                    // Partition items are cast to NavigationGroupItem here. Any partition item
                    // that is not a group would throw.
                    ShowGroupMenu((NavigationGroupItem)navItem);
                    break;
                case NavigationTreeKey.NavigationItemType.Hardware:
                    // Assumes every hardware key belongs to a HardwareTreeItem; otherwise the cast
                    // throws.
                    ShowHardwareMenu((HardwareTreeItem)navItem);
                    break;
                default:
                    break;
            }
            isLoaded = false;
        }

        #endregion

        private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Does nothing when there is no tree or no focused node.
            if (treeList?.FocusedNode is null) return;
            // Left collapses the focused node together with all of its descendants; Right expands
            // them all.
            if (e.KeyData == Keys.Left) treeList.FocusedNode.CollapseAll();
            if (e.KeyData == Keys.Right) treeList.FocusedNode.ExpandAll();
        }

        /// <summary>
        /// The navigation item is a group!
        /// </summary>
        private void ShowGroupMenu(NavigationGroupItem navigationTreeItem)
        {
            // BeginUpdate batches the visibility changes, and the finally block ensures EndUpdate
            // runs even if something inside throws.
            barManager.BeginUpdate();
            try
            {
                // Starts from all managed items hidden, so only the matching branch below shows
                // anything. A group type that matches no branch shows no managed items.
                HideManagedItems();

                // This branch applies to the Residence group itself and to any group with the
                // residence group among its ancestors. It shows every navigation item except the
                // expand button.
                if (navigationTreeItem.Value.NavigationGroupType == NavigationGroup.Types.Residence ||
                    navigationTreeItem.GetParentsToRoot().Any(a => a.Key.ID == NavigationGroup.NavigationGroupResidenceKey.ID))
                {
                    foreach (BarItem item in navigationItems.Where(IsNotExpandButton))
                    {
                        var tag = item.Tag as EntityTarget;
                        // Items without an EntityTarget tag are always shown; tagged items are
                        // shown only while the target is enabled.
                        item.Visibility = tag is null || tag.IsEnabled ? BarItemVisibility.Always : BarItemVisibility.Never;
                    }
                }
                else if (navigationTreeItem.Value.NavigationGroupType == NavigationGroup.Types.Folder)
                {
                    // Folder groups get the same rule as above, but the expand button is included.
                    foreach (BarItem item in navigationItems)
                    {
                        var tag = item.Tag as EntityTarget;
                        item.Visibility = tag is null || tag.IsEnabled ? BarItemVisibility.Always : BarItemVisibility.Never;
                    }
                }
                else if (navigationTreeItem.Value.NavigationGroupType == NavigationGroup.Types.NavigationTrees)
                {
                    // Only the add-keyword button is shown here. It is hidden only when its tag is
                    // an EntityTarget that is disabled, so an untagged button is shown.
                    btnAddKeyword.Visibility = btnAddKeyword.Tag is EntityTarget botTag && !botTag.IsEnabled ? BarItemVisibility.Never : BarItemVisibility.Always;
                }
            }
            finally
            {
                barManager.EndUpdate();
            }
            // The controller is updated after EndUpdate, once the menu state is settled.
            controller.ApplyNavigationGroup(navigationTreeItem.Value);
        }

        /// <summary>
        /// The navigation item is hardware!
        /// </summary>
        private void ShowHardwareMenu(HardwareTreeItem navigationTreeItem)
        {
            barManager.BeginUpdate();
            try
            {
                HideManagedItems();

                // Only controllers get the entity items; any other hardware leaves every managed
                // item hidden.
                if (navigationTreeItem.Value._Type == HardwareInfoType.Controller)
                {
                    foreach (BarItem item in entityItems)
                    {
                        var tag = item.Tag as EntityTarget;
                        item.Visibility = tag is null || tag.IsEnabled ? BarItemVisibility.Always : BarItemVisibility.Never;
                    }
                }
            }
            finally
            {
                barManager.EndUpdate();
            }
            controller.ApplyHardwareInfo(navigationTreeItem.Value);
        }

        #region Context Menu

        /// <summary>
        /// Hide the navigation and entity menu items.
        /// </summary>
        private void HideManagedItems()
        {
            foreach (BarItem navigationItem in navigationItems)
                navigationItem.Visibility = BarItemVisibility.Never;
            foreach (BarItem entityItem in entityItems)
                entityItem.Visibility = BarItemVisibility.Never;
        }

        /// <summary>
        /// If the user right clicks on a <see cref="TreeList"/> node then we want to show a <see cref="PopupMenu"/>.
        /// </summary>
        private void OnTreeMouseUp(Object sender, MouseEventArgs e)
        {
            // Hit testing uses the sender, but the data record is read from the treeList field, so
            // the handler expects to be wired to that tree. Right-clicks with Shift, Ctrl or Alt
            // held are ignored.
            TreeList tree = sender as TreeList;

            // Right
            // && No Modifier Keys
            // && State Regular
            if (e.Button != MouseButtons.Right ||
                (int)ModifierKeys != 0 ||
                tree.State != TreeListState.Regular)
                return;

            // Get the point that is clicked on.
            Point position = ((Control)tree).PointToClient(Control.MousePosition);

            // Get the control info, to get the hit against to check what node is clicked.
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo = tree.CalcHitInfo(position);

            // If where the user clicked intercepted a node.
            if (hitInfo is null || hitInfo.Node is null)
                return;

            // Get the relevant navigation object.
            NavigationTreeItem navigationItem = treeList.GetDataRecordByNode(hitInfo.Node) as NavigationTreeItem;

            // If the object is null.
            if (navigationItem is null)
                return;

            // Get the related context menu.
            PopupMenu popupMenu = GetContextMenu(navigationItem);

            // If context menu is null
            if (popupMenu is null)
                return;

            // If it's not selected?
            if (treeList.Selection.Contains(hitInfo.Node) is false)
                tree.FocusedNode = hitInfo.Node;

            // Show the popup.
            popupMenu.ShowPopup(Control.MousePosition);
        }

        /// <summary>
        /// Get the <see cref="PopupMenu"/> related to a <see cref="NavigationTreeItem"/>.
        /// </summary>
        private PopupMenu GetContextMenu(NavigationTreeItem navigationItem)
        {
            // Stays null for key types that match no case; OnTreeMouseUp then shows no popup.
            PopupMenu popupMenu = null;

            try
            {
                // Sites, partitions and labels share a case and are split by runtime type: a
                // LabelItem gets the keyword menu and everything else gets the group menu.
                switch (navigationItem.Key.Type)
                {
                    case NavigationTreeKey.NavigationItemType.Site:
                    case NavigationTreeKey.NavigationItemType.Partition:
                    case NavigationTreeKey.NavigationItemType.Label:
                        // Label items get the label menu; sites and partitions get the
                        // generic menu.
                        if (navigationItem is LabelItem)
                        {
                            popupMenu = m_menuKeyword;
                        }
                        else
                        {
                            popupMenu = m_menuNavGroup;
                        }
                        break;
                    case NavigationTreeKey.NavigationItemType.Hardware:
                        {
                            var info = ((HardwareTreeItem)navigationItem).Value;

                            // m_menuModule is the fallback for any hardware type or module type
                            // not matched below.
                            popupMenu = m_menuModule;

                            if (info._Type == HardwareInfoType.Controller)
                            {
                                popupMenu = m_menuController;
                            }
                            else if (info._Type == HardwareInfoType.IO)
                            {
                                popupMenu = m_menuThirdPartyController;
                            }
                            else if (info._Type == HardwareInfoType.LANModule)
                            {
                                // LAN modules that are controllers get the controller menu, and
                                // the four listed reader and door module types get the reader
                                // menu. Any other LAN module type keeps the module fallback.
                                switch (info.LANModuleType)
                                {
                                    case ModuleType.IntegritiController:
                                        popupMenu = m_menuController;
                                        break;
                                    case ModuleType.IntelligentLanAccessModule:
                                    case ModuleType.SingleLanAccessModule:
                                    case ModuleType.OctaveDoorModule:
                                    case ModuleType.OctaveSE4DoorModule:
                                        popupMenu = m_menuReaderModule;
                                        break;
                                }
                            }
                            else if (info._Type == HardwareInfoType.Output)
                            {
                                popupMenu = m_menuUnibusModule;
                            }
                            // Runs for every hardware item, whichever menu was picked, so the door
                            // slot items are ready before the popup shows.
                            ConfigureDoorMenu((HardwareTreeItem)navigationItem);
                        }
                        break;
                    default:
                        break;
                }

                // Runs for every key type, including ones that matched no case.
                UpdateMenuVisibility(navigationItem);
            }
            catch (Exception ex)
            {
                // Only the item name is logged, not the exception. The caller still receives any
                // menu assigned before the throw, without the UpdateMenuVisibility pass.
                Log.Write(LogLevel.Error, TS.TranslateFS("Error Populating Context Menu for Item '{0}'"), navigationItem.Name);
            }

            return popupMenu;
        }

        private void ConfigureDoorMenu(HardwareTreeItem navigationTreeItem)
        {
            // Very specific checks to show or hide doors readers.
            HardwareInfo info = navigationTreeItem.Value;


            IDoorAccessModule door = null;
            Int32 availableReaders = 0;
            Boolean showAccessElements = false;

            // The two OSDP buttons are shown for controllers and for LAN modules of these two door
            // module types, and hidden for all other hardware.
            List<ModuleType> doorAccessModuleTypes = new List<ModuleType>() {
                ModuleType.OctaveSE4DoorModule,
                ModuleType.OctaveDoorModule
            };

            if (info._Type == HardwareInfoType.Controller ||
                (info._Type == HardwareInfoType.LANModule &&
                doorAccessModuleTypes.Contains(info.LANModuleType)))
                showAccessElements = true;

            btnDistributeOSDPKeys.Visibility = showAccessElements ? BarItemVisibility.Always : BarItemVisibility.Never;
            btnSetOSDPAddress.Visibility = showAccessElements ? BarItemVisibility.Always : BarItemVisibility.Never;

            try
            {
                // A controller is loaded by natural key only when it passes the Integriti
                // controller check. Any exception during the lookup lands in the catch below,
                // which hides all door slots.
                if (info._Type == HardwareInfoType.Controller && ControllerBase.IsControllerIntegritiController((int)info._ID))
                {
                    door = ClientContext.ClientSession.DataServices.GetObjectById<ControlModule>(NaturalKey.Create(Convert.ToUInt16(info._ID), EntityType.IntegritiController, 1u));

                }
                else if (info._Type == HardwareInfoType.LANModule)
                {
                    // For a LAN module, the entity class comes from its module type. An object is
                    // fetched only when that class implements IDoorAccessModule, and the as-cast
                    // gives null for anything else.
                    Type moduleType = EntityManager.GetEntityInfo(info.LANModuleType).Type;

                    if (typeof(IDoorAccessModule).IsAssignableFrom(moduleType))
                        door = ClientContext.ClientSession.DataServices.GetObject(moduleType, info._ID) as IDoorAccessModule;
                }

                // Any hardware that resolves to no door module hides the door slot items and
                // returns here.
                if (door is null)
                {
                    for (Int32 n = 0; n < contextItems.Count; n++)
                        contextItems[n].Visibility = BarItemVisibility.Never;

                    return;
                }

                // The reader count only changes the wording of empty slots below: with zero
                // readers, the "new door" entry becomes "No Readers Available".
                availableReaders = DoorReaderAssociation.GetAvailableReaders(door).Count;
            }
            catch
            {
                // Couldn't resolve the door module; hide everything
                for (Int32 n = 0; n < contextItems.Count; n++)
                    contextItems[n].Visibility = BarItemVisibility.Never;

                return;
            }

            // Assumes every resolved door module is also a LANModuleBase. The list holds the slot
            // indexes that have a door access output.
            List<Int32> availableDoorAccessUnibusModules = ActionHelpers.GetDoorAccessOutputs(door, ((LANModuleBase)door).UnibusModules);

            // Check each door
            for (Int32 n = 0; n < contextItems.Count; n++)
            {
                // Slot n is shown only when it is within the module's door list and its index is
                // in the output list. For example, with 2 doors, 4 context items and outputs {0,
                // 1}, items 0 and 1 are shown and items 2 and 3 are hidden.
                if (door is not null && n < door.Doors.Count && availableDoorAccessUnibusModules.Contains(n))
                {
                    contextItems[n].Visibility = BarItemVisibility.OnlyInRuntime;

                    BarItem tag = contextItems[n];

                    if (door.Doors[n] is null)
                    {
                        if (availableReaders > 0)
                        {
                            // The caption and tag use the one-based lock number, so slot 0 becomes
                            // 'Lock 1' and is tagged with (module, 1).
                            tag.Caption = String.Format(TS.Translate("New Door On 'Lock {0}'"), n + 1);
                            tag.ImageOptions.SvgImage = ImageResources.Icon_Plus;
                            tag.Tag = new Tuple<LANModuleBase, Int32>((LANModuleBase)door, n + 1);
                        }
                        else
                        {
                            // The module and lock number are still stored in the tag, but the
                            // caption and icon no longer offer a new door.
                            tag.Caption = String.Format(TS.Translate("No Readers Available"));
                            tag.Glyph = null;
                            tag.ImageOptions.SvgImage = null;
                            tag.Tag = new Tuple<LANModuleBase, Int32>((LANModuleBase)door, n + 1);
                        }
                    }
                    else
                    {
                        tag.Caption = String.Format(TS.Translate("Edit '{0}'"), door.Doors[n].Name);
                        tag.ImageOptions.SvgImage = ImageResources.DBEdit_Door;
                        // For an existing door, the tag holds the door object itself instead of a
                        // (module, lock) tuple.
                        tag.Tag = door.Doors[n];
                    }
                }
                else
                    contextItems[n].Visibility = BarItemVisibility.Never;
            }
        }

        private void UpdateMenuVisibility(NavigationTreeItem navigationTreeItem)
        {
            // Items in the three managed lists are skipped; the selection and door methods set
            // their visibility.
            foreach (BarItem bar in barManager.Items)
            {
                if (contextItems.Contains(bar) || navigationItems.Contains(bar) || entityItems.Contains(bar))
                    continue;

                // Each item starts visible, and the checks below may override it in order, so the
                // last matching check wins.
                bar.Visibility = BarItemVisibility.Always;

                // Delete is hidden for the site with ID 1 whose parent ID is -1. A later
                // EntityTarget or sub-item check on the same item can still change that.
                if (bar.Id == cmdDelete.Id && navigationTreeItem is SiteItem site && site.Key.ID == 1 && site.ParentKey.ID == -1)
                {
                    bar.Visibility = BarItemVisibility.Never;
                }

                // If this is a bar content, then run specific logic
                if (bar.Tag is EntityTarget barContentTag)
                {
                    bar.Visibility = barContentTag.IsEnabled ? BarItemVisibility.Always : BarItemVisibility.Never;
                }

                // If we're on a category, then we run the following logic.
                if (bar is BarSubItem asSub)
                {
                    // if it contains ANY of the visible nav items, show it
                    bar.Visibility = HasVisibleLinks(asSub) ? BarItemVisibility.Always : BarItemVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Any link that is not Never counts, including door slots set to OnlyInRuntime, so a
        /// submenu stays visible if even one of its links is visible.
        /// </summary>
        private Boolean HasVisibleLinks(BarSubItem barSubItem)
        {
            foreach (BarItemLink link in barSubItem.ItemLinks)
            {
                if (link.Item.Visibility != BarItemVisibility.Never)
                    return true;
            }

            // Also reached when the submenu has no links at all, so an empty submenu is hidden.
            return false;
        }

        #endregion Context Menu
    }
}
