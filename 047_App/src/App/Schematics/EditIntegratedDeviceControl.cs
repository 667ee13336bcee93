/*
 * Edits one integrated device in a two-pane layout. The left pane holds site, parent system, name,
 * audit fields and notes, all bound through a single BindingSource. The right pane holds a
 * persisted-connection bar, a refresh and license group, and tabs for plugin attributes, a
 * searchable property grid and associations. The base editor drives the order of calls: LoadPlugin
 * binds the device everywhere and ensures a parent system exists; OnDeviceChanged shows or hides
 * parts by capability; RefreshNested copies associations back and validates; GetMarginOptions
 * confirms risky changes and saves dependent entities before the base save. Property grid events
 * route row visibility through IsPropertyEnabled and editors through shared repository items.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid.Rows;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.ORM;
using IXLAVO.UI;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace App.Schematics
{

    /// <summary>
    /// Hosts the device editor, with the device, plugin description, connection type and filter
    /// repository items supplied by the base class.
    /// </summary>
    public class EditIntegratedDeviceControl : IntegrationDeviceEditor
    {
        private IContainer components;
        /// <summary>
        /// Root layout control; also the object that the layout save, restore and customization
        /// overrides act on.
        /// </summary>
        private IRDataLayoutControl m_layout;
        private LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Shared data source for every bound editor on the left pane and the connection bar; it is
        /// typed to IntegratedDeviceEndpoint until LoadPlugin assigns the real device.
        /// </summary>
        private BindingSource m_bindingSource1;
        private MemoEdit NotesMemoEdit;
        private IRHyperlinkEdit SiteIRHyperlinkEdit;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem ItemForName;
        private LayoutControlItem ItemForNotes;
        private LayoutControlGroup layoutControlGroup4;
        private LayoutControlItem ItemForSite;
        private IRHyperlinkEdit m_editActor;
        private DateEdit m_editDateModified;
        private DateEdit m_editDateCreated;
        private LayoutControlItem layoutDateCreated;
        private LayoutControlItem layoutDateModified;
        private LayoutControlItem layoutActor;
        private SimpleButton btnRefreshDevice;
        private PanelControl panelControl1;
        private PanelControl pnlPersistedConnection;
        private LayoutControlItem layoutControlItem3;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage pageDeviceAttributes;
        private PanelControl pnlCustomAttributesEditor;
        private XtraTabPage pageAssociatedEntities;
        private RefIntegratedDeviceEntityEditor ctlEditEntities;
        private SplitterItem splitterItem1;
        private XtraTabPage pageDeviceProperties;
        private SearchablePropertyGrid m_propertyGrid;
        private LayoutControl layoutControl1;
        /// <summary>
        /// Its Properties object is also handed to the property grid as the editor for the
        /// AssociatedServer row, so both places list the same servers.
        /// </summary>
        private ImageComboBoxEdit cboIntegrationServer;
        private ImageComboBoxEdit cboPersistedConnectionRunMode;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem ItemForRunMode;
        private LayoutControlItem ItemForServer;
        private IRHyperlinkEdit irHyperlinkParent;
        private LayoutControlItem layoutItemParent;
        /// <summary>
        /// Contains the refresh button and the license warning label, so hiding this group also
        /// hides the warning.
        /// </summary>
        private LayoutControlGroup layoutGroupRefresh;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem1;
        private EmptySpaceItem emptySpaceItem2;
        private ButtonEdit btnEditName;
        /// <summary>
        /// Replaced by the item returned from BuildLicenseMessage each time the license warning is
        /// updated.
        /// </summary>
        private SimpleLabelItem lblLicenseWarning;

        public EditIntegratedDeviceControl()
        {
            InitializeComponent();
            // The binder ties the layout, grid and binding source together for the base editor.
            editorContext = new LayoutBinder(m_layout, m_propertyGrid, m_bindingSource1);
            m_layout.ShowCustomization += OnCustomizationRequested;
            // Filling the enum items here, before any device is bound, lets the combo show the
            // bound run mode as soon as data arrives.
            ActionHelpers.PopulateEnumItems(cboPersistedConnectionRunMode, typeof(PersistedConnectionRunMode));
        }

        /// <summary>
        /// Null when the base device is not an endpoint, so members that use Device check it first.
        /// </summary>
        public IntegratedDeviceEndpoint Device => device as IntegratedDeviceEndpoint;

        /// <summary>
        /// Reinitialise the bindings with the datasource for this control
        /// </summary>
        public override void OnInitialized()
        {
            // Passing false re-reads the bound values without rebuilding the property metadata.
            m_bindingSource1.ResetBindings(false);
        }

        /// <summary>
        /// Records the designer arrangement as the default that RestoreDefaultLayout2 returns to;
        /// it is recorded before base.OnLoad runs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            ((LayoutControl)m_layout).SetDefaultLayout();

            base.OnLoad(e);
        }

        protected override void LoadPlugin()
        {
            base.LoadPlugin();

            // Highlighting is applied even when no device is loaded; the early return below only
            // skips the data binding.
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(((Control)m_layout).Controls.Cast<Control>());
                m_propertyGrid.HighLighting = HighLighting;
            }

            if (device == null) return;

            UpdateLicenseWarning();

            // The designer adds one button, the Undo button, so First() is that button; it is
            // visible only when the external system supplied a name to revert to.
            btnEditName.Properties.Buttons.First().Visible = !string.IsNullOrEmpty(device.NameFromExternalSystem);

            //bind data source
            m_bindingSource1.DataSource = device;

            //Update the Property grid
            m_propertyGrid.SelectedObject = device;
            m_propertyGrid.UpdateData();

            //If we have a device configuration, expand the row for it - Users will be expecting to see (and set) mainly the device config values.
            BaseRow deviceConfigurationProperties = m_propertyGrid.GetRowByFieldName("ConnectionConfiguration");
            // Both the configuration value and its grid row must exist; the row and its first
            // child are expanded so the main settings are visible at once.
            if (device.ConnectionConfiguration != null && deviceConfigurationProperties != null)
            {
                deviceConfigurationProperties.Expanded = true;
                if (deviceConfigurationProperties.HasChildren)
                {
                    deviceConfigurationProperties.ChildRows.First().Expanded = true;
                }
            }

            // Once all is loaded, we need to update the Association Context
            ctlEditEntities.Device = Device;
            // The association editor gets the endpoint view, which may be null, and works on the
            // device's own association list; RefreshNested reads that list back.
            ctlEditEntities.DataSource = device.Associations;
            EnsureIntegratedDeviceParent();
        }

        /// <summary>
        /// Picks a parent from existing systems with the same PluginGuid. Ties in child count keep
        /// query order, because OrderByDescending is stable. Example: system A has 2 standalone
        /// children and B has 5, so B is chosen.
        /// </summary>
        private void EnsureIntegratedDeviceParent()
        {
            if (Device == null || Device.Parent != null) return;

            List<IntegratedSystem> parentSystems = ClientContext.ClientSession.DataServices.Query<IntegratedSystem>()
                .Where(s => s.PluginGuid == device.PluginGuid)
                .ToList();

            // Preselect the parent system with the most standalone devices
            Device.Parent = parentSystems
                .OrderByDescending(i => i.Children.Count(child => child.IsStandaloneDevice))
                .FirstOrDefault();

            // Only when no matching system exists is a new one created below.
            if (Device.Parent != null) return;

            //If no parent could be found, create one now.
            Device.Parent = ActionHelpers.CreateIntegratedDevice(new ActionHelpers.DeviceCreationRequest(IntegratedDevice.ConvertDeviceType(Device.DefaultParentType), pluginDescription), null)
                as IntegratedSystem;

            if (Device.Parent == null) return;

            // A newly created parent starts with its persisted connection disabled;
            // GetMarginOptions saves it while it is still new.
            Device.Parent.PersistedConnectionRunMode = PersistedConnectionRunMode.Disabled;
        }

        protected override void OnServersLoaded(IEnumerable<ServerInstance> serversToApply)
        {
            // The list is rebuilt on each call, so servers applied earlier do not linger. Each
            // item's value is the ServerInstance itself, which is what AssociatedServer binds to.
            cboIntegrationServer.Properties.Items.Clear();
            foreach (var server in serversToApply)
            {
                var deviceFormat = "{0}:{1} ({2}-bit)";
                // Shows as "host:ip (NN-bit)". With no addresses the part after the colon is
                // empty. Any server type other than CCTVServer32 is labelled 64-bit.
                var display = string.Format(deviceFormat, server.HostName, server.IPAddresses?.FirstOrDefault()?.IPAddress, server.ServerType == ServerType.CCTVServer32 ? "32" : "64");
                cboIntegrationServer.Properties.Items.Add(new ImageComboBoxItem(display, server));
            }
        }

        protected override void OnDeviceChanged()
        {
            if (Device == null) return;

            //Show the PersistedConnectionRunMode controls if the device is a persisted conn device
            bool showPersistedConn = CanHavePersistedConnection();
            // The connection bar is shown or hidden on each device change, following
            // CanHavePersistedConnection.
            pnlPersistedConnection.Visible = showPersistedConn;
            if (!showPersistedConn)
            {
                // A device that cannot hold a persisted connection is forced to Disabled, so a
                // mode set earlier does not persist unseen.
                device.PersistedConnectionRunMode = PersistedConnectionRunMode.Disabled;
            }

            // Hiding this group also hides the license warning inside it.
            layoutGroupRefresh.Visibility = CanRefreshDevice() ? LayoutVisibility.Always : LayoutVisibility.Never;

            // The page is only ever hidden here and is not shown again when a later device
            // supports associations.
            if (!Device.SupportsAssociations)
            {
                pageAssociatedEntities.PageVisible = false;
            }

            UpdateAttributesPage();
        }

        private void UpdateLicenseWarning()
        {
            if (licenseRequirements == null) return;

            // The label item is reassigned because BuildLicenseMessage returns the item to use.
            lblLicenseWarning = BuildLicenseMessage(lblLicenseWarning);
            //Set visibility
            lblLicenseWarning.Visibility = IsLicensed() ? LayoutVisibility.Never : LayoutVisibility.Always;
        }

        private void UpdateAttributesPage()
        {
            // The attributes tab applies only when the device has no ConnectionConfiguration,
            // since that case is edited in the property grid. Example: ConnectionConfiguration is
            // null and an attribute editor exists, so the tab shows and is selected; with a
            // configuration set, the tab is hidden.
            bool showAttributes = device.ConnectionConfiguration == null && (connectionConfiguration != null || attributeEditor != null);
            pageDeviceAttributes.PageVisible = showAttributes;
            if (showAttributes)
            {
                xtraTabControl1.SelectedTabPage = pageDeviceAttributes;
            }
        }

        protected override void OnAttributeEditorCreated(Control mainControl)
        {
            // The plugin's editor control goes into the attributes tab panel.
            pnlCustomAttributesEditor.Controls.Add(mainControl);
        }

        private void btnRefreshDevice_Click(object sender, EventArgs e)
        {
            RefreshDevice();
        }

        /// <summary>
        /// Four fixed rows get the shared server list or transition filters and are marked handled.
        /// Every other row goes to the base handler, and the early return leaves Handled as the
        /// base left it.
        /// </summary>
        private void propertyGridControl1_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            switch (e.RowProperties.FieldName)
            {
                case nameof(Device.AssociatedServer):
                    //Show the servers which this integration is compatible with
                    e.RepositoryItem = cboIntegrationServer.Properties;
                    break;
                case nameof(Device.GenerateReviewTransitions):
                    e.RepositoryItem = generationFilter;
                    break;
                case nameof(Device.AutoInputTriggers):
                    e.RepositoryItem = transitionFilter;
                    break;
                case nameof(Device.AutoInputRestores):
                    e.RepositoryItem = anyTransitionFilter;
                    break;
                default:
                    OnCustomRepositoryEditor(e);
                    return;
            }

            e.Handled = true;
        }

        protected override PropertyDescriptor GetRowProperty(BaseRow propertyRow)
        {
            return m_propertyGrid.GetPropertyDescriptor(propertyRow);
        }

        private void PropertyGridControl_RowVisible(object sender, RowVisibleEventArgs e)
        {
            // A null result leaves the grid's normal visibility rule in force.
            var visible = IsPropertyEnabled(e.Property);
            if (visible.HasValue)
            {
                e.Visible = visible.Value;
                e.Handled = true;
            }
        }

        protected override bool? IsPropertyEnabled(PropertyDescriptor propertyDescriptor)
        {
            // Returns null, the default of bool?, so the grid decides visibility when either the
            // device or the plugin is missing.
            if (Device == null || pluginDescription == null) return default;

            switch (propertyDescriptor.Name)
            {
                case nameof(CCTVCamera.LprEnabled):
                case nameof(CCTVCamera.LprReaderModule):
                case nameof(CCTVCamera.LprReaderNumber):
                    // The plugin-based cases test the plugin description's interfaces, while the
                    // streaming and PTZ speed cases test the connection type. IsAssignableFrom
                    // returns false for a null type, so a missing connection type hides those
                    // rows.
                    return pluginDescription is ILicencePlateRecognitionProvider;
                case nameof(Device.AspectRatio):
                case nameof(Device.CustomAspectRatio):
                    return IXLAVO.Integriti.Integration.Client.Util.CanShowIntegratedDeviceViewer(Device);
                case nameof(Device.VideoStreamingSupported):
                    return typeof(IDeviceViewer).IsAssignableFrom(connectionType);
                case nameof(Device.OverrideExportDelayTime):
                    return pluginDescription is IExportCCTVFootage;
                case nameof(Device.DefaultPanSpeed):
                case nameof(Device.DefaultTiltSpeed):
                case nameof(Device.DefaultZoomSpeed):
                    return connectionType != null && typeof(IAdvancedCCTVPtzControl).IsAssignableFrom(connectionType);
                case nameof(Device.OverridePreRecordTime):
                    return pluginDescription is ICCTVPlaybackControl;
                case nameof(Device.DefaultPtzPreset):
                    return pluginDescription is IAdvancedCCTVPtzControl;
                case nameof(Device.OverrideAssociatedDoorUnlockTime):
                    return pluginDescription is IIntercomDoorCommandProvider;
            }
            return base.IsPropertyEnabled(propertyDescriptor);
        }

        private void cboRunMode_TextChanged(object sender, EventArgs e)
        {
            // The server picker is shown only for SpecifiedServer; in other modes it remains
            // reachable in the customization form.
            ItemForServer.Visibility = (PersistedConnectionRunMode)((ImageComboBoxItem)cboPersistedConnectionRunMode.SelectedItem).Value == PersistedConnectionRunMode.SpecifiedServer ? LayoutVisibility.Always : LayoutVisibility.OnlyInCustomization;
        }

        private void btnEditName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Reverting writes the external name into Name, and resetting the bindings pushes it
            // back into the name box.
            if (e.Button.Kind == ButtonPredefines.Undo && !string.IsNullOrEmpty(Device.NameFromExternalSystem))
            {
                Device.Name = Device.NameFromExternalSystem;
                m_bindingSource1.ResetBindings(false);
            }
        }

        private void irHyperlinkParent_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // The picker is limited to IntegratedSystem records sharing this device's PluginGuid,
            // and Exclusive mode offers only that category.
            if (e.Button.Kind == ButtonPredefines.Ellipsis && sender is IRHyperlinkEdit link)
            {
                List<FindEntityForm.EntityCategory> additionalFilters = new List<FindEntityForm.EntityCategory>()
                {
                    new FindEntityForm.EntityCategory(
                    TS.Translate("Parent Systems"),
                    ImageResources.DBEdit_IntegratedDevice_OtherIntegratedDevice,
                    typeof(IntegratedSystem),
                    Filter.Equal(nameof(IntegratedSystem.PluginGuid), device.PluginGuid),
                    null
                    )

                };

                object result = FindEntityForm.SelectObject(typeof(IntegratedSystem), additionalFilters, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
                // A null result leaves the current parent unchanged; setting EditValue updates
                // Parent through the data binding.
                if (result != null)
                {
                    link.EditValue = result;
                }
            }
        }

        public override DevExpress.XtraLayout.LayoutControl LayoutControl => m_layout;

        public override void RestoreDefaultLayout2()
        {
            ((LayoutControl)m_layout).RestoreDefaultLayout();
        }

        public override string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        public override void LoadLayout(string layout)
        {
            // Grid rows are refreshed after the layout is restored.
            m_layout.RestoreLayoutFromString(layout);
            m_propertyGrid.RefreshRows();
        }

        public override void SetCustomizationAllowed(bool allow)
        {
            ((LayoutControl)m_layout).AllowCustomization = allow;
        }

        public override void ToggleCustomizationForm()
        {
            // The customization form is shown when customization mode is off and hidden when it is
            // on.
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
            {
                ((LayoutControl)m_layout).ShowCustomizationForm();
            }
            else
            {
                ((LayoutControl)m_layout).HideCustomizationForm();
            }
        }

        public override void RefreshNested()
        {
            // The base call writes the editor values back first; the checks below work on the
            // updated device.
            base.RefreshNested();

            //If we've finished data binding the data source back to the db object, there are some other things we may need to do
            if (device == null) return;

            //Device specific Interceptors
            if (device is MobileCredentialPool credentialPool)
            {
                // Throws when the operator lacks the needed credential permissions, which stops
                // the refresh.
                EnsureNotOverConfiguringAutoAssociationInterceptors(credentialPool);
            }

            UpdateLicenseWarning();

            // The cast requires the association editor's source to still be the List set in
            // LoadPlugin.
            device.Associations = (List<RefCCTVCameraEntity>)ctlEditEntities.DataSource;

            if (device.DeviceType == IntegratedDeviceType.BiometricReader)
            {
                var associatedDoorExists = device.Associations.Any(a => a.Entity != null && a.Entity.getEntityType() == EntityType.Door);
                // The warning does not block anything; a biometric reader with no door association
                // is still accepted.
                if (!associatedDoorExists && (Device == null || Device.IsStandaloneDevice))
                {
                    MessageBox.Show(TS.Translate("WARNING: No Associated Door Configured for this Biometric Reader.\r\nUsers and biometric data will NOT be synchronised to this device until an Associated Door is configured.")
                                    , TS.Translate("No Associated Door Configured"), MessageBoxButtons.OK);
                }
            }
        }

        private void EnsureNotOverConfiguringAutoAssociationInterceptors(MobileCredentialPool credentialPool)
        {
            // Permissions are checked for the Card type, the credentials that auto-generate
            // creates and auto-revoke deletes.
            var permissions = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(Card));

            if (credentialPool.AutoGenerateCredentialUserFilter != null
                && !permissions.Create)
            {
                throw new Exception("Could not configure Auto-Generate Credential, the operator has no permission to create credentials");
            }

            if (credentialPool.AutoRevokeCredentialUserFilter != null
                && !permissions.Delete)
            {
                throw new Exception("Could not configure Auto-Revoke Credential, the operator has no permission to delete credentials");
            }
        }

        /// <summary>
        /// True only for a pool that already exists, has pending changes that include Attributes,
        /// and whose PluginGuid equals the fixed value below; new pools and unchanged attributes
        /// return false.
        /// </summary>
        private bool NeedToDeleteSiferKeys(MobileCredentialPool credentialPool)
        {
            if (credentialPool.IsNew()) return false;
            var changes = credentialPool.GetChanges() as IXLAVO.ORM.Entity.Changes.EntityChange;
            if (changes == null || !changes.HasChanges) return false;

            var attributeChanged = changes.PropertyChanged("Attributes");
            if (!attributeChanged) return false;

            return credentialPool.PluginGuid == new Guid("{CADAD3F0-98E7-43FD-B7AF-F129B68F9162}");
        }

        public override SaveResult GetMarginOptions()
        {
            if (device is MobileCredentialPool credentialPool && NeedToDeleteSiferKeys(credentialPool))
            {
                // Answering No returns Failed, and nothing below it, including the base save,
                // runs.
                if (MessageBox.Show(TS.Translate("Changing the configuration of this Mobile Credential Pool can result in deleting the associated Sifer Reader encryption key, making the Sifer reader unreachable.\r\nThis will not be recoverable once these changes are saved.\r\nAre you sure you wish to continue?"), TS.Translate("WARNING"),
                     MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return SaveResult.Failed;
                }
            }

            //Sometimes the parent needs to be saved upon configuration - check for this here.
            if (Device.Parent != null && Device.Parent.IsNew())
            {
                // A parent chosen or created in EnsureIntegratedDeviceParent is saved here, before
                // the base save, while it is still new.
                ClientContext.ClientSession.DataServices.SaveEntity(Device.Parent);
            }

            if (Device is BiometricReaderDevice readerDevice)
            {
                var changes = readerDevice.GetChanges() as IXLAVO.ORM.Entity.Changes.EntityChange;
                if (changes != null && changes.HasChanges)
                {
                    // Only a change to Associations triggers the reset below.
                    bool associationsChanged = changes.PropertyChanged("Associations");
                    if (associationsChanged)
                    {
                        if (readerDevice.Status != null)
                        {
                            //All users should be re synced to this reader.
                            readerDevice.Status.HighestSyncedRowVersion = 0;
                            // Setting both sync markers to 0 makes the reader count as never
                            // synced, so every user is sent to it again.
                            readerDevice.Status.HighestSyncedStateRowVersion = 0;
                            ClientContext.ClientSession.DataServices.SaveEntity(readerDevice.Status);
                        }
                    }
                }
            }
            // The base result is returned only after the confirmations and dependent saves above
            // have run.
            return base.GetMarginOptions();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components such as the binding source before the base
            // dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Each BeginInit call is paired with an EndInit call at the end, so
        /// properties apply together. All bound editors use the shared binding source, and the
        /// event handlers for the grid, combo, name button and parent link are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
            m_bindingSource1 = new BindingSource(components);
            m_layout = new IRDataLayoutControl();
            irHyperlinkParent = new IRHyperlinkEdit();
            btnRefreshDevice = new SimpleButton();
            panelControl1 = new PanelControl();
            xtraTabControl1 = new XtraTabControl();
            pageDeviceAttributes = new XtraTabPage();
            pnlCustomAttributesEditor = new PanelControl();
            pageDeviceProperties = new XtraTabPage();
            m_propertyGrid = new SearchablePropertyGrid();
            pageAssociatedEntities = new XtraTabPage();
            ctlEditEntities = new RefIntegratedDeviceEntityEditor();
            pnlPersistedConnection = new PanelControl();
            layoutControl1 = new LayoutControl();
            cboIntegrationServer = new ImageComboBoxEdit();
            cboPersistedConnectionRunMode = new ImageComboBoxEdit();
            layoutControlGroup2 = new LayoutControlGroup();
            ItemForRunMode = new LayoutControlItem();
            ItemForServer = new LayoutControlItem();
            m_editActor = new IRHyperlinkEdit();
            m_editDateModified = new DateEdit();
            m_editDateCreated = new DateEdit();
            SiteIRHyperlinkEdit = new IRHyperlinkEdit();
            NotesMemoEdit = new MemoEdit();
            btnEditName = new ButtonEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlGroup3 = new LayoutControlGroup();
            ItemForName = new LayoutControlItem();
            ItemForNotes = new LayoutControlItem();
            ItemForSite = new LayoutControlItem();
            layoutActor = new LayoutControlItem();
            layoutDateModified = new LayoutControlItem();
            layoutDateCreated = new LayoutControlItem();
            splitterItem1 = new SplitterItem();
            layoutItemParent = new LayoutControlItem();
            layoutControlGroup4 = new LayoutControlGroup();
            layoutControlItem3 = new LayoutControlItem();
            layoutGroupRefresh = new LayoutControlGroup();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutControlItem1 = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            lblLicenseWarning = new SimpleLabelItem();
            ((ISupportInitialize)generationFilter).BeginInit();
            ((ISupportInitialize)transitionFilter).BeginInit();
            ((ISupportInitialize)anyTransitionFilter).BeginInit();
            ((ISupportInitialize)m_bindingSource1).BeginInit();
            ((ISupportInitialize)m_layout).BeginInit();
            m_layout.SuspendLayout();
            ((ISupportInitialize)irHyperlinkParent.Properties).BeginInit();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            pageDeviceAttributes.SuspendLayout();
            ((ISupportInitialize)pnlCustomAttributesEditor).BeginInit();
            pageDeviceProperties.SuspendLayout();
            pageAssociatedEntities.SuspendLayout();
            ((ISupportInitialize)pnlPersistedConnection).BeginInit();
            pnlPersistedConnection.SuspendLayout();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)cboIntegrationServer.Properties).BeginInit();
            ((ISupportInitialize)cboPersistedConnectionRunMode.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup2).BeginInit();
            ((ISupportInitialize)ItemForRunMode).BeginInit();
            ((ISupportInitialize)ItemForServer).BeginInit();
            ((ISupportInitialize)m_editActor.Properties).BeginInit();
            ((ISupportInitialize)m_editDateModified.Properties).BeginInit();
            ((ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)m_editDateCreated.Properties).BeginInit();
            ((ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)SiteIRHyperlinkEdit.Properties).BeginInit();
            ((ISupportInitialize)NotesMemoEdit.Properties).BeginInit();
            ((ISupportInitialize)btnEditName.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlGroup3).BeginInit();
            ((ISupportInitialize)ItemForName).BeginInit();
            ((ISupportInitialize)ItemForNotes).BeginInit();
            ((ISupportInitialize)ItemForSite).BeginInit();
            ((ISupportInitialize)layoutActor).BeginInit();
            ((ISupportInitialize)layoutDateModified).BeginInit();
            ((ISupportInitialize)layoutDateCreated).BeginInit();
            ((ISupportInitialize)splitterItem1).BeginInit();
            ((ISupportInitialize)layoutItemParent).BeginInit();
            ((ISupportInitialize)layoutControlGroup4).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)layoutGroupRefresh).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)lblLicenseWarning).BeginInit();
            SuspendLayout();
            // 
            // m_bindingSource1
            // 
            m_bindingSource1.DataSource = typeof(IntegratedDeviceEndpoint);
            // 
            // m_layout
            // 
            m_layout.AllowCustomization = false;
            m_layout.Controls.Add(irHyperlinkParent);
            m_layout.Controls.Add(btnRefreshDevice);
            m_layout.Controls.Add(panelControl1);
            m_layout.Controls.Add(m_editActor);
            m_layout.Controls.Add(m_editDateModified);
            m_layout.Controls.Add(m_editDateCreated);
            m_layout.Controls.Add(SiteIRHyperlinkEdit);
            m_layout.Controls.Add(NotesMemoEdit);
            m_layout.Controls.Add(btnEditName);
            m_layout.Dock = DockStyle.Fill;
            m_layout.IsPerformingLayoutOperation = false;
            m_layout.Location = new Point(0, 0);
            m_layout.Margin = new System.Windows.Forms.Padding(2);
            m_layout.Name = "m_layout";
            m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2553, 435, 356, 350);
            m_layout.Root = layoutControlGroup1;
            m_layout.Size = new Size(1219, 670);
            m_layout.TabIndex = 0;
            m_layout.Text = TS.Translate("irDataLayoutControl1");
            // 
            // irHyperlinkParent
            // 
            irHyperlinkParent.DataBindings.Add(new Binding("EditValue", m_bindingSource1, "Parent", true));
            irHyperlinkParent.Location = new Point(15, 71);
            irHyperlinkParent.Margin = new System.Windows.Forms.Padding(2);
            irHyperlinkParent.Name = "irHyperlinkParent";
            irHyperlinkParent.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            irHyperlinkParent.Properties.ReadOnly = false;
            irHyperlinkParent.Size = new Size(458, 20);
            irHyperlinkParent.StyleController = m_layout;
            irHyperlinkParent.TabIndex = 33;
            irHyperlinkParent.ButtonPressed += irHyperlinkParent_ButtonPressed;
            // 
            // btnRefreshDevice
            // 
            btnRefreshDevice.Anchor = AnchorStyles.Top;
            btnRefreshDevice.ImageOptions.Image = ImageResources.DBEdit_Refresh_16x16;
            btnRefreshDevice.Location = new Point(794, 77);
            btnRefreshDevice.Margin = new System.Windows.Forms.Padding(2);
            btnRefreshDevice.Name = "btnRefreshDevice";
            btnRefreshDevice.Size = new Size(109, 65);
            btnRefreshDevice.StyleController = m_layout;
            btnRefreshDevice.TabIndex = 0;
            btnRefreshDevice.Text = TS.Translate("Refresh Device");
            btnRefreshDevice.Click += btnRefreshDevice_Click;
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(xtraTabControl1);
            panelControl1.Controls.Add(pnlPersistedConnection);
            panelControl1.Location = new Point(493, 149);
            panelControl1.Margin = new System.Windows.Forms.Padding(2);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(711, 506);
            panelControl1.TabIndex = 32;
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Location = new Point(2, 34);
            xtraTabControl1.Margin = new System.Windows.Forms.Padding(2);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = pageDeviceAttributes;
            xtraTabControl1.Size = new Size(707, 470);
            xtraTabControl1.TabIndex = 33;
            xtraTabControl1.TabPages.AddRange(new XtraTabPage[] { pageDeviceAttributes, pageDeviceProperties, pageAssociatedEntities });
            // 
            // pageDeviceAttributes
            // 
            pageDeviceAttributes.Controls.Add(pnlCustomAttributesEditor);
            pageDeviceAttributes.Margin = new System.Windows.Forms.Padding(2);
            pageDeviceAttributes.Name = "pageDeviceAttributes";
            pageDeviceAttributes.Size = new Size(705, 445);
            pageDeviceAttributes.Text = TS.Translate("Device Attributes");
            // 
            // pnlCustomAttributesEditor
            // 
            pnlCustomAttributesEditor.Dock = DockStyle.Fill;
            pnlCustomAttributesEditor.Location = new Point(0, 0);
            pnlCustomAttributesEditor.Margin = new System.Windows.Forms.Padding(2);
            pnlCustomAttributesEditor.Name = "pnlCustomAttributesEditor";
            pnlCustomAttributesEditor.Size = new Size(705, 445);
            pnlCustomAttributesEditor.TabIndex = 27;
            // 
            // pageDeviceProperties
            // 
            pageDeviceProperties.Controls.Add(m_propertyGrid);
            pageDeviceProperties.Margin = new System.Windows.Forms.Padding(2);
            pageDeviceProperties.Name = "pageDeviceProperties";
            pageDeviceProperties.Size = new Size(705, 445);
            pageDeviceProperties.Text = TS.Translate("Device Properties");
            // 
            // m_propertyGrid
            // 
            m_propertyGrid.DisplayMode = ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Default;
            m_propertyGrid.Dock = DockStyle.Fill;
            m_propertyGrid.EnableContextMenu = false;
            m_propertyGrid.Location = new Point(0, 0);
            m_propertyGrid.Margin = new System.Windows.Forms.Padding(4);
            m_propertyGrid.MultiSelectEditMode = false;
            m_propertyGrid.Name = "m_propertyGrid";
            m_propertyGrid.ShowRootCategories = true;
            m_propertyGrid.Size = new Size(705, 445);
            m_propertyGrid.TabIndex = 0;
            m_propertyGrid.RowVisible += PropertyGridControl_RowVisible;
            m_propertyGrid.CustomRepositoryEditor += propertyGridControl1_CustomRepositoryEditor;
            // 
            // pageAssociatedEntities
            // 
            pageAssociatedEntities.Controls.Add(ctlEditEntities);
            pageAssociatedEntities.Margin = new System.Windows.Forms.Padding(2);
            pageAssociatedEntities.Name = "pageAssociatedEntities";
            pageAssociatedEntities.Size = new Size(705, 445);
            pageAssociatedEntities.Text = TS.Translate("Associations");
            // 
            // ctlEditEntities
            // 
            ctlEditEntities.Dock = DockStyle.Fill;
            ctlEditEntities.Location = new Point(0, 0);
            ctlEditEntities.Margin = new System.Windows.Forms.Padding(4);
            ctlEditEntities.Name = "ctlEditEntities";
            ctlEditEntities.Size = new Size(705, 445);
            ctlEditEntities.TabIndex = 28;
            // 
            // pnlPersistedConnection
            // 
            pnlPersistedConnection.Controls.Add(layoutControl1);
            pnlPersistedConnection.Dock = DockStyle.Top;
            pnlPersistedConnection.Location = new Point(2, 2);
            pnlPersistedConnection.Margin = new System.Windows.Forms.Padding(2);
            pnlPersistedConnection.Name = "pnlPersistedConnection";
            pnlPersistedConnection.Size = new Size(707, 32);
            pnlPersistedConnection.TabIndex = 31;
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(cboIntegrationServer);
            layoutControl1.Controls.Add(cboPersistedConnectionRunMode);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(2, 2);
            layoutControl1.Margin = new System.Windows.Forms.Padding(2);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup2;
            layoutControl1.Size = new Size(703, 28);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // cboIntegrationServer
            // 
            cboIntegrationServer.DataBindings.Add(new Binding("EditValue", m_bindingSource1, "AssociatedServer", true));
            cboIntegrationServer.Location = new Point(435, 4);
            cboIntegrationServer.Margin = new System.Windows.Forms.Padding(2);
            cboIntegrationServer.Name = "cboIntegrationServer";
            cboIntegrationServer.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cboIntegrationServer.Size = new Size(266, 20);
            cboIntegrationServer.StyleController = layoutControl1;
            cboIntegrationServer.TabIndex = 28;
            // 
            // cboPersistedConnectionRunMode
            // 
            cboPersistedConnectionRunMode.DataBindings.Add(new Binding("EditValue", m_bindingSource1, "PersistedConnectionRunMode", true));
            cboPersistedConnectionRunMode.Location = new Point(166, 4);
            cboPersistedConnectionRunMode.Margin = new System.Windows.Forms.Padding(2);
            cboPersistedConnectionRunMode.Name = "cboPersistedConnectionRunMode";
            cboPersistedConnectionRunMode.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cboPersistedConnectionRunMode.Size = new Size(183, 20);
            cboPersistedConnectionRunMode.StyleController = layoutControl1;
            cboPersistedConnectionRunMode.TabIndex = 27;
            cboPersistedConnectionRunMode.SelectedIndexChanged += cboRunMode_TextChanged;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { ItemForRunMode, ItemForServer });
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup2.Size = new Size(703, 28);
            layoutControlGroup2.TextVisible = false;
            // 
            // ItemForRunMode
            // 
            ItemForRunMode.ContentVertAlignment = VertAlignment.Center;
            ItemForRunMode.Control = cboPersistedConnectionRunMode;
            ItemForRunMode.Location = new Point(0, 0);
            ItemForRunMode.Name = "ItemForRunMode";
            ItemForRunMode.Size = new Size(351, 28);
            ItemForRunMode.Text = TS.Translate("Persisted Connection Run Mode");
            ItemForRunMode.TextSize = new Size(152, 13);
            // 
            // ItemForServer
            // 
            ItemForServer.ContentVertAlignment = VertAlignment.Center;
            ItemForServer.Control = cboIntegrationServer;
            ItemForServer.Location = new Point(351, 0);
            ItemForServer.Name = "ItemForServer";
            ItemForServer.Size = new Size(352, 28);
            ItemForServer.Text = TS.Translate("Server Instance");
            ItemForServer.TextAlignMode = TextAlignModeItem.AutoSize;
            ItemForServer.TextSize = new Size(77, 13);
            ItemForServer.TextToControlDistance = 5;
            // 
            // m_editActor
            // 
            m_editActor.DataBindings.Add(new Binding("EditValue", m_bindingSource1, "ModifiedBy", true));
            m_editActor.Location = new Point(15, 161);
            m_editActor.Margin = new System.Windows.Forms.Padding(2);
            m_editActor.Name = "m_editActor";
            m_editActor.Properties.ReadOnly = true;
            m_editActor.Size = new Size(458, 20);
            m_editActor.StyleController = m_layout;
            m_editActor.TabIndex = 25;
            // 
            // m_editDateModified
            // 
            m_editDateModified.DataBindings.Add(new Binding("EditValue", m_bindingSource1, "ModifiedDate", true));
            m_editDateModified.EditValue = null;
            m_editDateModified.Location = new Point(246, 201);
            m_editDateModified.Margin = new System.Windows.Forms.Padding(2);
            m_editDateModified.Name = "m_editDateModified";
            m_editDateModified.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            m_editDateModified.Properties.ReadOnly = true;
            m_editDateModified.Size = new Size(227, 20);
            m_editDateModified.StyleController = m_layout;
            m_editDateModified.TabIndex = 24;
            // 
            // m_editDateCreated
            // 
            m_editDateCreated.DataBindings.Add(new Binding("EditValue", m_bindingSource1, "CreationDate", true));
            m_editDateCreated.EditValue = null;
            m_editDateCreated.Location = new Point(15, 201);
            m_editDateCreated.Margin = new System.Windows.Forms.Padding(2);
            m_editDateCreated.Name = "m_editDateCreated";
            m_editDateCreated.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            m_editDateCreated.Properties.ReadOnly = true;
            m_editDateCreated.Size = new Size(227, 20);
            m_editDateCreated.StyleController = m_layout;
            m_editDateCreated.TabIndex = 23;
            // 
            // SiteIRHyperlinkEdit
            // 
            SiteIRHyperlinkEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource1, "Site", true));
            SiteIRHyperlinkEdit.Location = new Point(15, 31);
            SiteIRHyperlinkEdit.Margin = new System.Windows.Forms.Padding(2);
            SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            SiteIRHyperlinkEdit.Size = new Size(458, 20);
            SiteIRHyperlinkEdit.StyleController = m_layout;
            SiteIRHyperlinkEdit.TabIndex = 22;
            // 
            // NotesMemoEdit
            // 
            NotesMemoEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource1, "Notes", true));
            NotesMemoEdit.Location = new Point(15, 241);
            NotesMemoEdit.Margin = new System.Windows.Forms.Padding(2);
            NotesMemoEdit.Name = "NotesMemoEdit";
            NotesMemoEdit.Size = new Size(458, 414);
            NotesMemoEdit.StyleController = m_layout;
            NotesMemoEdit.TabIndex = 14;
            // 
            // btnEditName
            // 
            btnEditName.DataBindings.Add(new Binding("EditValue", m_bindingSource1, "Name", true));
            btnEditName.Location = new Point(15, 111);
            btnEditName.Margin = new System.Windows.Forms.Padding(2);
            btnEditName.Name = "btnEditName";
            btnEditName.Properties.Appearance.Font = new Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnEditName.Properties.Appearance.Options.UseFont = true;
            btnEditName.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Undo, "Revert to Name From External System", -1, true, true, false, editorButtonImageOptions1, new KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", (object)null, (SuperToolTip)null, ToolTipAnchor.Default) });
            btnEditName.Size = new Size(458, 30);
            btnEditName.StyleController = m_layout;
            btnEditName.TabIndex = 13;
            btnEditName.ButtonClick += btnEditName_ButtonClick;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlGroup3, layoutControlGroup4 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(1219, 670);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.CustomizationFormText = TS.Translate("layoutControlGroup3");
            layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] { ItemForName, ItemForNotes, ItemForSite, layoutActor, layoutDateModified, layoutDateCreated, splitterItem1, layoutItemParent });
            layoutControlGroup3.Location = new Point(0, 0);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup3.Size = new Size(478, 650);
            layoutControlGroup3.TextVisible = false;
            // 
            // ItemForName
            // 
            ItemForName.Control = btnEditName;
            ItemForName.CustomizationFormText = TS.Translate("Name");
            ItemForName.Location = new Point(0, 80);
            ItemForName.Name = "ItemForName";
            ItemForName.Size = new Size(462, 50);
            ItemForName.Text = TS.Translate("Name");
            ItemForName.TextLocation = Locations.Top;
            ItemForName.TextSize = new Size(227, 13);
            // 
            // ItemForNotes
            // 
            ItemForNotes.Control = NotesMemoEdit;
            ItemForNotes.CustomizationFormText = TS.Translate("Notes");
            ItemForNotes.Location = new Point(0, 210);
            ItemForNotes.Name = "ItemForNotes";
            ItemForNotes.Size = new Size(462, 434);
            ItemForNotes.Text = TS.Translate("Notes");
            ItemForNotes.TextLocation = Locations.Top;
            ItemForNotes.TextSize = new Size(227, 13);
            // 
            // ItemForSite
            // 
            ItemForSite.Control = SiteIRHyperlinkEdit;
            ItemForSite.CustomizationFormText = TS.Translate("Site");
            ItemForSite.Location = new Point(0, 0);
            ItemForSite.Name = "ItemForSite";
            ItemForSite.Size = new Size(462, 40);
            ItemForSite.Text = TS.Translate("Site");
            ItemForSite.TextLocation = Locations.Top;
            ItemForSite.TextSize = new Size(227, 13);
            // 
            // layoutActor
            // 
            layoutActor.Control = m_editActor;
            layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            layoutActor.Location = new Point(0, 130);
            layoutActor.Name = "layoutActor";
            layoutActor.Size = new Size(462, 40);
            layoutActor.Text = TS.Translate("Last Changed By");
            layoutActor.TextLocation = Locations.Top;
            layoutActor.TextSize = new Size(227, 13);
            // 
            // layoutDateModified
            // 
            layoutDateModified.Control = m_editDateModified;
            layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            layoutDateModified.Location = new Point(231, 170);
            layoutDateModified.Name = "layoutDateModified";
            layoutDateModified.Size = new Size(231, 40);
            layoutDateModified.Text = TS.Translate("Modified");
            layoutDateModified.TextLocation = Locations.Top;
            layoutDateModified.TextSize = new Size(227, 13);
            // 
            // layoutDateCreated
            // 
            layoutDateCreated.Control = m_editDateCreated;
            layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            layoutDateCreated.Location = new Point(0, 170);
            layoutDateCreated.Name = "layoutDateCreated";
            layoutDateCreated.Size = new Size(231, 40);
            layoutDateCreated.Text = TS.Translate("Created");
            layoutDateCreated.TextLocation = Locations.Top;
            layoutDateCreated.TextSize = new Size(227, 13);
            // 
            // splitterItem1
            // 
            splitterItem1.AllowHotTrack = true;
            splitterItem1.Location = new Point(462, 0);
            splitterItem1.Name = "splitterItem1";
            splitterItem1.Size = new Size(10, 644);
            // 
            // layoutItemParent
            // 
            layoutItemParent.Control = irHyperlinkParent;
            layoutItemParent.Location = new Point(0, 40);
            layoutItemParent.Name = "layoutItemParent";
            layoutItemParent.Size = new Size(462, 40);
            layoutItemParent.Text = TS.Translate("Parent System");
            layoutItemParent.TextLocation = Locations.Top;
            layoutItemParent.TextSize = new Size(227, 13);
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.CustomizationFormText = TS.Translate("layoutControlGroup4");
            layoutControlGroup4.Items.AddRange(new BaseLayoutItem[] { layoutControlItem3, layoutGroupRefresh });
            layoutControlGroup4.Location = new Point(478, 0);
            layoutControlGroup4.Name = "layoutControlGroup4";
            layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup4.Size = new Size(721, 650);
            layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = panelControl1;
            layoutControlItem3.CustomizationFormText = TS.Translate("layoutControlItem3");
            layoutControlItem3.Location = new Point(0, 134);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(715, 510);
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutGroupRefresh
            // 
            layoutGroupRefresh.Items.AddRange(new BaseLayoutItem[] { emptySpaceItem1, layoutControlItem1, emptySpaceItem2, lblLicenseWarning });
            layoutGroupRefresh.Location = new Point(0, 0);
            layoutGroupRefresh.Name = "layoutGroupRefresh";
            layoutGroupRefresh.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutGroupRefresh.Size = new Size(715, 134);
            layoutGroupRefresh.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 59);
            emptySpaceItem1.MaxSize = new Size(298, 69);
            emptySpaceItem1.MinSize = new Size(298, 69);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(298, 69);
            emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = btnRefreshDevice;
            layoutControlItem1.Location = new Point(298, 59);
            layoutControlItem1.MinSize = new Size(98, 25);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(113, 69);
            layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(411, 59);
            emptySpaceItem2.MaxSize = new Size(298, 69);
            emptySpaceItem2.MinSize = new Size(298, 69);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(298, 69);
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // lblLicenseWarning
            // 
            lblLicenseWarning.AllowHotTrack = false;
            lblLicenseWarning.AppearanceItemCaption.ForeColor = Color.Red;
            lblLicenseWarning.AppearanceItemCaption.Options.UseForeColor = true;
            lblLicenseWarning.Location = new Point(0, 0);
            lblLicenseWarning.MinSize = new Size(231, 55);
            lblLicenseWarning.Name = "lblLicenseWarning";
            lblLicenseWarning.Size = new Size(709, 59);
            lblLicenseWarning.SizeConstraintsType = SizeConstraintsType.Custom;
            lblLicenseWarning.Text = TS.Translate("This integration is missing the required licenses.");
            lblLicenseWarning.TextSize = new Size(227, 13);
            lblLicenseWarning.Visibility = LayoutVisibility.Never;
            // 
            // EditIntegratedDeviceControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_layout);
            Margin = new System.Windows.Forms.Padding(2);
            Name = "EditIntegratedDevice";
            Size = new Size(1219, 670);
            ((ISupportInitialize)generationFilter).EndInit();
            ((ISupportInitialize)transitionFilter).EndInit();
            ((ISupportInitialize)anyTransitionFilter).EndInit();
            ((ISupportInitialize)m_bindingSource1).EndInit();
            ((ISupportInitialize)m_layout).EndInit();
            m_layout.ResumeLayout(false);
            ((ISupportInitialize)irHyperlinkParent.Properties).EndInit();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            pageDeviceAttributes.ResumeLayout(false);
            ((ISupportInitialize)pnlCustomAttributesEditor).EndInit();
            pageDeviceProperties.ResumeLayout(false);
            pageAssociatedEntities.ResumeLayout(false);
            ((ISupportInitialize)pnlPersistedConnection).EndInit();
            pnlPersistedConnection.ResumeLayout(false);
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)cboIntegrationServer.Properties).EndInit();
            ((ISupportInitialize)cboPersistedConnectionRunMode.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup2).EndInit();
            ((ISupportInitialize)ItemForRunMode).EndInit();
            ((ISupportInitialize)ItemForServer).EndInit();
            ((ISupportInitialize)m_editActor.Properties).EndInit();
            ((ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)m_editDateModified.Properties).EndInit();
            ((ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)m_editDateCreated.Properties).EndInit();
            ((ISupportInitialize)SiteIRHyperlinkEdit.Properties).EndInit();
            ((ISupportInitialize)NotesMemoEdit.Properties).EndInit();
            ((ISupportInitialize)btnEditName.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlGroup3).EndInit();
            ((ISupportInitialize)ItemForName).EndInit();
            ((ISupportInitialize)ItemForNotes).EndInit();
            ((ISupportInitialize)ItemForSite).EndInit();
            ((ISupportInitialize)layoutActor).EndInit();
            ((ISupportInitialize)layoutDateModified).EndInit();
            ((ISupportInitialize)layoutDateCreated).EndInit();
            ((ISupportInitialize)splitterItem1).EndInit();
            ((ISupportInitialize)layoutItemParent).EndInit();
            ((ISupportInitialize)layoutControlGroup4).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)layoutGroupRefresh).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)lblLicenseWarning).EndInit();
            ResumeLayout(false);
        }
    }
}
