namespace App.Schematics
{
    partial class EditMacro
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource m_objectBinding;
        private DevExpress.XtraEditors.HyperLinkEdit m_editController;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutController;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private DevExpress.XtraEditors.TextEdit m_editAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupGeneral;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupStatements;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private MacroRowsControl ctlMacroRows1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemMacroStatements;
        private DevExpress.XtraEditors.CheckEdit m_chkRunAtStartup;
        private DevExpress.XtraLayout.LayoutControlItem layoutRunAtStartup;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;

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
            this.components = new System.ComponentModel.Container();
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_objectBinding = new System.Windows.Forms.BindingSource(this.components);
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.ctlMacroRows1 = new MacroRowsControl();
            this.m_editAddress = new DevExpress.XtraEditors.TextEdit();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editController = new DevExpress.XtraEditors.HyperLinkEdit();
            this.m_chkRunAtStartup = new DevExpress.XtraEditors.CheckEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutGroupGeneral = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutController = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutRunAtStartup = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupStatements = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemMacroStatements = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectBinding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkRunAtStartup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupGeneral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRunAtStartup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupStatements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMacroStatements)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.ctlMacroRows1);
            this.m_layout.Controls.Add(this.m_editAddress);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editController);
            this.m_layout.Controls.Add(this.m_chkRunAtStartup);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(806, 243, 452, 511);
            this.m_layout.OptionsCustomizationForm.ShowLoadButton = false;
            this.m_layout.OptionsCustomizationForm.ShowSaveButton = false;
            this.m_layout.Root = this.layoutRoot;
            this.m_layout.Size = new System.Drawing.Size(874, 607);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = IXLAVO.Util.TS.Translate("Macro Statements");
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_objectBinding, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 163);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(302, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 20;
            this.m_objectBinding.DataSource = typeof(IXLAVO.Integriti.DbObjects.Macro);
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_objectBinding, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(168, 203);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(149, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 19;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_objectBinding, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 203);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(149, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 18;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_objectBinding, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(15, 113);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(302, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            // 
            // ctlMacroRows1
            // 
            this.ctlMacroRows1.DataSource = null;
            this.ctlMacroRows1.Location = new System.Drawing.Point(332, 15);
            this.ctlMacroRows1.Name = "ctlMacroRows1";
            this.ctlMacroRows1.Size = new System.Drawing.Size(527, 577);
            this.ctlMacroRows1.TabIndex = 21;
            // 
            // m_editAddress
            // 
            this.m_editAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_objectBinding, "Address", true));
            this.m_editAddress.Location = new System.Drawing.Point(246, 71);
            this.m_editAddress.Name = "m_editAddress";
            this.m_editAddress.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editAddress.Properties.Appearance.Options.UseFont = true;
            this.m_editAddress.Size = new System.Drawing.Size(71, 22);
            this.m_editAddress.StyleController = this.m_layout;
            this.m_editAddress.TabIndex = 10;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_objectBinding, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(15, 266);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(302, 326);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // m_editController
            // 
            this.m_editController.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_objectBinding, "Controller", true));
            this.m_editController.Location = new System.Drawing.Point(15, 71);
            this.m_editController.Name = "m_editController";
            this.m_editController.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editController.Properties.Appearance.Options.UseFont = true;
            this.m_editController.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editController.Size = new System.Drawing.Size(227, 22);
            this.m_editController.StyleController = this.m_layout;
            this.m_editController.TabIndex = 6;
            this.m_editController.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnControllerButtonPressed);
            // 
            // m_chkRunAtStartup
            // 
            this.m_chkRunAtStartup.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_objectBinding, "RunAtStartup", true));
            this.m_chkRunAtStartup.Location = new System.Drawing.Point(15, 227);
            this.m_chkRunAtStartup.Name = "m_chkRunAtStartup";
            this.m_chkRunAtStartup.Properties.Caption = IXLAVO.Util.TS.Translate("Run at Controller Startup");
            this.m_chkRunAtStartup.Size = new System.Drawing.Size(302, 19);
            this.m_chkRunAtStartup.StyleController = this.m_layout;
            this.m_chkRunAtStartup.TabIndex = 22;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_objectBinding, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(15, 31);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = true;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(302, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 24;
            // 
            // layoutRoot
            // 
            this.layoutRoot.CustomizationFormText = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutGroupGeneral,
            this.layoutGroupStatements});
            this.layoutRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutRoot.Name = "Root";
            this.layoutRoot.Size = new System.Drawing.Size(874, 607);
            this.layoutRoot.Text = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.layoutRoot.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(312, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 587);
            // 
            // layoutGroupGeneral
            // 
            this.layoutGroupGeneral.CustomizationFormText = IXLAVO.Util.TS.Translate("General");
            this.layoutGroupGeneral.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutController,
            this.layoutAddress,
            this.layoutName,
            this.layoutNotes,
            this.layoutActor,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutRunAtStartup,
            this.ItemForSite});
            this.layoutGroupGeneral.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupGeneral.Name = "layoutGroupGeneral";
            this.layoutGroupGeneral.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupGeneral.Size = new System.Drawing.Size(312, 587);
            this.layoutGroupGeneral.Text = IXLAVO.Util.TS.Translate("General");
            this.layoutGroupGeneral.TextVisible = false;
            // 
            // layoutController
            // 
            this.layoutController.Control = this.m_editController;
            this.layoutController.CustomizationFormText = IXLAVO.Util.TS.Translate("Controller");
            this.layoutController.Location = new System.Drawing.Point(0, 40);
            this.layoutController.Name = "layoutController";
            this.layoutController.Size = new System.Drawing.Size(231, 42);
            this.layoutController.Text = IXLAVO.Util.TS.Translate("Controller");
            this.layoutController.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutController.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutAddress
            // 
            this.layoutAddress.Control = this.m_editAddress;
            this.layoutAddress.CustomizationFormText = IXLAVO.Util.TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(231, 40);
            this.layoutAddress.MaxSize = new System.Drawing.Size(75, 42);
            this.layoutAddress.MinSize = new System.Drawing.Size(75, 42);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(75, 42);
            this.layoutAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutAddress.Text = IXLAVO.Util.TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutAddress.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 82);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(306, 50);
            this.layoutName.Text = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 235);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(306, 346);
            this.layoutNotes.Text = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 132);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(306, 40);
            this.layoutActor.Text = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 172);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(153, 40);
            this.layoutDateCreated.Text = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(153, 172);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(153, 40);
            this.layoutDateModified.Text = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutRunAtStartup
            // 
            this.layoutRunAtStartup.Control = this.m_chkRunAtStartup;
            this.layoutRunAtStartup.CustomizationFormText = IXLAVO.Util.TS.Translate("Run at Controller Startup");
            this.layoutRunAtStartup.Location = new System.Drawing.Point(0, 212);
            this.layoutRunAtStartup.Name = "layoutRunAtStartup";
            this.layoutRunAtStartup.Size = new System.Drawing.Size(306, 23);
            this.layoutRunAtStartup.Text = IXLAVO.Util.TS.Translate("Run at Controller Startup");
            this.layoutRunAtStartup.TextSize = new System.Drawing.Size(0, 0);
            this.layoutRunAtStartup.TextVisible = false;
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(306, 40);
            this.ItemForSite.Text = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutGroupStatements
            // 
            this.layoutGroupStatements.CustomizationFormText = IXLAVO.Util.TS.Translate("Macro Statements");
            this.layoutGroupStatements.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutGroupStatements.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemMacroStatements});
            this.layoutGroupStatements.Location = new System.Drawing.Point(317, 0);
            this.layoutGroupStatements.Name = "layoutGroupStatements";
            this.layoutGroupStatements.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupStatements.Size = new System.Drawing.Size(537, 587);
            this.layoutGroupStatements.Text = IXLAVO.Util.TS.Translate("Macro Statements");
            this.layoutGroupStatements.TextVisible = false;
            // 
            // layoutItemMacroStatements
            // 
            this.layoutItemMacroStatements.Control = this.ctlMacroRows1;
            this.layoutItemMacroStatements.CustomizationFormText = IXLAVO.Util.TS.Translate("Macro Statements");
            this.layoutItemMacroStatements.Location = new System.Drawing.Point(0, 0);
            this.layoutItemMacroStatements.MinSize = new System.Drawing.Size(104, 24);
            this.layoutItemMacroStatements.Name = "layoutItemMacroStatements";
            this.layoutItemMacroStatements.Size = new System.Drawing.Size(531, 581);
            this.layoutItemMacroStatements.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemMacroStatements.Text = IXLAVO.Util.TS.Translate("Macro Statements");
            this.layoutItemMacroStatements.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemMacroStatements.TextVisible = false;
            // 
            // EditMacro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditMacro";
            this.Size = new System.Drawing.Size(874, 607);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectBinding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkRunAtStartup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupGeneral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRunAtStartup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupStatements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMacroStatements)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
