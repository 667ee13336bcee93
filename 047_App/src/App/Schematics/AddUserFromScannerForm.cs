/*
 * Collects a person's identity data from an ID scanner and copies it onto a User record. On load
 * the form lists each installed plugin whose new device type is ScannerSystem. Picking one loads
 * that plugin's ScannerSystem rows for this host, asks the viewer process over IPC for their child
 * devices, and fills the device list. Picking a device starts the ScannerIntegrationViewer and
 * loads the document types it supports. The Scan button reads the chosen document, shows its
 * fields and photo, and saves the most recent plugin and device ids in the current user's registry
 * so later sessions preselect them. ShowForUser opens the form as a modal dialog and writes the
 * scanned values onto the given User only when it returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.XML;
using Microsoft.Win32;
using IXLAVO.Util;
using User = IXLAVO.Integriti.DbObjects.User;
using Util = IXLAVO.Integriti.Integration.Client.Util;

namespace App.Schematics
{
    /// <summary>
    /// A modal dialog whose handlers share the selected plugin, the loaded systems, the live scan
    /// control and the last scan result, so a selection made in one step feeds the next.
    /// </summary>
    public class AddUserFromScannerForm : XtraForm
    {
        /// <summary>
        /// Hosts the live scanner session. It is added to Controls when a device connects, and
        /// TryFinaliseScanning removes and disposes it.
        /// </summary>
        private ScannerIntegrationViewer m_scanControl;
        /// <summary>
        /// ScannerSystem rows for the selected plugin on this host. ConnectScanControl looks up a
        /// device's parent here to choose local or remote processing.
        /// </summary>
        private List<ScannerSystem> m_scannerSystems;
        /// <summary>
        /// The selected scanner plugin. Its PluginId is part of the registry name for the last-used
        /// device list, so each plugin keeps its own device history.
        /// </summary>
        private IPluginDescription m_plugin;
        /// <summary>
        /// The last successful scan. ShowForUser reads it after an OK result; when no scan happened
        /// it is null and fillInUserDetails changes nothing.
        /// </summary>
        private ScanIdRequestResult m_scanIdRequestResult;
        private Photograph m_userPhoto;
        /// <summary>
        /// Caps how many ids each registry list keeps. For example, ids [D,C,B,A] are saved as
        /// D|C|B.
        /// </summary>
        private const int m_maxLastUsedRegTrackCount = 3;
        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private SimpleButton btnSave;
        private SimpleButton btnScan;
        private LayoutControlItem m_scanBtnLayoutControlItem;
        private LayoutControlItem m_okBtnLayoutControlItem;
        private LayoutControlGroup m_userIdInfoLayoutControlGroup;
        private LayoutControlGroup m_settingsLayoutControlGroup;
        private PhotoEditor m_userPictureEdit;
        private LayoutControlItem m_pictureEditLayoutControlItem;
        private ImageComboBoxEdit m_selectIdTypeComboBoxEdit;
        private LayoutControlItem m_selectIdTypeLayoutControlItem;
        private ImageComboBoxEdit m_selectDeviceComboBoxEdit;
        private LayoutControlItem m_selectDeviceLayoutControlItem;
        private GridControl m_scanDataGridControl;
        private LayoutControlItem m_scanDataGridLayoutControlItem;
        private GridView m_scanDataGridView;
        private SimpleButton btnEditScannerDevice;
        private LayoutControlItem m_editScannerDeviceLayoutControlItem;
        private ImageComboBoxEdit m_selectPluginImageComboBoxEdit;
        private LayoutControlItem m_selectPluginLayoutControlItem;
        /// <summary>
        /// Device ids, most recent first. Selecting a device moves its id to index 0, and
        /// restoreLastUsedDevice appends the ids read from the registry.
        /// </summary>
        private List<Guid> m_lastUsedDeviceIds = new List<Guid>();
        /// <summary>
        /// Plugin ids kept in the same most-recent-first order as m_lastUsedDeviceIds.
        /// </summary>
        private List<Guid> m_lastUsedPluginIds = new List<Guid>();

        /// <summary>
        /// The property is private, but ShowForUser can still read it because that code runs inside
        /// this class.
        /// </summary>
        private ScanIdRequestResult ScanIdRequestResult
        {
            get => m_scanIdRequestResult;
            set => m_scanIdRequestResult = value;
        }

        /// <summary>
        /// The Photograph built from the last scan's PhotoData. fillInUserDetails assigns this
        /// object to the user.
        /// </summary>
        public Photograph UserPhoto
        {
            get => m_userPhoto;
            set => m_userPhoto = value;
        }

        /// <summary>
        /// The scan control is created once here and only joins the form's controls when a device
        /// is connected.
        /// </summary>
        public AddUserFromScannerForm()
        {
            InitializeComponent();
            m_scanControl = new ScannerIntegrationViewer();
            m_scannerSystems = new List<ScannerSystem>();
        }

        /// <summary>
        /// Runs PreLoadScanners behind a wait dialog. Any plugin it preselects starts the loading
        /// work in the change handlers while the dialog is still showing.
        /// </summary>
        private void ScanUserForm_Load(object sender, EventArgs e)
        {
            using (new WaitFormScope(TS.TranslateFS("Loading"), TS.Translate("Loading scanner integrations, please wait...")))
            {
                PreLoadScanners();
            }
        }

        /// <summary>
        /// Tears down any running viewer whether the form closes through OK, Cancel or one of the
        /// error paths that call Close.
        /// </summary>
        private void ScanUserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            TryFinaliseScanning();
        }

        private void m_selectPluginImageComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // EditValue holds the IPluginDescription that PreLoadScanners stored as each
                // item's value.
                m_plugin = m_selectPluginImageComboBoxEdit.EditValue as IPluginDescription;

                // Licensing is checked before anything else. An unlicensed plugin falls to the
                // catch block, which logs the error, shows the message and closes the whole form.
                if (!Util.CheckIntegrationLicensing(m_plugin, false))
                {
                    throw new Exception("Scanner Integration " + m_plugin.PluginName + " is not licensed");
                }

                // Store this in the list of last used scanner systems
                m_lastUsedPluginIds.Remove(m_plugin.PluginId);
                // Keeps the list ordered by recency without duplicates: with [A,B,C], choosing B
                // gives [A,C] after the removal and [B,A,C] after the insert.
                m_lastUsedPluginIds.Insert(0, m_plugin.PluginId);

                // Only scanner systems registered under this machine's host name and this plugin
                // id qualify, so systems set up on other workstations never appear.
                var criteria = Filter.And(Filter.Equal("HostName", IXLAVO.Integriti.Common.Util.GetHostName()), Filter.Equal("PluginGuid", m_plugin.PluginId));
                m_scannerSystems = ClientContext.ClientSession.DataServices.CreateQuery<ScannerSystem>()?.Where(criteria)?.List();

                // A null query result and an empty list are both reported as missing
                // configuration.
                if (m_scannerSystems == null || !m_scannerSystems.Any())
                {
                    throw new Exception("Could not find any configured scanner systems for " + m_plugin.PluginName + ", configure a scanner system and try again");
                }

                GetScannerDevices(m_scannerSystems);
            }
            catch (Exception pluginException)
            {
                Log.WriteException(LogLevel.Critical, pluginException, $"Failed to load scanner systems for '{m_plugin?.PluginId}'");
                MessageBox.Show(pluginException.Message,
                                "Failed to load scanner systems",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                Close();
            }
        }

        /// <summary>
        /// Opens the endpoint editor for the selected device. EntityDetailsForm returns without
        /// doing anything when no endpoint is selected.
        /// </summary>
        private void btnEditScannerDevice_Click(object sender, EventArgs e)
        {
            EntityDetailsForm(m_selectDeviceComboBoxEdit.EditValue as IntegratedDeviceEndpoint);
        }

        private void m_selectDeviceComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Values that are not endpoints, such as null, leave the current connection as it is.
            if (!(m_selectDeviceComboBoxEdit.EditValue is IntegratedDeviceEndpoint deviceEndpoint))
            {
                return;
            }

            // Store this in the list of last used devices
            m_lastUsedDeviceIds.Remove(deviceEndpoint.ID);
            // Same most-recent-first reordering as for plugins: the chosen id moves to the front.
            m_lastUsedDeviceIds.Insert(0, deviceEndpoint.ID);

            DeviceInfo deviceInfo = IntegrationHelper.ConvertDeviceInfo(deviceEndpoint); // We can do this because every endpoint will obviously have a parent integration system.

            // The connection must happen first, because LoadScannerCapabilities queries the viewer
            // that ConnectScanControl starts.
            ConnectScanControl(deviceInfo);
            LoadScannerCapabilities();
        }

        /// <summary>
        /// Hides the row whose PropertyName is Photo, since the picture editor shows the image.
        /// Every other row keeps its default visibility because e.Handled stays false for it.
        /// </summary>
        private void m_scanDataGridView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            var dataSource = m_scanDataGridView.DataSource as List<ScanIdDataPropertyInfo>;
            if (dataSource == null || !dataSource.Any()) return;

            // e.ListSourceRow indexes the bound list directly, which is why the data source is
            // cast back to List<ScanIdDataPropertyInfo>.
            var record = dataSource[e.ListSourceRow];
            if (record.PropertyName != "Photo") return;

            e.Visible = false;
            e.Handled = true;
        }

        #region Event Handlers

        /// <summary>
        /// Returns true when at least one ScannerSystem is stored for this host under the first
        /// scanner plugin returned. Other scanner plugins are not checked, and the result is false
        /// when no scanner plugin is installed.
        /// </summary>
        public static bool IsScannerConfigured()
        {
            var scannerIntegrations = IntegrationManager.Instance.PluginsManager.GetPlugins()?.Where((pluginDesc) => pluginDesc.RetrieveNewDeviceType() == DeviceType.ScannerSystem);
            if (scannerIntegrations?.Any() != true)
            {
                return false;
            }

            AggregateExpression criteria = Filter.And(Filter.Equal("HostName", IXLAVO.Integriti.Common.Util.GetHostName()), Filter.Equal("PluginGuid", scannerIntegrations.FirstOrDefault().PluginId));

            List<ScannerSystem> systems = ClientContext.ClientSession.DataServices.CreateQuery<ScannerSystem>()?.Where(criteria)?.List();
            if (systems == null)
            {
                return false;
            }

            return systems.Any();
        }

        /// <summary>
        /// Blocks on the modal dialog. The User is changed only when the dialog returns OK, which
        /// the Save button produces through its DialogResult.
        /// </summary>
        public static void ShowForUser(User selectedUser)
        {
            using (AddUserFromScannerForm scanWizard = new AddUserFromScannerForm())
            {
                if (scanWizard.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                scanWizard.fillInUserDetails(selectedUser, scanWizard.ScanIdRequestResult);
                scanWizard.BringToFront();
            }
        }

        /// <summary>
        /// Returns without changes when there is no user or no scanned properties. Each property is
        /// offered to the custom fields first; any other PropertyName is treated as a public User
        /// property, and its string value is converted to that property's type by
        /// DBObjectXMLSerializer.
        /// </summary>
        private void fillInUserDetails(User user, ScanIdRequestResult scanResult)
        {
            if (user == null || scanResult?.ScannerDataProperties?.Any() != true) return;

            user.Photo = UserPhoto; // Assign the photo class (not the image) to the user 

            foreach (var property in scanResult.ScannerDataProperties)
            {
                // Check for custom fields along the way, they aren't IXLAVO Dbobject members, they need to be applied differently
                if (ApplyPropertyIfCustomField(user, property)) continue;

                var pInfo = typeof(User).GetProperty(property.PropertyName);
                pInfo.SetValue(user, DBObjectXMLSerializer.ConvertFromString(property.PropertyValue, pInfo.PropertyType));
            }
        }

        /// <summary>
        /// Returns true when PropertyName matches a cached custom field definition, after parsing
        /// the string according to the field's type. For example, a Long field holding "42" becomes
        /// the long 42. The Parse calls throw on malformed text, and nothing here catches that
        /// exception.
        /// </summary>
        private static bool ApplyPropertyIfCustomField(User user, ScanIdDataPropertyInfo propertyInfo)
        {
            var customFieldDefinition = DBObjectTypeInfo.GetCachedCustomFieldDefinition(propertyInfo.PropertyName);
            if (customFieldDefinition == null) return false;

            // The editor type stored on the definition is mapped to a FieldType, which selects the
            // parser below.
            FieldType fieldType = CustomFieldValue.FieldTypeFromEditorType(customFieldDefinition.FieldType);

            object value = null;
            switch (fieldType)
            {
                case FieldType.Double:
                    value = double.Parse(propertyInfo.PropertyValue);
                    break;

                case FieldType.Long:
                    value = long.Parse(propertyInfo.PropertyValue);
                    break;

                case FieldType.Guid:
                    value = Guid.Parse(propertyInfo.PropertyValue);
                    break;

                case FieldType.DateTimeOffset:
                    value = DateTimeOffset.Parse(propertyInfo.PropertyValue);
                    break;

                case FieldType.DateTime:
                    value = DateTime.Parse(propertyInfo.PropertyValue);
                    break;

                case FieldType.Boolean:
                    value = bool.Parse(propertyInfo.PropertyValue);
                    break;

                // String fields and any type not listed above keep the raw scanned text.
                case FieldType.String:
                default:
                    value = propertyInfo.PropertyValue;
                    break;
            }

            user.CustomFieldAccessor.SetValue(propertyInfo.PropertyName, value, FieldType.String);
            return true;
        }

        /// <summary>
        /// Shows a modal item editor bound to the endpoint object itself, so edits apply to that
        /// instance.
        /// </summary>
        private void EntityDetailsForm(IntegratedDeviceEndpoint iDevice)
        {
            if (iDevice == null) return;

            using (ItemEditorForm formWrapper = new ItemEditorForm(new ObjectEditorProvider()))
            {
                formWrapper.DataSource = iDevice; // Set the Endpoint so it picks up all the values we have retrieved from the server
                formWrapper.ShowDialog();
            }
        }

        private void ConnectScanControl(DeviceInfo deviceInfo)
        {
            // Any earlier viewer is torn down first, so only one scan control is attached at a
            // time.
            TryFinaliseScanning();
            Controls.Add(m_scanControl);

            ScannerSystem scannerSystem = m_scannerSystems?.FirstOrDefault(system => system.ID == deviceInfo.ParentDevice?.ID);
            // A parent system whose associated server is a ThickViewer is processed locally.
            // Everything else, including a device with no matching system, is processed remotely.
            ProcessorType processingMode = scannerSystem?.AssociatedServer?.ServerType == ServerType.ThickViewer ? ProcessorType.LocalViewer : ProcessorType.RemoteViewer;

            // When no system matches, the selected plugin's id is used as the plugin GUID.
            m_scanControl.StartViewer(scannerSystem, deviceInfo, scannerSystem?.PluginGuid ?? m_plugin.PluginId, processingMode);
        }

        /// <summary>
        /// Fills the plugin list and lets restoreLastUsedScanner pick an entry. If no scanner
        /// plugin is installed, or any step fails, the error is logged and shown and the form
        /// closes.
        /// </summary>
        private void PreLoadScanners()
        {
            try
            {
                var scannerPlugins = IntegrationManager.Instance.PluginsManager.GetPlugins()?.Where((pluginDesc) => pluginDesc.RetrieveNewDeviceType() == DeviceType.ScannerSystem)?.ToList() ?? new List<IPluginDescription>();

                if (!scannerPlugins.Any())
                {
                    throw new Exception("Could not find any scanner integrations, install a scanner integration and try again.");
                }

                m_selectPluginImageComboBoxEdit.Properties.BeginUpdate();

                foreach (IPluginDescription plugin in scannerPlugins)
                {
                    m_selectPluginImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(plugin.PluginName, plugin));
                }

                // Automatically select the last used integration here
                restoreLastUsedScanner();

                m_selectPluginImageComboBoxEdit.Properties.EndUpdate();
            }
            catch (Exception pluginException)
            {
                Log.WriteException(LogLevel.Critical, pluginException, "Failed to load scanner integrations");
                MessageBox.Show(pluginException.Message,
                    "Failed to load scanner integrations",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                Close();
            }
        }

        /// <summary>
        /// Asks the viewer process, local or remote as in ConnectScanControl, for each system's
        /// child devices. Devices reported for other hosts are dropped, and the rest are upserted
        /// as endpoints, overwriting existing rows. The endpoints from all systems fill the device
        /// list; if none are found, or anything fails, the error is logged and shown and the form
        /// closes.
        /// </summary>
        private void GetScannerDevices(List<ScannerSystem> scanSystems)
        {
            try
            {
                var scannerDevices = new List<IntegratedDeviceEndpoint>();
                // Retrieves scanner device information from a range of scanner systems then retrieves their children endpoints

                var (localDevices, pluginDescription) = IntegrationHelper.ValidateDeviceAndRetrieveInterface<IHasLocalChildDevices>(IntegrationManager.Instance.PluginsManager, m_plugin.PluginId, true);

                foreach (var system in scanSystems)
                {
                    var isLocal = system.AssociatedServer?.ServerType == ServerType.ThickViewer;
                    ProcessorType processingMode = isLocal ? ProcessorType.LocalViewer : ProcessorType.RemoteViewer;

                    DeviceInfo scannerSystemInfo = IntegrationHelper.ConvertDeviceInfo(system);

                    // Transact waits up to 10000 ms. A null reply, including the case where no
                    // message channel exists for the mode, is treated as a timeout and aborts the
                    // whole load.
                    var response = IntegrationManager.Instance.ViewerManager.RetrieveMessageSync(processingMode)?.Transact<GetChildDevicesIPCMessageReply>(
                            new GetChildDevicesIPCMessage(processingMode) { RequestParams = new GetChildDevicesRequestParams(scannerSystemInfo, pluginDescription.PluginId) },
                            10000 // wait a maximum of 10 seconds
                            );

                    if (response == null)
                    {
                        throw new Exception($"Timed out waiting for a response from the server while retrieving scanner devices for '{system}");
                    }

                    // Remove the scanner devices that belong to other hosts
                    response.ChildDevices.RemoveAll((device) => device is ScannerDeviceInfo scannerDevice && scannerDevice.HostName != IXLAVO.Integriti.Common.Util.GetHostName());

                    // If we have valid child device responses, Get them from the DB and push them to the grid
                    if (response.ChildDevices?.Any() == true)
                    {
                        // Limits the endpoint access to this system's non-standalone devices for
                        // this host. GetAndUpsertChildren receives it as its data access scope.
                        var criteria = Filter.And(
                            Filter.Equal("Parent", system),
                            Filter.Equal("IsStandaloneDevice", false),
                            Filter.Equal("HostName", IXLAVO.Integriti.Common.Util.GetHostName())
                        );

                        // This will also refresh the child devices, in this use case, Scanner systems will NOT have children devices so will not do anything special
                        var childEndpoints = IntegrationHelper.GetAndUpsertChildren(new ActionHelpers.EndpointDataAccess(ClientContext.ClientSession.DataServices, criteria), system, pluginDescription, response.ChildDevices, RefreshChildDevicesBehaviour.OverwriteExisting);
                        scannerDevices.AddRange(childEndpoints);
                    }
                }

                if (!scannerDevices.Any())
                {
                    throw new Exception("Could not find any scanner devices");
                }

                m_selectDeviceComboBoxEdit.Properties.BeginUpdate();

                foreach (IntegratedDeviceEndpoint device in scannerDevices)
                {
                    m_selectDeviceComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(device.Name, device));
                }

                // Automatically select the last used scanner here
                restoreLastUsedDevice();

                // If no remembered device matched, the first device in the list is selected.
                if (m_selectDeviceComboBoxEdit.EditValue == null)
                {
                    m_selectDeviceComboBoxEdit.SelectedIndex = 0;
                    m_editScannerDeviceLayoutControlItem.Visibility = LayoutVisibility.Never;
                }

                m_editScannerDeviceLayoutControlItem.Visibility = LayoutVisibility.Always;
                m_selectDeviceComboBoxEdit.Properties.EndUpdate();
            }
            catch (Exception pluginException)
            {
                Log.WriteException(LogLevel.Critical, pluginException, $"Failed to refresh and populate scanner devices for using Integration '{m_plugin?.PluginId}'");
                MessageBox.Show(pluginException.Message,
                    "Failed to refresh and populate scanner devices",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                Close();
            }
        }

        /// <summary>
        /// Reads the pipe-separated GUID list stored under the per-plugin name and skips entries
        /// that don't parse: "A|junk|B" appends A and B. It then selects the device whose ID equals
        /// the first id. If that device is no longer listed, EditValue becomes null and
        /// GetScannerDevices falls back to index 0. Any failure is swallowed so that loading
        /// continues.
        /// </summary>
        private void restoreLastUsedDevice()
        {
            try
            {
                if (!RegistryHelper.TryGetValue(Registry.CurrentUser, RegistryKeys.HCSDKeys, getLastUsedDeviceRegKey(), out var lastUsedDeviceStrObj)) return;

                var deviceStrings = (lastUsedDeviceStrObj as string)?.Split('|');
                if (deviceStrings == null || !deviceStrings.Any()) return;

                foreach (var devStr in deviceStrings)
                {
                    if (!Guid.TryParse(devStr, out var guidStr)) continue;
                    m_lastUsedDeviceIds.Add(guidStr);
                }

                if (m_lastUsedDeviceIds.Any())
                {
                    m_selectDeviceComboBoxEdit.EditValue =
                            m_selectDeviceComboBoxEdit.Properties.Items?.Select(i => i.Value as IntegratedDeviceEndpoint).FirstOrDefault(dev => dev.ID == m_lastUsedDeviceIds.FirstOrDefault());
                }
            }
            catch (Exception)
            {
                // Not important enough to tell the user or make a big fuss
            }
        }

        /// <summary>
        /// Works like restoreLastUsedDevice but for plugins. With no stored value it returns before
        /// selecting anything. A stored value with no valid GUID selects the first plugin.
        /// </summary>
        private void restoreLastUsedScanner()
        {
            try
            {
                if (!RegistryHelper.TryGetValue(Registry.CurrentUser, RegistryKeys.HCSDKeys, getLastUsedScannerRegKey(), out var lastUsedPluginStrObj)) return;

                var pluginStrings = (lastUsedPluginStrObj as string)?.Split('|');
                if (pluginStrings == null || !pluginStrings.Any()) return;

                foreach (var plugStr in pluginStrings)
                {
                    if (!Guid.TryParse(plugStr, out var guidStr)) continue;
                    m_lastUsedPluginIds.Add(guidStr);
                }

                if (m_lastUsedPluginIds.Any())
                {
                    m_selectPluginImageComboBoxEdit.EditValue = m_selectPluginImageComboBoxEdit.Properties.Items?.Select(i => i.Value as IPluginDescription).FirstOrDefault(plug => plug.PluginId == m_lastUsedPluginIds.FirstOrDefault());
                }
                else
                {
                    m_selectPluginImageComboBoxEdit.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// A fixed name shared by all plugins, so only one plugin history is kept per Windows user.
        /// </summary>
        private string getLastUsedScannerRegKey()
        {
            return $"LastUsedScannerPlugin";
        }

        /// <summary>
        /// Includes the selected plugin's id, as in LastUsedScannerDevice_&lt;plugin
        /// id&gt;_ScannerDeviceInfo, so each plugin has its own device history.
        /// </summary>
        private string getLastUsedDeviceRegKey()
        {
            return $"LastUsedScannerDevice_{m_plugin?.PluginId}_{nameof(ScannerDeviceInfo)}";
        }

        /// <summary>
        /// Each document type becomes an item: Item1 is the caption, and Item2 is the value later
        /// passed to ReadScannerId. The first item is preselected. A failure here is shown, but
        /// unlike the loading steps it does not close the form.
        /// </summary>
        private void LoadScannerCapabilities()
        {
            try
            {
                var scannerCapabilities = m_scanControl.GetScannerCapabilities(); // The Scan Controller is already connected to the scanner at this point
                if (scannerCapabilities == null)
                {
                    throw new Exception("Unable to retrieve the scanner capabilities");
                }

                m_selectIdTypeComboBoxEdit.Properties.BeginUpdate();

                foreach (var dType in scannerCapabilities.DocumentTypes)
                {
                    m_selectIdTypeComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(dType.Item1, dType.Item2));
                }

                m_selectIdTypeComboBoxEdit.SelectedIndex = 0;

                m_selectIdTypeComboBoxEdit.Properties.EndUpdate();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message,
                    "Failed to get the scanner capabilities",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Scans using the selected document type's value, or null when none is selected, then
        /// binds the returned properties to the grid and shows the photo. The recent-use lists are
        /// written only after all of this succeeds, so if ReadScannerId throws, the previous result
        /// and the registry values are kept.
        /// </summary>
        private void m_scanControlButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (new WaitFormScope(TS.TranslateFS("Scanning"), TS.Translate("Scanning Document, please wait...")))
                {
                    ScanIdRequestResult = m_scanControl.ReadScannerId(((m_selectIdTypeComboBoxEdit.SelectedItem as ImageComboBoxItem)?.Value));

                    m_scanDataGridControl.DataSource = ScanIdRequestResult.ScannerDataProperties;

                    // This wraps the scanned bytes in a new Photograph each scan;
                    // fillInUserDetails hands that object to the user.
                    UserPhoto = new Photograph { ImageData = ScanIdRequestResult.PhotoData };
                    m_userPictureEdit.EditValue = UserPhoto.ImageData;

                    // Set it to the last selected device and plugin since they worked this long
                    RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.HCSDKeys, getLastUsedDeviceRegKey(), string.Join("|", m_lastUsedDeviceIds.Take(m_maxLastUsedRegTrackCount)));
                    // Plugin ids are saved the same way under the fixed name: [P2,P1] is written
                    // as P2|P1.
                    RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.HCSDKeys, getLastUsedScannerRegKey(), string.Join("|", m_lastUsedPluginIds.Take(m_maxLastUsedRegTrackCount)));
                }
            }
            catch (System.Exception exception)
            {
                MessageBox.Show(exception.Message,
                    TS.TranslateFS("Unable to retrieve identification data from scanner"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Does anything only while a viewer is active. It detaches and disposes the scan control
        /// and clears the document types, which LoadScannerCapabilities refills for the next
        /// device.
        /// </summary>
        private void TryFinaliseScanning()
        {
            if (m_scanControl?.HasViewer() != true) return;

            Controls.Remove(m_scanControl);
            m_scanControl.Dispose();
            m_selectIdTypeComboBoxEdit.Properties.Items.Clear();
        }

        #endregion Event Handlers

        #region Translation Protection

        /// <summary>
        /// Releases the components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Translation Protection

        /// <summary>
        /// Builds the layout: a settings group with plugin, device (with its edit button) and
        /// document-type pickers, above an identification group with the photo and the field grid,
        /// and Scan and OK buttons at the bottom. It also wires the change handlers that drive the
        /// selection chain and gives OK a DialogResult of OK, which closes the modal form with the
        /// result ShowForUser checks.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new LayoutControl();
            this.m_selectPluginImageComboBoxEdit = new ImageComboBoxEdit();
            this.btnEditScannerDevice = new SimpleButton();
            this.m_scanDataGridControl = new GridControl();
            this.m_scanDataGridView = new GridView();
            this.m_selectDeviceComboBoxEdit = new ImageComboBoxEdit();
            this.m_selectIdTypeComboBoxEdit = new ImageComboBoxEdit();
            this.m_userPictureEdit = new PhotoEditor();
            this.btnSave = new SimpleButton();
            this.btnScan = new SimpleButton();
            this.Root = new LayoutControlGroup();
            this.m_scanBtnLayoutControlItem = new LayoutControlItem();
            this.m_okBtnLayoutControlItem = new LayoutControlItem();
            this.m_userIdInfoLayoutControlGroup = new LayoutControlGroup();
            this.m_pictureEditLayoutControlItem = new LayoutControlItem();
            this.m_scanDataGridLayoutControlItem = new LayoutControlItem();
            this.m_settingsLayoutControlGroup = new LayoutControlGroup();
            this.m_selectIdTypeLayoutControlItem = new LayoutControlItem();
            this.m_selectDeviceLayoutControlItem = new LayoutControlItem();
            this.m_editScannerDeviceLayoutControlItem = new LayoutControlItem();
            this.m_selectPluginLayoutControlItem = new LayoutControlItem();
            ((ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)(this.m_selectPluginImageComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_scanDataGridControl)).BeginInit();
            ((ISupportInitialize)(this.m_scanDataGridView)).BeginInit();
            ((ISupportInitialize)(this.m_selectDeviceComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_selectIdTypeComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_userPictureEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.Root)).BeginInit();
            ((ISupportInitialize)(this.m_scanBtnLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.m_okBtnLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.m_userIdInfoLayoutControlGroup)).BeginInit();
            ((ISupportInitialize)(this.m_pictureEditLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.m_scanDataGridLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.m_settingsLayoutControlGroup)).BeginInit();
            ((ISupportInitialize)(this.m_selectIdTypeLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.m_selectDeviceLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.m_editScannerDeviceLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.m_selectPluginLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.m_selectPluginImageComboBoxEdit);
            this.layoutControl1.Controls.Add(this.btnEditScannerDevice);
            this.layoutControl1.Controls.Add(this.m_scanDataGridControl);
            this.layoutControl1.Controls.Add(this.m_selectDeviceComboBoxEdit);
            this.layoutControl1.Controls.Add(this.m_selectIdTypeComboBoxEdit);
            this.layoutControl1.Controls.Add(this.m_userPictureEdit);
            this.layoutControl1.Controls.Add(this.btnSave);
            this.layoutControl1.Controls.Add(this.btnScan);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(957, 170, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new Size(616, 475);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // m_selectPluginImageComboBoxEdit
            // 
            this.m_selectPluginImageComboBoxEdit.Location = new Point(142, 45);
            this.m_selectPluginImageComboBoxEdit.Name = "m_selectPluginImageComboBoxEdit";
            this.m_selectPluginImageComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.m_selectPluginImageComboBoxEdit.Size = new Size(450, 20);
            this.m_selectPluginImageComboBoxEdit.StyleController = this.layoutControl1;
            this.m_selectPluginImageComboBoxEdit.TabIndex = 24;
            this.m_selectPluginImageComboBoxEdit.EditValueChanged += new EventHandler(this.m_selectPluginImageComboBoxEdit_EditValueChanged);
            // 
            // btnEditScannerDevice
            // 
            this.btnEditScannerDevice.ImageOptions.SvgImage = ImageResources.CCTV_Settings;
            this.btnEditScannerDevice.Location = new Point(566, 69);
            this.btnEditScannerDevice.Name = "btnEditScannerDevice";
            this.btnEditScannerDevice.Size = new Size(26, 24);
            this.btnEditScannerDevice.StyleController = this.layoutControl1;
            this.btnEditScannerDevice.TabIndex = 23;
            this.btnEditScannerDevice.ToolTip = "Edit Scanner Device";
            this.btnEditScannerDevice.Click += new EventHandler(this.btnEditScannerDevice_Click);
            // 
            // m_scanDataGridControl
            // 
            this.m_scanDataGridControl.Location = new Point(200, 166);
            this.m_scanDataGridControl.MainView = this.m_scanDataGridView;
            this.m_scanDataGridControl.Name = "m_scanDataGridControl";
            this.m_scanDataGridControl.Size = new Size(392, 231);
            this.m_scanDataGridControl.TabIndex = 22;
            this.m_scanDataGridControl.ViewCollection.AddRange(new BaseView[] { this.m_scanDataGridView });
            // 
            // m_scanDataGridView
            // 
            this.m_scanDataGridView.GridControl = this.m_scanDataGridControl;
            this.m_scanDataGridView.Name = "m_scanDataGridView";
            this.m_scanDataGridView.CustomRowFilter += new RowFilterEventHandler(this.m_scanDataGridView_CustomRowFilter);
            // 
            // m_selectDeviceComboBoxEdit
            // 
            this.m_selectDeviceComboBoxEdit.Location = new Point(142, 69);
            this.m_selectDeviceComboBoxEdit.Name = "m_selectDeviceComboBoxEdit";
            this.m_selectDeviceComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.m_selectDeviceComboBoxEdit.Size = new Size(420, 20);
            this.m_selectDeviceComboBoxEdit.StyleController = this.layoutControl1;
            this.m_selectDeviceComboBoxEdit.TabIndex = 21;
            this.m_selectDeviceComboBoxEdit.EditValueChanged += new EventHandler(this.m_selectDeviceComboBoxEdit_EditValueChanged);
            // 
            // m_selectIdTypeComboBoxEdit
            // 
            this.m_selectIdTypeComboBoxEdit.Location = new Point(142, 97);
            this.m_selectIdTypeComboBoxEdit.Name = "m_selectIdTypeComboBoxEdit";
            this.m_selectIdTypeComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.m_selectIdTypeComboBoxEdit.Size = new Size(450, 20);
            this.m_selectIdTypeComboBoxEdit.StyleController = this.layoutControl1;
            this.m_selectIdTypeComboBoxEdit.TabIndex = 20;
            // 
            // m_userPictureEdit
            // 
            this.m_userPictureEdit.Location = new Point(24, 166);
            this.m_userPictureEdit.Name = "m_userPictureEdit";
            this.m_userPictureEdit.Properties.EditMenuItemAlwaysEnabled = true;
            this.m_userPictureEdit.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            this.m_userPictureEdit.Size = new Size(172, 231);
            this.m_userPictureEdit.StyleController = this.layoutControl1;
            this.m_userPictureEdit.TabIndex = 18;
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = DialogResult.OK;
            this.btnSave.Location = new Point(310, 413);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(294, 50);
            this.btnSave.StyleController = this.layoutControl1;
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = TS.Translate("Ok");
            // 
            // btnScan
            // 
            this.btnScan.Location = new Point(12, 413);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new Size(294, 50);
            this.btnScan.StyleController = this.layoutControl1;
            this.btnScan.TabIndex = 10;
            this.btnScan.Text = TS.Translate("Scan Identification");
            this.btnScan.Click += new EventHandler(this.m_scanControlButton_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[] {
            this.m_scanBtnLayoutControlItem,
            this.m_okBtnLayoutControlItem,
            this.m_userIdInfoLayoutControlGroup,
            this.m_settingsLayoutControlGroup});
            this.Root.Name = "Root";
            this.Root.Size = new Size(616, 475);
            this.Root.TextVisible = false;
            // 
            // m_scanBtnLayoutControlItem
            // 
            this.m_scanBtnLayoutControlItem.Control = this.btnScan;
            this.m_scanBtnLayoutControlItem.Location = new Point(0, 401);
            this.m_scanBtnLayoutControlItem.MinSize = new Size(78, 26);
            this.m_scanBtnLayoutControlItem.Name = "ScanBtnLayoutControlItem";
            this.m_scanBtnLayoutControlItem.Size = new Size(298, 54);
            this.m_scanBtnLayoutControlItem.SizeConstraintsType = SizeConstraintsType.Custom;
            this.m_scanBtnLayoutControlItem.Text = TS.Translate("ScanBtnlayoutControlItem");
            this.m_scanBtnLayoutControlItem.TextSize = new Size(0, 0);
            this.m_scanBtnLayoutControlItem.TextVisible = false;
            // 
            // m_okBtnLayoutControlItem
            // 
            this.m_okBtnLayoutControlItem.Control = this.btnSave;
            this.m_okBtnLayoutControlItem.Location = new Point(298, 401);
            this.m_okBtnLayoutControlItem.MinSize = new Size(78, 26);
            this.m_okBtnLayoutControlItem.Name = "OKBtnlayoutControlItem";
            this.m_okBtnLayoutControlItem.Size = new Size(298, 54);
            this.m_okBtnLayoutControlItem.SizeConstraintsType = SizeConstraintsType.Custom;
            this.m_okBtnLayoutControlItem.Text = TS.Translate("OkBtnlayoutControlItem");
            this.m_okBtnLayoutControlItem.TextSize = new Size(0, 0);
            this.m_okBtnLayoutControlItem.TextVisible = false;
            // 
            // m_userIdInfoLayoutControlGroup
            // 
            this.m_userIdInfoLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
            this.m_pictureEditLayoutControlItem,
            this.m_scanDataGridLayoutControlItem});
            this.m_userIdInfoLayoutControlGroup.Location = new Point(0, 121);
            this.m_userIdInfoLayoutControlGroup.Name = "UserIdInfoLayoutControlGroup";
            this.m_userIdInfoLayoutControlGroup.Size = new Size(596, 280);
            this.m_userIdInfoLayoutControlGroup.Text = TS.Translate("User Identification Info");
            // 
            // m_pictureEditLayoutControlItem
            // 
            this.m_pictureEditLayoutControlItem.Control = this.m_userPictureEdit;
            this.m_pictureEditLayoutControlItem.Location = new Point(0, 0);
            this.m_pictureEditLayoutControlItem.Name = "PictureEditLayoutControlItem";
            this.m_pictureEditLayoutControlItem.Size = new Size(176, 235);
            this.m_pictureEditLayoutControlItem.Text = TS.Translate("PictureEditLayoutControlItem");
            this.m_pictureEditLayoutControlItem.TextSize = new Size(0, 0);
            this.m_pictureEditLayoutControlItem.TextVisible = false;
            // 
            // m_scanDataGridLayoutControlItem
            // 
            this.m_scanDataGridLayoutControlItem.Control = this.m_scanDataGridControl;
            this.m_scanDataGridLayoutControlItem.Location = new Point(176, 0);
            this.m_scanDataGridLayoutControlItem.Name = "ScanDataGridLayoutControlItem";
            this.m_scanDataGridLayoutControlItem.Size = new Size(396, 235);
            this.m_scanDataGridLayoutControlItem.Text = TS.Translate("ScanDataGridlayoutControlItem");
            this.m_scanDataGridLayoutControlItem.TextSize = new Size(0, 0);
            this.m_scanDataGridLayoutControlItem.TextVisible = false;
            // 
            // m_settingsLayoutControlGroup
            // 
            this.m_settingsLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
            this.m_selectIdTypeLayoutControlItem,
            this.m_selectDeviceLayoutControlItem,
            this.m_editScannerDeviceLayoutControlItem,
            this.m_selectPluginLayoutControlItem});
            this.m_settingsLayoutControlGroup.Location = new Point(0, 0);
            this.m_settingsLayoutControlGroup.Name = "SettingsLayoutControlGroup";
            this.m_settingsLayoutControlGroup.Size = new Size(596, 121);
            this.m_settingsLayoutControlGroup.Text = TS.Translate("Settings");
            // 
            // m_selectIdTypeLayoutControlItem
            // 
            this.m_selectIdTypeLayoutControlItem.Control = this.m_selectIdTypeComboBoxEdit;
            this.m_selectIdTypeLayoutControlItem.Location = new Point(0, 52);
            this.m_selectIdTypeLayoutControlItem.Name = "SelectIDTypelayoutControlItem";
            this.m_selectIdTypeLayoutControlItem.Size = new Size(572, 24);
            this.m_selectIdTypeLayoutControlItem.Text = TS.Translate("Select ID Type");
            this.m_selectIdTypeLayoutControlItem.TextSize = new Size(106, 13);
            // 
            // m_selectDeviceLayoutControlItem
            // 
            this.m_selectDeviceLayoutControlItem.Control = this.m_selectDeviceComboBoxEdit;
            this.m_selectDeviceLayoutControlItem.Location = new Point(0, 24);
            this.m_selectDeviceLayoutControlItem.Name = "SelectDevicelayoutControlItem";
            this.m_selectDeviceLayoutControlItem.Size = new Size(542, 28);
            this.m_selectDeviceLayoutControlItem.Text = TS.Translate("Select Scanner Device");
            this.m_selectDeviceLayoutControlItem.TextSize = new Size(106, 13);
            // 
            // m_editScannerDeviceLayoutControlItem
            // 
            this.m_editScannerDeviceLayoutControlItem.Control = this.btnEditScannerDevice;
            this.m_editScannerDeviceLayoutControlItem.CustomizationFormText = TS.Translate("ConfigureDevice");
            this.m_editScannerDeviceLayoutControlItem.Location = new Point(542, 24);
            this.m_editScannerDeviceLayoutControlItem.Name = "EditScannerLayoutControlItem";
            this.m_editScannerDeviceLayoutControlItem.Size = new Size(30, 28);
            this.m_editScannerDeviceLayoutControlItem.Text = TS.Translate("ConfigureDevice");
            this.m_editScannerDeviceLayoutControlItem.TextSize = new Size(0, 0);
            this.m_editScannerDeviceLayoutControlItem.TextVisible = false;
            // 
            // m_selectPluginLayoutControlItem
            // 
            this.m_selectPluginLayoutControlItem.Control = this.m_selectPluginImageComboBoxEdit;
            this.m_selectPluginLayoutControlItem.CustomizationFormText = TS.Translate("Select Scanner Integration");
            this.m_selectPluginLayoutControlItem.Location = new Point(0, 0);
            this.m_selectPluginLayoutControlItem.Name = "SelectPluginlayoutControlItem";
            this.m_selectPluginLayoutControlItem.Size = new Size(572, 24);
            this.m_selectPluginLayoutControlItem.Text = TS.Translate("Select Integration");
            this.m_selectPluginLayoutControlItem.TextSize = new Size(106, 13);
            // 
            // AddUserFromScannerForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(616, 475);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.Image = ImageResources.DBEdit_IntegratedDevice_Scanner_16x16;
            this.Name = "frmAddUserDetailsFromIdScanner";
            this.Text = TS.Translate("Add User Details From Scanner");
            this.FormClosing += new FormClosingEventHandler(this.ScanUserForm_FormClosing);
            this.Load += new EventHandler(this.ScanUserForm_Load);
            ((ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.m_selectPluginImageComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.m_scanDataGridControl)).EndInit();
            ((ISupportInitialize)(this.m_scanDataGridView)).EndInit();
            ((ISupportInitialize)(this.m_selectDeviceComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.m_selectIdTypeComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.m_userPictureEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.Root)).EndInit();
            ((ISupportInitialize)(this.m_scanBtnLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.m_okBtnLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.m_userIdInfoLayoutControlGroup)).EndInit();
            ((ISupportInitialize)(this.m_pictureEditLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.m_scanDataGridLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.m_settingsLayoutControlGroup)).EndInit();
            ((ISupportInitialize)(this.m_selectIdTypeLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.m_selectDeviceLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.m_editScannerDeviceLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.m_selectPluginLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
