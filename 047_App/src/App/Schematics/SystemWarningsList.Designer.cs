using IXLAVO.Util;

namespace App.Schematics
{
    partial class SystemWarningsList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.systemWarningBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridControlWarnings = new DevExpress.XtraGrid.GridControl();
            this.gridViewWarnings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWarningCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWarningType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPriority = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreationDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSource = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAffectedEntity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSuppressedUntil = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barTools = new DevExpress.XtraBars.Bar();
            this.btnRemoveWarning = new DevExpress.XtraBars.BarButtonItem();
            this.btnSuppress = new DevExpress.XtraBars.BarButtonItem();
            this.btnRestore = new DevExpress.XtraBars.BarButtonItem();
            this.toggleSwitchShowSuppressed = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.menuExpand = new DevExpress.XtraBars.BarSubItem();
            this.btnCollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.barItemFilter = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeListTypeFilter = new DevExpress.XtraTreeList.TreeList();
            this.colWarningType1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDisplayText = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colManualSortOrder = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCount = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.warningCategoryTypeTreeItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnPause = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnFilterResultsToType = new DevExpress.XtraBars.BarButtonItem();
            this.btnExcludeTypeFromResults = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.systemWarningBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListTypeFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningCategoryTypeTreeItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // systemWarningBindingSource
            // 
            this.systemWarningBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.SystemWarning);
            // 
            // gridControlWarnings
            // 
            this.gridControlWarnings.DataSource = this.systemWarningBindingSource;
            this.gridControlWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlWarnings.Location = new System.Drawing.Point(0, 34);
            this.gridControlWarnings.MainView = this.gridViewWarnings;
            this.gridControlWarnings.Name = "gridControlWarnings";
            this.gridControlWarnings.Size = new System.Drawing.Size(855, 542);
            this.gridControlWarnings.TabIndex = 0;
            this.gridControlWarnings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWarnings});
            // 
            // gridViewWarnings
            // 
            this.gridViewWarnings.Appearance.GroupRow.BackColor = System.Drawing.SystemColors.Control;
            this.gridViewWarnings.Appearance.GroupRow.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.gridViewWarnings.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewWarnings.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridViewWarnings.Appearance.GroupRow.Options.UseFont = true;
            this.gridViewWarnings.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridViewWarnings.AutoFillColumn = this.colText;
            this.gridViewWarnings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colWarningCategory,
            this.colID,
            this.colWarningType,
            this.colPriority,
            this.colCreationDate,
            this.colText,
            this.colDetails,
            this.colSource,
            this.colAffectedEntity,
            this.colSuppressedUntil});
            this.gridViewWarnings.CustomizationFormBounds = new System.Drawing.Rectangle(391, 465, 388, 279);
            this.gridViewWarnings.DetailHeight = 349;
            this.gridViewWarnings.GridControl = this.gridControlWarnings;
            this.gridViewWarnings.GroupCount = 1;
            this.gridViewWarnings.GroupFormat = "[#image]{1} {2}";
            this.gridViewWarnings.GroupRowHeight = 50;
            this.gridViewWarnings.Name = "gridViewWarnings";
            this.gridViewWarnings.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridViewWarnings.OptionsBehavior.Editable = false;
            this.gridViewWarnings.OptionsScrollAnnotations.ShowFocusedRow = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewWarnings.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewWarnings.OptionsSelection.MultiSelect = true;
            this.gridViewWarnings.OptionsView.ShowColumnHeaders = false;
            this.gridViewWarnings.OptionsView.ShowGroupPanel = false;
            this.gridViewWarnings.OptionsView.ShowIndicator = false;
            this.gridViewWarnings.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewWarnings.RowHeight = 39;
            this.gridViewWarnings.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPriority, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colWarningType, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewWarnings.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridViewWarnings_RowClick);
            this.gridViewWarnings.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.OnItemDataRowStyle);
            this.gridViewWarnings.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnListSelectionChanged);
            this.gridViewWarnings.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.FilterResults);
            this.gridViewWarnings.Layout += new System.EventHandler(this.gridViewWarnings_Layout);
            // 
            // colText
            // 
            this.colText.FieldName = "Text";
            this.colText.MinWidth = 30;
            this.colText.Name = "colText";
            this.colText.Visible = true;
            this.colText.VisibleIndex = 2;
            this.colText.Width = 313;
            // 
            // colWarningCategory
            // 
            this.colWarningCategory.FieldName = "WarningCategory";
            this.colWarningCategory.MinWidth = 30;
            this.colWarningCategory.Name = "colWarningCategory";
            this.colWarningCategory.OptionsColumn.ReadOnly = true;
            this.colWarningCategory.Visible = true;
            this.colWarningCategory.VisibleIndex = 0;
            this.colWarningCategory.Width = 192;
            // 
            // colID
            // 
            this.colID.FieldName = "ID";
            this.colID.MinWidth = 30;
            this.colID.Name = "colID";
            this.colID.Width = 64;
            // 
            // colWarningType
            // 
            this.colWarningType.FieldName = "WarningType";
            this.colWarningType.MinWidth = 30;
            this.colWarningType.Name = "colWarningType";
            this.colWarningType.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colWarningType.Visible = true;
            this.colWarningType.VisibleIndex = 1;
            this.colWarningType.Width = 201;
            // 
            // colPriority
            // 
            this.colPriority.FieldName = "Priority";
            this.colPriority.MinWidth = 30;
            this.colPriority.Name = "colPriority";
            this.colPriority.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colPriority.Visible = true;
            this.colPriority.VisibleIndex = 2;
            this.colPriority.Width = 64;
            // 
            // colCreationDate
            // 
            this.colCreationDate.FieldName = "CreationDate";
            this.colCreationDate.MinWidth = 30;
            this.colCreationDate.Name = "colCreationDate";
            this.colCreationDate.OptionsColumn.ReadOnly = true;
            this.colCreationDate.Width = 64;
            // 
            // colDetails
            // 
            this.colDetails.FieldName = "Details";
            this.colDetails.MinWidth = 30;
            this.colDetails.Name = "colDetails";
            this.colDetails.Width = 64;
            // 
            // colSource
            // 
            this.colSource.FieldName = "Source";
            this.colSource.MinWidth = 30;
            this.colSource.Name = "colSource";
            this.colSource.Width = 64;
            // 
            // colAffectedEntity
            // 
            this.colAffectedEntity.FieldName = "AffectedEntity";
            this.colAffectedEntity.MinWidth = 30;
            this.colAffectedEntity.Name = "colAffectedEntity";
            this.colAffectedEntity.Width = 64;
            // 
            // colSuppressedUntil
            // 
            this.colSuppressedUntil.FieldName = "SuppressedUntil";
            this.colSuppressedUntil.MinWidth = 30;
            this.colSuppressedUntil.Name = "colSuppressedUntil";
            this.colSuppressedUntil.Width = 79;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTools});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnRemoveWarning,
            this.btnSuppress,
            this.btnRestore,
            this.toggleSwitchShowSuppressed,
            this.menuExpand,
            this.btnCollapseAll,
            this.btnExpandAll,
            this.barItemFilter,
            this.btnFilterResultsToType,
            this.btnExcludeTypeFromResults,
            this.btnPause});
            this.barManager1.MaxItemId = 14;
            this.barManager1.OptionsLayout.AllowAddNewItems = false;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPopupContainerEdit1});
            // 
            // barTools
            // 
            this.barTools.BarName = "Tools";
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 0;
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemoveWarning),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSuppress),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRestore),
            new DevExpress.XtraBars.LinkPersistInfo(this.toggleSwitchShowSuppressed),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuExpand),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barItemFilter, "", false, true, true, 143),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPause)});
            this.barTools.OptionsBar.AllowQuickCustomization = false;
            this.barTools.OptionsBar.DisableCustomization = true;
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = "Tools".Translate();
            // 
            // btnRemoveWarning
            // 
            this.btnRemoveWarning.Caption = "Remove Warning".Translate();
            this.btnRemoveWarning.Id = 1;
            this.btnRemoveWarning.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemoveWarning.Name = "btnRemoveWarning";
            this.btnRemoveWarning.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRemoveWarning);
            // 
            // btnSuppress
            // 
            this.btnSuppress.Caption = "Suppress".Translate();
            this.btnSuppress.Id = 2;
            this.btnSuppress.ImageOptions.SvgImage = ImageResources.Icon_Mute;
            this.btnSuppress.Name = "btnSuppress";
            this.btnSuppress.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSuppressWarning);
            // 
            // btnRestore
            // 
            this.btnRestore.Caption = "Restore Warning".Translate();
            this.btnRestore.Id = 3;
            this.btnRestore.ImageOptions.SvgImage = ImageResources.Icon_Umute;
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnUnsuppressWarning);
            // 
            // toggleSwitchShowSuppressed
            // 
            this.toggleSwitchShowSuppressed.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.toggleSwitchShowSuppressed.Caption = "Show Suppressed".Translate();
            this.toggleSwitchShowSuppressed.Id = 4;
            this.toggleSwitchShowSuppressed.Name = "barToggleSwitchShowSuppressedWarnings";
            this.toggleSwitchShowSuppressed.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.toggleSwitchShowSuppressed_ItemClick);
            // 
            // menuExpand
            // 
            this.menuExpand.Caption = "Expand".Translate();
            this.menuExpand.Id = 5;
            this.menuExpand.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCollapseAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExpandAll)});
            this.menuExpand.Name = "menuExpand";
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.Caption = "Collapse All".Translate();
            this.btnCollapseAll.Id = 6;
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCollapseAll_ItemClick);
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.Caption = "Expand All".Translate();
            this.btnExpandAll.Id = 8;
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExpandAll_ItemClick);
            // 
            // barItemFilter
            // 
            this.barItemFilter.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barItemFilter.Caption = "Filter".Translate();
            this.barItemFilter.Edit = this.repositoryItemPopupContainerEdit1;
            this.barItemFilter.Id = 9;
            this.barItemFilter.Name = "barItemFilter";
            // 
            // repositoryItemPopupContainerEdit1
            // 
            this.repositoryItemPopupContainerEdit1.AutoHeight = false;
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            this.repositoryItemPopupContainerEdit1.PopupControl = this.popupContainerControl1;
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.treeListTypeFilter);
            this.popupContainerControl1.Location = new System.Drawing.Point(16, 262);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(308, 292);
            this.popupContainerControl1.TabIndex = 5;
            // 
            // treeListTypeFilter
            // 
            this.treeListTypeFilter.CheckBoxFieldName = "Checked";
            this.treeListTypeFilter.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colWarningType1,
            this.colDescription,
            this.colDisplayText,
            this.colManualSortOrder,
            this.colCount});
            this.treeListTypeFilter.DataSource = this.warningCategoryTypeTreeItemBindingSource;
            this.treeListTypeFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListTypeFilter.FixedLineWidth = 1;
            this.treeListTypeFilter.Location = new System.Drawing.Point(0, 0);
            this.treeListTypeFilter.MenuManager = this.barManager1;
            this.treeListTypeFilter.MinWidth = 24;
            this.treeListTypeFilter.Name = "treeListTypeFilter";
            this.treeListTypeFilter.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.treeListTypeFilter.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.treeListTypeFilter.RootValue = "";
            this.treeListTypeFilter.Size = new System.Drawing.Size(308, 292);
            this.treeListTypeFilter.TabIndex = 0;
            this.treeListTypeFilter.TreeViewColumn = this.colDisplayText;
            this.treeListTypeFilter.TreeViewFieldName = "DisplayText";
            this.treeListTypeFilter.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListTypeFilter_AfterCheckNode);
            // 
            // colWarningType1
            // 
            this.colWarningType1.FieldName = "WarningType";
            this.colWarningType1.MinWidth = 24;
            this.colWarningType1.Name = "colWarningType1";
            this.colWarningType1.Visible = true;
            this.colWarningType1.VisibleIndex = 0;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.MinWidth = 24;
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            // 
            // colDisplayText
            // 
            this.colDisplayText.FieldName = "DisplayText";
            this.colDisplayText.MinWidth = 24;
            this.colDisplayText.Name = "colDisplayText";
            this.colDisplayText.OptionsColumn.ReadOnly = true;
            this.colDisplayText.Visible = true;
            this.colDisplayText.VisibleIndex = 0;
            // 
            // colManualSortOrder
            // 
            this.colManualSortOrder.FieldName = "ManualSortOrder";
            this.colManualSortOrder.MinWidth = 24;
            this.colManualSortOrder.Name = "colManualSortOrder";
            this.colManualSortOrder.Visible = true;
            this.colManualSortOrder.VisibleIndex = 3;
            // 
            // colCount
            // 
            this.colCount.FieldName = "Count";
            this.colCount.MinWidth = 24;
            this.colCount.Name = "colCount";
            this.colCount.Visible = true;
            this.colCount.VisibleIndex = 4;
            // 
            // warningCategoryTypeTreeItemBindingSource
            // 
            this.warningCategoryTypeTreeItemBindingSource.DataSource = typeof(SystemWarningsList.WarningCategoryTypeTreeItem);
            // 
            // btnPause
            // 
            this.btnPause.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnPause.Caption = "Pause".Translate();
            this.btnPause.Id = 12;
            this.btnPause.ImageOptions.Image = ImageResources.DBEdit_Pause_16x16;
            this.btnPause.Name = "btnPause";
            this.btnPause.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnStatusPlaybackChange);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(855, 34);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 576);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(855, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 34);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 542);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(855, 34);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 542);
            // 
            // btnFilterResultsToType
            // 
            this.btnFilterResultsToType.Caption = "Filter Results to Selected Types".Translate();
            this.btnFilterResultsToType.Id = 10;
            this.btnFilterResultsToType.Name = "btnFilterResultsToType";
            this.btnFilterResultsToType.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnFilterResultsToSelectedTypes);
            // 
            // btnExcludeTypeFromResults
            // 
            this.btnExcludeTypeFromResults.Caption = "Exclude Types From Results".Translate();
            this.btnExcludeTypeFromResults.Id = 11;
            this.btnExcludeTypeFromResults.Name = "btnExcludeTypeFromResults";
            this.btnExcludeTypeFromResults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExcludeType);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemoveWarning),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSuppress),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRestore),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilterResultsToType),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExcludeTypeFromResults)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // SystemWarningsList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.gridControlWarnings);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctlSystemWarningsList";
            this.Size = new System.Drawing.Size(855, 576);
            ((System.ComponentModel.ISupportInitialize)(this.systemWarningBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListTypeFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningCategoryTypeTreeItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource systemWarningBindingSource;
        private DevExpress.XtraGrid.GridControl gridControlWarnings;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnRemoveWarning;
        private DevExpress.XtraBars.BarButtonItem btnSuppress;
        private DevExpress.XtraBars.BarButtonItem btnRestore;
        private DevExpress.XtraBars.BarToggleSwitchItem toggleSwitchShowSuppressed;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewWarnings;
        private DevExpress.XtraGrid.Columns.GridColumn colText;
        private DevExpress.XtraGrid.Columns.GridColumn colWarningCategory;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colWarningType;
        private DevExpress.XtraGrid.Columns.GridColumn colPriority;
        private DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colDetails;
        private DevExpress.XtraGrid.Columns.GridColumn colSource;
        private DevExpress.XtraGrid.Columns.GridColumn colAffectedEntity;
        private DevExpress.XtraGrid.Columns.GridColumn colSuppressedUntil;
        private DevExpress.XtraBars.BarSubItem menuExpand;
        private DevExpress.XtraBars.BarButtonItem btnCollapseAll;
        private DevExpress.XtraBars.BarButtonItem btnExpandAll;
        private DevExpress.XtraBars.BarEditItem barItemFilter;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private DevExpress.XtraBars.BarButtonItem btnFilterResultsToType;
        private DevExpress.XtraBars.BarButtonItem btnExcludeTypeFromResults;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraTreeList.TreeList treeListTypeFilter;
        private System.Windows.Forms.BindingSource warningCategoryTypeTreeItemBindingSource;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colWarningType1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDescription;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDisplayText;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colManualSortOrder;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCount;
        private DevExpress.XtraBars.BarButtonItem btnPause;
    }
}
