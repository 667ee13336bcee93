namespace App.Schematics
{
    public partial class MapListControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapListControl));
            this.m_mainBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barToolbar = new DevExpress.XtraBars.Bar();
            this.btnAddGroup = new DevExpress.XtraBars.BarSubItem();
            this.btnAddMap = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddBuilding = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemove = new DevExpress.XtraBars.BarButtonItem();
            this.btnGroupMap = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnMoveDown = new DevExpress.XtraBars.BarButtonItem();
            this.btnMoveUp = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeleteElement = new DevExpress.XtraBars.BarButtonItem();
            this.btnClearSelection = new DevExpress.XtraBars.BarButtonItem();
            this.btnElementProperties = new DevExpress.XtraBars.BarButtonItem();
            this.m_bindingSourceGroups = new System.Windows.Forms.BindingSource(this.components);
            this.m_treeList = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMinZ = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMapUnlocked = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkEditMapLocked = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnEditGroupName = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.m_helpTextBox = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.m_mainBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditMapLocked)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditGroupName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_mainBarManager
            // 
            this.m_mainBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barToolbar});
            this.m_mainBarManager.DockControls.Add(this.barDockControlTop);
            this.m_mainBarManager.DockControls.Add(this.barDockControlBottom);
            this.m_mainBarManager.DockControls.Add(this.barDockControlLeft);
            this.m_mainBarManager.DockControls.Add(this.barDockControlRight);
            this.m_mainBarManager.Form = this;
            this.m_mainBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnMoveDown,
            this.btnMoveUp,
            this.btnDeleteElement,
            this.btnClearSelection,
            this.btnElementProperties,
            this.btnAddMap,
            this.btnRemove,
            this.btnGroupMap,
            this.btnAddGroup,
            this.btnAddBuilding});
            this.m_mainBarManager.MaxItemId = 10;
            // 
            // barToolbar
            // 
            this.barToolbar.BarName = "Tools";
            this.barToolbar.DockCol = 0;
            this.barToolbar.DockRow = 0;
            this.barToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddGroup),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGroupMap, true)});
            this.barToolbar.OptionsBar.AllowQuickCustomization = false;
            this.barToolbar.OptionsBar.DrawDragBorder = false;
            this.barToolbar.OptionsBar.UseWholeRow = true;
            this.barToolbar.Text = IXLAVO.Util.TS.Translate("Tools");
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Caption = IXLAVO.Util.TS.Translate("Add");
            this.btnAddGroup.Id = 8;
            this.btnAddGroup.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAddGroup.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAddGroup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddMap),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddBuilding)});
            this.btnAddGroup.Name = "barSubItem1";
            this.btnAddGroup.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // btnAddMap
            // 
            this.btnAddMap.Caption = IXLAVO.Util.TS.Translate("Add Map");
            this.btnAddMap.Id = 5;
            this.btnAddMap.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAddMap.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAddMap.Name = "btnAddMap";
            this.btnAddMap.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAddMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddMap_ItemClick);
            // 
            // btnAddBuilding
            // 
            this.btnAddBuilding.Caption = IXLAVO.Util.TS.Translate("Add Building");
            this.btnAddBuilding.Id = 9;
            this.btnAddBuilding.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAddBuilding.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAddBuilding.Name = "btnAddBuilding";
            this.btnAddBuilding.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddBuilding_ItemClick);
            // 
            // btnRemove
            // 
            this.btnRemove.Caption = IXLAVO.Util.TS.Translate("Remove");
            this.btnRemove.Id = 6;
            this.btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemove.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // btnGroupMap
            // 
            this.btnGroupMap.Caption = IXLAVO.Util.TS.Translate("Auto Group Maps");
            this.btnGroupMap.Id = 7;
            this.btnGroupMap.ImageOptions.Image = ImageResources.DBEdit_Window_16x16;
            this.btnGroupMap.Name = "btnGroupMap";
            this.btnGroupMap.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnGroupMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGroupMap_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.m_mainBarManager;
            this.barDockControlTop.Size = new System.Drawing.Size(461, 28);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 459);
            this.barDockControlBottom.Manager = this.m_mainBarManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(461, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 28);
            this.barDockControlLeft.Manager = this.m_mainBarManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 431);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(461, 28);
            this.barDockControlRight.Manager = this.m_mainBarManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 431);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Caption = IXLAVO.Util.TS.Translate("Move Element Down");
            this.btnMoveDown.Id = 0;
            this.btnMoveDown.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveElementDown.ImageOptions.Image")));
            this.btnMoveDown.Name = "btnMoveElementDown";
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Caption = IXLAVO.Util.TS.Translate("Move Element Up");
            this.btnMoveUp.Id = 1;
            this.btnMoveUp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveElementUp.ImageOptions.Image")));
            this.btnMoveUp.Name = "btnMoveElementUp";
            // 
            // btnDeleteElement
            // 
            this.btnDeleteElement.Caption = IXLAVO.Util.TS.Translate("Delete Element");
            this.btnDeleteElement.Id = 2;
            this.btnDeleteElement.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteElement.ImageOptions.Image")));
            this.btnDeleteElement.Name = "btnDeleteElement";
            // 
            // btnClearSelection
            // 
            this.btnClearSelection.Caption = IXLAVO.Util.TS.Translate("Clear Selection");
            this.btnClearSelection.Id = 3;
            this.btnClearSelection.Name = "btnClearSelection";
            // 
            // btnElementProperties
            // 
            this.btnElementProperties.Caption = IXLAVO.Util.TS.Translate("Properties");
            this.btnElementProperties.Id = 4;
            this.btnElementProperties.Name = "btnElementProperties";
            // 
            // m_bindingSourceGroups
            // 
            this.m_bindingSourceGroups.DataSource = typeof(App.Schematics.MapListControl.MapNodeDetails);
            // 
            // m_treeList
            // 
            this.m_treeList.AllowDrop = true;
            this.m_treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colMinZ,
            this.colMapUnlocked});
            this.m_treeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_treeList.DataSource = this.m_bindingSourceGroups;
            this.m_treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeList.Location = new System.Drawing.Point(0, 0);
            this.m_treeList.Name = "m_treeList";
            this.m_treeList.MenuManager = this.m_mainBarManager;
            this.m_treeList.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this.m_treeList.OptionsFilter.ExpandNodesOnFiltering = true;
            this.m_treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_treeList.OptionsSelection.KeepSelectedOnClick = false;
            this.m_treeList.OptionsSelection.MultiSelect = true;
            this.m_treeList.OptionsView.ShowAutoFilterRow = true;
            this.m_treeList.ParentFieldName = "ParentName";
            this.m_treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkEditMapLocked,
            this.btnEditGroupName});
            this.m_treeList.RootValue = "";
            this.m_treeList.Size = new System.Drawing.Size(461, 348);
            this.m_treeList.TabIndex = 9;
            this.m_treeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.m_treeList_CustomNodeCellEdit);
            this.m_treeList.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.m_treeList_BeforeDragNode);
            this.m_treeList.SelectionChanged += new System.EventHandler(this.m_treeList_SelectionChanged);
            this.m_treeList.BeforeDropNode += new DevExpress.XtraTreeList.BeforeDropNodeEventHandler(this.m_treeList_BeforeDropNode);
            this.m_treeList.AfterDropNode += new DevExpress.XtraTreeList.AfterDropNodeEventHandler(this.m_treeList_AfterDropNode);
            this.m_treeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.m_treeList_CellValueChanged);
            this.m_treeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.m_treeList_ShowingEditor);
            this.m_treeList.DoubleClick += new System.EventHandler(this.m_treeList_DoubleClick);
            // 
            // colName
            // 
            this.colName.Caption = IXLAVO.Util.TS.Translate("Name");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 320;
            // 
            // colMinZ
            // 
            this.colMinZ.Caption = IXLAVO.Util.TS.Translate("Z");
            this.colMinZ.FieldName = "MinZ";
            this.colMinZ.Name = "colMinZ";
            this.colMinZ.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.colMinZ.Visible = true;
            this.colMinZ.VisibleIndex = 1;
            this.colMinZ.Width = 73;
            // 
            // colMapUnlocked
            // 
            this.colMapUnlocked.Caption = IXLAVO.Util.TS.Translate(" ");
            this.colMapUnlocked.ColumnEdit = this.chkEditMapLocked;
            this.colMapUnlocked.FieldName = "MapUnlocked";
            this.colMapUnlocked.Name = "colMapUnlocked";
            this.colMapUnlocked.Visible = true;
            this.colMapUnlocked.VisibleIndex = 2;
            this.colMapUnlocked.Width = 40;
            // 
            // chkEditMapLocked
            // 
            this.chkEditMapLocked.AutoHeight = false;
            this.chkEditMapLocked.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkEditMapLocked.ImageOptions.ImageChecked = ImageResources.DBEdit_Unlock_16x16;
            this.chkEditMapLocked.ImageOptions.ImageUnchecked = ImageResources.DBEdit_Lock_16x16;
            this.chkEditMapLocked.Name = "chkEditMapLocked";
            this.chkEditMapLocked.CheckedChanged += new System.EventHandler(this.chkEditMapLocked_CheckedChanged);
            // 
            // btnEditGroupName
            // 
            this.btnEditGroupName.AutoHeight = false;
            this.btnEditGroupName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnEditGroupName.Name = "btnEditGroupName";
            this.btnEditGroupName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnEditGroupName_ButtonClick);
            // 
            // m_helpTextBox
            // 
            this.m_helpTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_helpTextBox.Location = new System.Drawing.Point(0, 0);
            this.m_helpTextBox.Multiline = true;
            this.m_helpTextBox.Name = "m_helpTextBox";
            this.m_helpTextBox.ReadOnly = true;
            this.m_helpTextBox.Size = new System.Drawing.Size(461, 79);
            this.m_helpTextBox.TabIndex = 14;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 28);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_treeList);
            this.splitContainer1.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_helpTextBox);
            this.splitContainer1.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer1.Size = new System.Drawing.Size(461, 431);
            this.splitContainer1.SplitterDistance = 348;
            this.splitContainer1.TabIndex = 15;
            // 
            // MapListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctlMapList";
            this.Size = new System.Drawing.Size(461, 459);
            ((System.ComponentModel.ISupportInitialize)(this.m_mainBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditMapLocked)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditGroupName)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private DevExpress.XtraBars.BarManager m_mainBarManager;
        private DevExpress.XtraBars.Bar barToolbar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnMoveDown;
        private DevExpress.XtraBars.BarButtonItem btnMoveUp;
        private DevExpress.XtraBars.BarButtonItem btnDeleteElement;
        private DevExpress.XtraBars.BarButtonItem btnClearSelection;
        private System.Windows.Forms.BindingSource m_bindingSourceGroups;
        private DevExpress.XtraBars.BarButtonItem btnElementProperties;
        private DevExpress.XtraTreeList.TreeList m_treeList;
        private DevExpress.XtraBars.BarButtonItem btnAddMap;
        private DevExpress.XtraBars.BarButtonItem btnRemove;
        private DevExpress.XtraBars.BarButtonItem btnGroupMap;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMinZ;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMapUnlocked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkEditMapLocked;
        private DevExpress.XtraBars.BarSubItem btnAddGroup;
        private DevExpress.XtraBars.BarButtonItem btnAddBuilding;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnEditGroupName;
        private System.Windows.Forms.TextBox m_helpTextBox;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
