namespace App.Schematics
{
    partial class PlaybackTimelineControl
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            ReleaseResources();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel2 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel3 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel trackBarLabel4 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition5 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition6 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition7 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition5 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition6 = new DevExpress.XtraLayout.RowDefinition();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lblTimelineRange = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblCurrentTime = new DevExpress.XtraEditors.LabelControl();
            this.lblRangeEnd = new DevExpress.XtraEditors.LabelControl();
            this.lblRangeStart = new DevExpress.XtraEditors.LabelControl();
            this.trackBarTimeline = new DevExpress.XtraEditors.TrackBarControl();
            this.trackBarTimelineRange = new DevExpress.XtraEditors.TrackBarControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemTimelineRange = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemTimeline = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTimelineRangeLabel = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimeline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimeline.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimelineRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimelineRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimelineRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimelineRangeLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.AutoScroll = false;
            this.layoutControl1.Controls.Add(this.lblTimelineRange);
            this.layoutControl1.Controls.Add(this.panelControl1);
            this.layoutControl1.Controls.Add(this.trackBarTimeline);
            this.layoutControl1.Controls.Add(this.trackBarTimelineRange);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.ShareLookAndFeelWithChildren = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(725, 83);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = IXLAVO.Util.TS.Translate(@"layoutControl1");
            // 
            // lblTimelineRange
            // 
            this.lblTimelineRange.Appearance.Options.UseTextOptions = true;
            this.lblTimelineRange.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTimelineRange.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimelineRange.Location = new System.Drawing.Point(3, 61);
            this.lblTimelineRange.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.lblTimelineRange.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblTimelineRange.Name = "lblTimelineRange";
            this.lblTimelineRange.Size = new System.Drawing.Size(194, 19);
            this.lblTimelineRange.TabIndex = 23;
            this.lblTimelineRange.Text = IXLAVO.Util.TS.Translate(@"1 Day");
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lblCurrentTime);
            this.panelControl1.Controls.Add(this.lblRangeEnd);
            this.panelControl1.Controls.Add(this.lblRangeStart);
            this.panelControl1.Location = new System.Drawing.Point(223, 61);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(499, 19);
            this.panelControl1.TabIndex = 22;
            this.panelControl1.SizeChanged += new System.EventHandler(this.panelControl1_SizeChanged);
            // 
            // lblCurrentTime
            // 
            this.lblCurrentTime.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblCurrentTime.Appearance.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblCurrentTime.Appearance.ForeColor = System.Drawing.Color.Lime;
            this.lblCurrentTime.Appearance.Options.UseFont = true;
            this.lblCurrentTime.Appearance.Options.UseForeColor = true;
            this.lblCurrentTime.Appearance.Options.UseTextOptions = true;
            this.lblCurrentTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblCurrentTime.Location = new System.Drawing.Point(233, 0);
            this.lblCurrentTime.Name = "lblCurrentTime";
            this.lblCurrentTime.Size = new System.Drawing.Size(33, 19);
            this.lblCurrentTime.TabIndex = 2;
            this.lblCurrentTime.Text = IXLAVO.Util.TS.Translate(@"Live");
            // 
            // lblRangeEnd
            // 
            this.lblRangeEnd.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblRangeEnd.Location = new System.Drawing.Point(446, 0);
            this.lblRangeEnd.Name = "lblRangeEnd";
            this.lblRangeEnd.Size = new System.Drawing.Size(53, 19);
            this.lblRangeEnd.TabIndex = 1;
            this.lblRangeEnd.Text = IXLAVO.Util.TS.Translate(@"+1 Day");
            // 
            // lblRangeStart
            // 
            this.lblRangeStart.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblRangeStart.Appearance.Options.UseForeColor = true;
            this.lblRangeStart.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblRangeStart.Location = new System.Drawing.Point(0, 0);
            this.lblRangeStart.Name = "lblRangeStart";
            this.lblRangeStart.Size = new System.Drawing.Size(47, 19);
            this.lblRangeStart.TabIndex = 0;
            this.lblRangeStart.Text = IXLAVO.Util.TS.Translate(@"-1 Day");
            // 
            // trackBarTimeline
            // 
            this.trackBarTimeline.Location = new System.Drawing.Point(223, 3);
            this.trackBarTimeline.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.trackBarTimeline.MaximumSize = new System.Drawing.Size(0, 41);
            this.trackBarTimeline.MinimumSize = new System.Drawing.Size(0, 7);
            this.trackBarTimeline.Name = "trackBarTimeline";
            this.trackBarTimeline.Properties.AutoSize = false;
            this.trackBarTimeline.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.trackBarTimeline.Properties.HighlightSelectedRange = false;
            this.trackBarTimeline.Properties.LabelAppearance.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.trackBarTimeline.Properties.LabelAppearance.Options.UseFont = true;
            this.trackBarTimeline.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trackBarTimeline.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            trackBarLabel2.Label = "12:00";
            trackBarLabel3.Label = "23:59";
            trackBarLabel3.Value = 720;
            trackBarLabel4.Label = "00:00";
            trackBarLabel4.Value = -720;
            this.trackBarTimeline.Properties.Labels.AddRange(new DevExpress.XtraEditors.Repository.TrackBarLabel[] {
            trackBarLabel2,
            trackBarLabel3,
            trackBarLabel4});
            this.trackBarTimeline.Properties.LargeChange = 60;
            this.trackBarTimeline.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.trackBarTimeline.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.trackBarTimeline.Properties.Maximum = 720;
            this.trackBarTimeline.Properties.Minimum = -720;
            this.trackBarTimeline.Properties.ShowValueToolTip = true;
            this.trackBarTimeline.Size = new System.Drawing.Size(499, 41);
            this.trackBarTimeline.TabIndex = 12;
            this.trackBarTimeline.Value = 0;
            this.trackBarTimeline.BeforeShowValueToolTip += new DevExpress.XtraEditors.TrackBarValueToolTipEventHandler(this.trackBarTimeline_BeforeShowValueToolTip);
            this.trackBarTimeline.EditValueChanged += new System.EventHandler(this.trackBarTimeline_EditValueChanged);
            this.trackBarTimeline.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.trackBarTimeline_EditValueChanging);
            this.trackBarTimeline.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBarTimeline_MouseDown);
            this.trackBarTimeline.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarTimeline_MouseUp);
            // 
            // trackBarTimelineRange
            // 
            this.trackBarTimelineRange.EditValue = null;
            this.trackBarTimelineRange.Location = new System.Drawing.Point(3, 3);
            this.trackBarTimelineRange.MaximumSize = new System.Drawing.Size(0, 41);
            this.trackBarTimelineRange.Name = "trackBarTimelineRange";
            this.trackBarTimelineRange.Properties.AutoSize = false;
            this.trackBarTimelineRange.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.trackBarTimelineRange.Properties.HighlightSelectedRange = false;
            this.trackBarTimelineRange.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trackBarTimelineRange.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.trackBarTimelineRange.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.trackBarTimelineRange.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.trackBarTimelineRange.Properties.ShowValueToolTip = true;
            this.trackBarTimelineRange.Size = new System.Drawing.Size(194, 41);
            this.trackBarTimelineRange.TabIndex = 21;
            this.trackBarTimelineRange.BeforeShowValueToolTip += new DevExpress.XtraEditors.TrackBarValueToolTipEventHandler(this.trackBarTimelineRange_BeforeShowValueToolTip);
            this.trackBarTimelineRange.EditValueChanged += new System.EventHandler(this.trackBarTimelineRange_EditValueChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemTimelineRange,
            this.emptySpaceItem1,
            this.layoutItemTimeline,
            this.layoutControlItem1,
            this.layoutItemTimelineRangeLabel});
            this.layoutControlGroup1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
            columnDefinition5.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition5.Width = 200D;
            columnDefinition6.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition6.Width = 20D;
            columnDefinition7.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition7.Width = 505D;
            this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition5,
            columnDefinition6,
            columnDefinition7});
            rowDefinition5.Height = 100D;
            rowDefinition5.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition6.Height = 25D;
            rowDefinition6.SizeType = System.Windows.Forms.SizeType.AutoSize;
            this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition5,
            rowDefinition6});
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(725, 83);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutItemTimelineRange
            // 
            this.layoutItemTimelineRange.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemTimelineRange.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemTimelineRange.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutItemTimelineRange.BestFitWeight = 10;
            this.layoutItemTimelineRange.Control = this.trackBarTimelineRange;
            this.layoutItemTimelineRange.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutItemTimelineRange.CustomizationFormText = IXLAVO.Util.TS.Translate(@"1 Day");
            this.layoutItemTimelineRange.Location = new System.Drawing.Point(0, 0);
            this.layoutItemTimelineRange.MaxSize = new System.Drawing.Size(200, 71);
            this.layoutItemTimelineRange.MinSize = new System.Drawing.Size(1, 1);
            this.layoutItemTimelineRange.Name = "layoutItemTimelineRange";
            this.layoutItemTimelineRange.Size = new System.Drawing.Size(200, 58);
            this.layoutItemTimelineRange.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTimelineRange.Text = IXLAVO.Util.TS.Translate(@"1 Day");
            this.layoutItemTimelineRange.TextLocation = DevExpress.Utils.Locations.Bottom;
            this.layoutItemTimelineRange.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTimelineRange.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(200, 0);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(20, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.OptionsTableLayoutItem.ColumnIndex = 1;
            this.emptySpaceItem1.Size = new System.Drawing.Size(20, 58);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemTimeline
            // 
            this.layoutItemTimeline.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutItemTimeline.AppearanceItemCaption.ForeColor = System.Drawing.Color.LimeGreen;
            this.layoutItemTimeline.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemTimeline.AppearanceItemCaption.Options.UseForeColor = true;
            this.layoutItemTimeline.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemTimeline.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemTimeline.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutItemTimeline.Control = this.trackBarTimeline;
            this.layoutItemTimeline.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutItemTimeline.CustomizationFormText = IXLAVO.Util.TS.Translate(@"Timeline");
            this.layoutItemTimeline.Location = new System.Drawing.Point(220, 0);
            this.layoutItemTimeline.MaxSize = new System.Drawing.Size(0, 47);
            this.layoutItemTimeline.MinSize = new System.Drawing.Size(100, 16);
            this.layoutItemTimeline.Name = "layoutItemTimeline";
            this.layoutItemTimeline.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutItemTimeline.Size = new System.Drawing.Size(505, 58);
            this.layoutItemTimeline.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTimeline.Text = IXLAVO.Util.TS.Translate(@"Live");
            this.layoutItemTimeline.TextLocation = DevExpress.Utils.Locations.Bottom;
            this.layoutItemTimeline.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTimeline.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.panelControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(220, 58);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutControlItem1.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem1.Size = new System.Drawing.Size(505, 25);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutItemTimelineRangeLabel.Control = this.lblTimelineRange;
            this.layoutItemTimelineRangeLabel.Location = new System.Drawing.Point(0, 58);
            this.layoutItemTimelineRangeLabel.Name = "layoutControlItem2";
            this.layoutItemTimelineRangeLabel.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutItemTimelineRangeLabel.Size = new System.Drawing.Size(200, 25);
            this.layoutItemTimelineRangeLabel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTimelineRangeLabel.TextVisible = false;
            // 
            // ctlPlaybackTimeline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "ctlPlaybackTimeline";
            this.Size = new System.Drawing.Size(725, 83);
            this.SizeChanged += new System.EventHandler(this.ctlPlaybackTimeline_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimeline.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimeline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimelineRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimelineRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimelineRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimelineRangeLabel)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.TrackBarControl trackBarTimeline;
        private DevExpress.XtraEditors.TrackBarControl trackBarTimelineRange;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTimeline;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl lblCurrentTime;
        private DevExpress.XtraEditors.LabelControl lblRangeEnd;
        private DevExpress.XtraEditors.LabelControl lblRangeStart;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTimelineRange;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LabelControl lblTimelineRange;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTimelineRangeLabel;
    }
}
