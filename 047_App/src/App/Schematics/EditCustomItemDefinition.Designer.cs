namespace App.Schematics
{
    partial class EditCustomItemDefinition
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.BindingSource m_bindingSource;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private DevExpress.XtraEditors.TextEdit m_editKeyName;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private CustomItemFieldEditor ctlEditCustomItemField1;
        private DevExpress.XtraLayout.LayoutControlItem ItemForFields;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraLayout.LayoutControlItem ItemForKeyName;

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
            this.m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.m_editKeyName = new DevExpress.XtraEditors.TextEdit();
            this.ctlEditCustomItemField1 = new App.Schematics.CustomItemFieldEditor();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForFields = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForKeyName = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editKeyName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForKeyName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSource
            // 
            this.m_bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.CustomItemDefinition);
            // 
            // m_layout
            //
            this.m_layout.AllowCustomization = false;
            this.m_layout.Controls.Add(this.m_editKeyName);
            this.m_layout.Controls.Add(this.ctlEditCustomItemField1);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 331, 499, 479);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(810, 542);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // m_editKeyName
            //
            this.m_editKeyName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "KeyIdentifier", true));
            this.m_editKeyName.Location = new System.Drawing.Point(12, 118);
            this.m_editKeyName.Name = "m_editKeyName";
            this.m_editKeyName.Size = new System.Drawing.Size(337, 20);
            this.m_editKeyName.StyleController = this.m_layout;
            this.m_editKeyName.TabIndex = 18;
            // 
            // ctlEditCustomItemField1
            // 
            this.ctlEditCustomItemField1.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.m_bindingSource, "Fields", true));
            this.ctlEditCustomItemField1.Location = new System.Drawing.Point(358, 28);
            this.ctlEditCustomItemField1.Name = "ctlEditCustomItemField1";
            this.ctlEditCustomItemField1.Size = new System.Drawing.Size(440, 497);
            this.ctlEditCustomItemField1.TabIndex = 17;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(12, 68);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(337, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            this.m_editName.Validated += new System.EventHandler(this.MEditName_Validated);
            // 
            // m_editActor
            //
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(12, 158);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(337, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 14;
            // 
            // m_editDateModified
            //
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(174, 198);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(175, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            //
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(12, 198);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(158, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editNotes
            //
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(12, 238);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(337, 292);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // SiteIRHyperlinkEdit
            //
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(12, 28);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(337, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // Root
            //
            this.Root.CustomizationFormText = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.ItemForSite,
            this.ItemForFields,
            this.ItemForKeyName,
            this.splitterItem2});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(810, 542);
            this.Root.Text = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // splitterItem1
            //
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(346, 517);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(444, 5);
            // 
            // layoutName
            //
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 40);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(341, 50);
            this.layoutName.Text = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            //
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 210);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(341, 312);
            this.layoutNotes.Text = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            //
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 170);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(162, 40);
            this.layoutDateCreated.Text = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            //
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(162, 170);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(179, 40);
            this.layoutDateModified.Text = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            //
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 130);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(341, 40);
            this.layoutActor.Text = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForSite
            //
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(341, 40);
            this.ItemForSite.Text = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForFields
            //
            this.ItemForFields.Control = this.ctlEditCustomItemField1;
            this.ItemForFields.CustomizationFormText = IXLAVO.Util.TS.Translate("Fields");
            this.ItemForFields.Location = new System.Drawing.Point(346, 0);
            this.ItemForFields.Name = "ItemForFields";
            this.ItemForFields.Size = new System.Drawing.Size(444, 517);
            this.ItemForFields.Text = IXLAVO.Util.TS.Translate("Fields");
            this.ItemForFields.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForFields.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForKeyName
            //
            this.ItemForKeyName.Control = this.m_editKeyName;
            this.ItemForKeyName.CustomizationFormText = IXLAVO.Util.TS.Translate("Key Name");
            this.ItemForKeyName.Location = new System.Drawing.Point(0, 90);
            this.ItemForKeyName.Name = "ItemForKeyName";
            this.ItemForKeyName.Size = new System.Drawing.Size(341, 40);
            this.ItemForKeyName.Text = IXLAVO.Util.TS.Translate("Key Name");
            this.ItemForKeyName.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForKeyName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // splitterItem2
            //
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Location = new System.Drawing.Point(341, 0);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(5, 522);
            // 
            // EditCustomItemDefinition
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditCustomItemDefinition";
            this.Size = new System.Drawing.Size(810, 542);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editKeyName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForKeyName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.SplitterItem splitterItem2;
    }
}
