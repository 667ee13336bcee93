/*
 * Edits one IntegratedSystem through a layout of bound editors, a searchable property grid and
 * tabs for attributes, child devices and entity import. The constructor wires the binder and
 * events. LoadPlugin then adapts captions and labels to the plugin, reloads the child list and
 * binds the device to both the binding source and the grid. OnDeviceChanged shows or hides groups,
 * tabs and buttons from the plugin's capabilities. The refresh handlers save attributes and the
 * device, call the integration service and reload. RefreshNested validates and prepares the
 * device, then passes changed children through the plugin's camera update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class EditIntegratedSystem : IntegrationDeviceEditor
    {
        /// <summary>
        /// Starts as the translated generic caption. LoadPlugin replaces it with the plugin's
        /// plural child title, which then appears in the refresh button, the tab caption, the wait
        /// form and the error and permission messages.
        /// </summary>
        string m_childDeviceLabel = TS.Translate("Child Devices");

        public EditIntegratedSystem()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the layout, grid and binding source fields
            // are only created there.
            editorContext = new LayoutBinder(m_layout, m_propertyGrid, m_bindingSrc);
            m_layout.ShowCustomization += OnCustomizationRequested;
            m_ctlEntityImportSettings.TestImportStarting += OnTestImportStarting;
            // OnRunModeChanged casts the selected item's Value to PersistedConnectionRunMode, so
            // this combo's items must come from that enum.
            ActionHelpers.PopulateEnumItems(cboPersistedConnectionRunMode, typeof(PersistedConnectionRunMode));
        }

        #region Overrides

        /// <summary>
        /// An 'as' cast, so it is null when no device is set or the device is not an
        /// IntegratedSystem; several methods below return early on that null.
        /// </summary>
        public IntegratedSystem EditedSystem => device as IntegratedSystem;

        public override void OnInitialized()
        {
            // Passing false re-reads the bound values without treating the property list as
            // changed.
            m_bindingSrc.ResetBindings(false);
        }

        protected override void OnLoad( EventArgs e )
        {
            m_layout.SetDefaultLayout();
            base.OnLoad( e );
        }

        protected override void LoadPlugin()
        {
            base.LoadPlugin();

            // The same highlighting object is applied to the layout's editors and to the property
            // grid, so both mark fields alike.
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
                m_propertyGrid.HighLighting = HighLighting;
            }

            //Check for null in case this is a plugin "default" IntegratedSystem.
            if (device == null) return;

            m_childDeviceLabel = IXLAVO.Integriti.Integration.Client.Util.GetChildDeviceTitle_Plural(pluginDescription, EditedSystem);

            btnRefreshChildren.Text = TS.TranslateFS("Refresh {0}", m_childDeviceLabel);
            pageChildDevices.Text = m_childDeviceLabel;

            // Does nothing when licenseRequirements is null, leaving the warning label hidden as
            // the designer set it.
            UpdateLicenseWarning();

            //Only offer the revert button when a name from the external system is known.
            btnEditName.Properties.Buttons.First().Visible = !string.IsNullOrEmpty(device.NameFromExternalSystem);

            //Check whether this integrated system supports returning devices from the plugin.
            if (IXLAVO.Integriti.Integration.Client.Util.CanPluginCreateDeviceType(pluginDescription, EditedSystem.DeviceType))
            {
                // When the plugin can create devices of this system's type, connection details
                // live here, so the three labels that redirect the user elsewhere are hidden.
                lblEditOnPool.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lblChildDevices.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lblIFP.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else
            {
                //This integrated system is not used to create devices, 
                // connection information is configured in the individual devices.
                string plural = Misc.Description(IXLAVO.Integriti.Integration.Common.IntegrationHelper.ConvertDeviceType(pluginDescription.RetrieveNewDeviceType(), IntegratedDeviceType.Unknown));
                // The plural wording comes from the plugin's new-device type, with Unknown as the
                // fallback for the conversion. The singular wording comes from this system's own
                // type.
                string singular = Misc.Description(EditedSystem.DeviceType);

                lblEditOnPool.Text = TS.Translate($"Connection details are configured in individual {plural}.");
                lblChildDevices.Text = TS.Translate($"These can be accessed by the {plural}s tab.");
                lblIFP.Text = TS.Translate($"Any associated {plural}s with properties set to ‘Inherit From Parent’ will use the property values set here in the {singular}.");
            }

            //Load the children cameras, etc
            var system = device as IntegratedSystem;
            // Replaces Children with endpoint records queried by the IDs of the current children.
            // A child whose ID is not returned by the query drops out of the list.
            system.Children = ClientContext.ClientSession.DataServices.Query<IntegratedDeviceEndpoint>()
                .Where(z => (device as IntegratedSystem).Children.Select(c => c.ID).Contains(z.ID))
                .ToList();

            // Switches the binding source from the design-time type to the live device, so every
            // bound editor now shows this device's values.
            m_bindingSrc.DataSource = device;

            // The AutoLog logs a warning if populating the grid takes longer than 60000 ms, that
            // is 60 seconds.
            using (var log = new IXLAVO.Logging.AutoLog(IXLAVO.Logging.LogLevel.Low2, "Loading Integrated System properties"))
            {
                log.WarningIfLongerThanMS(60000L);
                m_propertyGrid.SelectedObject = device;
            }

            m_propertyGrid.UpdateData();

            // The entity import control is initialised only when the system supports importing.
            // OnDeviceChanged hides its tab otherwise.
            if (CanImportEntities())
            {
                m_ctlEntityImportSettings.Initialize(EditedSystem, pluginDescription);
            }

            //expand the connection configuration row if there is one
            var connectionRow = m_propertyGrid.GetRowByFieldName("ConnectionConfiguration");
            // Both checks are needed. A null configuration has nothing to expand, and a null row
            // means the grid has no such field.
            if (device.ConnectionConfiguration != null && connectionRow != null)
                connectionRow.Expanded = true;
        }

        protected override void OnServersLoaded(IEnumerable<ServerInstance> serverInstances)
        {
            cboIntegrationServer.Properties.Items.Clear();
            foreach (var serverInstance in serverInstances)
            {
                var stringValue = $"{serverInstance.HostName}:" + serverInstance.IPAddresses?.FirstOrDefault()?.IPAddress + $" ({(serverInstance.ServerType == ServerType.CCTVServer32 ? "32" : "64")}-bit)";
                cboIntegrationServer.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(stringValue, serverInstance));
            }
        }

        /// <summary>
        /// Recomputes every visibility flag from the plugin each time the device changes, so no
        /// state from a previous device carries over.
        /// </summary>
        protected override void OnDeviceChanged()
        {
            if (EditedSystem == null)
                return;

            //Enable/Disable the PersistedConnection configuration tabs as needed
            bool supportsConnectionSettings = CanHavePersistedConnection();
            layoutGroupPersistedConnection.Visibility = supportsConnectionSettings ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // When the plugin cannot hold a persisted connection, the run mode is forced to
            // Disabled so a hidden setting is not kept.
            if (!supportsConnectionSettings)
                device.PersistedConnectionRunMode = PersistedConnectionRunMode.Disabled;
            
            //Supports children, let's see if we have some to show
            bool supportsChildDevices = CanHaveChildDevices();

            //If this setting has been hidden but we have some, add this tab so the user has a way of seeing them
            pageChildDevices.PageVisible = supportsChildDevices || EditedSystem.Children.Any();

            //Enable/Disable the refresh buttons as needed
            layoutItemRefreshChildDevices.Visibility = supportsChildDevices || CanRefreshChildDevices() ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // Uses the same condition as the tab's PageVisible, so the list is filled exactly when
            // its tab can be seen.
            if (supportsChildDevices || EditedSystem.Children.Any())
            {
                m_camerasEdit.ReplaceItems(EditedSystem.Children);
            }

            bool canRefreshDevice = CanRefreshDevice();
            layoutItemRefreshDevice.Visibility = canRefreshDevice ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // The group is shown when child devices are supported or the device itself can be
            // refreshed.
            layoutGroupRefresh.Visibility = (supportsChildDevices || canRefreshDevice) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            m_tabEntityImport.PageVisible = CanImportEntities();
            // Runs last so that, when the attributes tab is shown, it also becomes the selected
            // tab.
            SetPersistedConnectionVisibility();
        }

        /// <summary>
        /// True only if the plugin implements both IRefreshDevice and IIntegrationSummary and at
        /// least one child's converted type is refreshable. A null or empty child list gives false.
        /// </summary>
        private bool CanRefreshChildDevices()
        {
            //Check if plugin supports refreshing of child devices (cameras, output points)
            if ( !(pluginDescription is IRefreshDevice) || !(pluginDescription is IIntegrationSummary plugin) || EditedSystem.Children == null)
                return false;

            return EditedSystem.Children.Any(c => plugin.CanRefreshDevice(IXLAVO.Integriti.Integration.Common.IntegrationHelper.ConvertDeviceType(c.DeviceType, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Undefined)));
        }

        private void UpdateLicenseWarning()
        {
            if (licenseRequirements == null)
                return;

            // BuildLicenseMessage returns a label item, which is stored back into the field before
            // its visibility is set.
            lblLicenseWarning = BuildLicenseMessage(lblLicenseWarning);
            lblLicenseWarning.Visibility = IsLicensed() ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        private void SetPersistedConnectionVisibility()
        {
            // The attributes tab appears only when the device has no ConnectionConfiguration of
            // its own and either an editor-level connection configuration or an attribute editor
            // exists.
            bool show = device.ConnectionConfiguration == null && 
                        (connectionConfiguration != null || attributeEditor != null);

            pageDeviceAttributes.PageVisible = show;

            //Make sure the visible tab is displayed if we have one
            if (show)
                xtraTabControl1.SelectedTabPage = pageDeviceAttributes;
        }

        protected override void OnAttributeEditorCreated(Control editor)
        {
            // The attribute editor built by the base class is hosted inside the panel on the
            // Device Attributes tab.
            pnlCustomAttributesEditor.Controls.Add(editor);
        }
        #endregion Overrides

        /// <summary>
        /// On refresh clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void OnRefreshClicked(object sender, EventArgs e)
        {
            // Every failure below, including the permission exception from CheckCreateIO, is shown
            // in a message box rather than propagated.
            try
            {
                // Full is the preselected choice. A null result means the user cancelled, and
                // nothing is saved or refreshed.
                RefreshChildDevicesBehaviour? refreshBehaviour = ActionHelpers.GetUserInputFromEnum<RefreshChildDevicesBehaviour>(FindForm(), TS.Translate("Refreshing Child Devices"), TS.Translate("Select the desired Refresh Child Devices behaviour"), RefreshChildDevicesBehaviour.Full);
                if (!refreshBehaviour.HasValue)
                    return;

                // The using block closes the wait form even when a step throws.
                using (new WaitFormScope(FindForm(), TS.TranslateFS("Refreshing {0}", m_childDeviceLabel), TS.Translate("Please wait, this could take some time...")))
                {
                    //check if we have permission to add an IO point
                    CheckCreateIO();

                    // Attributes are saved before the device, and both saves happen before the
                    // service call. ReloadDevice then fetches the device again after the refresh.
                    SaveAttributes();

                    SaveDevice();

                    ClientContext.ClientSession.Services.IntegrationServices.RefreshChildDevices(device, refreshBehaviour.Value);

                    ReloadDevice();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, TS.TranslateFS("Unable to Refresh {0}", m_childDeviceLabel));
            }
        }

        private void CheckCreateIO()
        {
            // Throws before any saving happens if the operator lacks Create permission on the
            // system's default child type.
            var childType = IntegratedDevice.ConvertDeviceType(EditedSystem.DefaultChildType);
            if (!ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(childType).Create)
                throw new Exception("Operator does not have permission to create " + m_childDeviceLabel);
        }

        private void OnRefreshDeviceClicked(object sender, EventArgs e)
        {
            // Import settings are saved before RefreshDevice, and the column mappings are merged
            // after it. Both steps happen only when entity import is supported.
            if (CanImportEntities())
                m_ctlEntityImportSettings.SaveSettings(false);

            RefreshDevice();

            if (CanImportEntities())
                m_ctlEntityImportSettings.MergeColumnMappings();
        }

        private void OnCustomRepositoryEditorEventArgs(object sender, IXLAVO.UI.CustomRepositoryEditorEventArgs e)
        {
            // Four fields get this control's own repository items and are marked handled. Every
            // other field goes to the base OnCustomRepositoryEditor and returns early, so Handled
            // is not set here for it.
            switch (e.RowProperties.FieldName)
            {
                case nameof(IntegratedSystem.AssociatedServer):
                    e.RepositoryItem = cboIntegrationServer.Properties;
                    break;
                case nameof(IntegratedSystem.GenerateReviewTransitions):
                    e.RepositoryItem = generationFilter;
                    break;
                case nameof(IntegratedSystem.AutoInputTriggers):
                    e.RepositoryItem = transitionFilter;
                    break;
                case nameof(IntegratedSystem.AutoInputRestores):
                    e.RepositoryItem = anyTransitionFilter;
                    break;
                default:
                    OnCustomRepositoryEditor(e);
                    return;
            }
            e.Handled = true;
        }

        protected override System.ComponentModel.PropertyDescriptor GetRowProperty(BaseRow row)
        {
            return m_propertyGrid.GetPropertyDescriptor(row);
        }

        private void OnRowVisible(object sender, IXLAVO.UI.RowVisibleEventArgs e)
        {
            // A null answer leaves the grid's default visibility for that row unchanged.
            var res = IsPropertyEnabled(e.Property);
            if (res != null)
            {
                e.Visible = res.Value;
                e.Handled = true;
            }
        }

        protected override bool? IsPropertyEnabled(PropertyDescriptor property)
        {
            if (EditedSystem == null || pluginDescription == null)
                return null;

            switch (property.Name)
            {
                // The aspect-ratio rows are shown only if at least one child can use the
                // integrated device viewer. With no children, the result is false.
                case "AspectRatio":
                case "CustomAspectRatio":
                    return EditedSystem.Children.Any(c => IXLAVO.Integriti.Integration.Client.Util.CanShowIntegratedDeviceViewer(c));

                default:
                    return base.IsPropertyEnabled(property);
            }
        }

        /// <summary>
        /// Shows the server selector only for SpecifiedServer. It then refreshes the grid rows so
        /// that run-mode-dependent rows are evaluated again.
        /// </summary>
        private void OnRunModeChanged(object sender, EventArgs e)
        {
            //Show/hide server selection
            ItemForServer.Visibility = (PersistedConnectionRunMode)((DevExpress.XtraEditors.Controls.ImageComboBoxItem)cboPersistedConnectionRunMode.SelectedItem).Value == PersistedConnectionRunMode.SpecifiedServer ? 
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            
            //ensures they get updated
            m_propertyGrid.RefreshRows();
        }
        /// <summary>
        /// Only the glyph button, the revert button, acts. It copies the external system's name
        /// over Name and does nothing when that name is empty.
        /// </summary>
        void OnBtnEditName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                if (string.IsNullOrEmpty(EditedSystem.NameFromExternalSystem))
                    return;
                EditedSystem.Name = EditedSystem.NameFromExternalSystem;
            }
        }

        /// <summary>
        /// Saves attributes before a test import starts.
        /// </summary>
        void OnTestImportStarting(object sender, EventArgs e)
        {
            SaveAttributes();
        }

        #region Layout
        public override DevExpress.XtraLayout.LayoutControl LayoutControl => m_layout;

        public override void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        public override string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        /// <summary>
        /// Grid rows are refreshed after the layout is restored.
        /// </summary>
        public override void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
            m_propertyGrid.RefreshRows();
        }

        public override void SetCustomizationAllowed(bool enable)
        {
            m_layout.AllowCustomization = enable;
        }

        /// <summary>
        /// Shows the customization form when customization mode is off, and hides it otherwise.
        /// </summary>
        public override void ToggleCustomizationForm()
        {
            if (!((DevExpress.XtraLayout.ILayoutControl)m_layout).EnableCustomizationMode)
                m_layout.ShowCustomizationForm();
            else
                m_layout.HideCustomizationForm();
        }

        /// <summary>
        /// The mobile credential check throws before any other step, so a missing email field key
        /// stops the save. Next the license warning and import settings are updated, and a scanner
        /// system's HostName is set to this machine's host name. Child updates happen only for
        /// plugins implementing ICCTVUpdateCamera.
        /// </summary>
        public override void RefreshNested()
        {
            base.RefreshNested();
            if (EditedSystem == null)
                return;

            if (EditedSystem is MobileCredentialSystem mobileSystem && string.IsNullOrWhiteSpace(mobileSystem.EmailCustomFieldKeyName))
            {
                throw new Exception(TS.Translate("Please specify an Email Address Custom Field before saving."));
            }

            UpdateLicenseWarning();

            if (CanImportEntities())
                m_ctlEntityImportSettings.SaveSettings(true);

            if (EditedSystem is ScannerSystem scannerInfo)
            {
                scannerInfo.HostName = IXLAVO.Integriti.Common.Util.GetHostName();
            }

            //update camera
            if (!(IntegrationManager.Instance.PluginsManager.GetInterface(EditedSystem.PluginGuid) is ICCTVUpdateCamera plugin))
                return;

            foreach (IntegratedDevice child in EditedSystem.Children)
            {
                // Only children with pending changes go to the plugin. Their attributes are
                // replaced only when UpdateCamera returns true.
                if (child.GetChanges().HasChanges)
                {
                    var cameraInfo = IXLAVO.Integriti.Integration.Common.IntegrationHelper.ConvertDeviceInfo(child);
                    if (plugin.UpdateCamera(cameraInfo))
                        child.Attributes = cameraInfo.Attributes;
                }
            }
        }

        #endregion
    }
}
