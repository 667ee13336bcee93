/*
 * Edits an integration module in a WinForms control: a layout of bound editors (site, name, audit
 * fields, notes) beside a tab control holding a custom attributes panel and a searchable property
 * grid. The constructor builds the controls, ties layout, grid and binding source together in a
 * LayoutBinder, and fills the run-mode combo. LoadPlugin, after the base work, applies
 * highlighting and points both the binding source and the grid at the device. OnDeviceChanged then
 * shows or hides the persisted-connection panel, the refresh group and the connection tab. Layout
 * save, restore and customization calls go straight to the layout control.
 */
namespace App.Schematics
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraVerticalGrid.Rows;
    using IXLAVO.Integriti.Client.UI;
    using IXLAVO.Integriti.Client.UI.Editing;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Integrations;
    using IXLAVO.Util;
    using IXLAVO.UI;
    using DevExpress.XtraEditors.Controls;

    /// <summary>
    /// Edit Integration Module user control
    /// </summary>
    public class IntegrationModuleEditor : IntegrationDeviceEditor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IntegrationModuleEditor()
        {
            // Must run first: the binder, the event hookup and the combo filling below all use
            // controls that only exist after this call.
            InitializeComponent();

            editorContext = new LayoutBinder(m_layout, m_propertyGrid, bindingSource);
            // Customization requests raised by the layout are routed to OnCustomizationRequested.
            m_layout.ShowCustomization += OnCustomizationRequested;

            // The run-mode items carry enum values, which the EditValue binding and
            // m_cboConnection_SelectedIndexChanged both depend on.
            ActionHelpers.PopulateEnumItems(m_cboPersistedConnectionRunMode, typeof(PersistedConnectionRunMode));
        }

        /// <summary>
        /// Gets the specific IntegrationModule for this EditIntegrationModule
        /// </summary>
        public IntegrationModule Module
        {
            // Null when device is null or is not an IntegrationModule, so callers test it before
            // use.
            get { return device as IntegrationModule; }
        }

        /// <summary>
        /// Update the controls on this form with data from DataSource
        /// </summary>
        public override void OnInitialized()
        {
            // Passing false re-reads the values without rebuilding binding metadata, so every
            // bound editor shows the device's current state.
            bindingSource.ResetBindings(false);
        }

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        /// <summary>
        /// DisplayEntity
        /// </summary>
        protected override void LoadPlugin()
        {
            base.LoadPlugin();

            // The same highlighting goes to every layout control and to the grid, so both halves
            // of the editor mark fields alike; with none set, both are left as they are.
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
                m_propertyGrid.HighLighting = HighLighting;
            }

            if (device == null) return;
            MakeReadOnlyControls();

            // The first button is the glyph that reverts to the external name; it is shown only
            // when the device has a non-empty NameFromExternalSystem, the same test
            // btnEdit_ButtonClick makes.
            m_btnEditName.Properties.Buttons.First().Visible = !string.IsNullOrEmpty(device.NameFromExternalSystem);

            // The layout editors and the property grid both read from the same device object;
            // UpdateData makes the grid pick up its values.
            bindingSource.DataSource = device;
            m_propertyGrid.SelectedObject = device;
            m_propertyGrid.UpdateData();

            var connectionConfigRow = m_propertyGrid.GetRowByFieldName(nameof(IntegrationModule.ConnectionConfiguration));
            // The row is expanded only when the device has a configuration and the grid has that
            // row; if either is null it stays collapsed.
            if (device.ConnectionConfiguration != null && connectionConfigRow != null)
            {
                connectionConfigRow.Expanded = true;
            }
        }

        /// <summary>
        /// Update the combobox of of Integration Servers
        /// </summary>
        protected override void OnServersLoaded(System.Collections.Generic.IEnumerable<ServerInstance> servers)
        {
            // Cleared first so that a repeated load replaces the list instead of appending
            // duplicates.
            m_cboIntegrationServer.Properties.Items.Clear();

            foreach (var serverInstance in servers)
            {
                // A 32-bit server with host H and first address A gives "H:A (32-bit)". With no
                // addresses the part after the colon is empty. Every type other than CCTVServer32
                // is labelled 64-bit.
                var description = string.Format("{0}:{1} ({2}-bit)", serverInstance.HostName, serverInstance.IPAddresses?.FirstOrDefault()?.IPAddress, serverInstance.ServerType == ServerType.CCTVServer32 ? "32" : "64");

                // The ServerInstance itself is the item value, so the combo's EditValue, bound to
                // AssociatedServer, holds the instance and not the text.
                m_cboIntegrationServer.Properties.Items.Add(new ImageComboBoxItem(description, serverInstance));
            }
        }

        /// <summary>
        /// Show or Hide any controls that arent applicable to this integration
        /// </summary>
        protected override void OnDeviceChanged()
        {
            // Skips all visibility work when no module is loaded.
            if(Module == null) return;

            bool supportsPersistentConnections = CanHavePersistedConnection();
            m_pnlPersistedConnection.Visible = supportsPersistentConnections;

            if(!supportsPersistentConnections)
            {
                // A module that cannot hold a persisted connection is forced back to Disabled, so
                // a stale run mode from another integration type is never kept on it.
                Module.PersistedConnectionRunMode = PersistedConnectionRunMode.Disabled;
            }

            // The refresh button group is shown only when CanRefreshDevice allows it.
            layoutGroupRefresh.Visibility = CanRefreshDevice() ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            UpdateWizardVisibility();
        }

        private void MakeReadOnlyControls()
        {
            // With no license requirements the warning keeps its designer state, which is hidden.
            if (licenseRequirements == null) return;

            // BuildLicenseMessage returns the item that is stored back in the field, so the
            // visibility below is set on the returned item.
            layoutLblLicenseWarning = BuildLicenseMessage(layoutLblLicenseWarning);
            layoutLblLicenseWarning.Visibility = IsLicensed() ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        private void UpdateWizardVisibility()
        {
            // Reached only from OnDeviceChanged after the Module null check, so device is non-null
            // here. The tab appears only when the device has no configuration yet and a connection
            // configuration or attribute editor exists; when hidden, the selected tab is left
            // unchanged.
            bool showPageConnection = device.ConnectionConfiguration == null && (connectionConfiguration != null || attributeEditor != null);
            xtraTabPage1.PageVisible = showPageConnection;
            if (showPageConnection)
            {
                m_xtraTabControl.SelectedTabPage = xtraTabPage1;
            }
        }

        /// <summary>
        /// Add the custom attributes editor to its panel
        /// </summary>
        protected override void OnAttributeEditorCreated(Control editor)
        {
            // The attribute editor sits on the Device Attributes tab that UpdateWizardVisibility
            // shows or hides.
            m_pnlCustomAttributesEditor.Controls.Add(editor);
        }

        private void btnRefreshDevice_Click(object sender, EventArgs e)
        {
            RefreshDevice();
        }

        private void m_propertyGrid_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            // Only four fields get editors here; any other field is passed to
            // OnCustomRepositoryEditor and returns before Handled is set.
            switch (e.RowProperties.FieldName)
            {
                case nameof(IntegratedDevice.AssociatedServer):
                    // Reuses the server combo's properties, so the grid offers the same list that
                    // OnServersLoaded filled.
                    e.RepositoryItem = m_cboIntegrationServer.Properties;
                    break;
                case nameof(IntegratedDevice.GenerateReviewTransitions):
                    e.RepositoryItem = generationFilter;
                    break;
                case nameof(IntegratedDevice.AutoInputTriggers):
                    e.RepositoryItem = transitionFilter;
                    break;
                case nameof(IntegratedDevice.AutoInputRestores):
                    e.RepositoryItem = anyTransitionFilter;
                    break;
                default:
                    OnCustomRepositoryEditor(e);
                    return;
            }

            // Set only for the four fields handled above.
            e.Handled = true;
        }

        /// <summary>
        /// Return the descriptor for the given row (or null)
        /// </summary>
        protected override PropertyDescriptor GetRowProperty(BaseRow row)
        {
            return m_propertyGrid.GetPropertyDescriptor(row);
        }

        private void m_ctlPropertyGrid_RowVisible(object sender, IXLAVO.UI.RowVisibleEventArgs e)
        {
            // Null means no decision, so the grid keeps its own row visibility; true or false
            // overrides it.
            bool? bVisible = IsPropertyEnabled(e.Property);

            if (bVisible.HasValue)
            {
                e.Visible = bVisible.Value;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Show the server instance selector according to the selected persisted connection run mode
        /// </summary>
        private void m_cboConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The server selector is visible in normal use only when the run mode is Disabled; for
            // any other mode it appears only in layout customization.
            ServerLayoutItem.Visibility = (PersistedConnectionRunMode)((DevExpress.XtraEditors.Controls.ImageComboBoxItem)m_cboPersistedConnectionRunMode.SelectedItem).Value == PersistedConnectionRunMode.Disabled ?
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
        }

        private void btnEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the glyph button reverts the name, and only when an external name exists.
            if (e.Button.Kind == ButtonPredefines.Glyph && !string.IsNullOrEmpty(Module.NameFromExternalSystem))
            {
                Module.Name = Module.NameFromExternalSystem;
                // The name was set on the object directly, so the bindings are reset to show it in
                // the editor.
                bindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Active IRDataLayoutControl
        /// </summary>
        public override DevExpress.XtraLayout.LayoutControl LayoutControl
        {
            get
            {
                return m_layout;
            }
        }

        /// <summary>
        /// Restore the default layout
        /// </summary>
        public override void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        /// <summary>
        /// Save the layout
        /// </summary>
        public override string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        /// <summary>
        /// Restore the previously saved a layout
        /// </summary>
        public override void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
            // Rows are refreshed after a restore so the grid matches the restored layout.
            m_propertyGrid.RefreshRows();
        }

        /// <summary>
        /// Enable/Disable/Show/Hide layout editing
        /// </summary>
        public override void SetCustomizationAllowed(bool allowed)
        {
            m_layout.AllowCustomization = allowed;
        }

        /// <summary>
        /// Start layout editing
        /// </summary>
        public override void ToggleCustomizationForm()
        {
            // Toggles: opens the customization form when customization mode is off and closes it
            // when on.
            if (!m_layout.EnableCustomizationMode)
            {
                m_layout.ShowCustomizationForm();
            }
            else
            {
                m_layout.HideCustomizationForm();
            }
        }

        /// <summary>
        /// Call warnings logic on the data layout control
        /// </summary>
        public override void RefreshNested()
        {
            base.RefreshNested();
            // The license warning is re-evaluated after each base refresh.
            MakeReadOnlyControls();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns bindingSource, which was created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Generated Code
        /// <summary>
        /// Builds every control inside BeginInit/EndInit and SuspendLayout/ResumeLayout pairs, so
        /// layout runs once at the end. Bindings name device properties as strings, so those names
        /// must match the bound object's properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnRefreshDevice = new DevExpress.XtraEditors.SimpleButton();
            this.pnlPersistedControlSettings = new DevExpress.XtraEditors.PanelControl();
            this.m_xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.m_pnlCustomAttributesEditor = new DevExpress.XtraEditors.PanelControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.m_pnlPersistedConnection = new DevExpress.XtraEditors.PanelControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.m_cboIntegrationServer = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_cboPersistedConnectionRunMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.RunModeLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.ServerLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editSite = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_btnEditName = new DevExpress.XtraEditors.ButtonEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupRefresh = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutLblLicenseWarning = new DevExpress.XtraLayout.SimpleLabelItem();
            ((System.ComponentModel.ISupportInitialize)(this.generationFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transitionFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.anyTransitionFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPersistedControlSettings)).BeginInit();
            this.pnlPersistedControlSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_xtraTabControl)).BeginInit();
            this.m_xtraTabControl.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCustomAttributesEditor)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlPersistedConnection)).BeginInit();
            this.m_pnlPersistedConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboIntegrationServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboPersistedConnectionRunMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RunModeLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ServerLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnEditName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLblLicenseWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.IntegratedDeviceEndpoint);
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomization = false;
            this.m_layout.Controls.Add(this.labelControl2);
            this.m_layout.Controls.Add(this.btnRefreshDevice);
            this.m_layout.Controls.Add(this.pnlPersistedControlSettings);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editSite);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_btnEditName);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2553, 435, 356, 350);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(1219, 670);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("irDataLayoutControl1");
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 645);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(63, 13);
            this.labelControl2.StyleController = this.m_layout;
            this.labelControl2.TabIndex = 34;
            this.labelControl2.Text = TS.Translate("labelControl2");
            // 
            // btnRefreshDevice
            // 
            this.btnRefreshDevice.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnRefreshDevice.ImageOptions.Image = ImageResources.DBEdit_Refresh_16x16;
            this.btnRefreshDevice.Location = new System.Drawing.Point(808, 73);
            this.btnRefreshDevice.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnRefreshDevice.Name = "btnRefreshDevice";
            this.btnRefreshDevice.Size = new System.Drawing.Size(95, 65);
            this.btnRefreshDevice.StyleController = this.m_layout;
            this.btnRefreshDevice.TabIndex = 0;
            this.btnRefreshDevice.Text = TS.Translate("Refresh Device");
            this.btnRefreshDevice.Click += new System.EventHandler(this.btnRefreshDevice_Click);
            // 
            // pnlPersistedControlSettings
            // 
            this.pnlPersistedControlSettings.Controls.Add(this.m_xtraTabControl);
            this.pnlPersistedControlSettings.Controls.Add(this.m_pnlPersistedConnection);
            this.pnlPersistedControlSettings.Location = new System.Drawing.Point(507, 145);
            this.pnlPersistedControlSettings.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlPersistedControlSettings.Name = "panelControl1";
            this.pnlPersistedControlSettings.Size = new System.Drawing.Size(697, 493);
            this.pnlPersistedControlSettings.TabIndex = 32;
            // 
            // m_xtraTabControl
            // 
            this.m_xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_xtraTabControl.Location = new System.Drawing.Point(2, 34);
            this.m_xtraTabControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_xtraTabControl.Name = "xtraTabControl1";
            this.m_xtraTabControl.SelectedTabPage = this.xtraTabPage1;
            this.m_xtraTabControl.Size = new System.Drawing.Size(693, 457);
            this.m_xtraTabControl.TabIndex = 33;
            this.m_xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.m_pnlCustomAttributesEditor);
            this.xtraTabPage1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.xtraTabPage1.Name = "pageDeviceAttributes";
            this.xtraTabPage1.Size = new System.Drawing.Size(691, 432);
            this.xtraTabPage1.Text = TS.Translate("Device Attributes");
            // 
            // m_pnlCustomAttributesEditor
            // 
            this.m_pnlCustomAttributesEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlCustomAttributesEditor.Location = new System.Drawing.Point(0, 0);
            this.m_pnlCustomAttributesEditor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_pnlCustomAttributesEditor.Name = "pnlCustomAttributesEditor";
            this.m_pnlCustomAttributesEditor.Size = new System.Drawing.Size(691, 432);
            this.m_pnlCustomAttributesEditor.TabIndex = 27;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.m_propertyGrid);
            this.xtraTabPage2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.xtraTabPage2.Name = "pageDeviceProperties";
            this.xtraTabPage2.Size = new System.Drawing.Size(691, 432);
            this.xtraTabPage2.Text = TS.Translate("Device Properties");
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = default(IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode);
            this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_propertyGrid.Margin = new System.Windows.Forms.Padding(4);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(691, 432);
            this.m_propertyGrid.TabIndex = 0;
            this.m_propertyGrid.RowVisible += new System.EventHandler<IXLAVO.UI.RowVisibleEventArgs>(this.m_ctlPropertyGrid_RowVisible);
            this.m_propertyGrid.CustomRepositoryEditor += new System.EventHandler<IXLAVO.UI.CustomRepositoryEditorEventArgs>(this.m_propertyGrid_CustomRepositoryEditor);
            // 
            // m_pnlPersistedConnection
            // 
            this.m_pnlPersistedConnection.Controls.Add(this.layoutControl1);
            this.m_pnlPersistedConnection.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlPersistedConnection.Location = new System.Drawing.Point(2, 2);
            this.m_pnlPersistedConnection.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_pnlPersistedConnection.Name = "pnlPersistedConnection";
            this.m_pnlPersistedConnection.Size = new System.Drawing.Size(693, 32);
            this.m_pnlPersistedConnection.TabIndex = 31;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.m_cboIntegrationServer);
            this.layoutControl1.Controls.Add(this.m_cboPersistedConnectionRunMode);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(2, 2);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup2;
            this.layoutControl1.Size = new System.Drawing.Size(689, 28);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // m_cboIntegrationServer
            // 
            this.m_cboIntegrationServer.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "AssociatedServer", true));
            this.m_cboIntegrationServer.Location = new System.Drawing.Point(428, 4);
            this.m_cboIntegrationServer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_cboIntegrationServer.Name = "cboIntegrationServer";
            this.m_cboIntegrationServer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboIntegrationServer.Size = new System.Drawing.Size(259, 20);
            this.m_cboIntegrationServer.StyleController = this.layoutControl1;
            this.m_cboIntegrationServer.TabIndex = 28;
            // 
            // m_cboPersistedConnectionRunMode
            // 
            this.m_cboPersistedConnectionRunMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "PersistedConnectionRunMode", true));
            this.m_cboPersistedConnectionRunMode.Location = new System.Drawing.Point(166, 4);
            this.m_cboPersistedConnectionRunMode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_cboPersistedConnectionRunMode.Name = "cboPersistedConnectionRunMode";
            this.m_cboPersistedConnectionRunMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboPersistedConnectionRunMode.Size = new System.Drawing.Size(176, 20);
            this.m_cboPersistedConnectionRunMode.StyleController = this.layoutControl1;
            this.m_cboPersistedConnectionRunMode.TabIndex = 27;
            this.m_cboPersistedConnectionRunMode.SelectedIndexChanged += new System.EventHandler(this.m_cboConnection_SelectedIndexChanged);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.RunModeLayoutItem,
            this.ServerLayoutItem});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(689, 28);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // RunModeLayoutItem
            // 
            this.RunModeLayoutItem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.RunModeLayoutItem.Control = this.m_cboPersistedConnectionRunMode;
            this.RunModeLayoutItem.Location = new System.Drawing.Point(0, 0);
            this.RunModeLayoutItem.Name = "ItemForRunMode";
            this.RunModeLayoutItem.Size = new System.Drawing.Size(344, 28);
            this.RunModeLayoutItem.Text = TS.Translate("Persisted Connection Run Mode");
            this.RunModeLayoutItem.TextSize = new System.Drawing.Size(152, 13);
            // 
            // ServerLayoutItem
            // 
            this.ServerLayoutItem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ServerLayoutItem.Control = this.m_cboIntegrationServer;
            this.ServerLayoutItem.Location = new System.Drawing.Point(344, 0);
            this.ServerLayoutItem.Name = "ItemForServer";
            this.ServerLayoutItem.Size = new System.Drawing.Size(345, 28);
            this.ServerLayoutItem.Text = TS.Translate("Server Instance");
            this.ServerLayoutItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.ServerLayoutItem.TextSize = new System.Drawing.Size(77, 13);
            this.ServerLayoutItem.TextToControlDistance = 5;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 121);
            this.m_editActor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(472, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 25;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(246, 161);
            this.m_editDateModified.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(241, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 24;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 161);
            this.m_editDateCreated.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(227, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 23;
            // 
            // m_editSite
            // 
            this.m_editSite.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Site", true));
            this.m_editSite.Location = new System.Drawing.Point(15, 31);
            this.m_editSite.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_editSite.Name = "SiteIRHyperlinkEdit";
            this.m_editSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editSite.Properties.ReadOnly = false;
            this.m_editSite.Size = new System.Drawing.Size(472, 20);
            this.m_editSite.StyleController = this.m_layout;
            this.m_editSite.TabIndex = 22;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(15, 201);
            this.m_editNotes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_editNotes.Name = "NotesMemoEdit";
            this.m_editNotes.Size = new System.Drawing.Size(472, 437);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 14;
            // 
            // m_btnEditName
            // 
            this.m_btnEditName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Name", true));
            this.m_btnEditName.Location = new System.Drawing.Point(15, 71);
            this.m_btnEditName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_btnEditName.Name = "btnEditName";
            this.m_btnEditName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnEditName.Properties.Appearance.Options.UseFont = true;
            this.m_btnEditName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Revert to Name From External System", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.m_btnEditName.Size = new System.Drawing.Size(472, 30);
            this.m_btnEditName.StyleController = this.m_layout;
            this.m_btnEditName.TabIndex = 13;
            this.m_btnEditName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnEdit_ButtonClick);
            // 
            // Root
            // 
            this.Root.CustomizationFormText = TS.Translate("layoutControlGroup1");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.layoutControlGroup4});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1219, 670);
            this.Root.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.CustomizationFormText = TS.Translate("layoutControlGroup3");
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutName,
            this.layoutNotes,
            this.layoutSite,
            this.layoutActor,
            this.layoutDateModified,
            this.layoutDateCreated,
            this.splitterItem1});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(492, 633);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_btnEditName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 40);
            this.layoutName.Name = "ItemForName";
            this.layoutName.Size = new System.Drawing.Size(476, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(227, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 170);
            this.layoutNotes.Name = "ItemForNotes";
            this.layoutNotes.Size = new System.Drawing.Size(476, 457);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(227, 13);
            // 
            // layoutSite
            // 
            this.layoutSite.Control = this.m_editSite;
            this.layoutSite.CustomizationFormText = TS.Translate("Site");
            this.layoutSite.Location = new System.Drawing.Point(0, 0);
            this.layoutSite.Name = "ItemForSite";
            this.layoutSite.Size = new System.Drawing.Size(476, 40);
            this.layoutSite.Text = TS.Translate("Site");
            this.layoutSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutSite.TextSize = new System.Drawing.Size(227, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 90);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(476, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(227, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(231, 130);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(245, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(227, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 130);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(231, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(227, 13);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(476, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 627);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.CustomizationFormText = TS.Translate("layoutControlGroup4");
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutGroupRefresh});
            this.layoutControlGroup4.Location = new System.Drawing.Point(492, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup4.Size = new System.Drawing.Size(707, 633);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.pnlPersistedControlSettings;
            this.layoutControlItem3.CustomizationFormText = TS.Translate("layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 130);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(701, 497);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutGroupRefresh
            // 
            this.layoutGroupRefresh.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutControlItem1,
            this.emptySpaceItem2,
            this.layoutLblLicenseWarning});
            this.layoutGroupRefresh.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupRefresh.Name = "layoutGroupRefresh";
            this.layoutGroupRefresh.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupRefresh.Size = new System.Drawing.Size(701, 130);
            this.layoutGroupRefresh.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 55);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(298, 69);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(298, 69);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(298, 69);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnRefreshDevice;
            this.layoutControlItem1.Location = new System.Drawing.Point(298, 55);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(99, 25);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(99, 69);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(397, 55);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(298, 69);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(298, 69);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(298, 69);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutLblLicenseWarning
            // 
            this.layoutLblLicenseWarning.AllowHotTrack = false;
            this.layoutLblLicenseWarning.AppearanceItemCaption.ForeColor = System.Drawing.Color.Red;
            this.layoutLblLicenseWarning.AppearanceItemCaption.Options.UseForeColor = true;
            this.layoutLblLicenseWarning.Location = new System.Drawing.Point(0, 0);
            this.layoutLblLicenseWarning.MinSize = new System.Drawing.Size(231, 55);
            this.layoutLblLicenseWarning.Name = "lblLicenseWarning";
            this.layoutLblLicenseWarning.Size = new System.Drawing.Size(695, 55);
            this.layoutLblLicenseWarning.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutLblLicenseWarning.Text = TS.Translate("This integration is missing the required licenses.");
            this.layoutLblLicenseWarning.TextSize = new System.Drawing.Size(227, 13);
            this.layoutLblLicenseWarning.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // IntegrationModuleEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "EditIntegrationModule";
            this.Size = new System.Drawing.Size(1219, 670);
            ((System.ComponentModel.ISupportInitialize)(this.generationFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transitionFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.anyTransitionFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlPersistedControlSettings)).EndInit();
            this.pnlPersistedControlSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_xtraTabControl)).EndInit();
            this.m_xtraTabControl.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCustomAttributesEditor)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlPersistedConnection)).EndInit();
            this.m_pnlPersistedConnection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_cboIntegrationServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboPersistedConnectionRunMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RunModeLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ServerLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnEditName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLblLicenseWarning)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Main layout; LayoutControl, SaveLayout, LoadLayout and the customization methods all act
        /// on it.
        /// </summary>
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        /// <summary>
        /// Shared data source for the layout editors and the two combos; LoadPlugin sets its
        /// DataSource to the device.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editSite;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutSite;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraEditors.SimpleButton btnRefreshDevice;
        private DevExpress.XtraEditors.PanelControl pnlPersistedControlSettings;
        /// <summary>
        /// Host panel for the editor passed to OnAttributeEditorCreated.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl m_pnlCustomAttributesEditor;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraTab.XtraTabControl m_xtraTabControl;
        /// <summary>
        /// Device Attributes tab; UpdateWizardVisibility shows it and selects it only for a device
        /// without a connection configuration.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.PanelControl m_pnlPersistedConnection;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        /// <summary>
        /// Property grid whose editors and row visibility come from the CustomRepositoryEditor and
        /// RowVisible handlers.
        /// </summary>
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        /// <summary>
        /// Server list filled by OnServersLoaded and also lent to the grid for AssociatedServer.
        /// </summary>
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboIntegrationServer;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboPersistedConnectionRunMode;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem RunModeLayoutItem;
        /// <summary>
        /// Its visibility follows the selected run mode.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem ServerLayoutItem;
        /// <summary>
        /// Holds the refresh button and license warning; hidden whenever CanRefreshDevice is false.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupRefresh;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Name editor whose glyph button reverts to the external name.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit m_btnEditName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Replaced by BuildLicenseMessage on each MakeReadOnlyControls call, then shown only when
        /// the integration is unlicensed.
        /// </summary>
        private DevExpress.XtraLayout.SimpleLabelItem layoutLblLicenseWarning;

        #endregion
    }
}
