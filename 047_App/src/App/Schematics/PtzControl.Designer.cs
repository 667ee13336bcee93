namespace App.Schematics
{
    partial class PtzControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            var columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            var columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
            var columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
            var rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            var rowDefinition2 = new DevExpress.XtraLayout.RowDefinition();
            var rowDefinition3 = new DevExpress.XtraLayout.RowDefinition();
            this.layoutControlPTZ = new DevExpress.XtraLayout.LayoutControl();
            this.btnAddOrUpdatePreset = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearPreset = new DevExpress.XtraEditors.SimpleButton();
            this.btnGoToPreset = new DevExpress.XtraEditors.SimpleButton();
            this.btnStartStopPtzTour = new DevExpress.XtraEditors.SimpleButton();
            this.cboPtzTours = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cboPtzPreset = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnPTZUpLeft = new DevExpress.XtraEditors.SimpleButton();
            this.btnPTZDownRight = new DevExpress.XtraEditors.SimpleButton();
            this.btnPTZUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnPTZDownLeft = new DevExpress.XtraEditors.SimpleButton();
            this.btnPTZUpRight = new DevExpress.XtraEditors.SimpleButton();
            this.btnPTZLeft = new DevExpress.XtraEditors.SimpleButton();
            this.btnHome = new DevExpress.XtraEditors.SimpleButton();
            this.btnPTZRight = new DevExpress.XtraEditors.SimpleButton();
            this.btnPTZDown = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl1Group_ROOT = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupPanTilt = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemPTZUpLeft = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPTZDownRight = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPTZUp = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPTZDownLeft = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPTZUpRight = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPTZLeft = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPTZHome = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPTZRight = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPTZDown = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupPtzPreset = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemPtzPresets = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemGoToPreset = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemAddOrUpdatePreset = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemClearPreset = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutGroupPtzTour = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemTour = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemStartStopTour = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPTZ)).BeginInit();
            this.layoutControlPTZ.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboPtzTours.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboPtzPreset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1Group_ROOT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPanTilt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZUpLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZDownRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZDownLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZUpRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZHome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPtzPreset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPtzPresets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGoToPreset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAddOrUpdatePreset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearPreset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPtzTour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemStartStopTour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlPTZ
            // 
            this.layoutControlPTZ.AllowCustomization = false;
            this.layoutControlPTZ.AutoScroll = false;
            this.layoutControlPTZ.AutoSize = true;
            this.layoutControlPTZ.Controls.Add(this.btnAddOrUpdatePreset);
            this.layoutControlPTZ.Controls.Add(this.btnClearPreset);
            this.layoutControlPTZ.Controls.Add(this.btnGoToPreset);
            this.layoutControlPTZ.Controls.Add(this.btnStartStopPtzTour);
            this.layoutControlPTZ.Controls.Add(this.cboPtzTours);
            this.layoutControlPTZ.Controls.Add(this.cboPtzPreset);
            this.layoutControlPTZ.Controls.Add(this.btnPTZUpLeft);
            this.layoutControlPTZ.Controls.Add(this.btnPTZDownRight);
            this.layoutControlPTZ.Controls.Add(this.btnPTZUp);
            this.layoutControlPTZ.Controls.Add(this.btnPTZDownLeft);
            this.layoutControlPTZ.Controls.Add(this.btnPTZUpRight);
            this.layoutControlPTZ.Controls.Add(this.btnPTZLeft);
            this.layoutControlPTZ.Controls.Add(this.btnHome);
            this.layoutControlPTZ.Controls.Add(this.btnPTZRight);
            this.layoutControlPTZ.Controls.Add(this.btnPTZDown);
            this.layoutControlPTZ.Location = new System.Drawing.Point(0, 0);
            this.layoutControlPTZ.Margin = new System.Windows.Forms.Padding(2);
            this.layoutControlPTZ.Name = "layoutControlPTZ";
            this.layoutControlPTZ.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(763, 207, 975, 600);
            this.layoutControlPTZ.OptionsView.ShareLookAndFeelWithChildren = false;
            this.layoutControlPTZ.Root = this.layoutControl1Group_ROOT;
            this.layoutControlPTZ.Size = new System.Drawing.Size(180, 180);
            this.layoutControlPTZ.TabIndex = 1;
            // 
            // btnAddOrUpdatePreset
            // 
            this.btnAddOrUpdatePreset.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnAddOrUpdatePreset.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnAddOrUpdatePreset.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_Save;
            this.btnAddOrUpdatePreset.ImageOptions.SvgImageSize = new System.Drawing.Size(15, 15);
            this.btnAddOrUpdatePreset.Location = new System.Drawing.Point(133, 133);
            this.btnAddOrUpdatePreset.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnAddOrUpdatePreset.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnAddOrUpdatePreset.Margin = new System.Windows.Forms.Padding(2);
            this.btnAddOrUpdatePreset.Name = "btnAddOrUpdatePreset";
            this.btnAddOrUpdatePreset.Size = new System.Drawing.Size(20, 20);
            this.btnAddOrUpdatePreset.TabIndex = 26;
            this.btnAddOrUpdatePreset.ToolTip = "Add/Update PTZ Preset";
            this.btnAddOrUpdatePreset.Click += new System.EventHandler(this.btnAddOrUpdatePreset_Click);
            // 
            // btnClearPreset
            // 
            this.btnClearPreset.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnClearPreset.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnClearPreset.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_Delete;
            this.btnClearPreset.ImageOptions.SvgImageSize = new System.Drawing.Size(15, 15);
            this.btnClearPreset.Location = new System.Drawing.Point(157, 133);
            this.btnClearPreset.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnClearPreset.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnClearPreset.Margin = new System.Windows.Forms.Padding(2);
            this.btnClearPreset.Name = "btnClearPreset";
            this.btnClearPreset.Size = new System.Drawing.Size(20, 20);
            this.btnClearPreset.TabIndex = 27;
            this.btnClearPreset.ToolTip = "Clear PTZ Preset";
            this.btnClearPreset.Click += new System.EventHandler(this.btnClearPreset_Click);
            // 
            // btnGoToPreset
            // 
            this.btnGoToPreset.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnGoToPreset.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnGoToPreset.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PB_Play;
            this.btnGoToPreset.ImageOptions.SvgImageSize = new System.Drawing.Size(15, 15);
            this.btnGoToPreset.Location = new System.Drawing.Point(109, 133);
            this.btnGoToPreset.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnGoToPreset.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnGoToPreset.Margin = new System.Windows.Forms.Padding(2);
            this.btnGoToPreset.Name = "btnGoToPreset";
            this.btnGoToPreset.Size = new System.Drawing.Size(20, 20);
            this.btnGoToPreset.TabIndex = 25;
            this.btnGoToPreset.ToolTip = "Go To PTZ Preset";
            this.btnGoToPreset.Click += new System.EventHandler(this.btnGoToPreset_Click);
            // 
            // btnStartStopPtzTour
            // 
            this.btnStartStopPtzTour.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnStartStopPtzTour.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnStartStopPtzTour.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PB_Play;
            this.btnStartStopPtzTour.ImageOptions.SvgImageSize = new System.Drawing.Size(15, 15);
            this.btnStartStopPtzTour.Location = new System.Drawing.Point(109, 157);
            this.btnStartStopPtzTour.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnStartStopPtzTour.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStartStopPtzTour.Margin = new System.Windows.Forms.Padding(2);
            this.btnStartStopPtzTour.Name = "btnStartStopPtzTour";
            this.btnStartStopPtzTour.Size = new System.Drawing.Size(20, 20);
            this.btnStartStopPtzTour.TabIndex = 24;
            this.btnStartStopPtzTour.ToolTip = "Start/Stop PTZ Tour";
            this.btnStartStopPtzTour.Click += new System.EventHandler(this.btnPTZTour_Click);
            // 
            // cboPtzTours
            // 
            this.cboPtzTours.Location = new System.Drawing.Point(37, 157);
            this.cboPtzTours.Margin = new System.Windows.Forms.Padding(2);
            this.cboPtzTours.Name = "cboPtzTours";
            this.cboPtzTours.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboPtzTours.Properties.EditValueChangedDelay = 500;
            this.cboPtzTours.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.cboPtzTours.Size = new System.Drawing.Size(70, 20);
            this.cboPtzTours.TabIndex = 23;
            this.cboPtzTours.ToolTip = "Select PTZ Tour";
            // 
            // cboPtzPreset
            // 
            this.cboPtzPreset.EditValue = "";
            this.cboPtzPreset.Location = new System.Drawing.Point(37, 133);
            this.cboPtzPreset.Margin = new System.Windows.Forms.Padding(2);
            this.cboPtzPreset.Name = "cboPtzPreset";
            this.cboPtzPreset.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboPtzPreset.Properties.EditValueChangedDelay = 500;
            this.cboPtzPreset.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            ((DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit)(this.cboPtzPreset.Properties)).PopupSizeable = true;
            ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(this.cboPtzPreset.Properties)).ValidateOnEnterKey = true;
            this.cboPtzPreset.Size = new System.Drawing.Size(70, 20);
            this.cboPtzPreset.TabIndex = 22;
            this.cboPtzPreset.ToolTip = "Select PTZ Preset";
            this.cboPtzPreset.SelectedValueChanged += new System.EventHandler(this.cboPtzPreset_SelectedValueChanged);
            this.cboPtzPreset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboPtzPreset_KeyPress);
            // 
            // btnPTZUpLeft
            // 
            this.btnPTZUpLeft.AutoWidthInLayoutControl = true;
            this.btnPTZUpLeft.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnPTZUpLeft.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnPTZUpLeft.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PTZ_UpLeft;
            this.btnPTZUpLeft.Location = new System.Drawing.Point(44, 24);
            this.btnPTZUpLeft.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnPTZUpLeft.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnPTZUpLeft.Name = "btnPTZUpLeft";
            this.btnPTZUpLeft.Size = new System.Drawing.Size(28, 28);
            this.btnPTZUpLeft.TabIndex = 18;
            this.btnPTZUpLeft.ToolTip = "PTZ Up-Left";
            this.btnPTZUpLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseDown);
            this.btnPTZUpLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseUp);
            // 
            // btnPTZDownRight
            // 
            this.btnPTZDownRight.AutoWidthInLayoutControl = true;
            this.btnPTZDownRight.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnPTZDownRight.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.BottomRight;
            this.btnPTZDownRight.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PTZ_DownRight;
            this.btnPTZDownRight.Location = new System.Drawing.Point(108, 88);
            this.btnPTZDownRight.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnPTZDownRight.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnPTZDownRight.Name = "btnPTZDownRight";
            this.btnPTZDownRight.Size = new System.Drawing.Size(28, 28);
            this.btnPTZDownRight.TabIndex = 21;
            this.btnPTZDownRight.ToolTip = "PTZ Down-Right";
            this.btnPTZDownRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseDown);
            this.btnPTZDownRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseUp);
            // 
            // btnPTZUp
            // 
            this.btnPTZUp.AutoWidthInLayoutControl = true;
            this.btnPTZUp.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnPTZUp.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnPTZUp.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PTZ_Up;
            this.btnPTZUp.Location = new System.Drawing.Point(76, 24);
            this.btnPTZUp.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnPTZUp.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnPTZUp.Name = "btnPTZUp";
            this.btnPTZUp.Size = new System.Drawing.Size(28, 28);
            this.btnPTZUp.TabIndex = 4;
            this.btnPTZUp.ToolTip = "PTZ Up";
            this.btnPTZUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseDown);
            this.btnPTZUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseUp);
            // 
            // btnPTZDownLeft
            // 
            this.btnPTZDownLeft.AutoWidthInLayoutControl = true;
            this.btnPTZDownLeft.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnPTZDownLeft.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.BottomLeft;
            this.btnPTZDownLeft.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PTZ_DownLeft;
            this.btnPTZDownLeft.Location = new System.Drawing.Point(44, 88);
            this.btnPTZDownLeft.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnPTZDownLeft.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnPTZDownLeft.Name = "btnPTZDownLeft";
            this.btnPTZDownLeft.Size = new System.Drawing.Size(28, 28);
            this.btnPTZDownLeft.TabIndex = 19;
            this.btnPTZDownLeft.ToolTip = "PTZ Down-Left";
            this.btnPTZDownLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseDown);
            this.btnPTZDownLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseUp);
            // 
            // btnPTZUpRight
            // 
            this.btnPTZUpRight.AutoWidthInLayoutControl = true;
            this.btnPTZUpRight.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnPTZUpRight.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopRight;
            this.btnPTZUpRight.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PTZ_UpRight;
            this.btnPTZUpRight.Location = new System.Drawing.Point(108, 24);
            this.btnPTZUpRight.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnPTZUpRight.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnPTZUpRight.Name = "btnPTZUpRight";
            this.btnPTZUpRight.Size = new System.Drawing.Size(28, 28);
            this.btnPTZUpRight.TabIndex = 20;
            this.btnPTZUpRight.ToolTip = "PTZ Up-Right";
            this.btnPTZUpRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseDown);
            this.btnPTZUpRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseUp);
            // 
            // btnPTZLeft
            // 
            this.btnPTZLeft.AutoWidthInLayoutControl = true;
            this.btnPTZLeft.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnPTZLeft.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnPTZLeft.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PTZ_Left;
            this.btnPTZLeft.Location = new System.Drawing.Point(44, 56);
            this.btnPTZLeft.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnPTZLeft.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnPTZLeft.Name = "btnPTZLeft";
            this.btnPTZLeft.Size = new System.Drawing.Size(28, 28);
            this.btnPTZLeft.TabIndex = 7;
            this.btnPTZLeft.ToolTip = "PTZ Left";
            this.btnPTZLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseDown);
            this.btnPTZLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseUp);
            // 
            // btnHome
            // 
            this.btnHome.AutoWidthInLayoutControl = true;
            this.btnHome.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnHome.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnHome.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PTZ_Home;
            this.btnHome.Location = new System.Drawing.Point(76, 56);
            this.btnHome.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnHome.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(28, 28);
            this.btnHome.TabIndex = 8;
            this.btnHome.ToolTip = "PTZ Home";
            this.btnHome.Click += new System.EventHandler(this.btnPtzHome_Click);
            // 
            // btnPTZRight
            // 
            this.btnPTZRight.AutoWidthInLayoutControl = true;
            this.btnPTZRight.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnPTZRight.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleRight;
            this.btnPTZRight.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PTZ_Right;
            this.btnPTZRight.Location = new System.Drawing.Point(108, 56);
            this.btnPTZRight.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnPTZRight.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnPTZRight.Name = "btnPTZRight";
            this.btnPTZRight.Size = new System.Drawing.Size(28, 28);
            this.btnPTZRight.TabIndex = 5;
            this.btnPTZRight.ToolTip = "PTZ Right";
            this.btnPTZRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseDown);
            this.btnPTZRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseUp);
            // 
            // btnPTZDown
            // 
            this.btnPTZDown.AutoWidthInLayoutControl = true;
            this.btnPTZDown.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnPTZDown.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.BottomCenter;
            this.btnPTZDown.ImageOptions.SvgImage = global::App.Schematics.ImageResources.CCTV_PTZ_Down;
            this.btnPTZDown.Location = new System.Drawing.Point(76, 88);
            this.btnPTZDown.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnPTZDown.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnPTZDown.Name = "btnPTZDown";
            this.btnPTZDown.Size = new System.Drawing.Size(28, 28);
            this.btnPTZDown.TabIndex = 6;
            this.btnPTZDown.ToolTip = "PTZ Down";
            this.btnPTZDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseDown);
            this.btnPTZDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPTZ_MouseUp);
            // 
            // layoutControl1Group_ROOT
            // 
            this.layoutControl1Group_ROOT.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControl1Group_ROOT.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupPanTilt,
            this.layoutGroupPtzTour,
            this.layoutGroupPtzPreset,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3});
            this.layoutControl1Group_ROOT.Name = "Root";
            this.layoutControl1Group_ROOT.OptionsItemText.TextToControlDistance = 5;
            this.layoutControl1Group_ROOT.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControl1Group_ROOT.Size = new System.Drawing.Size(180, 180);
            this.layoutControl1Group_ROOT.Text = IXLAVO.Util.TS.Translate("Live");
            // 
            // layoutGroupPanTilt
            // 
            this.layoutGroupPanTilt.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemPTZDownRight,
            this.layoutItemPTZRight,
            this.layoutItemPTZUp,
            this.layoutItemPTZUpLeft,
            this.layoutItemPTZUpRight,
            this.layoutItemPTZLeft,
            this.layoutItemPTZDownLeft,
            this.layoutItemPTZHome,
            this.layoutItemPTZDown});
            this.layoutGroupPanTilt.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.layoutGroupPanTilt.Location = new System.Drawing.Point(38, 0);
            this.layoutGroupPanTilt.Name = "layoutGroupPanTilt";
            this.layoutGroupPanTilt.OptionsItemText.TextToControlDistance = 5;
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition1.Width = 32D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition2.Width = 32D;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition3.Width = 32D;
            this.layoutGroupPanTilt.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3});
            rowDefinition1.Height = 32D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition2.Height = 32D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition3.Height = 32D;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
            this.layoutGroupPanTilt.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3});
            this.layoutGroupPanTilt.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupPanTilt.Size = new System.Drawing.Size(102, 102);
            this.layoutGroupPanTilt.TextVisible = false;
            // 
            // layoutItemPTZUpLeft
            // 
            this.layoutItemPTZUpLeft.Control = this.btnPTZUpLeft;
            this.layoutItemPTZUpLeft.ControlAlignment = System.Drawing.ContentAlignment.BottomRight;
            this.layoutItemPTZUpLeft.Location = new System.Drawing.Point(0, 0);
            this.layoutItemPTZUpLeft.MaxSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZUpLeft.MinSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZUpLeft.Name = "layoutItemPTZUpLeft";
            this.layoutItemPTZUpLeft.Size = new System.Drawing.Size(32, 32);
            this.layoutItemPTZUpLeft.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTZUpLeft.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTZUpLeft.TextVisible = false;
            // 
            // layoutItemPTZDownRight
            // 
            this.layoutItemPTZDownRight.Control = this.btnPTZDownRight;
            this.layoutItemPTZDownRight.Location = new System.Drawing.Point(64, 64);
            this.layoutItemPTZDownRight.MaxSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZDownRight.MinSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZDownRight.Name = "layoutItemPTZDownRight";
            this.layoutItemPTZDownRight.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutItemPTZDownRight.OptionsTableLayoutItem.RowIndex = 2;
            this.layoutItemPTZDownRight.Size = new System.Drawing.Size(32, 32);
            this.layoutItemPTZDownRight.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTZDownRight.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTZDownRight.TextVisible = false;
            // 
            // layoutItemPTZUp
            // 
            this.layoutItemPTZUp.Control = this.btnPTZUp;
            this.layoutItemPTZUp.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutItemPTZUp.Location = new System.Drawing.Point(32, 0);
            this.layoutItemPTZUp.MaxSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZUp.MinSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZUp.Name = "layoutItemPTZUp";
            this.layoutItemPTZUp.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemPTZUp.Size = new System.Drawing.Size(32, 32);
            this.layoutItemPTZUp.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTZUp.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTZUp.TextVisible = false;
            // 
            // layoutItemPTZDownLeft
            // 
            this.layoutItemPTZDownLeft.Control = this.btnPTZDownLeft;
            this.layoutItemPTZDownLeft.ControlAlignment = System.Drawing.ContentAlignment.TopRight;
            this.layoutItemPTZDownLeft.Location = new System.Drawing.Point(0, 64);
            this.layoutItemPTZDownLeft.MaxSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZDownLeft.MinSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZDownLeft.Name = "layoutItemPTZDownLeft";
            this.layoutItemPTZDownLeft.OptionsTableLayoutItem.RowIndex = 2;
            this.layoutItemPTZDownLeft.Size = new System.Drawing.Size(32, 32);
            this.layoutItemPTZDownLeft.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTZDownLeft.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTZDownLeft.TextVisible = false;
            // 
            // layoutItemPTZUpRight
            // 
            this.layoutItemPTZUpRight.Control = this.btnPTZUpRight;
            this.layoutItemPTZUpRight.ControlAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.layoutItemPTZUpRight.Location = new System.Drawing.Point(64, 0);
            this.layoutItemPTZUpRight.MaxSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZUpRight.MinSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZUpRight.Name = "layoutItemPTZUpRight";
            this.layoutItemPTZUpRight.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutItemPTZUpRight.Size = new System.Drawing.Size(32, 32);
            this.layoutItemPTZUpRight.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTZUpRight.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTZUpRight.TextVisible = false;
            // 
            // layoutItemPTZLeft
            // 
            this.layoutItemPTZLeft.Control = this.btnPTZLeft;
            this.layoutItemPTZLeft.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutItemPTZLeft.Location = new System.Drawing.Point(0, 32);
            this.layoutItemPTZLeft.MaxSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZLeft.MinSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZLeft.Name = "layoutItemPTZLeft";
            this.layoutItemPTZLeft.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutItemPTZLeft.Size = new System.Drawing.Size(32, 32);
            this.layoutItemPTZLeft.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTZLeft.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTZLeft.TextVisible = false;
            // 
            // layoutItemPTZHome
            // 
            this.layoutItemPTZHome.Control = this.btnHome;
            this.layoutItemPTZHome.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutItemPTZHome.Location = new System.Drawing.Point(32, 32);
            this.layoutItemPTZHome.MaxSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZHome.MinSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZHome.Name = "layoutItemPTZHome";
            this.layoutItemPTZHome.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemPTZHome.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutItemPTZHome.Size = new System.Drawing.Size(32, 32);
            this.layoutItemPTZHome.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTZHome.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTZHome.TextVisible = false;
            // 
            // layoutItemPTZRight
            // 
            this.layoutItemPTZRight.Control = this.btnPTZRight;
            this.layoutItemPTZRight.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutItemPTZRight.Location = new System.Drawing.Point(64, 32);
            this.layoutItemPTZRight.MaxSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZRight.MinSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZRight.Name = "layoutItemPTZRight";
            this.layoutItemPTZRight.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutItemPTZRight.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutItemPTZRight.Size = new System.Drawing.Size(32, 32);
            this.layoutItemPTZRight.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTZRight.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTZRight.TextVisible = false;
            // 
            // layoutItemPTZDown
            // 
            this.layoutItemPTZDown.Control = this.btnPTZDown;
            this.layoutItemPTZDown.ControlAlignment = System.Drawing.ContentAlignment.BottomCenter;
            this.layoutItemPTZDown.Location = new System.Drawing.Point(32, 64);
            this.layoutItemPTZDown.MaxSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZDown.MinSize = new System.Drawing.Size(32, 32);
            this.layoutItemPTZDown.Name = "layoutItemPTZDown";
            this.layoutItemPTZDown.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemPTZDown.OptionsTableLayoutItem.RowIndex = 2;
            this.layoutItemPTZDown.Size = new System.Drawing.Size(32, 32);
            this.layoutItemPTZDown.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTZDown.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTZDown.TextVisible = false;
            // 
            // layoutGroupPtzPreset
            // 
            this.layoutGroupPtzPreset.GroupBordersVisible = false;
            this.layoutGroupPtzPreset.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemPtzPresets,
            this.layoutItemGoToPreset,
            this.layoutItemAddOrUpdatePreset,
            this.layoutItemClearPreset});
            this.layoutGroupPtzPreset.Location = new System.Drawing.Point(0, 112);
            this.layoutGroupPtzPreset.Name = "layoutGroupPtzPreset";
            this.layoutGroupPtzPreset.OptionsItemText.TextToControlDistance = 5;
            this.layoutGroupPtzPreset.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupPtzPreset.Size = new System.Drawing.Size(178, 24);
            this.layoutGroupPtzPreset.TextVisible = false;
            // 
            // layoutItemPtzPresets
            // 
            this.layoutItemPtzPresets.Control = this.cboPtzPreset;
            this.layoutItemPtzPresets.Location = new System.Drawing.Point(0, 0);
            this.layoutItemPtzPresets.MinSize = new System.Drawing.Size(106, 24);
            this.layoutItemPtzPresets.Name = "layoutItemPtzPresets";
            this.layoutItemPtzPresets.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 2);
            this.layoutItemPtzPresets.Size = new System.Drawing.Size(106, 24);
            this.layoutItemPtzPresets.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPtzPresets.Text = IXLAVO.Util.TS.Translate("Preset");
            this.layoutItemPtzPresets.TextSize = new System.Drawing.Size(31, 13);
            // 
            // layoutItemGoToPreset
            // 
            this.layoutItemGoToPreset.Control = this.btnGoToPreset;
            this.layoutItemGoToPreset.Location = new System.Drawing.Point(106, 0);
            this.layoutItemGoToPreset.MaxSize = new System.Drawing.Size(24, 24);
            this.layoutItemGoToPreset.MinSize = new System.Drawing.Size(24, 24);
            this.layoutItemGoToPreset.Name = "layoutItemGoToPreset";
            this.layoutItemGoToPreset.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemGoToPreset.Size = new System.Drawing.Size(24, 24);
            this.layoutItemGoToPreset.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemGoToPreset.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemGoToPreset.TextVisible = false;
            // 
            // layoutItemAddOrUpdatePreset
            // 
            this.layoutItemAddOrUpdatePreset.Control = this.btnAddOrUpdatePreset;
            this.layoutItemAddOrUpdatePreset.Location = new System.Drawing.Point(130, 0);
            this.layoutItemAddOrUpdatePreset.MaxSize = new System.Drawing.Size(24, 24);
            this.layoutItemAddOrUpdatePreset.MinSize = new System.Drawing.Size(24, 24);
            this.layoutItemAddOrUpdatePreset.Name = "layoutItemAddOrUpdatePreset";
            this.layoutItemAddOrUpdatePreset.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutItemAddOrUpdatePreset.Size = new System.Drawing.Size(24, 24);
            this.layoutItemAddOrUpdatePreset.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemAddOrUpdatePreset.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemAddOrUpdatePreset.TextVisible = false;
            // 
            // layoutItemClearPreset
            // 
            this.layoutItemClearPreset.Control = this.btnClearPreset;
            this.layoutItemClearPreset.Location = new System.Drawing.Point(154, 0);
            this.layoutItemClearPreset.MaxSize = new System.Drawing.Size(24, 24);
            this.layoutItemClearPreset.MinSize = new System.Drawing.Size(24, 24);
            this.layoutItemClearPreset.Name = "layoutItemClearPreset";
            this.layoutItemClearPreset.OptionsTableLayoutItem.ColumnIndex = 3;
            this.layoutItemClearPreset.Size = new System.Drawing.Size(24, 24);
            this.layoutItemClearPreset.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemClearPreset.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemClearPreset.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(38, 102);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(140, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(38, 102);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 102);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(178, 10);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutGroupPtzTour
            // 
            this.layoutGroupPtzTour.GroupBordersVisible = false;
            this.layoutGroupPtzTour.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemTour,
            this.layoutItemStartStopTour,
            this.emptySpaceItem4});
            this.layoutGroupPtzTour.Location = new System.Drawing.Point(0, 136);
            this.layoutGroupPtzTour.Name = "layoutGroupPtzTour";
            this.layoutGroupPtzTour.OptionsItemText.TextToControlDistance = 5;
            this.layoutGroupPtzTour.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupPtzTour.Size = new System.Drawing.Size(178, 24);
            this.layoutGroupPtzTour.TextVisible = false;
            // 
            // layoutItemTour
            // 
            this.layoutItemTour.Control = this.cboPtzTours;
            this.layoutItemTour.Location = new System.Drawing.Point(0, 0);
            this.layoutItemTour.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutItemTour.MinSize = new System.Drawing.Size(106, 24);
            this.layoutItemTour.Name = "layoutItemTour";
            this.layoutItemTour.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 2);
            this.layoutItemTour.Size = new System.Drawing.Size(106, 24);
            this.layoutItemTour.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTour.Text = IXLAVO.Util.TS.Translate("Tour");
            this.layoutItemTour.TextSize = new System.Drawing.Size(31, 13);
            // 
            // layoutItemStartStopTour
            // 
            this.layoutItemStartStopTour.Control = this.btnStartStopPtzTour;
            this.layoutItemStartStopTour.Location = new System.Drawing.Point(106, 0);
            this.layoutItemStartStopTour.MaxSize = new System.Drawing.Size(24, 24);
            this.layoutItemStartStopTour.MinSize = new System.Drawing.Size(24, 24);
            this.layoutItemStartStopTour.Name = "layoutItemStartStopTour";
            this.layoutItemStartStopTour.Size = new System.Drawing.Size(24, 24);
            this.layoutItemStartStopTour.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemStartStopTour.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemStartStopTour.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(130, 0);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(48, 24);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // PtzControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.layoutControlPTZ);
            this.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "ctlPTZControl";
            this.Size = new System.Drawing.Size(182, 182);
            this.Load += new System.EventHandler(this.ctlPTZV2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPTZ)).EndInit();
            this.layoutControlPTZ.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboPtzTours.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboPtzPreset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1Group_ROOT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPanTilt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZUpLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZDownRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZDownLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZUpRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZHome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTZDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPtzPreset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPtzPresets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGoToPreset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAddOrUpdatePreset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearPreset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPtzTour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemStartStopTour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnPTZUp;
        private DevExpress.XtraEditors.SimpleButton btnPTZDown;
        private DevExpress.XtraEditors.SimpleButton btnPTZLeft;
        private DevExpress.XtraEditors.SimpleButton btnPTZRight;
        private DevExpress.XtraEditors.SimpleButton btnHome;
        private DevExpress.XtraLayout.LayoutControl layoutControlPTZ;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControl1Group_ROOT;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupPanTilt;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTZUpLeft;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTZDownRight;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTZUp;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTZDownLeft;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTZUpRight;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTZLeft;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTZHome;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTZRight;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTZDown;
        private DevExpress.XtraEditors.ComboBoxEdit cboPtzPreset;
        private DevExpress.XtraEditors.ComboBoxEdit cboPtzTours;
        private DevExpress.XtraEditors.SimpleButton btnPTZUpLeft;
        private DevExpress.XtraEditors.SimpleButton btnPTZDownRight;
        private DevExpress.XtraEditors.SimpleButton btnPTZUpRight;
        private DevExpress.XtraEditors.SimpleButton btnPTZDownLeft;
        private DevExpress.XtraEditors.SimpleButton btnStartStopPtzTour;
        private DevExpress.XtraEditors.SimpleButton btnGoToPreset;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupPtzPreset;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPtzPresets;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemGoToPreset;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupPtzTour;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTour;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemStartStopTour;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.SimpleButton btnAddOrUpdatePreset;
        private DevExpress.XtraEditors.SimpleButton btnClearPreset;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemAddOrUpdatePreset;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemClearPreset;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    }
}
