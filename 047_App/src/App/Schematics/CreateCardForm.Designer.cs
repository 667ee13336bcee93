using IXLAVO.Util;

namespace App.Schematics
{
    partial class CreateCardForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.layoutMain = new DevExpress.XtraLayout.LayoutControl();
            this.lblSelectedCardNumber = new DevExpress.XtraEditors.LabelControl();
            this.btnCreateCard = new DevExpress.XtraEditors.SimpleButton();
            this.ctlCardNumberSelectTabs = new DevExpress.XtraTab.XtraTabControl();
            this.tabNextAvailable = new DevExpress.XtraTab.XtraTabPage();
            this.lblNextAvailableCardDesc = new DevExpress.XtraEditors.LabelControl();
            this.tabExistingCard = new DevExpress.XtraTab.XtraTabPage();
            this.layoutItemExistingCard = new DevExpress.XtraLayout.LayoutControl();
            this.cboExistingCards = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutGroupExistingCard = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemExistingCardsCombo = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabManualCardNumber = new DevExpress.XtraTab.XtraTabPage();
            this.layoutItemManualCardNumber = new DevExpress.XtraLayout.LayoutControl();
            this.txtManualCardNumber = new DevExpress.XtraEditors.TextEdit();
            this.layoutGroupManualCardNumber = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemManualCardNumberEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.cboSelectionMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemSelectionMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCardNumberSelection = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSelectedCardNumber = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCreateCardButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).BeginInit();
            this.layoutMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlCardNumberSelectTabs)).BeginInit();
            this.ctlCardNumberSelectTabs.SuspendLayout();
            this.tabNextAvailable.SuspendLayout();
            this.tabExistingCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExistingCard)).BeginInit();
            this.layoutItemExistingCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboExistingCards.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupExistingCard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExistingCardsCombo)).BeginInit();
            this.tabManualCardNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemManualCardNumber)).BeginInit();
            this.layoutItemManualCardNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtManualCardNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupManualCardNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemManualCardNumberEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectionMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectionMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCardNumberSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectedCardNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCreateCardButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutMain
            // 
            this.layoutMain.AllowCustomization = false;
            this.layoutMain.Controls.Add(this.lblSelectedCardNumber);
            this.layoutMain.Controls.Add(this.btnCreateCard);
            this.layoutMain.Controls.Add(this.ctlCardNumberSelectTabs);
            this.layoutMain.Controls.Add(this.cboSelectionMode);
            this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutMain.Location = new System.Drawing.Point(0, 0);
            this.layoutMain.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.layoutMain.Name = "layoutMain";
            this.layoutMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1270, 105, 650, 400);
            this.layoutMain.Root = this.Root;
            this.layoutMain.Size = new System.Drawing.Size(610, 329);
            this.layoutMain.TabIndex = 1;
            this.layoutMain.Text = TS.Translate("layoutControl1");
            // 
            // lblSelectedCardNumber
            // 
            this.lblSelectedCardNumber.Location = new System.Drawing.Point(140, 204);
            this.lblSelectedCardNumber.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblSelectedCardNumber.Name = "lblSelectedCardNumber";
            this.lblSelectedCardNumber.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.lblSelectedCardNumber.Size = new System.Drawing.Size(329, 25);
            this.lblSelectedCardNumber.StyleController = this.layoutMain;
            this.lblSelectedCardNumber.TabIndex = 7;
            this.lblSelectedCardNumber.Text = TS.Translate("The Credential created will use Card Number:");
            // 
            // btnCreateCard
            // 
            this.btnCreateCard.ImageOptions.Image = ImageResources.DBEdit_Card_16x16;
            this.btnCreateCard.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnCreateCard.ImageOptions.ImageToTextIndent = 10;
            this.btnCreateCard.Location = new System.Drawing.Point(307, 275);
            this.btnCreateCard.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCreateCard.Name = "btnCreateCard";
            this.btnCreateCard.Size = new System.Drawing.Size(285, 36);
            this.btnCreateCard.StyleController = this.layoutMain;
            this.btnCreateCard.TabIndex = 0;
            this.btnCreateCard.Text = TS.Translate("Select Card");
            this.btnCreateCard.Click += new System.EventHandler(this.btnCreateCard_Click);
            // 
            // ctlCardNumberSelectTabs
            // 
            this.ctlCardNumberSelectTabs.Location = new System.Drawing.Point(18, 50);
            this.ctlCardNumberSelectTabs.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ctlCardNumberSelectTabs.Name = "ctlCardNumberSelectTabs";
            this.ctlCardNumberSelectTabs.SelectedTabPage = this.tabNextAvailable;
            this.ctlCardNumberSelectTabs.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.ctlCardNumberSelectTabs.Size = new System.Drawing.Size(574, 122);
            this.ctlCardNumberSelectTabs.TabIndex = 5;
            this.ctlCardNumberSelectTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabNextAvailable,
            this.tabExistingCard,
            this.tabManualCardNumber});
            // 
            // tabNextAvailable
            // 
            this.tabNextAvailable.Controls.Add(this.lblNextAvailableCardDesc);
            this.tabNextAvailable.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabNextAvailable.Name = "tabNextAvailable";
            this.tabNextAvailable.Size = new System.Drawing.Size(572, 120);
            this.tabNextAvailable.Text = TS.Translate("Next Available");
            // 
            // lblNextAvailableCardDesc
            // 
            this.lblNextAvailableCardDesc.Appearance.Options.UseTextOptions = true;
            this.lblNextAvailableCardDesc.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblNextAvailableCardDesc.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNextAvailableCardDesc.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNextAvailableCardDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNextAvailableCardDesc.Location = new System.Drawing.Point(0, 0);
            this.lblNextAvailableCardDesc.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblNextAvailableCardDesc.Name = "lblNextAvailableCardDesc";
            this.lblNextAvailableCardDesc.Size = new System.Drawing.Size(572, 120);
            this.lblNextAvailableCardDesc.TabIndex = 0;
            this.lblNextAvailableCardDesc.Text = TS.Translate("The next available Card Number will be given to this Card");
            // 
            // tabExistingCard
            // 
            this.tabExistingCard.Controls.Add(this.layoutItemExistingCard);
            this.tabExistingCard.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabExistingCard.Name = "tabExistingCard";
            this.tabExistingCard.Size = new System.Drawing.Size(572, 120);
            this.tabExistingCard.Text = TS.Translate("Existing Card");
            // 
            // layoutItemExistingCard
            // 
            this.layoutItemExistingCard.Controls.Add(this.cboExistingCards);
            this.layoutItemExistingCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutItemExistingCard.Location = new System.Drawing.Point(0, 0);
            this.layoutItemExistingCard.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.layoutItemExistingCard.Name = "layoutItemExistingCard";
            this.layoutItemExistingCard.Root = this.layoutGroupExistingCard;
            this.layoutItemExistingCard.Size = new System.Drawing.Size(572, 120);
            this.layoutItemExistingCard.TabIndex = 0;
            this.layoutItemExistingCard.Text = TS.Translate("layoutControl2");
            // 
            // cboExistingCards
            // 
            this.cboExistingCards.Location = new System.Drawing.Point(216, 47);
            this.cboExistingCards.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cboExistingCards.Name = "cboExistingCards";
            this.cboExistingCards.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboExistingCards.Size = new System.Drawing.Size(338, 26);
            this.cboExistingCards.StyleController = this.layoutItemExistingCard;
            this.cboExistingCards.TabIndex = 4;
            this.cboExistingCards.SelectedIndexChanged += new System.EventHandler(this.cboExistingCards_SelectedIndexChanged);
            // 
            // layoutGroupExistingCard
            // 
            this.layoutGroupExistingCard.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutGroupExistingCard.GroupBordersVisible = false;
            this.layoutGroupExistingCard.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemExistingCardsCombo});
            this.layoutGroupExistingCard.Name = "layoutGroupExistingCard";
            this.layoutGroupExistingCard.Size = new System.Drawing.Size(572, 120);
            this.layoutGroupExistingCard.TextVisible = false;
            // 
            // layoutItemExistingCardsCombo
            // 
            this.layoutItemExistingCardsCombo.Control = this.cboExistingCards;
            this.layoutItemExistingCardsCombo.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutItemExistingCardsCombo.FillControlToClientArea = false;
            this.layoutItemExistingCardsCombo.Location = new System.Drawing.Point(0, 0);
            this.layoutItemExistingCardsCombo.MinSize = new System.Drawing.Size(273, 35);
            this.layoutItemExistingCardsCombo.Name = "layoutItemExistingCardsCombo";
            this.layoutItemExistingCardsCombo.Size = new System.Drawing.Size(542, 90);
            this.layoutItemExistingCardsCombo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemExistingCardsCombo.Text = TS.Translate("Select Credential to copy:");
            this.layoutItemExistingCardsCombo.TextSize = new System.Drawing.Size(180, 19);
            // 
            // tabManualCardNumber
            // 
            this.tabManualCardNumber.Controls.Add(this.layoutItemManualCardNumber);
            this.tabManualCardNumber.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabManualCardNumber.Name = "tabManualCardNumber";
            this.tabManualCardNumber.Size = new System.Drawing.Size(572, 120);
            this.tabManualCardNumber.Text = TS.Translate("Manual Card Number");
            // 
            // layoutItemManualCardNumber
            // 
            this.layoutItemManualCardNumber.Controls.Add(this.txtManualCardNumber);
            this.layoutItemManualCardNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutItemManualCardNumber.Location = new System.Drawing.Point(0, 0);
            this.layoutItemManualCardNumber.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.layoutItemManualCardNumber.Name = "layoutItemManualCardNumber";
            this.layoutItemManualCardNumber.Root = this.layoutGroupManualCardNumber;
            this.layoutItemManualCardNumber.Size = new System.Drawing.Size(572, 120);
            this.layoutItemManualCardNumber.TabIndex = 0;
            this.layoutItemManualCardNumber.Text = TS.Translate("layoutControl3");
            // 
            // txtManualCardNumber
            // 
            this.txtManualCardNumber.Location = new System.Drawing.Point(179, 47);
            this.txtManualCardNumber.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtManualCardNumber.Name = "txtManualCardNumber";
            this.txtManualCardNumber.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
            this.txtManualCardNumber.Properties.MaskSettings.Set("mask", "\\d{1,32}");
            this.txtManualCardNumber.Properties.EditValueChanged += new System.EventHandler(this.txtManualCardNumber_TextChanged);
            this.txtManualCardNumber.Size = new System.Drawing.Size(375, 26);
            this.txtManualCardNumber.StyleController = this.layoutItemManualCardNumber;
            this.txtManualCardNumber.TabIndex = 4;
            // 
            // layoutGroupManualCardNumber
            // 
            this.layoutGroupManualCardNumber.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutGroupManualCardNumber.GroupBordersVisible = false;
            this.layoutGroupManualCardNumber.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemManualCardNumberEdit});
            this.layoutGroupManualCardNumber.Name = "layoutGroupManualCardNumber";
            this.layoutGroupManualCardNumber.Size = new System.Drawing.Size(572, 120);
            this.layoutGroupManualCardNumber.TextVisible = false;
            // 
            // layoutItemManualCardNumberEdit
            // 
            this.layoutItemManualCardNumberEdit.Control = this.txtManualCardNumber;
            this.layoutItemManualCardNumberEdit.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutItemManualCardNumberEdit.FillControlToClientArea = false;
            this.layoutItemManualCardNumberEdit.Location = new System.Drawing.Point(0, 0);
            this.layoutItemManualCardNumberEdit.MinSize = new System.Drawing.Size(226, 35);
            this.layoutItemManualCardNumberEdit.Name = "layoutItemManualCardNumberEdit";
            this.layoutItemManualCardNumberEdit.Size = new System.Drawing.Size(542, 90);
            this.layoutItemManualCardNumberEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemManualCardNumberEdit.Text = TS.Translate("Enter Card Number:");
            this.layoutItemManualCardNumberEdit.TextSize = new System.Drawing.Size(143, 19);
            // 
            // cboSelectionMode
            // 
            this.cboSelectionMode.Location = new System.Drawing.Point(292, 18);
            this.cboSelectionMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cboSelectionMode.Name = "cboSelectionMode";
            this.cboSelectionMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboSelectionMode.Size = new System.Drawing.Size(300, 26);
            this.cboSelectionMode.StyleController = this.layoutMain;
            this.cboSelectionMode.TabIndex = 4;
            this.cboSelectionMode.SelectedIndexChanged += new System.EventHandler(this.cboSelectionMode_SelectedIndexChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemSelectionMode,
            this.layoutItemCardNumberSelection,
            this.layoutItemSelectedCardNumber,
            this.layoutItemCreateCardButton,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem4});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(610, 329);
            this.Root.TextVisible = false;
            // 
            // layoutItemSelectionMode
            // 
            this.layoutItemSelectionMode.Control = this.cboSelectionMode;
            this.layoutItemSelectionMode.Location = new System.Drawing.Point(0, 0);
            this.layoutItemSelectionMode.Name = "layoutItemSelectionMode";
            this.layoutItemSelectionMode.Size = new System.Drawing.Size(580, 32);
            this.layoutItemSelectionMode.Text = TS.Translate("What Card Number should be used?");
            this.layoutItemSelectionMode.TextSize = new System.Drawing.Size(256, 19);
            // 
            // layoutItemCardNumberSelection
            // 
            this.layoutItemCardNumberSelection.Control = this.ctlCardNumberSelectTabs;
            this.layoutItemCardNumberSelection.Location = new System.Drawing.Point(0, 32);
            this.layoutItemCardNumberSelection.Name = "layoutItemCardNumberSelection";
            this.layoutItemCardNumberSelection.Size = new System.Drawing.Size(580, 128);
            this.layoutItemCardNumberSelection.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCardNumberSelection.TextVisible = false;
            // 
            // layoutItemSelectedCardNumber
            // 
            this.layoutItemSelectedCardNumber.Control = this.lblSelectedCardNumber;
            this.layoutItemSelectedCardNumber.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutItemSelectedCardNumber.Location = new System.Drawing.Point(0, 186);
            this.layoutItemSelectedCardNumber.Name = "layoutItemSelectedCardNumber";
            this.layoutItemSelectedCardNumber.Size = new System.Drawing.Size(580, 31);
            this.layoutItemSelectedCardNumber.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSelectedCardNumber.TextVisible = false;
            // 
            // layoutItemCreateCardButton
            // 
            this.layoutItemCreateCardButton.Control = this.btnCreateCard;
            this.layoutItemCreateCardButton.Location = new System.Drawing.Point(289, 257);
            this.layoutItemCreateCardButton.MinSize = new System.Drawing.Size(75, 37);
            this.layoutItemCreateCardButton.Name = "layoutItemCreateCardButton";
            this.layoutItemCreateCardButton.Size = new System.Drawing.Size(291, 42);
            this.layoutItemCreateCardButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemCreateCardButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCreateCardButton.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 160);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 26);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(15, 26);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(580, 26);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 217);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(289, 40);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(289, 217);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(291, 40);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 257);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(289, 42);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // CreateCardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(610, 329);
            this.Controls.Add(this.layoutMain);
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "frmCreateNewCard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Acquire New Credential Card");
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).EndInit();
            this.layoutMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlCardNumberSelectTabs)).EndInit();
            this.ctlCardNumberSelectTabs.ResumeLayout(false);
            this.tabNextAvailable.ResumeLayout(false);
            this.tabExistingCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExistingCard)).EndInit();
            this.layoutItemExistingCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboExistingCards.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupExistingCard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExistingCardsCombo)).EndInit();
            this.tabManualCardNumber.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemManualCardNumber)).EndInit();
            this.layoutItemManualCardNumber.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtManualCardNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupManualCardNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemManualCardNumberEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectionMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectionMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCardNumberSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectedCardNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCreateCardButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutMain;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboSelectionMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectionMode;
        private DevExpress.XtraTab.XtraTabControl ctlCardNumberSelectTabs;
        private DevExpress.XtraTab.XtraTabPage tabNextAvailable;
        private DevExpress.XtraTab.XtraTabPage tabExistingCard;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCardNumberSelection;
        private DevExpress.XtraEditors.LabelControl lblSelectedCardNumber;
        private DevExpress.XtraTab.XtraTabPage tabManualCardNumber;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectedCardNumber;
        private DevExpress.XtraLayout.LayoutControl layoutItemExistingCard;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupExistingCard;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboExistingCards;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemExistingCardsCombo;
        private DevExpress.XtraLayout.LayoutControl layoutItemManualCardNumber;
        private DevExpress.XtraEditors.TextEdit txtManualCardNumber;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupManualCardNumber;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemManualCardNumberEdit;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.LabelControl lblNextAvailableCardDesc;
        private DevExpress.XtraEditors.SimpleButton btnCreateCard;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCreateCardButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    }
}
