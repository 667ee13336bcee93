namespace App.Schematics
{
    partial class EndVisitForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton btnDoneEndVisit;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private EntityListView ctlEntityListEndVisitors;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemEndVisitors;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit irHyperlinkEditSelectDoor;
        private System.Windows.Forms.Label lblInstructions;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditComPort;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemComPort;
        private DevExpress.XtraEditors.SimpleButton btnSearchPort;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit irHyperlinkEditCardFormat;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCardFormat;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSelectDoor;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditReaderDirection;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSelectReaderDirection;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraEditors.ImageComboBoxEdit ComboBoxComPortSifer;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton btnScanPortsSifer;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.LabelControl labelfeedback;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private System.Windows.Forms.Timer testColorTimer;
        private System.Windows.Forms.Timer timerClearBackupCardRead;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EndVisitForm));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.labelfeedback = new DevExpress.XtraEditors.LabelControl();
            this.btnScanPortsSifer = new DevExpress.XtraEditors.SimpleButton();
            this.imageComboBoxEditReaderDirection = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.btnSearchPort = new DevExpress.XtraEditors.SimpleButton();
            this.imageComboBoxEditComPort = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.btnDoneEndVisit = new DevExpress.XtraEditors.SimpleButton();
            this.ComboBoxComPortSifer = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemSelectReaderDirection = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemComPort = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.testColorTimer = new System.Windows.Forms.Timer(this.components);
            this.timerClearBackupCardRead = new System.Windows.Forms.Timer(this.components);
            this.irHyperlinkEditCardFormat = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.irHyperlinkEditSelectDoor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.ctlEntityListEndVisitors = new EntityListView();
            this.layoutControlItemEndVisitors = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSelectDoor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCardFormat = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditReaderDirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditComPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ComboBoxComPortSifer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectReaderDirection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irHyperlinkEditCardFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irHyperlinkEditSelectDoor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemEndVisitors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectDoor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCardFormat)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.labelfeedback);
            this.layoutControl1.Controls.Add(this.btnScanPortsSifer);
            this.layoutControl1.Controls.Add(this.imageComboBoxEditReaderDirection);
            this.layoutControl1.Controls.Add(this.irHyperlinkEditCardFormat);
            this.layoutControl1.Controls.Add(this.btnSearchPort);
            this.layoutControl1.Controls.Add(this.imageComboBoxEditComPort);
            this.layoutControl1.Controls.Add(this.lblInstructions);
            this.layoutControl1.Controls.Add(this.irHyperlinkEditSelectDoor);
            this.layoutControl1.Controls.Add(this.ctlEntityListEndVisitors);
            this.layoutControl1.Controls.Add(this.btnDoneEndVisit);
            this.layoutControl1.Controls.Add(this.ComboBoxComPortSifer);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(377, 328);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // labelfeedback
            // 
            this.labelfeedback.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelfeedback.Appearance.Options.UseFont = true;
            this.labelfeedback.Location = new System.Drawing.Point(24, 73);
            this.labelfeedback.Name = "lblInstructions";
            this.labelfeedback.Size = new System.Drawing.Size(329, 25);
            this.labelfeedback.StyleController = this.layoutControl1;
            this.labelfeedback.TabIndex = 14;
            this.labelfeedback.Text = IXLAVO.Util.TS.Translate("");
            this.labelfeedback.Visible = false;
            // 
            // btnScanPortsSifer
            // 
            this.btnScanPortsSifer.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnScanPortsSifer.ImageOptions.Image")));
            this.btnScanPortsSifer.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnScanPortsSifer.Location = new System.Drawing.Point(323, 47);
            this.btnScanPortsSifer.Name = "btnScanPortsSifer";
            this.btnScanPortsSifer.Size = new System.Drawing.Size(30, 22);
            this.btnScanPortsSifer.StyleController = this.layoutControl1;
            this.btnScanPortsSifer.TabIndex = 13;
            this.btnScanPortsSifer.ToolTip = "Scan for new COM ports";
            this.btnScanPortsSifer.Click += new System.EventHandler(this.btnScanPortsSifer_Click);
            // 
            // imageComboBoxEditReaderDirection
            // 
            this.imageComboBoxEditReaderDirection.Location = new System.Drawing.Point(153, 71);
            this.imageComboBoxEditReaderDirection.Name = "comboBoxEditReaderDirection";
            this.imageComboBoxEditReaderDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageComboBoxEditReaderDirection.Size = new System.Drawing.Size(200, 20);
            this.imageComboBoxEditReaderDirection.StyleController = this.layoutControl1;
            this.imageComboBoxEditReaderDirection.TabIndex = 12;
            this.imageComboBoxEditReaderDirection.EditValueChanged += new System.EventHandler(this.imageComboBoxEditReaderDirection_EditValueChanged);
            // 
            // btnSearchPort
            // 
            this.btnSearchPort.ImageOptions.SvgImage = ImageResources.Icon_Search;
            this.btnSearchPort.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
            this.btnSearchPort.Location = new System.Drawing.Point(318, 47);
            this.btnSearchPort.Name = "btnSearchPort";
            this.btnSearchPort.Size = new System.Drawing.Size(35, 24);
            this.btnSearchPort.StyleController = this.layoutControl1;
            this.btnSearchPort.TabIndex = 10;
            this.btnSearchPort.Click += new System.EventHandler(this.btnScanPorts_Click);
            // 
            // imageComboBoxEditComPort
            // 
            this.imageComboBoxEditComPort.Location = new System.Drawing.Point(153, 47);
            this.imageComboBoxEditComPort.Name = "imageComboBoxEditComPort";
            this.imageComboBoxEditComPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageComboBoxEditComPort.Size = new System.Drawing.Size(161, 20);
            this.imageComboBoxEditComPort.StyleController = this.layoutControl1;
            this.imageComboBoxEditComPort.TabIndex = 9;
            this.imageComboBoxEditComPort.EditValueChanged += new System.EventHandler(this.imageComboBoxEditComPort_EditValueChanged);
            // 
            // lblInstructions
            // 
            this.lblInstructions.Location = new System.Drawing.Point(12, 114);
            this.lblInstructions.Name = "labelDescription";
            this.lblInstructions.Size = new System.Drawing.Size(353, 29);
            this.lblInstructions.TabIndex = 8;
            // 
            // btnDoneEndVisit
            // 
            this.btnDoneEndVisit.Location = new System.Drawing.Point(12, 294);
            this.btnDoneEndVisit.Name = "btnDoneEndVisit";
            this.btnDoneEndVisit.Size = new System.Drawing.Size(353, 22);
            this.btnDoneEndVisit.StyleController = this.layoutControl1;
            this.btnDoneEndVisit.TabIndex = 5;
            this.btnDoneEndVisit.Text = IXLAVO.Util.TS.Translate("Done");
            this.btnDoneEndVisit.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // ComboBoxComPortSifer
            // 
            this.ComboBoxComPortSifer.Location = new System.Drawing.Point(152, 46);
            this.ComboBoxComPortSifer.Name = "ComboBoxComPortSifer";
            this.ComboBoxComPortSifer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ComboBoxComPortSifer.Size = new System.Drawing.Size(168, 20);
            this.ComboBoxComPortSifer.StyleController = this.layoutControl1;
            this.ComboBoxComPortSifer.TabIndex = 0;
            this.ComboBoxComPortSifer.ToolTip = "Select Com port which console reader is connected to.";
            this.ComboBoxComPortSifer.EditValueChanged += new System.EventHandler(this.ComboBoxComPortSifer_EditValueChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItemEndVisitors,
            this.layoutControlItem3,
            this.tabbedControlGroup1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(377, 328);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnDoneEndVisit;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 282);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(357, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lblInstructions;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 102);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(357, 33);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup1;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(357, 102);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup1,
            this.layoutControlGroup2,
            this.layoutControlGroup3});
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemSelectDoor,
            this.layoutControlItemSelectReaderDirection});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(333, 55);
            this.layoutControlGroup1.Text = IXLAVO.Util.TS.Translate("Review");
            this.layoutControlGroup1.Shown += new System.EventHandler(this.layoutControlGroup1_Shown);
            // 
            // layoutControlItemSelectReaderDirection
            // 
            this.layoutControlItemSelectReaderDirection.Control = this.imageComboBoxEditReaderDirection;
            this.layoutControlItemSelectReaderDirection.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemSelectReaderDirection.Name = "layoutControlItemSelectReaderDirection";
            this.layoutControlItemSelectReaderDirection.Size = new System.Drawing.Size(333, 31);
            this.layoutControlItemSelectReaderDirection.Text = IXLAVO.Util.TS.Translate("Select Reader Direction");
            this.layoutControlItemSelectReaderDirection.TextSize = new System.Drawing.Size(117, 13);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemCardFormat,
            this.layoutControlItem4,
            this.layoutControlItemComPort});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(333, 55);
            this.layoutControlGroup2.Text = IXLAVO.Util.TS.Translate("Wiegand Console Reader");
            this.layoutControlGroup2.Shown += new System.EventHandler(this.layoutControlGroup2_Shown);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.btnSearchPort;
            this.layoutControlItem4.Location = new System.Drawing.Point(294, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(39, 55);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItemComPort
            // 
            this.layoutControlItemComPort.Control = this.imageComboBoxEditComPort;
            this.layoutControlItemComPort.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemComPort.Name = "layoutControlItemComPort";
            this.layoutControlItemComPort.Size = new System.Drawing.Size(294, 24);
            this.layoutControlItemComPort.Text = IXLAVO.Util.TS.Translate("Com Port");
            this.layoutControlItemComPort.TextSize = new System.Drawing.Size(117, 13);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem5,
            this.layoutControlItem6});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(333, 55);
            this.layoutControlGroup3.Text = IXLAVO.Util.TS.Translate("SIFER Enrolment Station");
            this.layoutControlGroup3.Shown += new System.EventHandler(this.layoutControlGroup3_Shown);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ComboBoxComPortSifer;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("SIFER Station Com Port:");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            this.layoutControlItem1.Size = new System.Drawing.Size(299, 26);
            this.layoutControlItem1.Text = IXLAVO.Util.TS.Translate("SIFER Station Com Port:");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(117, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnScanPortsSifer;
            this.layoutControlItem5.Location = new System.Drawing.Point(299, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(34, 26);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.labelfeedback;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(333, 29);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // testColorTimer
            // 
            this.testColorTimer.Interval = 750;
            this.testColorTimer.Tick += new System.EventHandler(this.testColorTimer_Tick);
            // 
            // timerClearBackupCardRead
            // 
            this.timerClearBackupCardRead.Enabled = true;
            this.timerClearBackupCardRead.Tick += new System.EventHandler(this.timerClearBackupCardRead_Tick);
            // 
            // irHyperlinkEditCardFormat
            // 
            this.irHyperlinkEditCardFormat.Location = new System.Drawing.Point(153, 71);
            this.irHyperlinkEditCardFormat.Name = "irHyperlinkEditCardFormat";
            this.irHyperlinkEditCardFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.irHyperlinkEditCardFormat.Properties.ReadOnly = false;
            this.irHyperlinkEditCardFormat.Size = new System.Drawing.Size(161, 20);
            this.irHyperlinkEditCardFormat.StyleController = this.layoutControl1;
            this.irHyperlinkEditCardFormat.TabIndex = 11;
            this.irHyperlinkEditCardFormat.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.irHyperlinkEditCardFormat_ButtonPressed);
            // 
            // irHyperlinkEditSelectDoor
            // 
            this.irHyperlinkEditSelectDoor.EditValue = "";
            this.irHyperlinkEditSelectDoor.Location = new System.Drawing.Point(153, 47);
            this.irHyperlinkEditSelectDoor.Name = "irHyperlinkEditSelectDoor";
            this.irHyperlinkEditSelectDoor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.irHyperlinkEditSelectDoor.Properties.ReadOnly = false;
            this.irHyperlinkEditSelectDoor.Size = new System.Drawing.Size(200, 20);
            this.irHyperlinkEditSelectDoor.StyleController = this.layoutControl1;
            this.irHyperlinkEditSelectDoor.TabIndex = 7;
            this.irHyperlinkEditSelectDoor.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.irHyperlinkEditSelectDoor_ButtonPressed);
            this.irHyperlinkEditSelectDoor.EditValueChanged += new System.EventHandler(this.irHyperlinkEditSelectDoor_EditValueChanged);
            // 
            // ctlEntityListEndVisitors
            // 
            this.ctlEntityListEndVisitors.AllowFilter = true;
            this.ctlEntityListEndVisitors.AllowModifyColumns = true;
            this.ctlEntityListEndVisitors.AllowSort = true;
            this.ctlEntityListEndVisitors.LayoutXml = resources.GetString("ctlEntityListEndVisitors.GridViewLayout");
            this.ctlEntityListEndVisitors.ListEmptyText = null;
            this.ctlEntityListEndVisitors.Location = new System.Drawing.Point(12, 147);
            this.ctlEntityListEndVisitors.Margin = new System.Windows.Forms.Padding(6);
            this.ctlEntityListEndVisitors.Name = "ctlEntityListEndVisitors";
            this.ctlEntityListEndVisitors.CurrentIndex = -1;
            this.ctlEntityListEndVisitors.LiveRefreshPaused = false;
            this.ctlEntityListEndVisitors.Size = new System.Drawing.Size(353, 143);
            this.ctlEntityListEndVisitors.TabIndex = 6;
            this.ctlEntityListEndVisitors.Load += new System.EventHandler(this.ctlEntityListEndVisitors_Load);
            // 
            // layoutControlItemEndVisitors
            // 
            this.layoutControlItemEndVisitors.Control = this.ctlEntityListEndVisitors;
            this.layoutControlItemEndVisitors.Location = new System.Drawing.Point(0, 135);
            this.layoutControlItemEndVisitors.Name = "layoutControlItemEndVisitors";
            this.layoutControlItemEndVisitors.Size = new System.Drawing.Size(357, 147);
            this.layoutControlItemEndVisitors.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemEndVisitors.TextVisible = false;
            // 
            // layoutControlItemSelectDoor
            // 
            this.layoutControlItemSelectDoor.Control = this.irHyperlinkEditSelectDoor;
            this.layoutControlItemSelectDoor.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemSelectDoor.Name = "layoutControlItemSelectDoor";
            this.layoutControlItemSelectDoor.Size = new System.Drawing.Size(333, 24);
            this.layoutControlItemSelectDoor.Text = IXLAVO.Util.TS.Translate("Select Door");
            this.layoutControlItemSelectDoor.TextSize = new System.Drawing.Size(117, 13);
            // 
            // layoutControlItemCardFormat
            // 
            this.layoutControlItemCardFormat.Control = this.irHyperlinkEditCardFormat;
            this.layoutControlItemCardFormat.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemCardFormat.Name = "layoutControlItemCardFormat";
            this.layoutControlItemCardFormat.Size = new System.Drawing.Size(294, 31);
            this.layoutControlItemCardFormat.Text = IXLAVO.Util.TS.Translate("Card Format");
            this.layoutControlItemCardFormat.TextSize = new System.Drawing.Size(117, 13);
            // 
            // EndVisitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 328);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.SvgImage = ImageResources.Icon_Card_Return;
            this.Name = "FrmEndVisit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Card Return");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmEndVisit_FormClosing);
            this.Load += new System.EventHandler(this.FrmEndVisit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditReaderDirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditComPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ComboBoxComPortSifer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectReaderDirection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irHyperlinkEditCardFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irHyperlinkEditSelectDoor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemEndVisitors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectDoor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCardFormat)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
