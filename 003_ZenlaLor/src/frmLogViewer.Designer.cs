namespace ZenlaLor
{
    partial class frmLogViewer
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogViewer));
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            txtMessageFilter = new DevExpress.XtraEditors.TextEdit();
            cboSeverityFilter = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            chkLive = new DevExpress.XtraEditors.CheckEdit();
            lblSelection = new DevExpress.XtraEditors.LabelControl();
            btnApply = new DevExpress.XtraEditors.SimpleButton();
            ctlTimeRangeSelect1 = new ctlTimeRangeSelect();
            lblSummary = new DevExpress.XtraEditors.LabelControl();
            btnClearLogs = new DevExpress.XtraEditors.SimpleButton();
            btnZipForExport = new DevExpress.XtraEditors.SimpleButton();
            memoSelectedItemDetails = new DevExpress.XtraEditors.MemoEdit();
            txtLogFolder = new DevExpress.XtraEditors.ButtonEdit();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            logRecordBindingSource = new BindingSource(components);
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            colTime = new DevExpress.XtraGrid.Columns.GridColumn();
            colLogLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            colSrcApp = new DevExpress.XtraGrid.Columns.GridColumn();
            colFilterKey = new DevExpress.XtraGrid.Columns.GridColumn();
            colText = new DevExpress.XtraGrid.Columns.GridColumn();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemZipForExport = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemClearLogs = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemSummaryLabel = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemApply = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemLogLevelFilter = new DevExpress.XtraLayout.LayoutControlItem();
            splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            layoutItemMessageFilter = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemLogFolder = new DevExpress.XtraLayout.LayoutControlItem();
            timerUpdateLog = new System.Windows.Forms.Timer(components);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtMessageFilter.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cboSeverityFilter.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkLive.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memoSelectedItemDetails.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtLogFolder.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)logRecordBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemZipForExport).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemClearLogs).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemSummaryLabel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemApply).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemLogLevelFilter).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemMessageFilter).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemLogFolder).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(txtMessageFilter);
            layoutControl1.Controls.Add(cboSeverityFilter);
            layoutControl1.Controls.Add(chkLive);
            layoutControl1.Controls.Add(lblSelection);
            layoutControl1.Controls.Add(btnApply);
            layoutControl1.Controls.Add(ctlTimeRangeSelect1);
            layoutControl1.Controls.Add(lblSummary);
            layoutControl1.Controls.Add(btnClearLogs);
            layoutControl1.Controls.Add(btnZipForExport);
            layoutControl1.Controls.Add(memoSelectedItemDetails);
            layoutControl1.Controls.Add(txtLogFolder);
            layoutControl1.Controls.Add(gridControl1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            layoutControl1.Size = new Size(2172, 1284);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // txtMessageFilter
            // 
            txtMessageFilter.Location = new Point(99, 68);
            txtMessageFilter.Name = "txtMessageFilter";
            txtMessageFilter.Size = new Size(1947, 26);
            txtMessageFilter.StyleController = layoutControl1;
            txtMessageFilter.TabIndex = 10;
            txtMessageFilter.TextChanged += txtMessageFilter_TextChanged;
            // 
            // cboSeverityFilter
            // 
            cboSeverityFilter.Location = new Point(99, 25);
            cboSeverityFilter.Name = "cboSeverityFilter";
            cboSeverityFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cboSeverityFilter.Size = new Size(219, 26);
            cboSeverityFilter.StyleController = layoutControl1;
            cboSeverityFilter.TabIndex = 3;
            cboSeverityFilter.EditValueChanged += cboSeverityFilter_EditValueChanged;
            // 
            // chkLive
            // 
            chkLive.EditValue = true;
            chkLive.Location = new Point(12, 1240);
            chkLive.Name = "chkLive";
            chkLive.Properties.Caption = "Live";
            chkLive.Size = new Size(149, 27);
            chkLive.StyleController = layoutControl1;
            chkLive.TabIndex = 7;
            chkLive.CheckedChanged += chkLive_CheckedChanged;
            // 
            // lblSelection
            // 
            lblSelection.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblSelection.Location = new Point(595, 1246);
            lblSelection.Name = "lblSelection";
            lblSelection.Size = new Size(517, 19);
            lblSelection.StyleController = layoutControl1;
            lblSelection.TabIndex = 1;
            lblSelection.Text = "0 Selected   -   0 Minutes Ago";
            // 
            // btnApply
            // 
            btnApply.Location = new Point(2050, 12);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(110, 112);
            btnApply.StyleController = layoutControl1;
            btnApply.TabIndex = 2;
            btnApply.Text = "Apply";
            btnApply.Click += btnApply_Click;
            // 
            // ctlTimeRangeSelect1
            // 
            ctlTimeRangeSelect1.Location = new Point(323, 12);
            ctlTimeRangeSelect1.Margin = new Padding(3, 2, 3, 2);
            ctlTimeRangeSelect1.Name = "ctlTimeRangeSelect1";
            ctlTimeRangeSelect1.Size = new Size(1723, 52);
            ctlTimeRangeSelect1.TabIndex = 4;
            ctlTimeRangeSelect1.TimeRangeChanged += ctlTimeRangeSelect1_TimeRangeChanged;
            // 
            // lblSummary
            // 
            lblSummary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblSummary.Location = new Point(165, 1246);
            lblSummary.Name = "lblSummary";
            lblSummary.Size = new Size(416, 19);
            lblSummary.StyleController = layoutControl1;
            lblSummary.TabIndex = 1;
            lblSummary.Text = "0 Messages Visible   -   0 Messages Hidden";
            // 
            // btnClearLogs
            // 
            btnClearLogs.Location = new Point(1116, 1240);
            btnClearLogs.Name = "btnClearLogs";
            btnClearLogs.Size = new Size(533, 32);
            btnClearLogs.StyleController = layoutControl1;
            btnClearLogs.TabIndex = 8;
            btnClearLogs.Text = "Clear Logs";
            btnClearLogs.Click += btnClearLogs_Click;
            // 
            // btnZipForExport
            // 
            btnZipForExport.Location = new Point(1653, 1240);
            btnZipForExport.Name = "btnZipForExport";
            btnZipForExport.Size = new Size(507, 32);
            btnZipForExport.StyleController = layoutControl1;
            btnZipForExport.TabIndex = 9;
            btnZipForExport.Text = "ZIP For Export...";
            btnZipForExport.Click += btnZipForExport_Click;
            // 
            // memoSelectedItemDetails
            // 
            memoSelectedItemDetails.Location = new Point(12, 902);
            memoSelectedItemDetails.Name = "memoSelectedItemDetails";
            memoSelectedItemDetails.Size = new Size(2148, 334);
            memoSelectedItemDetails.StyleController = layoutControl1;
            memoSelectedItemDetails.TabIndex = 6;
            // 
            // txtLogFolder
            // 
            txtLogFolder.Location = new Point(99, 98);
            txtLogFolder.Name = "txtLogFolder";
            txtLogFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            txtLogFolder.Size = new Size(1947, 26);
            txtLogFolder.StyleController = layoutControl1;
            txtLogFolder.TabIndex = 0;
            txtLogFolder.ButtonPressed += txtLogFolder_ButtonPressed;
            txtLogFolder.TextChanged += txtLogFolder_TextChanged;
            txtLogFolder.DragDrop += txtLogFolder_DragDrop;
            txtLogFolder.DragEnter += txtLogFolder_DragEnter;
            // 
            // gridControl1
            // 
            gridControl1.DataSource = logRecordBindingSource;
            gridControl1.Location = new Point(12, 128);
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new Size(2148, 755);
            gridControl1.TabIndex = 5;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // logRecordBindingSource
            // 
            logRecordBindingSource.DataSource = typeof(LogRecord);
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colTime, colLogLevel, colSrcApp, colFilterKey, colText });
            gridView1.GridControl = gridControl1;
            gridView1.GroupCount = 1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsFind.Behavior = DevExpress.XtraEditors.FindPanelBehavior.Filter;
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsView.ShowAutoFilterRow = true;
            gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colSrcApp, DevExpress.Data.ColumnSortOrder.Ascending) });
            gridView1.RowCellStyle += gridView1_RowCellStyle;
            gridView1.SelectionChanged += gridView1_SelectionChanged;
            gridView1.FocusedRowChanged += gridView1_FocusedRowChanged;
            // 
            // colTime
            // 
            colTime.DisplayFormat.FormatString = "G";
            colTime.FieldName = "Time";
            colTime.MinWidth = 30;
            colTime.Name = "colTime";
            colTime.OptionsColumn.ReadOnly = true;
            colTime.Visible = true;
            colTime.VisibleIndex = 0;
            colTime.Width = 223;
            // 
            // colLogLevel
            // 
            colLogLevel.FieldName = "LogLevel";
            colLogLevel.MinWidth = 30;
            colLogLevel.Name = "colLogLevel";
            colLogLevel.OptionsColumn.ReadOnly = true;
            colLogLevel.Visible = true;
            colLogLevel.VisibleIndex = 1;
            colLogLevel.Width = 117;
            // 
            // colSrcApp
            // 
            colSrcApp.FieldName = "SrcApp";
            colSrcApp.MinWidth = 30;
            colSrcApp.Name = "colSrcApp";
            colSrcApp.OptionsColumn.ReadOnly = true;
            colSrcApp.Visible = true;
            colSrcApp.VisibleIndex = 2;
            colSrcApp.Width = 112;
            // 
            // colFilterKey
            // 
            colFilterKey.FieldName = "FilterKey";
            colFilterKey.MinWidth = 30;
            colFilterKey.Name = "colFilterKey";
            colFilterKey.OptionsColumn.ReadOnly = true;
            colFilterKey.Visible = true;
            colFilterKey.VisibleIndex = 2;
            colFilterKey.Width = 167;
            // 
            // colText
            // 
            colText.FieldName = "Text";
            colText.MinWidth = 30;
            colText.Name = "colText";
            colText.Visible = true;
            colText.VisibleIndex = 3;
            colText.Width = 1605;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem4, layoutItemZipForExport, layoutItemClearLogs, layoutItemSummaryLabel, layoutControlItem13, layoutItemApply, layoutControlItem2, emptySpaceItem1, layoutControlItem3, layoutItemLogLevelFilter, splitterItem1, simpleSeparator1, layoutItemMessageFilter, layoutItemLogFolder });
            Root.Name = "Root";
            Root.Size = new Size(2172, 1284);
            Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = gridControl1;
            layoutControlItem1.Location = new Point(0, 116);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(2152, 759);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = memoSelectedItemDetails;
            layoutControlItem4.Location = new Point(0, 890);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(2152, 338);
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutItemZipForExport
            // 
            layoutItemZipForExport.Control = btnZipForExport;
            layoutItemZipForExport.Location = new Point(1641, 1228);
            layoutItemZipForExport.Name = "layoutItemZipForExport";
            layoutItemZipForExport.Size = new Size(511, 36);
            layoutItemZipForExport.TextSize = new Size(0, 0);
            layoutItemZipForExport.TextVisible = false;
            // 
            // layoutItemClearLogs
            // 
            layoutItemClearLogs.Control = btnClearLogs;
            layoutItemClearLogs.Location = new Point(1104, 1228);
            layoutItemClearLogs.Name = "layoutItemClearLogs";
            layoutItemClearLogs.Size = new Size(537, 36);
            layoutItemClearLogs.TextSize = new Size(0, 0);
            layoutItemClearLogs.TextVisible = false;
            // 
            // layoutItemSummaryLabel
            // 
            layoutItemSummaryLabel.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            layoutItemSummaryLabel.Control = lblSummary;
            layoutItemSummaryLabel.Location = new Point(153, 1228);
            layoutItemSummaryLabel.Name = "layoutItemSummaryLabel";
            layoutItemSummaryLabel.Size = new Size(420, 36);
            layoutItemSummaryLabel.TextSize = new Size(0, 0);
            layoutItemSummaryLabel.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = ctlTimeRangeSelect1;
            layoutControlItem13.Location = new Point(311, 0);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Size = new Size(1727, 56);
            layoutControlItem13.TextSize = new Size(0, 0);
            layoutControlItem13.TextVisible = false;
            // 
            // layoutItemApply
            // 
            layoutItemApply.Control = btnApply;
            layoutItemApply.Location = new Point(2038, 0);
            layoutItemApply.MinSize = new Size(114, 36);
            layoutItemApply.Name = "layoutItemApply";
            layoutItemApply.Size = new Size(114, 116);
            layoutItemApply.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutItemApply.TextSize = new Size(0, 0);
            layoutItemApply.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            layoutControlItem2.Control = lblSelection;
            layoutControlItem2.Location = new Point(583, 1228);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(521, 36);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(573, 1228);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(10, 36);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = chkLive;
            layoutControlItem3.Location = new Point(0, 1228);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(153, 36);
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutItemLogLevelFilter
            // 
            layoutItemLogLevelFilter.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            layoutItemLogLevelFilter.Control = cboSeverityFilter;
            layoutItemLogLevelFilter.Location = new Point(0, 0);
            layoutItemLogLevelFilter.Name = "layoutItemLogLevelFilter";
            layoutItemLogLevelFilter.Size = new Size(310, 56);
            layoutItemLogLevelFilter.Text = "Severity";
            layoutItemLogLevelFilter.TextSize = new Size(75, 19);
            // 
            // splitterItem1
            // 
            splitterItem1.AllowHotTrack = true;
            splitterItem1.Location = new Point(0, 875);
            splitterItem1.Name = "splitterItem1";
            splitterItem1.Size = new Size(2152, 15);
            // 
            // simpleSeparator1
            // 
            simpleSeparator1.AllowHotTrack = false;
            simpleSeparator1.Location = new Point(310, 0);
            simpleSeparator1.Name = "simpleSeparator1";
            simpleSeparator1.Size = new Size(1, 56);
            // 
            // layoutItemMessageFilter
            // 
            layoutItemMessageFilter.Control = txtMessageFilter;
            layoutItemMessageFilter.Location = new Point(0, 56);
            layoutItemMessageFilter.Name = "layoutItemMessageFilter";
            layoutItemMessageFilter.Size = new Size(2038, 30);
            layoutItemMessageFilter.Text = "Message";
            layoutItemMessageFilter.TextSize = new Size(75, 19);
            // 
            // layoutItemLogFolder
            // 
            layoutItemLogFolder.Control = txtLogFolder;
            layoutItemLogFolder.Location = new Point(0, 86);
            layoutItemLogFolder.Name = "layoutItemLogFolder";
            layoutItemLogFolder.Size = new Size(2038, 30);
            layoutItemLogFolder.Text = "Log Folder";
            layoutItemLogFolder.TextSize = new Size(75, 19);
            // 
            // timerUpdateLog
            // 
            timerUpdateLog.Interval = 3000;
            timerUpdateLog.Tick += timerUpdateLog_Tick;
            // 
            // frmLogViewer
            // 
            AutoScaleDimensions = new SizeF(9F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(2172, 1284);
            Controls.Add(layoutControl1);
            IconOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("frmLogViewer.IconOptions.SvgImage");
            Name = "frmLogViewer";
            Text = "IR Log Viewer";
            Shown += frmLogViewer_Shown;
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)txtMessageFilter.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cboSeverityFilter.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkLive.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)memoSelectedItemDetails.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtLogFolder.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)logRecordBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemZipForExport).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemClearLogs).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemSummaryLabel).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemApply).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemLogLevelFilter).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemMessageFilter).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemLogFolder).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.ButtonEdit txtLogFolder;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLogFolder;
        private DevExpress.XtraEditors.SimpleButton btnClearLogs;
        private DevExpress.XtraEditors.SimpleButton btnZipForExport;
        private DevExpress.XtraEditors.MemoEdit memoSelectedItemDetails;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemZipForExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemClearLogs;
        private DevExpress.XtraEditors.LabelControl lblSummary;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSummaryLabel;
        private ctlTimeRangeSelect ctlTimeRangeSelect1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemApply;
        private System.Windows.Forms.BindingSource logRecordBindingSource;
        private DevExpress.XtraEditors.LabelControl lblSelection;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.CheckEdit chkLive;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private System.Windows.Forms.Timer timerUpdateLog;
        private DevExpress.XtraGrid.Columns.GridColumn colTime;
        private DevExpress.XtraGrid.Columns.GridColumn colLogLevel;
        private DevExpress.XtraGrid.Columns.GridColumn colSrcApp;
        private DevExpress.XtraGrid.Columns.GridColumn colFilterKey;
        private DevExpress.XtraGrid.Columns.GridColumn colText;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cboSeverityFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLogLevelFilter;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraEditors.TextEdit txtMessageFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemMessageFilter;
    }
}
