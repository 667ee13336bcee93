namespace App.Schematics
{
    partial class ActionStatusControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource m_actionsBindingSource;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colDateTime;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewDetail;
        private DevExpress.XtraGrid.Columns.GridColumn colDetailController;
        private DevExpress.XtraGrid.Columns.GridColumn colDetailDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colDetailStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_editActionStatus;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editEntity;
        private DevExpress.XtraGrid.Columns.GridColumn colActionPerformed;
        private DevExpress.XtraGrid.Columns.GridColumn colEntityAffected;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnEditSelected;
        private DevExpress.XtraBars.BarButtonItem btnFindSelected;
        private DevExpress.XtraBars.PopupMenu m_contextMenu;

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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.m_gridViewDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDetailStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDetailController = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntity = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colDetailDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_actionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editActionStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActionPerformed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntityAffected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnEditSelected = new DevExpress.XtraBars.BarButtonItem();
            this.btnFindSelected = new DevExpress.XtraBars.BarButtonItem();
            this.m_contextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_actionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActionStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gridViewDetail
            // 
            this.m_gridViewDetail.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_gridViewDetail.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDetailStatus,
            this.colDetailController,
            this.colDetailDescription});
            this.m_gridViewDetail.GridControl = this.m_gridControl;
            this.m_gridViewDetail.Name = "m_gridViewDetail";
            this.m_gridViewDetail.OptionsView.ShowColumnHeaders = false;
            this.m_gridViewDetail.OptionsView.ShowGroupPanel = false;
            this.m_gridViewDetail.OptionsView.ShowIndicator = false;
            // 
            // colDetailStatus
            // 
            this.colDetailStatus.FieldName = "Status";
            this.colDetailStatus.Name = "colDetailStatus";
            this.colDetailStatus.OptionsColumn.AllowEdit = false;
            this.colDetailStatus.OptionsColumn.AllowFocus = false;
            this.colDetailStatus.OptionsColumn.FixedWidth = true;
            this.colDetailStatus.Visible = true;
            this.colDetailStatus.VisibleIndex = 0;
            // 
            // colDetailController
            // 
            this.colDetailController.ColumnEdit = this.m_editEntity;
            this.colDetailController.FieldName = "Controller";
            this.colDetailController.Name = "colDetailController";
            this.colDetailController.OptionsColumn.AllowEdit = false;
            this.colDetailController.OptionsColumn.AllowFocus = false;
            this.colDetailController.OptionsColumn.FixedWidth = true;
            this.colDetailController.Visible = true;
            this.colDetailController.VisibleIndex = 1;
            this.colDetailController.Width = 160;
            // 
            // m_editEntity
            // 
            this.m_editEntity.AutoHeight = false;
            this.m_editEntity.Name = "m_editEntity";
            this.m_editEntity.ReadOnly = false;
            // 
            // colDetailDescription
            // 
            this.colDetailDescription.FieldName = "Description";
            this.colDetailDescription.Name = "colDetailDescription";
            this.colDetailDescription.OptionsColumn.AllowEdit = false;
            this.colDetailDescription.OptionsColumn.AllowFocus = false;
            this.colDetailDescription.Visible = true;
            this.colDetailDescription.VisibleIndex = 2;
            this.colDetailDescription.Width = 564;
            // 
            // m_gridControl
            // 
            this.m_gridControl.DataSource = this.m_actionsBindingSource;
            this.m_gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.m_gridViewDetail;
            gridLevelNode1.RelationName = "Detail";
            this.m_gridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.m_gridControl.Location = new System.Drawing.Point(0, 0);
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editActionStatus,
            this.m_editEntity});
            this.m_gridControl.Size = new System.Drawing.Size(820, 238);
            this.m_gridControl.TabIndex = 2;
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView,
            this.m_gridViewDetail});
            this.m_gridControl.Layout += new System.Windows.Forms.LayoutEventHandler(this.ctlActionStatus_Layout);
            // 
            // m_actionsBindingSource
            // 
            this.m_actionsBindingSource.DataSource = typeof(IXLAVO.Integriti.Client.UI.Modules.Actions.ActionStatus);
            // 
            // m_gridView
            // 
            this.m_gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colStatus,
            this.colDateTime,
            this.colActionPerformed,
            this.colEntityAffected});
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.LevelIndent = 16;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridView.OptionsCustomization.AllowFilter = false;
            this.m_gridView.OptionsCustomization.AllowGroup = false;
            this.m_gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.m_gridView.OptionsCustomization.AllowRowSizing = true;
            this.m_gridView.OptionsDetail.EnableDetailToolTip = true;
            this.m_gridView.OptionsDetail.ShowDetailTabs = false;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.m_gridView_RowStyle);
            this.m_gridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_gridView_MouseUp);
            this.m_gridView.Layout += new System.EventHandler(this.m_gridView_Layout);
            // 
            // colStatus
            // 
            this.colStatus.ColumnEdit = this.m_editActionStatus;
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.OptionsColumn.AllowEdit = false;
            this.colStatus.OptionsColumn.AllowFocus = false;
            this.colStatus.OptionsColumn.AllowMove = false;
            this.colStatus.OptionsColumn.AllowShowHide = false;
            this.colStatus.OptionsColumn.FixedWidth = true;
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 0;
            this.colStatus.Width = 96;
            // 
            // m_editActionStatus
            // 
            this.m_editActionStatus.AutoHeight = false;
            this.m_editActionStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editActionStatus.Name = "m_editActionStatus";
            // 
            // colDateTime
            // 
            this.colDateTime.DisplayFormat.FormatString = "G";
            this.colDateTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDateTime.FieldName = "DateTime";
            this.colDateTime.Name = "colDateTime";
            this.colDateTime.OptionsColumn.AllowEdit = false;
            this.colDateTime.OptionsColumn.AllowFocus = false;
            this.colDateTime.OptionsColumn.AllowMove = false;
            this.colDateTime.OptionsColumn.AllowShowHide = false;
            this.colDateTime.OptionsColumn.FixedWidth = true;
            this.colDateTime.Visible = true;
            this.colDateTime.VisibleIndex = 1;
            this.colDateTime.Width = 135;
            // 
            // colActionPerformed
            // 
            this.colActionPerformed.Caption = global::IXLAVO.Util.TS.Translate("Action Performed");
            this.colActionPerformed.FieldName = "ActionPerformed";
            this.colActionPerformed.Name = "colActionPerformed";
            this.colActionPerformed.OptionsColumn.AllowEdit = false;
            this.colActionPerformed.OptionsColumn.AllowFocus = false;
            this.colActionPerformed.OptionsColumn.AllowMove = false;
            this.colActionPerformed.OptionsColumn.AllowShowHide = false;
            this.colActionPerformed.OptionsColumn.FixedWidth = true;
            this.colActionPerformed.Visible = true;
            this.colActionPerformed.VisibleIndex = 2;
            this.colActionPerformed.Width = 95;
            // 
            // colEntityAffected
            // 
            this.colEntityAffected.Caption = global::IXLAVO.Util.TS.Translate("Affected Entity");
            this.colEntityAffected.ColumnEdit = this.m_editEntity;
            this.colEntityAffected.FieldName = "EntityAffected";
            this.colEntityAffected.Name = "colEntityAffected";
            this.colEntityAffected.OptionsColumn.AllowMove = false;
            this.colEntityAffected.OptionsColumn.AllowShowHide = false;
            this.colEntityAffected.Visible = true;
            this.colEntityAffected.VisibleIndex = 3;
            this.colEntityAffected.Width = 198;
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnEditSelected,
            this.btnFindSelected});
            this.barManager.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(820, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 238);
            this.barDockControlBottom.Size = new System.Drawing.Size(820, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 238);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(820, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 238);
            // 
            // btnEditSelected
            // 
            this.btnEditSelected.Caption = global::IXLAVO.Util.TS.Translate("Edit");
            this.btnEditSelected.Id = 0;
            this.btnEditSelected.Name = "btnEditSelected";
            this.btnEditSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditSelected_ItemClick);
            // 
            // btnFindSelected
            // 
            this.btnFindSelected.Caption = global::IXLAVO.Util.TS.Translate("Find");
            this.btnFindSelected.Id = 1;
            this.btnFindSelected.Name = "btnFindSelected";
            this.btnFindSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFindSelected_ItemClick);
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditSelected),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFindSelected)});
            this.m_contextMenu.Manager = this.barManager;
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.m_contextMenu_BeforePopup);
            // 
            // ActionStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gridControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctlActionStatus";
            this.Size = new System.Drawing.Size(820, 238);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_actionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActionStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
