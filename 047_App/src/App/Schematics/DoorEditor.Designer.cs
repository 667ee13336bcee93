using IXLAVO.Util;

namespace App.Schematics
{
    partial class DoorEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorEditor));
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.m_editInsideArea = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editInsideLocation = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editOutsideArea = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editOutsideLocation = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_btnSelectHardware = new DevExpress.XtraEditors.SimpleButton();
            this.m_panelConfigWarning = new DevExpress.XtraEditors.PanelControl();
            this.m_lblConfigWarningDescription = new DevExpress.XtraEditors.LabelControl();
            this.m_lblConfigWarningImage = new DevExpress.XtraEditors.LabelControl();
            this.m_editController = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_propertyGridAdvancedProperties = new SearchablePropertyGrid();
            this.m_editLock = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_editModule = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDoorProgramming = new DoorReaderAssociationControl();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_editID = new DevExpress.XtraEditors.TextEdit();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editDoorType = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editSite = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_cmbAntipassbackDirection = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_chkAntipassbackEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroupGeneral = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutController = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupProgramming = new DevExpress.XtraLayout.LayoutControlGroup();
            this.groupProgramming = new DevExpress.XtraLayout.TabbedControlGroup();
            this.groupTabThirdPartyDoorProgramming = new DevExpress.XtraLayout.LayoutControlGroup();
            this.groupSaltoProgramming = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_layoutAntipassbackEnabled = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutAntipassbackDirection = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupOutside = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemOutsideArea = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemOutsideLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupInside = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemInsideArea = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemInsideLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.groupTabIntegritiDoorProgramming = new DevExpress.XtraLayout.LayoutControlGroup();
            this.groupIntegritiProgramming = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutModule = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutRelay = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDoorReaderProgramming = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDoorType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutEditHardware = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutConfigWarning = new DevExpress.XtraLayout.LayoutControlItem();
            this.groupTabAdvanceProgramming = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editInsideArea.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editInsideLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editOutsideArea.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editOutsideLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelConfigWarning)).BeginInit();
            this.m_panelConfigWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editLock.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editModule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDoorType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmbAntipassbackDirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkAntipassbackEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGeneral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupProgramming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupProgramming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTabThirdPartyDoorProgramming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSaltoProgramming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutAntipassbackEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutAntipassbackDirection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupOutside)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOutsideArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOutsideLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupInside)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemInsideArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemInsideLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTabIntegritiDoorProgramming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupIntegritiProgramming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutModule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDoorReaderProgramming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDoorType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEditHardware)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutConfigWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTabAdvanceProgramming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(IXLAVO.Integriti.DbObjects.Door);
            // 
            // bindingSource2
            // 
            this.bindingSource2.DataSource = typeof(IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.m_editInsideArea);
            this.m_layout.Controls.Add(this.m_editInsideLocation);
            this.m_layout.Controls.Add(this.m_editOutsideArea);
            this.m_layout.Controls.Add(this.m_editOutsideLocation);
            this.m_layout.Controls.Add(this.m_btnSelectHardware);
            this.m_layout.Controls.Add(this.m_panelConfigWarning);
            this.m_layout.Controls.Add(this.m_editController);
            this.m_layout.Controls.Add(this.m_propertyGridAdvancedProperties);
            this.m_layout.Controls.Add(this.m_editLock);
            this.m_layout.Controls.Add(this.m_editModule);
            this.m_layout.Controls.Add(this.m_editDoorProgramming);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_editID);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editDoorType);
            this.m_layout.Controls.Add(this.m_editSite);
            this.m_layout.Controls.Add(this.m_cmbAntipassbackDirection);
            this.m_layout.Controls.Add(this.m_chkAntipassbackEnabled);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Margin = new System.Windows.Forms.Padding(4);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(0, 40, 451, 914);
            this.m_layout.OptionsCustomizationForm.ShowLoadButton = false;
            this.m_layout.OptionsCustomizationForm.ShowSaveButton = false;
            this.m_layout.Root = this.layoutControlGroup1;
            this.m_layout.Size = new System.Drawing.Size(2118, 1098);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // m_editInsideArea
            // 
            this.m_editInsideArea.Location = new System.Drawing.Point(1736, 129);
            this.m_editInsideArea.Name = "m_editInsideArea";
            this.m_editInsideArea.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.m_editInsideArea.Properties.ReadOnly = false;
            this.m_editInsideArea.Size = new System.Drawing.Size(348, 26);
            this.m_editInsideArea.StyleController = this.m_layout;
            this.m_editInsideArea.TabIndex = 49;
            // 
            // m_editInsideLocation
            // 
            this.m_editInsideLocation.Location = new System.Drawing.Point(1736, 99);
            this.m_editInsideLocation.Name = "m_editInsideLocation";
            this.m_editInsideLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.m_editInsideLocation.Properties.ReadOnly = false;
            this.m_editInsideLocation.Size = new System.Drawing.Size(348, 26);
            this.m_editInsideLocation.StyleController = this.m_layout;
            this.m_editInsideLocation.TabIndex = 48;
            // 
            // m_editOutsideArea
            // 
            this.m_editOutsideArea.Location = new System.Drawing.Point(916, 129);
            this.m_editOutsideArea.Name = "m_editOutsideArea";
            this.m_editOutsideArea.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.m_editOutsideArea.Properties.ReadOnly = false;
            this.m_editOutsideArea.Size = new System.Drawing.Size(522, 26);
            this.m_editOutsideArea.StyleController = this.m_layout;
            this.m_editOutsideArea.TabIndex = 47;
            // 
            // m_editOutsideLocation
            // 
            this.m_editOutsideLocation.Location = new System.Drawing.Point(916, 99);
            this.m_editOutsideLocation.Name = "m_editOutsideLocation";
            this.m_editOutsideLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.m_editOutsideLocation.Properties.ReadOnly = false;
            this.m_editOutsideLocation.Size = new System.Drawing.Size(522, 26);
            this.m_editOutsideLocation.StyleController = this.m_layout;
            this.m_editOutsideLocation.TabIndex = 46;
            // 
            // m_btnSelectHardware
            // 
            this.m_btnSelectHardware.Location = new System.Drawing.Point(1526, 91);
            this.m_btnSelectHardware.Margin = new System.Windows.Forms.Padding(4);
            this.m_btnSelectHardware.Name = "btnEditHardware";
            this.m_btnSelectHardware.Size = new System.Drawing.Size(574, 32);
            this.m_btnSelectHardware.StyleController = this.m_layout;
            this.m_btnSelectHardware.TabIndex = 45;
            this.m_btnSelectHardware.Text = TS.Translate("Hardware Options ...");
            this.m_btnSelectHardware.Click += new System.EventHandler(this.m_btnSelectHardware_Click);
            // 
            // m_panelConfigWarning
            // 
            this.m_panelConfigWarning.Controls.Add(this.m_lblConfigWarningDescription);
            this.m_panelConfigWarning.Controls.Add(this.m_lblConfigWarningImage);
            this.m_panelConfigWarning.Location = new System.Drawing.Point(722, 945);
            this.m_panelConfigWarning.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelConfigWarning.Name = "m_panelConfigWarning";
            this.m_panelConfigWarning.Size = new System.Drawing.Size(1378, 135);
            this.m_panelConfigWarning.TabIndex = 23;
            // 
            // m_lblConfigWarningDescription
            // 
            this.m_lblConfigWarningDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblConfigWarningDescription.Appearance.Options.UseTextOptions = true;
            this.m_lblConfigWarningDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.m_lblConfigWarningDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.m_lblConfigWarningDescription.Location = new System.Drawing.Point(126, 7);
            this.m_lblConfigWarningDescription.Margin = new System.Windows.Forms.Padding(4);
            this.m_lblConfigWarningDescription.Name = "lblConfigWarningDescription";
            this.m_lblConfigWarningDescription.Size = new System.Drawing.Size(1192, 115);
            this.m_lblConfigWarningDescription.TabIndex = 1;
            this.m_lblConfigWarningDescription.Text = resources.GetString("lblConfigWarningDescription.Text");
            // 
            // m_lblConfigWarningImage
            // 
            this.m_lblConfigWarningImage.ImageOptions.Image = (System.Drawing.Image)ImageResources.DBEdit_Config_Warning_48x48;
            this.m_lblConfigWarningImage.Location = new System.Drawing.Point(28, 25);
            this.m_lblConfigWarningImage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lblConfigWarningImage.Name = "lblConfigWarningImage";
            this.m_lblConfigWarningImage.Size = new System.Drawing.Size(48, 48);
            this.m_lblConfigWarningImage.TabIndex = 0;
            // 
            // m_editController
            // 
            this.m_editController.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Controller", true));
            this.m_editController.Location = new System.Drawing.Point(15, 89);
            this.m_editController.Margin = new System.Windows.Forms.Padding(4);
            this.m_editController.Name = "m_editController";
            this.m_editController.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editController.Properties.ReadOnly = false;
            this.m_editController.Size = new System.Drawing.Size(437, 26);
            this.m_editController.StyleController = this.m_layout;
            this.m_editController.TabIndex = 21;
            this.m_editController.EditValueChanged += new System.EventHandler(this.m_editController_EditValueChanged);
            // 
            // m_propertyGridAdvancedProperties
            // 
            this.m_propertyGridAdvancedProperties.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.List;
            this.m_propertyGridAdvancedProperties.EnableContextMenu = false;
            this.m_propertyGridAdvancedProperties.Location = new System.Drawing.Point(722, 51);
            this.m_propertyGridAdvancedProperties.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.m_propertyGridAdvancedProperties.MultiSelectEditMode = false;
            this.m_propertyGridAdvancedProperties.Name = "m_propertyGridAdvancedProperties";
            this.m_propertyGridAdvancedProperties.ShowRootCategories = true;
            this.m_propertyGridAdvancedProperties.Size = new System.Drawing.Size(1378, 1029);
            this.m_propertyGridAdvancedProperties.TabIndex = 19;
            // 
            // m_editLock
            // 
            this.m_editLock.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource2, "LockNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.m_editLock.Location = new System.Drawing.Point(900, 91);
            this.m_editLock.Margin = new System.Windows.Forms.Padding(4);
            this.m_editLock.Name = "m_editLock";
            this.m_editLock.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editLock.Size = new System.Drawing.Size(622, 26);
            this.m_editLock.StyleController = this.m_layout;
            this.m_editLock.TabIndex = 17;
            this.m_editLock.EditValueChanged += new System.EventHandler(this.m_editLock_EditValueChanged);
            // 
            // m_editModule
            // 
            this.m_editModule.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource2, "Module", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.m_editModule.Location = new System.Drawing.Point(900, 51);
            this.m_editModule.Margin = new System.Windows.Forms.Padding(4);
            this.m_editModule.Name = "m_editModule";
            this.m_editModule.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editModule.Properties.Appearance.Options.UseFont = true;
            this.m_editModule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editModule.Properties.ReadOnly = false;
            this.m_editModule.Size = new System.Drawing.Size(1200, 36);
            this.m_editModule.StyleController = this.m_layout;
            this.m_editModule.TabIndex = 16;
            this.m_editModule.EditValueChanged += new System.EventHandler(this.m_editModule_EditValueChanged);
            // 
            // m_editDoorProgramming
            // 
            this.m_editDoorProgramming.DoorSource = typeof(IXLAVO.Integriti.DbObjects.Door);
            this.m_editDoorProgramming.Location = new System.Drawing.Point(722, 157);
            this.m_editDoorProgramming.Margin = new System.Windows.Forms.Padding(6);
            this.m_editDoorProgramming.MinimumSize = new System.Drawing.Size(555, 241);
            this.m_editDoorProgramming.Name = "m_editDoorProgramming";
            this.m_editDoorProgramming.Padding = new System.Windows.Forms.Padding(4);
            this.m_editDoorProgramming.ReaderAssociationSource = typeof(IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation);
            this.m_editDoorProgramming.Size = new System.Drawing.Size(1378, 784);
            this.m_editDoorProgramming.TabIndex = 15;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 218);
            this.m_editActor.Margin = new System.Windows.Forms.Padding(4);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(679, 26);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 14;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(374, 270);
            this.m_editDateModified.Margin = new System.Windows.Forms.Padding(4);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(320, 26);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 270);
            this.m_editDateCreated.Margin = new System.Windows.Forms.Padding(4);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(355, 26);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(15, 150);
            this.m_editName.Margin = new System.Windows.Forms.Padding(4);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(679, 42);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            // 
            // m_editID
            // 
            this.m_editID.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Address", true));
            this.m_editID.Location = new System.Drawing.Point(456, 89);
            this.m_editID.Margin = new System.Windows.Forms.Padding(4);
            this.m_editID.Name = "m_editAddress";
            this.m_editID.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editID.Properties.Appearance.Options.UseFont = true;
            this.m_editID.Size = new System.Drawing.Size(238, 30);
            this.m_editID.StyleController = this.m_layout;
            this.m_editID.TabIndex = 10;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(15, 322);
            this.m_editNotes.Margin = new System.Windows.Forms.Padding(4);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(679, 761);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // m_editDoorType
            // 
            this.m_editDoorType.Location = new System.Drawing.Point(900, 127);
            this.m_editDoorType.Margin = new System.Windows.Forms.Padding(4);
            this.m_editDoorType.Name = "m_editDoorType";
            this.m_editDoorType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDoorType.Properties.ReadOnly = false;
            this.m_editDoorType.Size = new System.Drawing.Size(1200, 26);
            this.m_editDoorType.StyleController = this.m_layout;
            this.m_editDoorType.TabIndex = 22;
            this.m_editDoorType.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectDoorTypeButton_Click);
            this.m_editDoorType.EditValueChanged += new System.EventHandler(this.m_editDoorType_EditValueChanged);
            // 
            // m_editSite
            // 
            this.m_editSite.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Site", true));
            this.m_editSite.Location = new System.Drawing.Point(15, 37);
            this.m_editSite.Margin = new System.Windows.Forms.Padding(4);
            this.m_editSite.Name = "SiteIRHyperlinkEdit";
            this.m_editSite.Properties.ReadOnly = true;
            this.m_editSite.Size = new System.Drawing.Size(679, 26);
            this.m_editSite.StyleController = this.m_layout;
            this.m_editSite.TabIndex = 44;
            // 
            // m_cmbAntipassbackDirection
            // 
            this.m_cmbAntipassbackDirection.Location = new System.Drawing.Point(1354, 1050);
            this.m_cmbAntipassbackDirection.Margin = new System.Windows.Forms.Padding(4);
            this.m_cmbAntipassbackDirection.Name = "m_cmbAntipassbackDirection";
            this.m_cmbAntipassbackDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cmbAntipassbackDirection.Size = new System.Drawing.Size(742, 26);
            this.m_cmbAntipassbackDirection.StyleController = this.m_layout;
            this.m_cmbAntipassbackDirection.TabIndex = 6;
            // 
            // m_chkAntipassbackEnabled
            // 
            this.m_chkAntipassbackEnabled.Location = new System.Drawing.Point(904, 1050);
            this.m_chkAntipassbackEnabled.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkAntipassbackEnabled.Name = "m_chkAntipassbackEnabled";
            this.m_chkAntipassbackEnabled.Properties.AutoWidth = true;
            this.m_chkAntipassbackEnabled.Properties.Caption = TS.Translate("");
            this.m_chkAntipassbackEnabled.Size = new System.Drawing.Size(27, 27);
            this.m_chkAntipassbackEnabled.StyleController = this.m_layout;
            this.m_chkAntipassbackEnabled.TabIndex = 8;
            this.m_chkAntipassbackEnabled.CheckedChanged += new System.EventHandler(this.m_chkAntipassbackEnabled_CheckedChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = TS.Translate("Main Layout Group");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutControlGroupGeneral,
            this.layoutControlGroupProgramming});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(2118, 1098);
            this.layoutControlGroup1.Text = TS.Translate("Main Layout Group");
            this.layoutControlGroup1.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(689, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(15, 1078);
            // 
            // layoutControlGroupGeneral
            // 
            this.layoutControlGroupGeneral.CustomizationFormText = TS.Translate("layoutControlGroupGeneral");
            this.layoutControlGroupGeneral.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.layoutAddress,
            this.layoutController,
            this.ItemForSite});
            this.layoutControlGroupGeneral.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupGeneral.Name = "layoutControlGroupGeneral";
            this.layoutControlGroupGeneral.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupGeneral.Size = new System.Drawing.Size(689, 1078);
            this.layoutControlGroupGeneral.TextVisible = false;
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 113);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(683, 68);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutName.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 285);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(683, 787);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutNotes.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 233);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(359, 52);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(359, 233);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(324, 52);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutDateModified.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 181);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(683, 52);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutActor.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutAddress
            // 
            this.layoutAddress.Control = this.m_editID;
            this.layoutAddress.CustomizationFormText = TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(441, 52);
            this.layoutAddress.MinSize = new System.Drawing.Size(127, 61);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(242, 61);
            this.layoutAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutAddress.Text = TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutAddress.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutController
            // 
            this.layoutController.Control = this.m_editController;
            this.layoutController.CustomizationFormText = TS.Translate("Controller");
            this.layoutController.Location = new System.Drawing.Point(0, 52);
            this.layoutController.Name = "layoutController";
            this.layoutController.Size = new System.Drawing.Size(441, 61);
            this.layoutController.Text = TS.Translate("Controller");
            this.layoutController.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutController.TextSize = new System.Drawing.Size(166, 19);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.m_editSite;
            this.ItemForSite.CustomizationFormText = TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(683, 52);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Left;
            this.ItemForSite.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutControlGroupProgramming
            // 
            this.layoutControlGroupProgramming.CustomizationFormText = TS.Translate("layoutControlGroupProgramming");
            this.layoutControlGroupProgramming.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupProgramming});
            this.layoutControlGroupProgramming.Location = new System.Drawing.Point(704, 0);
            this.layoutControlGroupProgramming.Name = "layoutControlGroupProgramming";
            this.layoutControlGroupProgramming.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupProgramming.Size = new System.Drawing.Size(1394, 1078);
            this.layoutControlGroupProgramming.TextVisible = false;
            // 
            // groupProgramming
            // 
            this.groupProgramming.CustomizationFormText = TS.Translate("Programming");
            this.groupProgramming.Location = new System.Drawing.Point(0, 0);
            this.groupProgramming.Name = "groupProgramming";
            this.groupProgramming.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.groupProgramming.SelectedTabPage = this.groupTabThirdPartyDoorProgramming;
            this.groupProgramming.Size = new System.Drawing.Size(1388, 1072);
            this.groupProgramming.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupTabIntegritiDoorProgramming,
            this.groupTabThirdPartyDoorProgramming,
            this.groupTabAdvanceProgramming});
            this.groupProgramming.Text = TS.Translate("Advanced Programming");
            // 
            // groupTabThirdPartyDoorProgramming
            // 
            this.groupTabThirdPartyDoorProgramming.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupSaltoProgramming});
            this.groupTabThirdPartyDoorProgramming.Location = new System.Drawing.Point(0, 0);
            this.groupTabThirdPartyDoorProgramming.Name = "groupTabThirdPartyDoorProgramming";
            this.groupTabThirdPartyDoorProgramming.Size = new System.Drawing.Size(1382, 1033);
            this.groupTabThirdPartyDoorProgramming.Text = TS.Translate("Door Programming");
            // 
            // groupSaltoProgramming
            // 
            this.groupSaltoProgramming.CustomizationFormText = TS.Translate("Root");
            this.groupSaltoProgramming.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.groupSaltoProgramming.GroupBordersVisible = false;
            this.groupSaltoProgramming.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutAntipassbackEnabled,
            this.m_layoutAntipassbackDirection,
            this.layoutGroupOutside,
            this.layoutGroupInside,
            this.splitterItem2});
            this.groupSaltoProgramming.Location = new System.Drawing.Point(0, 0);
            this.groupSaltoProgramming.Name = "groupSaltoProgramming";
            this.groupSaltoProgramming.OptionsItemText.TextToControlDistance = 3;
            this.groupSaltoProgramming.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.groupSaltoProgramming.Size = new System.Drawing.Size(1382, 1033);
            this.groupSaltoProgramming.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.groupSaltoProgramming.Text = TS.Translate("Root");
            this.groupSaltoProgramming.TextVisible = false;
            // 
            // m_layoutAntipassbackEnabled
            // 
            this.m_layoutAntipassbackEnabled.Control = this.m_chkAntipassbackEnabled;
            this.m_layoutAntipassbackEnabled.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_layoutAntipassbackEnabled.CustomizationFormText = TS.Translate("m_layoutAntipassbackEnabled");
            this.m_layoutAntipassbackEnabled.Location = new System.Drawing.Point(0, 995);
            this.m_layoutAntipassbackEnabled.MinSize = new System.Drawing.Size(216, 30);
            this.m_layoutAntipassbackEnabled.Name = "m_layoutAntipassbackEnabled";
            this.m_layoutAntipassbackEnabled.Size = new System.Drawing.Size(450, 30);
            this.m_layoutAntipassbackEnabled.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutAntipassbackEnabled.Text = TS.Translate("Antipassback Enabled");
            this.m_layoutAntipassbackEnabled.TextSize = new System.Drawing.Size(166, 19);
            // 
            // m_layoutAntipassbackDirection
            // 
            this.m_layoutAntipassbackDirection.Control = this.m_cmbAntipassbackDirection;
            this.m_layoutAntipassbackDirection.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_layoutAntipassbackDirection.CustomizationFormText = TS.Translate("Antipassback Direction:");
            this.m_layoutAntipassbackDirection.Location = new System.Drawing.Point(450, 995);
            this.m_layoutAntipassbackDirection.Name = "m_layoutAntipassbackDirection";
            this.m_layoutAntipassbackDirection.Size = new System.Drawing.Size(924, 30);
            this.m_layoutAntipassbackDirection.Text = TS.Translate("Antipassback Direction:");
            this.m_layoutAntipassbackDirection.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutGroupOutside
            // 
            this.layoutGroupOutside.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutItemOutsideArea,
            this.layoutItemOutsideLocation});
            this.layoutGroupOutside.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupOutside.Name = "layoutGroupOutside";
            this.layoutGroupOutside.Size = new System.Drawing.Size(728, 995);
            this.layoutGroupOutside.Text = TS.Translate("Outside");
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 60);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(704, 879);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemOutsideArea
            // 
            this.layoutItemOutsideArea.Control = this.m_editOutsideArea;
            this.layoutItemOutsideArea.Location = new System.Drawing.Point(0, 30);
            this.layoutItemOutsideArea.Name = "layoutItemOutsideArea";
            this.layoutItemOutsideArea.Size = new System.Drawing.Size(704, 30);
            this.layoutItemOutsideArea.Text = TS.Translate("Area");
            this.layoutItemOutsideArea.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutItemOutsideLocation
            // 
            this.layoutItemOutsideLocation.Control = this.m_editOutsideLocation;
            this.layoutItemOutsideLocation.Location = new System.Drawing.Point(0, 0);
            this.layoutItemOutsideLocation.Name = "layoutItemOutsideLocation";
            this.layoutItemOutsideLocation.Size = new System.Drawing.Size(704, 30);
            this.layoutItemOutsideLocation.Text = TS.Translate("Location");
            this.layoutItemOutsideLocation.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutGroupInside
            // 
            this.layoutGroupInside.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem3,
            this.layoutItemInsideArea,
            this.layoutItemInsideLocation,
            this.emptySpaceItem4});
            this.layoutGroupInside.Location = new System.Drawing.Point(743, 0);
            this.layoutGroupInside.Name = "layoutGroupInside";
            this.layoutGroupInside.Size = new System.Drawing.Size(631, 995);
            this.layoutGroupInside.Text = TS.Translate("Inside");
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(77, 60);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(530, 879);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemInsideArea
            // 
            this.layoutItemInsideArea.Control = this.m_editInsideArea;
            this.layoutItemInsideArea.Location = new System.Drawing.Point(77, 30);
            this.layoutItemInsideArea.Name = "layoutItemInsideArea";
            this.layoutItemInsideArea.Size = new System.Drawing.Size(530, 30);
            this.layoutItemInsideArea.Text = TS.Translate("Area");
            this.layoutItemInsideArea.TextSize = new System.Drawing.Size(166, 19);
            // 
            // layoutItemInsideLocation
            // 
            this.layoutItemInsideLocation.Control = this.m_editInsideLocation;
            this.layoutItemInsideLocation.Location = new System.Drawing.Point(77, 0);
            this.layoutItemInsideLocation.Name = "layoutItemInsideLocation";
            this.layoutItemInsideLocation.Size = new System.Drawing.Size(530, 30);
            this.layoutItemInsideLocation.Text = TS.Translate("Location");
            this.layoutItemInsideLocation.TextSize = new System.Drawing.Size(166, 19);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(77, 939);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Location = new System.Drawing.Point(728, 0);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(15, 995);
            // 
            // groupTabIntegritiDoorProgramming
            // 
            this.groupTabIntegritiDoorProgramming.CustomizationFormText = TS.Translate("Door Programming");
            this.groupTabIntegritiDoorProgramming.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupIntegritiProgramming,
            this.layoutConfigWarning});
            this.groupTabIntegritiDoorProgramming.Location = new System.Drawing.Point(0, 0);
            this.groupTabIntegritiDoorProgramming.Name = "groupTabIntegritiDoorProgramming";
            this.groupTabIntegritiDoorProgramming.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.groupTabIntegritiDoorProgramming.Size = new System.Drawing.Size(1382, 1033);
            this.groupTabIntegritiDoorProgramming.Text = TS.Translate("Door Programming");
            // 
            // groupIntegritiProgramming
            // 
            this.groupIntegritiProgramming.CustomizationFormText = TS.Translate("Door Programming");
            this.groupIntegritiProgramming.GroupBordersVisible = false;
            this.groupIntegritiProgramming.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutModule,
            this.layoutRelay,
            this.layoutDoorReaderProgramming,
            this.layoutDoorType,
            this.layoutEditHardware});
            this.groupIntegritiProgramming.Location = new System.Drawing.Point(0, 0);
            this.groupIntegritiProgramming.Name = "groupIntegritiProgramming";
            this.groupIntegritiProgramming.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.groupIntegritiProgramming.Size = new System.Drawing.Size(1382, 894);
            this.groupIntegritiProgramming.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.groupIntegritiProgramming.Text = TS.Translate("Door Programming");
            this.groupIntegritiProgramming.TextVisible = false;
            // 
            // layoutModule
            // 
            this.layoutModule.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutModule.AppearanceItemCaption.Options.UseFont = true;
            this.layoutModule.Control = this.m_editModule;
            this.layoutModule.CustomizationFormText = TS.Translate("Module");
            this.layoutModule.Location = new System.Drawing.Point(0, 0);
            this.layoutModule.Name = "layoutModule";
            this.layoutModule.Size = new System.Drawing.Size(1382, 40);
            this.layoutModule.Text = TS.Translate("Module");
            this.layoutModule.TextSize = new System.Drawing.Size(166, 28);
            // 
            // layoutRelay
            // 
            this.layoutRelay.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutRelay.AppearanceItemCaption.Options.UseFont = true;
            this.layoutRelay.Control = this.m_editLock;
            this.layoutRelay.CustomizationFormText = TS.Translate("Relay");
            this.layoutRelay.Location = new System.Drawing.Point(0, 40);
            this.layoutRelay.Name = "layoutRelay";
            this.layoutRelay.Size = new System.Drawing.Size(804, 36);
            this.layoutRelay.Text = TS.Translate("Relay");
            this.layoutRelay.TextSize = new System.Drawing.Size(166, 28);
            // 
            // layoutDoorReaderProgramming
            // 
            this.layoutDoorReaderProgramming.Control = this.m_editDoorProgramming;
            this.layoutDoorReaderProgramming.CustomizationFormText = TS.Translate("Door Reader Programming");
            this.layoutDoorReaderProgramming.Location = new System.Drawing.Point(0, 106);
            this.layoutDoorReaderProgramming.Name = "layoutDoorReaderProgramming";
            this.layoutDoorReaderProgramming.Size = new System.Drawing.Size(1382, 788);
            this.layoutDoorReaderProgramming.Text = TS.Translate("Door Programming");
            this.layoutDoorReaderProgramming.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutDoorReaderProgramming.TextSize = new System.Drawing.Size(0, 0);
            this.layoutDoorReaderProgramming.TextVisible = false;
            // 
            // layoutDoorType
            // 
            this.layoutDoorType.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutDoorType.AppearanceItemCaption.Options.UseFont = true;
            this.layoutDoorType.Control = this.m_editDoorType;
            this.layoutDoorType.CustomizationFormText = TS.Translate("Door Type");
            this.layoutDoorType.Location = new System.Drawing.Point(0, 76);
            this.layoutDoorType.Name = "layoutDoorType";
            this.layoutDoorType.Size = new System.Drawing.Size(1382, 30);
            this.layoutDoorType.Text = TS.Translate("Door Type");
            this.layoutDoorType.TextSize = new System.Drawing.Size(166, 24);
            // 
            // layoutEditHardware
            // 
            this.layoutEditHardware.Control = this.m_btnSelectHardware;
            this.layoutEditHardware.CustomizationFormText = TS.Translate("layoutEditHardware");
            this.layoutEditHardware.Location = new System.Drawing.Point(804, 40);
            this.layoutEditHardware.Name = "layoutEditHardware";
            this.layoutEditHardware.Size = new System.Drawing.Size(578, 36);
            this.layoutEditHardware.TextSize = new System.Drawing.Size(0, 0);
            this.layoutEditHardware.TextVisible = false;
            // 
            // layoutConfigWarning
            // 
            this.layoutConfigWarning.Control = this.m_panelConfigWarning;
            this.layoutConfigWarning.CustomizationFormText = TS.Translate("Config Warning");
            this.layoutConfigWarning.Location = new System.Drawing.Point(0, 894);
            this.layoutConfigWarning.MaxSize = new System.Drawing.Size(0, 139);
            this.layoutConfigWarning.MinSize = new System.Drawing.Size(156, 139);
            this.layoutConfigWarning.Name = "layoutConfigWarning";
            this.layoutConfigWarning.Size = new System.Drawing.Size(1382, 139);
            this.layoutConfigWarning.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutConfigWarning.Text = TS.Translate("Config Warning");
            this.layoutConfigWarning.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutConfigWarning.TextSize = new System.Drawing.Size(0, 0);
            this.layoutConfigWarning.TextVisible = false;
            this.layoutConfigWarning.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // groupTabAdvanceProgramming
            // 
            this.groupTabAdvanceProgramming.CustomizationFormText = TS.Translate("Advanced");
            this.groupTabAdvanceProgramming.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProperties});
            this.groupTabAdvanceProgramming.Location = new System.Drawing.Point(0, 0);
            this.groupTabAdvanceProgramming.Name = "groupTabAdvanceProgramming";
            this.groupTabAdvanceProgramming.Size = new System.Drawing.Size(1382, 1033);
            this.groupTabAdvanceProgramming.Text = TS.Translate("Advanced");
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.m_propertyGridAdvancedProperties;
            this.layoutProperties.CustomizationFormText = TS.Translate("Door Properties");
            this.layoutProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(1382, 1033);
            this.layoutProperties.Text = TS.Translate("Door Properties");
            this.layoutProperties.TextSize = new System.Drawing.Size(0, 0);
            this.layoutProperties.TextVisible = false;
            // 
            // DoorEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "EditDoor";
            this.Size = new System.Drawing.Size(2118, 1098);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editInsideArea.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editInsideLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editOutsideArea.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editOutsideLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelConfigWarning)).EndInit();
            this.m_panelConfigWarning.ResumeLayout(false);
            this.m_panelConfigWarning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editLock.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editModule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDoorType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmbAntipassbackDirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkAntipassbackEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGeneral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupProgramming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupProgramming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTabThirdPartyDoorProgramming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSaltoProgramming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutAntipassbackEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutAntipassbackDirection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupOutside)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOutsideArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOutsideLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupInside)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemInsideArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemInsideLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTabIntegritiDoorProgramming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupIntegritiProgramming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutModule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDoorReaderProgramming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDoorType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEditHardware)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutConfigWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTabAdvanceProgramming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private DevExpress.XtraEditors.TextEdit m_editID;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlItem layoutAddress;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private SearchablePropertyGrid m_propertyGridAdvancedProperties;
        private DevExpress.XtraLayout.LayoutControlItem layoutController;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupGeneral;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editController;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_editLock;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editModule;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupProgramming;
        private DevExpress.XtraLayout.LayoutControlItem layoutProperties;
        private DoorReaderAssociationControl m_editDoorProgramming;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraLayout.LayoutControlItem layoutDoorReaderProgramming;
        private System.Windows.Forms.BindingSource bindingSource2;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cmbAntipassbackDirection;
        private DevExpress.XtraEditors.CheckEdit m_chkAntipassbackEnabled;
        private DevExpress.XtraLayout.LayoutControlGroup groupSaltoProgramming;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutAntipassbackEnabled;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutAntipassbackDirection;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupInside;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupOutside;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editSite;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private DevExpress.XtraEditors.SimpleButton m_btnSelectHardware;
        private DevExpress.XtraLayout.LayoutControlItem layoutEditHardware;
        private DevExpress.XtraEditors.PanelControl m_panelConfigWarning;
        private DevExpress.XtraEditors.LabelControl m_lblConfigWarningDescription;
        private DevExpress.XtraEditors.LabelControl m_lblConfigWarningImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutConfigWarning;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editDoorType;
        private DevExpress.XtraLayout.TabbedControlGroup groupProgramming;
        private DevExpress.XtraLayout.LayoutControlGroup groupTabIntegritiDoorProgramming;
        private DevExpress.XtraLayout.LayoutControlGroup groupIntegritiProgramming;
        private DevExpress.XtraLayout.LayoutControlItem layoutModule;
        private DevExpress.XtraLayout.LayoutControlItem layoutRelay;
        private DevExpress.XtraLayout.LayoutControlItem layoutDoorType;
        private DevExpress.XtraLayout.LayoutControlGroup groupTabThirdPartyDoorProgramming;
        private DevExpress.XtraLayout.LayoutControlGroup groupTabAdvanceProgramming;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemOutsideArea;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemOutsideLocation;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemInsideArea;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemInsideLocation;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editInsideArea;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editInsideLocation;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editOutsideArea;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editOutsideLocation;
    }
}
