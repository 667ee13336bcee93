namespace App.Schematics
{
    partial class ScheduleActionsEditor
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItemAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRemove = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDuplicate = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItemExecuteParallel = new DevExpress.XtraBars.BarCheckItem();
            this.bar2 = new DevExpress.XtraBars.BarDockControl();
            this.bar3 = new DevExpress.XtraBars.BarDockControl();
            this.bar4 = new DevExpress.XtraBars.BarDockControl();
            this.bar5 = new DevExpress.XtraBars.BarDockControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colActionType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIndex_ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.bar2);
            this.barManager1.DockControls.Add(this.bar3);
            this.barManager1.DockControls.Add(this.bar4);
            this.barManager1.DockControls.Add(this.bar5);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemAdd,
            this.barButtonItemRemove,
            this.barCheckItemExecuteParallel,
            this.barButtonItemDuplicate});
            this.barManager1.MaxItemId = 4;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDuplicate),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barCheckItemExecuteParallel, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = IXLAVO.Util.TS.Translate("Tools");
            // 
            // barButtonItemAdd
            // 
            this.barButtonItemAdd.Caption = IXLAVO.Util.TS.Translate("Add");
            this.barButtonItemAdd.Id = 0;
            this.barButtonItemAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.barButtonItemAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.barButtonItemAdd.Name = "btnAdd";
            this.barButtonItemAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemAdd.ItemClick += (s1, s2)=> { this.btnAdd_ItemClick(s1, s2); };
            // 
            // barButtonItemRemove
            // 
            this.barButtonItemRemove.Caption = IXLAVO.Util.TS.Translate("Remove");
            this.barButtonItemRemove.Id = 1;
            this.barButtonItemRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.barButtonItemRemove.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.barButtonItemRemove.Name = "btnRemove";
            this.barButtonItemRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemRemove.ItemClick += (s7, s8) => { this.btnRemove_ItemClick(s7, s8); };
            // 
            // barButtonItemDuplicate
            // 
            this.barButtonItemDuplicate.Caption = IXLAVO.Util.TS.Translate("Duplicate");
            this.barButtonItemDuplicate.Id = 3;
            this.barButtonItemDuplicate.ImageOptions.Image = ImageResources.DBEdit_Duplicate_16x16;
            this.barButtonItemDuplicate.ImageOptions.LargeImage = ImageResources.DBEdit_Duplicate_32x32;
            this.barButtonItemDuplicate.Name = "btnDuplicate";
            this.barButtonItemDuplicate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemDuplicate.ItemClick += (s5, s6) => { this.btnDuplicate_ItemClick(s5, s6); };
            // 
            // barCheckItemExecuteParallel
            // 
            this.barCheckItemExecuteParallel.Caption = IXLAVO.Util.TS.Translate("Execute In Parallel");
            this.barCheckItemExecuteParallel.Id = 2;
            this.barCheckItemExecuteParallel.Name = "chkExecuteParallel";
            this.barCheckItemExecuteParallel.CheckedChanged += (s3, s4) =>
            {
                this.barCheckItemExecuteParallel_CheckedChanged(s3, s4);
            };
            // 
            // bar2
            // 
            this.bar2.CausesValidation = false;
            this.bar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar2.Location = new System.Drawing.Point(0, 0);
            this.bar2.Manager = this.barManager1;
            this.bar2.Margin = new System.Windows.Forms.Padding(4);
            this.bar2.Size = new System.Drawing.Size(842, 42);
            // 
            // bar3
            // 
            this.bar3.CausesValidation = false;
            this.bar3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar3.Location = new System.Drawing.Point(0, 674);
            this.bar3.Manager = this.barManager1;
            this.bar3.Margin = new System.Windows.Forms.Padding(4);
            this.bar3.Size = new System.Drawing.Size(842, 0);
            // 
            // bar4
            // 
            this.bar4.CausesValidation = false;
            this.bar4.Dock = System.Windows.Forms.DockStyle.Left;
            this.bar4.Location = new System.Drawing.Point(0, 42);
            this.bar4.Manager = this.barManager1;
            this.bar4.Margin = new System.Windows.Forms.Padding(4);
            this.bar4.Size = new System.Drawing.Size(0, 632);
            // 
            // bar5
            // 
            this.bar5.CausesValidation = false;
            this.bar5.Dock = System.Windows.Forms.DockStyle.Right;
            this.bar5.Location = new System.Drawing.Point(842, 42);
            this.bar5.Manager = this.barManager1;
            this.bar5.Margin = new System.Windows.Forms.Padding(4);
            this.bar5.Size = new System.Drawing.Size(0, 632);
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.bindingSource1;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.gridControl1.Location = new System.Drawing.Point(0, 42);
            this.gridControl1.MainView = this.m_gridView;
            this.gridControl1.Margin = new System.Windows.Forms.Padding(4);
            this.gridControl1.MenuManager = this.barManager1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(764, 632);
            this.gridControl1.TabIndex = 5;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colActionType,
            this.colDetails,
            this.gridColumnIndex_});
            this.m_gridView.GridControl = this.gridControl1;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.Editable = false;
            this.m_gridView.OptionsBehavior.ReadOnly = true;
            this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridView.OptionsCustomization.AllowFilter = false;
            this.m_gridView.OptionsCustomization.AllowGroup = false;
            this.m_gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.m_gridView.OptionsCustomization.AllowSort = false;
            this.m_gridView.OptionsFilter.AllowFilterEditor = false;
            this.m_gridView.OptionsMenu.EnableColumnMenu = false;
            this.m_gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnIndex_, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.m_gridView.DoubleClick += (s09fsd, sa09fsda) => { this.m_gridView_DoubleClick(s09fsd, sa09fsda); };
            // 
            // colActionType
            // 
            this.colActionType.Caption = IXLAVO.Util.TS.Translate("Action Type");
            this.colActionType.FieldName = "ActionType";
            this.colActionType.Name = "colActionType";
            this.colActionType.OptionsColumn.ReadOnly = true;
            this.colActionType.Visible = true;
            this.colActionType.VisibleIndex = 0;
            this.colActionType.Width = 123;
            // 
            // colDetails
            // 
            this.colDetails.Caption = IXLAVO.Util.TS.Translate("Details");
            this.colDetails.FieldName = "Details";
            this.colDetails.Name = "colDetails";
            this.colDetails.OptionsColumn.ReadOnly = true;
            this.colDetails.Visible = true;
            this.colDetails.VisibleIndex = 1;
            this.colDetails.Width = 485;
            // 
            // gridColumn1
            //
            this.gridColumnIndex_.Caption = IXLAVO.Util.TS.Translate("Index");
            this.gridColumnIndex_.FieldName = "Index";
            this.gridColumnIndex_.Name = "gridColumn1";
            this.gridColumnIndex_.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnMoveDown);
            this.panelControl1.Controls.Add(this.btnMoveUp);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl1.Location = new System.Drawing.Point(764, 42);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(78, 632);
            this.panelControl1.TabIndex = 10;
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveDown.ImageOptions.SvgImage = ImageResources.Icon_MoveDown;
            this.btnMoveDown.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnMoveDown.Location = new System.Drawing.Point(10, 321);
            this.btnMoveDown.Margin = new System.Windows.Forms.Padding(4);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(60, 58);
            this.btnMoveDown.TabIndex = 1;
            this.btnMoveDown.Click += (s55, sa55) => { this.btnMoveDown_Click(s55, sa55); };
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveUp.ImageOptions.SvgImage = ImageResources.Icon_MoveUp;
            this.btnMoveUp.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnMoveUp.Location = new System.Drawing.Point(9, 253);
            this.btnMoveUp.Margin = new System.Windows.Forms.Padding(4);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(60, 58);
            this.btnMoveUp.TabIndex = 0;
            this.btnMoveUp.Click += (s99, sa99) => { this.btnMoveUp_Click(s99, sa99); };
            // 
            // ScheduleActionsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.bar4);
            this.Controls.Add(this.bar5);
            this.Controls.Add(this.bar3);
            this.Controls.Add(this.bar2);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlEditScheduleActions";
            this.Size = new System.Drawing.Size(842, 674);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAdd;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRemove;
        private DevExpress.XtraBars.BarDockControl bar2;
        private DevExpress.XtraBars.BarDockControl bar3;
        private DevExpress.XtraBars.BarDockControl bar4;
        private DevExpress.XtraBars.BarDockControl bar5;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraBars.BarCheckItem barCheckItemExecuteParallel;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colActionType;
        private DevExpress.XtraGrid.Columns.GridColumn colDetails;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnMoveUp;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIndex_;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDuplicate;
    }
}
