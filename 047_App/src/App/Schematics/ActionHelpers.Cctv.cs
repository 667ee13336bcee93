/*
 * Action handlers for schematic items that work with CCTV, integrated devices and intercoms. Most
 * handlers take the selected database objects and resolve them, through shared Util helpers and
 * session services, to associated integrated devices or to a schematic map. They then either call
 * remote integration services or open docking panels and forms through the client metadata
 * singleton. Footage export loops over endpoint devices under a wait form, keeps one result record
 * per successful device, and reports all outcomes in a single message box. The footage-viewing
 * handlers all end in ShowCctvFootagePanel, which opens the viewer panel and starts playback
 * shifted back by a pre-event buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace App.Schematics
{
    public static partial class ActionHelpers
    {
        #region Public Methods

        /// <summary>
        /// Returns a dictionary keyed by device ID that holds an entry only for devices whose
        /// export call returned without throwing. When no exportable device is associated, it
        /// returns an empty dictionary after logging and showing a stop dialog, and the wait form
        /// is never opened.
        /// </summary>
        public static Dictionary<Guid, ExportCCTVFootageResultDetailsBase> ExportCctvFootage(
            DBObject firstObject,
            InterfaceTypes.ExportCommand exportCommand,
            DateTimeOffset startTime,
            DateTimeOffset endTime)
        {
            var associatedDevices = Util.GetAssociatedDevices(new List<DBObject> { firstObject });
            // Only IntegratedDeviceEndpoint instances that pass CanExportCCTVFootage are kept, so
            // other associated device types are dropped without any message.
            var endpointDevices = associatedDevices.Select(x => x.IntegratedDevice).OfType<IntegratedDeviceEndpoint>().Where(Util.CanExportCCTVFootage).ToList();

            if (!endpointDevices.Any())
            {
                Log.Write(LogLevel.ERROR, "Unable to save evidence to vault for {0}: No associated Integrated Devices found to extract evidence from.",
                    firstObject);

                MessageBox.Show(
                    TS.Translate("No associated Integrated Devices found to Export Evidence from"),
                    TS.TranslateFS("Unable to Save Evidence to Vault for {0}", firstObject),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);

                return new Dictionary<Guid, ExportCCTVFootageResultDetailsBase>();
            }

            var result = new Dictionary<Guid, ExportCCTVFootageResultDetailsBase>();
            var failureCount = 0;
            var failureReason = "";

            // The using block closes the wait form before either summary message box is shown.
            using (var progressForm = new WaitFormScope(ClientMetadataHolder.Instance.MainForm, TS.Translate("Saving Evidence To Vault"), TS.Translate("Exporting footage from the selected devices")))
            {
                foreach (var observedDevice in endpointDevices)
                {
                    progressForm.SetDescription(TS.TranslateFS("Exporting CCTV footage from '{0}'", observedDevice.Name));

                    try
                    {
                        // The details record is built only after this call returns, so a device
                        // whose export throws gets no entry in the result.
                        var exportResult = ClientContext.ClientSession.Services.IntegrationServices.ExportCCTVFootage(observedDevice, exportCommand, startTime, endTime);

                        result[observedDevice.ID] = CreateExportResultDetails(firstObject, observedDevice, startTime, endTime);
                        result[observedDevice.ID].Result = exportResult;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.WARN, ex, "Failed to export CCTV footage from '" + observedDevice.Name + "'");
                        failureCount++;
                        // Only the first non-blank exception message is kept. For example, with 3
                        // devices and 2 failures the dialog reads "from 2 of 3 devices" followed
                        // by the first failure's message.
                        if (string.IsNullOrWhiteSpace(failureReason)) failureReason = ex.Message;
                    }
                }
            }

            if (failureCount == 0)
            {
                MessageBox.Show(
                    TS.TranslateFS("Successfully exported CCTV footage from {0} devices.", endpointDevices.Count),
                    TS.Translate("CCTV Footage Export Succeeded"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(
                    TS.TranslateFS("Failed to export CCTV footage from {0} of {1} devices:\r\n{2}", failureCount, endpointDevices.Count, failureReason),
                    TS.Translate("CCTV Footage Export Failed"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// Chooses the details subtype from the runtime type of firstObject, testing Review, then
        /// Alert, then Entity, so the first matching test wins. Any other type gets the base class
        /// with no target set, and the device and time window are then filled in for every case.
        /// </summary>
        private static ExportCCTVFootageResultDetailsBase CreateExportResultDetails(DBObject firstObject, IntegratedDevice observedDevice, DateTimeOffset startTime, DateTimeOffset endTime)
        {

            ExportCCTVFootageResultDetailsBase result;
            if (firstObject is Review review)
            {
                result = new ExportReviewCCTVFootageResultDetails
                {
                    TargetReview = review
                };

            }
            else if (firstObject is Alert alert)
            {
                result = new ExportAlertCCTVFootageResultDetails
                {
                    TargetAlert = alert
                };
            }
            else if (firstObject is Entity entity)
            {
                result = new ExportEntityCCTVFootageResultDetails
                {
                    TargetEntity = entity
                };
            }
            else
            {
                result = new ExportCCTVFootageResultDetailsBase();
            }

            result.ExportDevice = observedDevice;
            result.ExportStartTime = startTime;
            result.ExportEndTime = endTime;
            return result;
        }

        /// <summary>
        /// Only acts on an endpoint that has a parent. It opens that parent for editing by passing
        /// its type and ID to EditEntityItem with false, and ignores any other object.
        /// </summary>
        public static void RefreshEndpointParent(DBObject obj)
        {
            if (!(obj is IntegratedDeviceEndpoint device)) return;
            if (device.Parent == null) return;

            ClientMetadataHolder.Instance.EditEntityItem(
                device.Parent.GetType(),
                device.Parent.ID,false);
        }

        /// <summary>
        /// Asks the server to restart the persisted connection of each selected IntegratedDevice in
        /// turn. Objects that are not devices are skipped, and an exception from the service leaves
        /// the rest of the loop unrun.
        /// </summary>
        public static void RestartDevices(IEnumerable<DBObject> selectedObjects)
        {
            foreach (DBObject selectedObject in selectedObjects)
            {
                var integratedDevice = selectedObject as IntegratedDevice;
                if (integratedDevice is not null)
                    ClientContext.ClientSession.Services.IntegrationServices.RestartDevicePersistedConnection(integratedDevice);
            }
        }

        public static void ResynchroniseSynchronisableDevices(IEnumerable<DBObject> selectedObjects)
        {
            foreach (DBObject selectedObject in selectedObjects)
            {
                var integratedDevice = selectedObject as IntegratedDevice;
                if (integratedDevice is not null)
                {
                    // The plugin is looked up by the device's PluginGuid, and only plugins that
                    // implement IEntitySynchroniser lead to a resynchronise request.
                    var iDevPlugin =
                        IntegrationManager.Instance.PluginsManager.GetInterface(integratedDevice.PluginGuid);

                    // A null lookup result also fails this type test, so the device is skipped.
                    if (iDevPlugin is not IEntitySynchroniser)
                        continue;

                    ClientContext.ClientSession.Services.IntegrationServices.ResynchroniseEntities(integratedDevice);
                }
            }
        }

        public static void ProcessIntegratedDevices(IEnumerable<DBObject> selectedObjects)
        {
            // Objects that are not integrated devices are filtered out, and the review form is
            // shown even when the filtered list is empty.
            var integratedDevices = selectedObjects
                .OfType<IntegratedDevice>()
                .ToList();

            AssociatedDeviceReviewForm.ShowForm(integratedDevices);
        }

        public static void ShowItemsOnSchematicsMap(IEnumerable<DBObject> selectedObjects)
        {
            // Zooms the map to level 25 first and then opens footage with a null target time. Each
            // step gets its own ShowOnSchematic find options.
            ZoomToItemsOnSchematicsMap(selectedObjects, new FindOptions(ActionType2.ShowOnSchematic), 25u);
            ShowAssociatedCctvFootage(selectedObjects, null, new FindOptions(ActionType2.ShowOnSchematic));
        }

        public static void ZoomToItemsOnSchematicsMap(IEnumerable<DBObject> selectedObjects, 
            FindOptions findOptions, uint zoomLevel = 25u)
        {
            // Null entries are removed before identifiers are collected. The error message below
            // still counts and reads the unfiltered sequence.
            var objectIds = selectedObjects.Where(x => x != null).Select(x => x.Identifier()).ToList();
            var mapResult = ClientContext.ClientSession.Services.SchematicServices.FindMapThatContainItems(objectIds);

            // A null result means no map contains any of the items. The error is always logged,
            // while the dialog appears only when errors are not suppressed.
            if (mapResult == null)
            {
                var noSchematicMatchReason = selectedObjects.Count() == 1 ?
                    TS.TranslateFS("'{0}' was not found on any Schematics Maps.", selectedObjects.First()) :
                    TS.TranslateFS("None of the selected items are represented on any Schematics Maps.");

                Log.Write(LogLevel.ERROR,
                    noSchematicMatchReason);

                if (!findOptions.SuppressErrors)
                {
                    MessageBox.Show(
                        noSchematicMatchReason,
                        TS.Translate("Unable to show Map"));
                }
                
                return;
            }

            // The map result carries only a type and an ID, so the full Schematic is fetched
            // before the panel is created for it.
            var containingSchematic = ClientContext.ClientSession.DataServices.GetObject(mapResult.FoundSchematic.Type, mapResult.FoundSchematic.ID) as Schematic;
            var dockpanel = ClientMetadataHolder.Instance.CreateSchematicsMapPanel(containingSchematic, findOptions) as SchematicsMapDockPanel;
            

            // A zoom level of 0 resets the zoom on the whole map instead of zooming to the found
            // item.
            if (zoomLevel == 0)
            {
                dockpanel.ResetZoom(true);
            }
            else 
            {
                dockpanel.ZoomToItem(mapResult.ItemOnMap, zoomLevel);
            }
        }

        public static void ShowAssociatedCctvFootage(
            IEnumerable<DBObject> selectedObjects,
            DateTimeOffset? targetTime,
            FindOptions findOptions)
        {
            try
            {
                // Failure to find devices is thrown as an exception carrying translated text, so
                // it reaches the same log-and-dialog path as service errors and its text becomes
                // the dialog body.
                var associatedDevices = Util.GetAssociatedDevices(selectedObjects);
                if (!associatedDevices.Any())
                    throw new Exception(TS.Translate("No associated CCTV Devices were found"));

                ShowCctvFootagePanel(associatedDevices, targetTime, findOptions);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARN, ex, "Unable to show associated CCTV Footage");
                if (!findOptions.SuppressErrors)
                {
                    XtraMessageBox.Show(
                        ex.Message,
                        TS.Translate("Unable to Show Associated CCTV Footage"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        public static void ShowAssociatedCctvFootageForDevice(
            IntegratedDeviceWithAssociation associatedDevice,
            DateTimeOffset? targetTime,
            FindOptions findOptions)
        {
            ShowCctvFootagePanel(new List<IntegratedDeviceWithAssociation>{associatedDevice}, targetTime, findOptions);
        }

        public static void ShowCctvFootagePanel(
            IEnumerable<IntegratedDeviceWithAssociation> associatedDevices,
            DateTimeOffset? targetTime,
            FindOptions findOptions,
            CCTVLayout cctvLayout = null)
        {
            // If the returned panel is null or is not a CCTVDockPanel, no playback is started.
            var cctvPanel = ClientMetadataHolder.Instance.ShowCctvViewers(associatedDevices?.ToList(), findOptions, cctvLayout) as CCTVDockPanel;
            if (cctvPanel == null)
                return;

            // The buffer is worked out only from the endpoint devices in the list, and other
            // device kinds do not affect it.
            var preEventBuffer = Util.ExtractPreEventVideoPlayBackTimeBuffer(
                associatedDevices.Select(x => x.IntegratedDevice).OfType<IntegratedDeviceEndpoint>().ToList());

            // Lifted subtraction gives null when targetTime is null, so PlayAt then receives null.
            // For example, a target of 10:00:00 with a 10-second buffer plays from 09:59:50.
            cctvPanel.CCTVFrame.PlayAt(targetTime - preEventBuffer);
        }

        public static void ShowSurroundingCamerasFootage(
            IntegratedDeviceEndpoint integratedDevice,
            DateTimeOffset? targetTime)
        {
            if (integratedDevice == null)
                return;

            // Follows the same pattern for one device: open its surrounding-camera panel, then
            // play from targetTime minus that device's pre-event buffer.
            var surroundingPanel = ClientMetadataHolder.Instance.ShowSurroundingCameras(integratedDevice) as SurroundingCamerasDockPanel;
            if (surroundingPanel == null)
                return;

            var preEventBuffer = Util.ExtractPreEventVideoPlayBackTimeBuffer(
                new List<IntegratedDeviceEndpoint> { integratedDevice });

            surroundingPanel.CCTVFrame.PlayAt(targetTime - preEventBuffer);
        }

        public static void ShowIntercomCallQueue()
        {
            // The filter is lazy, so Count, the second Count and FirstOrDefault below each re-run
            // CanShowIntercomCallQueue over the listed systems.
            var intercomSystems = ClientContext.ClientSession.DataServices.ListAll<IntercomSystemDevice>().Where(Util.CanShowIntercomCallQueue);

            if (intercomSystems.Count() == 0)
            {
                MessageBox.Show("No supported Intercom Systems found in Integriti.", "No Supported Intercom Systems Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // With exactly one supported system, its panel opens directly. With more than one, the
            // user picks a system in FindEntityForm.
            if (intercomSystems.Count() == 1)
            {
                ClientMetadataHolder.Instance.CreateIntercomPanel(intercomSystems.FirstOrDefault());
                return;
            }
            
            var selectedIntercomSystem = FindEntityForm.SelectObject<IntercomSystemDevice>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            ClientMetadataHolder.Instance.CreateIntercomPanel(selectedIntercomSystem);
        }

        public static void InitialiseIntercomCallForDevice(IntegratedDevice integratedDevice)
        {
            // Sends the device together with the host name from the common Util helper.
            ClientContext.ClientSession.Services.IntercomSystemServices.InitialiseIntercomCall(integratedDevice, IXLAVO.Integriti.Common.Util.GetHostName());
        }

        public static void ShowCctvLayout(
            CCTVLayout cctvLayout,
            DateTimeOffset? showTime,
            FindOptions findOptions)
        {
            if (cctvLayout is null)
                return;

            // The layout is reloaded by ID, so its Devices collection comes from the data service
            // and not from the instance that was passed in.
            var cctvLayoutFull = ClientContext.ClientSession.DataServices.GetObjectById<CCTVLayout>(cctvLayout.ID);

            // At least one layout entry must reference a device, otherwise an error dialog is
            // shown and nothing opens.
            if (cctvLayoutFull.Devices.Any(x => x.IntegratedDevice != null) is false)
            {
                XtraMessageBox.Show(
                    TS.Translate("No Cameras configured for this CCTV Layout"),
                    TS.Translate("Unable to Show CCTV Layout"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }


            // Every layout entry is wrapped with a null association, including entries without a
            // device, and the reloaded layout is passed on to the viewer.
            ShowCctvFootagePanel(cctvLayoutFull.Devices.Select(x => new IntegratedDeviceWithAssociation(x.IntegratedDevice, null)), showTime, findOptions, cctvLayoutFull);
        }

        public static void ShowCctvSettingsDialog()
        {
            // Shows a LicenseManagerForm as a modal dialog and disposes it once it closes.
            using (var settingsForm = new LicenseManagerForm())
            {
                settingsForm.ShowDialog();
            }
        }

        public static void ShowCctvMonitorWindow()
        {
            // Opens a FirmwareUpdateForm as a modeless window owned by the main form, and this
            // code does not dispose it.
            new FirmwareUpdateForm().Show(ClientMetadataHolder.Instance.MainForm);
        }

        #endregion Public Methods
    }
}
