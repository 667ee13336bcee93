/*
 * Hosts a schematic map and its docked panels, and manages loading a schematic into the matching
 * viewer. A schematic set through CurrentSchematic, LoadSchematic or ReloadSchematic is fetched
 * again from the data services. The progress panel is then shown, and ApplyDebouncedLoad is queued
 * through a five-second ThrottledAction. That step swaps in the right viewer and hands it the
 * schematic. When the viewer raises its map-changed event, HandleMapChanged runs any actions
 * queued by RunWhenReady, hides the progress panel and marks the control loaded. The isClosing and
 * isLoaded flags and the pending list are shared across threads and are guarded by syncLock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTreeList;
using DevExpress.XtraWaitForm;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Integriti.VectorGraphics.Formats;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using WindowType = DesignTools.ZoomFactor;

namespace App.Schematics
{
    public partial class SchematicMapControl : DevExpress.XtraEditors.XtraUserControl
    {
        private Schematic schematic;
        private CctvViewerCollection mapHost;
        private bool isLoaded;
        /// <summary>
        /// Set while a load is being applied and cleared when the viewer reports the map changed or
        /// the load fails, so it marks a load in progress.
        /// </summary>
        private bool isClosing;
        private ToolTip hoverTips;
        private System.Threading.Timer refreshTimer;
        private bool isLookupUpdating;
        private IContainer components;
        private BarManager toolbarManager;
        private Bar toolbar;
        private BarEditItem windowListItem;
        private BarDockControl topDock;
        private BarDockControl bottomDock;
        private BarDockControl leftDock;
        private BarDockControl rightDock;
        private RepositoryItemImageComboBox imageComboRepository;
        private ProgressPanel loadingPanel;
        private DockManager dockingManager;
        private DockPanel cameraPanel;
        private ControlContainer cameraContainer;
        private DockPanel detailsPanel;
        private ControlContainer sidePanelContainer;
        private DockPanel logPanel;
        private ControlContainer toolsPanelContainer;
        private DockPanel extraPanel;
        private NavBarControl navBar;
        private BarSubItem viewMenu;
        private BarButtonItem cameraToggle;
        private BarButtonItem autoHideToggle;
        private BarButtonItem detailsButton;
        private BarButtonItem logButton;
        private BarButtonItem refreshItem;
        private BarButtonItem saveItem;
        private BarButtonItem exportItem;
        private BarEditItem searchItem;
        private RepositoryItemTextEdit searchEditor;
        private BarButtonItem helpItem;
        private AutoHideContainer autoHideArea;
        private BarToggleSwitchItem groupToggle;
        private BrowserHostedControl document;
        private BarEditItem mapLookupItem;
        private RepositoryItemTreeListLookUpEdit mapLookupEditor;
        private TreeList elementTree;
        private PanelControl mapHostPanel;
        private RichEditControl descriptionEditor;
        private BarEditItem showGridItem;
        private RepositoryItemImageComboBox fovComboRepository;
        private BarEditItem tooltipsItem;
        private RepositoryItemImageComboBox tooltipsComboRepository;
        /// <summary>
        /// Guards isClosing, isLoaded and pendingActions, which are touched from the UI thread and
        /// from the debounce callback.
        /// </summary>
        private object syncLock = new object();
        /// <summary>
        /// Actions queued by RunWhenReady until the next map-changed event replays them.
        /// </summary>
        private List<System.Action> pendingActions = new List<System.Action>();
        private ThrottledAction loadDebouncer = new ThrottledAction(TimeSpan.FromSeconds(5));
        private List<SchematicElementDetails> selectedElements = new List<SchematicElementDetails>();
        private ShowVideoAtPointMenuItem elementGroup = new ShowVideoAtPointMenuItem();
        private ElementSelection repeatedAction = new ElementSelection();
        private bool isInteractive = true;

        /// <summary>
        /// The viewer for a schematic is created later by EnsureMapViewer; here only the toolbar,
        /// tooltip and camera host are prepared.
        /// </summary>
        public SchematicMapControl()
        {
            InitializeComponent();
            hoverTips = new ToolTip()
            {
                AutoPopDelay = 0,
                AutomaticDelay = 0,
                UseAnimation = true
            };
            PopulateWindowList();
            mapHost = new CctvViewerCollection();
            mapHost.Show();
            mapHost.Dock = DockStyle.Fill;
            mapHost.IsPanelVisible = true;
            this.mapHostPanel.Controls.Add(mapHost);
            SyncToggleStates();
        }

        #region Events

        public event EventHandler MapChanged;
        /// <summary>
        /// Ends a load: queued actions run first, while the lock is held, then listeners hear of
        /// the change and the flags flip to loaded.
        /// </summary>
        private void HandleMapChanged(object sender, EventArgs e)
        {
            try
            {
                lock (syncLock)
                {
                    // Iterates over a copy, so an action that queues another one does not alter
                    // the list being enumerated; the clear below drops both.
                    foreach (var action in pendingActions.ToList())
                        action?.Invoke();
                    pendingActions.Clear();
                }

                MapChanged?.Invoke(this, null);

                SetProgressVisible(false);

                lock (syncLock)
                {
                    // Clearing isClosing here lets CurrentSchematic accept new assignments again
                    // and lets RunWhenReady run actions at once.
                    isClosing = false;
                    isLoaded = true;
                }
                RebuildMapItems();
                dockingManager.ForceInitialize();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error in OnMapChanged");
            }
        }

        //Fired when schematic for a specific object is loaded
        public event EventHandler<EventArgs<Schematic>> SchematicSelected;
        private void HandleIdentifierChanged(object source, EventArgs<TypedIdentifier> e)
        {
            LoadSchematic(e.Data);
        }

        #endregion
        /// <summary>
        /// The schematic is fetched from the data services. If anyone listens to SchematicSelected,
        /// they decide what to do with it; otherwise it becomes the current schematic.
        /// </summary>
        protected void LoadSchematic(TypedIdentifier schematicToLoad)
        {
            // Marshals to the UI thread, because the map-inactive event that leads here can arrive
            // from the viewer's element manager.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate
                {
                    LoadSchematic(schematicToLoad);
                });
                return;
            }
            Schematic result = ClientContext.ClientSession.DataServices.GetObject(schematicToLoad.Type, schematicToLoad.ID) as Schematic;

            if (SchematicSelected != null)
                SchematicSelected(this, new EventArgs<Schematic>(result));
            else
                CurrentSchematic = result;
        }

        public Schematic CurrentSchematic
        {
            get
            {
                return schematic;
            }
            // Assigning the schematic already shown does nothing, so a refresh of the same map
            // must go through ReloadSchematic.
            set
            {
                lock (syncLock)
                {
                    // An assignment made while a load is in progress is dropped, not queued.
                    if ((schematic != null && schematic.Equals(value)) || isClosing)
                        return;

                    isLoaded = false;
                }

                // The object is fetched again by type and ID, so the control works on its own copy
                // and not on the caller's instance.
                schematic = ClientContext.ClientSession.DataServices.GetObject(value.GetType(), value.ID) as Schematic;
                UpdateLoadingState();
            }
        }


        #region Properties
        public bool AutoHide
        {
            get { return autoHideToggle.Down; }
            set { autoHideToggle.Down = value; }
        }

        /// <summary>
        /// Round-trips the dock layout as text: the getter saves to a memory stream, rewinds it to
        /// the start and reads it back.
        /// </summary>
        public string LayoutXml
        {
            get
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    dockingManager.SaveLayoutToStream(memoryStream);
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    return new StreamReader(memoryStream).ReadToEnd();
                }
            }

            set
            {
                // The incoming XML is first passed through AddDockedAsTabbedDocument, then encoded
                // as UTF-8 for the dock manager to restore.
                using (MemoryStream memoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(ActionHelpers.AddDockedAsTabbedDocument(value))))
                {
                    dockingManager.RestoreLayoutFromStream(memoryStream);
                }

                // Panels titled Maps or Elements are removed from the restored layout. ToList
                // takes a snapshot, because removing a panel changes the collection being looped
                // over.
                foreach (var pnl in dockingManager.Panels.Where(a => a.Text == "Maps" || a.Text == "Elements").ToList())
                {
                    dockingManager.RemovePanel(pnl);
                }

                foreach (DockPanel pnl in dockingManager.Panels)
                {
                    pnl.Options.ShowCloseButton = true;
                }

                // Restoring can change which panels are hidden, so the toolbar toggles are re-read
                // from the panels afterwards.
                SyncToggleStates();
                cameraPanel.Text = TS.Translate("Camera");
            }
        }
        #endregion
        /// <summary>
        /// Does nothing unless the window list uses an image combo editor. Each WindowType value
        /// gets an item, then a translated Window entry is added and chosen as the default.
        /// </summary>
        private void PopulateWindowList()
        {
            if (!(windowListItem.Edit is RepositoryItemImageComboBox imageComboBox))
                return;
            foreach (WindowType type in WindowType.Values)
                imageComboBox.Items.Add(new ImageComboBoxItem(type.ToString(), type));
            imageComboBox.Items.Add(new ImageComboBoxItem(TS.Translate("Window"), default(WindowMode)));
            windowListItem.EditValue = default(WindowMode);
        }

        /// <summary>
        /// Each toggle shows as pressed unless its panel is fully hidden, so auto-hidden panels
        /// still count as shown.
        /// </summary>
        protected void SyncToggleStates()
        {
            cameraToggle.Down = cameraPanel.Visibility != DockVisibility.Hidden;
            logButton.Down = logPanel.Visibility != DockVisibility.Hidden;
            detailsButton.Down = detailsPanel.Visibility != DockVisibility.Hidden;
        }

        /// <summary>
        /// The action runs at once, inside the lock, only when the control is loaded, no load is in
        /// progress and a schematic is set. Otherwise it waits for HandleMapChanged; a null action
        /// is stored but skipped later.
        /// </summary>
        public void RunWhenReady(System.Action action)
        {
            lock (syncLock)
            {
                if (!isClosing && isLoaded && CurrentSchematic != null)
                    action?.Invoke();
                else
                    pendingActions.Add(action);
            }
        }
        /// <summary>
        /// Unlike the CurrentSchematic setter, this skips the equality and in-progress checks, so
        /// the same schematic can be fetched and shown again.
        /// </summary>
        private void ReloadSchematic()
        {
            if (schematic == null)
                return;

            lock (syncLock)
            {
                isLoaded = false;
            }
            // Fetched by its identity, so changes saved since the last load are picked up.
            schematic = ClientContext.ClientSession.DataServices.GetObject(schematic.GetType(), schematic.GetIdentity()) as Schematic;
            UpdateLoadingState();
        }

        /// <summary>
        /// Shows the progress panel and then queues the real work through the throttle; the group
        /// toggle is shown only for map groups.
        /// </summary>
        private void UpdateLoadingState()
        {
            if (schematic == null)
                return;
            loadingPanel.Caption = TS.TranslateFS("Loading Schematic");
            loadingPanel.Description = TS.TranslateFS("Loading the {0} Schematic", schematic?.Name);
            SetProgressVisible(true);

            groupToggle.Visibility = schematic is SchematicMapGroup ? BarItemVisibility.Always : BarItemVisibility.Never;
            loadDebouncer.Debounce(ApplyDebouncedLoad, true);
        }

        /// <summary>
        /// Runs from the throttle. If a load is already in progress, it queues itself again and
        /// returns, so two loads never overlap.
        /// </summary>
        private void ApplyDebouncedLoad()
        {
            lock (syncLock)
            {
                if (isClosing)
                {
                    loadDebouncer.Debounce(ApplyDebouncedLoad, true);
                    return;
                }
            }

            ClearNavigator();

            lock (syncLock)
            {
                // From here until HandleMapChanged or the failure path below, assignments to
                // CurrentSchematic are ignored.
                isClosing = true;
            }

            try
            {
                EnsureMapViewer();

            }
            catch (Exception ex)
            {
                // On failure the user is told, the error is logged, the progress panel is hidden
                // and the flag is cleared, so a later load can start.
                XtraMessageBox.Show(TS.Translate("Could Not Load Schematic Map Viewer. Please See the Log File for more details."), TS.Translate("Could Not Load Schematic Map/s"));
                Log.WriteException(LogLevel.Warning, ex, "Could not load map.");
                SetProgressVisible(false);
                lock (syncLock)
                {
                    isClosing = false;
                }
                return;
            }

            // The viewer may be null if EnsureMapViewer returned early without one, so the call is
            // conditional.
            document?.SetSchematic(schematic);
        }

        /// <summary>
        /// Runs on the UI thread, because it adds controls. A SchematicMap needs SchematicMapView2
        /// and a SchematicMapGroup needs SchematicMapViewer; a viewer of the right kind is kept.
        /// </summary>
        private void EnsureMapViewer()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(EnsureMapViewer));
                return;
            }

            if (schematic is SchematicMap && document is SchematicMapView2 ||
                schematic is SchematicMapGroup && document is SchematicMapViewer)
                return;

            // The old viewer is unhooked and disposed first, so its events can no longer reach
            // this control.
            DetachMapViewer();

            // Any schematic that is not a SchematicMap, including a group, gets a
            // SchematicMapViewer.
            if (schematic is SchematicMap)
                document = new SchematicMapView2();
            else
                document = new SchematicMapViewer();

            document.Dock = DockStyle.Fill;
            Controls.Add(document);

            // Each handler wired here has a matching removal in DetachMapViewer; keep the two
            // lists in step.
            document.OnMapChanged += HandleMapChanged;
            document.VectorGraphicsManager.ZoomUpdate += SetZoomLevelDisplay;
            document.OnElementsDeSelected += OnStatusChanged;
            document.OnContextMenu += OnPopulateContextMenuItems;
            document.OnDisplayed += HandleSingleClick;
            document.OnElementsSelected += HandleMouseDown;
            document.OnEntityDoubleClicked += HandleMouseUp;
            document.OnObjectDoubleClicked += OnElementSelectionChanged;
            document.VectorGraphicsManager.OnMapSelected += SelectElementById;
            document.ElementAdded += OnMapDataChanged;
            document.ElementRemoved += OnMapDataReloaded;

            if (document.ElementsManager is SchematicMapView)
            {
                (document.ElementsManager as SchematicMapView).MapInactive += HandleIdentifierChanged;
            }

            // The tooltip and field-of-view pickers are refilled from their enums and set to the
            // new viewer's current settings.
            ActionHelpers.PopulateEnumItems(tooltipsComboRepository, typeof(ApplicationFormat.ShowTooltips));
            tooltipsItem.EditValue = document.TooltipSettings;
            ActionHelpers.PopulateEnumItems(fovComboRepository, typeof(ApplicationFormat.ShowFovs));
            showGridItem.EditValue = document.ShowFOVs;
        }

        /// <summary>
        /// Mirrors the subscriptions made in EnsureMapViewer, then removes and disposes the viewer
        /// and clears the field, so the next load builds a new one.
        /// </summary>
        private void DetachMapViewer()
        {
            if (document == null)
                return;

            document.OnMapChanged -= HandleMapChanged;
            document.VectorGraphicsManager.ZoomUpdate -= SetZoomLevelDisplay;
            document.OnElementsDeSelected -= OnStatusChanged;
            document.OnContextMenu -= OnPopulateContextMenuItems;
            document.OnDisplayed -= HandleSingleClick;
            document.OnElementsSelected -= HandleMouseDown;
            document.OnEntityDoubleClicked -= HandleMouseUp;
            document.OnObjectDoubleClicked -= OnElementSelectionChanged;
            document.VectorGraphicsManager.OnMapSelected -= SelectElementById;
            document.ElementAdded -= OnMapDataChanged;
            document.ElementRemoved -= OnMapDataReloaded;

            if (document.ElementsManager is SchematicMapView)
            {
                (document.ElementsManager as SchematicMapView).MapInactive -= HandleIdentifierChanged;
            }

            Controls.Remove(document);
            document.Dispose();
            document = null;
        }

        /// <summary>
        /// Toolbar refresh reloads the current schematic even though it has not changed.
        /// </summary>
        private void HandleReloadClick(object sender, ItemClickEventArgs e)
        {
            ReloadSchematic();
        }

        /// <summary>Elements of this type are listed (under their map) in the map lookup.</summary>
        private const IXLAVO.Integriti.Design.Elements.ElementTypes ActiveMapDetailsTaskElementType = IXLAVO.Integriti.Design.Elements.ElementTypes.Map;

        /// <summary>The element whose mouse-down action repeats, and that action's id.</summary>
        private sealed class ElementSelection
        {
            public SchematicElementDetails Details;
            public Guid ElementGuid;
        }

        /// <summary>Raises a status change again on the control's own thread.</summary>
        private sealed class EventForwarder
        {
            /// <summary>
            /// The control whose status handler is called again, with the sender and arguments
            /// stored below.
            /// </summary>
            public SchematicMapControl Owner;
            public object Sender;
            public EventArgs Args;

            /// <summary>
            /// Passes the stored sender and arguments on to OnStatusChanged unchanged.
            /// </summary>
            public void Forward() => Owner.OnStatusChanged(Sender, Args);
        }
    }
}
