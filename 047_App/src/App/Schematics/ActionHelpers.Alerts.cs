using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System.Xml.Linq;

namespace App.Schematics
{
    public static partial class ActionHelpers
    {

        #region Alert Grid Extensions

        /// <summary>
        /// Claims the selected alerts
        /// </summary>
        public static void ClaimAlerts(IEnumerable<DBObject> objects)
        {
            List<string> errors = new List<string>();

            foreach (Alert dbobj in objects.OfType<Alert>())
            {
                try
                {
                    ClientContext.ClientSession.Services.AlertServices.ClaimAlert(dbobj.ID);
                }
                catch (Exception ex)
                {
                    errors.Add(ex.Message);
                }
            }

            // A single failure shows its message, while several show only a count. Failures do not
            // stop the remaining claims.
            if (errors.Count == 1)
            {
                MessageBox.Show(string.Format("{0}\n\n{1}", TS.Translate("Note: Unable to claim this alert"), errors.First()), TS.Translate("Unable to Claim"));
            }
            else if (errors.Count > 1)
            {
                MessageBox.Show(string.Format(TS.Translate("Note: Unable to claim {0} alerts"), errors.Count), TS.Translate("Unable to Claim"));
            }
        }

        /// <summary>
        /// Unclaims the selected alerts
        /// </summary>
        public static void UnclaimAlerts(IEnumerable<DBObject> objects)
        {
            // Only alerts already marked as claimed are sent, and failures are ignored.
            foreach (Alert dbobj in objects.OfType<Alert>().Where(x => x.Claimed))
            {
                try
                {
                    ClientContext.ClientSession.Services.AlertServices.UnClaimAlert(dbobj.ID);
                }
                catch (Exception)
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Finalises the selected alerts
        /// </summary>
        public static void FinalizeAlertsWithoutResponse(IEnumerable<DBObject> objects)
        {
            List<Alert> remainingAlerts = new List<Alert>();

            // The wait form is closed before the response form opens, so the two never overlap.
            using (new WaitFormScope(ClientMetadataHolder.Instance.MainForm, TS.Translate("Finalising Alerts"), TS.Translate("Finalising Alerts without response")))
            {
                foreach (Alert dbobj in objects.OfType<Alert>())
                {
                    // An alert with no definition never qualifies for silent finalising and goes
                    // to the response form instead. Unlike the claim and mute helpers, an
                    // exception here is not caught, so it stops the whole loop.
                    if (dbobj.AlertDefinition != null && dbobj.AlertDefinition.FinalizeWithoutResponse)
                    {
                        //finalize with out response invisibly
                        ClientContext.ClientSession.Services.AlertServices.FinalizeAlert(dbobj.ID, null, true); //just finalize
                    }
                    else
                    {
                        remainingAlerts.Add(dbobj);
                    }
                }
            }

            if (remainingAlerts.Count > 0)
            {
                //show the alert manager
                FinalizeResponseForm.ShowAndProcess(remainingAlerts, true); //bring it up and do the selected alerts
            }
        }

        /// <summary>
        /// claims and finalises the alert if finalising without response,
        /// if the alert has an alert definition with a response plan it will start the response plan if licensed,
        /// if not licensed, it will bring up the finalise alert window.
        /// if the alert has an alert definition with a finalise without response false,
        /// it will bring up the finalise alert window.
        /// </summary>
        public static void ProcessSelectedAlert(DBObject selectedObject)
        {
            Alert alert = selectedObject as Alert;
            if (alert == null)
            {
                return;
            }

            string claimError = null;

            //if alert not claimed, attempt to claim it
            if (alert.State == Alert.AlertStates.Claimed)
            {//already claimed
                // Claimed by this operator counts as success. Claimed by someone else only sets
                // the error, and processing still goes on below.
                if (!ClientContext.ClientSession.CurrentOperator.Actor.ID.Equals(alert.Actor.ID))
                {
                    claimError = TS.Translate("This Alert has been claimed by another operator");
                }
            }
            else
            {//not claimed
                try
                {
                    ClientContext.ClientSession.Services.AlertServices.ClaimAlert(alert.ID);
                }
                catch (Exception ex)
                {
                    claimError = ex.Message;
                }
            }

            // Showing a claim failure does not stop processing. The alert still goes on to
            // response or finalise handling.
            if (!string.IsNullOrEmpty(claimError))
            {
                MessageBox.Show(string.Format("{0}\n\n{1}", TS.Translate("Note: Unable to claim this alert"), claimError), TS.Translate("Unable to Claim"));
            }

            // With no alert definition the only path is the finalise window.
            if (alert.AlertDefinition == null)
            {
                //if no alert definition, just bring up the finalise alert window
                ReleaseAlert(alert);
                return;
            }

            if (alert.AlertDefinition.ResponsePlan != null)
            {
                //if there is a respone plan
                if (global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, IXLAVO.Integriti.Common.Licensing.FeatureType.ResponsePlans))
                {
                    AlertResponseForm.ShowForAlert(alert);
                }
                else
                {
                    //warn user that a response plan could be used however it's not licensed.
                    MessageBox.Show(TS.Translate("Response Plans are not licensed for use."), TS.Translate("Licensing"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    //bring up the finalise alert window
                    ReleaseAlert(alert);
                }
            }
            else if (alert.AlertDefinition.FinalizeWithoutResponse)
            {
                //finalize with out response invisibly
                ClientContext.ClientSession.Services.AlertServices.FinalizeAlert(alert.ID, null, false); //just finalize
            }
            else
            {
                //bring up the finalise alert window
                ReleaseAlert(alert);
            }
        }

        /// <summary>
        /// Unmutes the selected alerts
        /// </summary>
        public static void UnmuteAlerts(IEnumerable<DBObject> objects)
        {
            foreach (Alert dbobj in objects.OfType<Alert>())
            {
                try
                {
                    // Failures are ignored, so the remaining alerts are still unmuted.
                    ClientContext.ClientSession.Services.AlertServices.UnMuteAlert(dbobj.ID);
                }
                catch (Exception)
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Mutes the selected alerts
        /// </summary>
        public static void MuteAlerts(IEnumerable<DBObject> objects)
        {
            //prompt user for timespan
            TimeSpan? muteDuration = SelectTimeSpanForm.PromptTimeSpan("Mute Alert For: ", TimeSpan.FromMinutes(5), true);
            if (!muteDuration.HasValue)
            {
                return;
            }

            // Every selected alert shares one mute end time, worked out once from the chosen
            // duration. A cancelled prompt mutes nothing.
            DateTimeOffset muteUntil = DateTimeOffset.Now.Add(muteDuration.Value);
            foreach (Alert dbobj in objects.OfType<Alert>())
            {
                try
                {
                    // Failures are ignored, so the remaining alerts are still muted.
                    ClientContext.ClientSession.Services.AlertServices.MuteAlert(dbobj.ID, muteUntil);
                }
                catch
                {
                }
            }
        }

        #endregion




        #region 3.6

        /// <summary>
        /// Try to connect to controller using latest addresses using reconnect address
        /// </summary>
        public static void ConnectToController(int controllerId)
        {
            // The permission is checked before any data is read. Without it the method throws
            // rather than showing a message.
            if (!ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.EnrolControllers))
            {
                throw new SecurityException(TS.TranslateFS("You do not have permission to connect to Controllers"));
            }
            //get controller
            Controller controller = ClientContext.ClientSession.DataServices.GetObjectById<Controller>(controllerId);
            if (controller == null)
            {
                MessageBox.Show(TS.TranslateFS("Could not automatically connect to controller\r\nCould not find panel in database."));
                return;
            }

            //find panel server
            ServerInstance panelServer = ClientContext.ClientSession.DataServices.CreateQuery<ServerInstance>().Where(Filter.Equal("ServerType", ServerType.PanelServer)).FirstResult();
            // The first panel server found is used for both the server ID and the fallback address
            // lookup.
            if (panelServer == null)
            {
                MessageBox.Show(TS.TranslateFS("Could not automatically connect to controller '{0}'\r\nNo Panel Servers found.", controller.Name));
                return;
            }

            //get CRP address if it exists
            string controllerAddress = "";
            ControllerState controllerState = ClientContext.ClientSession.DataServices.GetObjectById<ControllerState>(controllerId);
            if (controllerState != null)
            {
                controllerAddress = controllerState.CurrentAddress.Contains(':') ? controllerState.CurrentAddress.Substring(0, controllerState.CurrentAddress.LastIndexOf(':')) : controllerState.CurrentAddress;
            }

            //auto generate the connection message
            string serverAddress = "";
            //try to get auto generated method first
            try
            {
                //get reconnect address
                serverAddress = ClientContext.ClientSession.Services.UtilityServices.GetReconnectionAddress(controllerId).Address.ToString();
            }
            catch (Exception)
            {
                // couldnt resolve the ip, fallback
                //get last known address from server table
                serverAddress = ClientContext.ClientSession.DataServices.CreateQuery<ServerIPAddress>().Where(Filter.Equal("ServerInstance", panelServer)).FirstResult()?.IPAddress;

                // With no server address the controller has nowhere to connect back to, so the
                // request is never sent.
                if (string.IsNullOrWhiteSpace(serverAddress))
                {
                    //hmm no address to tell the controller, issue with db maybe, better not try to connect
                    MessageBox.Show(TS.TranslateFS("Could not automatically connect to controller '{0}'\r\nCould not find server address.", controller.Name));
                    return;
                }
                //remove the port from the server address
                if (serverAddress.Contains(":"))
                {
                    serverAddress = serverAddress.Substring(0, serverAddress.IndexOf(':'));
                }
            }

            //fix modes (so we don't connect based on the primary connection method)
            if (controller.ConnectionMode == Controller.ConnectionModes.Standby)
            {
                // A standby controller is switched to Online and saved before the request is
                // built. This save happens even if the request later stops at the TCP/IP address
                // check.
                controller.ConnectionMode = Controller.ConnectionModes.Online;
                ClientContext.ClientSession.DataServices.SaveEntity(controller);
            }

            // TCP/IP needs the controller's own address. Other connection types can go ahead with
            // an empty controller address.
            if (controller.PrimaryConnectionType == Controller.ConnectionTypes.TCPIP && string.IsNullOrWhiteSpace(controllerAddress))
            {
                MessageBox.Show(TS.TranslateFS("Could not automatically connect to controller '{0}'\r\nCould not find Panel address.", controller.Name));
                return;
            }
            //create controller message
            MsgConnectRequest connectRequest = new MsgConnectRequest
            {
                Path = controller.PrimaryConnectionType,
                ControllerID = controllerId,
                ControllerIPAddress = controllerAddress,
                ControllerSerialNumber = controller.SerialNumber,
                ServerID = panelServer.ID,
                ServerIPAddress = serverAddress,
                ServerPortForwardPort = controller.PortForwardPort,
                SkyPassword = controller.SkyTunnelPairingCode,
                ConfigurationString = controller.ModemConfigurationString,
                ControllerName = controller.Name,
                DataSyncMode = controller.ConflictResolutionMode,
                COMPort = controller.ModemPort,
            };
            //send it off to the server
            var discovery = ClientContext.ClientSession.Services.HardwareServices.CreateControllerDiscovery();
            discovery.SendConnectionRequest(connectRequest);
            // Releases the remote discovery object. It is skipped if SendConnectionRequest throws.
            IXLAVO.RPC.Util.ReleaseRemoteObject(discovery);
        }

        /// <summary>
        /// Creates a door for the controller and opens it in an editor
        /// </summary>
        public static void AssignDoorToController(ControllerBase controller)
        {
            Door door = ClientMetadataHolder.Instance.CreateEntity(typeof(Door), controller.ID) as Door;
            // Create2 may return null, for example when creation is cancelled, and then no editor
            // is opened.
            if (door == null)
            {
                return;
            }
            // The controller is set before the editor opens so the new door starts bound to it.
            door.Controller = controller;

            ClientMetadataHolder.Instance.OpenEntityEditor(door, true);
        }

        /// <summary>
        /// Prompt the user to select image files, and open them in the bulk import form
        /// </summary>
        public static void OpenImageFiles()
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Multiselect = true;
                ofd.Filter = TS.Translate("Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg|Bitmap Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|PNG Files (*.png)|*.png");
                ofd.Title = TS.Translate("Select Images");

                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The dialog is disposed once this block ends, so only the file names are handed
                // to the form. The import form is shown without blocking, owned by the main form.
                new BulkMapImportForm(ofd.FileNames).Show(ClientMetadataHolder.Instance.MainForm);
            }
        }

        /// <summary>
        ///  When a map is imported into a new database it will have a new default partition assigned. Any object Ids in the map will
        ///  not have this parition and hence will be broken. This is a method to fix this issue without manually editing the xml
        ///  that contains the objects and mapping them back to the objects that exist in the partition.
        /// </summary>
        public static void RetargetSchematicMap(SchematicMap map)
        {
            string elementsXml = map?.MapData?.ElementsXML;
            if (string.IsNullOrEmpty(elementsXml))
            {
                // MapVersion 0 with no elements XML means the data has not been migrated yet, so
                // the user is told to view the map first. Any other empty case is treated as an
                // invalid map.
                if (map != null && map.MapVersion == 0)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(TS.Translate("Unable to Re-Target Map: Map Data not migrated.\r\nView Map and try again."), TS.Translate("Unable to Re-Target Map"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(TS.Translate("Unable to Re-Target Map: Invalid map."), TS.Translate("Unable to Re-Target Map"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
            }

            XDocument document = XDocument.Parse(elementsXml);
            // This query is lazy, so it is evaluated again in each loop below. The second pass
            // writes to the same XElement nodes that the first pass read.
            var associatedObjects = document.Descendants("AssociatedObject").Select(o => new
            {
                Owner = o,
                Type = o.Element("Type").Value,
                Id = o.Element("ID").Value
            });

            HashSet<ushort> usedPartitions = new HashSet<ushort>();
            //Get The controller parts that were used in the data
            foreach (var partInfo in associatedObjects)
            {
                Type type = Type.GetType(partInfo.Type);
                long idAsLong;

                // Only controller entities with a numeric ID carry a partition. Unknown type
                // names, non-controller types and non-numeric IDs are skipped here and in the
                // rewrite pass.
                if (type != null && typeof(IControllerEntity).IsAssignableFrom(type) && long.TryParse(partInfo.Id, out idAsLong))
                {
                    usedPartitions.Add(NaturalKey.GetPartition(idAsLong));
                }
            }

            // Returns null when the user cancels. Otherwise it maps each old partition to a new
            // one; a partition missing from the map keeps its IDs unchanged.
            Dictionary<ushort, ushort> partitionMap = ControllerRetargetDialog.ShowRetargetDialog(usedPartitions);

            if (partitionMap == null)
            {
                return; // user cancelled
            }

            foreach (var obj in associatedObjects)
            {
                Type type = Type.GetType(obj.Type);
                long objectId;
                ushort newPartition;

                if (type != null && typeof(IControllerEntity).IsAssignableFrom(type) && long.TryParse(obj.Id, out objectId))
                {
                    if (partitionMap.TryGetValue(NaturalKey.GetPartition(objectId), out newPartition))
                    {
                        // Only the partition part of the natural key is replaced, and the rest of
                        // the ID is kept.
                        obj.Owner.Element("ID").Value = NaturalKey.SetPartition(objectId, newPartition).ToString();
                    }
                }
            }

            // The map is saved only after every ID has been rewritten, so a cancel leaves the
            // stored map untouched.
            map.MapData.ElementsXML = document.ToString();

            ClientContext.ClientSession.DataServices.SaveEntity(map);
        }

        /// <summary>
        /// Fixes any invalid locations on objects.
        /// </summary>
        public static void ClearLocationBounds(IEnumerable<DBObject> objects)
        {
            foreach (var obj in objects)
            {
                // Only objects with an invalid location are changed and saved; valid ones are left
                // as they are.
                if (HasLocationProvider(obj))
                {
                    ILocationBoundsProvider boundsProvider = obj as ILocationBoundsProvider;
                    if (boundsProvider != null)
                    {
                        boundsProvider.Bounds = null;
                    }

                    IFieldOfViewProvider fieldOfViewProvider =  obj as IFieldOfViewProvider;
                    if (fieldOfViewProvider != null)
                    {
                        fieldOfViewProvider.FieldsOfView = null;
                    }

                    // Uses the object's own location if it has one, otherwise its provided
                    // location. All three coordinates are reset to 0.
                    var locationProvider = obj as ILocationProvider ?? (obj as IProvideLocationProvider)?.LocationProvider;
                    if (locationProvider != null)
                    {
                        locationProvider.XPosition = locationProvider.YPosition = locationProvider.ZPosition = 0;
                    }

                    ClientContext.ClientSession.DataServices.SaveEntity(obj);
                }
            }
        }

        /// <summary>
        /// checks the locations of objects and returns true if any of its locations are invalid
        /// </summary>
        public static bool HasLocationProvider(DBObject dbob)
        {
            // The provided location is checked first. The object's own location still counts when
            // the provided one is valid or null.
            IProvideLocationProvider providerSource = dbob as IProvideLocationProvider;
            if (providerSource != null)
            {
                ILocationProvider providedLocation = providerSource.LocationProvider;
                if (providedLocation != null && LocationHelper.IsInvalidLocation(providedLocation))
                {
                    return true;
                }
            }

            ILocationProvider location = dbob as ILocationProvider;

            return location != null && LocationHelper.IsInvalidLocation(location);
        }

        /// <summary>
        /// Brings up the alert manager and fills it with the message, then lets the client choose their response
        /// </summary>
        private static void ReleaseAlert(Alert alert)
        {
            FinalizeResponseForm.ShowAndProcess(new List<Alert>() { alert }, false);
        }

        /// <summary>
        /// Gets the alert group ids of the alert views
        /// </summary>
        public static List<long> GetAlertGroupIds()
        {
            List<AlertView> alertViews = ClientContext.ClientSession.DataServices.ListAll<AlertView>();
            if (alertViews == null || alertViews.Count == 0)
            {
                return null;
            }
            List<long> groupIds = new List<long>();
            foreach (AlertView alertView in alertViews)
            {
                // A view with no associated groups cancels the whole list and returns it empty,
                // not null. A null return means no alert views exist at all, so callers have two
                // different empty results to handle.
                if (alertView.AssociatedGroups.Count == 0)
                {
                    groupIds.Clear();
                    break;
                }
                groupIds.AddRange(alertView.AssociatedGroups.Select(AlertGroup => AlertGroup.ID));
            }
            return groupIds;
        }

        /// <summary>
        /// Runs the locally executed external programs of a scheduled task, then runs the task on the server
        /// </summary>
        public static void RunScheduledTaskExternalPrograms(ScheduledTask task)
        {
            TaskAction rootAction = SerializeHelper.DeserializeItem<TaskAction>(task.XmlTaskToPerform);
            // Only actions marked to run locally are executed here, in tree order and before the
            // server run. An exception in one of them stops the server run.
            foreach (RunExternalProgramTaskAction programAction in rootAction.GetFlattenedChildren().OfType<RunExternalProgramTaskAction>().Where(x => x.ExecuteLocally))
            {
                programAction.Execute(new ScheduledTaskContext(task));
            }

            ClientContext.ClientSession.Services.UtilityServices.RunScheduledTaskNow(task);
        }


        #endregion

        #region 3.8

        /// <summary>
        /// Gets a list of modules within a controller that are (atleast) DoorAccessModules that are currently in use
        /// Similar to using the ControllerInspector, but checks the current in data config instead of what's in the db
        /// </summary>
        public static List<int> GetDoorAccessOutputs(IDoorAccessModule doorAccessModule, IEnumerable<UnibusModule> unibusModules)
        {
            //this begins with all modules from the controller. we should contain any UnibusModule entries as well.
            List<int> outputs = Enumerable.Range(0, doorAccessModule.NumLockOnModule).ToList();

            //add UMs
            foreach (var um in unibusModules.Where(um => um.UMType == UnibusModuleType.UM1008Reader || um.UMType == UnibusModuleType.UMIO8 || um.UMType == UnibusModuleType.UM1008))
            {
                // Each matching Unibus module adds two output indices based on its bus number,
                // e.g. UnibusNumber 3 gives 4 and 5. Number 1 gives 0 and 1, which overlap the
                // module's own lock range whenever NumLockOnModule is 2 or more, so the list can
                // hold duplicates.
                outputs.AddRange(Enumerable.Range((um.UnibusNumber - 1) * 2, 2));
            }

            return outputs;
        }
        /// <summary>
        /// creates a bound door for a controller, and validates it against a specified module
        /// </summary>
        public static void ApplyDoorModuleEdit(LANModuleBase module, int lockIndex)
        {
            Door door = ClientMetadataHolder.Instance.CreateEntity(typeof(Door), module.Controller.ID) as Door;
            if (door == null)
            {
                return;
            }

            //do some things before opening the dialog
            door.Controller = module.Controller;

            // OpenEditor may return a form that is not an ItemEditorForm. In that case the door
            // editor is opened without the module and lock preset.
            ItemEditorForm editorForm = ClientMetadataHolder.Instance.OpenEntityEditor(door, true) as ItemEditorForm;
            if (editorForm == null)
            {
                return;
            }

            DoorEditor doorEditor = editorForm.EditControl as DoorEditor;
            if (doorEditor == null)
            {
                return;
            }

            // The module and lock are set only after the editor exists, because the DoorEditor
            // control is created with the form.
            doorEditor.SetModuleAndLock(module, lockIndex);
            ItemEditorForm.FocusFirstBoundControl(doorEditor);
        }

        #endregion
    }
}
