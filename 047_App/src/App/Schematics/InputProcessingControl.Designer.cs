using IXLAVO.Integriti.DbObjects;
using System.ComponentModel;
namespace App.Schematics
{
    partial class InputProcessingControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource cm_refInputAreaBindingSource;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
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
            this.cm_refInputAreaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_editEntityLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInputAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInput = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProcessGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTrash = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemHyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.m_grid = new DevExpress.XtraGrid.GridControl();
            this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_tools = new DevExpress.XtraBars.Bar();
            this.btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemove = new DevExpress.XtraBars.BarButtonItem();
            this.btnChangeProcessGroup = new DevExpress.XtraBars.BarButtonItem();
            this.lblInputCount = new DevExpress.XtraBars.BarStaticItem();
            this.push = new DevExpress.XtraBars.BarButtonItem();
            this.pull = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.btnAssignSystemInputs = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.clearSorting = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.cm_refInputAreaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cm_refInputAreaBindingSource
            // 
            this.cm_refInputAreaBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.RefInputArea);
            // 
            // m_editEntityLink
            // 
            this.m_editEntityLink.AutoHeight = false;
            this.m_editEntityLink.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editEntityLink.Name = "m_editEntityLink";
            this.m_editEntityLink.ReadOnly = false;
            this.m_editEntityLink.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnCustomCellLinkClick);
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInputAddress,
            this.colInput,
            this.colProcessGroup,
            this.colTrash});
            this.m_gridView.DetailHeight = 430;
            this.m_gridView.FixedLineWidth = 3;
            this.m_gridView.GridControl = this.m_grid;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridView.OptionsCustomization.AllowGroup = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsView.ShowAutoFilterRow = true;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.m_gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.OnCellValueChanged);
            this.m_gridView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
            this.m_gridView.RowCountChanged += new System.EventHandler(this.OnRowCountChanged);
            this.m_gridView.Layout += new System.EventHandler(this.m_gridView_Layout);
            // 
            // colInputAddress
            // 
            this.colInputAddress.Caption = IXLAVO.Util.TS.Translate("Address");
            this.colInputAddress.FieldName = "Input.Address";
            this.colInputAddress.MinWidth = 27;
            this.colInputAddress.Name = "colInputAddress";
            this.colInputAddress.OptionsColumn.AllowEdit = false;
            this.colInputAddress.OptionsColumn.AllowFocus = false;
            this.colInputAddress.Visible = true;
            this.colInputAddress.VisibleIndex = 0;
            this.colInputAddress.Width = 100;
            // 
            // colInput
            // 
            this.colInput.ColumnEdit = this.m_editEntityLink;
            this.colInput.FieldName = "Input";
            this.colInput.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colInput.MinWidth = 27;
            this.colInput.Name = "colInput";
            this.colInput.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colInput.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colInput.Visible = true;
            this.colInput.VisibleIndex = 1;
            this.colInput.Width = 339;
            // 
            // colProcessGroup
            // 
            this.colProcessGroup.ColumnEdit = this.m_editEntityLink;
            this.colProcessGroup.FieldName = "ProcessGroup";
            this.colProcessGroup.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colProcessGroup.MinWidth = 27;
            this.colProcessGroup.Name = "colProcessGroup";
            this.colProcessGroup.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colProcessGroup.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colProcessGroup.Visible = true;
            this.colProcessGroup.VisibleIndex = 2;
            this.colProcessGroup.Width = 390;
            // 
            // colTrash
            // 
            this.colTrash.ColumnEdit = this.repositoryItemHyperLinkEdit1;
            this.colTrash.MinWidth = 27;
            this.colTrash.Name = "colTrash";
            this.colTrash.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colTrash.Visible = true;
            this.colTrash.VisibleIndex = 3;
            this.colTrash.Width = 38;
            // 
            // repositoryItemHyperLinkEdit1
            // 
            this.repositoryItemHyperLinkEdit1.AutoHeight = false;
            this.repositoryItemHyperLinkEdit1.Image = ImageResources.DBEdit_Trashcan_16x16;
            this.repositoryItemHyperLinkEdit1.ImageAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemHyperLinkEdit1.Name = "m_editRemoveItem";
            this.repositoryItemHyperLinkEdit1.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.OnLinkClick);
            // 
            // m_grid
            // 
            this.m_grid.DataSource = this.cm_refInputAreaBindingSource;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.m_grid.Location = new System.Drawing.Point(0, 30);
            this.m_grid.MainView = this.m_gridView;
            this.m_grid.Margin = new System.Windows.Forms.Padding(4);
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editEntityLink,
            this.repositoryItemHyperLinkEdit1});
            this.m_grid.Size = new System.Drawing.Size(834, 313);
            this.m_grid.TabIndex = 1;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_barManager
            // 
            this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_tools});
            this.m_barManager.DockControls.Add(this.barDockControl1);
            this.m_barManager.DockControls.Add(this.barDockControl2);
            this.m_barManager.DockControls.Add(this.barDockControl3);
            this.m_barManager.DockControls.Add(this.barDockControl4);
            this.m_barManager.Form = this;
            this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAdd,
            this.btnRemove,
            this.btnChangeProcessGroup,
            this.lblInputCount,
            this.push,
            this.pull,
            this.clearSorting});
            this.m_barManager.MaxItemId = 9;
            this.m_barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            // 
            // m_tools
            // 
            this.m_tools.BarName = "Tools";
            this.m_tools.DockCol = 0;
            this.m_tools.DockRow = 0;
            this.m_tools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_tools.FloatLocation = new System.Drawing.Point(78, 135);
            this.m_tools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnChangeProcessGroup),
            new DevExpress.XtraBars.LinkPersistInfo(this.lblInputCount),
            new DevExpress.XtraBars.LinkPersistInfo(this.clearSorting),
            new DevExpress.XtraBars.LinkPersistInfo(this.push),
            new DevExpress.XtraBars.LinkPersistInfo(this.pull)});
            this.m_tools.OptionsBar.AllowQuickCustomization = false;
            this.m_tools.OptionsBar.DrawDragBorder = false;
            this.m_tools.OptionsBar.UseWholeRow = true;
            this.m_tools.Text = IXLAVO.Util.TS.Translate("Tools");
            // 
            // btnAdd
            // 
            this.btnAdd.Caption = IXLAVO.Util.TS.Translate("Add");
            this.btnAdd.Id = 0;
            this.btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAdd_ItemClick);
            // 
            // btnRemove
            // 
            this.btnRemove.Caption = IXLAVO.Util.TS.Translate("Remove");
            this.btnRemove.Id = 1;
            this.btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemove.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemove_ItemClick);
            // 
            // btnChangeProcessGroup
            // 
            this.btnChangeProcessGroup.Caption = IXLAVO.Util.TS.Translate("Change Process Group");
            this.btnChangeProcessGroup.Id = 2;
            this.btnChangeProcessGroup.ImageOptions.Image = ImageResources.DBEdit_Generic_16x16;
            this.btnChangeProcessGroup.Name = "btnChangeProcessGroup";
            this.btnChangeProcessGroup.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnChangeProcessGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnChangeProcessGroup_ItemClick);
            // 
            // lblInputCount
            // 
            this.lblInputCount.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.lblInputCount.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblInputCount.Caption = IXLAVO.Util.TS.Translate("<Input Count>");
            this.lblInputCount.Id = 3;
            this.lblInputCount.Name = "lblInputCount";
            // 
            // push
            // 
            this.push.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.push.Caption = IXLAVO.Util.TS.Translate("Move Up");
            this.push.Id = 5;
            this.push.ImageOptions.SvgImage = ImageResources.Icon_MoveUp;
            this.push.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.push.Name = "btnMoveUp";
            this.push.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMoveUp_ItemClick);
            // 
            // pull
            // 
            this.pull.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.pull.Caption = IXLAVO.Util.TS.Translate("Move Down");
            this.pull.Id = 6;
            this.pull.ImageOptions.SvgImage = ImageResources.Icon_MoveDown;
            this.pull.Name = "btnMoveDown";
            this.pull.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMoveDown_ItemClick);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Manager = this.m_barManager;
            this.barDockControl1.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl1.Size = new System.Drawing.Size(834, 30);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 386);
            this.barDockControl2.Manager = this.m_barManager;
            this.barDockControl2.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl2.Size = new System.Drawing.Size(834, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 30);
            this.barDockControl3.Manager = this.m_barManager;
            this.barDockControl3.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl3.Size = new System.Drawing.Size(0, 356);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(834, 30);
            this.barDockControl4.Manager = this.m_barManager;
            this.barDockControl4.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl4.Size = new System.Drawing.Size(0, 356);
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Default", "Default", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Address", "Address", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Input", "Input", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Process Group", "ProcessGroup", -1)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // btnAssignSystemInputs
            // 
            this.btnAssignSystemInputs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAssignSystemInputs.Location = new System.Drawing.Point(590, 6);
            this.btnAssignSystemInputs.Margin = new System.Windows.Forms.Padding(4);
            this.btnAssignSystemInputs.Name = "btnAssignSsytemInputs";
            this.btnAssignSystemInputs.Size = new System.Drawing.Size(236, 28);
            this.btnAssignSystemInputs.TabIndex = 6;
            this.btnAssignSystemInputs.Text = IXLAVO.Util.TS.Translate("Assign System Inputs");
            this.btnAssignSystemInputs.Click += new System.EventHandler(this.btnAssignSystemInputs_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnAssignSystemInputs);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 343);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(834, 43);
            this.panelControl1.TabIndex = 11;
            // 
            // clearSorting
            // 
            this.clearSorting.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.clearSorting.Caption = IXLAVO.Util.TS.Translate("Clear Sorting");
            this.clearSorting.Id = 8;
            this.clearSorting.ImageOptions.SvgImage = ImageResources.FilterDisable;
            this.clearSorting.Name = "btnClearSorting";
            this.clearSorting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClearSorting_ItemClick);
            // 
            // InputProcessingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlInputProcessing";
            this.Size = new System.Drawing.Size(834, 386);
            ((System.ComponentModel.ISupportInitialize)(this.cm_refInputAreaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colInput;
        private DevExpress.XtraGrid.Columns.GridColumn colProcessGroup;
        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraBars.BarManager m_barManager;
        private DevExpress.XtraBars.Bar m_tools;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraBars.BarButtonItem btnRemove;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colTrash;
        private DevExpress.XtraBars.BarButtonItem btnChangeProcessGroup;
        private DevExpress.XtraBars.BarStaticItem lblInputCount;
        private DevExpress.XtraGrid.Columns.GridColumn colInputAddress;
        private DevExpress.XtraEditors.SimpleButton btnAssignSystemInputs;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarButtonItem push;
        private DevExpress.XtraBars.BarButtonItem pull;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraBars.BarButtonItem clearSorting;
    }
}
