using IXLAVO.Util;

namespace App.Schematics
{
    partial class SystemWarningsControl2
    {
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraGrid.GridControl gridControlWarningTypeSummary;
        private DevExpress.XtraGrid.Views.Tile.TileView tileViewWarningCategories;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemWarningTypeSummary;
        private SystemWarningDetailsControl ctlSystemWarningDetails1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemWarningDetails;
        private System.Windows.Forms.BindingSource bindingSource1;
        private SystemWarningsList ctlSystemWarningsList1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private DevExpress.XtraLayout.SplitterItem splitterItem3;
        private DevExpress.XtraGrid.Columns.TileViewColumn colWarningCategory;
        private DevExpress.XtraGrid.Columns.TileViewColumn colMaxPriority;
        private DevExpress.XtraGrid.Columns.TileViewColumn colActiveCount;
        private DevExpress.XtraGrid.Columns.TileViewColumn colSuppressedCount;
        private DevExpress.XtraGrid.Columns.TileViewColumn colVisibleCount;
        private DevExpress.XtraGrid.Columns.TileViewColumn colExtraInfo;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.TableLayout.TableColumnDefinition tableColumnDefinition1 = new DevExpress.XtraEditors.TableLayout.TableColumnDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition1 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition2 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition3 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement1 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement2 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement3 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            this.colWarningCategory = new DevExpress.XtraGrid.Columns.TileViewColumn();
            this.colExtraInfo = new DevExpress.XtraGrid.Columns.TileViewColumn();
            this.colActiveCount = new DevExpress.XtraGrid.Columns.TileViewColumn();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.ctlSystemWarningsList1 = new SystemWarningsList();
            this.ctlSystemWarningDetails1 = new SystemWarningDetailsControl();
            this.gridControlWarningTypeSummary = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.tileViewWarningCategories = new DevExpress.XtraGrid.Views.Tile.TileView();
            this.colMaxPriority = new DevExpress.XtraGrid.Columns.TileViewColumn();
            this.colSuppressedCount = new DevExpress.XtraGrid.Columns.TileViewColumn();
            this.colVisibleCount = new DevExpress.XtraGrid.Columns.TileViewColumn();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemWarningDetails = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutItemWarningTypeSummary = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem3 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWarningTypeSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tileViewWarningCategories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarningDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarningTypeSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // colWarningCategory
            // 
            this.colWarningCategory.FieldName = "WarningCategory";
            this.colWarningCategory.MinWidth = 30;
            this.colWarningCategory.Name = "colWarningCategory";
            this.colWarningCategory.Visible = true;
            this.colWarningCategory.VisibleIndex = 0;
            this.colWarningCategory.Width = 112;
            // 
            // colExtraInfo
            // 
            this.colExtraInfo.FieldName = "ExtraInfo";
            this.colExtraInfo.MinWidth = 30;
            this.colExtraInfo.Name = "colExtraInfo";
            this.colExtraInfo.OptionsColumn.ReadOnly = true;
            this.colExtraInfo.Visible = true;
            this.colExtraInfo.VisibleIndex = 5;
            this.colExtraInfo.Width = 112;
            // 
            // colActiveCount
            // 
            this.colActiveCount.FieldName = "ActiveCount";
            this.colActiveCount.MinWidth = 30;
            this.colActiveCount.Name = "colActiveCount";
            this.colActiveCount.Visible = true;
            this.colActiveCount.VisibleIndex = 2;
            this.colActiveCount.Width = 112;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.ctlSystemWarningsList1);
            this.layoutControl1.Controls.Add(this.ctlSystemWarningDetails1);
            this.layoutControl1.Controls.Add(this.gridControlWarningTypeSummary);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1517, 776);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // ctlSystemWarningsList1
            // 
            this.ctlSystemWarningsList1.Location = new System.Drawing.Point(12, 212);
            this.ctlSystemWarningsList1.Margin = new System.Windows.Forms.Padding(2);
            this.ctlSystemWarningsList1.MinimumSize = new System.Drawing.Size(674, 0);
            this.ctlSystemWarningsList1.Name = "ctlSystemWarningsList1";
            this.ctlSystemWarningsList1.Size = new System.Drawing.Size(689, 552);
            this.ctlSystemWarningsList1.TabIndex = 10;
            this.ctlSystemWarningsList1.WarningSelected += new System.EventHandler<IXLAVO.Util.EventArgs<IXLAVO.Integriti.DbObjects.SystemWarning>>(this.ctlSystemWarningsList1_SelectedWarningChanged);
            this.ctlSystemWarningsList1.VisibleWarningsChanged += new System.EventHandler<System.EventArgs>(this.ctlSystemWarningsList1_VisibleWarningCountChanged);
            this.ctlSystemWarningsList1.Paused += new System.EventHandler<System.EventArgs>(this.ctlSystemWarningsList1_Paused);
            this.ctlSystemWarningsList1.Resumed += new System.EventHandler<System.EventArgs>(this.ctlSystemWarningsList1_Resumed);
            // 
            // ctlSystemWarningDetails1
            // 
            this.ctlSystemWarningDetails1.Location = new System.Drawing.Point(720, 212);
            this.ctlSystemWarningDetails1.Margin = new System.Windows.Forms.Padding(4);
            this.ctlSystemWarningDetails1.Name = "ctlSystemWarningDetails1";
            this.ctlSystemWarningDetails1.Size = new System.Drawing.Size(785, 552);
            this.ctlSystemWarningDetails1.TabIndex = 9;
            // 
            // gridControlWarningTypeSummary
            // 
            this.gridControlWarningTypeSummary.DataSource = this.bindingSource1;
            this.gridControlWarningTypeSummary.Location = new System.Drawing.Point(17, 17);
            this.gridControlWarningTypeSummary.MainView = this.tileViewWarningCategories;
            this.gridControlWarningTypeSummary.MinimumSize = new System.Drawing.Size(0, 157);
            this.gridControlWarningTypeSummary.Name = "gridControlWarningTypeSummary";
            this.gridControlWarningTypeSummary.Size = new System.Drawing.Size(1483, 171);
            this.gridControlWarningTypeSummary.TabIndex = 8;
            this.gridControlWarningTypeSummary.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tileViewWarningCategories});
            this.gridControlWarningTypeSummary.SizeChanged += new System.EventHandler(this.layoutControlItem1_SizeChanged);
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(SystemWarningCategorySummary);
            // 
            // tileViewWarningCategories
            // 
            this.tileViewWarningCategories.Appearance.Group.Font = new System.Drawing.Font("Tahoma", 12F);
            this.tileViewWarningCategories.Appearance.Group.Options.UseFont = true;
            this.tileViewWarningCategories.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colWarningCategory,
            this.colMaxPriority,
            this.colActiveCount,
            this.colSuppressedCount,
            this.colVisibleCount,
            this.colExtraInfo});
            this.tileViewWarningCategories.GridControl = this.gridControlWarningTypeSummary;
            this.tileViewWarningCategories.Name = "tileViewWarningCategories";
            this.tileViewWarningCategories.OptionsBehavior.AutoPopulateColumns = false;
            this.tileViewWarningCategories.OptionsSelection.MultiSelect = true;
            this.tileViewWarningCategories.OptionsTiles.AllowPressAnimation = false;
            this.tileViewWarningCategories.OptionsTiles.HighlightFocusedTileStyle = DevExpress.XtraGrid.Views.Tile.HighlightFocusedTileStyle.None;
            this.tileViewWarningCategories.OptionsTiles.HorizontalContentAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tileViewWarningCategories.OptionsTiles.IndentBetweenItems = 15;
            this.tileViewWarningCategories.OptionsTiles.ItemPadding = new System.Windows.Forms.Padding(5);
            this.tileViewWarningCategories.OptionsTiles.ItemSize = new System.Drawing.Size(350, 140);
            this.tileViewWarningCategories.OptionsTiles.StretchItems = true;
            this.tileViewWarningCategories.OptionsTiles.VerticalContentAlignment = DevExpress.Utils.VertAlignment.Center;
            tableColumnDefinition1.Length.Value = 296D;
            this.tileViewWarningCategories.TileColumns.Add(tableColumnDefinition1);
            tableRowDefinition1.Length.Value = 60D;
            tableRowDefinition2.Length.Value = 69D;
            tableRowDefinition3.Length.Value = 63D;
            this.tileViewWarningCategories.TileRows.Add(tableRowDefinition1);
            this.tileViewWarningCategories.TileRows.Add(tableRowDefinition2);
            this.tileViewWarningCategories.TileRows.Add(tableRowDefinition3);
            tileViewItemElement1.Appearance.Normal.Font = new System.Drawing.Font("Tahoma", 16F);
            tileViewItemElement1.Appearance.Normal.Options.UseFont = true;
            tileViewItemElement1.Column = this.colWarningCategory;
            tileViewItemElement1.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement1.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
            tileViewItemElement1.Text = TS.Translate("colWarningCategory");
            tileViewItemElement1.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement2.Appearance.Normal.Font = new System.Drawing.Font("Tahoma", 14F);
            tileViewItemElement2.Appearance.Normal.Options.UseFont = true;
            tileViewItemElement2.Column = this.colExtraInfo;
            tileViewItemElement2.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement2.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
            tileViewItemElement2.RowIndex = 2;
            tileViewItemElement2.Text = TS.Translate("colExtraInfo");
            tileViewItemElement2.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement3.Appearance.Normal.Font = new System.Drawing.Font("Tahoma", 20F);
            tileViewItemElement3.Appearance.Normal.Options.UseFont = true;
            tileViewItemElement3.Column = this.colActiveCount;
            tileViewItemElement3.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement3.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
            tileViewItemElement3.RowIndex = 1;
            tileViewItemElement3.Text = TS.Translate("colActiveCount");
            tileViewItemElement3.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileViewWarningCategories.TileTemplate.Add(tileViewItemElement1);
            this.tileViewWarningCategories.TileTemplate.Add(tileViewItemElement2);
            this.tileViewWarningCategories.TileTemplate.Add(tileViewItemElement3);
            this.tileViewWarningCategories.ItemCustomize += new DevExpress.XtraGrid.Views.Tile.TileViewItemCustomizeEventHandler(this.tileViewWarningCategories_ItemCustomize);
            this.tileViewWarningCategories.RowCountChanged += new System.EventHandler(this.tileViewWarningCategories_RowCountChanged);
            // 
            // colMaxPriority
            // 
            this.colMaxPriority.FieldName = "MaxPriority";
            this.colMaxPriority.MinWidth = 30;
            this.colMaxPriority.Name = "colMaxPriority";
            this.colMaxPriority.Visible = true;
            this.colMaxPriority.VisibleIndex = 1;
            this.colMaxPriority.Width = 112;
            // 
            // colSuppressedCount
            // 
            this.colSuppressedCount.FieldName = "SuppressedCount";
            this.colSuppressedCount.MinWidth = 30;
            this.colSuppressedCount.Name = "colSuppressedCount";
            this.colSuppressedCount.Visible = true;
            this.colSuppressedCount.VisibleIndex = 3;
            this.colSuppressedCount.Width = 112;
            // 
            // colVisibleCount
            // 
            this.colVisibleCount.FieldName = "VisibleCount";
            this.colVisibleCount.MinWidth = 30;
            this.colVisibleCount.Name = "colVisibleCount";
            this.colVisibleCount.Visible = true;
            this.colVisibleCount.VisibleIndex = 4;
            this.colVisibleCount.Width = 112;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemWarningDetails,
            this.layoutControlItem1,
            this.splitterItem2,
            this.layoutItemWarningTypeSummary,
            this.splitterItem3});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1517, 776);
            this.Root.TextVisible = false;
            // 
            // layoutItemWarningDetails
            // 
            this.layoutItemWarningDetails.Control = this.ctlSystemWarningDetails1;
            this.layoutItemWarningDetails.Location = new System.Drawing.Point(708, 200);
            this.layoutItemWarningDetails.Name = "layoutItemWarningDetails";
            this.layoutItemWarningDetails.Size = new System.Drawing.Size(789, 556);
            this.layoutItemWarningDetails.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemWarningDetails.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ctlSystemWarningsList1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 200);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(693, 556);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Location = new System.Drawing.Point(693, 200);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.ShowSplitGlyph = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem2.Size = new System.Drawing.Size(15, 556);
            // 
            // layoutItemWarningTypeSummary
            // 
            this.layoutItemWarningTypeSummary.Control = this.gridControlWarningTypeSummary;
            this.layoutItemWarningTypeSummary.Location = new System.Drawing.Point(0, 0);
            this.layoutItemWarningTypeSummary.MinSize = new System.Drawing.Size(34, 185);
            this.layoutItemWarningTypeSummary.Name = "layoutItemWarningTypeSummary";
            this.layoutItemWarningTypeSummary.Size = new System.Drawing.Size(1497, 185);
            this.layoutItemWarningTypeSummary.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemWarningTypeSummary.Spacing = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutItemWarningTypeSummary.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemWarningTypeSummary.TextVisible = false;
            // 
            // splitterItem3
            // 
            this.splitterItem3.AllowHotTrack = true;
            this.splitterItem3.Location = new System.Drawing.Point(0, 185);
            this.splitterItem3.Name = "splitterItem3";
            this.splitterItem3.ShowSplitGlyph = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem3.Size = new System.Drawing.Size(1497, 15);
            // 
            // SystemWarningsControl2
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "ctlSystemWarnings";
            this.Size = new System.Drawing.Size(1517, 776);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWarningTypeSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tileViewWarningCategories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarningDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarningTypeSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem3)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
