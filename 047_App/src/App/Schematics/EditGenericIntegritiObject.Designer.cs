namespace App.Schematics
{
    using DevExpress.XtraLayout;
    using IXLAVO.Util;

    partial class EditGenericIntegritiObject
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.BindingSource bindingSource;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutMain;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit editName;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit editActor;
        private DevExpress.XtraEditors.DateEdit editDateModified;
        private DevExpress.XtraEditors.DateEdit editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        protected SearchablePropertyGrid propertyGrid;
        private LayoutControlItem layoutName;
        private LayoutControlItem layoutNotes;
        private LayoutControlItem layoutDateCreated;
        private LayoutControlItem layoutDateModified;
        private LayoutControlItem layoutActor;
        private LayoutControlItem ItemForSite;
        private LayoutControlItem layoutProperties;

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
            this.editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.editName = new DevExpress.XtraEditors.TextEdit();
            this.propertyGrid = new SearchablePropertyGrid();
            this.editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.layoutMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.editActor);
            this.m_layout.Controls.Add(this.editDateModified);
            this.m_layout.Controls.Add(this.editDateCreated);
            this.m_layout.Controls.Add(this.editName);
            this.m_layout.Controls.Add(this.propertyGrid);
            this.m_layout.Controls.Add(this.editNotes);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 331, 499, 479);
            this.m_layout.Root = this.layoutMain;
            this.m_layout.Size = new System.Drawing.Size(810, 542);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // editActor
            // 
            this.editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSource, "ModifiedBy", true));
            this.editActor.Location = new System.Drawing.Point(12, 118);
            this.editActor.Name = "m_editActor";
            this.editActor.Properties.ReadOnly = true;
            this.editActor.Size = new System.Drawing.Size(338, 20);
            this.editActor.StyleController = this.m_layout;
            this.editActor.TabIndex = 14;
            // 
            // editDateModified
            // 
            this.editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedDate", true));
            this.editDateModified.EditValue = null;
            this.editDateModified.Location = new System.Drawing.Point(174, 158);
            this.editDateModified.Name = "m_editDateModified";
            this.editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editDateModified.Properties.ReadOnly = true;
            this.editDateModified.Size = new System.Drawing.Size(176, 20);
            this.editDateModified.StyleController = this.m_layout;
            this.editDateModified.TabIndex = 13;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.IntegritiObject);
            // 
            // editDateCreated
            // 
            this.editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CreationDate", true));
            this.editDateCreated.EditValue = null;
            this.editDateCreated.Location = new System.Drawing.Point(12, 158);
            this.editDateCreated.Name = "m_editDateCreated";
            this.editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editDateCreated.Properties.ReadOnly = true;
            this.editDateCreated.Size = new System.Drawing.Size(158, 20);
            this.editDateCreated.StyleController = this.m_layout;
            this.editDateCreated.TabIndex = 12;
            // 
            // editName
            // 
            this.editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Name", true));
            this.editName.Location = new System.Drawing.Point(12, 68);
            this.editName.Name = "m_editName";
            this.editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editName.Properties.Appearance.Options.UseFont = true;
            this.editName.Size = new System.Drawing.Size(338, 30);
            this.editName.StyleController = this.m_layout;
            this.editName.TabIndex = 11;
            // 
            // propertyGrid
            // 
            this.propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Default;
            this.propertyGrid.EnableContextMenu = false;
            this.propertyGrid.HighLighting = null;
            this.propertyGrid.Location = new System.Drawing.Point(359, 28);
            this.propertyGrid.MultiSelectEditMode = false;
            this.propertyGrid.Name = "m_propertyGrid";
            this.propertyGrid.SelectedObject = null;
            this.propertyGrid.SelectedObjects = new object[0];
            this.propertyGrid.ShowRootCategories = true;
            this.propertyGrid.Size = new System.Drawing.Size(439, 502);
            this.propertyGrid.TabIndex = 9;
            // 
            // editNotes
            // 
            this.editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Notes", true));
            this.editNotes.Location = new System.Drawing.Point(12, 198);
            this.editNotes.Name = "m_editNotes";
            this.editNotes.Size = new System.Drawing.Size(338, 332);
            this.editNotes.StyleController = this.m_layout;
            this.editNotes.TabIndex = 8;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(12, 28);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(338, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // layoutMain
            // 
            this.layoutMain.CustomizationFormText = TS.Translate("Main Layout Group");
            this.layoutMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.ItemForSite,
            this.layoutProperties});
            this.layoutMain.Location = new System.Drawing.Point(0, 0);
            this.layoutMain.Name = "Root";
            this.layoutMain.Size = new System.Drawing.Size(810, 542);
            this.layoutMain.Text = TS.Translate("Main Layout Group");
            this.layoutMain.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(342, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 522);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 40);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(342, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 170);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(342, 352);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 130);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(162, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(162, 130);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(180, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 90);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(342, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(342, 40);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.propertyGrid;
            this.layoutProperties.CustomizationFormText = TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(347, 0);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(443, 522);
            this.layoutProperties.Text = TS.Translate("Properties");
            this.layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutProperties.TextSize = new System.Drawing.Size(81, 13);
            // 
            // EditGenericIntegritiObject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditGenericIntegritiObject";
            this.Size = new System.Drawing.Size(810, 542);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
