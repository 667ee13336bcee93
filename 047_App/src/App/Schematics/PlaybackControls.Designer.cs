using IXLAVO.Util;

namespace App.Schematics
{
	partial class PlaybackControls
	{
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraEditors.SimpleButton btnRewind;
		private DevExpress.XtraEditors.TrackBarControl trackBarSpeed;
		private DevExpress.XtraEditors.SimpleButton btnFastForward;
		private DevExpress.XtraEditors.SimpleButton btnPlay;
		private DevExpress.XtraEditors.SimpleButton btnPause;
		private DevExpress.XtraEditors.SimpleButton btnReversePlay;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemPlaySpeed;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemRewind;
		private DevExpress.XtraEditors.SimpleButton btnStepBack;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemStepBack;
		private DevExpress.XtraEditors.SimpleButton btnStepForward;
		private DevExpress.XtraEditors.SimpleButton btnLive;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemReversePlay;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemPause;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemPlay;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemFastForward;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemStepForward;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemLive;
		private IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit dateEdit1;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectTime;

		private void InitializeComponent()
		{
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition4 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition5 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition6 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition7 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
			DevExpress.XtraLayout.RowDefinition rowDefinition2 = new DevExpress.XtraLayout.RowDefinition();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.dateEdit1 = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit();
			this.btnLive = new DevExpress.XtraEditors.SimpleButton();
			this.btnStepForward = new DevExpress.XtraEditors.SimpleButton();
			this.btnStepBack = new DevExpress.XtraEditors.SimpleButton();
			this.btnRewind = new DevExpress.XtraEditors.SimpleButton();
			this.trackBarSpeed = new DevExpress.XtraEditors.TrackBarControl();
			this.btnFastForward = new DevExpress.XtraEditors.SimpleButton();
			this.btnPlay = new DevExpress.XtraEditors.SimpleButton();
			this.btnPause = new DevExpress.XtraEditors.SimpleButton();
			this.btnReversePlay = new DevExpress.XtraEditors.SimpleButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutItemPlaySpeed = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemRewind = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemStepBack = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemReversePlay = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemPause = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemPlay = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemFastForward = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemStepForward = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemLive = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemSelectTime = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemPlaySpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRewind)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemStepBack)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemReversePlay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemPause)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemPlay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemFastForward)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemStepForward)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectTime)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.AutoScroll = false;
			this.layoutControl1.Controls.Add(this.dateEdit1);
			this.layoutControl1.Controls.Add(this.btnLive);
			this.layoutControl1.Controls.Add(this.btnStepForward);
			this.layoutControl1.Controls.Add(this.btnStepBack);
			this.layoutControl1.Controls.Add(this.btnRewind);
			this.layoutControl1.Controls.Add(this.trackBarSpeed);
			this.layoutControl1.Controls.Add(this.btnFastForward);
			this.layoutControl1.Controls.Add(this.btnPlay);
			this.layoutControl1.Controls.Add(this.btnPause);
			this.layoutControl1.Controls.Add(this.btnReversePlay);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsView.ShareLookAndFeelWithChildren = false;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(418, 84);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = TS.Translate("layoutControl1");
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = null;
			this.dateEdit1.Location = new System.Drawing.Point(3, 45);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.dateEdit1.Properties.Appearance.Options.UseBackColor = true;
			this.dateEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			editorButtonImageOptions1.SvgImage = ImageResources.CCTV_PB_SelectTime;
			editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(20, 20);
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.dateEdit1.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
			this.dateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Properties.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.dateEdit1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.dateEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.dateEdit1.Size = new System.Drawing.Size(52, 36);
			this.dateEdit1.TabIndex = 20;
			this.dateEdit1.ToolTip = "Select Playback Time";
			this.dateEdit1.DateTimeChanged += new System.EventHandler(this.dateEdit1_DateTimeChanged);
			this.dateEdit1.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.dateEdit1_QueryPopUp);
			// 
			// btnLive
			// 
			this.btnLive.AutoWidthInLayoutControl = true;
			this.btnLive.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnLive.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnLive.ImageOptions.SvgImage = ImageResources.CCTV_Live_Selected;
			this.btnLive.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
			this.btnLive.Location = new System.Drawing.Point(361, 45);
			this.btnLive.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.btnLive.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnLive.Margin = new System.Windows.Forms.Padding(4);
			this.btnLive.Name = "btnLive";
			this.btnLive.Size = new System.Drawing.Size(54, 36);
			this.btnLive.TabIndex = 19;
			this.btnLive.ToolTip = "Live";
			this.btnLive.Click += new System.EventHandler(this.onButtonClick);
			// 
			// btnStepForward
			// 
			this.btnStepForward.AutoWidthInLayoutControl = true;
			this.btnStepForward.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnStepForward.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnStepForward.ImageOptions.SvgImage = ImageResources.CCTV_PB_StepFwd;
			this.btnStepForward.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
			this.btnStepForward.Location = new System.Drawing.Point(361, 3);
			this.btnStepForward.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.btnStepForward.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnStepForward.Margin = new System.Windows.Forms.Padding(4);
			this.btnStepForward.Name = "btnStepForward";
			this.btnStepForward.Size = new System.Drawing.Size(54, 36);
			this.btnStepForward.TabIndex = 18;
			this.btnStepForward.ToolTip = "Step Forward";
			this.btnStepForward.Click += new System.EventHandler(this.onButtonClick);
			// 
			// btnStepBack
			// 
			this.btnStepBack.AutoWidthInLayoutControl = true;
			this.btnStepBack.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnStepBack.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnStepBack.ImageOptions.SvgImage = ImageResources.CCTV_PB_StepBack;
			this.btnStepBack.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
			this.btnStepBack.Location = new System.Drawing.Point(3, 3);
			this.btnStepBack.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.btnStepBack.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnStepBack.Margin = new System.Windows.Forms.Padding(4);
			this.btnStepBack.Name = "btnStepBack";
			this.btnStepBack.Size = new System.Drawing.Size(52, 36);
			this.btnStepBack.TabIndex = 17;
			this.btnStepBack.ToolTip = "Step Backwards";
			this.btnStepBack.Click += new System.EventHandler(this.onButtonClick);
			// 
			// btnRewind
			// 
			this.btnRewind.AutoWidthInLayoutControl = true;
			this.btnRewind.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRewind.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRewind.ImageOptions.SvgImage = ImageResources.CCTV_PB_Rewind;
			this.btnRewind.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
			this.btnRewind.Location = new System.Drawing.Point(61, 3);
			this.btnRewind.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.btnRewind.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnRewind.Name = "btnRewind";
			this.btnRewind.Size = new System.Drawing.Size(54, 36);
			this.btnRewind.TabIndex = 14;
			this.btnRewind.ToolTip = "Rewind";
			this.btnRewind.Click += new System.EventHandler(this.onButtonClick);
			// 
			// trackBarSpeed
			// 
			this.trackBarSpeed.Location = new System.Drawing.Point(71, 45);
			this.trackBarSpeed.Margin = new System.Windows.Forms.Padding(4);
			this.trackBarSpeed.MaximumSize = new System.Drawing.Size(0, 40);
			this.trackBarSpeed.Name = "trackBarSpeed";
			this.trackBarSpeed.Properties.AutoSize = false;
			this.trackBarSpeed.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.trackBarSpeed.Properties.HighlightSelectedRange = false;
			this.trackBarSpeed.Properties.LargeChange = 2;
			this.trackBarSpeed.Properties.LookAndFeel.SkinName = "The Bezier";
			this.trackBarSpeed.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.trackBarSpeed.Properties.Maximum = 2;
			this.trackBarSpeed.Properties.Minimum = -2;
			this.trackBarSpeed.Properties.ShowValueToolTip = true;
			this.trackBarSpeed.Properties.SmallChangeUseMode = DevExpress.XtraEditors.Repository.SmallChangeUseMode.ArrowKeysAndMouse;
			this.trackBarSpeed.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBarSpeed.Size = new System.Drawing.Size(274, 36);
			this.trackBarSpeed.TabIndex = 8;
			this.trackBarSpeed.ToolTip = "Play Speed";
			this.trackBarSpeed.Value = 0;
			this.trackBarSpeed.BeforeShowValueToolTip += new DevExpress.XtraEditors.TrackBarValueToolTipEventHandler(this.trackBarSpeed_BeforeShowValueToolTip);
			this.trackBarSpeed.EditValueChanged += new System.EventHandler(this.trackBarSpeed_EditValueChanged);
			this.trackBarSpeed.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.trackBarSpeed_EditValueChanging);
			this.trackBarSpeed.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarSpeed_MouseUp);
			// 
			// btnFastForward
			// 
			this.btnFastForward.AutoWidthInLayoutControl = true;
			this.btnFastForward.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnFastForward.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnFastForward.ImageOptions.SvgImage = ImageResources.CCTV_PB_FastForward;
			this.btnFastForward.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
			this.btnFastForward.Location = new System.Drawing.Point(301, 3);
			this.btnFastForward.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.btnFastForward.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnFastForward.Name = "btnFastForward";
			this.btnFastForward.Size = new System.Drawing.Size(54, 36);
			this.btnFastForward.TabIndex = 15;
			this.btnFastForward.ToolTip = "Fast Forward";
			this.btnFastForward.Click += new System.EventHandler(this.onButtonClick);
			// 
			// btnPlay
			// 
			this.btnPlay.AutoWidthInLayoutControl = true;
			this.btnPlay.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnPlay.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnPlay.ImageOptions.SvgImage = ImageResources.CCTV_PB_Play;
			this.btnPlay.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
			this.btnPlay.Location = new System.Drawing.Point(241, 3);
			this.btnPlay.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.btnPlay.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnPlay.Name = "btnPlay";
			this.btnPlay.Size = new System.Drawing.Size(54, 36);
			this.btnPlay.TabIndex = 5;
			this.btnPlay.ToolTip = "Play";
			this.btnPlay.Click += new System.EventHandler(this.onButtonClick);
			// 
			// btnPause
			// 
			this.btnPause.AutoWidthInLayoutControl = true;
			this.btnPause.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnPause.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnPause.ImageOptions.SvgImage = ImageResources.CCTV_PB_Pause;
			this.btnPause.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
			this.btnPause.Location = new System.Drawing.Point(181, 3);
			this.btnPause.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.btnPause.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnPause.Margin = new System.Windows.Forms.Padding(4);
			this.btnPause.Name = "btnPause";
			this.btnPause.Size = new System.Drawing.Size(54, 36);
			this.btnPause.TabIndex = 16;
			this.btnPause.ToolTip = "Pause";
			this.btnPause.Click += new System.EventHandler(this.onButtonClick);
			// 
			// btnReversePlay
			// 
			this.btnReversePlay.AutoWidthInLayoutControl = true;
			this.btnReversePlay.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnReversePlay.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnReversePlay.ImageOptions.SvgImage = ImageResources.CCTV_PB_ReversePlay;
			this.btnReversePlay.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
			this.btnReversePlay.Location = new System.Drawing.Point(121, 3);
			this.btnReversePlay.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.btnReversePlay.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnReversePlay.Margin = new System.Windows.Forms.Padding(4);
			this.btnReversePlay.Name = "btnReversePlay";
			this.btnReversePlay.Size = new System.Drawing.Size(54, 36);
			this.btnReversePlay.TabIndex = 4;
			this.btnReversePlay.ToolTip = "Reverse Play";
			this.btnReversePlay.Click += new System.EventHandler(this.onButtonClick);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutGroupSimpleView");
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.layoutItemPlaySpeed,
				this.layoutItemRewind,
				this.layoutItemStepBack,
				this.layoutItemReversePlay,
				this.layoutItemPause,
				this.layoutItemPlay,
				this.layoutItemFastForward,
				this.layoutItemStepForward,
				this.layoutItemLive,
				this.layoutItemSelectTime});
			this.layoutControlGroup1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition1.Width = 14.285714285714285D;
			columnDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition2.Width = 14.285714285714285D;
			columnDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition3.Width = 14.285714285714285D;
			columnDefinition4.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition4.Width = 14.285714285714285D;
			columnDefinition5.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition5.Width = 14.285714285714285D;
			columnDefinition6.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition6.Width = 14.285714285714285D;
			columnDefinition7.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition7.Width = 14.285714285714285D;
			this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
				columnDefinition1,
				columnDefinition2,
				columnDefinition3,
				columnDefinition4,
				columnDefinition5,
				columnDefinition6,
				columnDefinition7});
			rowDefinition1.Height = 50D;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
			rowDefinition2.Height = 50D;
			rowDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
			this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
				rowDefinition1,
				rowDefinition2});
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
			this.layoutControlGroup1.Size = new System.Drawing.Size(418, 84);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutItemPlaySpeed
			// 
			this.layoutItemPlaySpeed.Control = this.trackBarSpeed;
			this.layoutItemPlaySpeed.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemPlaySpeed.CustomizationFormText = TS.Translate("layoutItemPlaySpeed");
			this.layoutItemPlaySpeed.Location = new System.Drawing.Point(58, 42);
			this.layoutItemPlaySpeed.Name = "layoutItemPlaySpeed";
			this.layoutItemPlaySpeed.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutItemPlaySpeed.OptionsTableLayoutItem.ColumnSpan = 5;
			this.layoutItemPlaySpeed.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutItemPlaySpeed.Padding = new DevExpress.XtraLayout.Utils.Padding(13, 13, 3, 3);
			this.layoutItemPlaySpeed.Size = new System.Drawing.Size(300, 42);
			this.layoutItemPlaySpeed.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemPlaySpeed.TextVisible = false;
			// 
			// layoutItemRewind
			// 
			this.layoutItemRewind.Control = this.btnRewind;
			this.layoutItemRewind.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemRewind.CustomizationFormText = TS.Translate("layoutItemMaxRewind");
			this.layoutItemRewind.Location = new System.Drawing.Point(58, 0);
			this.layoutItemRewind.MinSize = new System.Drawing.Size(10, 10);
			this.layoutItemRewind.Name = "layoutItemRewind";
			this.layoutItemRewind.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutItemRewind.Size = new System.Drawing.Size(60, 42);
			this.layoutItemRewind.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemRewind.Text = TS.Translate("layoutItemMaxRewind");
			this.layoutItemRewind.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemRewind.TextVisible = false;
			// 
			// layoutItemStepBack
			// 
			this.layoutItemStepBack.Control = this.btnStepBack;
			this.layoutItemStepBack.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemStepBack.Location = new System.Drawing.Point(0, 0);
			this.layoutItemStepBack.MinSize = new System.Drawing.Size(10, 10);
			this.layoutItemStepBack.Name = "layoutItemStepBack";
			this.layoutItemStepBack.Size = new System.Drawing.Size(58, 42);
			this.layoutItemStepBack.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemStepBack.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemStepBack.TextVisible = false;
			// 
			// layoutItemReversePlay
			// 
			this.layoutItemReversePlay.Control = this.btnReversePlay;
			this.layoutItemReversePlay.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemReversePlay.CustomizationFormText = TS.Translate("layoutItemReversePlay");
			this.layoutItemReversePlay.Location = new System.Drawing.Point(118, 0);
			this.layoutItemReversePlay.MinSize = new System.Drawing.Size(10, 10);
			this.layoutItemReversePlay.Name = "layoutItemReversePlay";
			this.layoutItemReversePlay.OptionsTableLayoutItem.ColumnIndex = 2;
			this.layoutItemReversePlay.Size = new System.Drawing.Size(60, 42);
			this.layoutItemReversePlay.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemReversePlay.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemReversePlay.TextVisible = false;
			// 
			// layoutItemPause
			// 
			this.layoutItemPause.Control = this.btnPause;
			this.layoutItemPause.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemPause.CustomizationFormText = TS.Translate("layoutItemPause1");
			this.layoutItemPause.Location = new System.Drawing.Point(178, 0);
			this.layoutItemPause.MinSize = new System.Drawing.Size(10, 10);
			this.layoutItemPause.Name = "layoutItemPause";
			this.layoutItemPause.OptionsTableLayoutItem.ColumnIndex = 3;
			this.layoutItemPause.Size = new System.Drawing.Size(60, 42);
			this.layoutItemPause.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemPause.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemPause.TextVisible = false;
			// 
			// layoutItemPlay
			// 
			this.layoutItemPlay.Control = this.btnPlay;
			this.layoutItemPlay.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemPlay.CustomizationFormText = TS.Translate("layoutItemPlay1");
			this.layoutItemPlay.Location = new System.Drawing.Point(238, 0);
			this.layoutItemPlay.MinSize = new System.Drawing.Size(10, 10);
			this.layoutItemPlay.Name = "layoutItemPlay";
			this.layoutItemPlay.OptionsTableLayoutItem.ColumnIndex = 4;
			this.layoutItemPlay.Size = new System.Drawing.Size(60, 42);
			this.layoutItemPlay.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemPlay.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemPlay.TextVisible = false;
			// 
			// layoutItemFastForward
			// 
			this.layoutItemFastForward.Control = this.btnFastForward;
			this.layoutItemFastForward.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemFastForward.CustomizationFormText = TS.Translate("layoutItemMaxFastForward");
			this.layoutItemFastForward.Location = new System.Drawing.Point(298, 0);
			this.layoutItemFastForward.MinSize = new System.Drawing.Size(10, 10);
			this.layoutItemFastForward.Name = "layoutItemFastForward";
			this.layoutItemFastForward.OptionsTableLayoutItem.ColumnIndex = 5;
			this.layoutItemFastForward.Size = new System.Drawing.Size(60, 42);
			this.layoutItemFastForward.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemFastForward.Text = TS.Translate("layoutItemMaxFastForward");
			this.layoutItemFastForward.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemFastForward.TextVisible = false;
			// 
			// layoutItemStepForward
			// 
			this.layoutItemStepForward.Control = this.btnStepForward;
			this.layoutItemStepForward.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemStepForward.Location = new System.Drawing.Point(358, 0);
			this.layoutItemStepForward.MinSize = new System.Drawing.Size(10, 10);
			this.layoutItemStepForward.Name = "layoutItemStepForward";
			this.layoutItemStepForward.OptionsTableLayoutItem.ColumnIndex = 6;
			this.layoutItemStepForward.Size = new System.Drawing.Size(60, 42);
			this.layoutItemStepForward.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemStepForward.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemStepForward.TextVisible = false;
			// 
			// layoutItemLive
			// 
			this.layoutItemLive.Control = this.btnLive;
			this.layoutItemLive.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemLive.Location = new System.Drawing.Point(358, 42);
			this.layoutItemLive.MinSize = new System.Drawing.Size(10, 10);
			this.layoutItemLive.Name = "layoutItemLive";
			this.layoutItemLive.OptionsTableLayoutItem.ColumnIndex = 6;
			this.layoutItemLive.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutItemLive.Size = new System.Drawing.Size(60, 42);
			this.layoutItemLive.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemLive.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemLive.TextVisible = false;
			// 
			// layoutItemSelectTime
			// 
			this.layoutItemSelectTime.Control = this.dateEdit1;
			this.layoutItemSelectTime.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutItemSelectTime.Location = new System.Drawing.Point(0, 42);
			this.layoutItemSelectTime.MaxSize = new System.Drawing.Size(0, 48);
			this.layoutItemSelectTime.MinSize = new System.Drawing.Size(10, 10);
			this.layoutItemSelectTime.Name = "layoutItemSelectTime";
			this.layoutItemSelectTime.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutItemSelectTime.Size = new System.Drawing.Size(58, 42);
			this.layoutItemSelectTime.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemSelectTime.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemSelectTime.TextVisible = false;
			// 
			// PlaybackControls
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Name = "ctlPlaybackControls";
			this.Size = new System.Drawing.Size(418, 84);
			this.SizeChanged += new System.EventHandler(this.ctlPlaybackControls_Resize);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemPlaySpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRewind)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemStepBack)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemReversePlay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemPause)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemPlay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemFastForward)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemStepForward)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectTime)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
