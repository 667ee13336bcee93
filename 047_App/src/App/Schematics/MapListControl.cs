/*
 * Shows the current map group's map references in a tree list, grouped under building rows by each
 * reference's GroupName, and keeps that tree in step with the vector graphics view in both
 * directions. The Model setter hooks collection, overlapping-map and map-selection events, and
 * those handlers rebuild the rows through UpdateNodes or change the selection. Edits made in the
 * tree (lock state, Z, building names, drag and drop, removal) are written to the map objects and
 * then pushed to the view. The m_isUpdating flag stops the tree's own SelectionChanged from
 * echoing programmatic changes back to the view. Buildings that the user adds but that hold no
 * maps yet live only in m_blankBuildings until a map takes their name.
 */
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace App.Schematics
{
    public partial class MapListControl : UserControl
    {
        /// <summary>
        /// Backing field for Model. Most handlers below dereference it without a null check, so
        /// Model must be set before the toolbar or tree is used.
        /// </summary>
        private SchematicMapEditor _mapEditControl = null;

        public MapListControl()
        {
            InitializeComponent();
            // Makes Z the primary sort and Name the secondary one, both ascending. For example,
            // maps "B" at Z 1, "A" at Z 1 and "C" at Z 0 list as C, A, B.
            colMinZ.SortIndex = 0;
            colName.SortIndex = 1;
            m_helpTextBox.Text = TS.Translate("Configure the maps to place on this Map Group, and configure the buildings to group them into.\r\nSelect the Z coordinate for each map to determine it's height/level on the building and the map group, where lower Z values are closer to the ground.\r\nOnce placed on a Map Group, maps must be unlocked before they can be moved.");
        }

        /// <summary>
        /// The setter detaches its three handlers from the previous editor before storing the new
        /// one, and then attaches them to the new one. Because of this, assigning the same editor
        /// twice still leaves a single subscription. An editor whose MapGroupRefs or
        /// VectorGraphicsManager is null gets no subscriptions.
        /// </summary>
        public SchematicMapEditor Model
        {
            get { return _mapEditControl; }
            set
            {
                //unsubscribe from Model objects
                if (_mapEditControl?.MapGroupRefs != null && _mapEditControl?.VectorGraphicsManager != null)
                {
                    _mapEditControl.MapGroupRefs.CollectionChanged -= SchematicMapGroupRefs_CollectionChanged;
                    _mapEditControl.VectorGraphicsManager.OnOverlappingMapListUpdate -= VectorGraphicsManager_OnOverlappingMapListUpdate;
                    _mapEditControl.VectorGraphicsManager.OnMapSelected -= VectorGraphicsManager_OnMapSelected;
                }

                _mapEditControl = value;

                //subscribe to Model objects
                if (_mapEditControl?.MapGroupRefs != null && _mapEditControl?.VectorGraphicsManager != null)
                {
                    _mapEditControl.MapGroupRefs.CollectionChanged += SchematicMapGroupRefs_CollectionChanged;
                    _mapEditControl.VectorGraphicsManager.OnOverlappingMapListUpdate += VectorGraphicsManager_OnOverlappingMapListUpdate;
                    _mapEditControl.VectorGraphicsManager.OnMapSelected += VectorGraphicsManager_OnMapSelected;
                }
            }
        }

        #region Events Handling

        /// <summary>
        /// Triggers when the map is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="mapId"></param>
        private void VectorGraphicsManager_OnMapSelected(object sender, Guid mapId)
        {
            // Setting node.Selected raises SelectionChanged, and the flag makes that handler
            // return before it sends the selection back to the view.
            m_isUpdating = true;

            //update selection when when maps are selected
            if (mapId == Guid.Empty)
            {
                //clear the selection
                m_treeList.Selection.UnselectAll();
            }
            else
            {
                //find and select the map with the id
                m_treeList.NodesIterator.DoLocalOperation((node) =>
                {
                    // Building rows have a string ID, so the pattern test leaves them unselected.
                    // Every map row whose GUID differs from mapId is deselected as well.
                    var data = m_treeList.GetDataRecordByNode(node) as MapNodeDetails;
                    if (data == null)
                        return;

                    //find and select the map
                    node.Selected = data.ID is Guid guid ? guid == mapId : false;

                }, m_treeList.Nodes);
            }

            m_isUpdating = false;
        }

        /// <summary>
        /// Update when selection is changed in treelist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_treeList_SelectionChanged(object sender, EventArgs e)
        {
            //enable/disable remove button
            btnRemove.Enabled = m_treeList.Selection.Count > 0;

            //return early if the map editor has not been set
            if (m_isUpdating || _mapEditControl == null)
                return;

            // Only map rows count, so selected building rows are ignored. With no map selected,
            // nothing is sent and the view keeps its current selection.
            List<RefSchematicMapGroup> selectedMaps = GetSelectedMaps();

            //if more than one map selected, unselect all
            if (selectedMaps.Count > 1)
            {
                // Passing null clears the view's selection, because the view cannot show several
                // maps as selected.
                _mapEditControl.VectorGraphicsManager.SelectMap(null, false);
            }
            else if (selectedMaps.Count == 1)
            {
                _mapEditControl.VectorGraphicsManager.SelectMap(selectedMaps[0].SchematicMap.ID.ToString(),
                    false);
            }
        }

        /// <summary>
        /// Handle overlapping map update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VectorGraphicsManager_OnOverlappingMapListUpdate(object sender, System.Collections.Generic.List<OverlappingMap> e)
        {
            // Each overlapping entry's Name becomes the matching reference's GroupName, so the
            // overlap result decides which building a map belongs to. Entries with no matching
            // reference in the current group are skipped.
            foreach (var item in e)
            {
                RefSchematicMapGroup mapRef =
                    _mapEditControl.CurrentMapGroup.SchematicMapGroupRefs.FirstOrDefault(groupRef => groupRef.SchematicMap.ID == item.Id);

                if (mapRef != null)
                {
                    mapRef.GroupName = item.Name;

                }
            }
            UpdateNodes();
        }

        /// <summary>
        /// Update nodes when the schematic map group is changed
        /// </summary>
        private void SchematicMapGroupRefs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Check whether the current thread is the creator thread.
            if (InvokeRequired)
            {
                //if not, then invoke the function call through the main thread using a delegate.
                try
                {
                    // Invoke re-enters this method on the UI thread, where InvokeRequired is
                    // false. Any exception from Invoke is logged as a warning, and that change is
                    // not applied to the tree.
                    Invoke(new MethodInvoker(() =>
                    {
                        SchematicMapGroupRefs_CollectionChanged(sender, e);
                    }));
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.WARN, ex, "Could not invoke collectionChanged");
                }
                return;
            }

            //as we are getting this from the main thread, we are just updating the nodes in the treelist
            UpdateNodes(true);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Update the treelist with treenodes
        /// </summary>
        /// <param name="expand"></param>
        private void UpdateNodes(bool expand = false)
        {
            // Builds a flat list of rows, a building row followed by its maps, and the tree nests
            // them through ParentName. The flag stays set while the data source is swapped.
            m_isUpdating = true;
            List<MapNodeDetails> mapDetails = new List<MapNodeDetails>();
            foreach (var group in _mapEditControl.CurrentMapGroup.SchematicMapGroupRefs.GroupBy(mapRef => mapRef.GroupName))
            {
                // Adjusts the MaxZ values of this group's maps before their rows are created.
                OrderByGroupHeightValues(group.ToList());
                // References with a blank GroupName get no building row, so no row acts as their
                // parent.
                if (!string.IsNullOrWhiteSpace(group.Key))
                    mapDetails.Add(new MapNodeDetails(group.Key));
                // Maps are listed by ascending MinZ. Every rebuild resends each map's lock state
                // to the view as IsLocationEditEnabled.
                foreach (var map in group.OrderBy(item => item.SchematicMap.MinZ))
                {
                    mapDetails.Add(new MapNodeDetails(map));

                    //Update the unlocked status of the map
                    _mapEditControl.VectorGraphicsManager.SendMapPropertiesToJS(map.SchematicMap.ID,
                        new IXLAVO.Integriti.VectorGraphics.MapFormat()
                        {
                            IsLocationEditEnabled = map.SchematicMap.MapUnlocked
                        });
                }

            }
            // A blank building whose name now matches a real building row, for example after a map
            // was dropped into "Building 2", is discarded. The other blank buildings are appended
            // so that empty buildings survive a rebuild.
            List<MapNodeDetails> nodesToRemove = new List<MapNodeDetails>();
            foreach (var item in m_blankBuildings)
            {
                if (mapDetails.Any(detail => detail.Type == MapNodeDetails.NodeType.Building && detail.Name == item.Name))
                {
                    nodesToRemove.Add(item);
                    continue;
                }

                mapDetails.Add(item);
            }

            // The list bound next is deduplicated by ID, keeping only the first row for each map
            // GUID or building name. This stops a blank building and a real building of the same
            // name from both showing.
            m_blankBuildings.RemoveAll(node => nodesToRemove.Contains(node));

            //add nodes in the treelist
            m_bindingSourceGroups.DataSource = mapDetails.GroupBy(i => i.ID).Select((i) => i.First()).ToList();

            m_isUpdating = false;

            // Only the collection-changed path asks for the tree to be expanded.
            if (expand)
                m_treeList.ExpandAll();
        }

        #region MenuBar Dropdown Events

        private void btnAddMap_ItemClick(object sender, ItemClickEventArgs e)
        {
            _mapEditControl.LoadAllMaps();
        }

        /// <summary>
        /// Create a new Empty building node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddBuilding_ItemClick(object sender, ItemClickEventArgs e)
        {
            //get the name of the building to add
            var buildingName = string.Empty;
            // Tries "Building 1", "Building 2" and so on until no building row in m_treeList.Nodes
            // has that name. With "Building 1" and "Building 2" present, the result is "Building
            // 3".
            int buildingNumber = 1;
            while (true)
            {
                buildingName = TS.TranslateFS("Building {0}", buildingNumber);

                bool isUnique = true;
                foreach (TreeListNode item in m_treeList.Nodes)
                {
                    var nodeData = m_treeList.GetDataRecordByNode(item) as MapNodeDetails;
                    if (nodeData != null && nodeData.Type == MapNodeDetails.NodeType.Building
                        && nodeData.Name == buildingName)
                    {
                        isUnique = false;
                        break;
                    }
                }

                if (isUnique)
                    break;
                buildingNumber++;
            }

            //add the building to the blank buildings list
            var BlankNode = new MapNodeDetails(buildingName);
            // The row goes into m_blankBuildings so the next UpdateNodes keeps it. It also goes
            // into the binding source so it shows at once, without a rebuild.
            m_blankBuildings.Add(BlankNode);
            m_bindingSourceGroups.Add(BlankNode);
        }

        /// <summary>
        /// Collects the maps to remove from selected map rows and from the children of selected
        /// building rows. The HashSet keeps a map once even when it and its building are both
        /// selected. Selected buildings that have no children are only dropped from
        /// m_blankBuildings.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            //get the selected maps
            HashSet<RefSchematicMapGroup> selectedMaps = new HashSet<RefSchematicMapGroup>();
            List<MapNodeDetails> nodesToRemove = new List<MapNodeDetails>();
            bool isBuildingNodeWithChildrenSelected = false;
            //loop over all selected nodes
            foreach (TreeListNode item in m_treeList.Selection)
            {
                var nodeData = m_treeList.GetDataRecordByNode(item) as MapNodeDetails;
                if (nodeData == null)
                    continue;

                //if it's selected node is a map (leaf node), add it to the hashset
                if (nodeData.Type == MapNodeDetails.NodeType.Map)
                    selectedMaps.Add(nodeData.MapRef);

                //if it's a group node, check wether it has a map as child
                else if (nodeData.Type == MapNodeDetails.NodeType.Building)
                {
                    if(item.Nodes.Count == 0)
                    {
                        nodesToRemove.Add(nodeData);
                        continue;
                    }

                    isBuildingNodeWithChildrenSelected = true;

                    //loop over group nodes childrens, try to cast to maps, and add them to the hashset
                    foreach (TreeListNode child in item.Nodes)
                    {
                        var childData = m_treeList.GetDataRecordByNode(child) as MapNodeDetails;
                        if (childData != null && childData.Type == MapNodeDetails.NodeType.Map)
                        {
                            selectedMaps.Add(childData.MapRef);
                        }
                    }
                }
            }

            if (isBuildingNodeWithChildrenSelected)
            {
                // The prompt appears only when a building with maps is selected. Answering No
                // cancels everything, including the removal of empty buildings.
                if (MessageBox.Show("WARNING: Maps within selected building(s) will also be deleted. \nWould you like to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }

            m_blankBuildings.RemoveAll(node => nodesToRemove.Contains(node));

            // The rebuild runs first so removed empty buildings vanish from the tree. The selected
            // maps are then removed and the overlap data rebuilt.
            UpdateNodes();
            _mapEditControl.RemoveMapGroups(selectedMaps.ToList());
            _mapEditControl.BuildOverlappingMaps();
        }

        /// <summary>
        /// Auto Group maps based on zoom
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGroupMap_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Runs AutoGroupMaps only when the user answers Yes.
            if(MessageBox.Show("Are you sure you want to auto group maps into Buildings? \n\nThis will replace your existing Buildings.", "Confirm Auto Group", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _mapEditControl.AutoGroupMaps();
            }            
        }

        private void m_treeList_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a building row or an empty area does nothing. Only map rows zoom the
            // view.
            var focusedRowData = m_treeList.GetFocusedRow() as MapNodeDetails;
            if(focusedRowData == null || !(focusedRowData.Type == MapNodeDetails.NodeType.Map))
            {
                return;
            }

            _mapEditControl.VectorGraphicsManager.ZoomToMap(focusedRowData.ID.ToString(), 50);
        }

        /// <summary>
        /// Enable readonly/text edit based on wether node is a map or building
        /// </summary>
        private void m_treeList_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // Building rows get the button editor in the name column. They also get a bare
            // RepositoryItem in the Z and lock columns, so those cells show no check box or value
            // editor. Map rows keep each column's own editor.
            var focusedRowData = m_treeList.GetDataRecordByNode(e.Node) as MapNodeDetails;

            if (focusedRowData == null)
                return;

            if(focusedRowData.Type != MapNodeDetails.NodeType.Building)
            {
                return;
            }

            if (e.Column == colName)
            {
                e.RepositoryItem = btnEditGroupName;
            }
            else if(e.Column == colMinZ || e.Column == colMapUnlocked)
            {
                e.RepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItem();
            }
        }

        /// <summary>
        /// The building's old name is taken from the editor text. A cancelled or empty input, or an
        /// unchanged name, ends the method. For example, renaming "Building 1" to "North" renames
        /// the focused building row and moves every map whose ParentName is "Building 1" to "North"
        /// by writing the reference's GroupName.
        /// </summary>
        private void btnEditGroupName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var editor = sender as DevExpress.XtraEditors.ButtonEdit;

            var oldName = editor.Text;
            var newName = DevExpress.XtraEditors.XtraInputBox.Show(TS.Translate("Enter new Building name:"), TS.Translate("Update Building Name"), oldName);

            if (string.IsNullOrEmpty(newName))
                return;
            if (oldName == newName)
                return;

            var focusedRowData = m_treeList.GetFocusedRow() as MapNodeDetails;
            if (focusedRowData?.Type == MapNodeDetails.NodeType.Building)
            {
                focusedRowData.Name = newName;
            }

            m_treeList.NodesIterator.DoLocalOperation((node) =>
            {
                var data = m_treeList.GetDataRecordByNode(node) as MapNodeDetails;
                if (data == null)
                    return;

                if (data.ParentName == oldName)
                {
                    data.ParentName = newName;
                }
            }, m_treeList.Nodes);


            // Overlap data is rebuilt from the new group names before the rows are rebuilt.
            _mapEditControl.BuildOverlappingMaps();
            UpdateNodes();
        }

        /// <summary>
        /// Stops map names from being edited in place, while building rows go on to their button
        /// editor.
        /// </summary>
        private void m_treeList_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_treeList.FocusedColumn == colName)
            {
                var focusedRowData = m_treeList.GetFocusedRow() as MapNodeDetails;
                if (focusedRowData != null && focusedRowData.MapRef != null)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Closing the editor posts the check value to the row at once, so CellValueChanged fires
        /// on the click and not when focus leaves.
        /// </summary>
        private void chkEditMapLocked_CheckedChanged(object sender, EventArgs e)
        {
            m_treeList.CloseEditor();
        }
        #endregion


        /// <summary>
        /// Group nodes on drag begin operations
        /// </summary>
        private void m_treeList_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            // Only map rows can be dragged, so buildings cannot be moved or nested.
            var data = m_treeList.GetDataRecordByNode(e.Node) as MapNodeDetails;
            e.CanDrag = data?.Type == MapNodeDetails.NodeType.Map;
        }

        /// <summary>
        /// Group nodes on dragover operations
        /// </summary>
        private void m_treeList_BeforeDropNode(object sender, BeforeDropNodeEventArgs e)
        {
            // Dropping onto a map row is cancelled, so a map can never become another map's child.
            var data = m_treeList.GetDataRecordByNode(e.DestinationNode) as MapNodeDetails;
            e.Cancel = data?.Type == MapNodeDetails.NodeType.Map;
        }

        /// <summary>
        /// Update nodes on drag sucess operations
        /// </summary>
        private void m_treeList_AfterDropNode(object sender, AfterDropNodeEventArgs e)
        {
            // A failed or cancelled drop changes nothing, so the tree is not rebuilt.
            if (!e.IsSuccess)
                return;

            // The rebuild reads each map's GroupName, so the tree shows the map under its new
            // building.
            UpdateNodes();

            e.DestinationNode?.ExpandAll();
            _mapEditControl.BuildOverlappingMaps();
        }

        /// <summary>
        /// Update the schematic map configs when changed
        /// </summary>
        private void m_treeList_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only the lock and Z columns have follow-up work. Name edits go through the building
            // rename button.
            if(e.Column == colMapUnlocked)
            {
                OnMapUnlockedChanged(e);
            }
            else if(e.Column == colMinZ)
            {
                OnLevelHeightChanged(e);
            }
        }

        /// <summary>
        /// The checked state means unlocked, and it is sent as IsLocationEditEnabled. Building rows
        /// are ignored.
        /// </summary>
        private void OnMapUnlockedChanged(CellValueChangedEventArgs e)
        {
            var data = m_treeList.GetDataRecordByNode(e.Node) as MapNodeDetails;

            //return if data is null or if it's not a leaf node
            if (data == null || data.Type != MapNodeDetails.NodeType.Map)
                return;

            _mapEditControl.VectorGraphicsManager.SendMapPropertiesToJS((Guid)data.ID, new MapFormat()
            {
                IsLocationEditEnabled = (bool)e.Value
            });
        }

        private void OnLevelHeightChanged(CellValueChangedEventArgs e)
        {
            // The refresh re-sorts the rows, because Z is the primary sort order.
            m_treeList.RefreshDataSource();

            var data = m_treeList.GetDataRecordByNode(e.Node) as MapNodeDetails;

            if (data == null || data.MapRef == null)
                return;

            // Only MinZ is sent, although the MinZ setter may have raised MaxZ as well.
            _mapEditControl.VectorGraphicsManager.SendMapPropertiesToJS((Guid)data.ID, new MapFormat()
            {
                MinZ = data.MapRef.SchematicMap.MinZ,
            });

            _mapEditControl.BuildOverlappingMaps();
        }
        #endregion

        #region helper methods
        /// <summary>
        /// Returns the references of the selected map rows in selection order, skipping building
        /// rows.
        /// </summary>
        private List<RefSchematicMapGroup> GetSelectedMaps()
        {
            List<RefSchematicMapGroup> selectedMaps = new List<RefSchematicMapGroup>();

            foreach (TreeListNode item in m_treeList.Selection)
            {
                var nodeData = m_treeList.GetDataRecordByNode(item) as MapNodeDetails;
                if (nodeData == null)
                    continue;

                //if it's selected node is a map (leaf node), add it to the list
                if (nodeData.Type == MapNodeDetails.NodeType.Map)
                    selectedMaps.Add(nodeData.MapRef);
            }
            return selectedMaps;
        }

        /// <summary>
        /// Order the height values of the list of Maps
        /// </summary>
        private void OrderByGroupHeightValues(List<RefSchematicMapGroup> mapList)
        {
            // Walks the maps from highest MinZ down. maximumZ holds the MinZ of the last map that
            // was adjusted and starts at 0. A map whose MaxZ is below its MinZ, or above maximumZ,
            // gets MaxZ set to the larger of maximumZ and its MinZ. Example with MinZ/MaxZ pairs
            // 10/5, 5/20 and 0/0: the first becomes 10/10 with maximumZ 10, the second becomes
            // 5/10 with maximumZ 5, and the third is left as 0/0.
            double maximumZ = 0;

            foreach (var item in mapList.Select((i) => i.SchematicMap).OrderByDescending(j => j.MinZ))
            {
                if(item.MaxZ < item.MinZ || item.MaxZ > maximumZ)
                {
                    item.MaxZ = Math.Max(maximumZ, item.MinZ);
                    maximumZ = item.MinZ;
                }
            }
        }
        #endregion

        #region private field

        /// <summary>
        /// One row type for both kinds of node. Type is Map when MapRef is set and Building
        /// otherwise. A building's ID is its name and a map's ID is its GUID, and a map row's
        /// ParentName, which is its GroupName, matches the ID of its building row.
        /// </summary>
        public class MapNodeDetails
        {
            private string m_buildingName;

            public MapNodeDetails(string groupName)
            {
                m_buildingName = groupName;
            }
            public MapNodeDetails(RefSchematicMapGroup mapRef)
            {
                MapRef = mapRef;
            }

            public NodeType Type => MapRef == null ? NodeType.Building : NodeType.Map;

            public RefSchematicMapGroup MapRef { get; set; }

            public object ID
            {
                get => MapRef?.SchematicMap == null ? (object)m_buildingName : MapRef.SchematicMap.ID;
                // The setter ignores values, so binding writes to ID have no effect.
                set { }
            }

            public string Name
            {
                // Only building rows can be renamed through this property. Map names come from the
                // map itself.
                get => MapRef?.SchematicMap?.Name == null ? m_buildingName : MapRef.SchematicMap.Name;
                set
                {
                    if (Type != NodeType.Building)
                        return;

                    m_buildingName = value;
                }
            }

            public string ParentName
            {
                // Building rows return null. Setting the value on a map row moves that map to
                // another building.
                get => MapRef?.GroupName;
                set
                {
                    if (Type != NodeType.Map)
                        return;

                    MapRef.GroupName = value;
                }
            }

            public double? MinZ
            {
                // Building rows return null, which leaves their Z cell empty.
                get => MapRef?.SchematicMap?.MinZ;
                set
                {
                    // A null value is stored as 0. MaxZ is raised to match when it ends up below
                    // MinZ, so setting MinZ 3 on a map with MaxZ 2 gives MaxZ 3.
                    if (MapRef?.SchematicMap == null)
                        return;
                    MapRef.SchematicMap.MinZ = value.GetValueOrDefault();
                    if (MapRef?.SchematicMap.MaxZ < MapRef?.SchematicMap.MinZ)
                    {
                        MapRef.SchematicMap.MaxZ = value.GetValueOrDefault();
                    }
                }
            }

            public bool MapUnlocked
            {
                // Building rows report false.
                get => MapRef?.SchematicMap?.MapUnlocked ?? false;
                set
                {
                    if (MapRef?.SchematicMap == null)
                        return;
                    MapRef.SchematicMap.MapUnlocked = value;
                }
            }

            public enum NodeType
            {
                Map,
                Building,
            }
        }

        /// <summary>
        /// True while the control itself changes rows or selection. Read by SelectionChanged.
        /// </summary>
        private bool m_isUpdating;
        /// <summary>
        /// User-added buildings that hold no maps yet. UpdateNodes adds them to the rows and drops
        /// each one once a map carries its name.
        /// </summary>
        private List<MapNodeDetails> m_blankBuildings = new List<MapNodeDetails>();
        #endregion
    }
}
