/*
 * Edits several integrated devices at once in the inherited property grid, tying each device to
 * the plugin found for its PluginGuid. Assigning SelectedDbObjects keeps only IntegratedDevice
 * items and fills pluginsByGuid. It then lets default-editor plugins build each
 * ConnectionConfiguration, and only after that hands the devices to the base grid. Reading
 * SelectedDbObjects reverses this: those plugins serialize the configuration back into device
 * Attributes. RowVisible uses pluginsByGuid and the selection to show plugin-specific rows only
 * when the selected plugins support them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid.Rows;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.UI;

namespace App.Schematics
{
	public class IntegratedDeviceMultiSelectEdit : MultiSelectEditControl
	{
        /// <summary>
        /// A deferred OfType query over the assigned collection, so each enumeration filters that
        /// collection again; it is null when null was assigned.
        /// </summary>
        private IEnumerable<IntegratedDevice> selectedDevices;
		private System.ComponentModel.IContainer components;

		public override IEnumerable<IXLAVO.ORM.DBObject> SelectedDbObjects 
		{ 
			get
			{
				// Every read serializes the edited configurations into Attributes first, so
				// callers get devices whose Attributes carry the grid edits.
				SerializeConnectionConfigurations();
				return selectedDevices;
			}
			set
			{
				selectedDevices = value?.OfType<IntegratedDevice>();
				// Runs before the base setter so pluginsByGuid and each ConnectionConfiguration
				// are ready before the grid gets the devices; a missing plugin throws here and the
				// base setter never runs.
				SetupPluginConfiguration();
				base.SelectedDbObjects = selectedDevices;
			}
		}

        /// <summary>
        /// We need to setup the UI as required. This may have changed from the current, and we also want to setup the intial 
        /// UI if not already setup
        /// </summary>
        private void SetupPluginConfiguration()
        {
            if (selectedDevices == null)
                return;

            // Rebuilt on each assignment so plugins of an earlier selection do not affect row
            // visibility.
            pluginsByGuid.Clear();

            foreach (var group in selectedDevices.GroupBy(d => d.PluginGuid))
            {
                var plugin = pluginsByGuid[group.Key] = IntegrationManager.Instance.PluginsManager.GetInterface(group.Key);
                if (plugin == null)
                    throw new Exception(
                        IXLAVO.Util.TS.TranslateFS("Unable to locate plugin with ID '{0}' on the machine for one of the selected devices.\r\nInstall the plugin in order to edit the settings for this device.", new object[] { group.Key }));

                foreach (var device in group)
                {
                    // setup the connection configuration based on the plugin definition
                    if (plugin is IUseDefaultConfigurationEditor)
                        device.ConnectionConfiguration = ((IUseDefaultConfigurationEditor)plugin).RetrieveAttributesForDefaultEditor(IntegrationHelper.ConvertDeviceInfo(device));

                    device.PluginNameAndVersion = plugin.PluginName;
                }
            }

            var ctlConnectionConfigurationCategory = propertyGrid.GetRowByFieldName("ConnectionConfiguration");
            // if all have a connection configuration... then expand the category automatically
            if (selectedDevices.All(d => d.ConnectionConfiguration != null) &&
				ctlConnectionConfigurationCategory != null)
			{
				ctlConnectionConfigurationCategory.Expanded = true;
			}
        }

        private void SerializeConnectionConfigurations()
		{
            if (selectedDevices == null)
                return;

            foreach (var group in selectedDevices.GroupBy(d => d.PluginGuid))
            {
                // Looks the plugin up again rather than reading pluginsByGuid, and throws the same
                // message if none is found.
                var plugin = IntegrationManager.Instance.PluginsManager.GetInterface(group.Key);
                if (plugin == null)
                    throw new Exception(
                        IXLAVO.Util.TS.TranslateFS("Unable to locate plugin with ID '{0}' on the machine for one of the selected devices.\r\nInstall the plugin in order to edit the settings for this device.", new object[] { group.Key }));

                foreach (var device in group)
                {
                    // Devices without a ConnectionConfiguration keep their existing Attributes.
                    if (device.ConnectionConfiguration != null)
                    {
                        if (plugin is IUseDefaultConfigurationEditor)
                            device.Attributes = ((IUseDefaultConfigurationEditor)plugin).SerializeDeviceAttributes(
                                IntegrationHelper.ConvertDeviceInfo(device),
                                device.ConnectionConfiguration);
                    }
                }

            }
        }

        /// <summary>
        /// Plugin per PluginGuid for the current selection; filled by SetupPluginConfiguration and
        /// read by RowVisible.
        /// </summary>
        Dictionary<Guid, IPluginDescription> pluginsByGuid =
            new Dictionary<Guid, IPluginDescription>();
		public IntegratedDeviceMultiSelectEdit()
		{
			InitializeComponent();

            propertyGrid.RowVisible += RowVisible;
		}

		private void RowVisible(object sender, RowVisibleEventArgs e)
        {
			// With nothing selected the grid's own visibility is left untouched.
			if (selectedDevices == null || !selectedDevices.Any())
				return;

            switch (e.Property.Name)
            {
                case nameof(CCTVCamera.LprEnabled):
                case nameof(CCTVCamera.LprReaderModule):
                case nameof(CCTVCamera.LprReaderNumber):
                    // Shown only if every selected plugin supports it: with one plugin
                    // implementing ILicencePlateRecognitionProvider and another not, All is false
                    // and the three LPR rows are hidden.
                    e.Visible = pluginsByGuid.Values.All(p => p is ILicencePlateRecognitionProvider);
                    break;
                case nameof(IntegratedDevice.GenerateReviewTransitions):
                    e.Visible = pluginsByGuid.Values.All(p => p is ISpecifySupportedTransitions);
                    break;
                case nameof(ThirdPartyIntegrationConfigurationBase.AspectRatio):
                case nameof(ThirdPartyIntegrationConfigurationBase.CustomAspectRatio):
                    // Unlike the plugin checks, one device is enough: either the device itself can
                    // show a viewer or, for an IntegratedSystem, any of its child endpoints can.
                    e.Visible = selectedDevices.Any(d => 
                        Util.CanShowIntegratedDeviceViewer(d) || 
                        (
                            d is IntegratedSystem s   // some circumstances need to lookup on matching endpoints
                            && s.Children.Any(endpoint => Util.CanShowIntegratedDeviceViewer(endpoint))
                        )
                    );
                    break;
                case nameof(ThirdPartyIntegrationConfigurationBase.ExportDelayTime):
                case nameof(IntegratedDeviceEndpoint.OverrideExportDelayTime):
                    e.Visible = pluginsByGuid.Values.All(p => p is IExportCCTVFootage);
                    break;
                case nameof(IntegratedDevice.Name):
                    // Name declared on a DBObject type returns without setting Handled, keeping
                    // the grid's default; Name on any other component type is forced visible.
                    if (typeof(IXLAVO.ORM.DBObject).IsAssignableFrom(e.Property.ComponentType))
                        return;
                    e.Visible = true;
                    break;
                default:
                    // Properties not listed keep the grid's default visibility because Handled
                    // stays false.
                    return;
            }
            e.Handled = true;
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			components = new System.ComponentModel.Container();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
