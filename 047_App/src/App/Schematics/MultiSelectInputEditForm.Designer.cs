using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Util;

namespace App.Schematics
{
    partial class MultiSelectInputEditForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager m_barManager;
        private DevExpress.XtraBars.Bar m_barTools;
        private DevExpress.XtraBars.BarButtonItem m_btnAdd;
        private DevExpress.XtraBars.BarButtonItem m_btnRemove;
        private DevExpress.XtraBars.BarButtonItem m_btnChangeProcessGroup;
        private DevExpress.XtraBars.BarStaticItem m_lblInputCount;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colInput;
        private RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private DevExpress.XtraGrid.Columns.GridColumn colProcessGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colTrash;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit m_editRemoveItem;
        private System.Windows.Forms.BindingSource m_gridBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colCount;
        private DevExpress.XtraBars.Bar m_barSave;
        private DevExpress.XtraBars.BarButtonItem m_btnSave;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_barTools = new DevExpress.XtraBars.Bar();
            this.m_btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnRemove = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnChangeProcessGroup = new DevExpress.XtraBars.BarButtonItem();
            this.m_lblInputCount = new DevExpress.XtraBars.BarStaticItem();
            this.m_barSave = new DevExpress.XtraBars.Bar();
            this.m_btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_grid = new DevExpress.XtraGrid.GridControl();
            this.m_gridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInput = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntityLink = new RepositoryItemIRHyperlinkEdit();
            this.colProcessGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTrash = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editRemoveItem = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.colCount = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).BeginInit();
            this.SuspendLayout();
            // 
            // m_barManager
            // 
            this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_barTools,
            this.m_barSave});
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
            this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_btnAdd,
            this.m_btnRemove,
            this.m_btnChangeProcessGroup,
            this.m_lblInputCount,
            this.m_btnSave});
            this.m_barManager.MaxItemId = 6;
            // 
            // m_barTools
            // 
            this.m_barTools.BarName = "Tools";
            this.m_barTools.DockCol = 0;
            this.m_barTools.DockRow = 1;
            this.m_barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_barTools.FloatLocation = new System.Drawing.Point(78, 135);
            this.m_barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnChangeProcessGroup),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_lblInputCount)});
            this.m_barTools.OptionsBar.AllowQuickCustomization = false;
            this.m_barTools.OptionsBar.DrawDragBorder = false;
            this.m_barTools.OptionsBar.UseWholeRow = true;
            this.m_barTools.Text = TS.Translate("Tools");
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Caption = TS.Translate("Add");
            this.m_btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.m_btnAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.m_btnAdd.Id = 0;
            this.m_btnAdd.Name = "btnAdd";
            this.m_btnAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.m_btnAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_btnAdd_ItemClick);
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Caption = TS.Translate("Remove");
            this.m_btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.m_btnRemove.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.m_btnRemove.Id = 1;
            this.m_btnRemove.Name = "btnRemove";
            this.m_btnRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.m_btnRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_btnRemove_ItemClick);
            // 
            // m_btnChangeProcessGroup
            // 
            this.m_btnChangeProcessGroup.Caption = TS.Translate("Change Process Group");
            this.m_btnChangeProcessGroup.Glyph = ImageResources.DBEdit_Generic_16x16;
            this.m_btnChangeProcessGroup.Id = 2;
            this.m_btnChangeProcessGroup.Name = "btnChangeProcessGroup";
            this.m_btnChangeProcessGroup.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.m_btnChangeProcessGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_btnChangeProcessGroup_ItemClick);
            // 
            // m_lblInputCount
            // 
            this.m_lblInputCount.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.m_lblInputCount.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_lblInputCount.Caption = TS.Translate("<Input Count>");
            this.m_lblInputCount.Id = 3;
            this.m_lblInputCount.Name = "lblInputCount";
            this.m_lblInputCount.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // m_barSave
            // 
            this.m_barSave.BarName = "Custom 3";
            this.m_barSave.DockCol = 0;
            this.m_barSave.DockRow = 0;
            this.m_barSave.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_barSave.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnSave)});
            this.m_barSave.OptionsBar.AllowQuickCustomization = false;
            this.m_barSave.OptionsBar.DrawDragBorder = false;
            this.m_barSave.OptionsBar.UseWholeRow = true;
            this.m_barSave.Text = TS.Translate("Custom 3");
            // 
            // m_btnSave
            // 
            this.m_btnSave.Caption = TS.Translate("Save Changes");
            this.m_btnSave.ImageOptions.SvgImage = ImageResources.Icon_Save;
            this.m_btnSave.Id = 5;
            this.m_btnSave.Name = "btnSave";
            this.m_btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_btnSave_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(783, 62);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 483);
            this.barDockControlBottom.Size = new System.Drawing.Size(783, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 62);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 421);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(783, 62);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 421);
            // 
            // m_grid
            // 
            this.m_grid.DataSource = this.m_gridBindingSource;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grid.Location = new System.Drawing.Point(0, 62);
            this.m_grid.MainView = this.m_gridView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editEntityLink,
            this.m_editRemoveItem});
            this.m_grid.Size = new System.Drawing.Size(783, 421);
            this.m_grid.TabIndex = 4;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInput,
            this.colProcessGroup,
            this.colTrash,
            this.colCount});
            this.m_gridView.GridControl = this.m_grid;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridView.OptionsCustomization.AllowGroup = false;
            this.m_gridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsView.ShowAutoFilterRow = true;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_gridView_SelectionChanged);
            this.m_gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.m_gridView_CellValueChanged);
            this.m_gridView.RowCountChanged += new System.EventHandler(this.m_gridView_RowCountChanged);
            // 
            // colInput
            // 
            this.colInput.ColumnEdit = this.m_editEntityLink;
            this.colInput.FieldName = "Input";
            this.colInput.Name = "colInput";
            this.colInput.Visible = true;
            this.colInput.VisibleIndex = 1;
            this.colInput.Width = 254;
            // 
            // m_editEntityLink
            // 
            this.m_editEntityLink.AutoHeight = false;
            this.m_editEntityLink.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editEntityLink.Name = "m_editEntityLink";
            this.m_editEntityLink.ReadOnly = false;
            this.m_editEntityLink.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_editEntityLink_ButtonPressed);
            // 
            // colProcessGroup
            // 
            this.colProcessGroup.ColumnEdit = this.m_editEntityLink;
            this.colProcessGroup.FieldName = "ProcessGroup";
            this.colProcessGroup.Name = "colProcessGroup";
            this.colProcessGroup.Visible = true;
            this.colProcessGroup.VisibleIndex = 2;
            this.colProcessGroup.Width = 293;
            // 
            // colTrash
            // 
            this.colTrash.ColumnEdit = this.m_editRemoveItem;
            this.colTrash.Name = "colTrash";
            this.colTrash.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colTrash.Visible = true;
            this.colTrash.VisibleIndex = 3;
            this.colTrash.Width = 29;
            // 
            // m_editRemoveItem
            // 
            this.m_editRemoveItem.AutoHeight = false;
            this.m_editRemoveItem.Image = ImageResources.DBEdit_Trashcan_16x16;
            this.m_editRemoveItem.ImageAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_editRemoveItem.Name = "m_editRemoveItem";
            this.m_editRemoveItem.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.m_editRemoveItem_OpenLink);
            // 
            // colCount
            // 
            this.colCount.Caption = TS.Translate("Count");
            this.colCount.FieldName = "Count";
            this.colCount.Name = "colCount";
            this.colCount.OptionsColumn.AllowEdit = false;
            this.colCount.OptionsColumn.ReadOnly = true;
            this.colCount.ToolTip = "The number of selected Areas that have this input ";
            this.colCount.Visible = true;
            this.colCount.VisibleIndex = 0;
            // 
            // MultiSelectInputEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(783, 483);
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "frmMultiSelectInputEdit";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("frmMultiSelectInputEdit");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMultiSelectInputEdit_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
