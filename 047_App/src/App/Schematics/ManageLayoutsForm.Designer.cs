using IXLAVO.Util;

namespace App.Schematics
{
    partial class ManageLayoutsForm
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
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.layoutBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLayoutName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLoadStartup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkLoadStartup = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colSaveOnExit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkSaveExit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colActiveLayout = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkActiveLayout = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colSite = new DevExpress.XtraGrid.Columns.GridColumn();
            this.IRHyperlinkSiteEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colApplicationType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ApplicationTypeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.btnDeleteLayout = new DevExpress.XtraEditors.SimpleButton();
            this.btnResetLayout = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportLayout = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoadStartup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkActiveLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IRHyperlinkSiteEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApplicationTypeEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.DataSource = this.layoutBindingSource;
            this.gridControl1.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkLoadStartup,
            this.chkSaveExit,
            this.chkActiveLayout,
            this.IRHyperlinkSiteEdit,
            this.ApplicationTypeEdit});
            this.gridControl1.Size = new System.Drawing.Size(747, 306);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // layoutBindingSource
            // 
            this.layoutBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Layout);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLayoutName,
            this.colLoadStartup,
            this.colSaveOnExit,
            this.colActiveLayout,
            this.colSite,
            this.colApplicationType});
            this.gridView1.DetailHeight = 431;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsDetail.EnableMasterViewMode = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colLayoutName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView1_CustomUnboundColumnData);
            this.gridView1.Click += new System.EventHandler(this.gridView1_Click);
            // 
            // colLayoutName
            // 
            this.colLayoutName.Caption = TS.Translate("Layout Name");
            this.colLayoutName.FieldName = "Name";
            this.colLayoutName.MinWidth = 23;
            this.colLayoutName.Name = "colLayoutName";
            this.colLayoutName.Visible = true;
            this.colLayoutName.VisibleIndex = 0;
            this.colLayoutName.Width = 154;
            // 
            // colLoadStartup
            // 
            this.colLoadStartup.Caption = TS.Translate("Load On Startup");
            this.colLoadStartup.ColumnEdit = this.chkLoadStartup;
            this.colLoadStartup.FieldName = "IsDefaultLayout";
            this.colLoadStartup.MinWidth = 23;
            this.colLoadStartup.Name = "colLoadStartup";
            this.colLoadStartup.OptionsColumn.AllowEdit = false;
            this.colLoadStartup.Visible = true;
            this.colLoadStartup.VisibleIndex = 2;
            this.colLoadStartup.Width = 107;
            // 
            // chkLoadStartup
            // 
            this.chkLoadStartup.AutoHeight = false;
            this.chkLoadStartup.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkLoadStartup.Name = "chkLoadStartup";
            // 
            // colSaveOnExit
            // 
            this.colSaveOnExit.Caption = TS.Translate("Save On Exit");
            this.colSaveOnExit.ColumnEdit = this.chkSaveExit;
            this.colSaveOnExit.FieldName = "UpdateOnExit";
            this.colSaveOnExit.MinWidth = 23;
            this.colSaveOnExit.Name = "colSaveOnExit";
            this.colSaveOnExit.Visible = true;
            this.colSaveOnExit.VisibleIndex = 3;
            this.colSaveOnExit.Width = 80;
            // 
            // chkSaveExit
            // 
            this.chkSaveExit.AutoHeight = false;
            this.chkSaveExit.Name = "chkSaveExit";
            // 
            // colActiveLayout
            // 
            this.colActiveLayout.Caption = TS.Translate("Active Layout");
            this.colActiveLayout.ColumnEdit = this.chkActiveLayout;
            this.colActiveLayout.FieldName = "ActiveLayout";
            this.colActiveLayout.MinWidth = 23;
            this.colActiveLayout.Name = "colActiveLayout";
            this.colActiveLayout.OptionsColumn.AllowEdit = false;
            this.colActiveLayout.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.colActiveLayout.Visible = true;
            this.colActiveLayout.VisibleIndex = 1;
            this.colActiveLayout.Width = 87;
            // 
            // chkActiveLayout
            // 
            this.chkActiveLayout.AutoHeight = false;
            this.chkActiveLayout.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkActiveLayout.Name = "chkActiveLayout";
            // 
            // colSite
            // 
            this.colSite.Caption = TS.Translate("Site");
            this.colSite.ColumnEdit = this.IRHyperlinkSiteEdit;
            this.colSite.FieldName = "Site";
            this.colSite.MinWidth = 23;
            this.colSite.Name = "colSite";
            this.colSite.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colSite.Visible = true;
            this.colSite.VisibleIndex = 4;
            this.colSite.Width = 66;
            // 
            // IRHyperlinkSiteEdit
            // 
            this.IRHyperlinkSiteEdit.AutoHeight = false;
            this.IRHyperlinkSiteEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.IRHyperlinkSiteEdit.Name = "IRHyperlinkSiteEdit";
            this.IRHyperlinkSiteEdit.ReadOnly = false;
            this.IRHyperlinkSiteEdit.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.IRHyperlinkSiteEdit_ButtonPressed);
            // 
            // colApplicationType
            // 
            this.colApplicationType.Caption = TS.Translate("Application");
            this.colApplicationType.ColumnEdit = this.ApplicationTypeEdit;
            this.colApplicationType.FieldName = "ApplicationType";
            this.colApplicationType.MinWidth = 23;
            this.colApplicationType.Name = "colApplicationType";
            this.colApplicationType.OptionsColumn.AllowEdit = false;
            this.colApplicationType.Visible = true;
            this.colApplicationType.VisibleIndex = 5;
            this.colApplicationType.Width = 87;
            // 
            // ApplicationTypeEdit
            // 
            this.ApplicationTypeEdit.AutoHeight = false;
            this.ApplicationTypeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ApplicationTypeEdit.Name = "ApplicationTypeEdit";
            // 
            // btnDeleteLayout
            // 
            this.btnDeleteLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteLayout.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.btnDeleteLayout.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnDeleteLayout.Location = new System.Drawing.Point(14, 313);
            this.btnDeleteLayout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDeleteLayout.Name = "btnDeleteLayout";
            this.btnDeleteLayout.Size = new System.Drawing.Size(163, 28);
            this.btnDeleteLayout.TabIndex = 7;
            this.btnDeleteLayout.Text = TS.Translate("Delete Layout");
            this.btnDeleteLayout.Click += new System.EventHandler(this.btnDeleteLayout_Click);
            // 
            // btnResetLayout
            // 
            this.btnResetLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnResetLayout.ImageOptions.Image = ImageResources.DBEdit_Layout_Reset_16x16;
            this.btnResetLayout.Location = new System.Drawing.Point(184, 313);
            this.btnResetLayout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnResetLayout.Name = "btnResetLayout";
            this.btnResetLayout.Size = new System.Drawing.Size(163, 28);
            this.btnResetLayout.TabIndex = 8;
            this.btnResetLayout.Text = TS.Translate("Factory Reset Layout");
            this.btnResetLayout.Click += new System.EventHandler(this.btnResetLayout_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.ImageOptions.Image = ImageResources.DBEdit_OK_16x16;
            this.btnOk.Location = new System.Drawing.Point(622, 314);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(112, 28);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = TS.Translate("OK");
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnExportLayout
            // 
            this.btnExportLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExportLayout.ImageOptions.SvgImage = ImageResources.DBEdit_Layout_Save;
            this.btnExportLayout.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnExportLayout.Location = new System.Drawing.Point(354, 313);
            this.btnExportLayout.Name = "btnExportLayout";
            this.btnExportLayout.Size = new System.Drawing.Size(163, 28);
            this.btnExportLayout.TabIndex = 10;
            this.btnExportLayout.Text = TS.Translate("Export Layout");
            this.btnExportLayout.Click += new System.EventHandler(this.btnExportLayout_Click);
            // 
            // ManageLayoutsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(748, 356);
            this.Controls.Add(this.btnExportLayout);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnResetLayout);
            this.Controls.Add(this.btnDeleteLayout);
            this.Controls.Add(this.gridControl1);
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmManageLayouts";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Manage Layouts");
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoadStartup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkActiveLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IRHyperlinkSiteEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApplicationTypeEdit)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colLayoutName;
        private DevExpress.XtraGrid.Columns.GridColumn colLoadStartup;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkLoadStartup;
        private DevExpress.XtraGrid.Columns.GridColumn colSaveOnExit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkSaveExit;
        private DevExpress.XtraEditors.SimpleButton btnDeleteLayout;
        private DevExpress.XtraGrid.Columns.GridColumn colActiveLayout;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkActiveLayout;
        private DevExpress.XtraEditors.SimpleButton btnResetLayout;
        private DevExpress.XtraGrid.Columns.GridColumn colSite;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit IRHyperlinkSiteEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colApplicationType;
        private System.Windows.Forms.BindingSource layoutBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ApplicationTypeEdit;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnExportLayout;
    }
}
