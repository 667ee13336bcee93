using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Util;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using DevExpress.XtraEditors;

namespace App.Schematics
{
    public partial class NavigationTreeControl : XtraUserControl
    {
        /// <summary>
        /// Designer layout: field names often differ from their captions and Name strings, so
        /// locate items by the Name strings, not the field names.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.textEditRepository = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.treeList = new SortAwareTreeList();
            this.nameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.statusColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageComboBox = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemImageComboBoxEx();
            this.colVisible = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.checkEditRepository = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.addEntityBar = new DevExpress.XtraBars.Bar();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddSite = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddKeyword = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddPartition = new DevExpress.XtraBars.BarButtonItem();
            this.btnDiscoverControllers = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewSecurityController = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewAccessController = new DevExpress.XtraBars.BarButtonItem();
            this.toolsBar = new DevExpress.XtraBars.Bar();
            this.btnRefreshNavTree = new DevExpress.XtraBars.BarButtonItem();
            this.btnExpandOptions = new DevExpress.XtraBars.BarSubItem();
            this.dockTop = new DevExpress.XtraBars.BarDockControl();
            this.dockBottom = new DevExpress.XtraBars.BarDockControl();
            this.dockLeft = new DevExpress.XtraBars.BarDockControl();
            this.dockRight = new DevExpress.XtraBars.BarDockControl();
            this.cmdEdit = new DevExpress.XtraBars.BarButtonItem();
            this.cmdStatus = new DevExpress.XtraBars.BarButtonItem();
            this.cmdDelete = new DevExpress.XtraBars.BarButtonItem();
            this.cmdRename = new DevExpress.XtraBars.BarButtonItem();
            this.cmdConnect = new DevExpress.XtraBars.BarButtonItem();
            this.cmdConnectNow = new DevExpress.XtraBars.BarButtonItem();
            this.cmdDisconnect = new DevExpress.XtraBars.BarButtonItem();
            this.cmdResyncToController = new DevExpress.XtraBars.BarButtonItem();
            this.cmdResyncFromController = new DevExpress.XtraBars.BarButtonItem();
            this.cmdSecureLAN = new DevExpress.XtraBars.BarButtonItem();
            this.cmdShowWebPage = new DevExpress.XtraBars.BarButtonItem();
            this.cmdAddNew = new DevExpress.XtraBars.BarSubItem();
            this.btnAddIFDAM = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewSaltoController = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewDormakabaController = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewVeldadex1KController = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewSchindlerController = new DevExpress.XtraBars.BarButtonItem();
            this.btnEnrolCCTVDevice = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddUnibusModule = new DevExpress.XtraBars.BarButtonItem();
            this.BrowseFilesButton = new DevExpress.XtraBars.BarButtonItem();
            this.HumanReadableProgrammingButton = new DevExpress.XtraBars.BarButtonItem();
            this.btnDoor1 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDoor2 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDoor3 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDoor4 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDoor5 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDoor6 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDoor7 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDoor8 = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditControlModule = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemControllerDoors = new DevExpress.XtraBars.BarSubItem();
            this.btnEditLicenseKeys = new DevExpress.XtraBars.BarButtonItem();
            this.cmdLockLan = new DevExpress.XtraBars.BarButtonItem();
            this.cmdUnLockLan = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemLan = new DevExpress.XtraBars.BarSubItem();
            this.btnHardReset = new DevExpress.XtraBars.BarButtonItem();
            this.btnInstallerLockout = new DevExpress.XtraBars.BarButtonItem();
            this.btnReinstateInstaller = new DevExpress.XtraBars.BarButtonItem();
            this.btnLanModuleBeeperOn = new DevExpress.XtraBars.BarButtonItem();
            this.btnLanModuleBeeperOff = new DevExpress.XtraBars.BarButtonItem();
            this.btnDistributeOSDPKeys = new DevExpress.XtraBars.BarButtonItem();
            this.btnSetOSDPAddress = new DevExpress.XtraBars.BarButtonItem();
            this.btnDisableOnLAN = new DevExpress.XtraBars.BarButtonItem();
            this.btnEnableOnLan = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportNavigationGroup = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportController = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditKeyword = new DevExpress.XtraBars.BarButtonItem();
            this.btnMoveReviewPointer = new DevExpress.XtraBars.BarButtonItem();
            this.cmdSiteProperties = new DevExpress.XtraBars.BarButtonItem();
            this.btnRunWelcomeWizard = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditInDashboard = new DevExpress.XtraBars.BarButtonItem();
            this.cmdUploadMacros = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditIntegratedDevice = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddDoor = new DevExpress.XtraBars.BarButtonItem();
            this.m_menuNavGroup = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_menuController = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_menuUnibusModule = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_menuModule = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_menuThirdPartyController = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_menuReaderModule = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_menuKeyword = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize) (this.textEditRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.imageComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.checkEditRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuNavGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuUnibusModule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuModule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuThirdPartyController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuReaderModule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuKeyword)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemTextEdit1
            // 
            this.textEditRepository.AutoHeight = false;
            this.textEditRepository.Name = "repositoryItemTextEdit1";
            // 
            // m_tree
            // 
            this.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.nameColumn,
            this.statusColumn,
            this.colVisible});
            this.treeList.DataSource = this.bindingSource;
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.KeyFieldName = "Key";
            this.treeList.Location = new System.Drawing.Point(0, 24);
            this.treeList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.treeList.Name = "m_tree";
            this.treeList.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this.treeList.OptionsFilter.ExpandNodesOnFiltering = true;
            this.treeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.treeList.OptionsMenu.EnableNodeMenu = false;
            this.treeList.OptionsSelection.MultiSelect = true;
            this.treeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.treeList.OptionsView.ShowAutoFilterRow = true;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowRoot = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.ParentFieldName = "ParentKey";
            this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.imageComboBox,
            this.checkEditRepository});
            this.treeList.Size = new System.Drawing.Size(301, 507);
            this.treeList.TabIndex = 1;
            this.treeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.OnGetStateImage);
            this.treeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.OnGetCustomNodeCellEdit);
            this.treeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.OnBeforeCollapse);
            this.treeList.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.OnBeforeDragNode);
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.OnFocusedNodeChanged);
            this.treeList.HiddenEditor += new System.EventHandler(this.ResetColumnEditing);
            this.treeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.OnCellValueChanged);
            this.treeList.Load += new System.EventHandler(this.RestoreSelection);
            this.treeList.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnTreeDragDrop);
            this.treeList.DragOver += new System.Windows.Forms.DragEventHandler(this.OnTreeDragOver);
            this.treeList.DoubleClick += new System.EventHandler(this.OnTreeDoubleClick);
            this.treeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnTreeMouseUp);
            this.treeList.Resize += new System.EventHandler(this.KeepHorizontalScroll);
            // 
            // colName
            // 
            this.nameColumn.FieldName = "Name";
            this.nameColumn.Name = "colName";
            this.nameColumn.OptionsColumn.AllowEdit = false;
            this.nameColumn.OptionsColumn.AllowFocus = false;
            this.nameColumn.Visible = true;
            this.nameColumn.VisibleIndex = 0;
            this.nameColumn.Width = 152;
            // 
            // colStatus
            // 
            this.statusColumn.Caption = TS.Translate("Status");
            this.statusColumn.ColumnEdit = this.imageComboBox;
            this.statusColumn.FieldName = "Status";
            this.statusColumn.Name = "colStatus";
            this.statusColumn.OptionsColumn.AllowEdit = false;
            this.statusColumn.OptionsColumn.AllowFocus = false;
            this.statusColumn.OptionsFilter.AllowAutoFilter = false;
            this.statusColumn.Visible = true;
            this.statusColumn.VisibleIndex = 1;
            // 
            // m_editStatus
            // 
            this.imageComboBox.AutoHeight = false;
            this.imageComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageComboBox.Name = "m_editStatus";
            this.imageComboBox.CustomImageIndex += new System.EventHandler<ImageIndexEventArgs>(this.OnCustomDrawImageIndex);
            this.imageComboBox.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.OnHardwareStatusDisplayText);
            // 
            // colVisible
            // 
            this.colVisible.ColumnEdit = this.checkEditRepository;
            this.colVisible.FieldName = "Visible";
            this.colVisible.Name = "colVisible";
            this.colVisible.OptionsColumn.FixedWidth = true;
            this.colVisible.OptionsFilter.AllowAutoFilter = false;
            this.colVisible.Visible = true;
            this.colVisible.VisibleIndex = 2;
            this.colVisible.Width = 46;
            // 
            // m_editVisible
            // 
            this.checkEditRepository.AutoHeight = false;
            this.checkEditRepository.Name = "m_editVisible";
            this.checkEditRepository.CheckedChanged += new System.EventHandler(this.ToggleCheckAll);
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IXLAVO.Integriti.Client.UI.Modules.Navigation.NavigationTreeItem);
            this.bindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.OnAddingNew);
            this.bindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.OnListChanged);
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.addEntityBar,
            this.toolsBar});
            this.barManager.DockControls.Add(this.dockTop);
            this.barManager.DockControls.Add(this.dockBottom);
            this.barManager.DockControls.Add(this.dockLeft);
            this.barManager.DockControls.Add(this.dockRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnRefresh,
            this.btnAddSite,
            this.btnAddPartition,
            this.btnAddKeyword,
            this.btnDiscoverControllers,
            this.cmdEdit,
            this.cmdStatus,
            this.cmdDelete,
            this.cmdRename,
            this.cmdConnect,
            this.cmdConnectNow,
            this.cmdDisconnect,
            this.cmdResyncToController,
            this.cmdResyncFromController,
            this.cmdSecureLAN,
            this.cmdShowWebPage,
            this.cmdAddNew,
            this.btnNewSecurityController,
            this.BrowseFilesButton,
            this.HumanReadableProgrammingButton,
            this.btnDoor1,
            this.btnDoor2,
            this.btnDoor3,
            this.btnDoor4,
            this.btnDoor5,
            this.btnDoor6,
            this.btnDoor7,
            this.btnDoor8,
            this.btnEditControlModule,
            this.barSubItemControllerDoors,
            this.btnEnrolCCTVDevice,
            this.btnEditLicenseKeys,
            this.cmdLockLan,
            this.cmdUnLockLan,
            this.barSubItemLan,
            this.btnDisableOnLAN,
            this.btnEnableOnLan,
            this.btnExportNavigationGroup,
            this.btnExportController,
            this.btnHardReset,
            this.btnEditKeyword,
            this.btnInstallerLockout,
            this.btnReinstateInstaller,
            this.btnMoveReviewPointer,
            this.cmdSiteProperties,
            this.btnRunWelcomeWizard,
            this.btnEditInDashboard,
            this.btnAddUnibusModule,
            this.btnAddIFDAM,
            this.btnLanModuleBeeperOn,
            this.btnLanModuleBeeperOff,
            this.btnNewAccessController,
            this.cmdUploadMacros,
            this.btnDistributeOSDPKeys,
            this.btnSetOSDPAddress,
            this.btnNewSaltoController,
            this.btnNewDormakabaController,
            this.btnNewVeldadex1KController,
            this.btnNewSchindlerController,
            this.btnEditIntegratedDevice,
            this.btnAddDoor,
            this.btnRefreshNavTree,
            this.btnExpandOptions});
            this.barManager.MaxItemId = 80;
            this.barManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExecuteActionClick);
            // 
            // addEntityBar
            // 
            this.addEntityBar.BarName = "Create Items";
            this.addEntityBar.DockCol = 0;
            this.addEntityBar.DockRow = 0;
            this.addEntityBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Right;
            this.addEntityBar.FloatLocation = new System.Drawing.Point(333, 328);
            this.addEntityBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddSite, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddKeyword),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddPartition),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDiscoverControllers, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewSecurityController),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewAccessController)});
            this.addEntityBar.OptionsBar.AllowQuickCustomization = false;
            this.addEntityBar.OptionsBar.DrawDragBorder = false;
            this.addEntityBar.OptionsBar.UseWholeRow = true;
            this.addEntityBar.Text = TS.Translate("Create Items");
            this.addEntityBar.Visible = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Caption = TS.Translate("Refresh");
            this.btnRefresh.Id = 9;
            this.btnRefresh.ImageOptions.Image = ImageResources.DBEdit_Refresh_16x16;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRefreshItemClick);
            // 
            // btnAddSite
            // 
            this.btnAddSite.Caption = TS.Translate("Add Site");
            this.btnAddSite.Id = 13;
            this.btnAddSite.ImageOptions.Image = ImageResources.DBEdit_Site_16x16;
            this.btnAddSite.Name = "btnAddSite";
            // 
            // btnAddKeyword
            // 
            this.btnAddKeyword.Caption = TS.Translate("Add Keyword");
            this.btnAddKeyword.Id = 16;
            this.btnAddKeyword.ImageOptions.Image = ImageResources.DBEdit_Keyword_16x16;
            this.btnAddKeyword.Name = "btnAddKeyword";
            // 
            // btnAddPartition
            // 
            this.btnAddPartition.Caption = TS.Translate("Add Partition");
            this.btnAddPartition.Id = 66;
            this.btnAddPartition.ImageOptions.Image = ImageResources.partition_add_16x16;
            this.btnAddPartition.Name = "btnAddPartition";
            // 
            // btnDiscoverControllers
            // 
            this.btnDiscoverControllers.Caption = TS.Translate("Discover Controllers");
            this.btnDiscoverControllers.Id = 17;
            this.btnDiscoverControllers.ImageOptions.Image = ImageResources.DBEdit_Discover_Controllers_16x16;
            this.btnDiscoverControllers.Name = "btnDiscoverControllers";
            // 
            // btnNewSecurityController
            // 
            this.btnNewSecurityController.Caption = TS.Translate("New Security Controller");
            this.btnNewSecurityController.Id = 25;
            this.btnNewSecurityController.ImageOptions.SvgImage = ImageResources.DBEdit_Controller;
            this.btnNewSecurityController.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnNewSecurityController.Name = "btnNewSecurityController";
            // 
            // btnNewAccessController
            // 
            this.btnNewAccessController.Caption = TS.Translate("New Access Controller");
            this.btnNewAccessController.Id = 64;
            this.btnNewAccessController.ImageOptions.SvgImage = ImageResources.DBEdit_Controller;
            this.btnNewAccessController.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnNewAccessController.Name = "btnNewAccessController";
            // 
            // toolsBar
            // 
            this.toolsBar.BarName = "Custom 3";
            this.toolsBar.DockCol = 0;
            this.toolsBar.DockRow = 0;
            this.toolsBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolsBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRefreshNavTree),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExpandOptions)});
            this.toolsBar.Text = TS.Translate("Custom 3");
            // 
            // btnRefreshNavTree
            // 
            this.btnRefreshNavTree.Id = 73;
            this.btnRefreshNavTree.ImageOptions.Image = ImageResources.DBEdit_Refresh_16x16;
            this.btnRefreshNavTree.Name = "btnRefreshNavTree";
            toolTipItem1.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            toolTipItem1.Text = TS.Translate("<b>Refresh the Navigation Tree</b>");
            superToolTip1.Items.Add(toolTipItem1);
            this.btnRefreshNavTree.SuperTip = superToolTip1;
            this.btnRefreshNavTree.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRefreshClick);
            // 
            // btnExpandOptions
            // 
            this.btnExpandOptions.Id = 78;
            this.btnExpandOptions.ImageOptions.SvgImage = ImageResources.autoexpand;
            this.btnExpandOptions.Name = "btnExpandOptions";
            this.btnExpandOptions.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem2.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            toolTipItem2.Text = TS.Translate("<b>Navigation Tree Expand Options</b>");
            superToolTip2.Items.Add(toolTipItem2);
            this.btnExpandOptions.SuperTip = superToolTip2;
            // 
            // dockTop
            // 
            this.dockTop.CausesValidation = false;
            this.dockTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockTop.Location = new System.Drawing.Point(0, 0);
            this.dockTop.Manager = this.barManager;
            this.dockTop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dockTop.Size = new System.Drawing.Size(327, 24);
            // 
            // dockBottom
            // 
            this.dockBottom.CausesValidation = false;
            this.dockBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockBottom.Location = new System.Drawing.Point(0, 531);
            this.dockBottom.Manager = this.barManager;
            this.dockBottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dockBottom.Size = new System.Drawing.Size(327, 0);
            // 
            // dockLeft
            // 
            this.dockLeft.CausesValidation = false;
            this.dockLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockLeft.Location = new System.Drawing.Point(0, 24);
            this.dockLeft.Manager = this.barManager;
            this.dockLeft.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dockLeft.Size = new System.Drawing.Size(0, 507);
            // 
            // dockRight
            // 
            this.dockRight.CausesValidation = false;
            this.dockRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockRight.Location = new System.Drawing.Point(301, 24);
            this.dockRight.Manager = this.barManager;
            this.dockRight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dockRight.Size = new System.Drawing.Size(26, 507);
            // 
            // cmdEdit
            // 
            this.cmdEdit.Caption = TS.Translate("Edit");
            this.cmdEdit.Id = 18;
            this.cmdEdit.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenSelectedNode);
            // 
            // cmdStatus
            // 
            this.cmdStatus.Caption = TS.Translate("Status");
            this.cmdStatus.Id = 49;
            this.cmdStatus.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.cmdStatus.Name = "cmdStatus";
            this.cmdStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenHardwareModuleState);
            // 
            // cmdDelete
            // 
            this.cmdDelete.Caption = TS.Translate("Delete");
            this.cmdDelete.Id = 19;
            this.cmdDelete.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.cmdDelete.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteSelectedItem);
            // 
            // cmdRename
            // 
            this.cmdRename.Caption = TS.Translate("Rename");
            this.cmdRename.Id = 20;
            this.cmdRename.ImageOptions.Image = ImageResources.DBEdit_Rename_16x16;
            this.cmdRename.Name = "cmdRename";
            this.cmdRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenSelectedItem);
            // 
            // cmdConnect
            // 
            this.cmdConnect.Caption = TS.Translate("Connect (Manual) ...");
            this.cmdConnect.Id = 21;
            this.cmdConnect.ImageOptions.Image = ImageResources.DBEdit_Connect_16x16;
            this.cmdConnect.Name = "cmdConnect";
            this.cmdConnect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowHardwareDialogClick);
            // 
            // cmdConnectNow
            // 
            this.cmdConnectNow.Caption = TS.Translate("Connect (Auto)");
            this.cmdConnectNow.Id = 33;
            this.cmdConnectNow.ImageOptions.Image = ImageResources.DBEdit_Connect_16x16;
            this.cmdConnectNow.Name = "cmdConnectNow";
            this.cmdConnectNow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ConnectSelectedControllers);
            // 
            // cmdDisconnect
            // 
            this.cmdDisconnect.Caption = TS.Translate("Disconnect");
            this.cmdDisconnect.Id = 22;
            this.cmdDisconnect.ImageOptions.Image = ImageResources.DBEdit_Disconnect_16x16;
            this.cmdDisconnect.Name = "cmdDisconnect";
            this.cmdDisconnect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DisconnectSelectedControllers);
            // 
            // cmdResyncToController
            // 
            this.cmdResyncToController.Caption = TS.Translate("Resynchronize (Server -> Controller)");
            this.cmdResyncToController.Id = 27;
            this.cmdResyncToController.ImageOptions.Image = ImageResources.DBEdit_Generic_16x16;
            this.cmdResyncToController.Name = "cmdResyncToController";
            this.cmdResyncToController.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ResyncSelectedControllers);
            // 
            // cmdResyncFromController
            // 
            this.cmdResyncFromController.Caption = TS.Translate("Resynchronize (Controller -> Server)");
            this.cmdResyncFromController.Id = 28;
            this.cmdResyncFromController.ImageOptions.Image = ImageResources.DBEdit_Generic_16x16;
            this.cmdResyncFromController.Name = "cmdResyncFromController";
            this.cmdResyncFromController.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ResyncOnlineControllers);
            // 
            // cmdSecureLAN
            // 
            this.cmdSecureLAN.Caption = TS.Translate("Secure System");
            this.cmdSecureLAN.Id = 42;
            this.cmdSecureLAN.Name = "cmdSecureLAN";
            this.cmdSecureLAN.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SendStatusRequest);
            // 
            // cmdShowWebPage
            // 
            this.cmdShowWebPage.Caption = TS.Translate("Show Webpage");
            this.cmdShowWebPage.Id = 23;
            this.cmdShowWebPage.ImageOptions.Image = ImageResources.DBEdit_Webpage_16x16;
            this.cmdShowWebPage.Name = "cmdShowWebPage";
            this.cmdShowWebPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenHardwareWebPage);
            // 
            // cmdAddNew
            // 
            this.cmdAddNew.Caption = TS.Translate("Add New");
            this.cmdAddNew.Id = 24;
            this.cmdAddNew.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.cmdAddNew.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.cmdAddNew.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddIFDAM),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddSite, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddKeyword),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddPartition),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewSecurityController, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewAccessController),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewSaltoController),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewDormakabaController),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewVeldadex1KController),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewSchindlerController),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDiscoverControllers),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEnrolCCTVDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddUnibusModule, true)});
            this.cmdAddNew.Name = "cmdAddNew";
            // 
            // btnAddIFDAM
            // 
            this.btnAddIFDAM.Caption = TS.Translate("IFDAM");
            this.btnAddIFDAM.Id = 61;
            this.btnAddIFDAM.ImageOptions.Image = ImageResources.DBEdit_IntelligentReader_16x16;
            this.btnAddIFDAM.Name = "btnAddIFDAM";
            // 
            // btnNewSaltoController
            // 
            this.btnNewSaltoController.Caption = TS.Translate("New Salto Controller");
            this.btnNewSaltoController.Id = 68;
            this.btnNewSaltoController.ImageOptions.SvgImage = ImageResources.ThirdPartyLogo_Salto;
            this.btnNewSaltoController.Name = "btnNewSaltoController";
            // 
            // btnNewDormakabaController
            // 
            this.btnNewDormakabaController.Caption = TS.Translate("New Dormakaba Controller");
            this.btnNewDormakabaController.Id = 72;
            this.btnNewDormakabaController.ImageOptions.SvgImage = ImageResources.ThirdPartyLogo_Dorm;
            this.btnNewDormakabaController.Name = "btnNewDormakabaController";
            // 
            // btnNewVeldadex1KController
            // 
            this.btnNewVeldadex1KController.Caption = TS.Translate("New Veldadex 1K Controller");
            this.btnNewVeldadex1KController.Id = 84;
            this.btnNewVeldadex1KController.ImageOptions.SvgImage = ImageResources.DBEdit_Controller;
            this.btnNewVeldadex1KController.Name = "btnNewVeldadex1KController";
            // 
            // btnNewSchindlerController
            // 
            this.btnNewSchindlerController.Caption = TS.Translate("New Schindler PORT Controller");
            this.btnNewSchindlerController.Id = 85;
            this.btnNewSchindlerController.ImageOptions.SvgImage = ImageResources.DBEdit_Controller;
            this.btnNewSchindlerController.Name = "btnNewSchindlerController";
            // 
            // btnEnrolCCTVDevice
            // 
            this.btnEnrolCCTVDevice.Caption = TS.Translate("Enrol CCTV Device");
            this.btnEnrolCCTVDevice.Id = 42;
            this.btnEnrolCCTVDevice.ImageOptions.SvgImage = ImageResources.DBEdit_NewIntegratedDevice;
            this.btnEnrolCCTVDevice.Name = "btnEnrolCCTVDevice";
            // 
            // btnAddUnibusModule
            // 
            this.btnAddUnibusModule.Caption = TS.Translate("Add Unibus Device");
            this.btnAddUnibusModule.Id = 58;
            this.btnAddUnibusModule.ImageOptions.Image = ImageResources.unibus_module_16x16;
            this.btnAddUnibusModule.Name = "btnAddUnibusModule";
            // 
            // BrowseFilesButton
            // 
            this.BrowseFilesButton.Caption = TS.Translate("Browse Controller Files...");
            this.BrowseFilesButton.Id = 26;
            this.BrowseFilesButton.Name = "BrowseFilesButton";
            this.BrowseFilesButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowControllerDetails);
            // 
            // HumanReadableProgrammingButton
            // 
            this.HumanReadableProgrammingButton.Caption = TS.Translate("Human Readable Programming Summary...");
            this.HumanReadableProgrammingButton.Id = 55;
            this.HumanReadableProgrammingButton.Name = "HumanReadableProgrammingButton";
            this.HumanReadableProgrammingButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowControllerSettings);
            // 
            // btnDoor1
            // 
            this.btnDoor1.Caption = TS.Translate("Door 1");
            this.btnDoor1.Id = 29;
            this.btnDoor1.Name = "btnDoor1";
            this.btnDoor1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnDoor1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor2
            // 
            this.btnDoor2.Caption = TS.Translate("Door 2");
            this.btnDoor2.Id = 30;
            this.btnDoor2.Name = "btnDoor2";
            this.btnDoor2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnDoor2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor3
            // 
            this.btnDoor3.Caption = TS.Translate("Door 3");
            this.btnDoor3.Id = 31;
            this.btnDoor3.Name = "btnDoor3";
            this.btnDoor3.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnDoor3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor4
            // 
            this.btnDoor4.Caption = TS.Translate("Door 4");
            this.btnDoor4.Id = 32;
            this.btnDoor4.Name = "btnDoor4";
            this.btnDoor4.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnDoor4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor5
            // 
            this.btnDoor5.Caption = TS.Translate("Door 5");
            this.btnDoor5.Id = 36;
            this.btnDoor5.Name = "btnDoor5";
            this.btnDoor5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor6
            // 
            this.btnDoor6.Caption = TS.Translate("Door 6");
            this.btnDoor6.Id = 37;
            this.btnDoor6.Name = "btnDoor6";
            this.btnDoor6.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor7
            // 
            this.btnDoor7.Caption = TS.Translate("Door 7");
            this.btnDoor7.Id = 38;
            this.btnDoor7.Name = "btnDoor7";
            this.btnDoor7.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor8
            // 
            this.btnDoor8.Caption = TS.Translate("Door 8");
            this.btnDoor8.Id = 39;
            this.btnDoor8.Name = "btnDoor8";
            this.btnDoor8.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // bntEditControlModule
            // 
            this.btnEditControlModule.Caption = TS.Translate("Edit");
            this.btnEditControlModule.Id = 35;
            this.btnEditControlModule.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.btnEditControlModule.Name = "bntEditControlModule";
            this.btnEditControlModule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToggleControlModule);
            // 
            // barSubItemControllerDoors
            // 
            this.barSubItemControllerDoors.Caption = TS.Translate("Doors");
            this.barSubItemControllerDoors.Id = 34;
            this.barSubItemControllerDoors.ImageOptions.SvgImage = ImageResources.DBEdit_Door;
            this.barSubItemControllerDoors.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.barSubItemControllerDoors.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor1),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor2),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor3),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor4),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor5),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor6),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor7),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor8)});
            this.barSubItemControllerDoors.Name = "barSubItemControllerDoors";
            // 
            // btnEditLicenseKeys
            // 
            this.btnEditLicenseKeys.Caption = TS.Translate("Manage License Keys...");
            this.btnEditLicenseKeys.Id = 43;
            this.btnEditLicenseKeys.ImageOptions.SvgImage = ImageResources.DBEdit_LicenseManager;
            this.btnEditLicenseKeys.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnEditLicenseKeys.Name = "btnEditLicenseKeys";
            // 
            // cmdLockLan
            // 
            this.cmdLockLan.Caption = TS.Translate("Lock LAN");
            this.cmdLockLan.Id = 44;
            this.cmdLockLan.Name = "cmdLockLan";
            // 
            // cmdUnLockLan
            // 
            this.cmdUnLockLan.Caption = TS.Translate("Un-Lock LAN");
            this.cmdUnLockLan.Id = 45;
            this.cmdUnLockLan.Name = "cmdUnLockLan";
            // 
            // barSubItem2
            // 
            this.barSubItemLan.Caption = TS.Translate("LAN");
            this.barSubItemLan.Id = 46;
            this.barSubItemLan.ImageOptions.Image = ImageResources.DBEdit_Hardware_16x16;
            this.barSubItemLan.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdSecureLAN),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdLockLan),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdUnLockLan),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHardReset),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInstallerLockout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReinstateInstaller),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLanModuleBeeperOn),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLanModuleBeeperOff),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDistributeOSDPKeys),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSetOSDPAddress)});
            this.barSubItemLan.Name = "barSubItem2";
            // 
            // btnHardReset
            // 
            this.btnHardReset.Caption = TS.Translate("Hard Reset Controller");
            this.btnHardReset.Id = 51;
            this.btnHardReset.Name = "btnHardReset";
            // 
            // btnInstallerLockout
            // 
            this.btnInstallerLockout.Caption = TS.Translate("Lock out Installer");
            this.btnInstallerLockout.Id = 53;
            this.btnInstallerLockout.Name = "btnInstallerLockout";
            // 
            // btnReinstateInstaller
            // 
            this.btnReinstateInstaller.Caption = TS.Translate("Reinstate Installer");
            this.btnReinstateInstaller.Id = 54;
            this.btnReinstateInstaller.Name = "btnReinstateInstaller";
            // 
            // btnLanModuleBeeperOn
            // 
            this.btnLanModuleBeeperOn.Caption = TS.Translate("Beeper On");
            this.btnLanModuleBeeperOn.Id = 59;
            this.btnLanModuleBeeperOn.Name = "btnLanModuleBeeperOn";
            // 
            // btnLanModuleBeeperOff
            // 
            this.btnLanModuleBeeperOff.Caption = TS.Translate("Beeper Off");
            this.btnLanModuleBeeperOff.Id = 60;
            this.btnLanModuleBeeperOff.Name = "btnLanModuleBeeperOff";
            // 
            // btnDistributeOSDPKeys
            // 
            this.btnDistributeOSDPKeys.Caption = TS.Translate("Distribute OSDP Key");
            this.btnDistributeOSDPKeys.Id = 66;
            this.btnDistributeOSDPKeys.Name = "btnDistributeOSDPKeys";
            // 
            // btnSetOSDPAddress
            // 
            this.btnSetOSDPAddress.Caption = TS.Translate("Set OSDP Reader Address");
            this.btnSetOSDPAddress.Id = 67;
            this.btnSetOSDPAddress.Name = "btnSetOSDPAddress";
            // 
            // btnDisableOnLAN
            // 
            this.btnDisableOnLAN.Caption = TS.Translate("Disable on LAN");
            this.btnDisableOnLAN.Id = 47;
            this.btnDisableOnLAN.Name = "btnDisableOnLAN";
            // 
            // btnEnableOnLan
            // 
            this.btnEnableOnLan.Caption = TS.Translate("Enable on LAN");
            this.btnEnableOnLan.Id = 48;
            this.btnEnableOnLan.Name = "btnEnableOnLan";
            // 
            // btnExportNavigationGroup
            // 
            this.btnExportNavigationGroup.Caption = TS.Translate("Export...");
            this.btnExportNavigationGroup.Id = 49;
            this.btnExportNavigationGroup.ImageOptions.Image = ImageResources.NavBar_ExportGrid_16x16;
            this.btnExportNavigationGroup.Name = "btnExportNavigationGroup";
            this.btnExportNavigationGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowSelectedItemDetails);
            // 
            // btnExportController
            // 
            this.btnExportController.Caption = TS.Translate("Export...");
            this.btnExportController.Id = 50;
            this.btnExportController.ImageOptions.Image = ImageResources.NavBar_ExportGrid_16x16;
            this.btnExportController.Name = "btnExportController";
            this.btnExportController.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowSelectedItemHistory);
            // 
            // btnEditKeyword
            // 
            this.btnEditKeyword.Caption = TS.Translate("Edit");
            this.btnEditKeyword.Id = 52;
            this.btnEditKeyword.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.btnEditKeyword.Name = "btnEditKeyword";
            this.btnEditKeyword.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenSelectedItemFromMenu);
            // 
            // btnMoveReviewPointer
            // 
            this.btnMoveReviewPointer.Caption = TS.Translate("Move Review Pointer...");
            this.btnMoveReviewPointer.Id = 56;
            this.btnMoveReviewPointer.Name = "btnMoveReviewPointer";
            this.btnMoveReviewPointer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowControllerWindow);
            // 
            // cmdSiteProperties
            // 
            this.cmdSiteProperties.Caption = TS.Translate("Properties...");
            this.cmdSiteProperties.Id = 57;
            this.cmdSiteProperties.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.cmdSiteProperties.Name = "cmdSiteProperties";
            this.cmdSiteProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnShowNavigationItemClick);
            // 
            // btnRunWelcomeWizard
            // 
            this.btnRunWelcomeWizard.Caption = TS.Translate("Run Setup Site Wizard...");
            this.btnRunWelcomeWizard.Id = 58;
            this.btnRunWelcomeWizard.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.btnRunWelcomeWizard.Name = "btnRunWelcomeWizard";
            this.btnRunWelcomeWizard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnEditSiteKeywordClick);
            // 
            // btnEditInDashboard
            // 
            this.btnEditInDashboard.Caption = TS.Translate("Edit In Dashboard");
            this.btnEditInDashboard.Id = 57;
            this.btnEditInDashboard.Name = "btnEditInDashboard";
            this.btnEditInDashboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnEditModuleClick);
            // 
            // cmdUploadMacros
            // 
            this.cmdUploadMacros.Caption = TS.Translate("Upload Macros");
            this.cmdUploadMacros.Id = 65;
            this.cmdUploadMacros.ImageOptions.Image = ImageResources.DBEdit_Generic_16x16;
            this.cmdUploadMacros.Name = "cmdUploadMacros";
            this.cmdUploadMacros.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SendSelectedOperation);
            // 
            // btnEditIntegratedDevice
            // 
            this.btnEditIntegratedDevice.Caption = TS.Translate("Edit Integrated Device");
            this.btnEditIntegratedDevice.Id = 69;
            this.btnEditIntegratedDevice.ImageOptions.SvgImage = ImageResources.DBEdit_IntegratedDevice_3rdPartyDoorController;
            this.btnEditIntegratedDevice.Name = "btnEditIntegratedDevice";
            this.btnEditIntegratedDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnOpenThirdPartyDeviceClick);
            // 
            // btnAddDoor
            // 
            this.btnAddDoor.Caption = TS.Translate("Add Door");
            this.btnAddDoor.Id = 70;
            this.btnAddDoor.ImageOptions.SvgImage = ImageResources.DBEdit_Door;
            this.btnAddDoor.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAddDoor.Name = "btnAddDoor";
            this.btnAddDoor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnThirdPartyControllerClick);
            // 
            // m_menuNavGroup
            // 
            this.m_menuNavGroup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdSiteProperties),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdRename),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportNavigationGroup, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRunWelcomeWizard, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdAddNew)});
            this.m_menuNavGroup.Manager = this.barManager;
            this.m_menuNavGroup.Name = "m_menuNavGroup";
            // 
            // m_menuController
            // 
            this.m_menuController.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditInDashboard),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportController, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditLicenseKeys, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.BrowseFilesButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMoveReviewPointer),
            new DevExpress.XtraBars.LinkPersistInfo(this.HumanReadableProgrammingButton, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdConnectNow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdConnect),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDisconnect),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdResyncToController),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdResyncFromController),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdUploadMacros),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemLan),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemControllerDoors, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdAddNew)});
            this.m_menuController.Manager = this.barManager;
            this.m_menuController.Name = "m_menuController";
            // 
            // m_menuUnibusModule
            // 
            this.m_menuUnibusModule.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdStatus),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDelete)});
            this.m_menuUnibusModule.Manager = this.barManager;
            this.m_menuUnibusModule.Name = "m_menuUnibusModule";
            // 
            // m_menuModule
            // 
            this.m_menuModule.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditInDashboard),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDelete, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEnableOnLan),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDisableOnLAN),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLanModuleBeeperOn),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLanModuleBeeperOff),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddUnibusModule, true)});
            this.m_menuModule.Manager = this.barManager;
            this.m_menuModule.Name = "m_menuModule";
            // 
            // m_menuThirdPartyController
            // 
            this.m_menuThirdPartyController.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditIntegratedDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDelete, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportController, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddDoor, true)});
            this.m_menuThirdPartyController.Manager = this.barManager;
            this.m_menuThirdPartyController.Name = "m_menuThirdPartyController";
            // 
            // m_menuReaderModule
            // 
            this.m_menuReaderModule.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditInDashboard),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDelete, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddUnibusModule, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEnableOnLan, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDisableOnLAN),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLanModuleBeeperOn),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLanModuleBeeperOff),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDistributeOSDPKeys),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSetOSDPAddress),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor2),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor3),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor4),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor5),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor6),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor7),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDoor8)});
            this.m_menuReaderModule.Manager = this.barManager;
            this.m_menuReaderModule.Name = "m_menuReaderModule";
            // 
            // m_menuKeyword
            // 
            this.m_menuKeyword.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditKeyword),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdRename),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportNavigationGroup, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddKeyword, true)});
            this.m_menuKeyword.Manager = this.barManager;
            this.m_menuKeyword.Name = "m_menuKeyword";
            // 
            // ctlNavigationTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList);
            this.Controls.Add(this.dockLeft);
            this.Controls.Add(this.dockRight);
            this.Controls.Add(this.dockBottom);
            this.Controls.Add(this.dockTop);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ctlNavigationTree";
            this.Size = new System.Drawing.Size(327, 531);
            ((System.ComponentModel.ISupportInitialize) (this.textEditRepository)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.imageComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.checkEditRepository)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuNavGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuController)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuUnibusModule)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuModule)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuThirdPartyController)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuReaderModule)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_menuKeyword)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    
}
