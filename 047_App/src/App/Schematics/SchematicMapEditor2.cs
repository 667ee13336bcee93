/*
 * Hosts a schematic map editing workspace inside a DevExpress user control, surrounded by docked
 * side panels, a tool bar, a main menu bar and a status bar. The constructor hooks the workspace's
 * events to handlers here and hands the same workspace to every side panel, so each panel reads
 * and edits one shared map. Selections made in the workspace are reduced to a single non-group
 * element for the property, linked-item and action panels, and are also raised to hosts through
 * SelectionChanged. The dock layout can be read and written as XML, and SaveLayoutState captures
 * the layout that Reset View later restores. A flag keeps the zoom box and the workspace's zoom in
 * step without feeding updates back and forth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using static IXLAVO.Integriti.VectorGraphics.Formats.ApplicationFormat;
using DesignTools;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Editor control that owns the workspace, its side panels and its bars; hosts pick a map
    /// through SetSchematic and can save or restore the panel arrangement through LayoutXml.
    /// </summary>
    public class SchematicMapEditor2 : XtraUserControl
    {
        /// <summary>
        /// Layout captured by SaveLayoutState and restored by Reset View; it stays null until
        /// SaveLayoutState has been called.
        /// </summary>
        private string m_defaultLayoutXml;

        // dynamic fields
        // to be set on reopening a schematic
        private SchematicMap m_schematicFromTechList;

        // internal variables
        private LayerContainer m_currentContainer;

        /// <summary>
        /// Used by other components to get access to the properties selected for this map
        /// </summary>
        public SearchablePropertyGrid MapProperties { get { return m_ctlMapProperties1.PropertyGrid; } }

        /// <summary>
        /// Dock panel layout as xml
        /// </summary>
        public string LayoutXml
        {
            // Serialises the dock manager's current layout into a memory stream and reads it back
            // as a string.
            get
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    m_dockManager.SaveLayoutToStream(stream);

                    // convert the stream to text
                    stream.Seek(0, SeekOrigin.Begin);
                    // The stream was rewound above because saving leaves the position at the end,
                    // and reading from there would return an empty string.
                    var reader = new StreamReader(stream);
                    var retVal = reader.ReadToEnd();
                    return retVal;
                }
            }
            // The incoming XML is first passed through ActionHelpers.AddDockedAsTabbedDocument,
            // then encoded as UTF-8 bytes for the dock manager to restore from.
            set
            {
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(ActionHelpers.AddDockedAsTabbedDocument(value))))
                {
                    m_dockManager.RestoreLayoutFromStream(stream);
                }
                // Restoring can show or hide panels without raising ClosedPanel, so the View menu
                // check buttons are resynchronised here.
                SetDynamicControlStates();
            }
        }

        // ##### Event to be delegated to the consuming classes #####
        public class SelectionChangedEventArgs2 : EventArgs
        {
            private List<Element> m_currentSelection;
            private VectorTool m_currentTool;
            private SchematicMap m_currentMap;

            public SelectionChangedEventArgs2()
            {
            }

            public List<Element> CurrentSelection { get => m_currentSelection; set => m_currentSelection = value; }
            public VectorTool CurrentTool { get => m_currentTool; set => m_currentTool = value; }
            public SchematicMap CurrentMap { get => m_currentMap; set => m_currentMap = value; }
        }
        // ##### Event to be delegated to the consuming classes #####  
        public event EventHandler<SelectionChangedEventArgs2> SelectionChanged;


        // ##### EVENTS #####
        // Send event to parent once ObservableCollection is changed
        void SelectionChangedEvent()
        {
            // Builds a snapshot of the current selection, tool and map for consumers of
            // SelectionChanged.
            var args = new SelectionChangedEventArgs2();
            // Each null-conditional step falls back to an empty list when there is no map control
            // or no selection, so CurrentSelection is never null; ToList gives consumers their own
            // list.
            args.CurrentSelection = m_vgMapEditingWorkspace.SchematicMapControl?.Selection?.Elements?.ToList() ?? new List<Element>();
            args.CurrentTool = m_vgMapEditingWorkspace.ActiveTool;
            args.CurrentMap = m_currentContainer?.CurrentSchematic;

            // Invoke runs the handlers on the control's UI thread and blocks the caller until they
            // return, so subscribers can touch controls directly.
            Invoke(new MethodInvoker(() =>
            {
                SelectionChanged?.Invoke(this, args);
            }));
        }

        /// <summary>
        /// Debounce window for committing element-property edits; LayerContainer_ElementChanged
        /// passes CommitElementProperties to it each time the shown element's format changes.
        /// </summary>
        readonly ThrottledAction m_mapViewThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(500));
        /// <summary>
        /// Despite its name, true means edits typed into the zoom box are sent to the workspace.
        /// OnZoomChangedEvent clears it before writing the box, and clicking the box sets it again.
        /// </summary>
        bool m_ignoreZoomValueChange = true;

        /// <summary>
        /// Designer setup runs first, because every field used below is created in
        /// InitializeComponent.
        /// </summary>
        public SchematicMapEditor2()
        {
            InitializeComponent();

            // Without a graphics manager the control stays inert: no events are wired, no tool
            // buttons are built, and the side panels never receive the workspace.
            if (m_vgMapEditingWorkspace.VectorGraphicsManager == null)
            {
                return;
            }

            m_vgMapEditingWorkspace.VectorGraphicsManager.BrowserReady += VectorGraphicsManager_BrowserReady;
            m_vgMapEditingWorkspace.ToolChanged += VgManager_ActiveToolChanged;
            m_vgMapEditingWorkspace.History.Changed += History_HistoryChanged;
            m_vgMapEditingWorkspace.VectorGraphicsManager.ZoomUpdate += OnZoomChangedEvent;
            // A double-click in the workspace is treated as a selection change and opens the
            // element panels on their first tab.
            m_vgMapEditingWorkspace.OnObjectDoubleClicked += VgManager_SelectionChanged;
            m_vgMapEditingWorkspace.ElementsTabRequested += OnTabElementsSelected;
            m_vgMapEditingWorkspace.VectorGraphicsManager.MouseMove += VgManager_MouseMove;
            m_vgMapEditingWorkspace.OnMapChanged += VgManager_MapGet;

            // The check box starts from the workspace's own setting, which the designer sets to
            // true.
            m_autoSwitchTool.EditValue = m_vgMapEditingWorkspace.SwitchToDefaultToolAfterElementAdd;
            InitToolbar();

            // share all the things!
            m_elementList.Document = m_vgMapEditingWorkspace;
            m_ctlLayerList.Document = m_vgMapEditingWorkspace;
            m_ctlMapProperties1.Editor = m_vgMapEditingWorkspace;
            m_ctlElementProperties.ParentView = m_vgMapEditingWorkspace;
            m_ctlElementLinkedItems.ParentView = m_vgMapEditingWorkspace;
            m_ctlElementActionAndCommand.ParentView = m_vgMapEditingWorkspace;

            // Forcing dock initialisation gives the panels their real visibility before
            // SetDynamicControlStates reads them.
            m_dockManager.ForceInitialize();

            SetDynamicControlStates();
        }

        /// <summary>
        /// Stores the current dock layout as the layout restored by Reset View.
        /// </summary>
        public void SaveLayoutState()
        {
            // Dock initialisation is forced so the captured layout is complete even if the control
            // has not been shown yet; call this after the intended default arrangement is in
            // place.
            m_dockManager.ForceInitialize();
            m_defaultLayoutXml = LayoutXml;
        }

        // ##### EVENT HANDLERS #####

        /// <summary>
        /// Events being listened to
        /// </summary>
        private void VgManager_MapGet(object sender, EventArgs e)
        {
            // The map has changed, so any element still shown in the side panels belongs to the
            // old map and is cleared first.
            m_ctlElementProperties.SetElement(null);
            m_ctlElementLinkedItems.LoadElement(null);
            m_ctlElementActionAndCommand.SetElement(null);

            if (m_currentContainer != null)
            {
                // Detach from the previous container so its format changes stop reaching this
                // control and the new container is never subscribed twice.
                m_currentContainer.ElementFormatChanged -= LayerContainer_ElementChanged;
            }

            var layerContainer = m_vgMapEditingWorkspace.SchematicMapControl;
            if (layerContainer == null)
            {
                if (m_currentContainer != null)
                {
                    m_currentContainer.ElementFormatChanged -= LayerContainer_ElementChanged;
                }

                m_currentContainer = null;
                return;
            }

            // Only the current container's ElementFormatChanged drives
            // LayerContainer_ElementChanged.
            m_currentContainer = layerContainer;
            m_currentContainer.ElementFormatChanged += LayerContainer_ElementChanged;
        }

        private void VectorGraphicsManager_BrowserReady(object sender, EventArgs e)
        {
            // Once the graphics view is ready, the workspace's default tool is activated, which in
            // turn raises ToolChanged.
            m_vgMapEditingWorkspace.ActivateTool(m_vgMapEditingWorkspace.GetDefaultToolType());
        }

        private void History_HistoryChanged(object sender, EventArgs e)
        {
            // Undo and Redo start disabled in the designer and are enabled only when the history
            // reports something to undo or redo.
            barButtonRedo.Enabled = m_vgMapEditingWorkspace.History.CanRedo;
            barButtonUndo.Enabled = m_vgMapEditingWorkspace.History.CanUndo;
        }

        private void VgManager_ActiveToolChanged(object sender, EventArgs e)
        {
            // Finds the tool button whose Tag ToolInfo equals the active tool's ToolInfo; with no
            // active tool the comparison is against null, no link matches, and no button changes.
            BarItemLink barItemLink = barTools.ItemLinks.FirstOrDefault(Predicate => Predicate.Item.Tag is ToolInfo toolInfo && toolInfo.Equals(m_vgMapEditingWorkspace.ActiveTool?.ToolInfo));
            if (barItemLink != null)
            {
                (barItemLink.Item as BarButtonItem).Down = true;
            }
            // Tool changes are also reported through SelectionChanged, since its arguments carry
            // the current tool.
            SelectionChangedEvent();
        }

        // ##### EVENTS ##### (END)

        private void InitToolbar()
        {
            // Adds one check button per workspace tool, in the order of Tools, each with its
            // 16-pixel icon stored in a shared image collection.
            ImageCollection imageCollection = new ImageCollection();
            foreach (VectorTool toolData in m_vgMapEditingWorkspace.Tools)
            {
                int imageIndex = imageCollection.Images.Add(toolData.ToolInfo.Icon16, toolData.ToolInfo.Name);
                BarButtonItem barItem = new BarButtonItem(m_barManagerMain, toolData.ToolInfo.Name, imageIndex);
                barItem.Hint = toolData.ToolInfo.HelpText;
                barItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                barItem.ItemClick += BarItem_ItemClick;
                barItem.Tag = toolData.ToolInfo;
                barItem.ButtonStyle = BarButtonStyle.Check;
                // Sharing group index 1 lets pressing one tool button release the others.
                barItem.GroupIndex = 1;

                barTools.AddItem(barItem);
                // BeginGroup is set on the link that was just added, so tools flagged with
                // BeginGroup get a separator before them.
                barTools.ItemLinks.Last().BeginGroup = toolData.BeginGroup;
            }

            // The image collection is attached after all icons are added, so each imageIndex above
            // refers to its final slot.
            m_barManagerMain.Images = imageCollection;

            // Both combos are filled from their enum types before the workspace's current modes
            // are shown in them; their EditValueChanged handlers cast the item values back to
            // those enums.
            ActionHelpers.PopulateEnumItems(m_repoItemCboTooltip, typeof(ShowTooltips));
            m_barEditItemTooltip.EditValue = m_vgMapEditingWorkspace.TooltipMode;
            ActionHelpers.PopulateEnumItems(m_repoItemCboShowFov, typeof(ShowFovs));
            m_barEditItemShowFov.EditValue = m_vgMapEditingWorkspace.FovMode;
        }

        /// <summary>
        /// Because the buttons are check-style, clicking an already-pressed tool releases it; that
        /// release is skipped, so the workspace keeps its active tool.
        /// </summary>
        private void BarItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Tool selection currently acts more like a toggle, so ignore ItemClick if button was unpressed
            if (e.Item.Tag is ToolInfo toolInfo && e.Item is BarButtonItem barButtonItem && barButtonItem.Down)
                m_vgMapEditingWorkspace.ActivateTool(toolInfo.ToolType);
        }

        /// <summary>
        /// Returns early when a schematic with the same ID is already set, so reselecting the same
        /// map does not reload it. The first call always goes through because the field starts
        /// null.
        /// </summary>
        internal void SetSchematic(SchematicMap schematicMapFromTechList)
        {
            if (m_schematicFromTechList != null && m_schematicFromTechList.ID == schematicMapFromTechList.ID)
            {
                return;
            }

            m_schematicFromTechList = schematicMapFromTechList;
            m_vgMapEditingWorkspace.SetSchematic(m_schematicFromTechList);
        }

        public void ReloadView()
        {
            // Does nothing when no map is loaded.
            m_vgMapEditingWorkspace.SchematicMapControl?.ReloadView();
        }

        private void VgManager_SelectionChanged(object sender, EventArgs e)
        {
            // The event's sender is expected to be the selection itself; consumers are notified
            // before the side panels are loaded on their first tab.
            SchematicSelection selection = sender as SchematicSelection;
            SelectionChangedEvent();
            var elements = selection.Elements;
            OnTabElementsSelected(elements, VectorDocumentViewBase.TabbedElementsArgs.ElementTabKind.FirstTab);
        }

        private void OnTabElementsSelected(object sender, VectorDocumentViewBase.TabbedElementsArgs e)
        {
            // Forwards tab requests from the workspace, keeping the tab kind it asked for.
            OnTabElementsSelected(e.Elements, e.TabPage);
        }

        private void OnTabElementsSelected(IEnumerable<Element> elements, VectorDocumentViewBase.TabbedElementsArgs.ElementTabKind tabPage)
        {
            // Group elements are excluded before counting, so panels only ever show a single plain
            // element.
            IEnumerable<Element> nonGroupElements = elements.Where(element => !(element is GroupElement)) ?? new List<Element>();
            // For example, a selection of {group, rectangle} shows the rectangle; {rectangle,
            // circle} or {group} gives null, which clears all three panels.
            Element singleElement = nonGroupElements.Count() == 1 ? nonGroupElements.First() : null;
            m_ctlElementProperties.SetElement(singleElement);
            m_ctlElementActionAndCommand.SetElement(singleElement);
            m_ctlElementLinkedItems.LoadElement(singleElement);
        }

        /// <summary>
        /// Only changes to the element shown in the properties panel matter here; format changes to
        /// other elements are ignored.
        /// </summary>
        private void LayerContainer_ElementChanged(object sender, ElementFormatEventArgs e)
        {
            if (e.Element != m_ctlElementProperties.SelectedElement)
            {
                return;
            }
            m_mapViewThrottle.Debounce(CommitElementProperties, false);
        }

        private void CommitElementProperties()
        {
            // Marshals the commit onto the UI thread, whichever thread the throttle calls back on.
            Invoke(new MethodInvoker(() => m_ctlElementProperties.CommitPendingEdits()));
        }

        private void VgManager_MouseMove(object sender, VectorGraphicsManager.MouseMoveEventArgs e)
        {
            try
            {
                // Mouse moves may arrive off the UI thread; BeginInvoke queues the same handler on
                // the UI thread without blocking the sender.
                if (InvokeRequired)
                {
                    BeginInvoke((MethodInvoker) (() => VgManager_MouseMove(sender, e)));
                }
                else
                {
                    // Negative mouse coordinates are shown as 0 (X = -3.4 is passed as 0), while
                    // selection position and size are passed unchanged.
                    barStatusMouse.Caption = TS.TranslateFS("Mouse: {0:0},{1:0}",(e.MousePos.X > 0? e.MousePos.X: 0), (e.MousePos.Y > 0 ? e.MousePos.Y : 0));
                    barStatusSelectionPos.Caption = TS.TranslateFS("Selection Pos: {0:0},{1:0}", e.SelectionPos.X, e.SelectionPos.Y);
                    barStatusSelectionSize.Caption = TS.TranslateFS("Selection Size: {0:0},{1:0}", e.SelectionSize.X, e.SelectionSize.Y);
                }                
            }
            catch(Exception ex)
            {
                // Errors are logged and swallowed so one bad event does not stop later mouse
                // updates.
                Log.WriteException(LogLevel.Error, ex, "Exception occurred processing mouse move event.");
            }
        }

        #region Layouts and Menus
        private void m_autoSwitchCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit chk = sender as CheckEdit;
            // Pushes the check box state straight to the workspace, where it decides whether the
            // default tool returns after an element is added.
            m_vgMapEditingWorkspace.SwitchToDefaultToolAfterElementAdd = chk.Checked;
        }

        private void m_barCheckItemDynamicSize_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Applies only to the map that is currently loaded; with no map the click has no
            // effect.
            m_vgMapEditingWorkspace.SchematicMapControl?.SetElementDynamicSize(((BarCheckItem)sender).Checked);
        }

        private void m_barCheckItemDynamicVisibility_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            m_vgMapEditingWorkspace.SchematicMapControl?.SetElementDynamicVisibility(((BarCheckItem)sender).Checked);
        }

        /// <summary>
        /// Syncs the view menu buttons with the visibility of the dock panels
        /// </summary>
        private void SetDynamicControlStates()
        {
            // Down is true for any state other than Hidden, so auto-hidden panels (Map Properties
            // and Layers in the designer) count as shown.
            m_barButtonViewElementProperties.Down = m_dockPanelElementProperty.Visibility != DockVisibility.Hidden;
            m_barButtonViewActions.Down = m_DockPanelActionAndCommand.Visibility != DockVisibility.Hidden;
            m_barButtonLinkedItems.Down = m_dockPanelLinkedItem.Visibility != DockVisibility.Hidden;

            m_barButtonMapProperties.Down = m_dockPanelMapProperties.Visibility != DockVisibility.Hidden;
            m_barButtonLayers.Down = m_dockPanelLayers.Visibility != DockVisibility.Hidden;
            m_barButtonElementList.Down = m_dockPanelElementList.Visibility != DockVisibility.Hidden;
        }

        private void ShowHideWindowToggle(DockPanel dp)
        {
            // An auto-hidden panel counts as visible, so toggling it closes it rather than sliding
            // it out.
            if (dp.Visibility != DockVisibility.Hidden)
            {
                dp.Close();
            }
            else
            {
                dp.Show();
            }
        }

        #region MENU ITEM EVENT HANDLERS
        private void m_barButtonViewElementProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowHideWindowToggle(m_dockPanelElementProperty);
        }

        private void m_barButtonViewActions_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowHideWindowToggle(m_DockPanelActionAndCommand);
        }

        private void m_barButtonLinkedItems_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowHideWindowToggle(m_dockPanelLinkedItem);
        }

        private void m_barButtonMapProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowHideWindowToggle(m_dockPanelMapProperties);
        }

        private void m_barButtonLayers_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowHideWindowToggle(m_dockPanelLayers);
        }

        private void m_barButtonElementList_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowHideWindowToggle(m_dockPanelElementList);
        }
        #endregion

        /// <summary>
        /// Resets the GUI to its default position or closed positions.
        /// </summary>
        private void m_barButtonResetView_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // If SaveLayoutState was never called or the stored XML cannot be restored, the
                // failure is logged as a warning and the layout stays as it is.
                LayoutXml = m_defaultLayoutXml;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, "Could not restore Schematic Map Editor layout");
            }
        }

        /// <summary>
        /// This event is caused once a dock panel has been closed which
        /// means the state a needs to be updated - however this state can 
        /// be changed dynamically by the user switching off and on
        /// so this hack is to overcome that.
        /// </summary>
        private void m_dockManager_ClosedPanel(object sender, DockPanelEventArgs e)
        {
            // Closing a panel through its own close button bypasses the View menu, so the check
            // buttons are resynchronised here.
            SetDynamicControlStates();
        }

        private void m_repoItemCboTooltip_EditValueChanged(object sender, EventArgs e)
        {
            ImageComboBoxEdit toolTip = sender as ImageComboBoxEdit;
            // An index below 0 means no item is selected, and the change is ignored; otherwise the
            // item value is the ShowTooltips member added by PopulateEnumItems.
            if (toolTip.SelectedIndex >= 0)
                m_vgMapEditingWorkspace.SetTooltipMode((ShowTooltips)((ImageComboBoxItem)toolTip.SelectedItem).Value);
        }

        private void m_repoItemCboShowFov_EditValueChanged(object sender, EventArgs e)
        {
            ImageComboBoxEdit fov = sender as ImageComboBoxEdit;
            // Same rule as the tooltip combo, with values taken from ShowFovs.
            if (fov.SelectedIndex >= 0)
                m_vgMapEditingWorkspace.SetFovMode((ShowFovs)((ImageComboBoxItem)fov.SelectedItem).Value);
        }


        #region Align and Distribute Toolbar Item ItemClick handling

        private void btnAlignLeft_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(ElementLayout.AlignmentEdge.Left);
        }

        private void btnAlignCenter_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(ElementLayout.AlignmentEdge.HorizontalCenter);
        }

        private void btnAlignRight_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(ElementLayout.AlignmentEdge.Right);
        }

        private void btnAlignTop_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(ElementLayout.AlignmentEdge.Top);
        }

        private void btnAlignMiddle_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(ElementLayout.AlignmentEdge.VerticalCenter);
        }

        private void btnAlignBottom_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(ElementLayout.AlignmentEdge.Bottom);
        }

        private void btnDistributeHorizontally_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Distribution runs on the workspace directly, while alignment goes through a
            // MoveElementsCommand.
            m_vgMapEditingWorkspace.DistributeElements(VectorGraphicsManager.ElementDistributionTypes.Horizontal);
        }

        private void btnDistributeVertically_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_vgMapEditingWorkspace.DistributeElements(VectorGraphicsManager.ElementDistributionTypes.Vertical);
        }
        #endregion

        /// <summary>
        /// The type of alignment that will be done on selected elements.
        /// </summary>
        /// <param name="alignmentKind"></param>
        private void AlignElements(ElementLayout.AlignmentEdge alignmentKind)
        {
            // A new command is built for each click and executed against the workspace, which
            // supplies the current selection.
            new MoveElementsCommand(alignmentKind).Execute(m_vgMapEditingWorkspace);
        }

        public void ApplyElementChanges()
        {
            // Writes the loaded map's elements back into its map data; does nothing when no map is
            // loaded.
            m_vgMapEditingWorkspace.SchematicMapControl?.SerializeToMapData();
        }

        private void btnUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_vgMapEditingWorkspace.Undo();
        }

        private void btnRedo_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_vgMapEditingWorkspace.Redo();
        }

        /// <summary>
        /// Zoom in event
        /// </summary>
        private void barButtonZoomIn_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The graphics manager reports the new zoom through ZoomUpdate, which updates the zoom
            // box.
            m_vgMapEditingWorkspace.VectorGraphicsManager?.ZoomIn();
        }

        /// <summary>
        /// Zoom out event
        /// </summary>
        private void barButtonZoomOut_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_vgMapEditingWorkspace.VectorGraphicsManager?.ZoomOut();
        }

        /// <summary>
        /// Zoom edit
        /// </summary>
        private void barEditZoom_EditValueChanged(object sender, EventArgs e)
        {
            // Skipped while the box is being written from OnZoomChangedEvent, so a workspace zoom
            // change is not sent straight back.
            if (m_ignoreZoomValueChange)
            {
                // Convert.ToInt32 turns a null edit value into 0, so clearing the box requests
                // zoom 0.
                int zoom = Convert.ToInt32(m_barEditZoom.EditValue);
                m_vgMapEditingWorkspace.VectorGraphicsManager?.SetZoom(zoom);
            }
        }

        // Event to keep zoom in sync externally
        private void OnZoomChangedEvent(object sender, double value)
        {
            // The flag is cleared before the write below because that write raises
            // EditValueChanged. It stays cleared until the user clicks the zoom box, so typed
            // values are ignored until then.
            m_ignoreZoomValueChange = false;
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even value:
            // 123.6 shows as 124 and 150.5 as 150.
            m_barEditZoom.EditValue = Convert.ToInt32(value);
        }

        /// <summary>
        /// Prevents an infinite zoom loop
        /// </summary>
        private void barEditZoom_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clicking the box re-enables sending typed zoom values to the workspace.
            m_ignoreZoomValueChange = true;
        }

        /// <summary>
        /// Reset zoom back to 100% event.
        /// </summary>
        private void barButtonResetZoom_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Passes true to the graphics manager's ResetZoom; the tooltip describes this as
            // resetting to 100%.
            m_vgMapEditingWorkspace.VectorGraphicsManager?.ResetZoom(true);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components container owns the bar and dock managers created with it, so
            // disposing it releases them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the bars, menus, dock panels and side controls and attaches their handlers. Tool
        /// buttons are not created here; InitToolbar adds them at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();
            SuperToolTip superToolTip2 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
            ToolTipItem toolTipItem2 = new ToolTipItem();
            SuperToolTip superToolTip3 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem3 = new ToolTipTitleItem();
            ToolTipItem toolTipItem3 = new ToolTipItem();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SchematicMapEditor2));
            SuperToolTip superToolTip4 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem4 = new ToolTipTitleItem();
            ToolTipItem toolTipItem4 = new ToolTipItem();
            SuperToolTip superToolTip5 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem5 = new ToolTipTitleItem();
            ToolTipItem toolTipItem5 = new ToolTipItem();
            SuperToolTip superToolTip6 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem6 = new ToolTipTitleItem();
            ToolTipItem toolTipItem6 = new ToolTipItem();
            SuperToolTip superToolTip7 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem7 = new ToolTipTitleItem();
            ToolTipItem toolTipItem7 = new ToolTipItem();
            SuperToolTip superToolTip8 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem8 = new ToolTipTitleItem();
            ToolTipItem toolTipItem8 = new ToolTipItem();
            SuperToolTip superToolTip9 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem9 = new ToolTipTitleItem();
            ToolTipItem toolTipItem9 = new ToolTipItem();
            SuperToolTip superToolTip10 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem10 = new ToolTipTitleItem();
            ToolTipItem toolTipItem10 = new ToolTipItem();
            SuperToolTip superToolTip11 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem11 = new ToolTipTitleItem();
            ToolTipItem toolTipItem11 = new ToolTipItem();
            SuperToolTip superToolTip12 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem12 = new ToolTipTitleItem();
            ToolTipItem toolTipItem12 = new ToolTipItem();
            SuperToolTip superToolTip13 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem13 = new ToolTipTitleItem();
            ToolTipItem toolTipItem13 = new ToolTipItem();
            ToolTipSeparatorItem toolTipSeparatorItem1 = new ToolTipSeparatorItem();
            ToolTipItem toolTipItem14 = new ToolTipItem();
            SuperToolTip superToolTip14 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem14 = new ToolTipTitleItem();
            ToolTipItem toolTipItem15 = new ToolTipItem();
            ToolTipSeparatorItem toolTipSeparatorItem2 = new ToolTipSeparatorItem();
            ToolTipItem toolTipItem16 = new ToolTipItem();
            this.m_barManagerMain = new BarManager(this.components);
            this.barTools = new Bar();
            this.barMainMenu = new Bar();
            this.m_barSubItemView = new BarSubItem();
            this.m_barButtonMapProperties = new BarButtonItem();
            this.m_barButtonLayers = new BarButtonItem();
            this.m_barButtonElementList = new BarButtonItem();
            this.m_barButtonViewElementProperties = new BarButtonItem();
            this.m_barButtonViewActions = new BarButtonItem();
            this.m_barButtonLinkedItems = new BarButtonItem();
            this.m_barButtonResetView = new BarButtonItem();
            this.barButtonUndo = new BarButtonItem();
            this.barButtonRedo = new BarButtonItem();
            this.barButtonZoomIn = new BarButtonItem();
            this.barButtonZoomOut = new BarButtonItem();
            this.m_barEditZoom = new BarEditItem();
            this.repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            this.barButtonResetZoom = new BarButtonItem();
            this.m_barCheckItemDynamicSize = new BarCheckItem();
            this.m_barCheckItemDynamicVisibility = new BarCheckItem();
            this.m_autoSwitchTool = new BarEditItem();
            this.m_autoSwitchCheck = new RepositoryItemCheckEdit();
            this.barAlign = new BarSubItem();
            this.btnAlignLeft = new BarButtonItem();
            this.btnAlignCenter = new BarButtonItem();
            this.btnAlignRight = new BarButtonItem();
            this.btnAlignTop = new BarButtonItem();
            this.btnAlignMiddle = new BarButtonItem();
            this.btnAlignBottom = new BarButtonItem();
            this.barDistribute = new BarSubItem();
            this.btnDistributeHorizontally = new BarButtonItem();
            this.btnDistributeVertically = new BarButtonItem();
            this.m_barEditItemTooltip = new BarEditItem();
            this.m_repoItemCboTooltip = new RepositoryItemImageComboBox();
            this.m_barEditItemShowFov = new BarEditItem();
            this.m_repoItemCboShowFov = new RepositoryItemImageComboBox();
            this.barStatus = new Bar();
            this.barStatusMouse = new BarStaticItem();
            this.barStatusSelectionPos = new BarStaticItem();
            this.barStatusSelectionSize = new BarStaticItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.m_dockManager = new DockManager(this.components);
            this.hideContainerRight = new AutoHideContainer();
            this.m_dockPanelMapProperties = new DockPanel();
            this.dockPanel1_Container = new ControlContainer();
            this.m_ctlMapProperties1 = new MapPropertiesPanel();
            this.m_dockPanelLayers = new DockPanel();
            this.controlContainer1 = new ControlContainer();
            this.m_ctlLayerList = new LayerListControl();
            this.panelContainer2 = new DockPanel();
            this.m_dockPanelElementList = new DockPanel();
            this.controlContainer2 = new ControlContainer();
            this.m_elementList = new VectorGraphicsElementsList();
            this.panelContainer1 = new DockPanel();
            this.m_dockPanelElementProperty = new DockPanel();
            this.controlContainer3 = new ControlContainer();
            this.m_ctlElementProperties = new ElementPropertiesControl();
            this.m_dockPanelLinkedItem = new DockPanel();
            this.controlContainer5 = new ControlContainer();
            this.m_ctlElementLinkedItems = new LinkedItemsControl();
            this.m_DockPanelActionAndCommand = new DockPanel();
            this.controlContainer4 = new ControlContainer();
            this.m_ctlElementActionAndCommand = new ElementActionAndCommandControl();
            this.repositoryItemImageComboBox1 = new RepositoryItemImageComboBox();
            this.m_vgMapEditingWorkspace = new SchematicContextMenuTool();
            this.barStaticItem1 = new BarStaticItem();
            this.panelContainer3 = new DockPanel();
            ((ISupportInitialize)(this.m_barManagerMain)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((ISupportInitialize)(this.m_autoSwitchCheck)).BeginInit();
            ((ISupportInitialize)(this.m_repoItemCboTooltip)).BeginInit();
            ((ISupportInitialize)(this.m_repoItemCboShowFov)).BeginInit();
            ((ISupportInitialize)(this.m_dockManager)).BeginInit();
            this.hideContainerRight.SuspendLayout();
            this.m_dockPanelMapProperties.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.m_dockPanelLayers.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            this.panelContainer2.SuspendLayout();
            this.m_dockPanelElementList.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            this.panelContainer1.SuspendLayout();
            this.m_dockPanelElementProperty.SuspendLayout();
            this.controlContainer3.SuspendLayout();
            this.m_dockPanelLinkedItem.SuspendLayout();
            this.controlContainer5.SuspendLayout();
            this.m_DockPanelActionAndCommand.SuspendLayout();
            this.controlContainer4.SuspendLayout();
            ((ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_barManagerMain
            // 
            this.m_barManagerMain.AllowCustomization = false;
            this.m_barManagerMain.AllowMoveBarOnToolbar = false;
            this.m_barManagerMain.AllowQuickCustomization = false;
            this.m_barManagerMain.AllowShowToolbarsPopup = false;
            this.m_barManagerMain.Bars.AddRange(new Bar[] {
            this.barTools,
            this.barMainMenu,
            this.barStatus});
            this.m_barManagerMain.DockControls.Add(this.barDockControlTop);
            this.m_barManagerMain.DockControls.Add(this.barDockControlBottom);
            this.m_barManagerMain.DockControls.Add(this.barDockControlLeft);
            this.m_barManagerMain.DockControls.Add(this.barDockControlRight);
            this.m_barManagerMain.DockManager = this.m_dockManager;
            this.m_barManagerMain.Form = this;
            this.m_barManagerMain.Items.AddRange(new BarItem[] {
            this.m_autoSwitchTool,
            this.barAlign,
            this.btnAlignLeft,
            this.btnAlignCenter,
            this.btnAlignRight,
            this.btnAlignTop,
            this.btnAlignMiddle,
            this.btnAlignBottom,
            this.barButtonUndo,
            this.barButtonRedo,
            this.barStatusMouse,
            this.barStatusSelectionPos,
            this.barStatusSelectionSize,
            this.barButtonZoomIn,
            this.barButtonZoomOut,
            this.m_barEditZoom,
            this.barButtonResetZoom,
            this.barDistribute,
            this.btnDistributeHorizontally,
            this.btnDistributeVertically,
            this.m_barCheckItemDynamicSize,
            this.m_barCheckItemDynamicVisibility,
            this.m_barSubItemView,
            this.m_barButtonViewElementProperties,
            this.m_barButtonViewActions,
            this.m_barButtonLinkedItems,
            this.m_barButtonMapProperties,
            this.m_barButtonLayers,
            this.m_barButtonElementList,
            this.m_barButtonResetView,
            this.m_barEditItemTooltip,
            this.m_barEditItemShowFov});
            this.m_barManagerMain.MainMenu = this.barMainMenu;
            this.m_barManagerMain.MaxItemId = 47;
            this.m_barManagerMain.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryItemImageComboBox1,
            this.m_autoSwitchCheck,
            this.repositoryItemTextEdit1,
            this.m_repoItemCboTooltip,
            this.m_repoItemCboShowFov});
            this.m_barManagerMain.StatusBar = this.barStatus;
            // 
            // barTools
            // 
            this.barTools.BarName = "Tools";
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 1;
            this.barTools.DockStyle = BarDockStyle.Top;
            this.barTools.OptionsBar.AllowQuickCustomization = false;
            this.barTools.OptionsBar.DisableClose = true;
            this.barTools.OptionsBar.DisableCustomization = true;
            this.barTools.OptionsBar.DrawDragBorder = false;
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = TS.Translate("Tools");
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "Custom 3";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = BarDockStyle.Top;
            this.barMainMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.m_barSubItemView),
            new LinkPersistInfo(this.barButtonUndo, true),
            new LinkPersistInfo(this.barButtonRedo),
            new LinkPersistInfo(this.barButtonZoomIn, true),
            new LinkPersistInfo(this.barButtonZoomOut),
            new LinkPersistInfo(this.m_barEditZoom),
            new LinkPersistInfo(this.barButtonResetZoom),
            new LinkPersistInfo(this.m_barCheckItemDynamicSize, true),
            new LinkPersistInfo(this.m_barCheckItemDynamicVisibility),
            new LinkPersistInfo(this.m_autoSwitchTool, true),
            new LinkPersistInfo(this.barAlign, true),
            new LinkPersistInfo(this.barDistribute),
            new LinkPersistInfo(this.m_barEditItemTooltip, true),
            new LinkPersistInfo(this.m_barEditItemShowFov)});
            this.barMainMenu.OptionsBar.AllowQuickCustomization = false;
            this.barMainMenu.OptionsBar.DisableClose = true;
            this.barMainMenu.OptionsBar.DisableCustomization = true;
            this.barMainMenu.OptionsBar.DrawDragBorder = false;
            this.barMainMenu.OptionsBar.MultiLine = true;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            this.barMainMenu.Text = TS.Translate("Custom 3");
            // 
            // m_barSubItemView
            // 
            this.m_barSubItemView.Caption = TS.Translate("View");
            this.m_barSubItemView.Id = 36;
            this.m_barSubItemView.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.m_barButtonMapProperties),
            new LinkPersistInfo(this.m_barButtonLayers),
            new LinkPersistInfo(this.m_barButtonElementList, true),
            new LinkPersistInfo(this.m_barButtonViewElementProperties),
            new LinkPersistInfo(this.m_barButtonViewActions),
            new LinkPersistInfo(this.m_barButtonLinkedItems),
            new LinkPersistInfo(this.m_barButtonResetView, true)});
            this.m_barSubItemView.Name = "m_barSubItemView";
            toolTipTitleItem1.Text = TS.Translate("View Windows");
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = TS.Translate("Show/hide control windows, or reset layout to original.");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.m_barSubItemView.SuperTip = superToolTip1;
            // 
            // m_barButtonMapProperties
            // 
            this.m_barButtonMapProperties.ButtonStyle = BarButtonStyle.Check;
            this.m_barButtonMapProperties.Caption = TS.Translate("Map Properties");
            this.m_barButtonMapProperties.Id = 40;
            this.m_barButtonMapProperties.Name = "m_barButtonMapProperties";
            this.m_barButtonMapProperties.ItemClick += new ItemClickEventHandler(this.m_barButtonMapProperties_ItemClick);
            // 
            // m_barButtonLayers
            // 
            this.m_barButtonLayers.ButtonStyle = BarButtonStyle.Check;
            this.m_barButtonLayers.Caption = TS.Translate("Layers");
            this.m_barButtonLayers.Id = 41;
            this.m_barButtonLayers.Name = "m_barButtonLayers";
            this.m_barButtonLayers.ItemClick += new ItemClickEventHandler(this.m_barButtonLayers_ItemClick);
            // 
            // m_barButtonElementList
            // 
            this.m_barButtonElementList.ButtonStyle = BarButtonStyle.Check;
            this.m_barButtonElementList.Caption = TS.Translate("Elements");
            this.m_barButtonElementList.Id = 42;
            this.m_barButtonElementList.Name = "m_barButtonElementList";
            this.m_barButtonElementList.ItemClick += new ItemClickEventHandler(this.m_barButtonElementList_ItemClick);
            // 
            // m_barButtonViewElementProperties
            // 
            this.m_barButtonViewElementProperties.ButtonStyle = BarButtonStyle.Check;
            this.m_barButtonViewElementProperties.Caption = TS.Translate("Element Properties");
            this.m_barButtonViewElementProperties.Id = 37;
            this.m_barButtonViewElementProperties.Name = "m_barButtonViewElementProperties";
            this.m_barButtonViewElementProperties.ItemClick += new ItemClickEventHandler(this.m_barButtonViewElementProperties_ItemClick);
            // 
            // m_barButtonViewActions
            // 
            this.m_barButtonViewActions.ButtonStyle = BarButtonStyle.Check;
            this.m_barButtonViewActions.Caption = TS.Translate("Actions/Commands");
            this.m_barButtonViewActions.Id = 38;
            this.m_barButtonViewActions.Name = "m_barButtonViewActions";
            this.m_barButtonViewActions.ItemClick += new ItemClickEventHandler(this.m_barButtonViewActions_ItemClick);
            // 
            // m_barButtonLinkedItems
            // 
            this.m_barButtonLinkedItems.ButtonStyle = BarButtonStyle.Check;
            this.m_barButtonLinkedItems.Caption = TS.Translate("Linked Items");
            this.m_barButtonLinkedItems.Id = 39;
            this.m_barButtonLinkedItems.Name = "m_barButtonLinkedItems";
            this.m_barButtonLinkedItems.ItemClick += new ItemClickEventHandler(this.m_barButtonLinkedItems_ItemClick);
            // 
            // m_barButtonResetView
            // 
            this.m_barButtonResetView.Caption = TS.Translate("Reset View");
            this.m_barButtonResetView.Id = 43;
            this.m_barButtonResetView.Name = "m_barButtonResetView";
            this.m_barButtonResetView.ItemClick += new ItemClickEventHandler(this.m_barButtonResetView_ItemClick);
            // 
            // barButtonUndo
            // 
            this.barButtonUndo.Caption = TS.Translate("Undo");
            this.barButtonUndo.Enabled = false;
            this.barButtonUndo.Id = 13;
            this.barButtonUndo.ImageOptions.SvgImage = ImageResources.Icon_Undo;
            this.barButtonUndo.Name = "btnUndo";
            toolTipTitleItem2.Text = TS.Translate("Undo Changes");
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = TS.Translate("Undo changes made to the Map");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.barButtonUndo.SuperTip = superToolTip2;
            this.barButtonUndo.ItemClick += new ItemClickEventHandler(this.btnUndo_ItemClick);
            // 
            // barButtonRedo
            // 
            this.barButtonRedo.Caption = TS.Translate("Redo");
            this.barButtonRedo.Enabled = false;
            this.barButtonRedo.Id = 14;
            this.barButtonRedo.ImageOptions.SvgImage = ImageResources.Icon_Redo;
            this.barButtonRedo.Name = "btnRedo";
            toolTipTitleItem3.Text = TS.Translate("Redo Changes");
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = TS.Translate("Redo changes made to the Map");
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.barButtonRedo.SuperTip = superToolTip3;
            this.barButtonRedo.ItemClick += new ItemClickEventHandler(this.btnRedo_ItemClick);
            // 
            // barButtonZoomIn
            // 
            this.barButtonZoomIn.Caption = TS.Translate("Zoom In");
            this.barButtonZoomIn.Id = 18;
            this.barButtonZoomIn.ImageOptions.SvgImage = ((SvgImage)(resources.GetObject("barButtonZoomIn.ImageOptions.SvgImage")));
            this.barButtonZoomIn.Name = "barButtonZoomIn";
            toolTipTitleItem4.Text = TS.Translate("Zoom In");
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = TS.Translate("Click to Zoom In to the Map.\r\n");
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.barButtonZoomIn.SuperTip = superToolTip4;
            this.barButtonZoomIn.ItemClick += new ItemClickEventHandler(this.barButtonZoomIn_ItemClick);
            // 
            // barButtonZoomOut
            // 
            this.barButtonZoomOut.Caption = TS.Translate("Zoom Out");
            this.barButtonZoomOut.Id = 19;
            this.barButtonZoomOut.ImageOptions.SvgImage = ((SvgImage)(resources.GetObject("barButtonZoomOut.ImageOptions.SvgImage")));
            this.barButtonZoomOut.Name = "barButtonZoomOut";
            toolTipTitleItem5.Text = TS.Translate("Zoom Out");
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = TS.Translate("Click to Zoom Out of Map");
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.barButtonZoomOut.SuperTip = superToolTip5;
            this.barButtonZoomOut.ItemClick += new ItemClickEventHandler(this.barButtonZoomOut_ItemClick);
            // 
            // m_barEditZoom
            // 
            this.m_barEditZoom.CaptionToEditorIndent = 0;
            this.m_barEditZoom.Edit = this.repositoryItemTextEdit1;
            this.m_barEditZoom.Id = 20;
            this.m_barEditZoom.Name = "barEditZoom";
            toolTipTitleItem6.Text = TS.Translate("Current Map Zoom Percentage");
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = TS.Translate("Shows the Current Zoom or type and enter a new Zoom value for the Map");
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.m_barEditZoom.SuperTip = superToolTip6;
            this.m_barEditZoom.EditValueChanged += new EventHandler(this.barEditZoom_EditValueChanged);
            this.m_barEditZoom.ItemClick += new ItemClickEventHandler(this.barEditZoom_ItemClick);
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.DisplayFormat.FormatType = FormatType.Numeric;
            this.repositoryItemTextEdit1.EditFormat.FormatType = FormatType.Numeric;
            this.repositoryItemTextEdit1.Mask.EditMask = "##########%%;";
            this.repositoryItemTextEdit1.Mask.MaskType = MaskType.Numeric;
            this.repositoryItemTextEdit1.Mask.UseMaskAsDisplayFormat = true;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // barButtonResetZoom
            // 
            this.barButtonResetZoom.Caption = TS.Translate("Reset Zoom");
            this.barButtonResetZoom.Id = 21;
            this.barButtonResetZoom.ImageOptions.SvgImage = ((SvgImage)(resources.GetObject("barButtonResetZoom.ImageOptions.SvgImage")));
            this.barButtonResetZoom.Name = "barButtonResetZoom";
            toolTipTitleItem7.Text = TS.Translate("Reset Map Zoom");
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = TS.Translate("Click to reset Map Zoom to 100%.");
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.barButtonResetZoom.SuperTip = superToolTip7;
            this.barButtonResetZoom.ItemClick += new ItemClickEventHandler(this.barButtonResetZoom_ItemClick);
            // 
            // m_barCheckItemDynamicSize
            // 
            this.m_barCheckItemDynamicSize.BindableChecked = true;
            this.m_barCheckItemDynamicSize.Caption = TS.Translate("Dynamic Size: ");
            this.m_barCheckItemDynamicSize.CheckBoxVisibility = CheckBoxVisibility.AfterText;
            this.m_barCheckItemDynamicSize.Checked = true;
            this.m_barCheckItemDynamicSize.Id = 34;
            this.m_barCheckItemDynamicSize.Name = "m_barCheckItemDynamicSize";
            toolTipTitleItem8.Text = TS.Translate("Simulate Dynamic Size");
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = TS.Translate("Check to simulate or uncheck to temporarily turn off Dynamic Size changes of Elements on Map");
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipItem8);
            this.m_barCheckItemDynamicSize.SuperTip = superToolTip8;
            this.m_barCheckItemDynamicSize.CheckedChanged += new ItemClickEventHandler(this.m_barCheckItemDynamicSize_CheckedChanged);
            // 
            // m_barCheckItemDynamicVisibility
            // 
            this.m_barCheckItemDynamicVisibility.BindableChecked = true;
            this.m_barCheckItemDynamicVisibility.Caption = TS.Translate("Dynamic Visibility: ");
            this.m_barCheckItemDynamicVisibility.CheckBoxVisibility = CheckBoxVisibility.AfterText;
            this.m_barCheckItemDynamicVisibility.Checked = true;
            this.m_barCheckItemDynamicVisibility.Id = 35;
            this.m_barCheckItemDynamicVisibility.Name = "m_barCheckItemDynamicVisibility";
            toolTipTitleItem9.Text = TS.Translate("Simulate Dynamic Visibility");
            toolTipItem9.LeftIndent = 6;
            toolTipItem9.Text = TS.Translate("Check to simulate or uncheck to temporarily turn off Dynamic Visibility of Elements on Map");
            superToolTip9.Items.Add(toolTipTitleItem9);
            superToolTip9.Items.Add(toolTipItem9);
            this.m_barCheckItemDynamicVisibility.SuperTip = superToolTip9;
            this.m_barCheckItemDynamicVisibility.CheckedChanged += new ItemClickEventHandler(this.m_barCheckItemDynamicVisibility_CheckedChanged);
            // 
            // m_autoSwitchTool
            // 
            this.m_autoSwitchTool.Caption = TS.Translate("Auto Switch to Select Tool:");
            this.m_autoSwitchTool.Edit = this.m_autoSwitchCheck;
            this.m_autoSwitchTool.EditWidth = 24;
            this.m_autoSwitchTool.Id = 5;
            this.m_autoSwitchTool.Name = "m_autoSwitchTool";
            this.m_autoSwitchTool.PaintStyle = BarItemPaintStyle.Caption;
            toolTipTitleItem10.Text = TS.Translate("Automatically Switch to Select Tool");
            toolTipItem10.LeftIndent = 6;
            toolTipItem10.Text = TS.Translate("Check to automatically switch to the Selection tool after an Element has been inserted on the Map");
            superToolTip10.Items.Add(toolTipTitleItem10);
            superToolTip10.Items.Add(toolTipItem10);
            this.m_autoSwitchTool.SuperTip = superToolTip10;
            // 
            // m_autoSwitchCheck
            // 
            this.m_autoSwitchCheck.Appearance.BackColor = Color.Transparent;
            this.m_autoSwitchCheck.Appearance.Options.UseBackColor = true;
            this.m_autoSwitchCheck.AutoHeight = false;
            this.m_autoSwitchCheck.Name = "m_autoSwitchCheck";
            this.m_autoSwitchCheck.CheckedChanged += new EventHandler(this.m_autoSwitchCheck_CheckedChanged);
            // 
            // barAlign
            // 
            this.barAlign.Caption = TS.Translate("Align");
            this.barAlign.Id = 6;
            this.barAlign.ImageOptions.Image = ImageResources.DBEdit_AlignCenter_16x16;
            this.barAlign.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnAlignLeft),
            new LinkPersistInfo(this.btnAlignCenter),
            new LinkPersistInfo(this.btnAlignRight),
            new LinkPersistInfo(this.btnAlignTop, true),
            new LinkPersistInfo(this.btnAlignMiddle),
            new LinkPersistInfo(this.btnAlignBottom)});
            this.barAlign.Name = "barAlign";
            this.barAlign.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem11.Text = TS.Translate("Align Elements");
            toolTipItem11.LeftIndent = 6;
            toolTipItem11.Text = TS.Translate("Align multiple selected Elements with respect to each other.");
            superToolTip11.Items.Add(toolTipTitleItem11);
            superToolTip11.Items.Add(toolTipItem11);
            this.barAlign.SuperTip = superToolTip11;
            // 
            // btnAlignLeft
            // 
            this.btnAlignLeft.Caption = TS.Translate("Align Left");
            this.btnAlignLeft.Id = 7;
            this.btnAlignLeft.ImageOptions.Image = ImageResources.DBEdit_AlignLeft_16x16;
            this.btnAlignLeft.Name = "btnAlignLeft";
            this.btnAlignLeft.ItemClick += new ItemClickEventHandler(this.btnAlignLeft_ItemClick);
            // 
            // btnAlignCenter
            // 
            this.btnAlignCenter.Caption = TS.Translate("Align Center");
            this.btnAlignCenter.Id = 8;
            this.btnAlignCenter.ImageOptions.Image = ImageResources.DBEdit_AlignCenter_16x16;
            this.btnAlignCenter.Name = "btnAlignCenter";
            this.btnAlignCenter.ItemClick += new ItemClickEventHandler(this.btnAlignCenter_ItemClick);
            // 
            // btnAlignRight
            // 
            this.btnAlignRight.Caption = TS.Translate("Align Right");
            this.btnAlignRight.Id = 9;
            this.btnAlignRight.ImageOptions.Image = ImageResources.DBEdit_AlignRight_16x16;
            this.btnAlignRight.Name = "btnAlignRight";
            this.btnAlignRight.ItemClick += new ItemClickEventHandler(this.btnAlignRight_ItemClick);
            // 
            // btnAlignTop
            // 
            this.btnAlignTop.Caption = TS.Translate("Align Top");
            this.btnAlignTop.Id = 10;
            this.btnAlignTop.ImageOptions.Image = ImageResources.DBEdit_AlignTop_16x16;
            this.btnAlignTop.Name = "btnAlignTop";
            this.btnAlignTop.ItemClick += new ItemClickEventHandler(this.btnAlignTop_ItemClick);
            // 
            // btnAlignMiddle
            // 
            this.btnAlignMiddle.Caption = TS.Translate("Align Middle");
            this.btnAlignMiddle.Id = 11;
            this.btnAlignMiddle.ImageOptions.Image = ImageResources.DBEdit_AlignMiddle_16x16;
            this.btnAlignMiddle.Name = "btnAlignMiddle";
            this.btnAlignMiddle.ItemClick += new ItemClickEventHandler(this.btnAlignMiddle_ItemClick);
            // 
            // btnAlignBottom
            // 
            this.btnAlignBottom.Caption = TS.Translate("Align Bottom");
            this.btnAlignBottom.Id = 12;
            this.btnAlignBottom.ImageOptions.Image = ImageResources.DBEdit_AlignBottom_16x16;
            this.btnAlignBottom.Name = "btnAlignBottom";
            this.btnAlignBottom.ItemClick += new ItemClickEventHandler(this.btnAlignBottom_ItemClick);
            // 
            // barDistribute
            // 
            this.barDistribute.Caption = TS.Translate("Distribute");
            this.barDistribute.Id = 25;
            this.barDistribute.ImageOptions.Image = ((Image)(resources.GetObject("barDistribute.ImageOptions.Image")));
            this.barDistribute.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnDistributeHorizontally),
            new LinkPersistInfo(this.btnDistributeVertically)});
            this.barDistribute.Name = "barDistribute";
            this.barDistribute.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem12.Text = TS.Translate("Distribute Elements");
            toolTipItem12.LeftIndent = 6;
            toolTipItem12.Text = TS.Translate("Distribute multiple selected Elements either Horizontally or Vertically");
            superToolTip12.Items.Add(toolTipTitleItem12);
            superToolTip12.Items.Add(toolTipItem12);
            this.barDistribute.SuperTip = superToolTip12;
            // 
            // btnDistributeHorizontally
            // 
            this.btnDistributeHorizontally.Caption = TS.Translate("Distribute Horizontally");
            this.btnDistributeHorizontally.Id = 26;
            this.btnDistributeHorizontally.ImageOptions.Image = ((Image)(resources.GetObject("btnDistributeHorizontally.ImageOptions.Image")));
            this.btnDistributeHorizontally.Name = "btnDistributeHorizontally";
            this.btnDistributeHorizontally.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.btnDistributeHorizontally.ItemClick += new ItemClickEventHandler(this.btnDistributeHorizontally_ItemClick);
            // 
            // btnDistributeVertically
            // 
            this.btnDistributeVertically.Caption = TS.Translate("Distribute Vertically");
            this.btnDistributeVertically.Id = 27;
            this.btnDistributeVertically.ImageOptions.Image = ((Image)(resources.GetObject("btnDistributeVertically.ImageOptions.Image")));
            this.btnDistributeVertically.Name = "btnDistributeVertically";
            this.btnDistributeVertically.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.btnDistributeVertically.ItemClick += new ItemClickEventHandler(this.btnDistributeVertically_ItemClick);
            // 
            // m_barEditItemTooltip
            // 
            this.m_barEditItemTooltip.Caption = TS.Translate("Show Tooltips");
            this.m_barEditItemTooltip.Edit = this.m_repoItemCboTooltip;
            this.m_barEditItemTooltip.EditWidth = 100;
            this.m_barEditItemTooltip.Id = 45;
            this.m_barEditItemTooltip.Name = "m_barEditItemTooltip";
            this.m_barEditItemTooltip.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem13.Text = TS.Translate("Configure when to show tooltips");
            toolTipItem13.Text = TS.Translate("Tooltips are shown when the mouse hovers over items on the map. ");
            toolTipItem14.Text = TS.Translate("You can choose to turn off showing tooltips altogether, or show tooltips only when item is selected in the map, or always show tooltips. \r\n");
            superToolTip13.Items.Add(toolTipTitleItem13);
            superToolTip13.Items.Add(toolTipItem13);
            superToolTip13.Items.Add(toolTipSeparatorItem1);
            superToolTip13.Items.Add(toolTipItem14);
            this.m_barEditItemTooltip.SuperTip = superToolTip13;
            // 
            // m_repoItemCboTooltip
            // 
            this.m_repoItemCboTooltip.AutoHeight = false;
            this.m_repoItemCboTooltip.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.m_repoItemCboTooltip.Name = "m_repoItemCboTooltip";
            this.m_repoItemCboTooltip.EditValueChanged += new EventHandler(this.m_repoItemCboTooltip_EditValueChanged);
            // 
            // m_barEditItemShowFov
            // 
            this.m_barEditItemShowFov.AutoFillWidth = true;
            this.m_barEditItemShowFov.Caption = TS.Translate("Show Camera FOV");
            this.m_barEditItemShowFov.Edit = this.m_repoItemCboShowFov;
            this.m_barEditItemShowFov.EditWidth = 100;
            this.m_barEditItemShowFov.Id = 46;
            this.m_barEditItemShowFov.Name = "m_barEditItemShowFov";
            this.m_barEditItemShowFov.PaintStyle = BarItemPaintStyle.Caption;
            toolTipTitleItem14.Text = TS.Translate("Configure when to show Camera Fields Of View (FOV)\r\n");
            toolTipItem15.Text = TS.Translate("Choose \"Off\" to not show any FOV's, or choose \"Selected item only\" to show FOV's for items selected on map or choose \"All\" to alwyas show FOV's");
            toolTipItem16.Text = TS.Translate("Note that this is only to aid in editing items on the map and does not translate to FOV visbility in the viewer.");
            superToolTip14.Items.Add(toolTipTitleItem14);
            superToolTip14.Items.Add(toolTipItem15);
            superToolTip14.Items.Add(toolTipSeparatorItem2);
            superToolTip14.Items.Add(toolTipItem16);
            this.m_barEditItemShowFov.SuperTip = superToolTip14;
            // 
            // m_repoItemCboShowFov
            // 
            this.m_repoItemCboShowFov.AutoHeight = false;
            this.m_repoItemCboShowFov.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.m_repoItemCboShowFov.Name = "m_repoItemCboShowFov";
            this.m_repoItemCboShowFov.EditValueChanged += new EventHandler(this.m_repoItemCboShowFov_EditValueChanged);
            // 
            // barStatus
            // 
            this.barStatus.BarName = "Custom 4";
            this.barStatus.CanDockStyle = BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barStatusMouse),
            new LinkPersistInfo(this.barStatusSelectionPos),
            new LinkPersistInfo(this.barStatusSelectionSize)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DisableClose = true;
            this.barStatus.OptionsBar.DisableCustomization = true;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.UseWholeRow = true;
            this.barStatus.Text = TS.Translate("Custom 4");
            // 
            // barStatusMouse
            // 
            this.barStatusMouse.Caption = TS.Translate("Mouse: 0, 0");
            this.barStatusMouse.Id = 15;
            this.barStatusMouse.Name = "barStatusMouse";
            this.barStatusMouse.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // barStatusSelectionPos
            // 
            this.barStatusSelectionPos.Caption = TS.Translate("Selection Pos: 0, 0");
            this.barStatusSelectionPos.Id = 16;
            this.barStatusSelectionPos.Name = "barStatusSelectionPos";
            // 
            // barStatusSelectionSize
            // 
            this.barStatusSelectionSize.Caption = TS.Translate("Selection Size: 0, 0");
            this.barStatusSelectionSize.Id = 17;
            this.barStatusSelectionSize.Name = "barStatusSelectionSize";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Manager = this.m_barManagerMain;
            this.barDockControlTop.Size = new Size(1253, 70);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 720);
            this.barDockControlBottom.Manager = this.m_barManagerMain;
            this.barDockControlBottom.Size = new Size(1253, 22);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 70);
            this.barDockControlLeft.Manager = this.m_barManagerMain;
            this.barDockControlLeft.Size = new Size(0, 650);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(1253, 70);
            this.barDockControlRight.Manager = this.m_barManagerMain;
            this.barDockControlRight.Size = new Size(0, 650);
            // 
            // m_dockManager
            // 
            this.m_dockManager.AutoHideContainers.AddRange(new AutoHideContainer[] {
            this.hideContainerRight});
            this.m_dockManager.Form = this;
            this.m_dockManager.MenuManager = this.m_barManagerMain;
            this.m_dockManager.RootPanels.AddRange(new DockPanel[] {
            this.panelContainer2});
            this.m_dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl"});
            this.m_dockManager.ClosedPanel += new DockPanelEventHandler(this.m_dockManager_ClosedPanel);
            // 
            // hideContainerRight
            // 
            this.hideContainerRight.BackColor = Color.FromArgb(240, 240, 240);
            this.hideContainerRight.Controls.Add(this.m_dockPanelMapProperties);
            this.hideContainerRight.Controls.Add(this.m_dockPanelLayers);
            this.hideContainerRight.Dock = DockStyle.Right;
            this.hideContainerRight.Location = new Point(1232, 70);
            this.hideContainerRight.Name = "hideContainerRight";
            this.hideContainerRight.Size = new Size(21, 650);
            // 
            // m_dockPanelMapProperties
            // 
            this.m_dockPanelMapProperties.Controls.Add(this.dockPanel1_Container);
            this.m_dockPanelMapProperties.Dock = DockingStyle.Right;
            this.m_dockPanelMapProperties.FloatSize = new Size(306, 200);
            this.m_dockPanelMapProperties.FloatVertical = true;
            this.m_dockPanelMapProperties.ID = new Guid("b849627d-2e5c-4106-b785-73de6dbea573");
            this.m_dockPanelMapProperties.Location = new Point(0, 0);
            this.m_dockPanelMapProperties.Name = "dockPanelMapProperties";
            this.m_dockPanelMapProperties.OriginalSize = new Size(306, 337);
            this.m_dockPanelMapProperties.SavedDock = DockingStyle.Fill;
            this.m_dockPanelMapProperties.SavedIndex = 1;
            this.m_dockPanelMapProperties.SavedParent = this.m_dockPanelLayers;
            this.m_dockPanelMapProperties.SavedSizeFactor = 0.99852D;
            this.m_dockPanelMapProperties.Size = new Size(306, 650);
            this.m_dockPanelMapProperties.Text = TS.Translate("Map Properties");
            this.m_dockPanelMapProperties.Visibility = DockVisibility.AutoHide;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.m_ctlMapProperties1);
            this.dockPanel1_Container.Location = new Point(4, 26);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new Size(299, 621);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // m_ctlMapProperties1
            // 
            this.m_ctlMapProperties1.Dock = DockStyle.Fill;
            this.m_ctlMapProperties1.Location = new Point(0, 0);
            this.m_ctlMapProperties1.Margin = new Padding(3, 4, 3, 4);
            this.m_ctlMapProperties1.Name = "ctlMapProperties1";
            this.m_ctlMapProperties1.Editor = null;
            this.m_ctlMapProperties1.Size = new Size(299, 621);
            this.m_ctlMapProperties1.TabIndex = 0;
            // 
            // m_dockPanelLayers
            // 
            this.m_dockPanelLayers.Controls.Add(this.controlContainer1);
            this.m_dockPanelLayers.Dock = DockingStyle.Right;
            this.m_dockPanelLayers.FloatSize = new Size(306, 200);
            this.m_dockPanelLayers.ID = new Guid("fbde8115-93a3-4b0e-8db5-9f8aee7d9097");
            this.m_dockPanelLayers.Location = new Point(0, 0);
            this.m_dockPanelLayers.Name = "dockPanelLayers";
            this.m_dockPanelLayers.OriginalSize = new Size(306, 337);
            this.m_dockPanelLayers.SavedDock = DockingStyle.Right;
            this.m_dockPanelLayers.SavedIndex = 0;
            this.m_dockPanelLayers.SavedSizeFactor = 1.00148D;
            this.m_dockPanelLayers.Size = new Size(306, 650);
            this.m_dockPanelLayers.Text = TS.Translate("Layers");
            this.m_dockPanelLayers.Visibility = DockVisibility.AutoHide;
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.m_ctlLayerList);
            this.controlContainer1.Location = new Point(4, 26);
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.Size = new Size(299, 621);
            this.controlContainer1.TabIndex = 0;
            // 
            // m_ctlLayerList
            // 
            this.m_ctlLayerList.Dock = DockStyle.Fill;
            this.m_ctlLayerList.Location = new Point(0, 0);
            this.m_ctlLayerList.Margin = new Padding(3, 4, 3, 4);
            this.m_ctlLayerList.Name = "ctlLayerList1";
            this.m_ctlLayerList.Document = null;
            this.m_ctlLayerList.Size = new Size(299, 621);
            this.m_ctlLayerList.TabIndex = 18;
            // 
            // panelContainer2
            // 
            this.panelContainer2.Controls.Add(this.m_dockPanelElementList);
            this.panelContainer2.Controls.Add(this.panelContainer1);
            this.panelContainer2.Dock = DockingStyle.Right;
            this.panelContainer2.ID = new Guid("a19dee65-9dbc-4590-8b51-61a57ad4696f");
            this.panelContainer2.Location = new Point(926, 70);
            this.panelContainer2.Name = "panelContainer2";
            this.panelContainer2.OriginalSize = new Size(306, 200);
            this.panelContainer2.Size = new Size(306, 650);
            this.panelContainer2.Text = TS.Translate("panelContainer2");
            // 
            // m_dockPanelElementList
            // 
            this.m_dockPanelElementList.Controls.Add(this.controlContainer2);
            this.m_dockPanelElementList.Dock = DockingStyle.Fill;
            this.m_dockPanelElementList.FloatSize = new Size(306, 200);
            this.m_dockPanelElementList.ID = new Guid("dfb14934-8621-48f0-8ef1-41426d8030a5");
            this.m_dockPanelElementList.Location = new Point(0, 0);
            this.m_dockPanelElementList.Name = "dockPanelElementList";
            this.m_dockPanelElementList.OriginalSize = new Size(262, 325);
            this.m_dockPanelElementList.Size = new Size(306, 325);
            this.m_dockPanelElementList.Text = TS.Translate("Elements");
            // 
            // controlContainer2
            // 
            this.controlContainer2.Controls.Add(this.m_elementList);
            this.controlContainer2.Location = new Point(4, 26);
            this.controlContainer2.Name = "controlContainer2";
            this.controlContainer2.Size = new Size(299, 295);
            this.controlContainer2.TabIndex = 0;
            // 
            // m_elementList
            // 
            this.m_elementList.Dock = DockStyle.Fill;
            this.m_elementList.Location = new Point(0, 0);
            this.m_elementList.Margin = new Padding(3, 4, 3, 4);
            this.m_elementList.Name = "m_elementList";
            this.m_elementList.Document = null;
            this.m_elementList.Size = new Size(299, 295);
            this.m_elementList.TabIndex = 17;
            // 
            // panelContainer1
            // 
            this.panelContainer1.ActiveChild = this.m_dockPanelElementProperty;
            this.panelContainer1.Controls.Add(this.m_dockPanelElementProperty);
            this.panelContainer1.Controls.Add(this.m_dockPanelLinkedItem);
            this.panelContainer1.Controls.Add(this.m_DockPanelActionAndCommand);
            this.panelContainer1.Dock = DockingStyle.Fill;
            this.panelContainer1.ID = new Guid("74b102db-9cfc-434c-bf0e-d7cf07651647");
            this.panelContainer1.Location = new Point(0, 325);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new Size(262, 325);
            this.panelContainer1.Size = new Size(306, 325);
            this.panelContainer1.Tabbed = true;
            this.panelContainer1.Text = TS.Translate("panelContainer1");
            // 
            // m_dockPanelElementProperty
            // 
            this.m_dockPanelElementProperty.Controls.Add(this.controlContainer3);
            this.m_dockPanelElementProperty.Dock = DockingStyle.Fill;
            this.m_dockPanelElementProperty.FloatSize = new Size(306, 200);
            this.m_dockPanelElementProperty.FloatVertical = true;
            this.m_dockPanelElementProperty.ID = new Guid("5f587670-3db6-45c6-9de7-15b357af351d");
            this.m_dockPanelElementProperty.Location = new Point(4, 26);
            this.m_dockPanelElementProperty.Name = "dockPanelElementProperty";
            this.m_dockPanelElementProperty.OriginalSize = new Size(255, 270);
            this.m_dockPanelElementProperty.Size = new Size(299, 270);
            this.m_dockPanelElementProperty.Text = TS.Translate("Element Properties");
            // 
            // controlContainer3
            // 
            this.controlContainer3.Controls.Add(this.m_ctlElementProperties);
            this.controlContainer3.Location = new Point(0, 0);
            this.controlContainer3.Name = "controlContainer3";
            this.controlContainer3.Size = new Size(299, 270);
            this.controlContainer3.TabIndex = 0;
            // 
            // m_ctlElementProperties
            // 
            this.m_ctlElementProperties.Dock = DockStyle.Fill;
            this.m_ctlElementProperties.Location = new Point(0, 0);
            this.m_ctlElementProperties.Margin = new Padding(3, 4, 3, 4);
            this.m_ctlElementProperties.Name = "m_ctlElementProperties";
            this.m_ctlElementProperties.ParentView = null;
            this.m_ctlElementProperties.Size = new Size(299, 270);
            this.m_ctlElementProperties.TabIndex = 0;
            // 
            // m_dockPanelLinkedItem
            // 
            this.m_dockPanelLinkedItem.Controls.Add(this.controlContainer5);
            this.m_dockPanelLinkedItem.Dock = DockingStyle.Fill;
            this.m_dockPanelLinkedItem.FloatSize = new Size(306, 200);
            this.m_dockPanelLinkedItem.ID = new Guid("ba425875-fd74-440c-89ae-3e5c1c129474");
            this.m_dockPanelLinkedItem.Location = new Point(4, 26);
            this.m_dockPanelLinkedItem.Name = "dockPanelLinkedItem";
            this.m_dockPanelLinkedItem.OriginalSize = new Size(255, 270);
            this.m_dockPanelLinkedItem.Size = new Size(299, 270);
            this.m_dockPanelLinkedItem.Text = TS.Translate("Linked Item/s");
            // 
            // controlContainer5
            // 
            this.controlContainer5.Controls.Add(this.m_ctlElementLinkedItems);
            this.controlContainer5.Location = new Point(0, 0);
            this.controlContainer5.Name = "controlContainer5";
            this.controlContainer5.Size = new Size(299, 270);
            this.controlContainer5.TabIndex = 0;
            // 
            // m_ctlElementLinkedItems
            // 
            this.m_ctlElementLinkedItems.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.m_ctlElementLinkedItems.Dock = DockStyle.Fill;
            this.m_ctlElementLinkedItems.Location = new Point(0, 0);
            this.m_ctlElementLinkedItems.Margin = new Padding(3, 4, 3, 4);
            this.m_ctlElementLinkedItems.Name = "m_ctlElementLinkedItems";
            this.m_ctlElementLinkedItems.Size = new Size(299, 270);
            this.m_ctlElementLinkedItems.TabIndex = 0;
            // 
            // m_DockPanelActionAndCommand
            // 
            this.m_DockPanelActionAndCommand.Controls.Add(this.controlContainer4);
            this.m_DockPanelActionAndCommand.Dock = DockingStyle.Fill;
            this.m_DockPanelActionAndCommand.FloatSize = new Size(306, 200);
            this.m_DockPanelActionAndCommand.ID = new Guid("98d02385-cd20-4741-803d-c1d0d34e0667");
            this.m_DockPanelActionAndCommand.Location = new Point(4, 26);
            this.m_DockPanelActionAndCommand.Name = "dockPanelActionAndCommand";
            this.m_DockPanelActionAndCommand.OriginalSize = new Size(255, 270);
            this.m_DockPanelActionAndCommand.Size = new Size(299, 270);
            this.m_DockPanelActionAndCommand.Text = TS.Translate("Actions/Commands");
            // 
            // controlContainer4
            // 
            this.controlContainer4.Controls.Add(this.m_ctlElementActionAndCommand);
            this.controlContainer4.Location = new Point(0, 0);
            this.controlContainer4.Name = "controlContainer4";
            this.controlContainer4.Size = new Size(299, 270);
            this.controlContainer4.TabIndex = 0;
            // 
            // m_ctlElementActionAndCommand
            // 
            this.m_ctlElementActionAndCommand.Dock = DockStyle.Fill;
            this.m_ctlElementActionAndCommand.Location = new Point(0, 0);
            this.m_ctlElementActionAndCommand.Margin = new Padding(3, 4, 3, 4);
            this.m_ctlElementActionAndCommand.Name = "m_ctlElementActionAndCommand";
            this.m_ctlElementActionAndCommand.ParentView = null;
            this.m_ctlElementActionAndCommand.Size = new Size(299, 270);
            this.m_ctlElementActionAndCommand.TabIndex = 0;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // m_vgMapEditingWorkspace
            // 
            this.m_vgMapEditingWorkspace.Dock = DockStyle.Fill;
            this.m_vgMapEditingWorkspace.Location = new Point(0, 70);
            this.m_vgMapEditingWorkspace.Caption = "";
            this.m_vgMapEditingWorkspace.Margin = new Padding(4);
            this.m_vgMapEditingWorkspace.Name = "m_vgMapEditingWorkspace";
            this.m_vgMapEditingWorkspace.Size = new Size(926, 650);
            this.m_vgMapEditingWorkspace.SwitchToDefaultToolAfterElementAdd = true;
            this.m_vgMapEditingWorkspace.TabIndex = 6;
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = TS.Translate("Mouse: 0, 0");
            this.barStaticItem1.Id = 15;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // panelContainer3
            // 
            this.panelContainer3.Dock = DockingStyle.Fill;
            this.panelContainer3.FloatVertical = true;
            this.panelContainer3.ID = new Guid("29c73b15-7c68-459e-99e1-1953a0a2bac0");
            this.panelContainer3.Location = new Point(0, 0);
            this.panelContainer3.Name = "panelContainer3";
            this.panelContainer3.OriginalSize = new Size(305, 200);
            this.panelContainer3.Size = new Size(306, 675);
            this.panelContainer3.Text = TS.Translate("panelContainer3");
            // 
            // SchematicMapEditor2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_vgMapEditingWorkspace);
            this.Controls.Add(this.panelContainer2);
            this.Controls.Add(this.hideContainerRight);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctlSchematicsMapEditor";
            this.Size = new Size(1253, 742);
            ((ISupportInitialize)(this.m_barManagerMain)).EndInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((ISupportInitialize)(this.m_autoSwitchCheck)).EndInit();
            ((ISupportInitialize)(this.m_repoItemCboTooltip)).EndInit();
            ((ISupportInitialize)(this.m_repoItemCboShowFov)).EndInit();
            ((ISupportInitialize)(this.m_dockManager)).EndInit();
            this.hideContainerRight.ResumeLayout(false);
            this.m_dockPanelMapProperties.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.m_dockPanelLayers.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            this.panelContainer2.ResumeLayout(false);
            this.m_dockPanelElementList.ResumeLayout(false);
            this.controlContainer2.ResumeLayout(false);
            this.panelContainer1.ResumeLayout(false);
            this.m_dockPanelElementProperty.ResumeLayout(false);
            this.controlContainer3.ResumeLayout(false);
            this.m_dockPanelLinkedItem.ResumeLayout(false);
            this.controlContainer5.ResumeLayout(false);
            this.m_DockPanelActionAndCommand.ResumeLayout(false);
            this.controlContainer4.ResumeLayout(false);
            ((ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components;
        private BarManager m_barManagerMain;
        /// <summary>
        /// Filled at run time with one check button per workspace tool.
        /// </summary>
        private Bar barTools;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private Bar barMainMenu;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private BarEditItem m_autoSwitchTool;
        private RepositoryItemCheckEdit m_autoSwitchCheck;
        private BarSubItem barAlign;
        private BarButtonItem btnAlignLeft;
        private BarButtonItem btnAlignCenter;
        private BarButtonItem btnAlignRight;
        private BarButtonItem btnAlignTop;
        private BarButtonItem btnAlignMiddle;
        private BarButtonItem btnAlignBottom;
        private BarButtonItem barButtonUndo;
        private BarButtonItem barButtonRedo;
        private LayerListControl m_ctlLayerList;
        private VectorGraphicsElementsList m_elementList;
        private Bar barStatus;
        private BarStaticItem barStatusMouse;
        private BarStaticItem barStaticItem1;
        private BarStaticItem barStatusSelectionPos;
        private BarStaticItem barStatusSelectionSize;
        /// <summary>
        /// The map editing workspace shared by every side panel and the source of all editor events
        /// handled above.
        /// </summary>
        private SchematicContextMenuTool m_vgMapEditingWorkspace;
        private BarButtonItem barButtonZoomIn;
        private BarButtonItem barButtonZoomOut;
        /// <summary>
        /// Zoom percentage box; its text edit uses a numeric mask, and m_ignoreZoomValueChange
        /// decides whether typed values are applied.
        /// </summary>
        private BarEditItem m_barEditZoom;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private BarButtonItem barButtonResetZoom;
        private MapPropertiesPanel m_ctlMapProperties1;
        private ElementPropertiesControl m_ctlElementProperties;
        private BarSubItem barDistribute;
        private BarButtonItem btnDistributeHorizontally;
        private BarButtonItem btnDistributeVertically;
        private BarCheckItem m_barCheckItemDynamicSize;
        private BarCheckItem m_barCheckItemDynamicVisibility;
        /// <summary>
        /// Dock manager whose layout LayoutXml saves and restores.
        /// </summary>
        private DockManager m_dockManager;
        private DockPanel m_dockPanelMapProperties;
        private ControlContainer dockPanel1_Container;
        private DockPanel m_dockPanelLayers;
        private ControlContainer controlContainer1;
        private DockPanel m_dockPanelElementProperty;
        private ControlContainer controlContainer3;
        private DockPanel m_dockPanelElementList;
        private ControlContainer controlContainer2;
        private DockPanel m_DockPanelActionAndCommand;
        private ControlContainer controlContainer4;
        private ElementActionAndCommandControl m_ctlElementActionAndCommand;
        private DockPanel panelContainer1;
        private DockPanel m_dockPanelLinkedItem;
        private ControlContainer controlContainer5;
        private LinkedItemsControl m_ctlElementLinkedItems;
        private BarSubItem m_barSubItemView;
        private BarButtonItem m_barButtonViewElementProperties;
        private BarButtonItem m_barButtonViewActions;
        private BarButtonItem m_barButtonLinkedItems;
        private BarButtonItem m_barButtonMapProperties;
        private BarButtonItem m_barButtonElementList;
        private BarButtonItem m_barButtonLayers;
        private BarButtonItem m_barButtonResetView;
        private DockPanel panelContainer2;
        private DockPanel panelContainer3;
        private BarEditItem m_barEditItemTooltip;
        private RepositoryItemImageComboBox m_repoItemCboTooltip;
        private BarEditItem m_barEditItemShowFov;
        private RepositoryItemImageComboBox m_repoItemCboShowFov;
        private AutoHideContainer hideContainerRight;
    }
}
