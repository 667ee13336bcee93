namespace App.Schematics
{
    public partial class CardCredentialEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardCredentialEditor));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject18 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject19 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject20 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions6 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject21 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject22 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject23 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject24 = new DevExpress.Utils.SerializableAppearanceObject();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.enabledCheck = new DevExpress.XtraEditors.CheckEdit();
            this.enabledItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.isAdminCheck = new DevExpress.XtraEditors.CheckEdit();
            this.isAdminItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.canLogonCheck = new DevExpress.XtraEditors.CheckEdit();
            this.canLogonItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.expiresCheck = new DevExpress.XtraEditors.CheckEdit();
            this.expiresItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.passwordChangeCheck = new DevExpress.XtraEditors.CheckEdit();
            this.passwordChangeItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.lockedCheck = new DevExpress.XtraEditors.CheckEdit();
            this.lockedItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.twoFactorCheck = new DevExpress.XtraEditors.CheckEdit();
            this.twoFactorItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.disabledCheck = new DevExpress.XtraEditors.CheckEdit();
            this.disabledItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.phoneEdit = new DevExpress.XtraEditors.TextEdit();
            this.phoneItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.priorityEdit = new DevExpress.XtraEditors.SpinEdit();
            this.priorityItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.levelEdit = new DevExpress.XtraEditors.SpinEdit();
            this.levelItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.activeCheck = new DevExpress.XtraEditors.CheckEdit();
            this.activeItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.limitEdit = new DevExpress.XtraEditors.SpinEdit();
            this.limitItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.referenceEdit = new DevExpress.XtraEditors.TextEdit();
            this.referenceItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.statusEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.statusItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.startDateItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.endDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.endDateItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.codeEdit = new DevExpress.XtraEditors.TextEdit();
            this.codeItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.dataLayoutControl = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.resetButton = new DevExpress.XtraEditors.SimpleButton();
            this.dataBinder = new SearchablePropertyGrid();
            this.cardRegistry = new CardsControl();
            this.nameEdit = new DevExpress.XtraEditors.TextEdit();
            this.descriptionEdit = new DevExpress.XtraEditors.TextEdit();
            this.cardList = new RfRemoteListControl();
            this.titleLabel = new DevExpress.XtraEditors.LabelControl();
            this.securityPinEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.relationsPanel = new QPairEditor();
            this.qualifyPinEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.usernameEdit = new DevExpress.XtraEditors.TextEdit();
            this.notesEdit = new DevExpress.XtraEditors.MemoEdit();
            this.photoEdit = new PhotoEditor();
            this.faxLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.supportLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.issuedDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.expiryDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.commentEdit = new DevExpress.XtraEditors.TextEdit();
            this.supportItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.faxItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.helpItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.leftSplitter = new DevExpress.XtraLayout.SplitterItem();
            this.detailsGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.nameItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.descriptionItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.qualifyPinItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.titleItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.securityPinItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.expiryDateItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cardGridItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.middleSplitter = new DevExpress.XtraLayout.SplitterItem();
            this.identityGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.gridItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.rightSplitter = new DevExpress.XtraLayout.SplitterItem();
            this.contactGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.issuedDateItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.relationsItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.securityGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabs = new DevExpress.XtraLayout.TabbedControlGroup();
            this.cardsTab = new DevExpress.XtraLayout.LayoutControlGroup();
            this.cardListItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.accessTab = new DevExpress.XtraLayout.LayoutControlGroup();
            this.accessItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.photoItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.commentItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.websiteLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.websiteItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emailLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.emailItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.helpLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.notesItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.resetItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.enabledCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enabledItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.isAdminCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.isAdminItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canLogonCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canLogonItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiresCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiresItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordChangeCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordChangeItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockedCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockedItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.twoFactorCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.twoFactorItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disabledCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disabledItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phoneEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phoneItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.priorityEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.priorityItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.levelEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.levelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activeCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activeItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.limitEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.limitItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.referenceEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.referenceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutControl)).BeginInit();
            this.dataLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nameEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityPinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualifyPinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usernameEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.notesEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.photoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faxLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supportLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.issuedDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.issuedDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiryDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiryDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commentEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supportItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faxItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftSplitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualifyPinItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titleItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityPinItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiryDateItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardGridItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.middleSplitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.identityGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightSplitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.issuedDateItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.relationsItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardsTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardListItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.photoItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commentItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.websiteLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.websiteItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.notesItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resetItem)).BeginInit();
            this.SuspendLayout();
            // 
            // enabledCheck
            // 
            this.enabledCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CancelOnCard", true));
            this.enabledCheck.Location = new System.Drawing.Point(484, 205);
            this.enabledCheck.Name = "CancelOnCardCheckEdit";
            this.enabledCheck.Properties.Caption = IXLAVO.Util.TS.Translate("Cancel On Card Access");
            this.enabledCheck.Size = new System.Drawing.Size(537, 20);
            this.enabledCheck.TabIndex = 38;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.User);
            // 
            // enabledItem
            // 
            this.enabledItem.Control = this.enabledCheck;
            this.enabledItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Cancel On Card Access");
            this.enabledItem.Location = new System.Drawing.Point(0, 0);
            this.enabledItem.Name = "ItemForCancelOnCard";
            this.enabledItem.Size = new System.Drawing.Size(541, 23);
            this.enabledItem.Text = IXLAVO.Util.TS.Translate("Cancel On Card Access");
            this.enabledItem.TextSize = new System.Drawing.Size(0, 0);
            this.enabledItem.TextVisible = false;
            // 
            // isAdminCheck
            // 
            this.isAdminCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CancelOnPin", true));
            this.isAdminCheck.Location = new System.Drawing.Point(484, 205);
            this.isAdminCheck.Name = "CancelOnPinCheckEdit";
            this.isAdminCheck.Properties.Caption = IXLAVO.Util.TS.Translate("Cancel On PIN Logon");
            this.isAdminCheck.Size = new System.Drawing.Size(537, 20);
            this.isAdminCheck.TabIndex = 39;
            // 
            // isAdminItem
            // 
            this.isAdminItem.Control = this.isAdminCheck;
            this.isAdminItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Cancel On PIN Logon");
            this.isAdminItem.Location = new System.Drawing.Point(0, 0);
            this.isAdminItem.Name = "ItemForCancelOnPin";
            this.isAdminItem.Size = new System.Drawing.Size(541, 23);
            this.isAdminItem.Text = IXLAVO.Util.TS.Translate("Cancel On PIN Logon");
            this.isAdminItem.TextSize = new System.Drawing.Size(0, 0);
            this.isAdminItem.TextVisible = false;
            // 
            // canLogonCheck
            // 
            this.canLogonCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Disabled", true));
            this.canLogonCheck.Location = new System.Drawing.Point(484, 205);
            this.canLogonCheck.Name = "DisabledCheckEdit";
            this.canLogonCheck.Properties.Caption = IXLAVO.Util.TS.Translate("Handicapped User");
            this.canLogonCheck.Size = new System.Drawing.Size(537, 20);
            this.canLogonCheck.TabIndex = 40;
            // 
            // canLogonItem
            // 
            this.canLogonItem.Control = this.canLogonCheck;
            this.canLogonItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Handicapped User");
            this.canLogonItem.Location = new System.Drawing.Point(0, 0);
            this.canLogonItem.Name = "ItemForDisabled";
            this.canLogonItem.Size = new System.Drawing.Size(541, 23);
            this.canLogonItem.Text = IXLAVO.Util.TS.Translate("Handicapped User");
            this.canLogonItem.TextSize = new System.Drawing.Size(0, 0);
            this.canLogonItem.TextVisible = false;
            // 
            // expiresCheck
            // 
            this.expiresCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "DuressCode", true));
            this.expiresCheck.Location = new System.Drawing.Point(484, 205);
            this.expiresCheck.Name = "DuressCodeCheckEdit";
            this.expiresCheck.Properties.Caption = IXLAVO.Util.TS.Translate("Duress Code");
            this.expiresCheck.Size = new System.Drawing.Size(537, 20);
            this.expiresCheck.TabIndex = 41;
            // 
            // expiresItem
            // 
            this.expiresItem.Control = this.expiresCheck;
            this.expiresItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Duress Code");
            this.expiresItem.Location = new System.Drawing.Point(0, 0);
            this.expiresItem.Name = "ItemForDuressCode";
            this.expiresItem.Size = new System.Drawing.Size(541, 23);
            this.expiresItem.Text = IXLAVO.Util.TS.Translate("Duress Code");
            this.expiresItem.TextSize = new System.Drawing.Size(0, 0);
            this.expiresItem.TextVisible = false;
            // 
            // passwordChangeCheck
            // 
            this.passwordChangeCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "UserCancelled", true));
            this.passwordChangeCheck.Location = new System.Drawing.Point(484, 205);
            this.passwordChangeCheck.Name = "UserCancelledCheckEdit";
            this.passwordChangeCheck.Properties.Caption = IXLAVO.Util.TS.Translate("User Cancelled");
            this.passwordChangeCheck.Size = new System.Drawing.Size(537, 20);
            this.passwordChangeCheck.TabIndex = 42;
            // 
            // passwordChangeItem
            // 
            this.passwordChangeItem.Control = this.passwordChangeCheck;
            this.passwordChangeItem.CustomizationFormText = IXLAVO.Util.TS.Translate("User Cancelled");
            this.passwordChangeItem.Location = new System.Drawing.Point(0, 0);
            this.passwordChangeItem.Name = "ItemForUserCancelled";
            this.passwordChangeItem.Size = new System.Drawing.Size(541, 23);
            this.passwordChangeItem.Text = IXLAVO.Util.TS.Translate("User Cancelled");
            this.passwordChangeItem.TextSize = new System.Drawing.Size(0, 0);
            this.passwordChangeItem.TextVisible = false;
            // 
            // lockedCheck
            // 
            this.lockedCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "NoGreeting", true));
            this.lockedCheck.Location = new System.Drawing.Point(484, 205);
            this.lockedCheck.Name = "NoGreetingCheckEdit";
            this.lockedCheck.Properties.Caption = IXLAVO.Util.TS.Translate("No Greeting");
            this.lockedCheck.Size = new System.Drawing.Size(537, 20);
            this.lockedCheck.TabIndex = 43;
            // 
            // lockedItem
            // 
            this.lockedItem.Control = this.lockedCheck;
            this.lockedItem.CustomizationFormText = IXLAVO.Util.TS.Translate("No Greeting");
            this.lockedItem.Location = new System.Drawing.Point(0, 0);
            this.lockedItem.Name = "ItemForNoGreeting";
            this.lockedItem.Size = new System.Drawing.Size(541, 23);
            this.lockedItem.Text = IXLAVO.Util.TS.Translate("No Greeting");
            this.lockedItem.TextSize = new System.Drawing.Size(0, 0);
            this.lockedItem.TextVisible = false;
            // 
            // twoFactorCheck
            // 
            this.twoFactorCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "LockoutEnabled", true));
            this.twoFactorCheck.Location = new System.Drawing.Point(484, 205);
            this.twoFactorCheck.Name = "LockoutEnabledCheckEdit";
            this.twoFactorCheck.Properties.Caption = IXLAVO.Util.TS.Translate("Lockout Enabled");
            this.twoFactorCheck.Size = new System.Drawing.Size(537, 20);
            this.twoFactorCheck.TabIndex = 44;
            // 
            // twoFactorItem
            // 
            this.twoFactorItem.Control = this.twoFactorCheck;
            this.twoFactorItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Lockout Enabled");
            this.twoFactorItem.Location = new System.Drawing.Point(0, 0);
            this.twoFactorItem.Name = "ItemForLockoutEnabled";
            this.twoFactorItem.Size = new System.Drawing.Size(541, 23);
            this.twoFactorItem.Text = IXLAVO.Util.TS.Translate("Lockout Enabled");
            this.twoFactorItem.TextSize = new System.Drawing.Size(0, 0);
            this.twoFactorItem.TextVisible = false;
            // 
            // disabledCheck
            // 
            this.disabledCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "LockoutControl", true));
            this.disabledCheck.Location = new System.Drawing.Point(484, 205);
            this.disabledCheck.Name = "LockoutControlCheckEdit";
            this.disabledCheck.Properties.Caption = IXLAVO.Util.TS.Translate("Lockout Control");
            this.disabledCheck.Size = new System.Drawing.Size(537, 20);
            this.disabledCheck.TabIndex = 45;
            // 
            // disabledItem
            // 
            this.disabledItem.Control = this.disabledCheck;
            this.disabledItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Lockout Control");
            this.disabledItem.Location = new System.Drawing.Point(0, 0);
            this.disabledItem.Name = "ItemForLockoutControl";
            this.disabledItem.Size = new System.Drawing.Size(541, 23);
            this.disabledItem.Text = IXLAVO.Util.TS.Translate("Lockout Control");
            this.disabledItem.TextSize = new System.Drawing.Size(0, 0);
            this.disabledItem.TextVisible = false;
            // 
            // phoneEdit
            // 
            this.phoneEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Photo", true));
            this.phoneEdit.Location = new System.Drawing.Point(609, 437);
            this.phoneEdit.Name = "PhotoTextEdit";
            this.phoneEdit.Size = new System.Drawing.Size(412, 20);
            this.phoneEdit.TabIndex = 48;
            // 
            // phoneItem
            // 
            this.phoneItem.Control = this.phoneEdit;
            this.phoneItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Photo");
            this.phoneItem.Location = new System.Drawing.Point(0, 232);
            this.phoneItem.Name = "ItemForPhoto";
            this.phoneItem.Size = new System.Drawing.Size(541, 24);
            this.phoneItem.Text = IXLAVO.Util.TS.Translate("Photo");
            this.phoneItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // priorityEdit
            // 
            this.priorityEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Number", true));
            this.priorityEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.priorityEdit.Location = new System.Drawing.Point(573, 205);
            this.priorityEdit.Name = "NumberSpinEdit";
            this.priorityEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.priorityEdit.Size = new System.Drawing.Size(448, 20);
            this.priorityEdit.TabIndex = 49;
            // 
            // priorityItem
            // 
            this.priorityItem.Control = this.priorityEdit;
            this.priorityItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Number");
            this.priorityItem.Location = new System.Drawing.Point(0, 0);
            this.priorityItem.Name = "ItemForNumber";
            this.priorityItem.Size = new System.Drawing.Size(541, 24);
            this.priorityItem.Text = IXLAVO.Util.TS.Translate("Number");
            this.priorityItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // levelEdit
            // 
            this.levelEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "RowVersion", true));
            this.levelEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.levelEdit.Location = new System.Drawing.Point(573, 205);
            this.levelEdit.Name = "RowVersionSpinEdit";
            this.levelEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.levelEdit.Size = new System.Drawing.Size(448, 20);
            this.levelEdit.TabIndex = 51;
            // 
            // levelItem
            // 
            this.levelItem.Control = this.levelEdit;
            this.levelItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Row Version");
            this.levelItem.Location = new System.Drawing.Point(0, 0);
            this.levelItem.Name = "ItemForRowVersion";
            this.levelItem.Size = new System.Drawing.Size(541, 24);
            this.levelItem.Text = IXLAVO.Util.TS.Translate("Row Version");
            this.levelItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // activeCheck
            // 
            this.activeCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "IsPremonition", true));
            this.activeCheck.Location = new System.Drawing.Point(484, 205);
            this.activeCheck.Name = "IsPremonitionCheckEdit";
            this.activeCheck.Properties.Caption = IXLAVO.Util.TS.Translate("Is Premonition");
            this.activeCheck.Size = new System.Drawing.Size(537, 20);
            this.activeCheck.TabIndex = 52;
            // 
            // activeItem
            // 
            this.activeItem.Control = this.activeCheck;
            this.activeItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Is Premonition");
            this.activeItem.Location = new System.Drawing.Point(0, 0);
            this.activeItem.Name = "ItemForIsPremonition";
            this.activeItem.Size = new System.Drawing.Size(541, 23);
            this.activeItem.Text = IXLAVO.Util.TS.Translate("Is Premonition");
            this.activeItem.TextSize = new System.Drawing.Size(0, 0);
            this.activeItem.TextVisible = false;
            // 
            // limitEdit
            // 
            this.limitEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ID", true));
            this.limitEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.limitEdit.Location = new System.Drawing.Point(609, 485);
            this.limitEdit.Name = "IDSpinEdit";
            this.limitEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.limitEdit.Size = new System.Drawing.Size(412, 20);
            this.limitEdit.TabIndex = 53;
            // 
            // limitItem
            // 
            this.limitItem.Control = this.limitEdit;
            this.limitItem.CustomizationFormText = IXLAVO.Util.TS.Translate("ID");
            this.limitItem.Location = new System.Drawing.Point(0, 280);
            this.limitItem.Name = "ItemForID";
            this.limitItem.Size = new System.Drawing.Size(541, 24);
            this.limitItem.Text = IXLAVO.Util.TS.Translate("ID");
            this.limitItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // referenceEdit
            // 
            this.referenceEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "State", true));
            this.referenceEdit.Location = new System.Drawing.Point(91, 602);
            this.referenceEdit.Name = "StateTextEdit";
            this.referenceEdit.Size = new System.Drawing.Size(931, 20);
            this.referenceEdit.TabIndex = 54;
            // 
            // referenceItem
            // 
            this.referenceItem.Control = this.referenceEdit;
            this.referenceItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Status");
            this.referenceItem.Location = new System.Drawing.Point(0, 0);
            this.referenceItem.Name = "ItemForState";
            this.referenceItem.Size = new System.Drawing.Size(1024, 24);
            this.referenceItem.Text = IXLAVO.Util.TS.Translate("Status");
            this.referenceItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // statusEdit
            // 
            this.statusEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "PanelRestrictions", true));
            this.statusEdit.Location = new System.Drawing.Point(91, 626);
            this.statusEdit.Name = "PanelRestrictionsImageComboBoxEdit";
            this.statusEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusEdit.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("None", IXLAVO.Integriti.DbObjects.RecordRestrictions.None, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Read Only at Terminals", IXLAVO.Integriti.DbObjects.RecordRestrictions.ReadOnlyAtTerminals, -1)});
            this.statusEdit.Size = new System.Drawing.Size(931, 20);
            this.statusEdit.TabIndex = 55;
            // 
            // statusItem
            // 
            this.statusItem.Control = this.statusEdit;
            this.statusItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Panel Restrictions");
            this.statusItem.Location = new System.Drawing.Point(0, 0);
            this.statusItem.Name = "ItemForPanelRestrictions";
            this.statusItem.Size = new System.Drawing.Size(1024, 24);
            this.statusItem.Text = IXLAVO.Util.TS.Translate("Panel Restrictions");
            this.statusItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // startDateEdit
            // 
            this.startDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CreationDate", true));
            this.startDateEdit.EditValue = null;
            this.startDateEdit.Location = new System.Drawing.Point(84, 650);
            this.startDateEdit.Name = "CreationDateDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.startDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.startDateEdit.Properties.DisplayFormat.FormatString = "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s";
            this.startDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.startDateEdit.Properties.EditFormat.FormatString = "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s";
            this.startDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.startDateEdit.Properties.MaskSettings.Set("mask", "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s");
            this.startDateEdit.Size = new System.Drawing.Size(938, 20);
            this.startDateEdit.TabIndex = 56;
            // 
            // startDateItem
            // 
            this.startDateItem.Control = this.startDateEdit;
            this.startDateItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            this.startDateItem.Location = new System.Drawing.Point(0, 0);
            this.startDateItem.Name = "ItemForCreationDate";
            this.startDateItem.Size = new System.Drawing.Size(1024, 24);
            this.startDateItem.Text = IXLAVO.Util.TS.Translate("Created");
            this.startDateItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // endDateEdit
            // 
            this.endDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedDate", true));
            this.endDateEdit.EditValue = null;
            this.endDateEdit.Location = new System.Drawing.Point(84, 674);
            this.endDateEdit.Name = "ModifiedDateDateEdit";
            this.endDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.endDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.endDateEdit.Properties.DisplayFormat.FormatString = "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s";
            this.endDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.endDateEdit.Properties.EditFormat.FormatString = "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s";
            this.endDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.endDateEdit.Properties.MaskSettings.Set("mask", "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s");
            this.endDateEdit.Size = new System.Drawing.Size(938, 20);
            this.endDateEdit.TabIndex = 57;
            // 
            // endDateItem
            // 
            this.endDateItem.Control = this.endDateEdit;
            this.endDateItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Modified");
            this.endDateItem.Location = new System.Drawing.Point(0, 0);
            this.endDateItem.Name = "ItemForModifiedDate";
            this.endDateItem.Size = new System.Drawing.Size(1024, 24);
            this.endDateItem.Text = IXLAVO.Util.TS.Translate("Last Modified");
            this.endDateItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // codeEdit
            // 
            this.codeEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedBy", true));
            this.codeEdit.Location = new System.Drawing.Point(84, 698);
            this.codeEdit.Name = "ModifiedByTextEdit";
            this.codeEdit.Size = new System.Drawing.Size(938, 20);
            this.codeEdit.TabIndex = 58;
            // 
            // codeItem
            // 
            this.codeItem.Control = this.codeEdit;
            this.codeItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Modified By");
            this.codeItem.Location = new System.Drawing.Point(0, 0);
            this.codeItem.Name = "ItemForModifiedBy";
            this.codeItem.Size = new System.Drawing.Size(1024, 24);
            this.codeItem.Text = IXLAVO.Util.TS.Translate("Last Modified By");
            this.codeItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // dataLayoutControl
            // 
            this.dataLayoutControl.Controls.Add(this.resetButton);
            this.dataLayoutControl.Controls.Add(this.dataBinder);
            this.dataLayoutControl.Controls.Add(this.cardRegistry);
            this.dataLayoutControl.Controls.Add(this.nameEdit);
            this.dataLayoutControl.Controls.Add(this.descriptionEdit);
            this.dataLayoutControl.Controls.Add(this.cardList);
            this.dataLayoutControl.Controls.Add(this.titleLabel);
            this.dataLayoutControl.Controls.Add(this.securityPinEdit);
            this.dataLayoutControl.Controls.Add(this.relationsPanel);
            this.dataLayoutControl.Controls.Add(this.qualifyPinEdit);
            this.dataLayoutControl.Controls.Add(this.usernameEdit);
            this.dataLayoutControl.Controls.Add(this.notesEdit);
            this.dataLayoutControl.Controls.Add(this.photoEdit);
            this.dataLayoutControl.Controls.Add(this.faxLink);
            this.dataLayoutControl.Controls.Add(this.supportLink);
            this.dataLayoutControl.Controls.Add(this.issuedDateEdit);
            this.dataLayoutControl.Controls.Add(this.expiryDateEdit);
            this.dataLayoutControl.Controls.Add(this.commentEdit);
            this.dataLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataLayoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.supportItem,
            this.faxItem,
            this.helpItem});
            this.dataLayoutControl.IsPerformingLayoutOperation = false;
            this.dataLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.dataLayoutControl.Name = "m_layout";
            this.dataLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(896, 179, 379, 732);
            this.dataLayoutControl.OptionsCustomizationForm.ShowLoadButton = false;
            this.dataLayoutControl.OptionsCustomizationForm.ShowSaveButton = false;
            this.dataLayoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.dataLayoutControl.Root = this.rootGroup;
            this.dataLayoutControl.Size = new System.Drawing.Size(1024, 720);
            this.dataLayoutControl.TabIndex = 0;
            this.dataLayoutControl.Text = IXLAVO.Util.TS.Translate("dataLayoutControl1");
            // 
            // resetButton
            // 
            this.resetButton.Location = new System.Drawing.Point(174, 202);
            this.resetButton.Name = "btnScanId";
            this.resetButton.Size = new System.Drawing.Size(314, 22);
            this.resetButton.StyleController = this.dataLayoutControl;
            this.resetButton.TabIndex = 65;
            this.resetButton.Text = IXLAVO.Util.TS.Translate("Scan User Identification");
            this.resetButton.Click += new System.EventHandler(this.OnUserBound);
            // 
            // dataBinder
            // 
            this.dataBinder.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.All;
            this.dataBinder.EnableContextMenu = false;
            this.dataBinder.Location = new System.Drawing.Point(506, 373);
            this.dataBinder.Margin = new System.Windows.Forms.Padding(5);
            this.dataBinder.MultiSelectEditMode = false;
            this.dataBinder.Name = "m_propertyGrid";
            this.dataBinder.ShowRootCategories = true;
            this.dataBinder.Size = new System.Drawing.Size(505, 334);
            this.dataBinder.TabIndex = 20;
            // 
            // cardRegistry
            // 
            this.cardRegistry.AssociatedUser = null;
            this.cardRegistry.AutoScroll = true;
            this.cardRegistry.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.bindingSource, "Cards", true));
            this.cardRegistry.Location = new System.Drawing.Point(19, 261);
            this.cardRegistry.Margin = new System.Windows.Forms.Padding(5);
            this.cardRegistry.Name = "m_editCards";
            this.cardRegistry.RemovedCards = ((System.Collections.Generic.Dictionary<System.Guid, IXLAVO.Integriti.DbObjects.Card>)(resources.GetObject("m_editCards.RemovedCards")));
            this.cardRegistry.Size = new System.Drawing.Size(465, 227);
            this.cardRegistry.TabIndex = 19;
            // 
            // nameEdit
            // 
            this.nameEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "FirstName", true));
            this.nameEdit.Location = new System.Drawing.Point(174, 94);
            this.nameEdit.Name = "FirstNameTextEdit";
            this.nameEdit.Size = new System.Drawing.Size(314, 20);
            this.nameEdit.StyleController = this.dataLayoutControl;
            this.nameEdit.TabIndex = 4;
            // 
            // descriptionEdit
            // 
            this.descriptionEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "SecondName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.descriptionEdit.Location = new System.Drawing.Point(174, 134);
            this.descriptionEdit.Name = "SecondNameTextEdit";
            this.descriptionEdit.Size = new System.Drawing.Size(314, 20);
            this.descriptionEdit.StyleController = this.dataLayoutControl;
            this.descriptionEdit.TabIndex = 5;
            // 
            // cardList
            // 
            this.cardList.AutoScroll = true;
            this.cardList.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.bindingSource, "RfRemotes", true));
            this.cardList.Location = new System.Drawing.Point(19, 261);
            this.cardList.Margin = new System.Windows.Forms.Padding(5);
            this.cardList.Name = "m_editRemotes";
            this.cardList.Size = new System.Drawing.Size(465, 227);
            this.cardList.TabIndex = 62;
            // 
            // titleLabel
            // 
            this.titleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Appearance.Options.UseFont = true;
            this.titleLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "Name", true));
            this.titleLabel.Location = new System.Drawing.Point(174, 55);
            this.titleLabel.Name = "lblName";
            this.titleLabel.Size = new System.Drawing.Size(314, 19);
            this.titleLabel.StyleController = this.dataLayoutControl;
            this.titleLabel.TabIndex = 37;
            // 
            // securityPinEdit
            // 
            this.securityPinEdit.Location = new System.Drawing.Point(174, 174);
            this.securityPinEdit.Name = "txtSPin";
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Alert_16x16));
            editorButtonImageOptions2.SvgImage = ImageResources.Icon_Plus;
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 16);
            editorButtonImageOptions3.SvgImage = ImageResources.DBEdit_CommunicationMessage;
            editorButtonImageOptions3.SvgImageSize = new System.Drawing.Size(16, 16);
            this.securityPinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Reveal", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Reveal PIN", "REVEAL", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Generate", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Generate a new PIN\r\nUsing the User\'s Site\'s PIN settings", "GEN", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Send", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "Send Pin to User", "SEND", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.securityPinEdit.Properties.UseSystemPasswordChar = true;
            this.securityPinEdit.Size = new System.Drawing.Size(154, 24);
            this.securityPinEdit.StyleController = this.dataLayoutControl;
            this.securityPinEdit.TabIndex = 64;
            this.securityPinEdit.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnPinButtonPressed);
            // 
            // relationsPanel
            // 
            this.relationsPanel.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.bindingSource, "Permissions", true));
            this.relationsPanel.HighLighting = null;
            this.relationsPanel.Location = new System.Drawing.Point(509, 79);
            this.relationsPanel.Margin = new System.Windows.Forms.Padding(5);
            this.relationsPanel.MinimumSize = new System.Drawing.Size(0, 85);
            this.relationsPanel.Name = "m_editPermissions";
            this.relationsPanel.ParentEntity = null;
            this.relationsPanel.QpairType = null;
            this.relationsPanel.Size = new System.Drawing.Size(499, 261);
            this.relationsPanel.TabIndex = 14;
            // 
            // qualifyPinEdit
            // 
            this.qualifyPinEdit.Location = new System.Drawing.Point(332, 174);
            this.qualifyPinEdit.Name = "txtQPin";
            editorButtonImageOptions4.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Alert_16x16));
            editorButtonImageOptions5.SvgImage = ImageResources.Icon_Plus;
            editorButtonImageOptions5.SvgImageSize = new System.Drawing.Size(16, 16);
            editorButtonImageOptions6.SvgImage = ImageResources.DBEdit_CommunicationMessage;
            editorButtonImageOptions6.SvgImageSize = new System.Drawing.Size(16, 16);
            this.qualifyPinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Reveal", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "Reveal PIN", "REVEAL", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Generate", -1, true, true, false, editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject17, serializableAppearanceObject18, serializableAppearanceObject19, serializableAppearanceObject20, "Generate a new PIN\r\nUsing the User\'s Site\'s PIN settings", "GEN", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Send", -1, true, true, false, editorButtonImageOptions6, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject21, serializableAppearanceObject22, serializableAppearanceObject23, serializableAppearanceObject24, "Send Pin to User", "SEND", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.qualifyPinEdit.Properties.UseSystemPasswordChar = true;
            this.qualifyPinEdit.Size = new System.Drawing.Size(156, 24);
            this.qualifyPinEdit.StyleController = this.dataLayoutControl;
            this.qualifyPinEdit.TabIndex = 63;
            this.qualifyPinEdit.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnPinButtonPressed);
            // 
            // usernameEdit
            // 
            this.usernameEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Address", true));
            this.usernameEdit.Location = new System.Drawing.Point(332, 31);
            this.usernameEdit.Name = "AddressTextEdit";
            this.usernameEdit.Size = new System.Drawing.Size(156, 20);
            this.usernameEdit.StyleController = this.dataLayoutControl;
            this.usernameEdit.TabIndex = 12;
            // 
            // notesEdit
            // 
            this.notesEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Notes", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.notesEdit.Location = new System.Drawing.Point(12, 525);
            this.notesEdit.MinimumSize = new System.Drawing.Size(0, 127);
            this.notesEdit.Name = "NotesMemoEdit";
            this.notesEdit.Size = new System.Drawing.Size(479, 183);
            this.notesEdit.StyleController = this.dataLayoutControl;
            this.notesEdit.TabIndex = 13;
            // 
            // photoEdit
            // 
            this.photoEdit.Location = new System.Drawing.Point(12, 12);
            this.photoEdit.Name = "m_pictureEdit";
            this.photoEdit.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.photoEdit.Properties.Appearance.Options.UseBackColor = true;
            this.photoEdit.Properties.EditMenuItemAlwaysEnabled = true;
            this.photoEdit.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.photoEdit.Properties.ShowEditMenuItem = DevExpress.Utils.DefaultBoolean.True;
            this.photoEdit.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.photoEdit.Size = new System.Drawing.Size(155, 215);
            this.photoEdit.StyleController = this.dataLayoutControl;
            this.photoEdit.TabIndex = 16;
            this.photoEdit.EditValueChanged += new System.EventHandler(this.OnPhotoChanged);
            this.photoEdit.DoubleClick += new System.EventHandler(this.OnPhotoEditClick);
            // 
            // faxLink
            // 
            this.faxLink.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "PrimaryPermissionGroup", true));
            this.faxLink.Location = new System.Drawing.Point(635, 37);
            this.faxLink.Name = "irHyperlinkEdit2";
            this.faxLink.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.faxLink.Properties.ReadOnly = false;
            this.faxLink.Size = new System.Drawing.Size(373, 20);
            this.faxLink.StyleController = this.dataLayoutControl;
            this.faxLink.TabIndex = 50;
            // 
            // supportLink
            // 
            this.supportLink.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Site", true));
            this.supportLink.Location = new System.Drawing.Point(174, 31);
            this.supportLink.Name = "irHyperlinkEdit3";
            this.supportLink.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.supportLink.Properties.ReadOnly = false;
            this.supportLink.Size = new System.Drawing.Size(154, 20);
            this.supportLink.StyleController = this.dataLayoutControl;
            this.supportLink.TabIndex = 53;
            // 
            // issuedDateEdit
            // 
            this.issuedDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CreationDate", true));
            this.issuedDateEdit.EditValue = null;
            this.issuedDateEdit.Location = new System.Drawing.Point(15, 495);
            this.issuedDateEdit.Name = "dateEdit1";
            this.issuedDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.issuedDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.issuedDateEdit.Properties.DisplayFormat.FormatString = "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s";
            this.issuedDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.issuedDateEdit.Properties.EditFormat.FormatString = "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s";
            this.issuedDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.issuedDateEdit.Properties.MaskSettings.Set("mask", "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s");
            this.issuedDateEdit.Properties.ReadOnly = true;
            this.issuedDateEdit.Size = new System.Drawing.Size(478, 20);
            this.issuedDateEdit.StyleController = this.dataLayoutControl;
            this.issuedDateEdit.TabIndex = 59;
            // 
            // expiryDateEdit
            // 
            this.expiryDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedDate", true));
            this.expiryDateEdit.EditValue = null;
            this.expiryDateEdit.Location = new System.Drawing.Point(255, 495);
            this.expiryDateEdit.Name = "dateEdit2";
            this.expiryDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.expiryDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.expiryDateEdit.Properties.DisplayFormat.FormatString = "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s";
            this.expiryDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.expiryDateEdit.Properties.EditFormat.FormatString = "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s";
            this.expiryDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.expiryDateEdit.Properties.MaskSettings.Set("mask", "dddd, d MMMM yyyy h:mm:ss tt fff \\m\\s");
            this.expiryDateEdit.Properties.ReadOnly = true;
            this.expiryDateEdit.Size = new System.Drawing.Size(238, 20);
            this.expiryDateEdit.StyleController = this.dataLayoutControl;
            this.expiryDateEdit.TabIndex = 60;
            // 
            // commentEdit
            // 
            this.commentEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedBy", true));
            this.commentEdit.Location = new System.Drawing.Point(15, 495);
            this.commentEdit.Name = "textEdit3";
            this.commentEdit.Properties.ReadOnly = true;
            this.commentEdit.Size = new System.Drawing.Size(478, 20);
            this.commentEdit.StyleController = this.dataLayoutControl;
            this.commentEdit.TabIndex = 61;
            // 
            // supportItem
            // 
            this.supportItem.Control = this.expiryDateEdit;
            this.supportItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Modified");
            this.supportItem.Location = new System.Drawing.Point(240, 273);
            this.supportItem.Name = "layoutControlItem20";
            this.supportItem.Size = new System.Drawing.Size(242, 42);
            this.supportItem.Text = IXLAVO.Util.TS.Translate("Modified");
            this.supportItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.supportItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.supportItem.TextSize = new System.Drawing.Size(40, 13);
            this.supportItem.TextToControlDistance = 5;
            // 
            // faxItem
            // 
            this.faxItem.Control = this.issuedDateEdit;
            this.faxItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            this.faxItem.Location = new System.Drawing.Point(0, 273);
            this.faxItem.Name = "layoutControlItem19";
            this.faxItem.Size = new System.Drawing.Size(482, 42);
            this.faxItem.Text = IXLAVO.Util.TS.Translate("Created");
            this.faxItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.faxItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.faxItem.TextSize = new System.Drawing.Size(39, 13);
            this.faxItem.TextToControlDistance = 5;
            // 
            // helpItem
            // 
            this.helpItem.Control = this.commentEdit;
            this.helpItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Modified By");
            this.helpItem.Location = new System.Drawing.Point(0, 273);
            this.helpItem.Name = "layoutControlItem21";
            this.helpItem.Size = new System.Drawing.Size(482, 42);
            this.helpItem.Text = IXLAVO.Util.TS.Translate("Last Changed By");
            this.helpItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.helpItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.helpItem.TextSize = new System.Drawing.Size(81, 13);
            this.helpItem.TextToControlDistance = 5;
            // 
            // rootGroup
            // 
            this.rootGroup.AllowDrawBackground = false;
            this.rootGroup.CustomizationFormText = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.leftSplitter,
            this.detailsGroup,
            this.middleSplitter,
            this.identityGroup,
            this.securityGroup,
            this.photoItem,
            this.commentItem});
            this.rootGroup.Name = "layoutMain";
            this.rootGroup.Size = new System.Drawing.Size(1024, 720);
            this.rootGroup.Text = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.rootGroup.TextVisible = false;
            // 
            // leftSplitter
            // 
            this.leftSplitter.AllowHotTrack = true;
            this.leftSplitter.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem1");
            this.leftSplitter.Location = new System.Drawing.Point(483, 0);
            this.leftSplitter.Name = "splitterItem1";
            this.leftSplitter.Size = new System.Drawing.Size(10, 700);
            // 
            // detailsGroup
            // 
            this.detailsGroup.CustomizationFormText = IXLAVO.Util.TS.Translate("Basic Details Group");
            this.detailsGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.nameItem,
            this.descriptionItem,
            this.qualifyPinItem,
            this.titleItem,
            this.securityPinItem,
            this.expiryDateItem,
            this.cardGridItem,
            this.resetItem});
            this.detailsGroup.Location = new System.Drawing.Point(159, 0);
            this.detailsGroup.Name = "groupBasicDetails";
            this.detailsGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.detailsGroup.Size = new System.Drawing.Size(324, 219);
            this.detailsGroup.Text = IXLAVO.Util.TS.Translate("Basic Details Group");
            this.detailsGroup.TextVisible = false;
            // 
            // nameItem
            // 
            this.nameItem.Control = this.nameEdit;
            this.nameItem.CustomizationFormText = IXLAVO.Util.TS.Translate("First Name(s)");
            this.nameItem.Location = new System.Drawing.Point(0, 63);
            this.nameItem.Name = "layoutFirstName";
            this.nameItem.Size = new System.Drawing.Size(318, 40);
            this.nameItem.Text = IXLAVO.Util.TS.Translate("First Name(s)");
            this.nameItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.nameItem.TextSize = new System.Drawing.Size(65, 13);
            // 
            // descriptionItem
            // 
            this.descriptionItem.Control = this.descriptionEdit;
            this.descriptionItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Second Name");
            this.descriptionItem.Location = new System.Drawing.Point(0, 103);
            this.descriptionItem.Name = "layoutSecondName";
            this.descriptionItem.Size = new System.Drawing.Size(318, 40);
            this.descriptionItem.Text = IXLAVO.Util.TS.Translate("Second Name");
            this.descriptionItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.descriptionItem.TextSize = new System.Drawing.Size(65, 13);
            // 
            // qualifyPinItem
            // 
            this.qualifyPinItem.Control = this.qualifyPinEdit;
            this.qualifyPinItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Qualify PIN");
            this.qualifyPinItem.Location = new System.Drawing.Point(158, 143);
            this.qualifyPinItem.Name = "ItemForQualifyPin";
            this.qualifyPinItem.Size = new System.Drawing.Size(160, 44);
            this.qualifyPinItem.Text = IXLAVO.Util.TS.Translate("Qualify PIN");
            this.qualifyPinItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.qualifyPinItem.TextSize = new System.Drawing.Size(65, 13);
            // 
            // titleItem
            // 
            this.titleItem.Control = this.titleLabel;
            this.titleItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            this.titleItem.Location = new System.Drawing.Point(0, 40);
            this.titleItem.MaxSize = new System.Drawing.Size(0, 23);
            this.titleItem.MinSize = new System.Drawing.Size(4, 23);
            this.titleItem.Name = "layoutName";
            this.titleItem.Size = new System.Drawing.Size(318, 23);
            this.titleItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.titleItem.Text = IXLAVO.Util.TS.Translate("Name");
            this.titleItem.TextSize = new System.Drawing.Size(0, 0);
            this.titleItem.TextVisible = false;
            // 
            // securityPinItem
            // 
            this.securityPinItem.Control = this.securityPinEdit;
            this.securityPinItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Security PIN");
            this.securityPinItem.Location = new System.Drawing.Point(0, 143);
            this.securityPinItem.Name = "ItemForSecurityPin";
            this.securityPinItem.Size = new System.Drawing.Size(158, 44);
            this.securityPinItem.Text = IXLAVO.Util.TS.Translate("Security PIN");
            this.securityPinItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.securityPinItem.TextSize = new System.Drawing.Size(65, 13);
            // 
            // expiryDateItem
            // 
            this.expiryDateItem.Control = this.supportLink;
            this.expiryDateItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.expiryDateItem.Location = new System.Drawing.Point(0, 0);
            this.expiryDateItem.Name = "ItemForSite";
            this.expiryDateItem.Size = new System.Drawing.Size(158, 40);
            this.expiryDateItem.Text = IXLAVO.Util.TS.Translate("Site");
            this.expiryDateItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.expiryDateItem.TextSize = new System.Drawing.Size(65, 13);
            // 
            // cardGridItem
            // 
            this.cardGridItem.Control = this.usernameEdit;
            this.cardGridItem.CustomizationFormText = IXLAVO.Util.TS.Translate("ID");
            this.cardGridItem.Location = new System.Drawing.Point(158, 0);
            this.cardGridItem.Name = "layoutAddress";
            this.cardGridItem.Size = new System.Drawing.Size(160, 40);
            this.cardGridItem.Text = IXLAVO.Util.TS.Translate("ID");
            this.cardGridItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cardGridItem.TextSize = new System.Drawing.Size(65, 13);
            // 
            // middleSplitter
            // 
            this.middleSplitter.AllowHotTrack = true;
            this.middleSplitter.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem3");
            this.middleSplitter.Location = new System.Drawing.Point(0, 487);
            this.middleSplitter.Name = "splitterItem3";
            this.middleSplitter.Size = new System.Drawing.Size(483, 10);
            // 
            // identityGroup
            // 
            this.identityGroup.CustomizationFormText = IXLAVO.Util.TS.Translate("Properties");
            this.identityGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.gridItem,
            this.rightSplitter,
            this.contactGroup});
            this.identityGroup.Location = new System.Drawing.Point(493, 0);
            this.identityGroup.Name = "layoutGroupProperties";
            this.identityGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.identityGroup.Size = new System.Drawing.Size(511, 700);
            this.identityGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.identityGroup.Text = IXLAVO.Util.TS.Translate("Properties");
            this.identityGroup.TextVisible = false;
            // 
            // gridItem
            // 
            this.gridItem.Control = this.dataBinder;
            this.gridItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Properties");
            this.gridItem.Location = new System.Drawing.Point(0, 344);
            this.gridItem.Name = "layoutProperties";
            this.gridItem.Size = new System.Drawing.Size(509, 354);
            this.gridItem.Text = IXLAVO.Util.TS.Translate("Properties");
            this.gridItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.gridItem.TextSize = new System.Drawing.Size(65, 13);
            // 
            // rightSplitter
            // 
            this.rightSplitter.AllowHotTrack = true;
            this.rightSplitter.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem2");
            this.rightSplitter.Location = new System.Drawing.Point(0, 334);
            this.rightSplitter.Name = "splitterItem2";
            this.rightSplitter.Size = new System.Drawing.Size(509, 10);
            // 
            // contactGroup
            // 
            this.contactGroup.AppearanceGroup.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contactGroup.AppearanceGroup.Options.UseFont = true;
            this.contactGroup.AppearanceGroup.Options.UseTextOptions = true;
            this.contactGroup.AppearanceGroup.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.contactGroup.CustomizationFormText = IXLAVO.Util.TS.Translate("Permissions");
            this.contactGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.issuedDateItem,
            this.relationsItem});
            this.contactGroup.Location = new System.Drawing.Point(0, 0);
            this.contactGroup.Name = "layoutGroupPermissions";
            this.contactGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.contactGroup.Size = new System.Drawing.Size(509, 334);
            this.contactGroup.Text = IXLAVO.Util.TS.Translate("Permissions for this User");
            // 
            // issuedDateItem
            // 
            this.issuedDateItem.Control = this.faxLink;
            this.issuedDateItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Primary Permission Group");
            this.issuedDateItem.Location = new System.Drawing.Point(0, 0);
            this.issuedDateItem.Name = "ItemForPrimaryPermissionGroup";
            this.issuedDateItem.Size = new System.Drawing.Size(503, 24);
            this.issuedDateItem.Text = IXLAVO.Util.TS.Translate("Primary Permission Group");
            this.issuedDateItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.issuedDateItem.TextSize = new System.Drawing.Size(121, 13);
            this.issuedDateItem.TextToControlDistance = 5;
            // 
            // relationsItem
            // 
            this.relationsItem.Control = this.relationsPanel;
            this.relationsItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Permissions");
            this.relationsItem.Location = new System.Drawing.Point(0, 24);
            this.relationsItem.Name = "layoutPermissions";
            this.relationsItem.Size = new System.Drawing.Size(503, 283);
            this.relationsItem.Text = IXLAVO.Util.TS.Translate("Extra Permissions");
            this.relationsItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.relationsItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.relationsItem.TextSize = new System.Drawing.Size(84, 13);
            this.relationsItem.TextToControlDistance = 5;
            // 
            // securityGroup
            // 
            this.securityGroup.CustomizationFormText = IXLAVO.Util.TS.Translate("Pins");
            this.securityGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabs});
            this.securityGroup.Location = new System.Drawing.Point(0, 219);
            this.securityGroup.Name = "layoutCredentialsGroup";
            this.securityGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.securityGroup.Size = new System.Drawing.Size(483, 268);
            this.securityGroup.Text = IXLAVO.Util.TS.Translate("Credentials Group");
            this.securityGroup.TextVisible = false;
            // 
            // tabs
            // 
            this.tabs.CustomizationFormText = IXLAVO.Util.TS.Translate("tabbedControlGroup1");
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Name = "tabbedControlGroup1";
            this.tabs.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            this.tabs.SelectedTabPage = this.cardsTab;
            this.tabs.Size = new System.Drawing.Size(477, 262);
            this.tabs.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.cardsTab,
            this.accessTab});
            // 
            // cardsTab
            // 
            this.cardsTab.CustomizationFormText = IXLAVO.Util.TS.Translate("Cards");
            this.cardsTab.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.cardListItem});
            this.cardsTab.Location = new System.Drawing.Point(0, 0);
            this.cardsTab.Name = "layoutControlGroup1";
            this.cardsTab.Size = new System.Drawing.Size(469, 231);
            this.cardsTab.Text = IXLAVO.Util.TS.Translate("Cards");
            // 
            // cardListItem
            // 
            this.cardListItem.Control = this.cardRegistry;
            this.cardListItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Credentials");
            this.cardListItem.Location = new System.Drawing.Point(0, 0);
            this.cardListItem.MinSize = new System.Drawing.Size(110, 40);
            this.cardListItem.Name = "layoutCredentials";
            this.cardListItem.Size = new System.Drawing.Size(469, 231);
            this.cardListItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.cardListItem.Text = IXLAVO.Util.TS.Translate("Cards");
            this.cardListItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cardListItem.TextSize = new System.Drawing.Size(0, 0);
            this.cardListItem.TextVisible = false;
            // 
            // accessTab
            // 
            this.accessTab.CustomizationFormText = IXLAVO.Util.TS.Translate("RF Remotes");
            this.accessTab.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.accessItem});
            this.accessTab.Location = new System.Drawing.Point(0, 0);
            this.accessTab.Name = "layoutControlGroup2";
            this.accessTab.Size = new System.Drawing.Size(469, 231);
            this.accessTab.Text = IXLAVO.Util.TS.Translate("RF Remotes");
            // 
            // accessItem
            // 
            this.accessItem.Control = this.cardList;
            this.accessItem.CustomizationFormText = IXLAVO.Util.TS.Translate("RF Remotes");
            this.accessItem.Location = new System.Drawing.Point(0, 0);
            this.accessItem.Name = "layoutControlItem1";
            this.accessItem.Size = new System.Drawing.Size(469, 231);
            this.accessItem.Text = IXLAVO.Util.TS.Translate("RF Remotes");
            this.accessItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.accessItem.TextSize = new System.Drawing.Size(0, 0);
            this.accessItem.TextVisible = false;
            // 
            // photoItem
            // 
            this.photoItem.Control = this.photoEdit;
            this.photoItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Picture");
            this.photoItem.Location = new System.Drawing.Point(0, 0);
            this.photoItem.MinSize = new System.Drawing.Size(69, 40);
            this.photoItem.Name = "layoutPicture";
            this.photoItem.Size = new System.Drawing.Size(159, 219);
            this.photoItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.photoItem.Text = IXLAVO.Util.TS.Translate("Picture");
            this.photoItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.photoItem.TextSize = new System.Drawing.Size(0, 0);
            this.photoItem.TextVisible = false;
            // 
            // commentItem
            // 
            this.commentItem.Control = this.notesEdit;
            this.commentItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            this.commentItem.Location = new System.Drawing.Point(0, 497);
            this.commentItem.MinSize = new System.Drawing.Size(69, 148);
            this.commentItem.Name = "layoutNotes";
            this.commentItem.Size = new System.Drawing.Size(483, 203);
            this.commentItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.commentItem.Text = IXLAVO.Util.TS.Translate("Notes");
            this.commentItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.commentItem.TextSize = new System.Drawing.Size(65, 13);
            // 
            // websiteLink
            // 
            this.websiteLink.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "TenancyArea", true));
            this.websiteLink.Location = new System.Drawing.Point(609, 205);
            this.websiteLink.Name = "TenancyAreaIRHyperlinkEdit";
            this.websiteLink.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.websiteLink.Properties.ReadOnly = false;
            this.websiteLink.Size = new System.Drawing.Size(412, 20);
            this.websiteLink.TabIndex = 46;
            // 
            // websiteItem
            // 
            this.websiteItem.Control = this.websiteLink;
            this.websiteItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Tenancy Area");
            this.websiteItem.Location = new System.Drawing.Point(0, 0);
            this.websiteItem.Name = "ItemForTenancyArea";
            this.websiteItem.Size = new System.Drawing.Size(541, 24);
            this.websiteItem.Text = IXLAVO.Util.TS.Translate("Tenancy Area");
            this.websiteItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // emailLink
            // 
            this.emailLink.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "PrimaryPermissionGroup", true));
            this.emailLink.Location = new System.Drawing.Point(609, 205);
            this.emailLink.Name = "PrimaryPermissionGroupIRHyperlinkEdit";
            this.emailLink.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.emailLink.Properties.ReadOnly = false;
            this.emailLink.Size = new System.Drawing.Size(412, 20);
            this.emailLink.TabIndex = 47;
            // 
            // emailItem
            // 
            this.emailItem.Control = this.emailLink;
            this.emailItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Primary Permission Group");
            this.emailItem.Location = new System.Drawing.Point(0, 0);
            this.emailItem.Name = "ItemForPrimaryPermissionGroup";
            this.emailItem.Size = new System.Drawing.Size(541, 24);
            this.emailItem.Text = IXLAVO.Util.TS.Translate("Primary Permission Group");
            this.emailItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // helpLink
            // 
            this.helpLink.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Site", true));
            this.helpLink.Location = new System.Drawing.Point(198, 100);
            this.helpLink.Name = "SiteIRHyperlinkEdit";
            this.helpLink.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.helpLink.Properties.ReadOnly = false;
            this.helpLink.Size = new System.Drawing.Size(273, 20);
            this.helpLink.TabIndex = 50;
            // 
            // notesItem
            // 
            this.notesItem.Control = this.helpLink;
            this.notesItem.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.notesItem.Location = new System.Drawing.Point(0, 95);
            this.notesItem.Name = "ItemForSite";
            this.notesItem.Size = new System.Drawing.Size(366, 24);
            this.notesItem.Text = IXLAVO.Util.TS.Translate("Site");
            this.notesItem.TextSize = new System.Drawing.Size(50, 20);
            // 
            // resetItem
            // 
            this.resetItem.Control = this.resetButton;
            this.resetItem.Location = new System.Drawing.Point(0, 187);
            this.resetItem.Name = "layoutControlItem2";
            this.resetItem.Size = new System.Drawing.Size(318, 26);
            this.resetItem.TextSize = new System.Drawing.Size(0, 0);
            this.resetItem.TextVisible = false;
            // 
            // CardCredentialEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataLayoutControl);
            this.Name = "ctlUserEntityEditor";
            this.Size = new System.Drawing.Size(1024, 720);
            ((System.ComponentModel.ISupportInitialize)(this.enabledCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enabledItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.isAdminCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.isAdminItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canLogonCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canLogonItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiresCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiresItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordChangeCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordChangeItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockedCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockedItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.twoFactorCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.twoFactorItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disabledCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disabledItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phoneEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phoneItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.priorityEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.priorityItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.levelEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.levelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activeCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activeItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.limitEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.limitItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.referenceEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.referenceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutControl)).EndInit();
            this.dataLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nameEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityPinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualifyPinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usernameEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.notesEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.photoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faxLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supportLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.issuedDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.issuedDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiryDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiryDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commentEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supportItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faxItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftSplitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualifyPinItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titleItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityPinItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiryDateItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardGridItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.middleSplitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.identityGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightSplitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.issuedDateItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.relationsItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardsTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardListItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.photoItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commentItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.websiteLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.websiteItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.notesItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resetItem)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
