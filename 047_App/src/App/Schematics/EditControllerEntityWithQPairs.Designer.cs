namespace App.Schematics
{
    using DevExpress.XtraLayout;
    using System.ComponentModel;
    using IXLAVO.Integriti.Client.UI.RepositoryItems;
    using IXLAVO.Integriti.Client.UI.Editing;
    using IXLAVO.Util;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using System.Windows.Forms;
    
    public partial class EditControllerEntityWithQPairs
    {
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private LayoutControlGroup m_layoutRoot;
        private System.Windows.Forms.BindingSource m_bindingSource;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.HyperLinkEdit m_editController;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private SearchablePropertyGrid m_propertyGrid;
        private LayoutControlItem layoutNotes;
        private LayoutControlItem layoutController;
        private SplitterItem splitterItem1;
        private TextEdit m_editName;
        private TextEdit m_editAddress;
        private LayoutControlItem layoutAddress;
        private LayoutControlItem layoutName;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutProperties;
        private QPairEditor m_editQpairs;
        private LayoutControlItem layoutQpairs;
        private SplitterItem splitterItem2;
        private IRHyperlinkEdit m_editActor;
        private DateEdit m_editDateModified;
        private DateEdit m_editDateCreated;
        private LayoutControlItem layoutActor;
        private LayoutControlItem layoutDateCreated;
        private LayoutControlItem layoutDateModified;
        private IRHyperlinkEdit siteIRHyperlinkEdit;
        private LayoutControlItem itemForSite;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_layout = new IRDataLayoutControl();
            this.m_editActor = new IRHyperlinkEdit();
            this.m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editQpairs = new QPairEditor();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_editAddress = new DevExpress.XtraEditors.TextEdit();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editController = new DevExpress.XtraEditors.HyperLinkEdit();
            this.siteIRHyperlinkEdit = new IRHyperlinkEdit();
            this.m_layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutController = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutQpairs = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)this.m_layout).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.siteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutQpairs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            this.SuspendLayout();
            
            // m_layout
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editQpairs);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_editAddress);
            this.m_layout.Controls.Add(this.m_propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editController);
            this.m_layout.Controls.Add(this.siteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(967, 2, 580, 1045);
            this.m_layout.Root = this.m_layoutRoot;
            this.m_layout.Size = new System.Drawing.Size(847, 676);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            
            // m_editActor
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 163);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(384, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 17;
            
            // m_bindingSource
            this.m_bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.LCDTerminal);
            
            // m_editDateModified
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(209, 203);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(190, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 16;
            
            // m_editQpairs
            this.m_editQpairs.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.m_bindingSource, "QPairs", true));
            this.m_editQpairs.HighLighting = null;
            this.m_editQpairs.Location = new System.Drawing.Point(414, 31);
            this.m_editQpairs.Name = "m_editQpairs";
            this.m_editQpairs.ParentEntity = null;
            this.m_editQpairs.QpairType = null;
            this.m_editQpairs.Size = new System.Drawing.Size(418, 201);
            this.m_editQpairs.TabIndex = 12;
            
            // m_editDateCreated
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 203);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(190, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 15;
            
            // m_editName
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(15, 113);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(384, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            
            // m_editAddress
            this.m_editAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Address", true));
            this.m_editAddress.Location = new System.Drawing.Point(328, 71);
            this.m_editAddress.Name = "m_editAddress";
            this.m_editAddress.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editAddress.Properties.Appearance.Options.UseFont = true;
            this.m_editAddress.Size = new System.Drawing.Size(71, 22);
            this.m_editAddress.StyleController = this.m_layout;
            this.m_editAddress.TabIndex = 10;
            
            // m_propertyGrid
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Default;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(414, 257);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(418, 404);
            this.m_propertyGrid.TabIndex = 9;
            
            // m_editNotes
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(15, 243);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(384, 418);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            
            // m_editController
            this.m_editController.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Controller", true));
            this.m_editController.Location = new System.Drawing.Point(15, 71);
            this.m_editController.Name = "m_editController";
            this.m_editController.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editController.Properties.Appearance.Options.UseFont = true;
            this.m_editController.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editController.Size = new System.Drawing.Size(309, 22);
            this.m_editController.StyleController = this.m_layout;
            this.m_editController.TabIndex = 6;
            this.m_editController.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.OnControllerOpenLink);
            this.m_editController.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnControllerButtonPressed);
            
            // siteIRHyperlinkEdit
            this.siteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Site", true));
            this.siteIRHyperlinkEdit.Location = new System.Drawing.Point(15, 31);
            this.siteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.siteIRHyperlinkEdit.Properties.ReadOnly = true;
            this.siteIRHyperlinkEdit.Size = new System.Drawing.Size(384, 20);
            this.siteIRHyperlinkEdit.StyleController = this.m_layout;
            this.siteIRHyperlinkEdit.TabIndex = 59;
            
            // m_layoutRoot
            this.m_layoutRoot.CustomizationFormText = TS.Translate("Main Layout Group");
            this.m_layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.m_layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                        this.splitterItem1,
                        this.layoutControlGroup1,
                        this.layoutControlGroup2});
            this.m_layoutRoot.Location = new System.Drawing.Point(0, 0);
            this.m_layoutRoot.Name = "Root";
            this.m_layoutRoot.Size = new System.Drawing.Size(847, 676);
            this.m_layoutRoot.Text = TS.Translate("Main Layout Group");
            this.m_layoutRoot.TextVisible = false;
            
            // splitterItem1
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(394, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 656);
            
            // layoutControlGroup1
            this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                        this.layoutController,
                        this.layoutAddress,
                        this.layoutName,
                        this.layoutNotes,
                        this.layoutActor,
                        this.layoutDateCreated,
                        this.layoutDateModified,
                        this.itemForSite});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(394, 656);
            this.layoutControlGroup1.TextVisible = false;
            
            // layoutController
            this.layoutController.Control = this.m_editController;
            this.layoutController.CustomizationFormText = TS.Translate("Controller");
            this.layoutController.Location = new System.Drawing.Point(0, 40);
            this.layoutController.Name = "layoutController";
            this.layoutController.Size = new System.Drawing.Size(313, 42);
            this.layoutController.Text = TS.Translate("Controller");
            this.layoutController.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutController.TextSize = new System.Drawing.Size(81, 13);
            
            // layoutAddress
            this.layoutAddress.Control = this.m_editAddress;
            this.layoutAddress.CustomizationFormText = TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(313, 40);
            this.layoutAddress.MaxSize = new System.Drawing.Size(75, 42);
            this.layoutAddress.MinSize = new System.Drawing.Size(75, 42);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(75, 42);
            this.layoutAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutAddress.Text = TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutAddress.TextSize = new System.Drawing.Size(81, 13);
            
            // layoutName
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 82);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(388, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            
            // layoutNotes
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 212);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(388, 438);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            
            // layoutActor
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 132);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(388, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            
            // layoutDateCreated
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("layoutCreateDate");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 172);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(194, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            
            // layoutDateModified
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(194, 172);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(194, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            
            // itemForSite
            this.itemForSite.Control = this.siteIRHyperlinkEdit;
            this.itemForSite.CustomizationFormText = TS.Translate("Site");
            this.itemForSite.Location = new System.Drawing.Point(0, 0);
            this.itemForSite.Name = "ItemForSite";
            this.itemForSite.Size = new System.Drawing.Size(388, 40);
            this.itemForSite.Text = TS.Translate("Site");
            this.itemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.itemForSite.TextSize = new System.Drawing.Size(81, 13);
            
            // layoutControlGroup2
            this.layoutControlGroup2.CustomizationFormText = TS.Translate("layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                        this.layoutProperties,
                        this.layoutQpairs,
                        this.splitterItem2});
            this.layoutControlGroup2.Location = new System.Drawing.Point(399, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(428, 656);
            this.layoutControlGroup2.TextVisible = false;
            
            // layoutProperties
            this.layoutProperties.Control = this.m_propertyGrid;
            this.layoutProperties.CustomizationFormText = TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(0, 226);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(422, 424);
            this.layoutProperties.Text = TS.Translate("Properties");
            this.layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutProperties.TextSize = new System.Drawing.Size(81, 13);
            
            // layoutQpairs
            this.layoutQpairs.Control = this.m_editQpairs;
            this.layoutQpairs.CustomizationFormText = TS.Translate("QPairs");
            this.layoutQpairs.Location = new System.Drawing.Point(0, 0);
            this.layoutQpairs.Name = "layoutQpairs";
            this.layoutQpairs.Size = new System.Drawing.Size(422, 221);
            this.layoutQpairs.Text = TS.Translate("QPairs");
            this.layoutQpairs.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutQpairs.TextSize = new System.Drawing.Size(81, 13);
            
            // splitterItem2
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomizationFormText = TS.Translate("splitterItem2");
            this.splitterItem2.Location = new System.Drawing.Point(0, 221);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(422, 5);
            
            // EditControllerEntityWithQPairs
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditControllerEntityWithQPairs";
            this.Size = new System.Drawing.Size(847, 676);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.siteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutQpairs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            this.ResumeLayout(false);
            
        }
    }
}
