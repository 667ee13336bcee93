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
            this.descriptionColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.checkEditRepository = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.addEntityBar = new DevExpress.XtraBars.Bar();
            this.expandAllItem = new DevExpress.XtraBars.BarButtonItem();
            this.collapseAllItem = new DevExpress.XtraBars.BarButtonItem();
            this.defaultItem = new DevExpress.XtraBars.BarButtonItem();
            this.addItem = new DevExpress.XtraBars.BarButtonItem();
            this.searchItem = new DevExpress.XtraBars.BarButtonItem();
            this.printItem = new DevExpress.XtraBars.BarButtonItem();
            this.sortAscItem = new DevExpress.XtraBars.BarButtonItem();
            this.toolsBar = new DevExpress.XtraBars.Bar();
            this.reportItem = new DevExpress.XtraBars.BarButtonItem();
            this.reportSubItem = new DevExpress.XtraBars.BarSubItem();
            this.dockTop = new DevExpress.XtraBars.BarDockControl();
            this.dockBottom = new DevExpress.XtraBars.BarDockControl();
            this.dockLeft = new DevExpress.XtraBars.BarDockControl();
            this.dockRight = new DevExpress.XtraBars.BarDockControl();
            this.addSiteItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteItem = new DevExpress.XtraBars.BarButtonItem();
            this.moveUpItem = new DevExpress.XtraBars.BarButtonItem();
            this.moveDownItem = new DevExpress.XtraBars.BarButtonItem();
            this.sortByNameItem = new DevExpress.XtraBars.BarButtonItem();
            this.resetItem = new DevExpress.XtraBars.BarButtonItem();
            this.sortByTypeItem = new DevExpress.XtraBars.BarButtonItem();
            this.redoWriteItem = new DevExpress.XtraBars.BarButtonItem();
            this.redoReadItem = new DevExpress.XtraBars.BarButtonItem();
            this.groupBySiteItem = new DevExpress.XtraBars.BarButtonItem();
            this.groupByTypeItem = new DevExpress.XtraBars.BarButtonItem();
            this.addEntitySubItem = new DevExpress.XtraBars.BarSubItem();
            this.addEntityItem = new DevExpress.XtraBars.BarButtonItem();
            this.removeItem = new DevExpress.XtraBars.BarButtonItem();
            this.editItem = new DevExpress.XtraBars.BarButtonItem();
            this.duplicateItem = new DevExpress.XtraBars.BarButtonItem();
            this.locateItem = new DevExpress.XtraBars.BarButtonItem();
            this.copyItem = new DevExpress.XtraBars.BarButtonItem();
            this.refreshEntitiesItem = new DevExpress.XtraBars.BarButtonItem();
            this.exportItem = new DevExpress.XtraBars.BarButtonItem();
            this.importItem = new DevExpress.XtraBars.BarButtonItem();
            this.enableItem = new DevExpress.XtraBars.BarButtonItem();
            this.disableItem = new DevExpress.XtraBars.BarButtonItem();
            this.lockItem = new DevExpress.XtraBars.BarButtonItem();
            this.unlockItem = new DevExpress.XtraBars.BarButtonItem();
            this.expandNodeItem = new DevExpress.XtraBars.BarButtonItem();
            this.collapseNodeItem = new DevExpress.XtraBars.BarButtonItem();
            this.selectAllItem = new DevExpress.XtraBars.BarButtonItem();
            this.clearSelectionItem = new DevExpress.XtraBars.BarButtonItem();
            this.showHiddenItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewSubItem = new DevExpress.XtraBars.BarSubItem();
            this.pasteItem = new DevExpress.XtraBars.BarButtonItem();
            this.cutItem = new DevExpress.XtraBars.BarButtonItem();
            this.renameItem = new DevExpress.XtraBars.BarButtonItem();
            this.filterSubItem = new DevExpress.XtraBars.BarSubItem();
            this.propertiesItem = new DevExpress.XtraBars.BarButtonItem();
            this.openItem = new DevExpress.XtraBars.BarButtonItem();
            this.closeItem = new DevExpress.XtraBars.BarButtonItem();
            this.pingItem = new DevExpress.XtraBars.BarButtonItem();
            this.resyncItem = new DevExpress.XtraBars.BarButtonItem();
            this.groupItem = new DevExpress.XtraBars.BarButtonItem();
            this.assignReadersItem = new DevExpress.XtraBars.BarButtonItem();
            this.filterByStatusItem = new DevExpress.XtraBars.BarButtonItem();
            this.filterByTypeItem = new DevExpress.XtraBars.BarButtonItem();
            this.filterClearItem = new DevExpress.XtraBars.BarButtonItem();
            this.previewItem = new DevExpress.XtraBars.BarButtonItem();
            this.helpItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveItem = new DevExpress.XtraBars.BarButtonItem();
            this.undoItem = new DevExpress.XtraBars.BarButtonItem();
            this.redoItem = new DevExpress.XtraBars.BarButtonItem();
            this.findItem = new DevExpress.XtraBars.BarButtonItem();
            this.sortDescItem = new DevExpress.XtraBars.BarButtonItem();
            this.startItem = new DevExpress.XtraBars.BarButtonItem();
            this.stopItem = new DevExpress.XtraBars.BarButtonItem();
            this.genericMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.controllerMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.groupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.hardwareMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.auxiliaryMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.controllerMenu2 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.contextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize) (this.textEditRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.imageComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.checkEditRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.genericMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.controllerMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.groupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.hardwareMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.auxiliaryMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.controllerMenu2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.contextMenu)).BeginInit();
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
            this.descriptionColumn});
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
            this.descriptionColumn.ColumnEdit = this.checkEditRepository;
            this.descriptionColumn.FieldName = "Visible";
            this.descriptionColumn.Name = "colVisible";
            this.descriptionColumn.OptionsColumn.FixedWidth = true;
            this.descriptionColumn.OptionsFilter.AllowAutoFilter = false;
            this.descriptionColumn.Visible = true;
            this.descriptionColumn.VisibleIndex = 2;
            this.descriptionColumn.Width = 46;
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
            this.expandAllItem,
            this.collapseAllItem,
            this.addItem,
            this.defaultItem,
            this.searchItem,
            this.addSiteItem,
            this.deleteItem,
            this.moveUpItem,
            this.moveDownItem,
            this.sortByNameItem,
            this.resetItem,
            this.sortByTypeItem,
            this.redoWriteItem,
            this.redoReadItem,
            this.groupBySiteItem,
            this.groupByTypeItem,
            this.addEntitySubItem,
            this.printItem,
            this.exportItem,
            this.importItem,
            this.enableItem,
            this.disableItem,
            this.lockItem,
            this.unlockItem,
            this.expandNodeItem,
            this.collapseNodeItem,
            this.selectAllItem,
            this.clearSelectionItem,
            this.showHiddenItem,
            this.viewSubItem,
            this.copyItem,
            this.pasteItem,
            this.cutItem,
            this.renameItem,
            this.filterSubItem,
            this.filterByStatusItem,
            this.filterByTypeItem,
            this.filterClearItem,
            this.previewItem,
            this.propertiesItem,
            this.helpItem,
            this.openItem,
            this.closeItem,
            this.saveItem,
            this.undoItem,
            this.redoItem,
            this.findItem,
            this.refreshEntitiesItem,
            this.addEntityItem,
            this.pingItem,
            this.resyncItem,
            this.sortAscItem,
            this.sortDescItem,
            this.groupItem,
            this.assignReadersItem,
            this.removeItem,
            this.editItem,
            this.duplicateItem,
            this.locateItem,
            this.startItem,
            this.stopItem,
            this.reportItem,
            this.reportSubItem});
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
            new DevExpress.XtraBars.LinkPersistInfo(this.expandAllItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.collapseAllItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.defaultItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.addItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.searchItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.printItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.sortAscItem)});
            this.addEntityBar.OptionsBar.AllowQuickCustomization = false;
            this.addEntityBar.OptionsBar.DrawDragBorder = false;
            this.addEntityBar.OptionsBar.UseWholeRow = true;
            this.addEntityBar.Text = TS.Translate("Create Items");
            this.addEntityBar.Visible = false;
            // 
            // btnRefresh
            // 
            this.expandAllItem.Caption = TS.Translate("Refresh");
            this.expandAllItem.Id = 9;
            this.expandAllItem.ImageOptions.Image = ImageResources.DBEdit_Refresh_16x16;
            this.expandAllItem.Name = "btnRefresh";
            this.expandAllItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRefreshItemClick);
            // 
            // btnAddSite
            // 
            this.collapseAllItem.Caption = TS.Translate("Add Site");
            this.collapseAllItem.Id = 13;
            this.collapseAllItem.ImageOptions.Image = ImageResources.DBEdit_Site_16x16;
            this.collapseAllItem.Name = "btnAddSite";
            // 
            // btnAddKeyword
            // 
            this.defaultItem.Caption = TS.Translate("Add Keyword");
            this.defaultItem.Id = 16;
            this.defaultItem.ImageOptions.Image = ImageResources.DBEdit_Keyword_16x16;
            this.defaultItem.Name = "btnAddKeyword";
            // 
            // btnAddPartition
            // 
            this.addItem.Caption = TS.Translate("Add Partition");
            this.addItem.Id = 66;
            this.addItem.ImageOptions.Image = ImageResources.partition_add_16x16;
            this.addItem.Name = "btnAddPartition";
            // 
            // btnDiscoverControllers
            // 
            this.searchItem.Caption = TS.Translate("Discover Controllers");
            this.searchItem.Id = 17;
            this.searchItem.ImageOptions.Image = ImageResources.DBEdit_Discover_Controllers_16x16;
            this.searchItem.Name = "btnDiscoverControllers";
            // 
            // btnNewSecurityController
            // 
            this.printItem.Caption = TS.Translate("New Security Controller");
            this.printItem.Id = 25;
            this.printItem.ImageOptions.SvgImage = ImageResources.DBEdit_Controller;
            this.printItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.printItem.Name = "btnNewSecurityController";
            // 
            // btnNewAccessController
            // 
            this.sortAscItem.Caption = TS.Translate("New Access Controller");
            this.sortAscItem.Id = 64;
            this.sortAscItem.ImageOptions.SvgImage = ImageResources.DBEdit_Controller;
            this.sortAscItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.sortAscItem.Name = "btnNewAccessController";
            // 
            // toolsBar
            // 
            this.toolsBar.BarName = "Custom 3";
            this.toolsBar.DockCol = 0;
            this.toolsBar.DockRow = 0;
            this.toolsBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolsBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.reportItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.reportSubItem)});
            this.toolsBar.Text = TS.Translate("Custom 3");
            // 
            // btnRefreshNavTree
            // 
            this.reportItem.Id = 73;
            this.reportItem.ImageOptions.Image = ImageResources.DBEdit_Refresh_16x16;
            this.reportItem.Name = "btnRefreshNavTree";
            toolTipItem1.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            toolTipItem1.Text = TS.Translate("<b>Refresh the Navigation Tree</b>");
            superToolTip1.Items.Add(toolTipItem1);
            this.reportItem.SuperTip = superToolTip1;
            this.reportItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRefreshClick);
            // 
            // btnExpandOptions
            // 
            this.reportSubItem.Id = 78;
            this.reportSubItem.ImageOptions.SvgImage = ImageResources.autoexpand;
            this.reportSubItem.Name = "btnExpandOptions";
            this.reportSubItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem2.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            toolTipItem2.Text = TS.Translate("<b>Navigation Tree Expand Options</b>");
            superToolTip2.Items.Add(toolTipItem2);
            this.reportSubItem.SuperTip = superToolTip2;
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
            this.addSiteItem.Caption = TS.Translate("Edit");
            this.addSiteItem.Id = 18;
            this.addSiteItem.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.addSiteItem.Name = "cmdEdit";
            this.addSiteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenSelectedNode);
            // 
            // cmdStatus
            // 
            this.deleteItem.Caption = TS.Translate("Status");
            this.deleteItem.Id = 49;
            this.deleteItem.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.deleteItem.Name = "cmdStatus";
            this.deleteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenHardwareModuleState);
            // 
            // cmdDelete
            // 
            this.moveUpItem.Caption = TS.Translate("Delete");
            this.moveUpItem.Id = 19;
            this.moveUpItem.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.moveUpItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.moveUpItem.Name = "cmdDelete";
            this.moveUpItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteSelectedItem);
            // 
            // cmdRename
            // 
            this.moveDownItem.Caption = TS.Translate("Rename");
            this.moveDownItem.Id = 20;
            this.moveDownItem.ImageOptions.Image = ImageResources.DBEdit_Rename_16x16;
            this.moveDownItem.Name = "cmdRename";
            this.moveDownItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenSelectedItem);
            // 
            // cmdConnect
            // 
            this.sortByNameItem.Caption = TS.Translate("Connect (Manual) ...");
            this.sortByNameItem.Id = 21;
            this.sortByNameItem.ImageOptions.Image = ImageResources.DBEdit_Connect_16x16;
            this.sortByNameItem.Name = "cmdConnect";
            this.sortByNameItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowHardwareDialogClick);
            // 
            // cmdConnectNow
            // 
            this.resetItem.Caption = TS.Translate("Connect (Auto)");
            this.resetItem.Id = 33;
            this.resetItem.ImageOptions.Image = ImageResources.DBEdit_Connect_16x16;
            this.resetItem.Name = "cmdConnectNow";
            this.resetItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ConnectSelectedControllers);
            // 
            // cmdDisconnect
            // 
            this.sortByTypeItem.Caption = TS.Translate("Disconnect");
            this.sortByTypeItem.Id = 22;
            this.sortByTypeItem.ImageOptions.Image = ImageResources.DBEdit_Disconnect_16x16;
            this.sortByTypeItem.Name = "cmdDisconnect";
            this.sortByTypeItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DisconnectSelectedControllers);
            // 
            // cmdResyncToController
            // 
            this.redoWriteItem.Caption = TS.Translate("Resynchronize (Server -> Controller)");
            this.redoWriteItem.Id = 27;
            this.redoWriteItem.ImageOptions.Image = ImageResources.DBEdit_Generic_16x16;
            this.redoWriteItem.Name = "cmdResyncToController";
            this.redoWriteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ResyncSelectedControllers);
            // 
            // cmdResyncFromController
            // 
            this.redoReadItem.Caption = TS.Translate("Resynchronize (Controller -> Server)");
            this.redoReadItem.Id = 28;
            this.redoReadItem.ImageOptions.Image = ImageResources.DBEdit_Generic_16x16;
            this.redoReadItem.Name = "cmdResyncFromController";
            this.redoReadItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ResyncOnlineControllers);
            // 
            // cmdSecureLAN
            // 
            this.groupBySiteItem.Caption = TS.Translate("Secure System");
            this.groupBySiteItem.Id = 42;
            this.groupBySiteItem.Name = "cmdSecureLAN";
            this.groupBySiteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SendStatusRequest);
            // 
            // cmdShowWebPage
            // 
            this.groupByTypeItem.Caption = TS.Translate("Show Webpage");
            this.groupByTypeItem.Id = 23;
            this.groupByTypeItem.ImageOptions.Image = ImageResources.DBEdit_Webpage_16x16;
            this.groupByTypeItem.Name = "cmdShowWebPage";
            this.groupByTypeItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenHardwareWebPage);
            // 
            // cmdAddNew
            // 
            this.addEntitySubItem.Caption = TS.Translate("Add New");
            this.addEntitySubItem.Id = 24;
            this.addEntitySubItem.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.addEntitySubItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.addEntitySubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addEntityItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.collapseAllItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.defaultItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.addItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.printItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.sortAscItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.editItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.duplicateItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.locateItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.searchItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.copyItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.refreshEntitiesItem, true)});
            this.addEntitySubItem.Name = "cmdAddNew";
            // 
            // btnAddIFDAM
            // 
            this.addEntityItem.Caption = TS.Translate("IFDAM");
            this.addEntityItem.Id = 61;
            this.addEntityItem.ImageOptions.Image = ImageResources.DBEdit_IntelligentReader_16x16;
            this.addEntityItem.Name = "btnAddIFDAM";
            // 
            // btnNewSaltoController
            // 
            this.removeItem.Caption = TS.Translate("New Salto Controller");
            this.removeItem.Id = 68;
            this.removeItem.ImageOptions.SvgImage = ImageResources.ThirdPartyLogo_Salto;
            this.removeItem.Name = "btnNewSaltoController";
            // 
            // btnNewDormakabaController
            // 
            this.editItem.Caption = TS.Translate("New Dormakaba Controller");
            this.editItem.Id = 72;
            this.editItem.ImageOptions.SvgImage = ImageResources.ThirdPartyLogo_Dorm;
            this.editItem.Name = "btnNewDormakabaController";
            // 
            // btnNewVeldadex1KController
            // 
            this.duplicateItem.Caption = TS.Translate("New Veldadex 1K Controller");
            this.duplicateItem.Id = 84;
            this.duplicateItem.ImageOptions.SvgImage = ImageResources.DBEdit_Controller;
            this.duplicateItem.Name = "btnNewVeldadex1KController";
            // 
            // btnNewSchindlerController
            // 
            this.locateItem.Caption = TS.Translate("New Schindler PORT Controller");
            this.locateItem.Id = 85;
            this.locateItem.ImageOptions.SvgImage = ImageResources.DBEdit_Controller;
            this.locateItem.Name = "btnNewSchindlerController";
            // 
            // btnEnrolCCTVDevice
            // 
            this.copyItem.Caption = TS.Translate("Enrol CCTV Device");
            this.copyItem.Id = 42;
            this.copyItem.ImageOptions.SvgImage = ImageResources.DBEdit_NewIntegratedDevice;
            this.copyItem.Name = "btnEnrolCCTVDevice";
            // 
            // btnAddUnibusModule
            // 
            this.refreshEntitiesItem.Caption = TS.Translate("Add Unibus Device");
            this.refreshEntitiesItem.Id = 58;
            this.refreshEntitiesItem.ImageOptions.Image = ImageResources.unibus_module_16x16;
            this.refreshEntitiesItem.Name = "btnAddUnibusModule";
            // 
            // BrowseFilesButton
            // 
            this.exportItem.Caption = TS.Translate("Browse Controller Files...");
            this.exportItem.Id = 26;
            this.exportItem.Name = "BrowseFilesButton";
            this.exportItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowControllerDetails);
            // 
            // HumanReadableProgrammingButton
            // 
            this.importItem.Caption = TS.Translate("Human Readable Programming Summary...");
            this.importItem.Id = 55;
            this.importItem.Name = "HumanReadableProgrammingButton";
            this.importItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowControllerSettings);
            // 
            // btnDoor1
            // 
            this.enableItem.Caption = TS.Translate("Door 1");
            this.enableItem.Id = 29;
            this.enableItem.Name = "btnDoor1";
            this.enableItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.enableItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor2
            // 
            this.disableItem.Caption = TS.Translate("Door 2");
            this.disableItem.Id = 30;
            this.disableItem.Name = "btnDoor2";
            this.disableItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.disableItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor3
            // 
            this.lockItem.Caption = TS.Translate("Door 3");
            this.lockItem.Id = 31;
            this.lockItem.Name = "btnDoor3";
            this.lockItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.lockItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor4
            // 
            this.unlockItem.Caption = TS.Translate("Door 4");
            this.unlockItem.Id = 32;
            this.unlockItem.Name = "btnDoor4";
            this.unlockItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.unlockItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor5
            // 
            this.expandNodeItem.Caption = TS.Translate("Door 5");
            this.expandNodeItem.Id = 36;
            this.expandNodeItem.Name = "btnDoor5";
            this.expandNodeItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor6
            // 
            this.collapseNodeItem.Caption = TS.Translate("Door 6");
            this.collapseNodeItem.Id = 37;
            this.collapseNodeItem.Name = "btnDoor6";
            this.collapseNodeItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor7
            // 
            this.selectAllItem.Caption = TS.Translate("Door 7");
            this.selectAllItem.Id = 38;
            this.selectAllItem.Name = "btnDoor7";
            this.selectAllItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // btnDoor8
            // 
            this.clearSelectionItem.Caption = TS.Translate("Door 8");
            this.clearSelectionItem.Id = 39;
            this.clearSelectionItem.Name = "btnDoor8";
            this.clearSelectionItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnModuleOrDoorClick);
            // 
            // bntEditControlModule
            // 
            this.showHiddenItem.Caption = TS.Translate("Edit");
            this.showHiddenItem.Id = 35;
            this.showHiddenItem.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.showHiddenItem.Name = "bntEditControlModule";
            this.showHiddenItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToggleControlModule);
            // 
            // barSubItemControllerDoors
            // 
            this.viewSubItem.Caption = TS.Translate("Doors");
            this.viewSubItem.Id = 34;
            this.viewSubItem.ImageOptions.SvgImage = ImageResources.DBEdit_Door;
            this.viewSubItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.viewSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.enableItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.disableItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.lockItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.unlockItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.expandNodeItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.collapseNodeItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.selectAllItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.clearSelectionItem)});
            this.viewSubItem.Name = "barSubItemControllerDoors";
            // 
            // btnEditLicenseKeys
            // 
            this.pasteItem.Caption = TS.Translate("Manage License Keys...");
            this.pasteItem.Id = 43;
            this.pasteItem.ImageOptions.SvgImage = ImageResources.DBEdit_LicenseManager;
            this.pasteItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.pasteItem.Name = "btnEditLicenseKeys";
            // 
            // cmdLockLan
            // 
            this.cutItem.Caption = TS.Translate("Lock LAN");
            this.cutItem.Id = 44;
            this.cutItem.Name = "cmdLockLan";
            // 
            // cmdUnLockLan
            // 
            this.renameItem.Caption = TS.Translate("Un-Lock LAN");
            this.renameItem.Id = 45;
            this.renameItem.Name = "cmdUnLockLan";
            // 
            // barSubItem2
            // 
            this.filterSubItem.Caption = TS.Translate("LAN");
            this.filterSubItem.Id = 46;
            this.filterSubItem.ImageOptions.Image = ImageResources.DBEdit_Hardware_16x16;
            this.filterSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.groupBySiteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cutItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.renameItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.propertiesItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.openItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.closeItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pingItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.resyncItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.groupItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.assignReadersItem)});
            this.filterSubItem.Name = "barSubItem2";
            // 
            // btnHardReset
            // 
            this.propertiesItem.Caption = TS.Translate("Hard Reset Controller");
            this.propertiesItem.Id = 51;
            this.propertiesItem.Name = "btnHardReset";
            // 
            // btnInstallerLockout
            // 
            this.openItem.Caption = TS.Translate("Lock out Installer");
            this.openItem.Id = 53;
            this.openItem.Name = "btnInstallerLockout";
            // 
            // btnReinstateInstaller
            // 
            this.closeItem.Caption = TS.Translate("Reinstate Installer");
            this.closeItem.Id = 54;
            this.closeItem.Name = "btnReinstateInstaller";
            // 
            // btnLanModuleBeeperOn
            // 
            this.pingItem.Caption = TS.Translate("Beeper On");
            this.pingItem.Id = 59;
            this.pingItem.Name = "btnLanModuleBeeperOn";
            // 
            // btnLanModuleBeeperOff
            // 
            this.resyncItem.Caption = TS.Translate("Beeper Off");
            this.resyncItem.Id = 60;
            this.resyncItem.Name = "btnLanModuleBeeperOff";
            // 
            // btnDistributeOSDPKeys
            // 
            this.groupItem.Caption = TS.Translate("Distribute OSDP Key");
            this.groupItem.Id = 66;
            this.groupItem.Name = "btnDistributeOSDPKeys";
            // 
            // btnSetOSDPAddress
            // 
            this.assignReadersItem.Caption = TS.Translate("Set OSDP Reader Address");
            this.assignReadersItem.Id = 67;
            this.assignReadersItem.Name = "btnSetOSDPAddress";
            // 
            // btnDisableOnLAN
            // 
            this.filterByStatusItem.Caption = TS.Translate("Disable on LAN");
            this.filterByStatusItem.Id = 47;
            this.filterByStatusItem.Name = "btnDisableOnLAN";
            // 
            // btnEnableOnLan
            // 
            this.filterByTypeItem.Caption = TS.Translate("Enable on LAN");
            this.filterByTypeItem.Id = 48;
            this.filterByTypeItem.Name = "btnEnableOnLan";
            // 
            // btnExportNavigationGroup
            // 
            this.filterClearItem.Caption = TS.Translate("Export...");
            this.filterClearItem.Id = 49;
            this.filterClearItem.ImageOptions.Image = ImageResources.NavBar_ExportGrid_16x16;
            this.filterClearItem.Name = "btnExportNavigationGroup";
            this.filterClearItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowSelectedItemDetails);
            // 
            // btnExportController
            // 
            this.previewItem.Caption = TS.Translate("Export...");
            this.previewItem.Id = 50;
            this.previewItem.ImageOptions.Image = ImageResources.NavBar_ExportGrid_16x16;
            this.previewItem.Name = "btnExportController";
            this.previewItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowSelectedItemHistory);
            // 
            // btnEditKeyword
            // 
            this.helpItem.Caption = TS.Translate("Edit");
            this.helpItem.Id = 52;
            this.helpItem.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.helpItem.Name = "btnEditKeyword";
            this.helpItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenSelectedItemFromMenu);
            // 
            // btnMoveReviewPointer
            // 
            this.saveItem.Caption = TS.Translate("Move Review Pointer...");
            this.saveItem.Id = 56;
            this.saveItem.Name = "btnMoveReviewPointer";
            this.saveItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowControllerWindow);
            // 
            // cmdSiteProperties
            // 
            this.undoItem.Caption = TS.Translate("Properties...");
            this.undoItem.Id = 57;
            this.undoItem.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.undoItem.Name = "cmdSiteProperties";
            this.undoItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnShowNavigationItemClick);
            // 
            // btnRunWelcomeWizard
            // 
            this.redoItem.Caption = TS.Translate("Run Setup Site Wizard...");
            this.redoItem.Id = 58;
            this.redoItem.ImageOptions.Image = ImageResources.DBEdit_Properties_16x16;
            this.redoItem.Name = "btnRunWelcomeWizard";
            this.redoItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnEditSiteKeywordClick);
            // 
            // btnEditInDashboard
            // 
            this.findItem.Caption = TS.Translate("Edit In Dashboard");
            this.findItem.Id = 57;
            this.findItem.Name = "btnEditInDashboard";
            this.findItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnEditModuleClick);
            // 
            // cmdUploadMacros
            // 
            this.sortDescItem.Caption = TS.Translate("Upload Macros");
            this.sortDescItem.Id = 65;
            this.sortDescItem.ImageOptions.Image = ImageResources.DBEdit_Generic_16x16;
            this.sortDescItem.Name = "cmdUploadMacros";
            this.sortDescItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SendSelectedOperation);
            // 
            // btnEditIntegratedDevice
            // 
            this.startItem.Caption = TS.Translate("Edit Integrated Device");
            this.startItem.Id = 69;
            this.startItem.ImageOptions.SvgImage = ImageResources.DBEdit_IntegratedDevice_3rdPartyDoorController;
            this.startItem.Name = "btnEditIntegratedDevice";
            this.startItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnOpenThirdPartyDeviceClick);
            // 
            // btnAddDoor
            // 
            this.stopItem.Caption = TS.Translate("Add Door");
            this.stopItem.Id = 70;
            this.stopItem.ImageOptions.SvgImage = ImageResources.DBEdit_Door;
            this.stopItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.stopItem.Name = "btnAddDoor";
            this.stopItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnThirdPartyControllerClick);
            // 
            // m_menuNavGroup
            // 
            this.genericMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.undoItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.moveDownItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.moveUpItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterClearItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.redoItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.addEntitySubItem)});
            this.genericMenu.Manager = this.barManager;
            this.genericMenu.Name = "m_menuNavGroup";
            // 
            // m_menuController
            // 
            this.controllerMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addSiteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.findItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.moveUpItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.previewItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.pasteItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.exportItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.importItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.resetItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.sortByNameItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.sortByTypeItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.redoWriteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.redoReadItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.sortDescItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.viewSubItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.addEntitySubItem)});
            this.controllerMenu.Manager = this.barManager;
            this.controllerMenu.Name = "m_menuController";
            // 
            // m_menuUnibusModule
            // 
            this.groupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.deleteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.moveUpItem)});
            this.groupMenu.Manager = this.barManager;
            this.groupMenu.Name = "m_menuUnibusModule";
            // 
            // m_menuModule
            // 
            this.hardwareMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addSiteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.findItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.moveUpItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterByTypeItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterByStatusItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pingItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.resyncItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.refreshEntitiesItem, true)});
            this.hardwareMenu.Manager = this.barManager;
            this.hardwareMenu.Name = "m_menuModule";
            // 
            // m_menuThirdPartyController
            // 
            this.auxiliaryMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addSiteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.startItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.moveUpItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.previewItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.stopItem, true)});
            this.auxiliaryMenu.Manager = this.barManager;
            this.auxiliaryMenu.Name = "m_menuThirdPartyController";
            // 
            // m_menuReaderModule
            // 
            this.controllerMenu2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addSiteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.findItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.moveUpItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.refreshEntitiesItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterByTypeItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterByStatusItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pingItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.resyncItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.groupItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.assignReadersItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.enableItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.disableItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.lockItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.unlockItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.expandNodeItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.collapseNodeItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.selectAllItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.clearSelectionItem)});
            this.controllerMenu2.Manager = this.barManager;
            this.controllerMenu2.Name = "m_menuReaderModule";
            // 
            // m_menuKeyword
            // 
            this.contextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.helpItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.moveDownItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.moveUpItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterClearItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.defaultItem, true)});
            this.contextMenu.Manager = this.barManager;
            this.contextMenu.Name = "m_menuKeyword";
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
            ((System.ComponentModel.ISupportInitialize) (this.genericMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.controllerMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.groupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.hardwareMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.auxiliaryMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.controllerMenu2)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.contextMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    
}
