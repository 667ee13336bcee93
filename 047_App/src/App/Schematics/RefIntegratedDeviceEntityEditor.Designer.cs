namespace App.Schematics
{
    partial class RefIntegratedDeviceEntityEditor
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
            this.m_entityBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_editEntityLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAssociation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colController = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntityNotes = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.colPtzId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAssociationSource = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_grid = new DevExpress.XtraGrid.GridControl();
            this.m_editRemoveItem = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.m_barMan = new DevExpress.XtraBars.BarManager(this.components);
            this.barTools = new DevExpress.XtraBars.Bar();
            this.btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.btnAssociateDevice = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemove = new DevExpress.XtraBars.BarButtonItem();
            this.btnMoveUp = new DevExpress.XtraBars.BarButtonItem();
            this.btnMoveDown = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_entityBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barMan)).BeginInit();
            this.SuspendLayout();
            // 
            // m_entityBindingSource
            // 
            this.m_entityBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.RefCCTVCameraEntity);
            // 
            // m_editEntityLink
            // 
            this.m_editEntityLink.AutoHeight = false;
            this.m_editEntityLink.Name = "m_editEntityLink";
            this.m_editEntityLink.ReadOnly = false;
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAssociation,
            this.colController,
            this.colAddress,
            this.colNotes,
            this.colPtzId,
            this.colAssociationSource});
            this.m_gridView.DetailHeight = 608;
            this.m_gridView.GridControl = this.m_grid;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridView.OptionsCustomization.AllowGroup = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsView.ShowAutoFilterRow = true;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_gridView_SelectionChanged);
            this.m_gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.m_gridView_CellValueChanged);
            // 
            // colAssociation
            // 
            this.colAssociation.Caption = global::IXLAVO.Util.TS.Translate("Association");
            this.colAssociation.ColumnEdit = this.m_editEntityLink;
            this.colAssociation.FieldName = "Association";
            this.colAssociation.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colAssociation.MinWidth = 43;
            this.colAssociation.Name = "colAssociation";
            this.colAssociation.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colAssociation.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colAssociation.Visible = true;
            this.colAssociation.VisibleIndex = 0;
            this.colAssociation.Width = 410;
            // 
            // colController
            // 
            this.colController.Caption = global::IXLAVO.Util.TS.Translate("Controller");
            this.colController.FieldName = "Entity.Controller";
            this.colController.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colController.MinWidth = 43;
            this.colController.Name = "colController";
            this.colController.OptionsColumn.AllowEdit = false;
            this.colController.Visible = true;
            this.colController.VisibleIndex = 1;
            this.colController.Width = 203;
            // 
            // colAddress
            // 
            this.colAddress.Caption = global::IXLAVO.Util.TS.Translate("Address");
            this.colAddress.FieldName = "Entity.Address";
            this.colAddress.MinWidth = 43;
            this.colAddress.Name = "colAddress";
            this.colAddress.OptionsColumn.AllowEdit = false;
            this.colAddress.Visible = true;
            this.colAddress.VisibleIndex = 2;
            this.colAddress.Width = 128;
            // 
            // colNotes
            // 
            this.colNotes.Caption = global::IXLAVO.Util.TS.Translate("Notes");
            this.colNotes.ColumnEdit = this.m_editEntityNotes;
            this.colNotes.FieldName = "Entity.Notes";
            this.colNotes.MinWidth = 43;
            this.colNotes.Name = "colNotes";
            this.colNotes.OptionsColumn.AllowEdit = false;
            this.colNotes.Visible = true;
            this.colNotes.VisibleIndex = 3;
            this.colNotes.Width = 272;
            // 
            // m_editEntityNotes
            // 
            this.m_editEntityNotes.Name = "m_editEntityNotes";
            // 
            // colPtzId
            // 
            this.colPtzId.FieldName = "PtzId";
            this.colPtzId.MinWidth = 53;
            this.colPtzId.Name = "colPtzId";
            this.colPtzId.Visible = true;
            this.colPtzId.VisibleIndex = 4;
            this.colPtzId.Width = 148;
            // 
            // colAssociationSource
            // 
            this.colAssociationSource.FieldName = "AssociationSource";
            this.colAssociationSource.MinWidth = 53;
            this.colAssociationSource.Name = "colAssociationSource";
            this.colAssociationSource.Visible = true;
            this.colAssociationSource.VisibleIndex = 5;
            this.colAssociationSource.Width = 338;
            // 
            // m_grid
            // 
            this.m_grid.DataSource = this.m_entityBindingSource;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.m_grid.Location = new System.Drawing.Point(0, 56);
            this.m_grid.MainView = this.m_gridView;
            this.m_grid.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editEntityLink,
            this.m_editRemoveItem,
            this.m_editEntityNotes});
            this.m_grid.Size = new System.Drawing.Size(1565, 743);
            this.m_grid.TabIndex = 1;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_editRemoveItem
            // 
            this.m_editRemoveItem.AutoHeight = false;
            this.m_editRemoveItem.Image = global::App.Schematics.ImageResources.DBEdit_Trashcan_16x16;
            this.m_editRemoveItem.ImageAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_editRemoveItem.Name = "m_editRemoveItem";
            this.m_editRemoveItem.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.repositoryItemHyperLinkEdit1_OpenLink);
            // 
            // m_barMan
            // 
            this.m_barMan.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTools});
            this.m_barMan.DockControls.Add(this.barDockControlTop);
            this.m_barMan.DockControls.Add(this.barDockControlBottom);
            this.m_barMan.DockControls.Add(this.barDockControlLeft);
            this.m_barMan.DockControls.Add(this.barDockControlRight);
            this.m_barMan.Form = this;
            this.m_barMan.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAdd,
            this.btnRemove,
            this.btnMoveUp,
            this.btnMoveDown,
            this.btnAssociateDevice});
            this.m_barMan.MaxItemId = 10;
            // 
            // barTools
            // 
            this.barTools.BarName = "Tools";
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 0;
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.FloatLocation = new System.Drawing.Point(78, 135);
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAssociateDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMoveUp),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMoveDown)});
            this.barTools.OptionsBar.AllowQuickCustomization = false;
            this.barTools.OptionsBar.DrawDragBorder = false;
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = global::IXLAVO.Util.TS.Translate("Tools");
            // 
            // btnAdd
            // 
            this.btnAdd.Caption = global::IXLAVO.Util.TS.Translate("Associate Entity");
            this.btnAdd.Id = 0;
            this.btnAdd.ImageOptions.SvgImage = global::App.Schematics.ImageResources.Icon_Plus;
            this.btnAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAdd_ItemClick);
            // 
            // btnAssociateDevice
            // 
            this.btnAssociateDevice.Caption = global::IXLAVO.Util.TS.Translate("Associate Camera");
            this.btnAssociateDevice.Id = 9;
            this.btnAssociateDevice.ImageOptions.SvgImage = global::App.Schematics.ImageResources.Icon_Plus;
            this.btnAssociateDevice.Name = "btnAssociateDevice";
            this.btnAssociateDevice.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAssociateDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAssociateDevice_ItemClick);
            // 
            // btnRemove
            // 
            this.btnRemove.Caption = global::IXLAVO.Util.TS.Translate("Remove");
            this.btnRemove.Id = 1;
            this.btnRemove.ImageOptions.SvgImage = global::App.Schematics.ImageResources.Icon_Minus;
            this.btnRemove.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemove_ItemClick);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnMoveUp.Caption = global::IXLAVO.Util.TS.Translate("Move Up");
            this.btnMoveUp.Id = 7;
            this.btnMoveUp.ImageOptions.SvgImage = global::App.Schematics.ImageResources.Icon_MoveUp;
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMoveUp_ItemClick);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnMoveDown.Caption = global::IXLAVO.Util.TS.Translate("Move Down");
            this.btnMoveDown.Id = 8;
            this.btnMoveDown.ImageOptions.SvgImage = global::App.Schematics.ImageResources.Icon_MoveDown;
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMoveDown_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.m_barMan;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.barDockControlTop.Size = new System.Drawing.Size(1565, 56);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 799);
            this.barDockControlBottom.Manager = this.m_barMan;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.barDockControlBottom.Size = new System.Drawing.Size(1565, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 56);
            this.barDockControlLeft.Manager = this.m_barMan;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 743);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1565, 56);
            this.barDockControlRight.Manager = this.m_barMan;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 743);
            // 
            // ctlEditRefIntegratedDeviceEntity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(15F, 33F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this.Name = "ctlEditRefIntegratedDeviceEntity";
            this.Size = new System.Drawing.Size(1565, 799);
            ((System.ComponentModel.ISupportInitialize)(this.m_entityBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barMan)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource m_entityBindingSource;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraBars.BarManager m_barMan;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraBars.BarButtonItem btnRemove;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit m_editRemoveItem;
        private DevExpress.XtraBars.BarButtonItem btnMoveUp;
        private DevExpress.XtraBars.BarButtonItem btnMoveDown;
        private DevExpress.XtraGrid.Columns.GridColumn colAssociation;
        private DevExpress.XtraGrid.Columns.GridColumn colController;
        private DevExpress.XtraGrid.Columns.GridColumn colAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;
        private DevExpress.XtraGrid.Columns.GridColumn colPtzId;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit m_editEntityNotes;
        private DevExpress.XtraGrid.Columns.GridColumn colAssociationSource;
        private DevExpress.XtraBars.BarButtonItem btnAssociateDevice;

    }
}
