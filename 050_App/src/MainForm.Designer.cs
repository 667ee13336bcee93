namespace App {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraBars;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraRichEdit;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.WELLEVIO;
    using IXLAVO.RPC;
    using IXLAVO.Util;

    /// <summary>
    /// Represents the main window for the Protocol Dump Viewer application.
    /// </summary>
    public sealed partial class MainForm : System.Windows.Forms.Form {
        /// <summary>
        /// Builds the menu bar, frame grid and side panel. Setup runs between BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout. Only filterTimer starts enabled; the grid sorts by
        /// sourceColumn, newest first.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.mainBar = new DevExpress.XtraBars.Bar();
            this.fileMenu = new DevExpress.XtraBars.BarSubItem();
            this.printButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.exportButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.clearButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.exitButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.aboutButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewMenu = new DevExpress.XtraBars.BarSubItem();
            this.wrapButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockRight = new DevExpress.XtraBars.BarDockControl();
            this.openButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.frameBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.applyButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.countLabel = new System.Windows.Forms.Label();
            this.intervalLabel = new System.Windows.Forms.Label();
            this.hoursUpDown = new System.Windows.Forms.NumericUpDown();
            this.rangeUpDown = new System.Windows.Forms.NumericUpDown();
            this.columnListTextBox = new System.Windows.Forms.TextBox();
            this.pathLabel = new System.Windows.Forms.Label();
            this.lastHoursRadio = new System.Windows.Forms.RadioButton();
            this.lastRangeRadio = new System.Windows.Forms.RadioButton();
            this.allRadio = new System.Windows.Forms.RadioButton();
            this.autoRefreshCheck = new System.Windows.Forms.CheckBox();
            this.folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.browseButton = new System.Windows.Forms.Button();
            this.framesGrid = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.selectionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.timeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.detailColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.directionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lengthColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dataColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.sequenceColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.sourceColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.channelColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.typeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.commentColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.targetColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.statusColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.searchColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.indexColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.offsetColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.crcColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.flagsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.versionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lengthHeaderColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.hashColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.columnCheckList = new System.Windows.Forms.CheckedListBox();
            this.filterTimer = new System.Windows.Forms.Timer(this.components);
            this.filterTextBox = new System.Windows.Forms.TextBox();
            this.mainSplitter = new System.Windows.Forms.SplitContainer();
            this.hexButton = new System.Windows.Forms.Button();
            this.detailLabel = new System.Windows.Forms.Label();
            this.detailTextBox = new System.Windows.Forms.TextBox();
            this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.firstToggleButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.copyButton = new System.Windows.Forms.Button();
            this.fifthToggleButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.resetButton = new System.Windows.Forms.Button();
            this.searchLabel = new System.Windows.Forms.Label();
            this.editor = new DevExpress.XtraRichEdit.RichEditControl();
            this.refreshButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frameBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.framesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitter)).BeginInit();
            this.mainSplitter.Panel1.SuspendLayout();
            this.mainSplitter.Panel2.SuspendLayout();
            this.mainSplitter.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mainBar});
            this.barManager.DockControls.Add(this.barDockTop);
            this.barManager.DockControls.Add(this.barDockBottom);
            this.barManager.DockControls.Add(this.barDockLeft);
            this.barManager.DockControls.Add(this.barDockRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.fileMenu,
            this.openButtonItem,
            this.saveButtonItem,
            this.exportButtonItem,
            this.printButtonItem,
            this.clearButtonItem,
            this.exitButtonItem,
            this.aboutButtonItem,
            this.viewMenu,
            this.wrapButtonItem});
            this.barManager.MainMenu = this.mainBar;
            this.barManager.MaxItemId = 12;
            // 
            // mainBar
            // 
            this.mainBar.BarName = PackedStringTable.ReadPackedString(2668);
            this.mainBar.DockCol = 0;
            this.mainBar.DockRow = 0;
            this.mainBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.mainBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.fileMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.viewMenu)});
            this.mainBar.OptionsBar.MultiLine = true;
            this.mainBar.OptionsBar.UseWholeRow = true;
            this.mainBar.Text = TS.Translate(PackedStringTable.ReadPackedString(2668));
            // 
            // fileMenu
            // 
            this.fileMenu.Caption = TS.Translate(PackedStringTable.ReadPackedString(2687));
            this.fileMenu.Id = 0;
            this.fileMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.printButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.exportButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.clearButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.exitButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.aboutButtonItem)});
            this.fileMenu.Name = PackedStringTable.ReadPackedString(2698);
            // 
            // printButtonItem
            // 
            this.printButtonItem.Caption = TS.Translate(PackedStringTable.ReadPackedString(2709));
            this.printButtonItem.Id = 6;
            this.printButtonItem.Name = PackedStringTable.ReadPackedString(2718);
            // 
            // saveButtonItem
            // 
            this.saveButtonItem.Caption = TS.Translate(PackedStringTable.ReadPackedString(2727));
            this.saveButtonItem.Id = 4;
            this.saveButtonItem.Name = PackedStringTable.ReadPackedString(2738);
            // 
            // exportButtonItem
            // 
            this.exportButtonItem.Caption = TS.Translate(PackedStringTable.ReadPackedString(2749));
            this.exportButtonItem.Id = 5;
            this.exportButtonItem.Name = PackedStringTable.ReadPackedString(2762);
            // 
            // clearButtonItem
            // 
            this.clearButtonItem.Caption = TS.Translate(PackedStringTable.ReadPackedString(2775));
            this.clearButtonItem.Id = 7;
            this.clearButtonItem.Name = PackedStringTable.ReadPackedString(2786);
            // 
            // exitButtonItem
            // 
            this.exitButtonItem.Caption = TS.Translate(PackedStringTable.ReadPackedString(2797));
            this.exitButtonItem.Id = 8;
            this.exitButtonItem.Name = PackedStringTable.ReadPackedString(2814);
            // 
            // aboutButtonItem
            // 
            this.aboutButtonItem.Caption = TS.Translate(PackedStringTable.ReadPackedString(2829));
            this.aboutButtonItem.Id = 9;
            this.aboutButtonItem.Name = PackedStringTable.ReadPackedString(2840);
            // 
            // viewMenu
            // 
            this.viewMenu.Caption = TS.Translate(PackedStringTable.ReadPackedString(2851));
            this.viewMenu.Id = 10;
            this.viewMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.wrapButtonItem)});
            this.viewMenu.Name = PackedStringTable.ReadPackedString(2862);
            // 
            // wrapButtonItem
            // 
            this.wrapButtonItem.Caption = TS.Translate(PackedStringTable.ReadPackedString(2873));
            this.wrapButtonItem.Id = 11;
            this.wrapButtonItem.Name = PackedStringTable.ReadPackedString(2886);
            // 
            // barDockTop
            // 
            this.barDockTop.CausesValidation = false;
            this.barDockTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockTop.Location = new System.Drawing.Point(0, 0);
            this.barDockTop.Size = new System.Drawing.Size(1242, 22);
            // 
            // barDockBottom
            // 
            this.barDockBottom.CausesValidation = false;
            this.barDockBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockBottom.Location = new System.Drawing.Point(0, 645);
            this.barDockBottom.Size = new System.Drawing.Size(1242, 0);
            // 
            // barDockLeft
            // 
            this.barDockLeft.CausesValidation = false;
            this.barDockLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockLeft.Location = new System.Drawing.Point(0, 22);
            this.barDockLeft.Size = new System.Drawing.Size(0, 623);
            // 
            // barDockRight
            // 
            this.barDockRight.CausesValidation = false;
            this.barDockRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockRight.Location = new System.Drawing.Point(1242, 22);
            this.barDockRight.Size = new System.Drawing.Size(0, 623);
            // 
            // openButtonItem
            // 
            this.openButtonItem.Caption = TS.Translate(PackedStringTable.ReadPackedString(2899));
            this.openButtonItem.Id = 2;
            this.openButtonItem.Name = PackedStringTable.ReadPackedString(2908);
            // 
            // frameBindingSource
            // 
            this.frameBindingSource.AllowNew = false;
            this.frameBindingSource.DataSource = typeof(WellevioPacket);
            this.frameBindingSource.CurrentChanged += new System.EventHandler(this.HandleNoOp);
            // 
            // applyButton
            // 
            this.applyButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.applyButton.Location = new System.Drawing.Point(150, 5);
            this.applyButton.Name = PackedStringTable.ReadPackedString(2937);
            this.applyButton.Size = new System.Drawing.Size(175, 30);
            this.applyButton.TabIndex = 6;
            this.applyButton.Text = TS.Translate(PackedStringTable.ReadPackedString(1867));
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.OnStartClick);
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(11, 71);
            this.statusLabel.Name = PackedStringTable.ReadPackedString(2954);
            this.statusLabel.Size = new System.Drawing.Size(56, 13);
            this.statusLabel.TabIndex = 7;
            this.statusLabel.Text = TS.Translate(PackedStringTable.ReadPackedString(2975));
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 1500;
            this.refreshTimer.Tick += new System.EventHandler(this.OnRefreshTick);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar.Location = new System.Drawing.Point(220, 66);
            this.progressBar.Name = PackedStringTable.ReadPackedString(2994);
            this.progressBar.Size = new System.Drawing.Size(105, 18);
            this.progressBar.TabIndex = 28;
            this.progressBar.Visible = false;
            // 
            // countLabel
            // 
            this.countLabel.AutoSize = true;
            this.countLabel.Location = new System.Drawing.Point(111, 30);
            this.countLabel.Name = PackedStringTable.ReadPackedString(3023);
            this.countLabel.Size = new System.Drawing.Size(29, 13);
            this.countLabel.TabIndex = 34;
            this.countLabel.Text = TS.Translate(PackedStringTable.ReadPackedString(3036));
            this.countLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // intervalLabel
            // 
            this.intervalLabel.AutoSize = true;
            this.intervalLabel.Location = new System.Drawing.Point(111, 7);
            this.intervalLabel.Name = PackedStringTable.ReadPackedString(3045);
            this.intervalLabel.Size = new System.Drawing.Size(33, 13);
            this.intervalLabel.TabIndex = 31;
            this.intervalLabel.Text = TS.Translate(PackedStringTable.ReadPackedString(3058));
            this.intervalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hoursUpDown
            // 
            this.hoursUpDown.Location = new System.Drawing.Point(64, 27);
            this.hoursUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.hoursUpDown.Name = PackedStringTable.ReadPackedString(3069);
            this.hoursUpDown.Size = new System.Drawing.Size(41, 20);
            this.hoursUpDown.TabIndex = 33;
            this.hoursUpDown.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.hoursUpDown.ValueChanged += new System.EventHandler(this.OnSourceRadioChanged);
            // 
            // rangeUpDown
            // 
            this.rangeUpDown.Location = new System.Drawing.Point(64, 4);
            this.rangeUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rangeUpDown.Name = PackedStringTable.ReadPackedString(3088);
            this.rangeUpDown.Size = new System.Drawing.Size(41, 20);
            this.rangeUpDown.TabIndex = 30;
            this.rangeUpDown.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.rangeUpDown.ValueChanged += new System.EventHandler(this.OnSourceRadioChanged);
            // 
            // columnListTextBox
            // 
            this.columnListTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.columnListTextBox.Location = new System.Drawing.Point(599, 12);
            this.columnListTextBox.Name = PackedStringTable.ReadPackedString(3109);
            this.columnListTextBox.Size = new System.Drawing.Size(484, 20);
            this.columnListTextBox.TabIndex = 37;
            // 
            // pathLabel
            // 
            this.pathLabel.AutoSize = true;
            this.pathLabel.Location = new System.Drawing.Point(533, 16);
            this.pathLabel.Name = PackedStringTable.ReadPackedString(3140);
            this.pathLabel.Size = new System.Drawing.Size(60, 13);
            this.pathLabel.TabIndex = 36;
            this.pathLabel.Text = TS.Translate(PackedStringTable.ReadPackedString(3153));
            this.pathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lastHoursRadio
            // 
            this.lastHoursRadio.AutoSize = true;
            this.lastHoursRadio.Location = new System.Drawing.Point(10, 28);
            this.lastHoursRadio.Name = PackedStringTable.ReadPackedString(3176);
            this.lastHoursRadio.Size = new System.Drawing.Size(48, 17);
            this.lastHoursRadio.TabIndex = 32;
            this.lastHoursRadio.Text = TS.Translate(PackedStringTable.ReadPackedString(3203));
            this.lastHoursRadio.UseVisualStyleBackColor = true;
            this.lastHoursRadio.CheckedChanged += new System.EventHandler(this.OnSourceRadioChanged);
            // 
            // lastRangeRadio
            // 
            this.lastRangeRadio.AutoSize = true;
            this.lastRangeRadio.Checked = true;
            this.lastRangeRadio.Location = new System.Drawing.Point(10, 5);
            this.lastRangeRadio.Name = PackedStringTable.ReadPackedString(3214);
            this.lastRangeRadio.Size = new System.Drawing.Size(48, 17);
            this.lastRangeRadio.TabIndex = 29;
            this.lastRangeRadio.TabStop = true;
            this.lastRangeRadio.Text = TS.Translate(PackedStringTable.ReadPackedString(3203));
            this.lastRangeRadio.UseVisualStyleBackColor = true;
            this.lastRangeRadio.CheckedChanged += new System.EventHandler(this.OnSourceRadioChanged);
            // 
            // allRadio
            // 
            this.allRadio.AutoSize = true;
            this.allRadio.Location = new System.Drawing.Point(10, 50);
            this.allRadio.Name = PackedStringTable.ReadPackedString(3243);
            this.allRadio.Size = new System.Drawing.Size(102, 17);
            this.allRadio.TabIndex = 35;
            this.allRadio.Text = TS.Translate(PackedStringTable.ReadPackedString(3258));
            this.allRadio.UseVisualStyleBackColor = true;
            this.allRadio.CheckedChanged += new System.EventHandler(this.OnSourceRadioChanged);
            // 
            // autoRefreshCheck
            // 
            this.autoRefreshCheck.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.autoRefreshCheck.AutoSize = true;
            this.autoRefreshCheck.Checked = true;
            this.autoRefreshCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoRefreshCheck.Location = new System.Drawing.Point(10, 91);
            this.autoRefreshCheck.Name = PackedStringTable.ReadPackedString(3289);
            this.autoRefreshCheck.Size = new System.Drawing.Size(252, 17);
            this.autoRefreshCheck.TabIndex = 43;
            this.autoRefreshCheck.Text = TS.Translate(PackedStringTable.ReadPackedString(3310));
            this.autoRefreshCheck.UseVisualStyleBackColor = true;
            this.autoRefreshCheck.CheckedChanged += new System.EventHandler(this.OnAutoRefreshChanged);
            // 
            // browseButton
            // 
            this.browseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.browseButton.Location = new System.Drawing.Point(1089, 12);
            this.browseButton.Name = PackedStringTable.ReadPackedString(3403);
            this.browseButton.Size = new System.Drawing.Size(142, 21);
            this.browseButton.TabIndex = 48;
            this.browseButton.Text = TS.Translate(PackedStringTable.ReadPackedString(3418));
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.OnBrowseClick);
            // 
            // framesGrid
            // 
            this.framesGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.framesGrid.DataSource = this.frameBindingSource;
            this.framesGrid.Location = new System.Drawing.Point(3, 0);
            this.framesGrid.MainView = this.gridView;
            this.framesGrid.MenuManager = this.barManager;
            this.framesGrid.Name = PackedStringTable.ReadPackedString(3459);
            this.framesGrid.Size = new System.Drawing.Size(879, 561);
            this.framesGrid.TabIndex = 53;
            this.framesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.selectionColumn,
            this.timeColumn,
            this.detailColumn,
            this.directionColumn,
            this.lengthColumn,
            this.dataColumn,
            this.sequenceColumn,
            this.sourceColumn,
            this.channelColumn,
            this.typeColumn,
            this.commentColumn,
            this.targetColumn,
            this.statusColumn,
            this.searchColumn,
            this.indexColumn,
            this.offsetColumn,
            this.crcColumn,
            this.flagsColumn,
            this.versionColumn,
            this.lengthHeaderColumn,
            this.hashColumn});
            this.gridView.GridControl = this.framesGrid;
            this.gridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, PackedStringTable.ReadPackedString(3484), null, PackedStringTable.ReadPackedString(3499), PackedStringTable.ReadPackedString(3522))});
            this.gridView.Name = PackedStringTable.ReadPackedString(3525);
            this.gridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView.OptionsView.EnableAppearanceOddRow = true;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.sourceColumn, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridView.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.OnFramesRowCellClick);
            this.gridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.OnFramesRowStyle);
            this.gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnGridSelectionChanged);
            // 
            // selectionColumn
            // 
            this.selectionColumn.Caption = TS.Translate(PackedStringTable.ReadPackedString(3544));
            this.selectionColumn.FieldName = PackedStringTable.ReadPackedString(3544);
            this.selectionColumn.Name = PackedStringTable.ReadPackedString(3565);
            // 
            // timeColumn
            // 
            this.timeColumn.FieldName = PackedStringTable.ReadPackedString(3592);
            this.timeColumn.Name = PackedStringTable.ReadPackedString(3611);
            this.timeColumn.Visible = true;
            this.timeColumn.VisibleIndex = 0;
            this.timeColumn.Width = 47;
            // 
            // detailColumn
            // 
            this.detailColumn.Caption = TS.Translate(PackedStringTable.ReadPackedString(3636));
            this.detailColumn.FieldName = PackedStringTable.ReadPackedString(3663);
            this.detailColumn.FieldNameSortGroup = PackedStringTable.ReadPackedString(3678);
            this.detailColumn.Name = PackedStringTable.ReadPackedString(3687);
            this.detailColumn.Visible = true;
            this.detailColumn.VisibleIndex = 1;
            // 
            // directionColumn
            // 
            this.directionColumn.FieldName = PackedStringTable.ReadPackedString(3708);
            this.directionColumn.Name = PackedStringTable.ReadPackedString(1893);
            this.directionColumn.Visible = true;
            this.directionColumn.VisibleIndex = 3;
            this.directionColumn.Width = 41;
            // 
            // lengthColumn
            // 
            this.lengthColumn.FieldName = PackedStringTable.ReadPackedString(3733);
            this.lengthColumn.Name = PackedStringTable.ReadPackedString(1924);
            this.lengthColumn.Visible = true;
            this.lengthColumn.VisibleIndex = 4;
            this.lengthColumn.Width = 39;
            // 
            // dataColumn
            // 
            this.dataColumn.FieldName = PackedStringTable.ReadPackedString(3484);
            this.dataColumn.Name = PackedStringTable.ReadPackedString(3764);
            this.dataColumn.Visible = true;
            this.dataColumn.VisibleIndex = 6;
            this.dataColumn.Width = 78;
            // 
            // sequenceColumn
            // 
            this.sequenceColumn.FieldName = PackedStringTable.ReadPackedString(3785);
            this.sequenceColumn.Name = PackedStringTable.ReadPackedString(3800);
            this.sequenceColumn.Visible = true;
            this.sequenceColumn.VisibleIndex = 5;
            this.sequenceColumn.Width = 62;
            // 
            // sourceColumn
            // 
            this.sourceColumn.DisplayFormat.FormatString = PackedStringTable.ReadPackedString(3821);
            this.sourceColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.sourceColumn.FieldName = PackedStringTable.ReadPackedString(3678);
            this.sourceColumn.Name = PackedStringTable.ReadPackedString(1878);
            this.sourceColumn.OptionsColumn.ReadOnly = true;
            this.sourceColumn.Visible = true;
            this.sourceColumn.VisibleIndex = 2;
            this.sourceColumn.Width = 100;
            // 
            // channelColumn
            // 
            this.channelColumn.FieldName = PackedStringTable.ReadPackedString(3860);
            this.channelColumn.Name = PackedStringTable.ReadPackedString(3871);
            this.channelColumn.Width = 34;
            // 
            // typeColumn
            // 
            this.typeColumn.FieldName = PackedStringTable.ReadPackedString(3888);
            this.typeColumn.Name = PackedStringTable.ReadPackedString(3905);
            this.typeColumn.Width = 47;
            // 
            // commentColumn
            // 
            this.commentColumn.Caption = TS.Translate(PackedStringTable.ReadPackedString(3928));
            this.commentColumn.FieldName = PackedStringTable.ReadPackedString(3928);
            this.commentColumn.Name = PackedStringTable.ReadPackedString(3937);
            this.commentColumn.Width = 57;
            // 
            // targetColumn
            // 
            this.targetColumn.FieldName = PackedStringTable.ReadPackedString(3952);
            this.targetColumn.Name = PackedStringTable.ReadPackedString(3959);
            this.targetColumn.OptionsColumn.ReadOnly = true;
            this.targetColumn.Width = 77;
            // 
            // statusColumn
            // 
            this.statusColumn.Caption = TS.Translate(PackedStringTable.ReadPackedString(3972));
            this.statusColumn.FieldName = PackedStringTable.ReadPackedString(3983);
            this.statusColumn.Name = PackedStringTable.ReadPackedString(3996);
            this.statusColumn.Visible = true;
            this.statusColumn.VisibleIndex = 7;
            this.statusColumn.Width = 204;
            // 
            // searchColumn
            // 
            this.searchColumn.FieldName = PackedStringTable.ReadPackedString(4013);
            this.searchColumn.Name = PackedStringTable.ReadPackedString(4034);
            this.searchColumn.OptionsColumn.ReadOnly = true;
            // 
            // indexColumn
            // 
            this.indexColumn.FieldName = PackedStringTable.ReadPackedString(4061);
            this.indexColumn.Name = PackedStringTable.ReadPackedString(4061);
            this.indexColumn.OptionsColumn.ReadOnly = true;
            // 
            // offsetColumn
            // 
            this.offsetColumn.FieldName = PackedStringTable.ReadPackedString(4092);
            this.offsetColumn.Name = PackedStringTable.ReadPackedString(4092);
            this.offsetColumn.OptionsColumn.ReadOnly = true;
            // 
            // crcColumn
            // 
            this.crcColumn.FieldName = PackedStringTable.ReadPackedString(4131);
            this.crcColumn.Name = PackedStringTable.ReadPackedString(4131);
            this.crcColumn.OptionsColumn.ReadOnly = true;
            // 
            // flagsColumn
            // 
            this.flagsColumn.FieldName = PackedStringTable.ReadPackedString(4150);
            this.flagsColumn.Name = PackedStringTable.ReadPackedString(4150);
            this.flagsColumn.OptionsColumn.ReadOnly = true;
            // 
            // versionColumn
            // 
            this.versionColumn.FieldName = PackedStringTable.ReadPackedString(4169);
            this.versionColumn.Name = PackedStringTable.ReadPackedString(4169);
            this.versionColumn.OptionsColumn.ReadOnly = true;
            // 
            // lengthHeaderColumn
            // 
            this.lengthHeaderColumn.FieldName = PackedStringTable.ReadPackedString(4208);
            this.lengthHeaderColumn.Name = PackedStringTable.ReadPackedString(4208);
            this.lengthHeaderColumn.OptionsColumn.ReadOnly = true;
            // 
            // hashColumn
            // 
            this.hashColumn.FieldName = PackedStringTable.ReadPackedString(4233);
            this.hashColumn.Name = PackedStringTable.ReadPackedString(4233);
            this.hashColumn.OptionsColumn.ReadOnly = true;
            // 
            // selectAllButton
            // 
            this.selectAllButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.selectAllButton.Location = new System.Drawing.Point(150, 39);
            this.selectAllButton.Name = PackedStringTable.ReadPackedString(4258);
            this.selectAllButton.Size = new System.Drawing.Size(88, 21);
            this.selectAllButton.TabIndex = 63;
            this.selectAllButton.Text = TS.Translate(PackedStringTable.ReadPackedString(2072));
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.ConfirmAndImport);
            // 
            // columnCheckList
            // 
            this.columnCheckList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.columnCheckList.CheckOnClick = true;
            this.columnCheckList.FormattingEnabled = true;
            this.columnCheckList.Location = new System.Drawing.Point(8, 113);
            this.columnCheckList.Name = PackedStringTable.ReadPackedString(4269);
            this.columnCheckList.Size = new System.Drawing.Size(254, 49);
            this.columnCheckList.Sorted = true;
            this.columnCheckList.TabIndex = 64;
            this.columnCheckList.Click += new System.EventHandler(this.EnableApplyButton);
            this.columnCheckList.Leave += new System.EventHandler(this.SaveSettingsClick);
            // 
            // filterTimer
            // 
            this.filterTimer.Enabled = true;
            this.filterTimer.Interval = 2000;
            this.filterTimer.Tick += new System.EventHandler(this.OnPlaceholderClick);
            // 
            // filterTextBox
            // 
            this.filterTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.filterTextBox.Location = new System.Drawing.Point(8, 165);
            this.filterTextBox.Name = PackedStringTable.ReadPackedString(4292);
            this.filterTextBox.ReadOnly = true;
            this.filterTextBox.Size = new System.Drawing.Size(318, 20);
            this.filterTextBox.TabIndex = 69;
            this.filterTextBox.Text = TS.Translate(PackedStringTable.ReadPackedString(4311));
            this.filterTextBox.Leave += new System.EventHandler(this.OnSecondaryClick);
            // 
            // mainSplitter
            // 
            this.mainSplitter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mainSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.mainSplitter.Location = new System.Drawing.Point(12, 38);
            this.mainSplitter.Name = PackedStringTable.ReadPackedString(1643);
            // 
            // mainSplitter.Panel1
            // 
            this.mainSplitter.Panel1.Controls.Add(this.hexButton);
            this.mainSplitter.Panel1.Controls.Add(this.detailLabel);
            this.mainSplitter.Panel1.Controls.Add(this.detailTextBox);
            this.mainSplitter.Panel1.Controls.Add(this.buttonPanel);
            this.mainSplitter.Panel1.Controls.Add(this.framesGrid);
            // 
            // mainSplitter.Panel2
            // 
            this.mainSplitter.Panel2.Controls.Add(this.closeButton);
            this.mainSplitter.Panel2.Controls.Add(this.resetButton);
            this.mainSplitter.Panel2.Controls.Add(this.searchLabel);
            this.mainSplitter.Panel2.Controls.Add(this.editor);
            this.mainSplitter.Panel2.Controls.Add(this.filterTextBox);
            this.mainSplitter.Panel2.Controls.Add(this.applyButton);
            this.mainSplitter.Panel2.Controls.Add(this.columnCheckList);
            this.mainSplitter.Panel2.Controls.Add(this.statusLabel);
            this.mainSplitter.Panel2.Controls.Add(this.selectAllButton);
            this.mainSplitter.Panel2.Controls.Add(this.progressBar);
            this.mainSplitter.Panel2.Controls.Add(this.allRadio);
            this.mainSplitter.Panel2.Controls.Add(this.lastRangeRadio);
            this.mainSplitter.Panel2.Controls.Add(this.autoRefreshCheck);
            this.mainSplitter.Panel2.Controls.Add(this.lastHoursRadio);
            this.mainSplitter.Panel2.Controls.Add(this.countLabel);
            this.mainSplitter.Panel2.Controls.Add(this.rangeUpDown);
            this.mainSplitter.Panel2.Controls.Add(this.intervalLabel);
            this.mainSplitter.Panel2.Controls.Add(this.hoursUpDown);
            this.mainSplitter.Size = new System.Drawing.Size(1218, 595);
            this.mainSplitter.SplitterDistance = 885;
            this.mainSplitter.TabIndex = 74;
            // 
            // hexButton
            // 
            this.hexButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.hexButton.Location = new System.Drawing.Point(787, 566);
            this.hexButton.Name = PackedStringTable.ReadPackedString(4451);
            this.hexButton.Size = new System.Drawing.Size(95, 23);
            this.hexButton.TabIndex = 59;
            this.hexButton.Text = TS.Translate(PackedStringTable.ReadPackedString(4474));
            this.hexButton.UseVisualStyleBackColor = true;
            this.hexButton.Click += new System.EventHandler(this.SortGridColumns);
            // 
            // detailLabel
            // 
            this.detailLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.detailLabel.Location = new System.Drawing.Point(3, 572);
            this.detailLabel.Name = PackedStringTable.ReadPackedString(4499);
            this.detailLabel.Size = new System.Drawing.Size(28, 17);
            this.detailLabel.TabIndex = 55;
            this.detailLabel.Text = TS.Translate(PackedStringTable.ReadPackedString(4512));
            this.detailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // detailTextBox
            // 
            this.detailTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.detailTextBox.Location = new System.Drawing.Point(46, 569);
            this.detailTextBox.Name = PackedStringTable.ReadPackedString(4521);
            this.detailTextBox.Size = new System.Drawing.Size(201, 20);
            this.detailTextBox.TabIndex = 56;
            this.detailTextBox.Text = TS.Translate("");
            this.detailTextBox.TextChanged += new System.EventHandler(this.LoadKeywordsFromPattern);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonPanel.Controls.Add(this.firstToggleButton);
            this.buttonPanel.Controls.Add(this.exportButton);
            this.buttonPanel.Controls.Add(this.clearButton);
            this.buttonPanel.Controls.Add(this.copyButton);
            this.buttonPanel.Controls.Add(this.fifthToggleButton);
            this.buttonPanel.Location = new System.Drawing.Point(253, 566);
            this.buttonPanel.Name = PackedStringTable.ReadPackedString(4536);
            this.buttonPanel.Size = new System.Drawing.Size(528, 26);
            this.buttonPanel.TabIndex = 54;
            // 
            // firstToggleButton
            // 
            this.firstToggleButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.firstToggleButton.AutoSize = true;
            this.firstToggleButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.firstToggleButton.BackColor = System.Drawing.Color.Yellow;
            this.firstToggleButton.Location = new System.Drawing.Point(3, 3);
            this.firstToggleButton.Name = PackedStringTable.ReadPackedString(4569);
            this.firstToggleButton.Size = new System.Drawing.Size(70, 23);
            this.firstToggleButton.TabIndex = 30;
            this.firstToggleButton.Text = TS.Translate(PackedStringTable.ReadPackedString(4580));
            this.firstToggleButton.UseVisualStyleBackColor = false;
            this.firstToggleButton.Visible = false;
            this.firstToggleButton.Click += new System.EventHandler(this.FindNextMatch);
            // 
            // exportButton
            // 
            this.exportButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.exportButton.AutoSize = true;
            this.exportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.exportButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.exportButton.Location = new System.Drawing.Point(79, 3);
            this.exportButton.Name = PackedStringTable.ReadPackedString(4603);
            this.exportButton.Size = new System.Drawing.Size(70, 23);
            this.exportButton.TabIndex = 30;
            this.exportButton.Text = TS.Translate(PackedStringTable.ReadPackedString(4580));
            this.exportButton.UseVisualStyleBackColor = false;
            this.exportButton.Visible = false;
            this.exportButton.Click += new System.EventHandler(this.FindNextMatch);
            // 
            // clearButton
            // 
            this.clearButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.clearButton.AutoSize = true;
            this.clearButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.clearButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.clearButton.Location = new System.Drawing.Point(155, 3);
            this.clearButton.Name = PackedStringTable.ReadPackedString(4614);
            this.clearButton.Size = new System.Drawing.Size(70, 23);
            this.clearButton.TabIndex = 31;
            this.clearButton.Text = TS.Translate(PackedStringTable.ReadPackedString(4580));
            this.clearButton.UseVisualStyleBackColor = false;
            this.clearButton.Visible = false;
            this.clearButton.Click += new System.EventHandler(this.FindNextMatch);
            // 
            // copyButton
            // 
            this.copyButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.copyButton.AutoSize = true;
            this.copyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.copyButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.copyButton.Location = new System.Drawing.Point(231, 3);
            this.copyButton.Name = PackedStringTable.ReadPackedString(4625);
            this.copyButton.Size = new System.Drawing.Size(70, 23);
            this.copyButton.TabIndex = 32;
            this.copyButton.Text = TS.Translate(PackedStringTable.ReadPackedString(4580));
            this.copyButton.UseVisualStyleBackColor = false;
            this.copyButton.Visible = false;
            this.copyButton.Click += new System.EventHandler(this.FindNextMatch);
            // 
            // fifthToggleButton
            // 
            this.fifthToggleButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.fifthToggleButton.AutoSize = true;
            this.fifthToggleButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fifthToggleButton.BackColor = System.Drawing.Color.Plum;
            this.fifthToggleButton.Location = new System.Drawing.Point(307, 3);
            this.fifthToggleButton.Name = PackedStringTable.ReadPackedString(4636);
            this.fifthToggleButton.Size = new System.Drawing.Size(70, 23);
            this.fifthToggleButton.TabIndex = 33;
            this.fifthToggleButton.Text = TS.Translate(PackedStringTable.ReadPackedString(4580));
            this.fifthToggleButton.UseVisualStyleBackColor = false;
            this.fifthToggleButton.Visible = false;
            this.fifthToggleButton.Click += new System.EventHandler(this.FindNextMatch);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.closeButton.Location = new System.Drawing.Point(244, 39);
            this.closeButton.Name = PackedStringTable.ReadPackedString(4647);
            this.closeButton.Size = new System.Drawing.Size(80, 21);
            this.closeButton.TabIndex = 73;
            this.closeButton.Text = TS.Translate(PackedStringTable.ReadPackedString(4658));
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.ReloadGrid);
            // 
            // resetButton
            // 
            this.resetButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.resetButton.Location = new System.Drawing.Point(266, 138);
            this.resetButton.Name = PackedStringTable.ReadPackedString(4679);
            this.resetButton.Size = new System.Drawing.Size(58, 24);
            this.resetButton.TabIndex = 72;
            this.resetButton.Text = TS.Translate(PackedStringTable.ReadPackedString(4712));
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.LoadSettings);
            // 
            // searchLabel
            // 
            this.searchLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.searchLabel.AutoSize = true;
            this.searchLabel.Location = new System.Drawing.Point(12, 573);
            this.searchLabel.Name = PackedStringTable.ReadPackedString(4727);
            this.searchLabel.Size = new System.Drawing.Size(0, 13);
            this.searchLabel.TabIndex = 71;
            // 
            // editor
            // 
            this.editor.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.editor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.editor.Appearance.Text.BackColor = System.Drawing.SystemColors.Window;
            this.editor.Appearance.Text.BorderColor = System.Drawing.SystemColors.Window;
            this.editor.Appearance.Text.Font = new System.Drawing.Font(PackedStringTable.ReadPackedString(1485), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editor.Appearance.Text.Options.UseBackColor = true;
            this.editor.Appearance.Text.Options.UseFont = true;
            this.editor.Location = new System.Drawing.Point(8, 191);
            this.editor.MenuManager = this.barManager;
            this.editor.Name = PackedStringTable.ReadPackedString(4748);
            this.editor.Options.CopyPaste.MaintainDocumentSectionSettings = false;
            this.editor.Options.MailMerge.KeepLastParagraph = false;
            this.editor.ReadOnly = true;
            this.editor.Size = new System.Drawing.Size(317, 370);
            this.editor.TabIndex = 70;
            this.editor.ContentChanged += new System.EventHandler(this.OnIdleEvent);
            this.editor.DocumentLoaded += new System.EventHandler(this.OnPostLoad);
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(385, 11);
            this.refreshButton.Name = PackedStringTable.ReadPackedString(4777);
            this.refreshButton.Size = new System.Drawing.Size(105, 21);
            this.refreshButton.TabIndex = 79;
            this.refreshButton.Text = TS.Translate(PackedStringTable.ReadPackedString(4808));
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.LoadFocusedRowInfo);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1242, 645);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.mainSplitter);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.columnListTextBox);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.barDockLeft);
            this.Controls.Add(this.barDockRight);
            this.Controls.Add(this.barDockBottom);
            this.Controls.Add(this.barDockTop);
            this.Name = PackedStringTable.ReadPackedString(4841);
            this.Text = TS.Translate(PackedStringTable.ReadPackedString(4872));
            this.Load += new System.EventHandler(this.OnLoad);
            this.Shown += new System.EventHandler(this.HandleFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frameBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.framesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.mainSplitter.Panel1.ResumeLayout(false);
            this.mainSplitter.Panel1.PerformLayout();
            this.mainSplitter.Panel2.ResumeLayout(false);
            this.mainSplitter.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitter)).EndInit();
            this.mainSplitter.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
