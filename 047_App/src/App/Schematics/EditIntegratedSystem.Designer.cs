namespace App.Schematics
{
    partial class EditIntegratedSystem
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.m_bindingSrc = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.cboIntegrationServer = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.btnRefreshChildren = new DevExpress.XtraEditors.SimpleButton();
            this.cboPersistedConnectionRunMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.btnRefreshDevice = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.pageDeviceAttributes = new DevExpress.XtraTab.XtraTabPage();
            this.pnlCustomAttributesEditor = new DevExpress.XtraEditors.PanelControl();
            this.pageDeviceProperties = new DevExpress.XtraTab.XtraTabPage();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.pageChildDevices = new DevExpress.XtraTab.XtraTabPage();
            this.m_camerasEdit = new DbObjectViewControl();
            this.m_tabEntityImport = new DevExpress.XtraTab.XtraTabPage();
            this.m_ctlEntityImportSettings = new EntityImportSettingsEditor();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.NotesMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.btnEditName = new DevExpress.XtraEditors.ButtonEdit();
            this.m_layoutMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_layoutDevice = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupRefresh = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemRefreshChildDevices = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRefreshDevice = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutGroupPersistedConnection = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ItemForRunMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblEditOnPool = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblChildDevices = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblIFP = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblLicenseWarning = new DevExpress.XtraLayout.SimpleLabelItem();
            ((System.ComponentModel.ISupportInitialize)(this.generationFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transitionFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.anyTransitionFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSrc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboIntegrationServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboPersistedConnectionRunMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.pageDeviceAttributes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCustomAttributesEditor)).BeginInit();
            this.pageDeviceProperties.SuspendLayout();
            this.pageChildDevices.SuspendLayout();
            this.m_tabEntityImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NotesMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRefreshChildDevices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRefreshDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPersistedConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForRunMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblEditOnPool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblChildDevices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblIFP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLicenseWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSrc
            // 
            this.m_bindingSrc.DataSource = typeof(IXLAVO.Integriti.DbObjects.Integrations.IntegratedSystem);
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomization = false;
            this.m_layout.Controls.Add(this.cboIntegrationServer);
            this.m_layout.Controls.Add(this.btnRefreshChildren);
            this.m_layout.Controls.Add(this.cboPersistedConnectionRunMode);
            this.m_layout.Controls.Add(this.btnRefreshDevice);
            this.m_layout.Controls.Add(this.panelControl1);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Controls.Add(this.NotesMemoEdit);
            this.m_layout.Controls.Add(this.btnEditName);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2553, 435, 356, 350);
            this.m_layout.Root = this.m_layoutMain;
            this.m_layout.Size = new System.Drawing.Size(1219, 669);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = "irDataLayoutControl1";
            // 
            // cboIntegrationServer
            // 
            this.cboIntegrationServer.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSrc, "AssociatedServer", true));
            this.cboIntegrationServer.Location = new System.Drawing.Point(1443, 286);
            this.cboIntegrationServer.Name = "cboIntegrationServer";
            this.cboIntegrationServer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboIntegrationServer.Size = new System.Drawing.Size(50, 20);
            this.cboIntegrationServer.StyleController = this.m_layout;
            this.cboIntegrationServer.TabIndex = 28;
            // 
            // btnRefreshChildren
            // 
            this.btnRefreshChildren.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnRefreshChildren.ImageOptions.Image = global::App.Schematics.ImageResources.DBEdit_Child_Devices_16x16;
            this.btnRefreshChildren.Location = new System.Drawing.Point(767, 148);
            this.btnRefreshChildren.Name = "btnRefreshChildren";
            this.btnRefreshChildren.Size = new System.Drawing.Size(513, 58);
            this.btnRefreshChildren.StyleController = this.m_layout;
            this.btnRefreshChildren.TabIndex = 1;
            this.btnRefreshChildren.Text = "Refresh Child Devices";
            this.btnRefreshChildren.Click += new System.EventHandler(this.OnRefreshClicked);
            // 
            // cboPersistedConnectionRunMode
            // 
            this.cboPersistedConnectionRunMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSrc, "PersistedConnectionRunMode", true));
            this.cboPersistedConnectionRunMode.Location = new System.Drawing.Point(790, 286);
            this.cboPersistedConnectionRunMode.Name = "cboPersistedConnectionRunMode";
            this.cboPersistedConnectionRunMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboPersistedConnectionRunMode.Size = new System.Drawing.Size(50, 20);
            this.cboPersistedConnectionRunMode.StyleController = this.m_layout;
            this.cboPersistedConnectionRunMode.TabIndex = 27;
            this.cboPersistedConnectionRunMode.SelectedIndexChanged += new System.EventHandler(this.OnRunModeChanged);
            // 
            // btnRefreshDevice
            // 
            this.btnRefreshDevice.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnRefreshDevice.ImageOptions.Image = global::App.Schematics.ImageResources.DBEdit_Refresh_16x16;
            this.btnRefreshDevice.Location = new System.Drawing.Point(403, 148);
            this.btnRefreshDevice.Name = "btnRefreshDevice";
            this.btnRefreshDevice.Size = new System.Drawing.Size(360, 58);
            this.btnRefreshDevice.StyleController = this.m_layout;
            this.btnRefreshDevice.TabIndex = 0;
            this.btnRefreshDevice.Text = "Refresh Device";
            this.btnRefreshDevice.Click += new System.EventHandler(this.OnRefreshDeviceClicked);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.xtraTabControl1);
            this.panelControl1.Location = new System.Drawing.Point(188, 313);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1308, 324);
            this.panelControl1.TabIndex = 32;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(2, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.pageDeviceAttributes;
            this.xtraTabControl1.Size = new System.Drawing.Size(1304, 320);
            this.xtraTabControl1.TabIndex = 33;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageDeviceAttributes,
            this.pageDeviceProperties,
            this.pageChildDevices,
            this.m_tabEntityImport});
            // 
            // pageDeviceAttributes
            // 
            this.pageDeviceAttributes.Controls.Add(this.pnlCustomAttributesEditor);
            this.pageDeviceAttributes.Name = "pageDeviceAttributes";
            this.pageDeviceAttributes.Size = new System.Drawing.Size(1302, 295);
            this.pageDeviceAttributes.Text = "Device Attributes";
            // 
            // pnlCustomAttributesEditor
            // 
            this.pnlCustomAttributesEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCustomAttributesEditor.Location = new System.Drawing.Point(0, 0);
            this.pnlCustomAttributesEditor.Name = "pnlCustomAttributesEditor";
            this.pnlCustomAttributesEditor.Size = new System.Drawing.Size(1302, 295);
            this.pnlCustomAttributesEditor.TabIndex = 27;
            // 
            // pageDeviceProperties
            // 
            this.pageDeviceProperties.Controls.Add(this.m_propertyGrid);
            this.pageDeviceProperties.Name = "pageDeviceProperties";
            this.pageDeviceProperties.Size = new System.Drawing.Size(1302, 295);
            this.pageDeviceProperties.Text = "Device Properties";
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.AllProperties;
            this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_propertyGrid.Margin = new System.Windows.Forms.Padding(4);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(1302, 295);
            this.m_propertyGrid.TabIndex = 0;
            this.m_propertyGrid.RowVisible += new System.EventHandler<IXLAVO.UI.RowVisibleEventArgs>(this.OnRowVisible);
            this.m_propertyGrid.CustomRepositoryEditor += new System.EventHandler<IXLAVO.UI.CustomRepositoryEditorEventArgs>(this.OnCustomRepositoryEditorEventArgs);
            // 
            // pageChildDevices
            // 
            this.pageChildDevices.Controls.Add(this.m_camerasEdit);
            this.pageChildDevices.Name = "pageChildDevices";
            this.pageChildDevices.Size = new System.Drawing.Size(1302, 295);
            this.pageChildDevices.Text = "Child Devices";
            // 
            // m_camerasEdit
            // 
            this.m_camerasEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_camerasEdit.Location = new System.Drawing.Point(0, 0);
            this.m_camerasEdit.Margin = new System.Windows.Forms.Padding(4);
            this.m_camerasEdit.Name = "m_camerasEdit";
            this.m_camerasEdit.Size = new System.Drawing.Size(1302, 295);
            this.m_camerasEdit.TabIndex = 21;
            // 
            // m_tabEntityImport
            // 
            this.m_tabEntityImport.Controls.Add(this.m_ctlEntityImportSettings);
            this.m_tabEntityImport.Name = "m_tabEntityImport";
            this.m_tabEntityImport.Size = new System.Drawing.Size(1302, 295);
            this.m_tabEntityImport.Text = "Entity Import";
            // 
            // m_ctlEntityImportSettings
            // 
            this.m_ctlEntityImportSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ctlEntityImportSettings.Location = new System.Drawing.Point(0, 0);
            this.m_ctlEntityImportSettings.Name = "m_ctlEntityImportSettings";
            this.m_ctlEntityImportSettings.Size = new System.Drawing.Size(1302, 295);
            this.m_ctlEntityImportSettings.TabIndex = 0;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSrc, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(-1010, 121);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(1178, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 25;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSrc, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(-419, 161);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(587, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 24;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSrc, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(-1010, 161);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(587, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 23;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSrc, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(-1010, 31);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(1178, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 22;
            // 
            // NotesMemoEdit
            // 
            this.NotesMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSrc, "Notes", true));
            this.NotesMemoEdit.Location = new System.Drawing.Point(-1010, 201);
            this.NotesMemoEdit.Name = "NotesMemoEdit";
            this.NotesMemoEdit.Size = new System.Drawing.Size(1178, 436);
            this.NotesMemoEdit.StyleController = this.m_layout;
            this.NotesMemoEdit.TabIndex = 14;
            // 
            // btnEditName
            // 
            this.btnEditName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSrc, "Name", true));
            this.btnEditName.Location = new System.Drawing.Point(-1010, 71);
            this.btnEditName.Name = "btnEditName";
            this.btnEditName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditName.Properties.Appearance.Options.UseFont = true;
            this.btnEditName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Revert to Name From External System", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.btnEditName.Size = new System.Drawing.Size(1178, 30);
            this.btnEditName.StyleController = this.m_layout;
            this.btnEditName.TabIndex = 13;
            this.btnEditName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnBtnEditName_ButtonClick);
            // 
            // m_layoutMain
            // 
            this.m_layoutMain.CustomizationFormText = "layoutControlGroup1";
            this.m_layoutMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.m_layoutMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutDevice,
            this.layoutControlGroup4});
            this.m_layoutMain.Name = "Root";
            this.m_layoutMain.Size = new System.Drawing.Size(2536, 652);
            this.m_layoutMain.TextVisible = false;
            // 
            // m_layoutDevice
            // 
            this.m_layoutDevice.CustomizationFormText = "layoutControlGroup3";
            this.m_layoutDevice.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutName,
            this.m_layoutNotes,
            this.m_layoutSite,
            this.layoutActor,
            this.layoutDateModified,
            this.layoutDateCreated,
            this.splitterItem1});
            this.m_layoutDevice.Location = new System.Drawing.Point(0, 0);
            this.m_layoutDevice.Name = "layoutControlGroup3";
            this.m_layoutDevice.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.m_layoutDevice.Size = new System.Drawing.Size(1198, 632);
            this.m_layoutDevice.TextVisible = false;
            // 
            // m_layoutName
            // 
            this.m_layoutName.Control = this.btnEditName;
            this.m_layoutName.CustomizationFormText = "Name";
            this.m_layoutName.Location = new System.Drawing.Point(0, 40);
            this.m_layoutName.Name = "ItemForName";
            this.m_layoutName.Size = new System.Drawing.Size(1182, 50);
            this.m_layoutName.Text = "Name";
            this.m_layoutName.TextLocation = DevExpress.Utils.Locations.Left;
            this.m_layoutName.TextSize = new System.Drawing.Size(587, 13);
            // 
            // m_layoutNotes
            // 
            this.m_layoutNotes.Control = this.NotesMemoEdit;
            this.m_layoutNotes.CustomizationFormText = "Notes";
            this.m_layoutNotes.Location = new System.Drawing.Point(0, 170);
            this.m_layoutNotes.Name = "ItemForNotes";
            this.m_layoutNotes.Size = new System.Drawing.Size(1182, 456);
            this.m_layoutNotes.Text = "Notes";
            this.m_layoutNotes.TextLocation = DevExpress.Utils.Locations.Left;
            this.m_layoutNotes.TextSize = new System.Drawing.Size(587, 13);
            // 
            // m_layoutSite
            // 
            this.m_layoutSite.Control = this.SiteIRHyperlinkEdit;
            this.m_layoutSite.CustomizationFormText = "Site";
            this.m_layoutSite.Location = new System.Drawing.Point(0, 0);
            this.m_layoutSite.Name = "ItemForSite";
            this.m_layoutSite.Size = new System.Drawing.Size(1182, 40);
            this.m_layoutSite.Text = "Site";
            this.m_layoutSite.TextLocation = DevExpress.Utils.Locations.Left;
            this.m_layoutSite.TextSize = new System.Drawing.Size(587, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = "Last Changed By";
            this.layoutActor.Location = new System.Drawing.Point(0, 90);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(1182, 40);
            this.layoutActor.Text = "Last Changed By";
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutActor.TextSize = new System.Drawing.Size(587, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = "Modified";
            this.layoutDateModified.Location = new System.Drawing.Point(591, 130);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(591, 40);
            this.layoutDateModified.Text = "Modified";
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutDateModified.TextSize = new System.Drawing.Size(587, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = "Created";
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 130);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(591, 40);
            this.layoutDateCreated.Text = "Created";
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(587, 13);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(1182, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 626);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.CustomizationFormText = "layoutControlGroup4";
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutGroupRefresh,
            this.layoutGroupPersistedConnection,
            this.lblEditOnPool,
            this.lblChildDevices,
            this.lblIFP,
            this.lblLicenseWarning});
            this.layoutControlGroup4.Location = new System.Drawing.Point(1198, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup4.Size = new System.Drawing.Size(1318, 632);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.panelControl1;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 298);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(1312, 328);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutGroupRefresh
            // 
            this.layoutGroupRefresh.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemRefreshChildDevices,
            this.layoutItemRefreshDevice,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3});
            this.layoutGroupRefresh.Location = new System.Drawing.Point(0, 130);
            this.layoutGroupRefresh.Name = "layoutGroupRefresh";
            this.layoutGroupRefresh.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupRefresh.Size = new System.Drawing.Size(1312, 78);
            this.layoutGroupRefresh.TextVisible = false;
            // 
            // layoutItemRefreshChildDevices
            // 
            this.layoutItemRefreshChildDevices.Control = this.btnRefreshChildren;
            this.layoutItemRefreshChildDevices.Location = new System.Drawing.Point(576, 0);
            this.layoutItemRefreshChildDevices.MinSize = new System.Drawing.Size(131, 25);
            this.layoutItemRefreshChildDevices.Name = "layoutItemRefreshChildDevices";
            this.layoutItemRefreshChildDevices.Size = new System.Drawing.Size(517, 62);
            this.layoutItemRefreshChildDevices.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemRefreshChildDevices.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRefreshChildDevices.TextVisible = false;
            // 
            // layoutItemRefreshDevice
            // 
            this.layoutItemRefreshDevice.Control = this.btnRefreshDevice;
            this.layoutItemRefreshDevice.Location = new System.Drawing.Point(212, 0);
            this.layoutItemRefreshDevice.MinSize = new System.Drawing.Size(99, 25);
            this.layoutItemRefreshDevice.Name = "layoutItemRefreshDevice";
            this.layoutItemRefreshDevice.Size = new System.Drawing.Size(364, 62);
            this.layoutItemRefreshDevice.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemRefreshDevice.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRefreshDevice.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(212, 62);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(212, 62);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(212, 62);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(1093, 0);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(213, 62);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(213, 62);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(213, 62);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 62);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(1306, 10);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutGroupPersistedConnection
            // 
            this.layoutGroupPersistedConnection.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ItemForRunMode,
            this.ItemForServer});
            this.layoutGroupPersistedConnection.Location = new System.Drawing.Point(0, 268);
            this.layoutGroupPersistedConnection.Name = "layoutGroupPersistedConnection";
            this.layoutGroupPersistedConnection.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupPersistedConnection.Size = new System.Drawing.Size(1312, 30);
            this.layoutGroupPersistedConnection.TextVisible = false;
            // 
            // ItemForRunMode
            // 
            this.ItemForRunMode.Control = this.cboPersistedConnectionRunMode;
            this.ItemForRunMode.Location = new System.Drawing.Point(0, 0);
            this.ItemForRunMode.Name = "ItemForRunMode";
            this.ItemForRunMode.Size = new System.Drawing.Size(653, 24);
            this.ItemForRunMode.Text = "Persisted Connection Run Mode";
            this.ItemForRunMode.TextSize = new System.Drawing.Size(587, 13);
            // 
            // ItemForServer
            // 
            this.ItemForServer.Control = this.cboIntegrationServer;
            this.ItemForServer.Location = new System.Drawing.Point(653, 0);
            this.ItemForServer.Name = "ItemForServer";
            this.ItemForServer.Size = new System.Drawing.Size(653, 24);
            this.ItemForServer.Text = "Server Instance";
            this.ItemForServer.TextSize = new System.Drawing.Size(587, 13);
            // 
            // lblEditOnPool
            // 
            this.lblEditOnPool.AllowHotTrack = false;
            this.lblEditOnPool.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblEditOnPool.AppearanceItemCaption.Options.UseFont = true;
            this.lblEditOnPool.Location = new System.Drawing.Point(0, 66);
            this.lblEditOnPool.MinSize = new System.Drawing.Size(456, 30);
            this.lblEditOnPool.Name = "lblEditOnPool";
            this.lblEditOnPool.Size = new System.Drawing.Size(1312, 64);
            this.lblEditOnPool.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblEditOnPool.Text = "This Integration requires connection details to be directly configured from the i" +
    "ndividual Integrated Device.";
            this.lblEditOnPool.TextSize = new System.Drawing.Size(587, 14);
            // 
            // lblChildDevices
            // 
            this.lblChildDevices.AllowHotTrack = false;
            this.lblChildDevices.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblChildDevices.AppearanceItemCaption.Options.UseFont = true;
            this.lblChildDevices.Location = new System.Drawing.Point(0, 208);
            this.lblChildDevices.MinSize = new System.Drawing.Size(456, 30);
            this.lblChildDevices.Name = "lblChildDevices";
            this.lblChildDevices.Size = new System.Drawing.Size(1312, 30);
            this.lblChildDevices.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblChildDevices.Text = "This can be accessed by the Integrated Devices children tab.";
            this.lblChildDevices.TextSize = new System.Drawing.Size(587, 14);
            // 
            // lblIFP
            // 
            this.lblIFP.AllowHotTrack = false;
            this.lblIFP.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblIFP.AppearanceItemCaption.Options.UseFont = true;
            this.lblIFP.Location = new System.Drawing.Point(0, 238);
            this.lblIFP.MinSize = new System.Drawing.Size(456, 30);
            this.lblIFP.Name = "lblIFP";
            this.lblIFP.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lblIFP.OptionsPrint.AppearanceItem.Options.UseFont = true;
            this.lblIFP.Size = new System.Drawing.Size(1312, 30);
            this.lblIFP.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblIFP.Text = "Integrated System can configure Integrated Device properties when using the \'Inhe" +
    "rit From Parent\' value.";
            this.lblIFP.TextSize = new System.Drawing.Size(587, 14);
            // 
            // lblLicenseWarning
            // 
            this.lblLicenseWarning.AllowHotTrack = false;
            this.lblLicenseWarning.AppearanceItemCaption.ForeColor = System.Drawing.Color.Red;
            this.lblLicenseWarning.AppearanceItemCaption.Options.UseForeColor = true;
            this.lblLicenseWarning.Location = new System.Drawing.Point(0, 0);
            this.lblLicenseWarning.MinSize = new System.Drawing.Size(591, 55);
            this.lblLicenseWarning.Name = "lblLicenseWarning";
            this.lblLicenseWarning.Size = new System.Drawing.Size(1312, 66);
            this.lblLicenseWarning.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblLicenseWarning.Text = "This integration is missing the required licenses.";
            this.lblLicenseWarning.TextSize = new System.Drawing.Size(587, 13);
            this.lblLicenseWarning.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // EditIntegratedSystem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditIntegratedSystem";
            this.Size = new System.Drawing.Size(1219, 669);
            ((System.ComponentModel.ISupportInitialize)(this.generationFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transitionFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.anyTransitionFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSrc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboIntegrationServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboPersistedConnectionRunMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.pageDeviceAttributes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlCustomAttributesEditor)).EndInit();
            this.pageDeviceProperties.ResumeLayout(false);
            this.pageChildDevices.ResumeLayout(false);
            this.m_tabEntityImport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NotesMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutDevice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRefreshChildDevices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRefreshDevice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPersistedConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForRunMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblEditOnPool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblChildDevices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblIFP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLicenseWarning)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraLayout.LayoutControlGroup m_layoutMain;
        private DevExpress.XtraLayout.LayoutControlGroup m_layoutDevice;
        private System.Windows.Forms.BindingSource m_bindingSrc;
        private DevExpress.XtraEditors.MemoEdit NotesMemoEdit;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutName;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutSite;
        private DevExpress.XtraEditors.SimpleButton btnRefreshChildren;
        private DevExpress.XtraEditors.SimpleButton btnRefreshDevice;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRefreshChildDevices;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRefreshDevice;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupRefresh;
        private DevExpress.XtraLayout.LayoutControlItem ItemForRunMode;
        private DevExpress.XtraLayout.LayoutControlItem ItemForServer;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupPersistedConnection;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage pageDeviceAttributes;
        private DevExpress.XtraEditors.PanelControl pnlCustomAttributesEditor;
        private DevExpress.XtraTab.XtraTabPage pageDeviceProperties;
        private DevExpress.XtraTab.XtraTabPage pageChildDevices;
        private DbObjectViewControl m_camerasEdit;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboIntegrationServer;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboPersistedConnectionRunMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.SimpleLabelItem lblEditOnPool;
        private DevExpress.XtraLayout.SimpleLabelItem lblChildDevices;
        private DevExpress.XtraLayout.SimpleLabelItem lblIFP;
        private DevExpress.XtraLayout.SimpleLabelItem lblLicenseWarning;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraEditors.ButtonEdit btnEditName;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraTab.XtraTabPage m_tabEntityImport;
        private EntityImportSettingsEditor m_ctlEntityImportSettings;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    }
}
