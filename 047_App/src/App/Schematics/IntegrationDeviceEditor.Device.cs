/*
 * Loads the integration plugin that matches the bound device and uses it to decide what the editor
 * shows and allows. LoadPlugin finds the plugin by the device's plugin GUID. It then narrows the
 * review transitions and builds either a default connection configuration or a plugin-supplied
 * attribute editor control. For new devices it fills blank contact field keys, and finally it
 * picks a server to host the device. The Can... checks and IsPropertyEnabled ask which interfaces
 * the loaded plugin implements, so they rely on LoadPlugin having run. Saving goes through
 * SaveAttributes, which writes the configuration or editor data into device.Attributes before
 * SaveDevice persists the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.UI;
using IXLAVO.Util;
using System.Data;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Text;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using System.Runtime.CompilerServices;
using DevExpress.XtraPrintingLinks;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.ORM;

namespace App.Schematics
{
    public partial class IntegrationDeviceEditor
    {
        /// <summary>
        /// Empty virtual hook that derived editors may override.
        /// </summary>
        public virtual void OnInitialized()
        {
        }

        /// <summary>
        /// Does nothing without a bound device. Otherwise pluginDescription must be set first,
        /// because the transition, editor and server steps that follow all read it.
        /// </summary>
        protected virtual void LoadPlugin()
        {
            if (device == null)
                return;

            // The plugin is looked up by the device's PluginGuid.
            pluginDescription = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            if (pluginDescription == null)
            {
                // Throwing here stops the editor from being used with no plugin; the message names
                // the device so the user knows which plugin to install.
                throw new Exception(TS.TranslateFS("Unable to locate plugin on the machine for device {0}." +
                                                                "\r\nInstall the plugin in order to edit the settings for this device.", device.Name));
            }

            // Both casts give null when the plugin lacks the interface.
            integrationSummary = pluginDescription as IIntegrationSummary;
            licenseRequirements = pluginDescription as ISpecifyLicenseRequirements;
            // The connection type comes from the plugin, given the device converted to its
            // device-info form.
            connectionType = pluginDescription.RetrieveDeviceConnectionType(device.ConvertDeviceInfo());

            // Must run before the editor is loaded, since it rewrites
            // device.AllSupportedTransitions and GenerateReviewTransitions.
            UpdateSupportedTransitions();
            LoadAttributeEditor();

            // Defaults are filled only for new devices, and only into blank fields, so saved
            // choices are never overwritten.
            if (device.IsNew())
            {
                if (device is ISendExternalCredentialConfig sendCredentialsConfig)
                {
                    if (string.IsNullOrWhiteSpace(sendCredentialsConfig.EmailCustomFieldKeyName))
                    {
                        // Takes the key of the first custom field defined on User whose editor
                        // type is email address, or an empty string when there is none.
                        sendCredentialsConfig.EmailCustomFieldKeyName = ClientContext.ClientSession.DataServices.Query<IXLAVO.Integriti.DbObjects.CustomFieldDefinition>()
                                                                                                     .Where(cfd => cfd.EntityTypeName == typeof(User).FullName && cfd.FieldType ==
                                                                                                                   IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.EmailAddress).Select(cfd => cfd.KeyIdentifier).FirstOrDefault() ?? "";
                    }

                    // Same lookup as the email field, but matching the telephone-number editor
                    // type.
                    if (string.IsNullOrWhiteSpace(sendCredentialsConfig.MobileNumberCustomFieldKeyName))
                    {
                        sendCredentialsConfig.MobileNumberCustomFieldKeyName = ClientContext.ClientSession.DataServices.Query<IXLAVO.Integriti.DbObjects.CustomFieldDefinition>()
                                                                                                             .Where(cfd => cfd.EntityTypeName == typeof(User).FullName && cfd.FieldType ==
                                                                                                                   IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.TelephoneNumber).Select(cfd => cfd.KeyIdentifier).FirstOrDefault() ?? "";
                    }
                }
            }

            // Server selection runs last because it reads the plugin's target processor type.
            SelectAssociatedServer();
        }

        /// <summary>
        /// Starts from every transition in the external-device category. If the plugin lists its
        /// supported transitions, only those are kept; values not defined in the Transitions enum
        /// are dropped before the intersection.
        /// </summary>
        private void UpdateSupportedTransitions()
        {
            var allowedTransitions = IXLAVO.Integriti.DbObjects.TransitionMetadataOracle.GetTransitionsFromCategory(IXLAVO.Integriti.DbObjects.ReviewBase.Categories.IntegrationExternalDevice);

            if (pluginDescription is ISpecifySupportedTransitions supportedTransitions)
            {
                allowedTransitions = allowedTransitions.Intersect(supportedTransitions.GetSupportedTransitions().Where(d =>
                    Enum.IsDefined(typeof(IXLAVO.Integriti.DbObjects.ReviewBase.Transitions),
                        (int)d)).Cast<IXLAVO.Integriti.DbObjects.ReviewBase.Transitions>()).ToList();
            }

            // Transitions that are newly allowed, meaning in the new list but not in the previous
            // AllSupportedTransitions, are added to GenerateReviewTransitions, while known ones
            // keep the user's choice. For example, old {A,B}, new {A,B,C} and generate {A} gives
            // generate {A,C}.
            if (device.GenerateReviewTransitions != null && device.AllSupportedTransitions != null)
            {
                device.GenerateReviewTransitions = device.GenerateReviewTransitions.Union(
                    allowedTransitions.Except(device.AllSupportedTransitions)).ToList();
            }

            // Stored only after the union above, which needs the previous list.
            device.AllSupportedTransitions = allowedTransitions.ToList();

            //Update repositories
            generationFilter.Criteria =
                transitionFilter.Criteria =
                    anyTransitionFilter.Criteria = Filter.AnyOf("Transition", allowedTransitions);
        }

        /// <summary>
        /// Picks a hosting server for the device from the servers loaded in the constructor.
        /// </summary>
        private void SelectAssociatedServer()
        {
            // Plugins that do not declare a target processor type run on a server.
            var processorTypeToLoadOn = (pluginDescription as ISpecifyTargetProcessorType)?.GetTargetProcessorType() ?? ProcessorType.Server;

            // HasFlag lets a target value that includes several flags accept each matching server
            // kind. Sorting by latest heartbeat makes FirstOrDefault prefer the most recently
            // active server. This is a deferred query, re-evaluated on each enumeration.
            var serversForIntegration = servers.Where(server => processorTypeToLoadOn.HasFlag(GetProcessorType(server.ServerType))).OrderByDescending(server => server.Heartbeat);

            // The hook sees the filtered list before any reassignment below.
            OnServersLoaded(serversForIntegration);
            // Guid.Empty stands for a device with no associated server.
            var associatedServerGuid = device.AssociatedServer?.ID ?? Guid.Empty;

            if (serversForIntegration.Any())
            {
                // The server is reassigned when none is set. Unless the device runs per cluster,
                // it is also reassigned when the current one is not an online member of the list.
                // Per-cluster devices keep their server even if it is offline.
                if ((associatedServerGuid == Guid.Empty) || (device.PersistedConnectionRunMode != PersistedConnectionRunMode.PerCluster &&
                                                             serversForIntegration.Any(server => !server.IsOffline() && associatedServerGuid == server.ID) == false))
                {
                    // Prefers an online server whose type maps exactly to the target. Otherwise it
                    // falls back to the first server by heartbeat, even an offline one. Example:
                    // with target Server, an online client and an offline service, no exact online
                    // match exists, so the most recent heartbeat wins.
                    device.AssociatedServer = serversForIntegration.FirstOrDefault(server => !server.IsOffline() && processorTypeToLoadOn == GetProcessorType(server.ServerType)) ?? serversForIntegration.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Hook for derived editors to receive the servers that suit this plugin.
        /// </summary>
        protected virtual void OnServersLoaded(IEnumerable<ServerInstance> availableServers) { }

        /// <summary>
        /// Client maps to Client; every other server type, such as Service, maps to Server.
        /// </summary>
        private static ProcessorType GetProcessorType(ServerType serverType)
        {
            return serverType == ServerType.Client ? ProcessorType.Client : ProcessorType.Server;
        }

        /// <summary>
        /// Rebuilds the plugin editor. The old control is detached from its parent first so it does
        /// not stay on screen after the field is cleared.
        /// </summary>
        private void LoadAttributeEditor()
        {
            if (attributeEditor != null)
            {
                if (attributeEditor.Parent != null)
                {
                    attributeEditor.Parent.Controls.Remove(attributeEditor);
                }
                attributeEditor = null;
            }

            // Without a device, the editor stays cleared and OnDeviceChanged is not raised.
            if (device == null)
                return;

            LoadConnectionConfiguration();
            // Raised after the configuration is loaded so overrides see the new editor state.
            OnDeviceChanged();
        }

        protected virtual void OnDeviceChanged()
        {
        }

        /// <summary>
        /// The plugin must support persisted connections. A summary plugin then decides per device
        /// type; any other plugin qualifies only when the device's type equals its new-device type.
        /// </summary>
        protected bool CanHavePersistedConnection()
        {
            if (pluginDescription is IPersistedConnection)
            {
                // Unconvertible device types map to NotSet.
                var convertedType = IntegrationHelper.ConvertDeviceType(device.DeviceType, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.NotSet);
                if (pluginDescription is IIntegrationSummary integrationSummary)
                {
                    return integrationSummary.CanHavePersistedConnection(convertedType);
                }
                else
                {
                    return convertedType.Equals(pluginDescription.RetrieveNewDeviceType());
                }
            }

            return false;
        }

        /// <summary>
        /// Same pattern as CanHavePersistedConnection, but for child devices.
        /// </summary>
        protected bool CanHaveChildDevices()
        {
            if (pluginDescription is IHasChildDevices)
            {
                var convertedType = IntegrationHelper.ConvertDeviceType(device.DeviceType, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.NotSet);

                if (pluginDescription is IIntegrationSummary integrationSummary)
                {
                    var possibleChildTypes =
                        integrationSummary.GetPossibleChildTypes(convertedType);

                    // A null or empty list of child types means no children are possible.
                    if (possibleChildTypes == null)
                        return false;

                    return possibleChildTypes.Any();
                }
                else
                {
                    return convertedType.Equals(pluginDescription.RetrieveNewDeviceType());
                }
            }

            return false;
        }

        /// <summary>
        /// Same pattern, asking whether this device type can be refreshed.
        /// </summary>
        protected bool CanRefreshDevice()
        {
            if (pluginDescription is IRefreshDevice)
            {
                var convertedType = IntegrationHelper.ConvertDeviceType(device.DeviceType, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.NotSet);

                if (pluginDescription is IIntegrationSummary integrationSummary)
                {
                    return integrationSummary.CanRefreshDevice(convertedType);
                }
                else
                {
                    return convertedType.Equals(pluginDescription.RetrieveNewDeviceType());
                }
            }

            return false;
        }

        /// <summary>
        /// Either import interface is enough.
        /// </summary>
        protected bool CanImportEntities()
        {
            return pluginDescription is ISimplyImportEntities || pluginDescription is ICanImportEntities;
        }

        /// <summary>
        /// A default-editor plugin builds a configuration object from the device info. The field's
        /// value is put on the device, and a plugin editor control is created only when no
        /// configuration exists.
        /// </summary>
        public void LoadConnectionConfiguration()
        {
            if (pluginDescription is IUseDefaultConfigurationEditor defaultEditor)
            {
                connectionConfiguration =
                    defaultEditor.RetrieveAttributesForDefaultEditor(
                        device.ConvertDeviceInfo());
            }

            device.ConnectionConfiguration = connectionConfiguration;

            if (connectionConfiguration == null)
                attributeEditor = CreateAttributeEditor();
        }

        /// <summary>
        /// Delegates to the shared licensing check for this plugin.
        /// </summary>
        protected bool IsLicensed()
        {
            return IXLAVO.Integriti.Integration.Client.Util.CheckIntegrationLicensing(pluginDescription, true);
        }

        /// <summary>
        /// Writes into the label the required version licence against the current one, then the
        /// required feature licences that the session does not hold.
        /// </summary>
        protected SimpleLabelItem BuildLicenseMessage(SimpleLabelItem label)
        {
            StringBuilder missingLabels = new StringBuilder();
            missingLabels.Append(TS.Translate("The required licenses for this Integration are missing."));
            missingLabels.Append(TS.Translate($"\nRequired Version License: {licenseRequirements?.RequiredVersionLicense}   (Current: {ClientContext.ClientSession.SoftwareLicenseInfo.LicensedVersion})"));
            missingLabels.Append(TS.Translate("\nRequired Feature Licenses:"));

            StringBuilder featureLicenses = new StringBuilder();
            foreach (var featureLicense in licenseRequirements.RequiredFeatureLicenses)
            {
                // Features that are defined enum values and already licensed are skipped; all
                // others are listed.
                if (Enum.IsDefined(typeof(IXLAVO.Integriti.Common.Licensing.FeatureType), (ushort)featureLicense) && global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo,
                            (IXLAVO.Integriti.Common.Licensing.FeatureType)(int)(ushort)featureLicense)) continue;
                featureLicenses.Append(TS.Translate($" {EnumDescriptionTypeConverter.GetEnumDescription((IXLAVO.Integriti.Common.Licensing.FeatureType)(ushort)featureLicense)},"));
            }

            // Drops the trailing comma, so " A, B," becomes " A, B".
            if (featureLicenses.Length > 0)
                featureLicenses.Length -= 1;

            missingLabels.Append(featureLicenses);

            label.Text = missingLabels.ToString();
            return label;
        }

        /// <summary>
        /// The plugin's editor type must implement IAttributeEditor and derive from Control.
        /// Otherwise an error is logged and null is returned, which leaves the device with no
        /// attribute editor.
        /// </summary>
        private Control CreateAttributeEditor()
        {
            var type = pluginDescription.RetrieveEditorType(device.ConvertDeviceInfo());
            if (type == null)
                return null;

            if (!typeof(IAttributeEditor).IsAssignableFrom(type))
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.SYSTEM_ERROR, "Unable to edit attributes of selected CCTV device. Type returned is not of type IAttributeEditor");
                return null;
            }
            if (!typeof(Control).IsAssignableFrom(type))
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.SYSTEM_ERROR, "Unable to edit attributes of selected CCTV device. Type returned is not of type Control");
                return null;
            }
            // Activator.CreateInstance needs a public parameterless constructor on the editor
            // type.
            var control = Activator.CreateInstance(type) as Control;
            if (control == null) { return null; }

            control.Dock = DockStyle.Fill;

            // The hook runs before InitializeControl and before the data source is set.
            OnAttributeEditorCreated(control);

            (control as IAttributeEditor).InitializeControl(pluginDescription);

            (control as IAttributeEditor).DataSource = device.Attributes;

            return control;
        }

        protected virtual void OnAttributeEditorCreated(Control editor) { }

        /// <summary>
        /// Runs the overridable GetMarginOptions hook before persisting the device.
        /// </summary>
        protected void SaveDevice()
        {
            GetMarginOptions();
            ClientContext.ClientSession.DataServices.SaveEntity(device);
        }

        /// <summary>
        /// The order matters: editor data goes into the device, the device is saved, the service
        /// refreshes it, and the stored copy is reloaded. Any exception in these steps is shown in
        /// a message box.
        /// </summary>
        protected void RefreshDevice()
        {
            try
            {
                using (new WaitFormScope(FindForm(), IXLAVO.Util.TS.Translate("Refreshing Device"), IXLAVO.Util.TS.Translate("Please wait, this could take some time...")))
                {
                    SaveAttributes();
                    SaveDevice();
                    ClientContext.ClientSession.Services.IntegrationServices.RefreshDevice(device);
                    ReloadDevice();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, IXLAVO.Util.TS.Translate("Unable to Refresh Device"));
            }
        }

        /// <summary>
        /// Fetches the stored device by ID and passes it with the current DataSource to
        /// AssignState. LoadPlugin then rebuilds the editor.
        /// </summary>
        protected void ReloadDevice()
        {
            var newDevice = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.IntegratedDevice>(device.ID);
            IXLAVO.Util.DeepCopy.AssignState(DataSource, newDevice);
            LoadPlugin();
        }

        /// <summary>
        /// The base returns null, so OnCustomRepositoryEditor changes nothing unless this is
        /// overridden.
        /// </summary>
        protected virtual PropertyDescriptor GetRowProperty(DevExpress.XtraVerticalGrid.Rows.BaseRow row) => null;

        /// <summary>
        /// Only rows under ConnectionConfiguration are handled. The plugin's own editor for the
        /// field wins; otherwise the property's CustomEditorAttribute decides.
        /// </summary>
        protected void OnCustomRepositoryEditor(IXLAVO.UI.CustomRepositoryEditorEventArgs e)
        {
            if (!e.RowProperties.FieldName.StartsWith("ConnectionConfiguration."))
                return;

            var prop = GetRowProperty(e.RowProperties.Row);

            if (prop == null)
                return;

            if (pluginDescription is IUseDefaultConfigurationEditor customFieldInterface)
            {
                // A result that is not a RepositoryItem becomes null and falls through to the
                // attribute path.
                var repositoryItem = customFieldInterface.RetrieveCustomRepositoryEditorForField(device.ConvertDeviceInfo(), prop.Name) as RepositoryItem;

                 if (repositoryItem != null)
                 {
                     e.RepositoryItem = repositoryItem;
                     e.Handled = true;
                     return;
                 }
            }

            var repository = CreateRepositoryItem(prop.Attributes.OfType<CustomEditorAttribute>().FirstOrDefault());

            if (repository == null) return;
            e.RepositoryItem = repository;
            e.Handled = true;
        }

        /// <summary>
        /// Works in two steps: the editor kind comes from EditorType, then the items come from the
        /// attribute's subtype. Any other EditorType, or no attribute, yields null.
        /// </summary>
        private RepositoryItem CreateRepositoryItem(CustomEditorAttribute editorAttribute)
        {
            if (editorAttribute == null) return null;
            RepositoryItem repositoryItem = null;
            switch (editorAttribute.EditorType)
            {
                case EditorType.NotSpecified:
                    repositoryItem = new RepositoryItemImageComboBoxEx();
                    break;
                case EditorType.CheckedCombo:
                    repositoryItem = new RepositoryItemCheckedImageComboBoxEdit();
                    // Shows the select-all item only when the attribute allows it.
                    if (editorAttribute is CheckedComboAttribute attribute)
                    {
                        ((RepositoryItemCheckedImageComboBoxEdit)repositoryItem).SelectAllItemVisible = attribute.AllowSelectAll;
                    }
                    break;
                
            }

            if (repositoryItem == null) return null;

            switch (editorAttribute)
            {
                case EnumListAttribute enumListAttribute:
                    
                    // Fills the checked combo with the values of the attribute's enum type.
                    ActionHelpers.PopulateCheckedEnumItems((RepositoryItemCheckedComboBoxEdit)(RepositoryItemCheckedImageComboBoxEdit)repositoryItem, enumListAttribute.EnumType);
                    break;
                case IntegrationServerSelectionAttribute ias:

                    // Optional selections get a "(None)" item with a null value first.
                    if (ias.Optional)
                    {
                        ((RepositoryItemImageComboBoxEx)repositoryItem).Items.Add(new ImageComboBoxItem(TS.Translate("(None)"), null));
                    }

                    // Adds each distinct IP address across all loaded servers once.
                    foreach (var server in servers.SelectMany(instance => instance.IPAddresses.Select(address => address.IPAddress)).Distinct())
                        ((RepositoryItemImageComboBoxEx)repositoryItem).Items.Add(new ImageComboBoxItem(server));

                    break;
                case ComboBoxAttribute comboAttribute:
                    {
                        if (comboAttribute.Items == null) break;

                        // Items are sorted by display text. The checked combo takes the key as
                        // value and the text as description, and the image combo takes the text as
                        // description and the key as value.
                        foreach (var pair in comboAttribute.Items.OrderBy(item => item.Value))
                        {
                            if (repositoryItem is RepositoryItemCheckedImageComboBoxEdit rica)
                            {
                                rica.Items.Add(pair.Key, pair.Value);
                            }
                            else if (repositoryItem is RepositoryItemImageComboBoxEx rice)
                            {
                                ((RepositoryItemImageComboBoxEx)repositoryItem).Items.Add(new ImageComboBoxItem(pair.Value, pair.Key));
                            }
                        }
                    }
                    break;
            }

            return repositoryItem;
        }

        /// <summary>
        /// Only warns; the device can still be edited and saved.
        /// </summary>
        public void CheckLicensing()
        {
            if (!IsLicensed())
            {
                XtraMessageBox.Show(TS.Translate("This device will not work as it is unlicensed."), TS.Translate("Warning"),
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns null for "no opinion" and true or false to force the property's enabled state.
        /// </summary>
        protected virtual bool? IsPropertyEnabled(PropertyDescriptor property)
        {
            if (device == null || pluginDescription == null)
                return null;

            switch (property.Name)
            {
                case nameof(IntegratedDevice.GenerateReviewTransitions):
                    // Both interfaces are required.
                    return pluginDescription is ISpecifySupportedTransitions &&
                           pluginDescription is IPersistedConnection;
                case nameof(IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyIntegrationConfigurationBase.ExportDelayTime):
                    return pluginDescription is IExportCCTVFootage;
                case nameof(IntegratedDevice.AssociatedCardTemplate):
                    return CanAssociateCardTemplate();
                case nameof(IntegratedDevice.GenerationCardTemplate):
                    return CanGenerateCredentials();
                case nameof(IntegratedDevice.AutoInputRestores):
                case nameof(IntegratedDevice.AutoInputTriggers):
                case nameof(IntegratedDevice.InputRestoreMode):
                    return pluginDescription is IPersistedConnection;
                // Name is forced enabled only when the property's component is not a DBObject.
                case "Name":
                    return !typeof(DBObject).IsAssignableFrom(property.ComponentType) ? true : default(bool?);
            }
            return null;
        }

        /// <summary>
        /// Only credential-generator plugins can generate credentials.
        /// </summary>
        private bool CanGenerateCredentials() => pluginDescription is IExternalCredentialGenerator;

        /// <summary>
        /// Card templates can be associated for credential generators or controller sync providers.
        /// </summary>
        private bool CanAssociateCardTemplate() => pluginDescription is IExternalCredentialGenerator ||
                                                            pluginDescription is IThirdPartyControllerSyncProvider;

        public event EventHandler CustomizationShown;
        /// <summary>
        /// Raises CustomizationShown with the layout control's customization form as sender.
        /// </summary>
        protected void OnCustomizationRequested(object sender, EventArgs e) { CustomizationShown?.Invoke(((LayoutControl)sender).CustomizationForm, new EventArgs()); }

        /// <summary>
        /// Exposes the designer's layout control; overrides may return another.
        /// </summary>
        public virtual LayoutControl LayoutControl => layoutControl;

        /// <summary>
        /// This method and the layout methods below are no-op defaults for derived editors.
        /// </summary>
        public virtual void RestoreDefaultLayout2()
        {
        }

        public virtual string SaveLayout() => "";

        public virtual void LoadLayout(string layout)
        {
        }

        public virtual void SetCustomizationAllowed(bool allowed)
        {
        }

        public virtual void ToggleCustomizationForm()
        {
        }

        /// <summary>
        /// Saves the attributes, then checks the card templates that credential generation needs.
        /// It throws with a translated message at the first missing one.
        /// </summary>
        public virtual void RefreshNested()
        {
            SaveAttributes();

            if (CanGenerateCredentials())
            {
                if (device is BiometricSystemDevice biometricSystem)
                {
                    var readers = biometricSystem.Children.OfType<BiometricReaderDevice>();

                    // A biometric system needs a hand template if any child reader supports hand
                    // credentials.
                    if (readers.Any(reader => reader.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Hand) && biometricSystem.HandCardTemplate == null))
                        throw new Exception(TS.Translate("No Hand Generation Card Template specified"));

                    // Fingerprint readers use GenerationCardTemplate rather than a dedicated
                    // template.
                    if (readers.Any(reader => reader.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Fingerprint) && biometricSystem.GenerationCardTemplate == null))
                        throw new Exception(TS.Translate("No Fingerprint Generation Card Template specified"));

                    // Face readers need FaceCardTemplate.
                    if (readers.Any(reader => reader.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Face) && biometricSystem.FaceCardTemplate == null))
                        throw new Exception(TS.Translate("No Face Generation Card Template specified"));
                }
                else if (device is ThirdPartyIntegrationConfigurationBase thirdPartyConfiguration && !(thirdPartyConfiguration is BiometricReaderDevice) && thirdPartyConfiguration.GenerationCardTemplate == null)
                {
                    // Other third-party devices, excluding biometric readers, need a generation
                    // card template.
                    throw new Exception(TS.Translate("No Generation Card Template specified."));
                }
            }
        }

        /// <summary>
        /// Validates the configuration first. It then keeps the device's configuration in the
        /// field, serializes it through a default-editor plugin, or else copies the data from the
        /// plugin editor control.
        /// </summary>
        protected void SaveAttributes()
        {
            if (device?.ConnectionConfiguration is DeviceConnectionConfigurationBase configuration)
                configuration.ValidateConfiguration();

            if (device == null)
                return;

            if (device.ConnectionConfiguration != null)
                connectionConfiguration = device.ConnectionConfiguration;

            if (connectionConfiguration != null && pluginDescription is IUseDefaultConfigurationEditor defaultEditor)
            {
                device.Attributes = defaultEditor.SerializeDeviceAttributes(device.ConvertDeviceInfo(), connectionConfiguration);
                return;
            }

            if (attributeEditor is IAttributeEditor editor)
                device.Attributes = editor.DataSource;
        }

        /// <summary>
        /// Default results for derived editors to override.
        /// </summary>
        public virtual ValidationOutcome GetLayoutOptions() => ValidationOutcome.Clean;

        public virtual SaveResult GetMarginOptions() => SaveResult.Completed;

        public virtual SaveResult GetPaddingOptions() => SaveResult.Completed;
    }
}
