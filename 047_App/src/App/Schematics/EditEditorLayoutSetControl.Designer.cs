namespace App.Schematics
{
    public partial class EditEditorLayoutSetControl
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
            m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            m_layoutControl = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.ctlEditEditorLayout = new EntityLayoutEditor();
            this.memoNotes = new DevExpress.XtraEditors.MemoEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControl)).BeginInit();
            this.m_layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSource
            // 
            this.m_bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.EditorLayoutSet);
            // 
            // m_layoutControl
            // 
            this.m_layoutControl.AllowCustomization = false;
            this.m_layoutControl.Controls.Add(this.m_editDateModified);
            this.m_layoutControl.Controls.Add(this.m_editDateCreated);
            this.m_layoutControl.Controls.Add(this.m_editActor);
            this.m_layoutControl.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layoutControl.Controls.Add(this.ctlEditEditorLayout);
            this.m_layoutControl.Controls.Add(this.memoNotes);
            this.m_layoutControl.Controls.Add(this.txtName);
            this.m_layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layoutControl.IsPerformingLayoutOperation = false;
            this.m_layoutControl.Location = new System.Drawing.Point(0, 0);
            this.m_layoutControl.Name = "m_layout";
            this.m_layoutControl.Root = this.layoutControlGroup1;
            this.m_layoutControl.Size = new System.Drawing.Size(679, 474);
            this.m_layoutControl.TabIndex = 0;
            this.m_layoutControl.Text = IXLAVO.Util.TS.Translate("irDataLayoutControl1");
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(131, 151);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(112, 20);
            this.m_editDateModified.StyleController = this.m_layoutControl;
            this.m_editDateModified.TabIndex = 10;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 151);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(112, 20);
            this.m_editDateCreated.StyleController = this.m_layoutControl;
            this.m_editDateCreated.TabIndex = 9;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 111);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(228, 20);
            this.m_editActor.StyleController = this.m_layoutControl;
            this.m_editActor.TabIndex = 8;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(15, 31);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(228, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layoutControl;
            this.SiteIRHyperlinkEdit.TabIndex = 7;
            // 
            // ctlEditEditorLayout
            // 
            this.ctlEditEditorLayout.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.m_bindingSource, "Layouts", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ctlEditEditorLayout.Location = new System.Drawing.Point(255, 28);
            this.ctlEditEditorLayout.Name = "ctlEditEditorLayout";
            this.ctlEditEditorLayout.Size = new System.Drawing.Size(412, 434);
            this.ctlEditEditorLayout.TabIndex = 6;
            // 
            // memoNotes
            // 
            this.memoNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Notes", true));
            this.memoNotes.Location = new System.Drawing.Point(15, 191);
            this.memoNotes.Name = "memoNotes";
            this.memoNotes.Size = new System.Drawing.Size(228, 268);
            this.memoNotes.StyleController = this.m_layoutControl;
            this.memoNotes.TabIndex = 5;
            // 
            // txtName
            // 
            this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Name", true));
            this.txtName.Location = new System.Drawing.Point(15, 71);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(228, 20);
            this.txtName.StyleController = this.m_layoutControl;
            this.txtName.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlGroup2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(679, 474);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ctlEditEditorLayout;
            this.layoutControlItem3.CustomizationFormText = IXLAVO.Util.TS.Translate("Editor Layouts");
            this.layoutControlItem3.Location = new System.Drawing.Point(243, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(416, 454);
            this.layoutControlItem3.Text = IXLAVO.Util.TS.Translate("Editor Layouts");
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = IXLAVO.Util.TS.Translate(" ");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutName,
            this.layoutNotes,
            this.layoutSite,
            this.layoutActor,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.splitterItem1});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(243, 454);
            this.layoutControlGroup2.Text = IXLAVO.Util.TS.Translate(" ");
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutName
            // 
            this.layoutName.Control = this.txtName;
            this.layoutName.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 40);
            this.layoutName.Name = "layoutControlItem1";
            this.layoutName.Size = new System.Drawing.Size(232, 40);
            this.layoutName.Text = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.memoNotes;
            this.layoutNotes.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 160);
            this.layoutNotes.Name = "layoutControlItem2";
            this.layoutNotes.Size = new System.Drawing.Size(232, 288);
            this.layoutNotes.Text = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutSite
            // 
            this.layoutSite.Control = this.SiteIRHyperlinkEdit;
            this.layoutSite.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.layoutSite.Location = new System.Drawing.Point(0, 0);
            this.layoutSite.Name = "ItemForSite";
            this.layoutSite.Size = new System.Drawing.Size(232, 40);
            this.layoutSite.Text = IXLAVO.Util.TS.Translate("Site");
            this.layoutSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 80);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(232, 40);
            this.layoutActor.Text = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 120);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(116, 40);
            this.layoutDateCreated.Text = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(116, 120);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(116, 40);
            this.layoutDateModified.Text = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(232, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 448);
            // 
            // EditEditorLayoutSetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layoutControl);
            this.Name = "EditEditorLayoutSet";
            this.Size = new System.Drawing.Size(679, 474);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControl)).EndInit();
            this.m_layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);
            }
            #endregion

        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.MemoEdit memoNotes;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private System.Windows.Forms.BindingSource m_bindingSource;
        private EntityLayoutEditor ctlEditEditorLayout;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutSite;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        }
}
