/*
 * Opens dock panels, forms and dialogs for client objects. The CCTV and surrounding-camera paths
 * first drop unlicensed devices and warn with a message box. They then look for an existing panel
 * through DockManagerExtensions.FindPanel and hand a filter object to GetOrCreatePanel, whose
 * predicate picks the panel to reuse and whose factory and setup callbacks build and fill it.
 * ShowObject dispatches any item on its runtime type to the matching open or edit method.
 * HandlePuppetMasterMessage moves to the UI thread, loads the objects a message names, and opens
 * them either as schematic windows or one by one through ShowObject and the device, layout and
 * challenge helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Client.UI;
using IXLAVO.Integriti.DbObjects;
namespace App.Schematics
{
    public partial class DockPanelFactory : ClientControlHandlerBase
    {
        /// <summary>
        /// A null or empty list returns null with no message. Otherwise the result comes from
        /// GetOrCreatePanel, built only from devices that pass IsDeviceValid.
        /// </summary>
        public virtual IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel ShowCctvViewers(List<IXLAVO.Integriti.Integration.Common.DTO.IntegratedDeviceWithAssociation> devices, FindOptions options, IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout layout = null)
        {
            if (devices == null || devices.Count == 0)
                return null;
            var validDevices = devices.Where(DelegateCache.Instance.IsDeviceValid).ToList();
            // When no device is licensed, the user is told and no panel is found or created.
            if (validDevices.Count() == 0)
            {
                System.Windows.Forms.MessageBox.Show(IXLAVO.Util.TS.Translate("The selected devices are unlicensed, unable to show viewers."), IXLAVO.Util.TS.Translate("Devices Unlicensed"));
                return null;
            }
            // Partial licensing only warns and carries on. For example, 3 selected with 2 valid
            // gives 2 != 3, so the message shows and viewers open for the 2.
            if (validDevices.Count() != devices.Count)
            {
                System.Windows.Forms.MessageBox.Show(IXLAVO.Util.TS.Translate("Some of the selected devices are unlicensed, viewers won't be shown for them."),
                                IXLAVO.Util.TS.Translate("Devices Unlicensed"));
            }
            // The filter bundles devices, find options and layout so that its methods can serve as
            // the match predicate and setup callback below.
            var filter = new CctvPanelFilter { Devices = validDevices, Context = options, Layout = layout };
            IXLAVO.Integriti.Client.UI.Docking.CCTVDockPanel panel = null;
            // Always skips both searches, so panel stays null. Never skips only the default-panel
            // search and still looks for a panel already showing these devices. AlwaysNew reuses
            // only the default panel and never one already showing them.
            if (options.FindMode != ActionType2.Always)
            {
                // Any other mode, such as Default or ReuseExisting, passes both guards. It tries
                // the default CCTV panel first and falls back to a panel already showing exactly
                // these devices.
                if (options.FindMode != ActionType2.Never)
                    panel = DockManagerExtensions.FindPanel<IXLAVO.Integriti.Client.UI.Docking.CCTVDockPanel>(ClientMetadataHolder.Instance.Manager, DelegateCache.Instance.IsDefaultCctvPanel);
                // This search uses Manager, while the default-panel search above uses
                // ClientMetadataHolder.Instance.Manager. A match needs the same count and every
                // valid device present.
                if (panel == null && options.FindMode != ActionType2.AlwaysNew)
                    panel = DockManagerExtensions.FindPanel<IXLAVO.Integriti.Client.UI.Docking.CCTVDockPanel>(Manager, filter.AllDevicesMatch);
            }
            // The search result, possibly null, is stored on the filter before GetOrCreatePanel
            // runs, because MatchesPanelId is the predicate that decides which panel is reused.
            filter.Panel = panel;
            // The setup receives only the licensed devices, so unlicensed ones never reach the
            // viewer.
            return DockManagerExtensions.GetOrCreatePanel<IXLAVO.Integriti.Client.UI.Docking.CCTVDockPanel>(Manager, filter.MatchesPanelId, DelegateCache.Instance.CreateCctvPanel, filter.ApplyLayoutAndDevices);
        }
        /// <summary>
        /// Only IntegratedDeviceEndpoint instances are accepted. Any other device returns null
        /// silently, before the licence check, so no message is shown for it.
        /// </summary>
        public virtual IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel ShowSurroundingCameras(IXLAVO.Integriti.DbObjects.IntegratedDevice device)
        {
            IXLAVO.Integriti.Client.UI.Docking.SurroundingCamerasDockPanel panel = null;
            var endpoint = device as IXLAVO.Integriti.DbObjects.IntegratedDeviceEndpoint;
            if (endpoint == null)
                return null;
            if (!device.DeviceValid)
            {
                System.Windows.Forms.MessageBox.Show(IXLAVO.Util.TS.Translate("The selected device is unlicensed, unable to show surrounding cameras."), IXLAVO.Util.TS.Translate("Devices Unlicensed"));
                return null;
            }
            // The default surrounding-cameras panel is reused; with none, any such panel is.
            panel = DockManagerExtensions.FindPanel<IXLAVO.Integriti.Client.UI.Docking.SurroundingCamerasDockPanel>(ClientMetadataHolder.Instance.Manager, DelegateCache.Instance.IsDefaultSurroundingCamerasPanel);
            // The filter keeps the found panel, or null, together with the endpoint. MatchesPanel
            // chooses the panel to reuse and ApplyEndpoint loads the endpoint into it.
            var filter = new SurroundingCamerasFilter { Panel = panel, Endpoint = endpoint };
            return DockManagerExtensions.GetOrCreatePanel<IXLAVO.Integriti.Client.UI.Docking.SurroundingCamerasDockPanel>(Manager, filter.MatchesPanel, DelegateCache.Instance.CreateSurroundingCamerasPanel, filter.ApplyEndpoint);
        }
        public IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel ShowGuardTour(IXLAVO.Integriti.DbObjects.GuardTour.GuardTourDefinition tourDefinition = null)
        {
            // Reuses the panel whose tour definition has the same ID. A null definition matches
            // a panel that has no definition.
            var filter = new GuardTourPanelFilter { TourDefinition = tourDefinition };
            // Here the filter's own CreatePanel is the factory, and null is passed for the setup
            // step, unlike the CCTV and surrounding-camera paths.
            return DockManagerExtensions.GetOrCreatePanel<IXLAVO.Integriti.Client.UI.Docking.GuardTourDockPanel>(Manager, filter.MatchesTourDefinition, filter.CreatePanel, null);
        }
        public void ShowReport(IXLAVO.Integriti.DbObjects.Reports.ReportDefinition report)
        {
            if (report == null)
                return;
            // A null report is ignored. Any other report is prepared and run by ReportForm.
            ReportForm.PrepareAndRunReport(report);
        }
        /// <summary>
        /// A null item does nothing. The type checks run in order and only the first match acts, so
        /// the general DBObject branch at the end is reached only by types that no earlier branch
        /// names. An item that is not a DBObject and matches no branch is ignored.
        /// </summary>
        public virtual void ShowObject(object item)
        {
            if (item == null)
                return;
            // Schematics and muster views open with Default find options, while CCTV layouts use
            // ReuseExisting with no device list.
            if (item is IXLAVO.Integriti.DbObjects.Schematics.Schematic)
                CreateSchematicsMapPanel((IXLAVO.Integriti.DbObjects.Schematics.Schematic)item, new FindOptions(ActionType2.Default));
            else if (item is IXLAVO.Integriti.DbObjects.IntegratedDevice)
                OpenDeviceViewer((IXLAVO.Integriti.DbObjects.IntegratedDevice)item);
            else if (item is IXLAVO.Integriti.DbObjects.DBObjectFilter)
                CreateFilteredPanel((IXLAVO.Integriti.DbObjects.DBObjectFilter)item);
            else if (item is IXLAVO.Integriti.DbObjects.Reports.ReportDefinition)
                ShowReport((IXLAVO.Integriti.DbObjects.Reports.ReportDefinition)item);
            else if (item is IXLAVO.Integriti.DbObjects.Alert.AlertView)
                OpenAlertViewPanel((IXLAVO.Integriti.DbObjects.Alert.AlertView)item, false, false);
            else if (item is IXLAVO.Integriti.DbObjects.Alert.Alert)
                ShowAlert((IXLAVO.Integriti.DbObjects.Alert.Alert)item);
            else if (item is IXLAVO.Integriti.DbObjects.User || item is IXLAVO.Integriti.DbObjects.TimePeriod || item is IXLAVO.Integriti.DbObjects.Holiday || item is IXLAVO.Integriti.DbObjects.PermissionGroup || item is IXLAVO.Integriti.DbObjects.Schedule)
                EditEntityItem(item.GetType(), ((IXLAVO.ORM.DBObject)item).GetIdentity(), true);
            else if (item is IXLAVO.Integriti.DbObjects.ChallengeDefinition)
                OpenChallengeResponsePanel((IXLAVO.Integriti.DbObjects.ChallengeDefinition)item);
            else if (item is IXLAVO.Integriti.DbObjects.ChallengeResponse)
                ChallengeResponseDialog.ShowResponseDialog((IXLAVO.Integriti.DbObjects.ChallengeResponse)item);
            else if (item is IXLAVO.Integriti.DbObjects.LiftView)
                CreateLiftViewPanel((IXLAVO.Integriti.DbObjects.LiftView)item);
            else if (item is IXLAVO.Integriti.DbObjects.MusterView)
                CreateMusterViewPanel((IXLAVO.Integriti.DbObjects.MusterView)item, new FindOptions(ActionType2.Default));
            else if (item is IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout)
                ActionHelpers.ShowCctvLayout(
                    (IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout)item, null, new FindOptions(ActionType2.ReuseExisting));
            else if (item is IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration)
                CreateVisitorManagementPanel((IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration)item);
            else if (item is IXLAVO.Integriti.DbObjects.VisitorManagerVisit)
                UpdateVisitorPanel((IXLAVO.Integriti.DbObjects.VisitorManagerVisit)item);
            else if (typeof(IXLAVO.ORM.DBObject).IsAssignableFrom(item.GetType()))
            {
                // The last branch looks the item's type up in the entity registry. A type with no
                // registry info is ignored, and editing also depends on CanModifyItem and the
                // session's edit permission for that type.
                EntityInfo info = EntityInfo.Registry.GetTypeInfo(item.GetType());
                if (info != null && !info.CanModifyItem.HasFlag(ModifyItemEnum.CanEdit) && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(info.EntityType).Edit)
                    EditEntityItem(info.EntityType, ((IXLAVO.ORM.DBObject)item).GetIdentity(), info.ShowListWhenEditing);
            }
        }
        public void OpenDeviceViewer(IXLAVO.Integriti.DbObjects.IntegratedDevice device)
        {
            // The plugin is looked up by the device's PluginGuid. Without one, nothing opens.
            var plugin = IXLAVO.Integriti.Integration.Client.IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            if (plugin == null)
                return;
            var deviceInfo = IXLAVO.Integriti.Integration.Common.IntegrationHelper.ConvertDeviceInfo(device);
            // The connection type the plugin reports for the converted device info picks the
            // branch: device viewer, then intercom queue, then command dialog.
            var connectionType = plugin.RetrieveDeviceConnectionType(deviceInfo);
            if (typeof(IXLAVO.Integriti.Integration.Interface.IDeviceViewer).IsAssignableFrom(connectionType))
            {
                var endpoint = device as IXLAVO.Integriti.DbObjects.IntegratedDeviceEndpoint;
                if (endpoint != null)
                {
                    // A viewer-type endpoint opens or reuses an integrated-device panel, using the
                    // endpoint's default PTZ preset.
                    var cctvPanel = CreateIntegratedDevicePanel(new IXLAVO.Integriti.Integration.Common.DTO.IntegratedDeviceWithAssociation(
                            endpoint, endpoint.DefaultPtzPreset, -1L), new FindOptions(ActionType2.ReuseExisting)) as IXLAVO.Integriti.Client.UI.Docking.CCTVDockPanel;
                    // If the returned panel is not a CCTVDockPanel, or is null, no playback
                    // starts, but the method still returns.
                    if (cctvPanel != null)
                        cctvPanel.CCTVFrame.PlayAt(null);
                    // Returning here keeps viewer endpoints out of the intercom and command
                    // branches. A viewer-type device that is not an endpoint falls through to
                    // them.
                    return;
                }
            }
            if (typeof(IXLAVO.Integriti.Integration.Interface.IHasIntercomQueue).IsAssignableFrom(connectionType))
                CreateIntercomPanel(device);
            else if (plugin is IXLAVO.Integriti.Integration.Interface.ICommandProvider)
                InvokeCommandForm.ShowCommandDialog(device, null);
        }
        private void ShowAlert(IXLAVO.Integriti.DbObjects.Alert.Alert alert)
        {
            // All three conditions must hold for the response form: the definition has a response
            // plan, the alert is not Processed, and the licence includes AdvancedAlertFeatures.
            // Any failure falls back to the summary form.
            if (alert.AlertDefinition.ResponsePlan != null &&
                alert.State != IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Processed &&
                global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, IXLAVO.Integriti.Common.Licensing.FeatureType.AdvancedAlertFeatures))
            {
                AlertResponseForm.ShowForAlert(alert);
                return;
            }
            AlertSummaryForm.ShowForAlert(alert);
        }
        public virtual void HandlePuppetMasterMessage(IXLAVO.Integriti.DbObjects.Messages.PuppetMasterMessage message)
        {
            // Disabled is checked before the thread switch, so ignored messages never queue work
            // on the UI thread.
            if ((IXLAVO.Integriti.DbObjects.Messages.ClientControlItemSelectMode)message.ActionItemsSelectMode == IXLAVO.Integriti.DbObjects.Messages.ClientControlItemSelectMode.Disabled)
                return;
            if (MainForm.InvokeRequired)
            {
                // Control.Invoke runs the same method again on the UI thread and blocks the
                // calling thread until it finishes. The early return stops the rest from running
                // twice.
                MainForm.Invoke(new System.Windows.Forms.MethodInvoker(delegate { HandlePuppetMasterMessage(message); }));
                return;
            }
            var objects = LoadGroupedObjects(message.ActionItemsToShow);
            // FindExisting hands every loaded object to OpenSchematicWindows and skips all the
            // per-object handling below.
            if ((IXLAVO.Integriti.DbObjects.Messages.ClientControlItemSelectMode)message.ActionItemsSelectMode == IXLAVO.Integriti.DbObjects.Messages.ClientControlItemSelectMode.FindExisting)
            {
                OpenSchematicWindows(objects, message);
                return;
            }
            OpenInSingleWindow(objects, message);
            // Devices, schematics and CCTV layouts are kept out of this loop. Devices and layouts
            // are passed to their own helpers after it.
            foreach (var obj in objects.Where(candidate =>
                     !(candidate is IXLAVO.Integriti.DbObjects.IntegratedDevice) &&
                     !(candidate is IXLAVO.Integriti.DbObjects.Schematics.Schematic) &&
                     !(candidate is IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout)))
            {
                ShowObject(obj);
            }
            ShowIntegratedDevices(objects, message);
            ShowCctvLayouts(objects, message);
            ShowChallengeDefinitions(objects, message);
        }
    }
}
