namespace Singletons
{
    partial class ActivationWizardForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationWizardForm));
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qRCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomePage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.serialNumberEdit = new DevExpress.XtraEditors.TextEdit();
            this.serialNumberLabel = new DevExpress.XtraEditors.LabelControl();
            this.welcomeIntroLabel = new DevExpress.XtraEditors.LabelControl();
            this.contactPage = new DevExpress.XtraWizard.WizardPage();
            this.contactEditor = new ContactEditor();
            this.completionPage = new DevExpress.XtraWizard.CompletionWizardPage();
            this.completionLabel = new DevExpress.XtraEditors.LabelControl();
            this.activationMethodPage = new DevExpress.XtraWizard.WizardPage();
            this.manualOption = new DevExpress.XtraEditors.CheckEdit();
            this.enterKeysOption = new DevExpress.XtraEditors.CheckEdit();
            this.activationMethodLabel = new DevExpress.XtraEditors.LabelControl();
            this.offlineOption = new DevExpress.XtraEditors.CheckEdit();
            this.onlineOption = new DevExpress.XtraEditors.CheckEdit();
            this.activationMethodIntroLabel = new DevExpress.XtraEditors.LabelControl();
            this.qrCodePage = new DevExpress.XtraWizard.WizardPage();
            this.qrCodePlaceholderLabel = new System.Windows.Forms.Label();
            this.qrCodeInstructionsLabel = new DevExpress.XtraEditors.LabelControl();
            this.qrCodeTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.keyEntryPage = new DevExpress.XtraWizard.WizardPage();
            this.secondLicenseKeyEdit = new DevExpress.XtraEditors.TextEdit();
            this.secondLicenseKeyLabel = new DevExpress.XtraEditors.LabelControl();
            this.licenseKeyEdit = new DevExpress.XtraEditors.TextEdit();
            this.licenseKeyLabel = new DevExpress.XtraEditors.LabelControl();
            this.keyEntryIntroLabel = new DevExpress.XtraEditors.LabelControl();
            this.manualActivationPage = new DevExpress.XtraWizard.WizardPage();
            this.manualNoteLabel = new DevExpress.XtraEditors.LabelControl();
            this.registrationCodeEdit = new DevExpress.XtraEditors.TextEdit();
            this.registrationCodeLabel = new DevExpress.XtraEditors.LabelControl();
            this.manualSerialNumberEdit = new DevExpress.XtraEditors.TextEdit();
            this.manualSerialNumberLabel = new DevExpress.XtraEditors.LabelControl();
            this.manualDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.manualIntroLabel = new DevExpress.XtraEditors.LabelControl();
            this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::IXLAVO.UI.frmWaitForm), true, true);
            this.qrCodeControl = new DevExpress.XtraEditors.BarCodeControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.welcomePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serialNumberEdit.Properties)).BeginInit();
            this.contactPage.SuspendLayout();
            this.completionPage.SuspendLayout();
            this.activationMethodPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.manualOption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterKeysOption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.offlineOption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.onlineOption.Properties)).BeginInit();
            this.qrCodePage.SuspendLayout();
            this.keyEntryPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondLicenseKeyEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseKeyEdit.Properties)).BeginInit();
            this.manualActivationPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.registrationCodeEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.manualSerialNumberEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.welcomePage);
            this.wizardControl.Controls.Add(this.contactPage);
            this.wizardControl.Controls.Add(this.completionPage);
            this.wizardControl.Controls.Add(this.activationMethodPage);
            this.wizardControl.Controls.Add(this.qrCodePage);
            this.wizardControl.Controls.Add(this.keyEntryPage);
            this.wizardControl.Controls.Add(this.manualActivationPage);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.wizardControl.LookAndFeel.UseWindowsXPTheme = true;
            this.wizardControl.Name = global::Singletons.ResourceStrings.ReadString(15507);
            this.wizardControl.NavigationMode = DevExpress.XtraWizard.NavigationMode.Stacked;
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomePage,
            this.activationMethodPage,
            this.contactPage,
            this.manualActivationPage,
            this.qrCodePage,
            this.keyEntryPage,
            this.completionPage});
            this.wizardControl.Size = new System.Drawing.Size(578, 383);
            this.wizardControl.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(15524));
            this.wizardControl.NextText = global::Singletons.ResourceStrings.ReadString(15563);
            this.wizardControl.PreviousText = global::Singletons.ResourceStrings.ReadString(15574);
            this.wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.wizardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl_SelectedPageChanging);
            this.wizardControl.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizardControl_CancelClick);
            this.wizardControl.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControl_FinishClick);
            // 
            // welcomePage
            // 
            this.welcomePage.AllowNext = false;
            this.welcomePage.Controls.Add(this.serialNumberEdit);
            this.welcomePage.Controls.Add(this.serialNumberLabel);
            this.welcomePage.Controls.Add(this.welcomeIntroLabel);
            this.welcomePage.Name = global::Singletons.ResourceStrings.ReadString(15585);
            this.welcomePage.Size = new System.Drawing.Size(518, 221);
            this.welcomePage.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(15608));
            this.welcomePage.Validating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.welcomePage_Validating);
            // 
            // serialNumberEdit
            // 
            this.serialNumberEdit.Location = new System.Drawing.Point(120, 86);
            this.serialNumberEdit.Name = global::Singletons.ResourceStrings.ReadString(15711);
            this.serialNumberEdit.Properties.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(15742), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serialNumberEdit.Properties.Appearance.Options.UseFont = true;
            this.serialNumberEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.serialNumberEdit.Size = new System.Drawing.Size(313, 20);
            this.serialNumberEdit.TabIndex = 2;
            this.serialNumberEdit.EditValueChanged += new System.EventHandler(this.serialNumberEdit_EditValueChanged);
            // 
            // serialNumberLabel
            // 
            this.serialNumberLabel.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serialNumberLabel.Location = new System.Drawing.Point(46, 89);
            this.serialNumberLabel.Name = global::Singletons.ResourceStrings.ReadString(15765);
            this.serialNumberLabel.Size = new System.Drawing.Size(68, 13);
            this.serialNumberLabel.TabIndex = 1;
            this.serialNumberLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(15802));
            // 
            // welcomeIntroLabel
            // 
            this.welcomeIntroLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.welcomeIntroLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.welcomeIntroLabel.Location = new System.Drawing.Point(0, 0);
            this.welcomeIntroLabel.Name = global::Singletons.ResourceStrings.ReadString(15825);
            this.welcomeIntroLabel.Size = new System.Drawing.Size(518, 52);
            this.welcomeIntroLabel.TabIndex = 0;
            this.welcomeIntroLabel.Text = resources.GetString(global::Singletons.ResourceStrings.ReadString(15864));
            // 
            // contactPage
            // 
            this.contactPage.Controls.Add(this.contactEditor);
            this.contactPage.Name = global::Singletons.ResourceStrings.ReadString(15913);
            this.contactPage.Size = new System.Drawing.Size(518, 221);
            this.contactPage.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(15952));
            this.contactPage.Validating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.contactPage_Validating);
            // 
            // contactEditor
            // 
            this.contactEditor.BackColor = System.Drawing.Color.Transparent;
            this.contactEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contactEditor.Location = new System.Drawing.Point(0, 0);
            this.contactEditor.Name = global::Singletons.ResourceStrings.ReadString(15985);
            this.contactEditor.Size = new System.Drawing.Size(518, 221);
            this.contactEditor.TabIndex = 0;
            // 
            // completionPage
            // 
            this.completionPage.AllowBack = false;
            this.completionPage.AllowCancel = false;
            this.completionPage.Controls.Add(this.completionLabel);
            this.completionPage.Name = global::Singletons.ResourceStrings.ReadString(16018);
            this.completionPage.Size = new System.Drawing.Size(518, 221);
            this.completionPage.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(16043));
            // 
            // completionLabel
            // 
            this.completionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.completionLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.completionLabel.Location = new System.Drawing.Point(0, 0);
            this.completionLabel.Name = global::Singletons.ResourceStrings.ReadString(16088);
            this.completionLabel.Size = new System.Drawing.Size(509, 52);
            this.completionLabel.TabIndex = 4;
            this.completionLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(16157));
            // 
            // activationMethodPage
            // 
            this.activationMethodPage.Controls.Add(this.manualOption);
            this.activationMethodPage.Controls.Add(this.enterKeysOption);
            this.activationMethodPage.Controls.Add(this.activationMethodLabel);
            this.activationMethodPage.Controls.Add(this.offlineOption);
            this.activationMethodPage.Controls.Add(this.onlineOption);
            this.activationMethodPage.Controls.Add(this.activationMethodIntroLabel);
            this.activationMethodPage.Name = global::Singletons.ResourceStrings.ReadString(16499);
            this.activationMethodPage.Size = new System.Drawing.Size(518, 221);
            this.activationMethodPage.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(16556));
            this.activationMethodPage.Validating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.activationMethodPage_Validating);
            // 
            // manualOption
            // 
            this.manualOption.Location = new System.Drawing.Point(115, 123);
            this.manualOption.Name = global::Singletons.ResourceStrings.ReadString(16609);
            this.manualOption.Properties.Caption = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(16646));
            this.manualOption.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.manualOption.Properties.RadioGroupIndex = 1;
            this.manualOption.Size = new System.Drawing.Size(350, 19);
            this.manualOption.TabIndex = 7;
            this.manualOption.TabStop = false;
            // 
            // enterKeysOption
            // 
            this.enterKeysOption.Location = new System.Drawing.Point(44, 190);
            this.enterKeysOption.Name = global::Singletons.ResourceStrings.ReadString(16778);
            this.enterKeysOption.Properties.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enterKeysOption.Properties.Appearance.Options.UseFont = true;
            this.enterKeysOption.Properties.Caption = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(16829));
            this.enterKeysOption.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.enterKeysOption.Properties.RadioGroupIndex = 1;
            this.enterKeysOption.Size = new System.Drawing.Size(325, 19);
            this.enterKeysOption.TabIndex = 6;
            this.enterKeysOption.TabStop = false;
            // 
            // activationMethodLabel
            // 
            this.activationMethodLabel.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.activationMethodLabel.Location = new System.Drawing.Point(46, 44);
            this.activationMethodLabel.Name = global::Singletons.ResourceStrings.ReadString(16896);
            this.activationMethodLabel.Size = new System.Drawing.Size(311, 13);
            this.activationMethodLabel.TabIndex = 5;
            this.activationMethodLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(16967));
            // 
            // offlineOption
            // 
            this.offlineOption.Location = new System.Drawing.Point(115, 98);
            this.offlineOption.Name = global::Singletons.ResourceStrings.ReadString(17050);
            this.offlineOption.Properties.Caption = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(17093));
            this.offlineOption.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.offlineOption.Properties.RadioGroupIndex = 1;
            this.offlineOption.Size = new System.Drawing.Size(325, 19);
            this.offlineOption.TabIndex = 3;
            this.offlineOption.TabStop = false;
            // 
            // onlineOption
            // 
            this.onlineOption.EditValue = ((object)(true));
            this.onlineOption.Location = new System.Drawing.Point(115, 73);
            this.onlineOption.Name = global::Singletons.ResourceStrings.ReadString(17156);
            this.onlineOption.Properties.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.onlineOption.Properties.Appearance.Options.UseFont = true;
            this.onlineOption.Properties.Caption = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(17199));
            this.onlineOption.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.onlineOption.Properties.RadioGroupIndex = 1;
            this.onlineOption.Size = new System.Drawing.Size(325, 19);
            this.onlineOption.TabIndex = 2;
            // 
            // activationMethodIntroLabel
            // 
            this.activationMethodIntroLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.activationMethodIntroLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.activationMethodIntroLabel.Location = new System.Drawing.Point(0, 0);
            this.activationMethodIntroLabel.Name = global::Singletons.ResourceStrings.ReadString(17230);
            this.activationMethodIntroLabel.Size = new System.Drawing.Size(518, 26);
            this.activationMethodIntroLabel.TabIndex = 1;
            this.activationMethodIntroLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(17307));
            // 
            // qrCodePage
            // 
            this.qrCodePage.Controls.Add(this.qrCodeControl);
            this.qrCodePage.Controls.Add(this.qrCodePlaceholderLabel);
            this.qrCodePage.Controls.Add(this.qrCodeInstructionsLabel);
            this.qrCodePage.Controls.Add(this.qrCodeTitleLabel);
            this.qrCodePage.Name = global::Singletons.ResourceStrings.ReadString(17579);
            this.qrCodePage.Size = new System.Drawing.Size(518, 221);
            this.qrCodePage.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(17600));
            // 
            // qrCodePlaceholderLabel
            // 
            this.qrCodePlaceholderLabel.Location = new System.Drawing.Point(-3, 0);
            this.qrCodePlaceholderLabel.Name = global::Singletons.ResourceStrings.ReadString(17663);
            this.qrCodePlaceholderLabel.Size = new System.Drawing.Size(262, 212);
            this.qrCodePlaceholderLabel.TabIndex = 2;
            // 
            // qrCodeInstructionsLabel
            // 
            this.qrCodeInstructionsLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.qrCodeInstructionsLabel.Location = new System.Drawing.Point(279, 70);
            this.qrCodeInstructionsLabel.Name = global::Singletons.ResourceStrings.ReadString(17686);
            this.qrCodeInstructionsLabel.Size = new System.Drawing.Size(227, 78);
            this.qrCodeInstructionsLabel.TabIndex = 1;
            this.qrCodeInstructionsLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(17761));
            // 
            // qrCodeTitleLabel
            // 
            this.qrCodeTitleLabel.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.qrCodeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.qrCodeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.qrCodeTitleLabel.Location = new System.Drawing.Point(279, 3);
            this.qrCodeTitleLabel.Name = global::Singletons.ResourceStrings.ReadString(18157);
            this.qrCodeTitleLabel.Size = new System.Drawing.Size(227, 39);
            this.qrCodeTitleLabel.TabIndex = 0;
            this.qrCodeTitleLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(18222));
            // 
            // keyEntryPage
            // 
            this.keyEntryPage.AllowNext = false;
            this.keyEntryPage.Controls.Add(this.secondLicenseKeyEdit);
            this.keyEntryPage.Controls.Add(this.secondLicenseKeyLabel);
            this.keyEntryPage.Controls.Add(this.licenseKeyEdit);
            this.keyEntryPage.Controls.Add(this.licenseKeyLabel);
            this.keyEntryPage.Controls.Add(this.keyEntryIntroLabel);
            this.keyEntryPage.Name = global::Singletons.ResourceStrings.ReadString(18396);
            this.keyEntryPage.Size = new System.Drawing.Size(518, 221);
            this.keyEntryPage.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(18441));
            this.keyEntryPage.Validating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.keyEntryPage_Validating);
            // 
            // secondLicenseKeyEdit
            // 
            this.secondLicenseKeyEdit.Location = new System.Drawing.Point(146, 105);
            this.secondLicenseKeyEdit.Name = global::Singletons.ResourceStrings.ReadString(18484);
            this.secondLicenseKeyEdit.Properties.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(15742), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondLicenseKeyEdit.Properties.Appearance.Options.UseFont = true;
            this.secondLicenseKeyEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.secondLicenseKeyEdit.Size = new System.Drawing.Size(313, 20);
            this.secondLicenseKeyEdit.TabIndex = 7;
            this.secondLicenseKeyEdit.EditValueChanged += new System.EventHandler(this.licenseKeyEdit_EditValueChanged);
            // 
            // secondLicenseKeyLabel
            // 
            this.secondLicenseKeyLabel.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondLicenseKeyLabel.Location = new System.Drawing.Point(51, 108);
            this.secondLicenseKeyLabel.Name = global::Singletons.ResourceStrings.ReadString(18523);
            this.secondLicenseKeyLabel.Size = new System.Drawing.Size(87, 13);
            this.secondLicenseKeyLabel.TabIndex = 6;
            this.secondLicenseKeyLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(18558));
            // 
            // licenseKeyEdit
            // 
            this.licenseKeyEdit.Location = new System.Drawing.Point(146, 76);
            this.licenseKeyEdit.Name = global::Singletons.ResourceStrings.ReadString(18589);
            this.licenseKeyEdit.Properties.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(15742), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.licenseKeyEdit.Properties.Appearance.Options.UseFont = true;
            this.licenseKeyEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.licenseKeyEdit.Size = new System.Drawing.Size(313, 20);
            this.licenseKeyEdit.TabIndex = 5;
            this.licenseKeyEdit.EditValueChanged += new System.EventHandler(this.licenseKeyEdit_EditValueChanged);
            // 
            // licenseKeyLabel
            // 
            this.licenseKeyLabel.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.licenseKeyLabel.Location = new System.Drawing.Point(51, 79);
            this.licenseKeyLabel.Name = global::Singletons.ResourceStrings.ReadString(18628);
            this.licenseKeyLabel.Size = new System.Drawing.Size(89, 13);
            this.licenseKeyLabel.TabIndex = 4;
            this.licenseKeyLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(18663));
            // 
            // keyEntryIntroLabel
            // 
            this.keyEntryIntroLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.keyEntryIntroLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.keyEntryIntroLabel.Location = new System.Drawing.Point(0, 0);
            this.keyEntryIntroLabel.Name = global::Singletons.ResourceStrings.ReadString(18694);
            this.keyEntryIntroLabel.Size = new System.Drawing.Size(518, 39);
            this.keyEntryIntroLabel.TabIndex = 3;
            this.keyEntryIntroLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(18761));
            // 
            // manualActivationPage
            // 
            this.manualActivationPage.Controls.Add(this.manualNoteLabel);
            this.manualActivationPage.Controls.Add(this.registrationCodeEdit);
            this.manualActivationPage.Controls.Add(this.registrationCodeLabel);
            this.manualActivationPage.Controls.Add(this.manualSerialNumberEdit);
            this.manualActivationPage.Controls.Add(this.manualSerialNumberLabel);
            this.manualActivationPage.Controls.Add(this.manualDescriptionLabel);
            this.manualActivationPage.Controls.Add(this.manualIntroLabel);
            this.manualActivationPage.Name = global::Singletons.ResourceStrings.ReadString(19061);
            this.manualActivationPage.Size = new System.Drawing.Size(518, 221);
            this.manualActivationPage.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(19116));
            // 
            // manualNoteLabel
            // 
            this.manualNoteLabel.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.manualNoteLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.manualNoteLabel.Location = new System.Drawing.Point(46, 185);
            this.manualNoteLabel.Name = global::Singletons.ResourceStrings.ReadString(19179);
            this.manualNoteLabel.Size = new System.Drawing.Size(385, 13);
            this.manualNoteLabel.TabIndex = 8;
            this.manualNoteLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(19252));
            // 
            // registrationCodeEdit
            // 
            this.registrationCodeEdit.Location = new System.Drawing.Point(154, 150);
            this.registrationCodeEdit.Name = global::Singletons.ResourceStrings.ReadString(19339);
            this.registrationCodeEdit.Properties.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(15742), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.registrationCodeEdit.Properties.Appearance.Options.UseFont = true;
            this.registrationCodeEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.registrationCodeEdit.Properties.ReadOnly = true;
            this.registrationCodeEdit.Size = new System.Drawing.Size(313, 20);
            this.registrationCodeEdit.TabIndex = 7;
            // 
            // registrationCodeLabel
            // 
            this.registrationCodeLabel.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.registrationCodeLabel.Location = new System.Drawing.Point(29, 153);
            this.registrationCodeLabel.Name = global::Singletons.ResourceStrings.ReadString(19406);
            this.registrationCodeLabel.Size = new System.Drawing.Size(119, 13);
            this.registrationCodeLabel.TabIndex = 6;
            this.registrationCodeLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(19491));
            // 
            // manualSerialNumberEdit
            // 
            this.manualSerialNumberEdit.Location = new System.Drawing.Point(154, 124);
            this.manualSerialNumberEdit.Name = global::Singletons.ResourceStrings.ReadString(19538);
            this.manualSerialNumberEdit.Properties.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(15742), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.manualSerialNumberEdit.Properties.Appearance.Options.UseFont = true;
            this.manualSerialNumberEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.manualSerialNumberEdit.Properties.ReadOnly = true;
            this.manualSerialNumberEdit.Size = new System.Drawing.Size(313, 20);
            this.manualSerialNumberEdit.TabIndex = 5;
            // 
            // manualSerialNumberLabel
            // 
            this.manualSerialNumberLabel.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.manualSerialNumberLabel.Location = new System.Drawing.Point(90, 127);
            this.manualSerialNumberLabel.Name = global::Singletons.ResourceStrings.ReadString(19583);
            this.manualSerialNumberLabel.Size = new System.Drawing.Size(58, 13);
            this.manualSerialNumberLabel.TabIndex = 4;
            this.manualSerialNumberLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(15802));
            // 
            // manualDescriptionLabel
            // 
            this.manualDescriptionLabel.Appearance.Font = new System.Drawing.Font(global::Singletons.ResourceStrings.ReadString(5562), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.manualDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.manualDescriptionLabel.Location = new System.Drawing.Point(46, 68);
            this.manualDescriptionLabel.Name = global::Singletons.ResourceStrings.ReadString(19666);
            this.manualDescriptionLabel.Size = new System.Drawing.Size(385, 39);
            this.manualDescriptionLabel.TabIndex = 3;
            this.manualDescriptionLabel.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(19739));
            // 
            // manualIntroLabel
            // 
            this.manualIntroLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.manualIntroLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.manualIntroLabel.Location = new System.Drawing.Point(0, 0);
            this.manualIntroLabel.Name = global::Singletons.ResourceStrings.ReadString(19955);
            this.manualIntroLabel.Size = new System.Drawing.Size(518, 52);
            this.manualIntroLabel.TabIndex = 2;
            this.manualIntroLabel.Text = resources.GetString(global::Singletons.ResourceStrings.ReadString(20040));
            // 
            // qrCodeControl
            // 
            this.qrCodeControl.AutoSize = true;
            this.qrCodeControl.BackColor = System.Drawing.Color.White;
            this.qrCodeControl.Location = new System.Drawing.Point(-3, 0);
            this.qrCodeControl.Name = global::Singletons.ResourceStrings.ReadString(20135);
            this.qrCodeControl.Padding = new System.Windows.Forms.Padding(10, 2, 10, 0);
            this.qrCodeControl.ShowText = false;
            this.qrCodeControl.Size = new System.Drawing.Size(262, 212);
            qRCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            qRCodeGenerator1.ErrorCorrectionLevel = DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel.H;
            qRCodeGenerator1.Version = DevExpress.XtraPrinting.BarCode.QRCodeVersion.Version3;
            this.qrCodeControl.Symbology = qRCodeGenerator1;
            this.qrCodeControl.TabIndex = 13;
            // 
            // ActivationWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 383);
            this.Controls.Add(this.wizardControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = global::Singletons.ResourceStrings.ReadString(20152);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = global::IXLAVO.Util.TS.Translate(global::Singletons.ResourceStrings.ReadString(20191));
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.welcomePage.ResumeLayout(false);
            this.welcomePage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serialNumberEdit.Properties)).EndInit();
            this.contactPage.ResumeLayout(false);
            this.completionPage.ResumeLayout(false);
            this.activationMethodPage.ResumeLayout(false);
            this.activationMethodPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.manualOption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterKeysOption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.offlineOption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.onlineOption.Properties)).EndInit();
            this.qrCodePage.ResumeLayout(false);
            this.keyEntryPage.ResumeLayout(false);
            this.keyEntryPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondLicenseKeyEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseKeyEdit.Properties)).EndInit();
            this.manualActivationPage.ResumeLayout(false);
            this.manualActivationPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.registrationCodeEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.manualSerialNumberEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomePage;
        private DevExpress.XtraWizard.WizardPage contactPage;
        private DevExpress.XtraWizard.CompletionWizardPage completionPage;
        private DevExpress.XtraEditors.TextEdit serialNumberEdit;
        private DevExpress.XtraEditors.LabelControl serialNumberLabel;
        private DevExpress.XtraEditors.LabelControl welcomeIntroLabel;
        private DevExpress.XtraWizard.WizardPage activationMethodPage;
        private DevExpress.XtraEditors.LabelControl activationMethodIntroLabel;
        private DevExpress.XtraEditors.CheckEdit offlineOption;
        private DevExpress.XtraEditors.CheckEdit onlineOption;
        private DevExpress.XtraEditors.LabelControl activationMethodLabel;
        private DevExpress.XtraWizard.WizardPage qrCodePage;
        private DevExpress.XtraEditors.LabelControl qrCodeTitleLabel;
        private System.Windows.Forms.Label qrCodePlaceholderLabel;
        private DevExpress.XtraEditors.LabelControl qrCodeInstructionsLabel;
        private DevExpress.XtraEditors.CheckEdit enterKeysOption;
        private DevExpress.XtraWizard.WizardPage keyEntryPage;
        private DevExpress.XtraEditors.TextEdit licenseKeyEdit;
        private DevExpress.XtraEditors.LabelControl licenseKeyLabel;
        private DevExpress.XtraEditors.LabelControl keyEntryIntroLabel;
        private DevExpress.XtraEditors.LabelControl completionLabel;
        private DevExpress.XtraEditors.CheckEdit manualOption;
        private DevExpress.XtraWizard.WizardPage manualActivationPage;
        private DevExpress.XtraEditors.LabelControl manualDescriptionLabel;
        private DevExpress.XtraEditors.LabelControl manualIntroLabel;
        private DevExpress.XtraEditors.LabelControl manualNoteLabel;
        private DevExpress.XtraEditors.TextEdit registrationCodeEdit;
        private DevExpress.XtraEditors.LabelControl registrationCodeLabel;
        private DevExpress.XtraEditors.TextEdit manualSerialNumberEdit;
        private DevExpress.XtraEditors.LabelControl manualSerialNumberLabel;
        private ContactEditor contactEditor;
        private DevExpress.XtraEditors.TextEdit secondLicenseKeyEdit;
        private DevExpress.XtraEditors.LabelControl secondLicenseKeyLabel;
        private DevExpress.XtraEditors.BarCodeControl qrCodeControl;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
    }
}
