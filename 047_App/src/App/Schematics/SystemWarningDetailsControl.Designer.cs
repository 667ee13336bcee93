namespace App.Schematics
{
    partial class SystemWarningDetailsControl
    {
        private IXLAVO.Integriti.DbObjects.SystemWarning WarningID;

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
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lblSuppressionNotes = new DevExpress.XtraEditors.LabelControl();
            this.lblSuppressedBy = new DevExpress.XtraEditors.LabelControl();
            this.lblSyncError = new DevExpress.XtraEditors.LabelControl();
            this.lblSuppressedUntil = new DevExpress.XtraEditors.LabelControl();
            this.lblWarningTime = new DevExpress.XtraEditors.LabelControl();
            this.lblMultipleWarningsSelected = new DevExpress.XtraEditors.LabelControl();
            this.lblDetails = new DevExpress.XtraEditors.LabelControl();
            this.lblResolution = new DevExpress.XtraEditors.LabelControl();
            this.lblType = new DevExpress.XtraEditors.LabelControl();
            this.lblCategory = new DevExpress.XtraEditors.LabelControl();
            this.btnResolution = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemMultipleWarningsSelected = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupWarningDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemCategory = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemDetails = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemResolution = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemResolutionButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSuppressedUntil = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSyncError = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSuppressionNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSuppressedBy = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMultipleWarningsSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupWarningDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResolution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResolutionButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSuppressedUntil)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSyncError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSuppressionNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSuppressedBy)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.lblSuppressionNotes);
            this.layoutControl1.Controls.Add(this.lblSuppressedBy);
            this.layoutControl1.Controls.Add(this.lblSyncError);
            this.layoutControl1.Controls.Add(this.lblSuppressedUntil);
            this.layoutControl1.Controls.Add(this.lblWarningTime);
            this.layoutControl1.Controls.Add(this.lblMultipleWarningsSelected);
            this.layoutControl1.Controls.Add(this.lblDetails);
            this.layoutControl1.Controls.Add(this.lblResolution);
            this.layoutControl1.Controls.Add(this.lblType);
            this.layoutControl1.Controls.Add(this.lblCategory);
            this.layoutControl1.Controls.Add(this.btnResolution);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(445, 154, 650, 400);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(398, 445);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // lblSuppressionNotes
            // 
            this.lblSuppressionNotes.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblSuppressionNotes.Appearance.Options.UseFont = true;
            this.lblSuppressionNotes.Appearance.Options.UseTextOptions = true;
            this.lblSuppressionNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSuppressionNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSuppressionNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSuppressionNotes.Location = new System.Drawing.Point(12, 285);
            this.lblSuppressionNotes.Margin = new System.Windows.Forms.Padding(2);
            this.lblSuppressionNotes.Name = "lblSuppressionNotes";
            this.lblSuppressionNotes.Size = new System.Drawing.Size(374, 16);
            this.lblSuppressionNotes.StyleController = this.layoutControl1;
            this.lblSuppressionNotes.TabIndex = 15;
            this.lblSuppressionNotes.Text = IXLAVO.Util.TS.Translate("Suppression Notes");
            // 
            // lblSuppressedBy
            // 
            this.lblSuppressedBy.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblSuppressedBy.Appearance.Options.UseFont = true;
            this.lblSuppressedBy.Appearance.Options.UseTextOptions = true;
            this.lblSuppressedBy.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSuppressedBy.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSuppressedBy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSuppressedBy.Location = new System.Drawing.Point(12, 246);
            this.lblSuppressedBy.Margin = new System.Windows.Forms.Padding(2);
            this.lblSuppressedBy.Name = "lblSuppressedBy";
            this.lblSuppressedBy.Size = new System.Drawing.Size(374, 16);
            this.lblSuppressedBy.StyleController = this.layoutControl1;
            this.lblSuppressedBy.TabIndex = 14;
            this.lblSuppressedBy.Text = IXLAVO.Util.TS.Translate("Suppressed By");
            // 
            // lblSyncError
            // 
            this.lblSyncError.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblSyncError.Appearance.Options.UseFont = true;
            this.lblSyncError.Location = new System.Drawing.Point(12, 129);
            this.lblSyncError.Margin = new System.Windows.Forms.Padding(2);
            this.lblSyncError.Name = "lblSyncError";
            this.lblSyncError.Size = new System.Drawing.Size(120, 16);
            this.lblSyncError.StyleController = this.layoutControl1;
            this.lblSyncError.TabIndex = 13;
            this.lblSyncError.Text = IXLAVO.Util.TS.Translate("Sync Error...");
            // 
            // lblSuppressedUntil
            // 
            this.lblSuppressedUntil.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblSuppressedUntil.Appearance.Options.UseFont = true;
            this.lblSuppressedUntil.Appearance.Options.UseTextOptions = true;
            this.lblSuppressedUntil.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSuppressedUntil.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSuppressedUntil.Location = new System.Drawing.Point(12, 207);
            this.lblSuppressedUntil.Margin = new System.Windows.Forms.Padding(2);
            this.lblSuppressedUntil.Name = "lblSuppressedUntil";
            this.lblSuppressedUntil.Size = new System.Drawing.Size(374, 16);
            this.lblSuppressedUntil.StyleController = this.layoutControl1;
            this.lblSuppressedUntil.TabIndex = 12;
            this.lblSuppressedUntil.Text = IXLAVO.Util.TS.Translate("Suppressed Until");
            // 
            // lblWarningTime
            // 
            this.lblWarningTime.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblWarningTime.Appearance.Options.UseFont = true;
            this.lblWarningTime.Appearance.Options.UseTextOptions = true;
            this.lblWarningTime.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWarningTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblWarningTime.Location = new System.Drawing.Point(12, 168);
            this.lblWarningTime.Margin = new System.Windows.Forms.Padding(2);
            this.lblWarningTime.Name = "lblWarningTime";
            this.lblWarningTime.Size = new System.Drawing.Size(374, 16);
            this.lblWarningTime.StyleController = this.layoutControl1;
            this.lblWarningTime.TabIndex = 11;
            this.lblWarningTime.Text = IXLAVO.Util.TS.Translate("Time");
            // 
            // lblMultipleWarningsSelected
            // 
            this.lblMultipleWarningsSelected.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblMultipleWarningsSelected.Appearance.Options.UseFont = true;
            this.lblMultipleWarningsSelected.Appearance.Options.UseTextOptions = true;
            this.lblMultipleWarningsSelected.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMultipleWarningsSelected.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMultipleWarningsSelected.Location = new System.Drawing.Point(12, 12);
            this.lblMultipleWarningsSelected.Margin = new System.Windows.Forms.Padding(2);
            this.lblMultipleWarningsSelected.Name = "lblMultipleWarningsSelected";
            this.lblMultipleWarningsSelected.Size = new System.Drawing.Size(374, 16);
            this.lblMultipleWarningsSelected.StyleController = this.layoutControl1;
            this.lblMultipleWarningsSelected.TabIndex = 10;
            this.lblMultipleWarningsSelected.Text = IXLAVO.Util.TS.Translate("Select a single warning to see its details");
            // 
            // lblDetails
            // 
            this.lblDetails.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblDetails.Appearance.Options.UseFont = true;
            this.lblDetails.Appearance.Options.UseTextOptions = true;
            this.lblDetails.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDetails.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDetails.Location = new System.Drawing.Point(12, 324);
            this.lblDetails.Margin = new System.Windows.Forms.Padding(2);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(374, 16);
            this.lblDetails.StyleController = this.layoutControl1;
            this.lblDetails.TabIndex = 9;
            this.lblDetails.Text = IXLAVO.Util.TS.Translate("Warning Details");
            // 
            // lblResolution
            // 
            this.lblResolution.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblResolution.Appearance.Options.UseFont = true;
            this.lblResolution.Appearance.Options.UseTextOptions = true;
            this.lblResolution.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblResolution.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblResolution.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblResolution.Location = new System.Drawing.Point(11, 362);
            this.lblResolution.Margin = new System.Windows.Forms.Padding(2);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(376, 32);
            this.lblResolution.StyleController = this.layoutControl1;
            this.lblResolution.TabIndex = 8;
            this.lblResolution.Text = IXLAVO.Util.TS.Translate(" Here is how\r\nYou solve your problem");
            // 
            // lblType
            // 
            this.lblType.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblType.Appearance.Options.UseFont = true;
            this.lblType.Appearance.Options.UseTextOptions = true;
            this.lblType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblType.Location = new System.Drawing.Point(12, 90);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(374, 16);
            this.lblType.StyleController = this.layoutControl1;
            this.lblType.TabIndex = 5;
            this.lblType.Text = IXLAVO.Util.TS.Translate("Warning Type...");
            // 
            // lblCategory
            // 
            this.lblCategory.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblCategory.Appearance.Options.UseFont = true;
            this.lblCategory.Appearance.Options.UseTextOptions = true;
            this.lblCategory.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCategory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCategory.Location = new System.Drawing.Point(12, 51);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(374, 16);
            this.lblCategory.StyleController = this.layoutControl1;
            this.lblCategory.TabIndex = 4;
            this.lblCategory.Text = IXLAVO.Util.TS.Translate("Warning Category...");
            // 
            // btnResolution
            // 
            this.btnResolution.Location = new System.Drawing.Point(12, 410);
            this.btnResolution.Name = "btnResolution";
            this.btnResolution.Size = new System.Drawing.Size(374, 22);
            this.btnResolution.StyleController = this.layoutControl1;
            this.btnResolution.TabIndex = 1;
            this.btnResolution.Text = IXLAVO.Util.TS.Translate("Click Here to Solve Your Problem");
            this.btnResolution.Click += new System.EventHandler(this.btnResolution_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemMultipleWarningsSelected,
            this.layoutGroupWarningDetails});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(398, 445);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutItemMultipleWarningsSelected
            // 
            this.layoutItemMultipleWarningsSelected.Control = this.lblMultipleWarningsSelected;
            this.layoutItemMultipleWarningsSelected.Location = new System.Drawing.Point(0, 0);
            this.layoutItemMultipleWarningsSelected.Name = "layoutItemMultipleWarningsSelected";
            this.layoutItemMultipleWarningsSelected.Size = new System.Drawing.Size(378, 20);
            this.layoutItemMultipleWarningsSelected.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemMultipleWarningsSelected.TextVisible = false;
            // 
            // layoutGroupWarningDetails
            // 
            this.layoutGroupWarningDetails.GroupBordersVisible = false;
            this.layoutGroupWarningDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemCategory,
            this.layoutItemType,
            this.layoutItemDetails,
            this.layoutItemResolution,
            this.layoutItemResolutionButton,
            this.layoutControlItem1,
            this.layoutItemSuppressedUntil,
            this.layoutItemSyncError,
            this.layoutItemSuppressionNotes,
            this.layoutItemSuppressedBy});
            this.layoutGroupWarningDetails.Location = new System.Drawing.Point(0, 20);
            this.layoutGroupWarningDetails.Name = "layoutGroupWarningDetails";
            this.layoutGroupWarningDetails.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupWarningDetails.Size = new System.Drawing.Size(378, 405);
            this.layoutGroupWarningDetails.TextVisible = false;
            // 
            // layoutItemCategory
            // 
            this.layoutItemCategory.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutItemCategory.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemCategory.Control = this.lblCategory;
            this.layoutItemCategory.Location = new System.Drawing.Point(0, 0);
            this.layoutItemCategory.Name = "layoutItemCategory";
            this.layoutItemCategory.Size = new System.Drawing.Size(378, 39);
            this.layoutItemCategory.Text = IXLAVO.Util.TS.Translate("Warning Category");
            this.layoutItemCategory.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemCategory.TextSize = new System.Drawing.Size(120, 16);
            // 
            // layoutItemType
            // 
            this.layoutItemType.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutItemType.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemType.Control = this.lblType;
            this.layoutItemType.Location = new System.Drawing.Point(0, 39);
            this.layoutItemType.Name = "layoutItemType";
            this.layoutItemType.Size = new System.Drawing.Size(378, 39);
            this.layoutItemType.Text = IXLAVO.Util.TS.Translate("Warning Type");
            this.layoutItemType.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemType.TextSize = new System.Drawing.Size(120, 16);
            // 
            // layoutItemDetails
            // 
            this.layoutItemDetails.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutItemDetails.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemDetails.Control = this.lblDetails;
            this.layoutItemDetails.Location = new System.Drawing.Point(0, 273);
            this.layoutItemDetails.Name = "layoutItemDetails";
            this.layoutItemDetails.Size = new System.Drawing.Size(378, 39);
            this.layoutItemDetails.Text = IXLAVO.Util.TS.Translate("Details");
            this.layoutItemDetails.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemDetails.TextSize = new System.Drawing.Size(120, 16);
            // 
            // layoutItemResolution
            // 
            this.layoutItemResolution.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutItemResolution.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemResolution.Control = this.lblResolution;
            this.layoutItemResolution.Location = new System.Drawing.Point(0, 312);
            this.layoutItemResolution.Name = "layoutItemResolution";
            this.layoutItemResolution.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 14);
            this.layoutItemResolution.Size = new System.Drawing.Size(378, 66);
            this.layoutItemResolution.Text = IXLAVO.Util.TS.Translate("Resolution");
            this.layoutItemResolution.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemResolution.TextSize = new System.Drawing.Size(120, 16);
            // 
            // layoutItemResolutionButton
            // 
            this.layoutItemResolutionButton.Control = this.btnResolution;
            this.layoutItemResolutionButton.Location = new System.Drawing.Point(0, 378);
            this.layoutItemResolutionButton.Name = "layoutItemResolutionButton";
            this.layoutItemResolutionButton.Size = new System.Drawing.Size(378, 27);
            this.layoutItemResolutionButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemResolutionButton.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutControlItem1.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem1.Control = this.lblWarningTime;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 117);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(378, 39);
            this.layoutControlItem1.Text = IXLAVO.Util.TS.Translate("Warning Time");
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(120, 16);
            // 
            // layoutItemSuppressedUntil
            // 
            this.layoutItemSuppressedUntil.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutItemSuppressedUntil.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemSuppressedUntil.Control = this.lblSuppressedUntil;
            this.layoutItemSuppressedUntil.Location = new System.Drawing.Point(0, 156);
            this.layoutItemSuppressedUntil.Name = "layoutItemSuppressedUntil";
            this.layoutItemSuppressedUntil.Size = new System.Drawing.Size(378, 39);
            this.layoutItemSuppressedUntil.Text = IXLAVO.Util.TS.Translate("Suppressed Until");
            this.layoutItemSuppressedUntil.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemSuppressedUntil.TextSize = new System.Drawing.Size(120, 16);
            // 
            // layoutItemSyncError
            // 
            this.layoutItemSyncError.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutItemSyncError.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemSyncError.Control = this.lblSyncError;
            this.layoutItemSyncError.Location = new System.Drawing.Point(0, 78);
            this.layoutItemSyncError.Name = "layoutItemSyncError";
            this.layoutItemSyncError.Size = new System.Drawing.Size(378, 39);
            this.layoutItemSyncError.Text = IXLAVO.Util.TS.Translate("Sync Error");
            this.layoutItemSyncError.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemSyncError.TextSize = new System.Drawing.Size(120, 16);
            // 
            // layoutItemSuppressionNotes
            // 
            this.layoutItemSuppressionNotes.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutItemSuppressionNotes.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemSuppressionNotes.Control = this.lblSuppressionNotes;
            this.layoutItemSuppressionNotes.Location = new System.Drawing.Point(0, 234);
            this.layoutItemSuppressionNotes.Name = "layoutItemSuppressionNotes";
            this.layoutItemSuppressionNotes.Size = new System.Drawing.Size(378, 39);
            this.layoutItemSuppressionNotes.Text = IXLAVO.Util.TS.Translate("Suppression Notes");
            this.layoutItemSuppressionNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemSuppressionNotes.TextSize = new System.Drawing.Size(120, 16);
            // 
            // layoutItemSuppressedBy
            // 
            this.layoutItemSuppressedBy.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutItemSuppressedBy.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemSuppressedBy.Control = this.lblSuppressedBy;
            this.layoutItemSuppressedBy.Location = new System.Drawing.Point(0, 195);
            this.layoutItemSuppressedBy.Name = "layoutItemSuppressedBy";
            this.layoutItemSuppressedBy.Size = new System.Drawing.Size(378, 39);
            this.layoutItemSuppressedBy.Text = IXLAVO.Util.TS.Translate("Suppressed By");
            this.layoutItemSuppressedBy.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemSuppressedBy.TextSize = new System.Drawing.Size(120, 16);
            // 
            // ctlSystemWarningDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ctlSystemWarningDetails";
            this.Size = new System.Drawing.Size(398, 445);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMultipleWarningsSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupWarningDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResolution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResolutionButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSuppressedUntil)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSyncError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSuppressionNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSuppressedBy)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton btnResolution;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemResolutionButton;
        private DevExpress.XtraEditors.LabelControl lblType;
        private DevExpress.XtraEditors.LabelControl lblCategory;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemType;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCategory;
        private DevExpress.XtraEditors.LabelControl lblDetails;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemDetails;
        private DevExpress.XtraEditors.LabelControl lblResolution;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemResolution;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupWarningDetails;
        private DevExpress.XtraEditors.LabelControl lblMultipleWarningsSelected;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemMultipleWarningsSelected;
        private DevExpress.XtraEditors.LabelControl lblWarningTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LabelControl lblSuppressedUntil;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSuppressedUntil;
        private DevExpress.XtraEditors.LabelControl lblSyncError;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSyncError;
        private DevExpress.XtraEditors.LabelControl lblSuppressionNotes;
        private DevExpress.XtraEditors.LabelControl lblSuppressedBy;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSuppressionNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSuppressedBy;
    }
}
