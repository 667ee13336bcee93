namespace App.Schematics
{
    partial class EditCustomEnhancement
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
            this.cboTargetType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.cboEncryptionMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.cboEncryptionModeLayoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutEditButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTargetType = new DevExpress.XtraLayout.LayoutControlItem();
            this.cboTriggerType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutItemTriggerType = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboTargetType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEncryptionMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEncryptionModeLayoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEditButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTargetType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTriggerType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTriggerType)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.cboTriggerType);
            this.m_layout.Controls.Add(this.cboTargetType);
            this.m_layout.Controls.Add(this.cboEncryptionMode);
            this.m_layout.Controls.Add(this.btnEdit);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(1220, 173, 499, 479));
            this.m_layout.Root = this.layoutRoot;
            this.m_layout.Size = new System.Drawing.Size(945, 667);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // cboTargetType
            // 
            this.cboTargetType.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "TargetType", true));
            this.cboTargetType.Location = new System.Drawing.Point(205, 227);
            this.cboTargetType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboTargetType.Name = "cboTargetType";
            this.cboTargetType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboTargetType.Size = new System.Drawing.Size(188, 22);
            this.cboTargetType.StyleController = this.m_layout;
            this.cboTargetType.TabIndex = 19;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(IXLAVO.Integriti.DbObjects.CustomEnhancement);
            // 
            // cboEncryptionMode
            // 
            this.cboEncryptionMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "EncryptionMode", true));
            this.cboEncryptionMode.Location = new System.Drawing.Point(13, 272);
            this.cboEncryptionMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboEncryptionMode.Name = "cboEncryptionMode";
            this.cboEncryptionMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboEncryptionMode.Properties.ReadOnly = true;
            this.cboEncryptionMode.Size = new System.Drawing.Size(380, 22);
            this.cboEncryptionMode.StyleController = this.m_layout;
            this.cboEncryptionMode.TabIndex = 18;
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Location = new System.Drawing.Point(13, 298);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(380, 27);
            this.btnEdit.StyleController = this.m_layout;
            this.btnEdit.TabIndex = 17;
            this.btnEdit.Text = IXLAVO.Util.TS.Translate("Edit ...");
            this.btnEdit.Click += new System.EventHandler(this.ShowSourceCodeEditor);
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(13, 137);
            this.m_editActor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(380, 22);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 14;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(205, 182);
            this.m_editDateModified.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(188, 22);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(13, 182);
            this.m_editDateCreated.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(188, 22);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(13, 78);
            this.m_editName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(380, 36);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            // 
            // propertyGrid
            // 
            this.propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Regular;
            this.propertyGrid.EditingValue = null;
            this.propertyGrid.EnableContextMenu = false;
            this.propertyGrid.HighLighting = null;
            this.propertyGrid.Location = new System.Drawing.Point(409, 33);
            this.propertyGrid.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.propertyGrid.MultiSelectEditMode = false;
            this.propertyGrid.Name = "m_propertyGrid";
            this.propertyGrid.SelectedObject = null;
            this.propertyGrid.SelectedObjects = new object[0];
            this.propertyGrid.ShowRootCategories = true;
            this.propertyGrid.Size = new System.Drawing.Size(523, 620);
            this.propertyGrid.TabIndex = 9;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(13, 348);
            this.m_editNotes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(380, 305);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(13, 33);
            this.SiteIRHyperlinkEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(380, 22);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // layoutRoot
            // 
            this.layoutRoot.CustomizationFormText = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.ItemForSite,
            this.layoutProperties,
            this.cboEncryptionModeLayoutControlItem4,
            this.layoutEditButton,
            this.layoutTargetType,
            this.layoutItemTriggerType});
            this.layoutRoot.Name = "Root";
            this.layoutRoot.Size = new System.Drawing.Size(945, 667);
            this.layoutRoot.Text = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.layoutRoot.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(384, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(12, 643);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 45);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(384, 59);
            this.layoutName.Text = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(94, 16);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 315);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(384, 328);
            this.layoutNotes.Text = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(94, 16);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 149);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(192, 45);
            this.layoutDateCreated.Text = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(94, 16);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(192, 149);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(192, 45);
            this.layoutDateModified.Text = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(94, 16);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 104);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(384, 45);
            this.layoutActor.Text = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(94, 16);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(384, 45);
            this.ItemForSite.Text = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(94, 16);
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.propertyGrid;
            this.layoutProperties.CustomizationFormText = IXLAVO.Util.TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(396, 0);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(527, 643);
            this.layoutProperties.Text = IXLAVO.Util.TS.Translate("Properties");
            this.layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutProperties.TextSize = new System.Drawing.Size(94, 16);
            // 
            // cboEncryptionModeLayoutControlItem4
            // 
            this.cboEncryptionModeLayoutControlItem4.Control = this.cboEncryptionMode;
            this.cboEncryptionModeLayoutControlItem4.Location = new System.Drawing.Point(0, 239);
            this.cboEncryptionModeLayoutControlItem4.Name = "layoutControlItem1";
            this.cboEncryptionModeLayoutControlItem4.Size = new System.Drawing.Size(384, 45);
            this.cboEncryptionModeLayoutControlItem4.Text = IXLAVO.Util.TS.Translate("Encryption Mode");
            this.cboEncryptionModeLayoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.cboEncryptionModeLayoutControlItem4.TextSize = new System.Drawing.Size(94, 16);
            // 
            // layoutEditButton
            // 
            this.layoutEditButton.Control = this.btnEdit;
            this.layoutEditButton.Location = new System.Drawing.Point(0, 284);
            this.layoutEditButton.Name = "layoutControlItem3";
            this.layoutEditButton.Size = new System.Drawing.Size(384, 31);
            this.layoutEditButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutEditButton.TextVisible = false;
            // 
            // layoutTargetType
            // 
            this.layoutTargetType.Control = this.cboTargetType;
            this.layoutTargetType.Location = new System.Drawing.Point(192, 194);
            this.layoutTargetType.Name = "layoutControlItem2";
            this.layoutTargetType.Size = new System.Drawing.Size(192, 45);
            this.layoutTargetType.Text = IXLAVO.Util.TS.Translate("Target Type");
            this.layoutTargetType.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutTargetType.TextSize = new System.Drawing.Size(94, 16);
            // 
            // cboTriggerType
            // 
            this.cboTriggerType.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "TriggerType", true));
            this.cboTriggerType.Location = new System.Drawing.Point(13, 227);
            this.cboTriggerType.Name = "cboTriggerType";
            this.cboTriggerType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboTriggerType.Size = new System.Drawing.Size(188, 22);
            this.cboTriggerType.StyleController = this.m_layout;
            this.cboTriggerType.TabIndex = 20;
            // 
            // layoutItemTriggerType
            // 
            this.layoutItemTriggerType.Control = this.cboTriggerType;
            this.layoutItemTriggerType.Location = new System.Drawing.Point(0, 194);
            this.layoutItemTriggerType.Name = "layoutItemTriggerType";
            this.layoutItemTriggerType.Size = new System.Drawing.Size(192, 45);
            this.layoutItemTriggerType.Text = IXLAVO.Util.TS.Translate("Trigger Type");
            this.layoutItemTriggerType.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemTriggerType.TextSize = new System.Drawing.Size(94, 16);
            // 
            // EditCustomEnhancement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "EditCustomEnhancement";
            this.Size = new System.Drawing.Size(945, 667);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboTargetType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEncryptionMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEncryptionModeLayoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEditButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTargetType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTriggerType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTriggerType)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSource1;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        protected SearchablePropertyGrid propertyGrid;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private DevExpress.XtraLayout.LayoutControlItem layoutProperties;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboEncryptionMode;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraLayout.LayoutControlItem cboEncryptionModeLayoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutEditButton;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboTargetType;
        private DevExpress.XtraLayout.LayoutControlItem layoutTargetType;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboTriggerType;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTriggerType;
    }
}
