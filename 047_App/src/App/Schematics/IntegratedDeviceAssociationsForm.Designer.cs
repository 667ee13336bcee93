using IXLAVO.Util;

namespace App.Schematics
{
    partial class IntegratedDeviceAssociationsForm
    {
        private System.ComponentModel.IContainer components = null;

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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridViewEntityAssociations = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEntity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemIRHyperLinkEditEntity = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colPtzId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChangeType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUpdate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemEditUpdate = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewAssociations = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDevice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHasChanges = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUpdateDevice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.entityAssociationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnSaveAssociations = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemGrid = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSaveAssociations = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewEntityAssociations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemIRHyperLinkEditEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemEditUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAssociations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityAssociationsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveAssociations)).BeginInit();
            this.SuspendLayout();
            // 
            // gridViewEntityAssociations
            // 
            this.gridViewEntityAssociations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntity,
            this.colPtzId,
            this.colChangeType,
            this.colUpdate});
            this.gridViewEntityAssociations.GridControl = this.gridControl1;
            this.gridViewEntityAssociations.Name = "gridViewEntityAssociations";
            this.gridViewEntityAssociations.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewEntityAssociations.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewEntityAssociations.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewEntityAssociations.OptionsView.ShowGroupPanel = false;
            this.gridViewEntityAssociations.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewGroupAssociations_RowStyle);
            this.gridViewEntityAssociations.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewEntityAssociations_CustomRowCellEdit);
            // 
            // colEntity
            // 
            this.colEntity.ColumnEdit = this.repositoryItemIRHyperLinkEditEntity;
            this.colEntity.FieldName = "Entity";
            this.colEntity.MinWidth = 25;
            this.colEntity.Name = "colEntity";
            this.colEntity.SortIndex = 0;
            this.colEntity.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            this.colEntity.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colEntity.Visible = true;
            this.colEntity.VisibleIndex = 0;
            this.colEntity.Width = 94;
            // 
            // repositoryItemIRHyperLinkEditEntity
            // 
            this.repositoryItemIRHyperLinkEditEntity.AutoHeight = false;
            this.repositoryItemIRHyperLinkEditEntity.Name = "repositoryItemIRHyperLinkEditEntity";
            this.repositoryItemIRHyperLinkEditEntity.ReadOnly = false;
            // 
            // colPtzId
            // 
            this.colPtzId.FieldName = "PtzId";
            this.colPtzId.MinWidth = 25;
            this.colPtzId.Name = "colPtzId";
            this.colPtzId.OptionsColumn.AllowEdit = false;
            this.colPtzId.Visible = true;
            this.colPtzId.VisibleIndex = 1;
            this.colPtzId.Width = 94;
            // 
            // colChangeType
            // 
            this.colChangeType.FieldName = "ChangeType";
            this.colChangeType.MinWidth = 25;
            this.colChangeType.Name = "colChangeType";
            this.colChangeType.OptionsColumn.AllowEdit = false;
            this.colChangeType.Visible = true;
            this.colChangeType.VisibleIndex = 2;
            this.colChangeType.Width = 94;
            // 
            // colUpdate
            // 
            this.colUpdate.ColumnEdit = this.repositoryItemEditUpdate;
            this.colUpdate.FieldName = "Update";
            this.colUpdate.MinWidth = 25;
            this.colUpdate.Name = "colUpdate";
            this.colUpdate.Visible = true;
            this.colUpdate.VisibleIndex = 3;
            this.colUpdate.Width = 94;
            // 
            // repositoryItemEditUpdate
            // 
            this.repositoryItemEditUpdate.AutoHeight = false;
            this.repositoryItemEditUpdate.Name = "repositoryItemEditUpdate";
            this.repositoryItemEditUpdate.EditValueChanged += new System.EventHandler(this.colUpdate_EditValueChanged);
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.bindingSource1;
            gridLevelNode1.LevelTemplate = this.gridViewEntityAssociations;
            gridLevelNode1.RelationName = "EntityAssociations";
            this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl1.Location = new System.Drawing.Point(2, 2);
            this.gridControl1.MainView = this.gridViewAssociations;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemIRHyperLinkEditEntity,
            this.repositoryItemEditUpdate});
            this.gridControl1.Size = new System.Drawing.Size(727, 611);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAssociations,
            this.gridViewEntityAssociations});
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(PtzAssociationBuilder.DeviceAssociationSet);
            // 
            // gridViewAssociations
            // 
            this.gridViewAssociations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDevice,
            this.colUpdateDevice,
            this.colHasChanges});
            this.gridViewAssociations.GridControl = this.gridControl1;
            this.gridViewAssociations.Name = "gridViewAssociations";
            this.gridViewAssociations.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewAssociations.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewAssociations.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewAssociations.OptionsView.ShowGroupPanel = false;
            this.gridViewAssociations.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewEntityAssociations_RowStyle);
            // 
            // colDevice
            // 
            this.colDevice.ColumnEdit = this.repositoryItemIRHyperLinkEditEntity;
            this.colDevice.FieldName = "Device";
            this.colDevice.MinWidth = 25;
            this.colDevice.Name = "colDevice";
            this.colDevice.SortIndex = 1;
            this.colDevice.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            this.colDevice.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colDevice.Visible = true;
            this.colDevice.VisibleIndex = 0;
            this.colDevice.Width = 543;
            // 
            // colUpdateDevice
            // 
            this.colUpdateDevice.ColumnEdit = this.repositoryItemEditUpdate;
            this.colUpdateDevice.FieldName = "Update";
            this.colUpdateDevice.MinWidth = 25;
            this.colUpdateDevice.Name = "colUpdateDevice";
            this.colUpdateDevice.Visible = true;
            this.colUpdateDevice.VisibleIndex = 1;
            this.colUpdateDevice.Width = 158;
            // 
            // colHasChanges
            // 
            this.colHasChanges.FieldName = "HasChanges";
            this.colHasChanges.Name = "colHasChanges";
            this.colHasChanges.SortIndex = 0;
            this.colHasChanges.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            this.colHasChanges.Visible = false;
            // 
            // entityAssociationsBindingSource
            // 
            this.entityAssociationsBindingSource.DataMember = "EntityAssociations";
            this.entityAssociationsBindingSource.DataSource = this.bindingSource1;
            // 
            // btnSaveAssociations
            // 
            this.btnSaveAssociations.Location = new System.Drawing.Point(366, 617);
            this.btnSaveAssociations.Name = "btnSaveAssociations";
            this.btnSaveAssociations.Size = new System.Drawing.Size(363, 27);
            this.btnSaveAssociations.StyleController = this.layoutControl1;
            this.btnSaveAssociations.TabIndex = 3;
            this.btnSaveAssociations.Text = TS.Translate("Save Associations");
            this.btnSaveAssociations.Click += new System.EventHandler(this.btnSaveAssociations_Click);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.btnSaveAssociations);
            this.layoutControl1.Controls.Add(this.btnCancel);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(731, 646);
            this.layoutControl1.TabIndex = 3;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(2, 617);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(360, 27);
            this.btnCancel.StyleController = this.layoutControl1;
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = TS.Translate("Cancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemGrid,
            this.layoutItemCancel,
            this.layoutItemSaveAssociations});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(731, 646);
            this.Root.TextVisible = false;
            // 
            // layoutItemGrid
            // 
            this.layoutItemGrid.Control = this.gridControl1;
            this.layoutItemGrid.Location = new System.Drawing.Point(0, 0);
            this.layoutItemGrid.Name = "layoutItemGrid";
            this.layoutItemGrid.Size = new System.Drawing.Size(731, 615);
            this.layoutItemGrid.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemGrid.TextVisible = false;
            // 
            // layoutItemCancel
            // 
            this.layoutItemCancel.Control = this.btnCancel;
            this.layoutItemCancel.Location = new System.Drawing.Point(0, 615);
            this.layoutItemCancel.Name = "layoutItemCancel";
            this.layoutItemCancel.Size = new System.Drawing.Size(364, 31);
            this.layoutItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCancel.TextVisible = false;
            // 
            // layoutItemSaveAssociations
            // 
            this.layoutItemSaveAssociations.Control = this.btnSaveAssociations;
            this.layoutItemSaveAssociations.Location = new System.Drawing.Point(364, 615);
            this.layoutItemSaveAssociations.Name = "layoutItemSaveAssociations";
            this.layoutItemSaveAssociations.Size = new System.Drawing.Size(367, 31);
            this.layoutItemSaveAssociations.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSaveAssociations.TextVisible = false;
            // 
            // IntegratedDeviceAssociationsForm
            // 
            this.AcceptButton = this.btnSaveAssociations;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(731, 646);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.SvgImage = ImageResources.DBEdit_IntegratedDevice_CCTVCamera;
            this.Name = "frmIntegratedDeviceAssociationsFromSchematic";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Edit Integrated Device Associations");
            ((System.ComponentModel.ISupportInitialize)(this.gridViewEntityAssociations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemIRHyperLinkEditEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemEditUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAssociations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityAssociationsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveAssociations)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAssociations;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraGrid.Columns.GridColumn colDevice;
        private System.Windows.Forms.BindingSource entityAssociationsBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewEntityAssociations;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit repositoryItemIRHyperLinkEditEntity;
        private DevExpress.XtraGrid.Columns.GridColumn colEntity;
        private DevExpress.XtraGrid.Columns.GridColumn colPtzId;
        private DevExpress.XtraGrid.Columns.GridColumn colChangeType;
        private DevExpress.XtraGrid.Columns.GridColumn colUpdate;
        private DevExpress.XtraGrid.Columns.GridColumn colUpdateDevice;
        private DevExpress.XtraGrid.Columns.GridColumn colHasChanges;
        private DevExpress.XtraEditors.SimpleButton btnSaveAssociations;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemGrid;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSaveAssociations;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemEditUpdate;
    }
}
