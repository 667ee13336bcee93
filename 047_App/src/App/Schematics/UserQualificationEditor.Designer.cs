namespace App.Schematics
{
    partial class UserQualificationEditor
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
            this.components = new System.ComponentModel.Container();
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.m_editAddress = new DevExpress.XtraEditors.TextEdit();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.CustomFieldIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.ctlEditQualificationConfiguration = new App.Schematics.QualificationConfigurationEditor();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.LaoyutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.LayoutSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomFieldIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LaoyutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.m_editAddress);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.CustomFieldIRHyperlinkEdit);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Controls.Add(this.ctlEditQualificationConfiguration);
            this.m_layout.Controls.Add(this.memoEdit1);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(547, 381, 250, 350);
            this.m_layout.Root = this.layoutControlGroup1;
            this.m_layout.Size = new System.Drawing.Size(755, 590);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = IXLAVO.Util.TS.Translate("irDataLayoutControl1");
            // 
            // m_editAddress
            // 
            this.m_editAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Address", true));
            this.m_editAddress.Location = new System.Drawing.Point(15, 71);
            this.m_editAddress.Name = "m_editAddress";
            this.m_editAddress.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editAddress.Properties.Appearance.Options.UseFont = true;
            this.m_editAddress.Size = new System.Drawing.Size(274, 22);
            this.m_editAddress.StyleController = this.m_layout;
            this.m_editAddress.TabIndex = 1;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Qualifications.UserQualification);
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(15, 113);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(274, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 2;
            // 
            // CustomFieldIRHyperlinkEdit
            // 
            this.CustomFieldIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "AssociatedField", true));
            this.CustomFieldIRHyperlinkEdit.Location = new System.Drawing.Point(391, 555);
            this.CustomFieldIRHyperlinkEdit.Name = "CustomFieldIRHyperlinkEdit";
            this.CustomFieldIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.CustomFieldIRHyperlinkEdit.Properties.ReadOnly = false;
            this.CustomFieldIRHyperlinkEdit.Size = new System.Drawing.Size(349, 20);
            this.CustomFieldIRHyperlinkEdit.StyleController = this.m_layout;
            this.CustomFieldIRHyperlinkEdit.TabIndex = 51;
            this.CustomFieldIRHyperlinkEdit.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnCustomFieldsHyperLinkButtonPressed);
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(153, 203);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(136, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 10;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 203);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(134, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 9;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 163);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(274, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 8;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(15, 31);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(274, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 7;
            // 
            // ctlEditQualificationConfiguration
            // 
            this.ctlEditQualificationConfiguration.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.bindingSource, "Configuration", true));
            this.ctlEditQualificationConfiguration.Location = new System.Drawing.Point(304, 15);
            this.ctlEditQualificationConfiguration.Name = "ctlEditQualificationConfiguration";
            this.ctlEditQualificationConfiguration.Size = new System.Drawing.Size(436, 536);
            this.ctlEditQualificationConfiguration.TabIndex = 7;
            // 
            // memoEdit1
            // 
            this.memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Notes", true));
            this.memoEdit1.Location = new System.Drawing.Point(15, 243);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(274, 332);
            this.memoEdit1.StyleController = this.m_layout;
            this.memoEdit1.TabIndex = 5;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(755, 590);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.LaoyutNotes,
            this.splitterItem1,
            this.LayoutSite,
            this.layoutActor,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutName,
            this.layoutAddress});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(289, 570);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // LaoyutNotes
            // 
            this.LaoyutNotes.Control = this.memoEdit1;
            this.LaoyutNotes.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            this.LaoyutNotes.Location = new System.Drawing.Point(0, 212);
            this.LaoyutNotes.Name = "LaoyutNotes";
            this.LaoyutNotes.Size = new System.Drawing.Size(278, 352);
            this.LaoyutNotes.Text = IXLAVO.Util.TS.Translate("Notes");
            this.LaoyutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.LaoyutNotes.TextSize = new System.Drawing.Size(84, 13);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(278, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 564);
            // 
            // LayoutSite
            // 
            this.LayoutSite.Control = this.SiteIRHyperlinkEdit;
            this.LayoutSite.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.LayoutSite.Location = new System.Drawing.Point(0, 0);
            this.LayoutSite.Name = "LayoutSite";
            this.LayoutSite.Size = new System.Drawing.Size(278, 40);
            this.LayoutSite.Text = IXLAVO.Util.TS.Translate("Site");
            this.LayoutSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.LayoutSite.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 132);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(278, 40);
            this.layoutActor.Text = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 172);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(138, 40);
            this.layoutDateCreated.Text = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(138, 172);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(140, 40);
            this.layoutDateModified.Text = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 82);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(278, 50);
            this.layoutName.Text = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutAddress
            // 
            this.layoutAddress.Control = this.m_editAddress;
            this.layoutAddress.CustomizationFormText = IXLAVO.Util.TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(0, 40);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(278, 42);
            this.layoutAddress.Text = IXLAVO.Util.TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutAddress.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup3");
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem1});
            this.layoutControlGroup3.Location = new System.Drawing.Point(289, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(446, 570);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ctlEditQualificationConfiguration;
            this.layoutControlItem3.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(440, 540);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.CustomFieldIRHyperlinkEdit;
            this.layoutControlItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("Associated Field: ");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 540);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(440, 24);
            this.layoutControlItem1.Text = IXLAVO.Util.TS.Translate("Associated Field: ");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(84, 13);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(277, 40);
            this.ItemForSite.Text = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForSite2
            // 
            this.ItemForSite2.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite2.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite2.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite2.Name = "ItemForSite";
            this.ItemForSite2.Size = new System.Drawing.Size(277, 40);
            this.ItemForSite2.Text = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite2.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite2.TextSize = new System.Drawing.Size(81, 13);
            // 
            // UserQualificationEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditUserQualification";
            this.Size = new System.Drawing.Size(755, 590);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomFieldIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LaoyutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private App.Schematics.QualificationConfigurationEditor ctlEditQualificationConfiguration;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit CustomFieldIRHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem LaoyutNotes;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.LayoutControlItem LayoutSite;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite2;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraEditors.TextEdit m_editAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutAddress;
    }
}
