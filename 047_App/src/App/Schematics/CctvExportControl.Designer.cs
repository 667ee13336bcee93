namespace App.Schematics
{
    partial class CctvExportControl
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
            this.chkCurrentFrame = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.txtFileName = new DevExpress.XtraEditors.ButtonEdit();
            this.trackBarBefore = new DevExpress.XtraEditors.TrackBarControl();
            this.trackBarAfter = new DevExpress.XtraEditors.TrackBarControl();
            this.txtComment = new DevExpress.XtraEditors.ButtonEdit();
            this.btnSaveClipToEvidenceVault = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveClipAs = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveSnapshotToEvidenceVault = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveSnapshotAs = new DevExpress.XtraEditors.SimpleButton();
            this.dateEditExportTime = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemExportTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupExportSnapshot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSaveSnapshotAs = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutGroupExportVideo = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSaveClipAs = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem2 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemTimeAfter = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTimeBefore = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCurrentFrame = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCurrentFrame.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBefore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBefore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAfter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditExportTime.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditExportTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExportTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupExportSnapshot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveSnapshotAs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupExportVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveClipAs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeBefore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCurrentFrame)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AutoScroll = false;
            this.layoutControl1.Controls.Add(this.chkCurrentFrame);
            this.layoutControl1.Controls.Add(this.panelControl1);
            this.layoutControl1.Controls.Add(this.trackBarBefore);
            this.layoutControl1.Controls.Add(this.trackBarAfter);
            this.layoutControl1.Controls.Add(this.txtComment);
            this.layoutControl1.Controls.Add(this.btnSaveClipToEvidenceVault);
            this.layoutControl1.Controls.Add(this.btnSaveClipAs);
            this.layoutControl1.Controls.Add(this.btnSaveSnapshotToEvidenceVault);
            this.layoutControl1.Controls.Add(this.btnSaveSnapshotAs);
            this.layoutControl1.Controls.Add(this.dateEditExportTime);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1248, 233, 975, 600);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(730, 588);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // chkCurrentFrame
            // 
            this.chkCurrentFrame.Location = new System.Drawing.Point(605, 85);
            this.chkCurrentFrame.Name = "chkCurrentFrame";
            this.chkCurrentFrame.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.chkCurrentFrame.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.chkCurrentFrame.Size = new System.Drawing.Size(118, 29);
            this.chkCurrentFrame.StyleController = this.layoutControl1;
            this.chkCurrentFrame.TabIndex = 14;
            this.chkCurrentFrame.CheckedChanged += new System.EventHandler(this.chkCurrentFrame_CheckedChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.txtFileName);
            this.panelControl1.Location = new System.Drawing.Point(7, 31);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(716, 26);
            this.panelControl1.TabIndex = 13;
            // 
            // txtFileName
            // 
            this.txtFileName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFileName.Location = new System.Drawing.Point(0, 0);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtFileName.Properties.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtFileName_ButtonPressed);
            this.txtFileName.Size = new System.Drawing.Size(716, 26);
            this.txtFileName.TabIndex = 0;
            // 
            // trackBarBefore
            // 
            this.trackBarBefore.EditValue = null;
            this.trackBarBefore.Location = new System.Drawing.Point(377, 335);
            this.trackBarBefore.Name = "trackBarBefore";
            this.trackBarBefore.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trackBarBefore.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.trackBarBefore.Properties.Maximum = 60;
            this.trackBarBefore.Properties.ShowValueToolTip = true;
            this.trackBarBefore.Size = new System.Drawing.Size(338, 69);
            this.trackBarBefore.StyleController = this.layoutControl1;
            this.trackBarBefore.TabIndex = 12;
            this.trackBarBefore.BeforeShowValueToolTip += new DevExpress.XtraEditors.TrackBarValueToolTipEventHandler(this.trackBarBefore_BeforeShowValueToolTip);
            this.trackBarBefore.EditValueChanged += new System.EventHandler(this.trackBarBefore_EditValueChanged);
            // 
            // trackBarAfter
            // 
            this.trackBarAfter.EditValue = null;
            this.trackBarAfter.Location = new System.Drawing.Point(377, 432);
            this.trackBarAfter.Name = "trackBarAfter";
            this.trackBarAfter.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trackBarAfter.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.trackBarAfter.Properties.Maximum = 60;
            this.trackBarAfter.Properties.ShowValueToolTip = true;
            this.trackBarAfter.Size = new System.Drawing.Size(338, 69);
            this.trackBarAfter.StyleController = this.layoutControl1;
            this.trackBarAfter.TabIndex = 11;
            this.trackBarAfter.BeforeShowValueToolTip += new DevExpress.XtraEditors.TrackBarValueToolTipEventHandler(this.trackBarAfter_BeforeShowValueToolTip);
            this.trackBarAfter.EditValueChanged += new System.EventHandler(this.trackBarAfter_EditValueChanged);
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(7, 142);
            this.txtComment.Name = "txtComment";
            this.txtComment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtComment.Size = new System.Drawing.Size(716, 28);
            this.txtComment.StyleController = this.layoutControl1;
            this.txtComment.TabIndex = 10;
            this.txtComment.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtComment_ButtonPressed);
            // 
            // btnSaveClipToEvidenceVault
            // 
            this.btnSaveClipToEvidenceVault.Location = new System.Drawing.Point(377, 541);
            this.btnSaveClipToEvidenceVault.Name = "btnSaveClipToEvidenceVault";
            this.btnSaveClipToEvidenceVault.Size = new System.Drawing.Size(338, 32);
            this.btnSaveClipToEvidenceVault.StyleController = this.layoutControl1;
            this.btnSaveClipToEvidenceVault.TabIndex = 8;
            this.btnSaveClipToEvidenceVault.Text = IXLAVO.Util.TS.Translate("Save To Evidence Vault");
            this.btnSaveClipToEvidenceVault.Click += new System.EventHandler(this.btnSaveClipToEvidenceVault_Click);
            // 
            // btnSaveClipAs
            // 
            this.btnSaveClipAs.Location = new System.Drawing.Point(377, 505);
            this.btnSaveClipAs.Name = "btnSaveClipAs";
            this.btnSaveClipAs.Size = new System.Drawing.Size(338, 32);
            this.btnSaveClipAs.StyleController = this.layoutControl1;
            this.btnSaveClipAs.TabIndex = 7;
            this.btnSaveClipAs.Text = IXLAVO.Util.TS.Translate("Save As...");
            this.btnSaveClipAs.Click += new System.EventHandler(this.btnSaveClipAs_Click);
            // 
            // btnSaveSnapshotToEvidenceVault
            // 
            this.btnSaveSnapshotToEvidenceVault.Location = new System.Drawing.Point(15, 541);
            this.btnSaveSnapshotToEvidenceVault.Name = "btnSaveSnapshotToEvidenceVault";
            this.btnSaveSnapshotToEvidenceVault.Size = new System.Drawing.Size(342, 32);
            this.btnSaveSnapshotToEvidenceVault.StyleController = this.layoutControl1;
            this.btnSaveSnapshotToEvidenceVault.TabIndex = 6;
            this.btnSaveSnapshotToEvidenceVault.Text = IXLAVO.Util.TS.Translate("Save To Evidence Vault");
            this.btnSaveSnapshotToEvidenceVault.Click += new System.EventHandler(this.btnSaveSnapshotToEvidenceVault_Click);
            // 
            // btnSaveSnapshotAs
            // 
            this.btnSaveSnapshotAs.Location = new System.Drawing.Point(15, 505);
            this.btnSaveSnapshotAs.Name = "btnSaveSnapshotAs";
            this.btnSaveSnapshotAs.Size = new System.Drawing.Size(342, 32);
            this.btnSaveSnapshotAs.StyleController = this.layoutControl1;
            this.btnSaveSnapshotAs.TabIndex = 5;
            this.btnSaveSnapshotAs.Text = IXLAVO.Util.TS.Translate("Save As...");
            this.btnSaveSnapshotAs.Click += new System.EventHandler(this.btnSaveSnapshotAs_Click);
            // 
            // dateEditExportTime
            // 
            this.dateEditExportTime.DateTimeOffset = new System.DateTimeOffset(1, 1, 1, 0, 0, 0, 0, System.TimeSpan.Parse("00:00:00"));
            this.dateEditExportTime.EditValue = null;
            this.dateEditExportTime.Location = new System.Drawing.Point(7, 85);
            this.dateEditExportTime.Name = "dateEditExportTime";
            this.dateEditExportTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditExportTime.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.dateEditExportTime.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditExportTime.Properties.EnableOffsetEditor = true;
            this.dateEditExportTime.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dateEditExportTime.Size = new System.Drawing.Size(594, 28);
            this.dateEditExportTime.StyleController = this.layoutControl1;
            this.dateEditExportTime.TabIndex = 4;
            this.dateEditExportTime.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.dateEditExportTime_InvalidValue);
            this.dateEditExportTime.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.dateEditExportTime_EditValueChanging);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemExportTime,
            this.layoutGroupExportSnapshot,
            this.layoutGroupExportVideo,
            this.layoutControlItem8,
            this.layoutControlItem7,
            this.layoutItemCurrentFrame});
            this.Root.Name = "Root";
            this.Root.OptionsItemText.TextToControlDistance = 5;
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.Root.Size = new System.Drawing.Size(730, 588);
            this.Root.TextVisible = false;
            // 
            // layoutItemExportTime
            // 
            this.layoutItemExportTime.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutItemExportTime.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemExportTime.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemExportTime.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemExportTime.Control = this.dateEditExportTime;
            this.layoutItemExportTime.Location = new System.Drawing.Point(0, 54);
            this.layoutItemExportTime.Name = "layoutItemExportTime";
            this.layoutItemExportTime.Size = new System.Drawing.Size(598, 57);
            this.layoutItemExportTime.Text = IXLAVO.Util.TS.Translate("Export Time");
            this.layoutItemExportTime.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemExportTime.TextSize = new System.Drawing.Size(118, 19);
            // 
            // layoutGroupExportSnapshot
            // 
            this.layoutGroupExportSnapshot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutItemSaveSnapshotAs,
            this.simpleLabelItem1,
            this.emptySpaceItem1});
            this.layoutGroupExportSnapshot.Location = new System.Drawing.Point(0, 167);
            this.layoutGroupExportSnapshot.Name = "layoutGroupExportSnapshot";
            this.layoutGroupExportSnapshot.OptionsItemText.TextToControlDistance = 5;
            this.layoutGroupExportSnapshot.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutGroupExportSnapshot.Size = new System.Drawing.Size(362, 411);
            this.layoutGroupExportSnapshot.Text = IXLAVO.Util.TS.Translate("Snapshot/Still");
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnSaveSnapshotToEvidenceVault;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 327);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(346, 36);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutItemSaveSnapshotAs
            // 
            this.layoutItemSaveSnapshotAs.Control = this.btnSaveSnapshotAs;
            this.layoutItemSaveSnapshotAs.Location = new System.Drawing.Point(0, 291);
            this.layoutItemSaveSnapshotAs.Name = "layoutItemSaveSnapshotAs";
            this.layoutItemSaveSnapshotAs.Size = new System.Drawing.Size(346, 36);
            this.layoutItemSaveSnapshotAs.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSaveSnapshotAs.TextVisible = false;
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItem1.MinSize = new System.Drawing.Size(143, 75);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Size = new System.Drawing.Size(346, 93);
            this.simpleLabelItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.simpleLabelItem1.Text = IXLAVO.Util.TS.Translate(" ");
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(118, 19);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 93);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 198);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(106, 198);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(346, 198);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutGroupExportVideo
            // 
            this.layoutGroupExportVideo.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutItemSaveClipAs,
            this.simpleLabelItem2,
            this.layoutItemTimeAfter,
            this.layoutItemTimeBefore});
            this.layoutGroupExportVideo.Location = new System.Drawing.Point(362, 167);
            this.layoutGroupExportVideo.Name = "layoutGroupExportVideo";
            this.layoutGroupExportVideo.OptionsItemText.TextToControlDistance = 5;
            this.layoutGroupExportVideo.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutGroupExportVideo.Size = new System.Drawing.Size(358, 411);
            this.layoutGroupExportVideo.Text = IXLAVO.Util.TS.Translate("Clip/Video");
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnSaveClipToEvidenceVault;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 327);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(342, 36);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutItemSaveClipAs
            // 
            this.layoutItemSaveClipAs.Control = this.btnSaveClipAs;
            this.layoutItemSaveClipAs.Location = new System.Drawing.Point(0, 291);
            this.layoutItemSaveClipAs.Name = "layoutItemSaveClipAs";
            this.layoutItemSaveClipAs.Size = new System.Drawing.Size(342, 36);
            this.layoutItemSaveClipAs.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSaveClipAs.TextVisible = false;
            // 
            // simpleLabelItem2
            // 
            this.simpleLabelItem2.AllowHotTrack = false;
            this.simpleLabelItem2.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.simpleLabelItem2.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItem2.MinSize = new System.Drawing.Size(143, 75);
            this.simpleLabelItem2.Name = "simpleLabelItem2";
            this.simpleLabelItem2.Size = new System.Drawing.Size(342, 97);
            this.simpleLabelItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.simpleLabelItem2.Text = IXLAVO.Util.TS.Translate(" ");
            this.simpleLabelItem2.TextSize = new System.Drawing.Size(118, 19);
            // 
            // layoutItemTimeAfter
            // 
            this.layoutItemTimeAfter.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemTimeAfter.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemTimeAfter.Control = this.trackBarAfter;
            this.layoutItemTimeAfter.Location = new System.Drawing.Point(0, 194);
            this.layoutItemTimeAfter.Name = "layoutItemTimeAfter";
            this.layoutItemTimeAfter.Size = new System.Drawing.Size(342, 97);
            this.layoutItemTimeAfter.Text = IXLAVO.Util.TS.Translate("Time After: 0s");
            this.layoutItemTimeAfter.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemTimeAfter.TextSize = new System.Drawing.Size(118, 19);
            // 
            // layoutItemTimeBefore
            // 
            this.layoutItemTimeBefore.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemTimeBefore.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemTimeBefore.Control = this.trackBarBefore;
            this.layoutItemTimeBefore.Location = new System.Drawing.Point(0, 97);
            this.layoutItemTimeBefore.Name = "layoutItemTimeBefore";
            this.layoutItemTimeBefore.Size = new System.Drawing.Size(342, 97);
            this.layoutItemTimeBefore.Text = IXLAVO.Util.TS.Translate("Time Before: 0s");
            this.layoutItemTimeBefore.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemTimeBefore.TextSize = new System.Drawing.Size(118, 19);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutControlItem8.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem8.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem8.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem8.Control = this.panelControl1;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(720, 54);
            this.layoutControlItem8.Text = IXLAVO.Util.TS.Translate("File Name");
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(118, 19);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutControlItem7.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem7.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem7.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem7.Control = this.txtComment;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 111);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(720, 56);
            this.layoutControlItem7.Text = IXLAVO.Util.TS.Translate("Comment");
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(118, 19);
            // 
            // layoutItemCurrentFrame
            // 
            this.layoutItemCurrentFrame.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutItemCurrentFrame.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemCurrentFrame.Control = this.chkCurrentFrame;
            this.layoutItemCurrentFrame.Location = new System.Drawing.Point(598, 54);
            this.layoutItemCurrentFrame.Name = "layoutItemCurrentFrame";
            this.layoutItemCurrentFrame.Size = new System.Drawing.Size(122, 57);
            this.layoutItemCurrentFrame.Text = IXLAVO.Util.TS.Translate("Current Frame");
            this.layoutItemCurrentFrame.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemCurrentFrame.TextSize = new System.Drawing.Size(118, 19);
            // 
            // CctvExportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ctlExportCCTVFootage";
            this.Size = new System.Drawing.Size(730, 588);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkCurrentFrame.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBefore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBefore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAfter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditExportTime.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditExportTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExportTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupExportSnapshot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveSnapshotAs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupExportVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveClipAs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeBefore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCurrentFrame)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit dateEditExportTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemExportTime;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.ButtonEdit txtComment;
        private DevExpress.XtraEditors.SimpleButton btnSaveClipToEvidenceVault;
        private DevExpress.XtraEditors.SimpleButton btnSaveClipAs;
        private DevExpress.XtraEditors.SimpleButton btnSaveSnapshotToEvidenceVault;
        private DevExpress.XtraEditors.SimpleButton btnSaveSnapshotAs;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupExportSnapshot;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSaveSnapshotAs;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupExportVideo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSaveClipAs;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.TrackBarControl trackBarBefore;
        private DevExpress.XtraEditors.TrackBarControl trackBarAfter;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTimeAfter;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTimeBefore;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ButtonEdit txtFileName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.CheckEdit chkCurrentFrame;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCurrentFrame;
    }
}
