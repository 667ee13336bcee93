namespace App.Schematics
{
    public partial class SchematicMapControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchematicMapControl));
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem26 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem28 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem30 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem31 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem40 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem16 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem20 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem41 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem21 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem17 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem22 = new DevExpress.Utils.ToolTipItem();
            this.toolbarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolbar = new DevExpress.XtraBars.Bar();
            this.viewMenu = new DevExpress.XtraBars.BarSubItem();
            this.cameraToggle = new DevExpress.XtraBars.BarButtonItem();
            this.autoHideToggle = new DevExpress.XtraBars.BarButtonItem();
            this.detailsButton = new DevExpress.XtraBars.BarButtonItem();
            this.logButton = new DevExpress.XtraBars.BarButtonItem();
            this.refreshItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveItem = new DevExpress.XtraBars.BarButtonItem();
            this.searchItem = new DevExpress.XtraBars.BarEditItem();
            this.searchEditor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.exportItem = new DevExpress.XtraBars.BarButtonItem();
            this.helpItem = new DevExpress.XtraBars.BarButtonItem();
            this.groupToggle = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.mapLookupItem = new DevExpress.XtraBars.BarEditItem();
            this.mapLookupEditor = new DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit();
            this.elementTree = new DevExpress.XtraTreeList.TreeList();
            this.tooltipsItem = new DevExpress.XtraBars.BarEditItem();
            this.tooltipsComboRepository = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.showGridItem = new DevExpress.XtraBars.BarEditItem();
            this.fovComboRepository = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.topDock = new DevExpress.XtraBars.BarDockControl();
            this.bottomDock = new DevExpress.XtraBars.BarDockControl();
            this.leftDock = new DevExpress.XtraBars.BarDockControl();
            this.rightDock = new DevExpress.XtraBars.BarDockControl();
            this.dockingManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.autoHideArea = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.cameraPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.cameraContainer = new DevExpress.XtraBars.Docking.ControlContainer();
            this.mapHostPanel = new DevExpress.XtraEditors.PanelControl();
            this.extraPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.logPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.toolsPanelContainer = new DevExpress.XtraBars.Docking.ControlContainer();
            this.descriptionEditor = new DevExpress.XtraRichEdit.RichEditControl();
            this.detailsPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.sidePanelContainer = new DevExpress.XtraBars.Docking.ControlContainer();
            this.navBar = new DevExpress.XtraNavBar.NavBarControl();
            this.windowListItem = new DevExpress.XtraBars.BarEditItem();
            this.imageComboRepository = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.loadingPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapLookupEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.elementTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tooltipsComboRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fovComboRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingManager)).BeginInit();
            this.autoHideArea.SuspendLayout();
            this.cameraPanel.SuspendLayout();
            this.cameraContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mapHostPanel)).BeginInit();
            this.extraPanel.SuspendLayout();
            this.logPanel.SuspendLayout();
            this.toolsPanelContainer.SuspendLayout();
            this.detailsPanel.SuspendLayout();
            this.sidePanelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageComboRepository)).BeginInit();
            this.SuspendLayout();
            // 
            // toolbarManager
            // 
            this.toolbarManager.AllowCustomization = false;
            this.toolbarManager.AllowMoveBarOnToolbar = false;
            this.toolbarManager.AllowQuickCustomization = false;
            this.toolbarManager.AllowShowToolbarsPopup = false;
            this.toolbarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolbar});
            this.toolbarManager.DockControls.Add(this.topDock);
            this.toolbarManager.DockControls.Add(this.bottomDock);
            this.toolbarManager.DockControls.Add(this.leftDock);
            this.toolbarManager.DockControls.Add(this.rightDock);
            this.toolbarManager.DockManager = this.dockingManager;
            this.toolbarManager.Form = this;
            this.toolbarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.windowListItem,
            this.viewMenu,
            this.cameraToggle,
            this.autoHideToggle,
            this.detailsButton,
            this.logButton,
            this.refreshItem,
            this.saveItem,
            this.exportItem,
            this.searchItem,
            this.helpItem,
            this.groupToggle,
            this.mapLookupItem,
            this.showGridItem,
            this.tooltipsItem});
            this.toolbarManager.MaxItemId = 25;
            this.toolbarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.imageComboRepository,
            this.searchEditor,
            this.mapLookupEditor,
            this.fovComboRepository,
            this.tooltipsComboRepository});
            // 
            // toolbar
            // 
            this.toolbar.BarName = "Custom 3";
            this.toolbar.DockCol = 0;
            this.toolbar.DockRow = 0;
            this.toolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.viewMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.refreshItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveItem),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.searchItem, "", false, true, true, 82),
            new DevExpress.XtraBars.LinkPersistInfo(this.exportItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.helpItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.groupToggle, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.mapLookupItem, "", true, true, true, 224),
            new DevExpress.XtraBars.LinkPersistInfo(this.tooltipsItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.showGridItem)});
            this.toolbar.OptionsBar.AllowQuickCustomization = false;
            this.toolbar.OptionsBar.DisableClose = true;
            this.toolbar.OptionsBar.DisableCustomization = true;
            this.toolbar.OptionsBar.DrawDragBorder = false;
            this.toolbar.OptionsBar.MultiLine = true;
            this.toolbar.OptionsBar.UseWholeRow = true;
            this.toolbar.Text = IXLAVO.Util.TS.Translate("Custom 3");
            // 
            // viewMenu
            // 
            this.viewMenu.Caption = IXLAVO.Util.TS.Translate("View");
            this.viewMenu.Id = 6;
            this.viewMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cameraToggle),
            new DevExpress.XtraBars.LinkPersistInfo(this.autoHideToggle),
            new DevExpress.XtraBars.LinkPersistInfo(this.detailsButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.logButton)});
            this.viewMenu.Name = "barSubItem1";
            // 
            // cameraToggle
            // 
            this.cameraToggle.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.cameraToggle.Caption = IXLAVO.Util.TS.Translate("Camera");
            this.cameraToggle.Id = 7;
            this.cameraToggle.Name = "btnCameraPanel";
            this.cameraToggle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnNavigatorButtonClick);
            // 
            // autoHideToggle
            // 
            this.autoHideToggle.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.autoHideToggle.Caption = IXLAVO.Util.TS.Translate("Layers");
            this.autoHideToggle.Id = 8;
            this.autoHideToggle.Name = "btnLayersPanel";
            this.autoHideToggle.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLayerButtonClick);
            // 
            // detailsButton
            // 
            this.detailsButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.detailsButton.Caption = IXLAVO.Util.TS.Translate("Commands");
            this.detailsButton.Id = 9;
            this.detailsButton.Name = "btnCommandsPanel";
            this.detailsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDetailsButtonClick);
            // 
            // logButton
            // 
            this.logButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.logButton.Caption = IXLAVO.Util.TS.Translate("Status Summary");
            this.logButton.Id = 10;
            this.logButton.Name = "btnStatusSummaryPanel";
            this.logButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLogButtonClick);
            // 
            // refreshItem
            // 
            this.refreshItem.Caption = IXLAVO.Util.TS.Translate("Zoom In");
            this.refreshItem.Id = 15;
            this.refreshItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonZoomIn.ImageOptions.SvgImage")));
            this.refreshItem.Name = "barButtonZoomIn";
            toolTipTitleItem26.Text = IXLAVO.Util.TS.Translate("Zoom In");
            superToolTip6.Items.Add(toolTipTitleItem26);
            this.refreshItem.SuperTip = superToolTip6;
            this.refreshItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnZoomInClick);
            // 
            // saveItem
            // 
            this.saveItem.Caption = IXLAVO.Util.TS.Translate("Zoom Out");
            this.saveItem.Id = 16;
            this.saveItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonZoomOut.ImageOptions.SvgImage")));
            this.saveItem.Name = "barButtonZoomOut";
            toolTipTitleItem28.Text = IXLAVO.Util.TS.Translate("Zoom Out");
            superToolTip7.Items.Add(toolTipTitleItem28);
            this.saveItem.SuperTip = superToolTip7;
            this.saveItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnZoomOutClick);
            // 
            // searchItem
            // 
            this.searchItem.AutoFillWidthInMenu = DevExpress.Utils.DefaultBoolean.False;
            this.searchItem.Caption = IXLAVO.Util.TS.Translate("Current Zoom (%)");
            this.searchItem.Edit = this.searchEditor;
            this.searchItem.Id = 18;
            this.searchItem.Name = "barEditZoom";
            toolTipTitleItem30.Text = IXLAVO.Util.TS.Translate("Current Zoom Percentage");
            superToolTip8.Items.Add(toolTipTitleItem30);
            this.searchItem.SuperTip = superToolTip8;
            this.searchItem.EditValueChanged += new System.EventHandler(this.OnZoomLevelChanged);
            this.searchItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnZoomLevelItemClick);
            // 
            // searchEditor
            // 
            this.searchEditor.AutoHeight = false;
            this.searchEditor.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.searchEditor.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.searchEditor.Mask.EditMask = "##########%%;";
            this.searchEditor.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.searchEditor.Mask.UseMaskAsDisplayFormat = true;
            this.searchEditor.Name = "repositoryItemTextEdit1";
            // 
            // exportItem
            // 
            this.exportItem.Caption = IXLAVO.Util.TS.Translate("Reset Zoom");
            this.exportItem.Id = 17;
            this.exportItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonResetZoom.ImageOptions.SvgImage")));
            this.exportItem.Name = "barButtonResetZoom";
            toolTipTitleItem31.Text = IXLAVO.Util.TS.Translate("Reset Zoom");
            toolTipItem18.LeftIndent = 6;
            toolTipItem18.Text = IXLAVO.Util.TS.Translate("Reset Zoom to 100%");
            superToolTip9.Items.Add(toolTipTitleItem31);
            superToolTip9.Items.Add(toolTipItem18);
            this.exportItem.SuperTip = superToolTip9;
            this.exportItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnResetZoomClick);
            // 
            // helpItem
            // 
            this.helpItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.helpItem.Caption = IXLAVO.Util.TS.Translate("Refresh");
            this.helpItem.Id = 19;
            this.helpItem.ImageOptions.Image = ImageResources.DBEdit_Refresh_16x16;
            this.helpItem.Name = "barButtonRefresh";
            this.helpItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.HandleReloadClick);
            // 
            // groupToggle
            // 
            this.groupToggle.Caption = IXLAVO.Util.TS.Translate("Auto Orient");
            this.groupToggle.Id = 20;
            this.groupToggle.Name = "barToggleSwitchAutoOrient";
            this.groupToggle.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAutoOrientClick);
            // 
            // mapLookupItem
            // 
            this.mapLookupItem.Caption = IXLAVO.Util.TS.Translate("Elements");
            this.mapLookupItem.Edit = this.mapLookupEditor;
            this.mapLookupItem.Id = 22;
            this.mapLookupItem.Name = "barItemElementList";
            // 
            // mapLookupEditor
            // 
            this.mapLookupEditor.AutoExpandAllNodes = false;
            this.mapLookupEditor.AutoHeight = false;
            this.mapLookupEditor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.mapLookupEditor.Name = "repositoryItemTreeListLookUpEdit1";
            this.mapLookupEditor.NullText = "";
            this.mapLookupEditor.TreeList = this.elementTree;
            this.mapLookupEditor.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.OnMapLookupCloseUp);
            this.mapLookupEditor.EditValueChanged += new System.EventHandler(this.OnMapLookupValueChanged);
            // 
            // elementTree
            // 
            this.elementTree.Location = new System.Drawing.Point(0, 0);
            this.elementTree.Name = "repositoryItemTreeListLookUpEdit1TreeList";
            this.elementTree.OptionsFilter.ExpandNodesOnFiltering = true;
            this.elementTree.OptionsFind.ExpandNodesOnIncrementalSearch = true;
            this.elementTree.OptionsView.ShowAutoFilterRow = true;
            this.elementTree.OptionsView.ShowIndentAsRowStyle = true;
            this.elementTree.ParentFieldName = "ParentId";
            this.elementTree.PreviewFieldName = "Name";
            this.elementTree.RootValue = null;
            this.elementTree.Size = new System.Drawing.Size(400, 200);
            this.elementTree.TabIndex = 0;
            // 
            // tooltipsItem
            // 
            this.tooltipsItem.Caption = IXLAVO.Util.TS.Translate("Show Tooltips");
            this.tooltipsItem.Edit = this.tooltipsComboRepository;
            this.tooltipsItem.EditWidth = 100;
            this.tooltipsItem.Id = 24;
            this.tooltipsItem.Name = "m_barEditItemTooltip";
            this.tooltipsItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            toolTipTitleItem40.Text = IXLAVO.Util.TS.Translate("Configure when to show Tooltips");
            toolTipItem19.Text = IXLAVO.Util.TS.Translate("Tooltips are shown when the mouse hovers over items on the map. ");
            toolTipItem20.Text = IXLAVO.Util.TS.Translate("You can choose to turn off showing tooltips altogether, or show tooltips only when " +
        "item is selected in the map, or always show tooltips. \r\n");
            superToolTip12.Items.Add(toolTipTitleItem40);
            superToolTip12.Items.Add(toolTipItem19);
            superToolTip12.Items.Add(toolTipSeparatorItem16);
            superToolTip12.Items.Add(toolTipItem20);
            this.tooltipsItem.SuperTip = superToolTip12;
            // 
            // tooltipsComboRepository
            // 
            this.tooltipsComboRepository.AutoHeight = false;
            this.tooltipsComboRepository.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.tooltipsComboRepository.Name = "m_repoItemCboTooltip";
            this.tooltipsComboRepository.EditValueChanged += new System.EventHandler(this.OnTooltipModeChanged);
            // 
            // showGridItem
            // 
            this.showGridItem.Caption = IXLAVO.Util.TS.Translate("Show Camera FOV");
            this.showGridItem.Edit = this.fovComboRepository;
            this.showGridItem.EditWidth = 100;
            this.showGridItem.Id = 23;
            this.showGridItem.Name = "m_barEditItemShowFov";
            this.showGridItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            toolTipTitleItem41.Text = IXLAVO.Util.TS.Translate("Configure when to show Camera Fields Of View (FOV)");
            toolTipItem21.Text = IXLAVO.Util.TS.Translate("Choose \"Off\" to not show any FOV\'s, or choose \"Selected item only\" to show FOV\'s" +
        " for items selected on map or choose \"All\" to alwyas show FOV\'s");
            toolTipItem22.Text = IXLAVO.Util.TS.Translate("Note that this is only to aid in editing items on the map and does not translate to FO" +
        "V visbility in the viewer.");
            superToolTip13.Items.Add(toolTipTitleItem41);
            superToolTip13.Items.Add(toolTipItem21);
            superToolTip13.Items.Add(toolTipSeparatorItem17);
            superToolTip13.Items.Add(toolTipItem22);
            this.showGridItem.SuperTip = superToolTip13;
            // 
            // fovComboRepository
            // 
            this.fovComboRepository.AutoHeight = false;
            this.fovComboRepository.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fovComboRepository.Name = "m_repoItemCboShowFov";
            this.fovComboRepository.EditValueChanged += new System.EventHandler(this.OnFovModeChanged);
            // 
            // topDock
            // 
            this.topDock.CausesValidation = false;
            this.topDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.topDock.Location = new System.Drawing.Point(0, 0);
            this.topDock.Manager = this.toolbarManager;
            this.topDock.Size = new System.Drawing.Size(933, 49);
            // 
            // bottomDock
            // 
            this.bottomDock.CausesValidation = false;
            this.bottomDock.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomDock.Location = new System.Drawing.Point(0, 645);
            this.bottomDock.Manager = this.toolbarManager;
            this.bottomDock.Size = new System.Drawing.Size(933, 0);
            // 
            // leftDock
            // 
            this.leftDock.CausesValidation = false;
            this.leftDock.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftDock.Location = new System.Drawing.Point(0, 49);
            this.leftDock.Manager = this.toolbarManager;
            this.leftDock.Size = new System.Drawing.Size(0, 596);
            // 
            // rightDock
            // 
            this.rightDock.CausesValidation = false;
            this.rightDock.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightDock.Location = new System.Drawing.Point(933, 49);
            this.rightDock.Manager = this.toolbarManager;
            this.rightDock.Size = new System.Drawing.Size(0, 596);
            // 
            // dockingManager
            // 
            this.dockingManager.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.autoHideArea});
            this.dockingManager.Form = this;
            this.dockingManager.MenuManager = this.toolbarManager;
            this.dockingManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.extraPanel});
            this.dockingManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // autoHideArea
            // 
            this.autoHideArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.autoHideArea.Controls.Add(this.cameraPanel);
            this.autoHideArea.Dock = System.Windows.Forms.DockStyle.Left;
            this.autoHideArea.Location = new System.Drawing.Point(0, 49);
            this.autoHideArea.Name = "hideContainerLeft";
            this.autoHideArea.Size = new System.Drawing.Size(21, 596);
            // 
            // cameraPanel
            // 
            this.cameraPanel.Controls.Add(this.cameraContainer);
            this.cameraPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.cameraPanel.ID = new System.Guid("a7334990-c7c3-48cd-b0b4-9d4bd5c93405");
            this.cameraPanel.Location = new System.Drawing.Point(0, 0);
            this.cameraPanel.Name = "dockPanelCameras";
            this.cameraPanel.OriginalSize = new System.Drawing.Size(200, 200);
            this.cameraPanel.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.cameraPanel.SavedIndex = 0;
            this.cameraPanel.Size = new System.Drawing.Size(200, 612);
            this.cameraPanel.Text = IXLAVO.Util.TS.Translate("Camera");
            this.cameraPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            this.cameraPanel.ClosingPanel += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.OnNavigatorPanelClosed);
            // 
            // cameraContainer
            // 
            this.cameraContainer.Controls.Add(this.mapHostPanel);
            this.cameraContainer.Location = new System.Drawing.Point(4, 23);
            this.cameraContainer.Name = "controlContainer1";
            this.cameraContainer.Size = new System.Drawing.Size(191, 585);
            this.cameraContainer.TabIndex = 0;
            // 
            // mapHostPanel
            // 
            this.mapHostPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mapHostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapHostPanel.Location = new System.Drawing.Point(0, 0);
            this.mapHostPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mapHostPanel.Name = "pnlVideoViewer";
            this.mapHostPanel.Size = new System.Drawing.Size(191, 585);
            this.mapHostPanel.TabIndex = 0;
            // 
            // extraPanel
            // 
            this.extraPanel.Controls.Add(this.logPanel);
            this.extraPanel.Controls.Add(this.detailsPanel);
            this.extraPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.extraPanel.ID = new System.Guid("d282c101-fa36-47a3-aa30-7b3ea2c62159");
            this.extraPanel.Location = new System.Drawing.Point(765, 49);
            this.extraPanel.Name = "panelContainer1";
            this.extraPanel.OriginalSize = new System.Drawing.Size(168, 200);
            this.extraPanel.Size = new System.Drawing.Size(168, 596);
            this.extraPanel.Text = IXLAVO.Util.TS.Translate("panelContainer1");
            // 
            // logPanel
            // 
            this.logPanel.Controls.Add(this.toolsPanelContainer);
            this.logPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.logPanel.ID = new System.Guid("f226b601-4cb9-435b-a699-5abed14e2005");
            this.logPanel.Location = new System.Drawing.Point(0, 0);
            this.logPanel.Name = "dockPanelStatusSummary";
            this.logPanel.Options.ShowMaximizeButton = false;
            this.logPanel.OriginalSize = new System.Drawing.Size(168, 226);
            this.logPanel.Size = new System.Drawing.Size(168, 217);
            this.logPanel.Text = IXLAVO.Util.TS.Translate("Status Summary");
            this.logPanel.ClosingPanel += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.OnLogPanelClosed);
            // 
            // toolsPanelContainer
            // 
            this.toolsPanelContainer.Controls.Add(this.descriptionEditor);
            this.toolsPanelContainer.Location = new System.Drawing.Point(4, 26);
            this.toolsPanelContainer.Name = "dockPanel2_Container";
            this.toolsPanelContainer.Size = new System.Drawing.Size(161, 187);
            this.toolsPanelContainer.TabIndex = 0;
            // 
            // descriptionEditor
            // 
            this.descriptionEditor.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.descriptionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionEditor.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.descriptionEditor.Location = new System.Drawing.Point(0, 0);
            this.descriptionEditor.Margin = new System.Windows.Forms.Padding(0);
            this.descriptionEditor.MenuManager = this.toolbarManager;
            this.descriptionEditor.Name = "m_richEditStatusText";
            this.descriptionEditor.Options.Behavior.FontSource = DevExpress.XtraRichEdit.RichEditBaseValueSource.Control;
            this.descriptionEditor.Options.Behavior.ForeColorSource = DevExpress.XtraRichEdit.RichEditBaseValueSource.Control;
            this.descriptionEditor.Options.Behavior.UseFontSubstitution = false;
            this.descriptionEditor.Options.DocumentCapabilities.Bookmarks = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.Comments = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.EndNotes = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.Fields = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.FloatingObjects = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.FootNotes = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.HeadersFooters = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.Hyperlinks = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.InlinePictures = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.InlineShapes = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.Numbering.Bulleted = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.descriptionEditor.Options.DocumentCapabilities.Numbering.MultiLevel = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.descriptionEditor.Options.DocumentCapabilities.Numbering.Simple = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            this.descriptionEditor.Options.DocumentCapabilities.ParagraphFormatting = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.ParagraphFrames = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.Paragraphs = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.ParagraphStyle = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.ParagraphTabs = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.Sections = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.Tables = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.TableStyle = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.TabSymbol = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.DocumentCapabilities.Undo = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
            this.descriptionEditor.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.descriptionEditor.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.descriptionEditor.ReadOnly = true;
            this.descriptionEditor.Size = new System.Drawing.Size(161, 187);
            this.descriptionEditor.TabIndex = 5;
            this.descriptionEditor.Views.SimpleView.AdjustColorsToSkins = true;
            this.descriptionEditor.Views.SimpleView.Padding = new DevExpress.Portable.PortablePadding(4, 1, 4, 4);
            this.descriptionEditor.DocumentLoaded += new System.EventHandler(this.OnDescriptionEditorLoaded);
            // 
            // detailsPanel
            // 
            this.detailsPanel.Controls.Add(this.sidePanelContainer);
            this.detailsPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.detailsPanel.ID = new System.Guid("f2fc35e9-5788-4c03-b143-ac1979c9bdb4");
            this.detailsPanel.Location = new System.Drawing.Point(0, 217);
            this.detailsPanel.Name = "dockPanelCommands";
            this.detailsPanel.Options.ShowMaximizeButton = false;
            this.detailsPanel.OriginalSize = new System.Drawing.Size(168, 395);
            this.detailsPanel.Size = new System.Drawing.Size(168, 379);
            this.detailsPanel.Text = IXLAVO.Util.TS.Translate("Commands");
            this.detailsPanel.ClosingPanel += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.OnDetailsPanelClosed);
            // 
            // sidePanelContainer
            // 
            this.sidePanelContainer.Controls.Add(this.navBar);
            this.sidePanelContainer.Location = new System.Drawing.Point(4, 26);
            this.sidePanelContainer.Name = "controlContainer2";
            this.sidePanelContainer.Size = new System.Drawing.Size(161, 350);
            this.sidePanelContainer.TabIndex = 0;
            // 
            // navBar
            // 
            this.navBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBar.HideGroupCaptions = true;
            this.navBar.Location = new System.Drawing.Point(0, 0);
            this.navBar.Name = "m_navBarCommands";
            this.navBar.OptionsNavPane.ExpandedWidth = 161;
            this.navBar.Size = new System.Drawing.Size(161, 350);
            this.navBar.TabIndex = 0;
            this.navBar.View = new DevExpress.XtraNavBar.ViewInfo.ExplorerBarViewInfoRegistrator();
            this.navBar.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.OnNavLinkClicked);
            // 
            // windowListItem
            // 
            this.windowListItem.Caption = IXLAVO.Util.TS.Translate("Zoom:");
            this.windowListItem.Edit = this.imageComboRepository;
            this.windowListItem.EditWidth = 117;
            this.windowListItem.Id = 3;
            this.windowListItem.Name = "cmbZoomFactor";
            this.windowListItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // imageComboRepository
            // 
            this.imageComboRepository.AutoHeight = false;
            this.imageComboRepository.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageComboRepository.Name = "repositoryItemImageComboBox1";
            // 
            // loadingPanel
            // 
            this.loadingPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.loadingPanel.Appearance.Options.UseBackColor = true;
            this.loadingPanel.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.loadingPanel.AppearanceCaption.Options.UseFont = true;
            this.loadingPanel.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.loadingPanel.AppearanceDescription.Options.UseFont = true;
            this.loadingPanel.Location = new System.Drawing.Point(301, 168);
            this.loadingPanel.Name = "m_progressPanel";
            this.loadingPanel.Size = new System.Drawing.Size(271, 66);
            this.loadingPanel.TabIndex = 14;
            this.loadingPanel.Text = IXLAVO.Util.TS.Translate("progressPanel1");
            // 
            // SchematicMapControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.loadingPanel);
            this.Controls.Add(this.extraPanel);
            this.Controls.Add(this.autoHideArea);
            this.Controls.Add(this.leftDock);
            this.Controls.Add(this.rightDock);
            this.Controls.Add(this.bottomDock);
            this.Controls.Add(this.topDock);
            this.Name = "ctlSchematicsViewer";
            this.Size = new System.Drawing.Size(933, 645);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapLookupEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.elementTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tooltipsComboRepository)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fovComboRepository)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingManager)).EndInit();
            this.autoHideArea.ResumeLayout(false);
            this.cameraPanel.ResumeLayout(false);
            this.cameraContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mapHostPanel)).EndInit();
            this.extraPanel.ResumeLayout(false);
            this.logPanel.ResumeLayout(false);
            this.toolsPanelContainer.ResumeLayout(false);
            this.detailsPanel.ResumeLayout(false);
            this.sidePanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageComboRepository)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
