namespace ZenlaLor
{
    partial class ctlTimeRangeSelect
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
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.popupContainerInvestigateEventRange = new DevExpress.XtraEditors.PopupContainerControl();
            this.ctlEventTimeFilter1 = new ZenlaLor.ctlEventTimeFilter();
            this.popupInvestigateEventRange = new DevExpress.XtraEditors.PopupContainerEdit();
            this.dateEventTime = new DevExpress.XtraEditors.DateEdit();
            this.dateTo = new DevExpress.XtraEditors.DateEdit();
            this.dateFrom = new DevExpress.XtraEditors.DateEdit();
            this.cboTimeRangeUnits = new DevExpress.XtraEditors.ComboBoxEdit();
            this.spinTimeRange = new DevExpress.XtraEditors.SpinEdit();
            this.btnRefreshLive = new DevExpress.XtraEditors.SimpleButton();
            this.cboTimeRangeType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemPeriod = new DevExpress.XtraLayout.LayoutControlItem();
            this.grpInvestigateEvent = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemEventTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemInvestigateEventTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.grpDateRange = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemDateFrom = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemDateTo = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.grpRecentTime = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemTimeRange = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTimeRangeUnits = new DevExpress.XtraLayout.LayoutControlItem();
            this.grpFromNow = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemRefreshLive = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerInvestigateEventRange)).BeginInit();
            this.popupContainerInvestigateEventRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupInvestigateEventRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEventTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEventTime.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTimeRangeUnits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinTimeRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTimeRangeType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpInvestigateEvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEventTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemInvestigateEventTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDateRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRecentTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeRangeUnits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFromNow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRefreshLive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.popupContainerInvestigateEventRange);
            this.layoutControl1.Controls.Add(this.popupInvestigateEventRange);
            this.layoutControl1.Controls.Add(this.dateEventTime);
            this.layoutControl1.Controls.Add(this.dateTo);
            this.layoutControl1.Controls.Add(this.dateFrom);
            this.layoutControl1.Controls.Add(this.cboTimeRangeUnits);
            this.layoutControl1.Controls.Add(this.spinTimeRange);
            this.layoutControl1.Controls.Add(this.btnRefreshLive);
            this.layoutControl1.Controls.Add(this.cboTimeRangeType);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1958, 136);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // popupContainerInvestigateEventRange
            // 
            this.popupContainerInvestigateEventRange.Controls.Add(this.ctlEventTimeFilter1);
            this.popupContainerInvestigateEventRange.Location = new System.Drawing.Point(1318, 99);
            this.popupContainerInvestigateEventRange.Name = "popupContainerInvestigateEventRange";
            this.popupContainerInvestigateEventRange.Size = new System.Drawing.Size(641, 104);
            this.popupContainerInvestigateEventRange.TabIndex = 1;
            // 
            // ctlEventTimeFilter1
            // 
            this.ctlEventTimeFilter1.AutoSize = true;
            this.ctlEventTimeFilter1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctlEventTimeFilter1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEventTimeFilter1.Location = new System.Drawing.Point(0, 0);
            this.ctlEventTimeFilter1.Margin = new System.Windows.Forms.Padding(4);
            this.ctlEventTimeFilter1.Name = "ctlEventTimeFilter1";
            this.ctlEventTimeFilter1.Size = new System.Drawing.Size(641, 104);
            this.ctlEventTimeFilter1.TabIndex = 0;
            // 
            // popupInvestigateEventRange
            // 
            this.popupInvestigateEventRange.Location = new System.Drawing.Point(1745, 55);
            this.popupInvestigateEventRange.Name = "popupInvestigateEventRange";
            this.popupInvestigateEventRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupInvestigateEventRange.Properties.PopupControl = this.popupContainerInvestigateEventRange;
            this.popupInvestigateEventRange.Size = new System.Drawing.Size(201, 26);
            this.popupInvestigateEventRange.StyleController = this.layoutControl1;
            this.popupInvestigateEventRange.TabIndex = 8;
            this.popupInvestigateEventRange.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.popupInvestigateEventRange_CustomDisplayText);
            // 
            // dateEventTime
            // 
            this.dateEventTime.EditValue = null;
            this.dateEventTime.Location = new System.Drawing.Point(1648, 55);
            this.dateEventTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dateEventTime.Name = "dateEventTime";
            this.dateEventTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEventTime.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.dateEventTime.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEventTime.Properties.DisplayFormat.FormatString = "g";
            this.dateEventTime.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEventTime.Properties.EditFormat.FormatString = "g";
            this.dateEventTime.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEventTime.Properties.MaskSettings.Set("mask", "g");
            this.dateEventTime.Size = new System.Drawing.Size(93, 26);
            this.dateEventTime.StyleController = this.layoutControl1;
            this.dateEventTime.TabIndex = 7;
            this.dateEventTime.DateTimeChanged += new System.EventHandler(this.dateEdit3_DateTimeChanged);
            this.dateEventTime.EditValueChanged += new System.EventHandler(this.timeRange_EditValueChanged);
            // 
            // dateTo
            // 
            this.dateTo.EditValue = null;
            this.dateTo.Location = new System.Drawing.Point(1384, 55);
            this.dateTo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dateTo.Name = "dateTo";
            this.dateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateTo.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.dateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateTo.Properties.DisplayFormat.FormatString = "g";
            this.dateTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateTo.Properties.EditFormat.FormatString = "g";
            this.dateTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateTo.Properties.MaskSettings.Set("mask", "g");
            this.dateTo.Size = new System.Drawing.Size(168, 26);
            this.dateTo.StyleController = this.layoutControl1;
            this.dateTo.TabIndex = 6;
            this.dateTo.EditValueChanged += new System.EventHandler(this.timeRange_EditValueChanged);
            // 
            // dateFrom
            // 
            this.dateFrom.EditValue = null;
            this.dateFrom.Location = new System.Drawing.Point(1078, 55);
            this.dateFrom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateFrom.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.dateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateFrom.Properties.DisplayFormat.FormatString = "g";
            this.dateFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateFrom.Properties.EditFormat.FormatString = "g";
            this.dateFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateFrom.Properties.MaskSettings.Set("mask", "g");
            this.dateFrom.Size = new System.Drawing.Size(188, 26);
            this.dateFrom.StyleController = this.layoutControl1;
            this.dateFrom.TabIndex = 5;
            this.dateFrom.EditValueChanged += new System.EventHandler(this.timeRange_EditValueChanged);
            // 
            // cboTimeRangeUnits
            // 
            this.cboTimeRangeUnits.Location = new System.Drawing.Point(879, 55);
            this.cboTimeRangeUnits.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboTimeRangeUnits.Name = "cboTimeRangeUnits";
            this.cboTimeRangeUnits.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboTimeRangeUnits.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboTimeRangeUnits.Size = new System.Drawing.Size(103, 26);
            this.cboTimeRangeUnits.StyleController = this.layoutControl1;
            this.cboTimeRangeUnits.TabIndex = 4;
            this.cboTimeRangeUnits.EditValueChanged += new System.EventHandler(this.timeRange_EditValueChanged);
            // 
            // spinTimeRange
            // 
            this.spinTimeRange.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinTimeRange.Location = new System.Drawing.Point(743, 54);
            this.spinTimeRange.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spinTimeRange.Name = "spinTimeRange";
            this.spinTimeRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinTimeRange.Size = new System.Drawing.Size(132, 28);
            this.spinTimeRange.StyleController = this.layoutControl1;
            this.spinTimeRange.TabIndex = 3;
            this.spinTimeRange.EditValueChanged += new System.EventHandler(this.timeRange_EditValueChanged);
            // 
            // btnRefreshLive
            // 
            this.btnRefreshLive.Location = new System.Drawing.Point(532, 52);
            this.btnRefreshLive.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnRefreshLive.Name = "btnRefreshLive";
            this.btnRefreshLive.Size = new System.Drawing.Size(105, 32);
            this.btnRefreshLive.StyleController = this.layoutControl1;
            this.btnRefreshLive.TabIndex = 2;
            this.btnRefreshLive.Text = "Refresh Live";
            this.btnRefreshLive.Click += new System.EventHandler(this.btnRefreshLive_Click);
            // 
            // cboTimeRangeType
            // 
            this.cboTimeRangeType.Location = new System.Drawing.Point(104, 55);
            this.cboTimeRangeType.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboTimeRangeType.Name = "cboTimeRangeType";
            this.cboTimeRangeType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboTimeRangeType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboTimeRangeType.Size = new System.Drawing.Size(401, 26);
            this.cboTimeRangeType.StyleController = this.layoutControl1;
            this.cboTimeRangeType.TabIndex = 0;
            this.cboTimeRangeType.SelectedValueChanged += new System.EventHandler(this.cboTimeRangeType_SelectedValueChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemPeriod,
            this.grpInvestigateEvent,
            this.grpDateRange,
            this.grpRecentTime,
            this.grpFromNow,
            this.emptySpaceItem1,
            this.simpleSeparator1,
            this.emptySpaceItem4});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1958, 136);
            this.Root.TextVisible = false;
            // 
            // layoutItemPeriod
            // 
            this.layoutItemPeriod.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemPeriod.Control = this.cboTimeRangeType;
            this.layoutItemPeriod.Location = new System.Drawing.Point(0, 0);
            this.layoutItemPeriod.Name = "layoutItemPeriod";
            this.layoutItemPeriod.Size = new System.Drawing.Size(497, 116);
            this.layoutItemPeriod.Text = "Period";
            this.layoutItemPeriod.TextSize = new System.Drawing.Size(80, 19);
            // 
            // grpInvestigateEvent
            // 
            this.grpInvestigateEvent.GroupBordersVisible = false;
            this.grpInvestigateEvent.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemEventTime,
            this.layoutItemInvestigateEventTime});
            this.grpInvestigateEvent.Location = new System.Drawing.Point(1544, 0);
            this.grpInvestigateEvent.Name = "grpInvestigateEvent";
            this.grpInvestigateEvent.Size = new System.Drawing.Size(394, 116);
            // 
            // layoutItemEventTime
            // 
            this.layoutItemEventTime.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemEventTime.Control = this.dateEventTime;
            this.layoutItemEventTime.Location = new System.Drawing.Point(0, 0);
            this.layoutItemEventTime.Name = "layoutItemEventTime";
            this.layoutItemEventTime.Size = new System.Drawing.Size(189, 116);
            this.layoutItemEventTime.Text = "Event Time";
            this.layoutItemEventTime.TextSize = new System.Drawing.Size(80, 19);
            // 
            // layoutItemInvestigateEventTime
            // 
            this.layoutItemInvestigateEventTime.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemInvestigateEventTime.Control = this.popupInvestigateEventRange;
            this.layoutItemInvestigateEventTime.Location = new System.Drawing.Point(189, 0);
            this.layoutItemInvestigateEventTime.Name = "layoutItemInvestigateEventTime";
            this.layoutItemInvestigateEventTime.Size = new System.Drawing.Size(205, 116);
            this.layoutItemInvestigateEventTime.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemInvestigateEventTime.TextVisible = false;
            // 
            // grpDateRange
            // 
            this.grpDateRange.GroupBordersVisible = false;
            this.grpDateRange.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemDateFrom,
            this.layoutItemDateTo,
            this.emptySpaceItem3});
            this.grpDateRange.Location = new System.Drawing.Point(974, 0);
            this.grpDateRange.Name = "grpDateRange";
            this.grpDateRange.Size = new System.Drawing.Size(570, 116);
            // 
            // layoutItemDateFrom
            // 
            this.layoutItemDateFrom.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemDateFrom.Control = this.dateFrom;
            this.layoutItemDateFrom.Location = new System.Drawing.Point(0, 0);
            this.layoutItemDateFrom.Name = "layoutItemDateFrom";
            this.layoutItemDateFrom.Size = new System.Drawing.Size(284, 116);
            this.layoutItemDateFrom.Text = "From";
            this.layoutItemDateFrom.TextSize = new System.Drawing.Size(80, 19);
            // 
            // layoutItemDateTo
            // 
            this.layoutItemDateTo.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemDateTo.Control = this.dateTo;
            this.layoutItemDateTo.Location = new System.Drawing.Point(306, 0);
            this.layoutItemDateTo.Name = "layoutItemDateTo";
            this.layoutItemDateTo.Size = new System.Drawing.Size(264, 116);
            this.layoutItemDateTo.Text = "To";
            this.layoutItemDateTo.TextSize = new System.Drawing.Size(80, 19);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(284, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(22, 116);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // grpRecentTime
            // 
            this.grpRecentTime.GroupBordersVisible = false;
            this.grpRecentTime.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemTimeRange,
            this.layoutItemTimeRangeUnits});
            this.grpRecentTime.Location = new System.Drawing.Point(639, 0);
            this.grpRecentTime.Name = "grpRecentTime";
            this.grpRecentTime.Size = new System.Drawing.Size(335, 116);
            // 
            // layoutItemTimeRange
            // 
            this.layoutItemTimeRange.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemTimeRange.Control = this.spinTimeRange;
            this.layoutItemTimeRange.Location = new System.Drawing.Point(0, 0);
            this.layoutItemTimeRange.Name = "layoutItemTimeRange";
            this.layoutItemTimeRange.Size = new System.Drawing.Size(228, 116);
            this.layoutItemTimeRange.Text = "Last";
            this.layoutItemTimeRange.TextSize = new System.Drawing.Size(80, 19);
            // 
            // layoutItemTimeRangeUnits
            // 
            this.layoutItemTimeRangeUnits.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemTimeRangeUnits.Control = this.cboTimeRangeUnits;
            this.layoutItemTimeRangeUnits.Location = new System.Drawing.Point(228, 0);
            this.layoutItemTimeRangeUnits.Name = "layoutItemTimeRangeUnits";
            this.layoutItemTimeRangeUnits.Size = new System.Drawing.Size(107, 116);
            this.layoutItemTimeRangeUnits.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTimeRangeUnits.TextVisible = false;
            // 
            // grpFromNow
            // 
            this.grpFromNow.GroupBordersVisible = false;
            this.grpFromNow.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemRefreshLive,
            this.emptySpaceItem2});
            this.grpFromNow.Location = new System.Drawing.Point(509, 0);
            this.grpFromNow.Name = "grpFromNow";
            this.grpFromNow.Size = new System.Drawing.Size(120, 116);
            // 
            // layoutItemRefreshLive
            // 
            this.layoutItemRefreshLive.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemRefreshLive.Control = this.btnRefreshLive;
            this.layoutItemRefreshLive.Location = new System.Drawing.Point(11, 0);
            this.layoutItemRefreshLive.Name = "layoutItemRefreshLive";
            this.layoutItemRefreshLive.Size = new System.Drawing.Size(109, 116);
            this.layoutItemRefreshLive.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRefreshLive.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(11, 116);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(497, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(11, 116);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(508, 0);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(1, 116);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(629, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(10, 116);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ctlTimeRangeSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ctlTimeRangeSelect";
            this.Size = new System.Drawing.Size(1958, 136);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerInvestigateEventRange)).EndInit();
            this.popupContainerInvestigateEventRange.ResumeLayout(false);
            this.popupContainerInvestigateEventRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupInvestigateEventRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEventTime.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEventTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTimeRangeUnits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinTimeRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTimeRangeType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpInvestigateEvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEventTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemInvestigateEventTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDateRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDateFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDateTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRecentTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeRangeUnits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFromNow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRefreshLive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.DateEdit dateEventTime;
        private DevExpress.XtraEditors.DateEdit dateTo;
        private DevExpress.XtraEditors.DateEdit dateFrom;
        private DevExpress.XtraEditors.ComboBoxEdit cboTimeRangeUnits;
        private DevExpress.XtraEditors.SpinEdit spinTimeRange;
        private DevExpress.XtraEditors.SimpleButton btnRefreshLive;
        private DevExpress.XtraEditors.ComboBoxEdit cboTimeRangeType;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPeriod;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRefreshLive;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTimeRange;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTimeRangeUnits;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemDateFrom;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemDateTo;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemEventTime;
        private DevExpress.XtraLayout.LayoutControlGroup grpInvestigateEvent;
        private DevExpress.XtraLayout.LayoutControlGroup grpDateRange;
        private DevExpress.XtraLayout.LayoutControlGroup grpRecentTime;
        private DevExpress.XtraLayout.LayoutControlGroup grpFromNow;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraEditors.PopupContainerEdit popupInvestigateEventRange;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemInvestigateEventTime;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerInvestigateEventRange;
        private ctlEventTimeFilter ctlEventTimeFilter1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
    }
}
