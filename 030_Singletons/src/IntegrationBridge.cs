/*
 * Receives integration request messages from the server's messaging service and answers them by
 * calling into the plug-in that owns the targeted device. Initialize records this server's ID and
 * subscribes to MessageReceived, and Dispose unsubscribes, so Initialize must run before any
 * message is handled. Request messages addressed to another server are dropped. The rest, and
 * every InvokeActionMessage, are queued to the thread pool, where a session is opened and the
 * request is routed by its type to one handler method. Each handler resolves the plug-in through
 * LoadInstanceById, calls it, and in most cases sends a reply from a finally block so the
 * requester gets an answer even on failure. The static RefreshChildDevices and UpdateChildDevice
 * sync the stored child endpoints of an integrated system with the list a plug-in reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;
using Annotations;

namespace Singletons
{
    /// <summary>
    /// Message Handler for the integrations subsystem.
    /// </summary>
    public sealed class IntegrationBridge : IDisposable
    {
        /// <summary>
        /// Holds this server instance's ID, set by Initialize; it stays Guid.Empty until then. It
        /// is compared with a request's TargetServer and with a third-party controller's associated
        /// server.
        /// </summary>
        private Guid _selectedGuid = Guid.Empty;

        /// <summary>
        /// Shared empty list used in place of a null result from a plug-in's RefreshChildDevices.
        /// Nothing here adds to it. Passed to RefreshChildDevices with Full behaviour, its zero
        /// count means every stored non-standalone child of the system gets deleted.
        /// </summary>
        static readonly List<DeviceInfo> EmptyDeviceInfoList = new List<DeviceInfo>();

        /// <summary>
        /// Does no work; the instance handles nothing until Initialize is called.
        /// </summary>
        public IntegrationBridge()
        {
        }

        public void Initialize()
        {
            // The ID is stored before the handler is attached, so no message can be handled while
            // _selectedGuid is still Guid.Empty.
            _selectedGuid = Server.ServerContext.DbOrmContext.ServerInstance.ID;

            Server.ServerContext.DbOrmContext.MessagingServices.MessageReceived += PluginStoreMessageReceived;
        }

        public void Dispose()
        {
            // Detaches the same handler Initialize attached, so no further messages reach this
            // instance; work already queued on the thread pool still runs.
            Server.ServerContext.DbOrmContext.MessagingServices.MessageReceived -= PluginStoreMessageReceived;
        }

        private void PluginStoreMessageReceived(object source, MessageReceivedEventArgs e)
        {
            // Only two message families are handled: integration requests go to the overload that
            // filters by target server, invoke-action messages to the one that does not. Any other
            // message is ignored.
            if (e.Message is IntegrationRequestMessageBase) HandleIntegrationMessage((IntegrationRequestMessageBase)e.Message);
            else if (e.Message is InvokeActionMessage) HandleIntegrationMessage((InvokeActionMessage)e.Message);
        }

        private void HandleIntegrationMessage(IntegrationRequestMessageBase req)
        {
            // Guid.Empty in TargetServer means any server may take the request. Otherwise only the
            // server whose ID matches processes it, and the others return without replying.
            if (req.TargetServer != Guid.Empty && req.TargetServer != _selectedGuid) return;
            Log.Write(LogLevel.Trace, "Ad-hoc message {0} {1}", req, req.ID);
            // Work is moved to the thread pool so the messaging event handler returns at once; the
            // bool result of QueueUserWorkItem is discarded.
            _ = System.Threading.ThreadPool.QueueUserWorkItem(p => ProcessIntegrationRequest(req));
        }

        /// <summary>
        /// Catch exceptions.
        /// This is that main entry point for all threaded jobs.
        /// </summary>
        /// <param name="req"></param>
        private void ProcessIntegrationRequest(IntegrationRequestMessageBase req)
        {
            // Any exception that escapes a handler, or one from opening the session, is only
            // logged here; this method sends no reply of its own.
            try
            {
                // One session per request, disposed when the handler returns. The credential
                // handlers also receive it directly as a parameter.
                using (var session = Server.ServerContext.OpenSession())
                {
                    // The chain below takes the first type test that matches, so a type deriving
                    // from another listed type has to appear before it. A request of an unlisted
                    // type is dropped with no reply.
                    req.AttachSession(session);
                    // Entity                   
                    if (req is IntegrationKnownPluginsMsg) DoPluginListMsg((IntegrationKnownPluginsMsg)req);
                    else if (req is IntegrationRefreshChildDevicesMsg)
                        DoRefreshChildDevicesMsg((IntegrationRefreshChildDevicesMsg)req);
                    else if (req is IntegrationGoToPresetMsg)
                        DoGoToPreset((IntegrationGoToPresetMsg)req);
                    else if (req is IntegrationInvokeCommandMsg)
                        DoInvokeCommand((IntegrationInvokeCommandMsg)req);
                    else if (req is IntegrationRefreshDeviceMsg)
                        DoRefreshDeviceMsg((IntegrationRefreshDeviceMsg)req);
                    else if (req is IntegrationExportFootageMsg)
                        DoExportFootageMsg((IntegrationExportFootageMsg)req);
                    else if (req is AdvancedIntercomCallCommandMsg)
                        DoAdvancedIntercomCallCommand((AdvancedIntercomCallCommandMsg)req);
                    else if (req is IntercomCallCommandMsg)
                        DoIntercomCallCommand((IntercomCallCommandMsg)req);
                    else if (req is IntercomDoorCommandMsg)
                        DoIntercomDoorCommand((IntercomDoorCommandMsg)req);
                    else if (req is IntercomVolumeCommandMsg)
                        DoIntercomVolumeCommand((IntercomVolumeCommandMsg)req);
                    else if (req is IntercomSimulateButtonCommandMsg)
                        DoIntercomSimButtonCommand((IntercomSimulateButtonCommandMsg)req);
                    else if (req is IntegrationGenerateExternalCredentialMsg)
                        DoGenerateExtCredMsg(session, (IntegrationGenerateExternalCredentialMsg)req);
                    else if (req is IntegrationRemoveExternalCredentialInvitationMsg)
                        DoRemoveExtCredInvite((IntegrationRemoveExternalCredentialInvitationMsg)req);
                    else if (req is IntegrationCloseExternalCredentialUpdateSessionMsg)
                        DoCloseExtCredUpdateSession(session, (IntegrationCloseExternalCredentialUpdateSessionMsg)req);
                    else if (req is IntegrationVerifyExternalCredentialMsg)
                        DoVerifyExtCred(session, (IntegrationVerifyExternalCredentialMsg)req);
                    else if (req is IntegrationSendExternalCredentialMsg)
                        DoSendExtCred(session, (IntegrationSendExternalCredentialMsg)req);
                    else if (req is IntegrationStartUpdateExternalCredentialMsg)
                        DoStartUpdateExCredSession(session, (IntegrationStartUpdateExternalCredentialMsg)req);
                    else if (req is IntegrationKeepCredentialSessionAliveMsg)
                        DoKeepCredentialSessionAlive(session, (IntegrationKeepCredentialSessionAliveMsg)req);
                    else if (req is IntegrationTestEntityImportMsg)
                        DoTestContactImportMessage((IntegrationTestEntityImportMsg)req);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Failure processing Request Message of type {0}", req);
            }
        }

        #region Helpers

        /// <summary>
        /// Resolves the plug-in that serves device and returns it cast to T. The lookup uses
        /// device.PluginGuid, a licence gate applies when the plug-in declares a required licence
        /// version, and the final cast must succeed. Every failure throws, so callers never receive
        /// null. Only the null check depends on checkLicense; the licence comparison runs whatever
        /// it is set to.
        /// </summary>
        private T LoadInstanceById<T>(IntegratedDevice device, bool checkLicense = true) where T : class
        {
            if (checkLicense)
            {
                if (device == null) throw new Exception("IntegratedDevice is null");
            }

            // Get the available plugin 
            var plugin = Server.ServerContext.PluginLoader.GetInterface(device.PluginGuid);

            // No plug-in is loaded for the device's PluginGuid.
            if (plugin == null)
            {
                throw new Exception($"Integration device with id {device.ID} is not a valid plugin type.");
            }

            var pluginInstance = plugin;

            // Plug-ins that do not implement ISpecifyLicenseRequirements skip the licence check
            // entirely.
            var vpluginInstance = pluginInstance as ISpecifyLicenseRequirements;
            if (vpluginInstance != null)
            {
                // The licensed version is compared with the version licence the plug-in requires,
                // so a plug-in needing a later version than the licence covers is refused.
                var tt = LicenseManager2.Instance.Dimensions.LicensedVersion;
                if (tt < vpluginInstance.RequiredVersionLicense)
                {
                    throw new Exception($"Plugin operating system level cannot performed without a license {vpluginInstance.RequiredVersionLicense.ToString()} {tt.ToString()}");
                }
            }

            // The same plug-in object must implement the interface the caller asked for; for
            // example, a plug-in without IHasChildDevices fails here when child devices are
            // refreshed.
            var instanceIntf = pluginInstance as T;
            if (instanceIntf == null)
            {
                throw new Exception("Plugin and DeviceInfo do not have the same object types");
            }

            return instanceIntf;
        }

        /// <summary>
        /// Replies with the ID and name of each loaded plug-in. The reply goes out in finally, so
        /// if GetPlugins throws the requester still gets an empty list while the exception moves on
        /// to ProcessIntegrationRequest and is logged there.
        /// </summary>
        private void DoPluginListMsg(IntegrationKnownPluginsMsg msg)
        {
            IntegrationKnownPluginsReply reply = new IntegrationKnownPluginsReply();
            try
            {
                var plugins = Server.ServerContext.PluginLoader.GetPlugins();

                // A null plug-in collection leaves the reply empty.
                if (plugins != null)
                {
                    reply.AddPlugins(plugins.Select(x => (x.PluginId, x.PluginName)).ToList());
                }
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        /// <summary>
        /// Asks the system's plug-in for its current child devices, stores them through
        /// RefreshChildDevices and then broadcasts a request to restart persisted connections.
        /// IsSuccess is set only after the store step succeeds; any exception fills ErrorResponse,
        /// and the reply is sent from finally in every case.
        /// </summary>
        private void DoRefreshChildDevicesMsg(IntegrationRefreshChildDevicesMsg msg)
        {
            IntegrationRefreshChildDevicesReply reply = new IntegrationRefreshChildDevicesReply();
            reply.IsSuccess = false;
            try
            {
                var device = msg.IntegratedDevice;
                // The plug-in is resolved before the system type check, so a device whose plug-in
                // is missing or lacks IHasChildDevices fails with that message first.
                var instance = LoadInstanceById<IHasChildDevices>(device);

                var integratedSystem = msg.IntegratedDevice as IntegratedSystem;
                if (integratedSystem == null)
                {
                    throw new Exception("Child devices can only be refreshed for an integrated system");
                }

                // The plug-in gets the system's own DeviceInfo and returns the child devices it
                // currently knows of.
                var results = instance.RefreshChildDevices(msg.IntegratedDevice.ConvertDeviceInfo());

                // The value named pluginGuid is the stored system's ID; RefreshChildDevices uses
                // it to load the IntegratedSystem, not to find a plug-in.
                var pluginGuid = integratedSystem.ID;
                // A null result becomes an empty list. RefreshChildDevices then removes all stored
                // children under Full and does nothing under any other behaviour.
                var vRes = results ?? EmptyDeviceInfoList;
                var refreshChildDevicesBehaviour = msg.RefreshChildDevicesBehaviour;
                RefreshChildDevices(pluginGuid, instance, vRes, refreshChildDevicesBehaviour);
                reply.IsSuccess = true;

                var msgService = Server.ServerContext.DbOrmContext.MessagingServices;

                // The restart request reuses the original message's ID and target server, so it
                // goes to the same server the refresh was addressed to. It is broadcast only when
                // the refresh did not throw.
                var req = new IntegrationRestartPersistedConnectionMsg();
                req.RequestID = msg.ID;
                req.TargetServer = msg.TargetServer;

                msgService.BroadcastMessage(req);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error refreshing child devices, device id {0}, device guid {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        /// <summary>
        /// Syncs the stored non-standalone endpoints under one integrated system with results, in a
        /// session of its own. Each result goes through UpdateChildDevice, which adds, updates or
        /// skips it as the behaviour allows; with Full, stored endpoints that no result refers to
        /// are then deleted. Example: stored children A and B, results holding one entry matching A
        /// by device Id plus a new C, behaviour Full: A is updated, C is created, B is deleted.
        /// </summary>
        internal static void RefreshChildDevices(Guid pluginGuid, IPluginDescription descr, ICollection<DeviceInfo> results, RefreshChildDevicesBehaviour refreshChildDevicesBehaviour)
        {
            // A null collection is a caller error; an empty one is valid.
            if (results == null) throw new Exception("Incorrect usage of the RefreshChildDevices function.");
            // With an empty result list only Full does any work, and then it deletes every stored
            // child; AddOrUpdate, AddOnly and UpdateOnly return without opening a session.
            if (refreshChildDevicesBehaviour == RefreshChildDevicesBehaviour.Full || results.Count != 0)
            {
                using (var session = Server.ServerContext.OpenSession())
                {
                    // The system is loaded in this session so that the Parent comparison in the
                    // query and the Parent set on each child refer to the same object.
                    var pluginParent = session.GetObject<IntegratedSystem>(pluginGuid);

                    //get the list of devices and continue to setup
                    var deviceList = session.CreateLinqQuery<IntegratedDeviceEndpoint>()
                        .Where(x => x.Parent == pluginParent && !x.IsStandaloneDevice).ToList();

                    // deviceList is shared with every UpdateChildDevice call and grows as devices
                    // are created, so a later result with the same device Id in this batch updates
                    // the device just created instead of adding a second one.
                    foreach (var device in results)
                    {
                        // A null entry stops the loop with an exception partway through; the
                        // entries before it have already been passed to UpdateChildDevice.
                        if (device == null)
                        {
                            throw new Exception("Device in given collection to save is null. Null values are forbidden.");
                        }
                        UpdateChildDevice(session, descr, device, pluginParent, deviceList, refreshChildDevicesBehaviour);
                    }

                    if (refreshChildDevicesBehaviour == RefreshChildDevicesBehaviour.Full)
                    {
                        // A stored child is kept only if some discovered DeviceInfo has an ID
                        // equal to its Guid. UpdateChildDevice writes the Guid of each device it
                        // creates or updates back into DeviceInfo.ID, so devices saved in the
                        // loop above are not deleted here.
                        var missingDevices = deviceList.Where(x => !results.Any(d => x.ID == d.ID));

                        // Deletion runs only after all results have been processed, because the
                        // IDs it checks are the ones UpdateChildDevice writes back during the
                        // loop.
                        foreach (var deviceThatShouldBeDeleted in missingDevices)
                        {
                            var deleted = session.Delete(deviceThatShouldBeDeleted);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Maps one DeviceInfo reported by a plug-in onto a stored endpoint under pluginParent,
        /// creating or updating it as refreshChildDevicesBehaviour allows, and saves it in the
        /// caller's session. It first gives the plug-in a chance to refresh the DeviceInfo, and it
        /// writes the stored device's ID back into deviceInfo.ID, which RefreshChildDevices relies
        /// on when deciding what to delete.
        /// </summary>
        internal static void UpdateChildDevice(ISession session, IPluginDescription descr, DeviceInfo deviceInfo, IntegratedSystem pluginParent, ICollection<IntegratedDeviceEndpoint> deviceList, RefreshChildDevicesBehaviour refreshChildDevicesBehaviour)
        {
            //Get the object of the right type for child object
            var objectType = IntegratedDevice.ConvertDeviceType(IntegrationHelper.ConvertDeviceType(deviceInfo.GetDeviceType(), IntegratedDeviceType.NoConfiguration));
            // The reported type is mapped to an IntegratedDeviceType (NoConfiguration when it has
            // no mapping) and then to a stored class; a type with no class is an error.
            if (objectType == null)
            {
                throw new InvalidOperationException($"No class defined for device type '{deviceInfo.GetDeviceType()}'");
            }
            // Only endpoint classes can be children of an integrated system, because the created
            // object is cast to IntegratedDeviceEndpoint below.
            if (!typeof(IntegratedDeviceEndpoint).IsAssignableFrom(objectType))
            {
                throw new InvalidOperationException($"Mapping error for device: {deviceInfo.GetDeviceType()}");
            }

            // Behaviour table: Full and AddOrUpdate allow both adding and updating, AddOnly only
            // adding, UpdateOnly only updating. Any other value allows neither, so every device is
            // skipped.
            bool allowAdd = (refreshChildDevicesBehaviour == RefreshChildDevicesBehaviour.Full || refreshChildDevicesBehaviour == RefreshChildDevicesBehaviour.AddOrUpdate || refreshChildDevicesBehaviour == RefreshChildDevicesBehaviour.AddOnly);
            bool allowRefresh = (refreshChildDevicesBehaviour == RefreshChildDevicesBehaviour.Full || refreshChildDevicesBehaviour == RefreshChildDevicesBehaviour.AddOrUpdate || refreshChildDevicesBehaviour == RefreshChildDevicesBehaviour.UpdateOnly);

            // The parent link is set and the plug-in may refresh the DeviceInfo before matching. A
            // failure here is only logged as a warning, and the device is still processed with
            // whatever data it has.
            try
            {
                //Set parent for the device
                deviceInfo.ParentDevice = pluginParent.ConvertDeviceInfo();

                //allow this device to be updated.
                var refreshDevice = descr as IRefreshDevice;
                if (refreshDevice != null)
                {
                    var summary = descr as IIntegrationSummary;
                    // Refresh is asked for only when the plug-in both implements IRefreshDevice
                    // and reports, through IIntegrationSummary, that it supports this device type.
                    if (summary != null && summary.SupportsDeviceType(deviceInfo.GetDeviceType()))
                    {
                        refreshDevice.RefreshDevice(deviceInfo);
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Warning, e, "Error invoking refresh, device id {0}, device guid {1}",
                                      deviceInfo?.Description, descr?.PluginId);
            }

            // See if there is a child device available to update
            var integratedDevice = deviceList.FirstOrDefault(x => Equals(x.DeviceId, deviceInfo.Id));
            // The first lookup above uses object.Equals, so when both ids are null it matches the
            // first stored device whose DeviceId is null. This second pass compares text forms, so
            // ids that are equal only as strings still match.
            if (integratedDevice == null)
            {
                integratedDevice = deviceList.FirstOrDefault(x => Equals(x.DeviceId?.ToString(), deviceInfo.Id?.ToString()));
            }

            // If we are adding a missing device.
            if (integratedDevice == null || !objectType.IsInstanceOfType(integratedDevice))
            {
                // If the device does not exist and we are not adding devices, we ignore further work.
                if (!allowAdd)
                {
                    return;
                }

                // Create a new device
                integratedDevice = (IntegratedDeviceEndpoint)Activator.CreateInstance(objectType);
                // The plug-in GUID is copied from the parent system so the new endpoint resolves
                // to the same plug-in in LoadInstanceById.
                integratedDevice.PluginGuid = pluginParent.PluginGuid;
                var autoDoorStrike = deviceInfo.AutoDoorStrike;
                // AutoDoorStrike is applied only when a device is created, and only when the
                // plug-in supplied a value; existing devices keep their setting in this method.
                if (autoDoorStrike.HasValue)
                {
                    integratedDevice.SetAutoDoorStrike(autoDoorStrike.Value);
                }
                // Adding to the shared list lets later results in the same batch find this device.
                deviceList.Add(integratedDevice);
            } else if (!allowRefresh)
            {
                // Do nothing with this device
                return;
            }

            // Update device
            deviceInfo.ID = integratedDevice.ID;
            // The line above writes the stored ID back into deviceInfo.ID for the delete pass in
            // RefreshChildDevices. Here the reported Id is stored as DeviceId so the next refresh
            // can match the device again.
            integratedDevice.DeviceId = deviceInfo.Id;

            // The name is overwritten only if it is empty or still equals the last name from the
            // external system, so a user's rename survives. Example: Name "Front Door",
            // NameFromExternalSystem "Door 1", reported "Door A": Name stays "Front Door" and
            // NameFromExternalSystem becomes "Door A". Had Name been "Door 1", it would become
            // "Door A".
            if (string.IsNullOrEmpty(integratedDevice.Name) ||
                string.IsNullOrEmpty(integratedDevice.NameFromExternalSystem) ||
                integratedDevice.Name.Equals(integratedDevice.NameFromExternalSystem))
            {
                integratedDevice.Name = deviceInfo.Name;
            }
            integratedDevice.NameFromExternalSystem = deviceInfo.Name;
            integratedDevice.SetSupportsPersistedConnections(deviceInfo.SupportsPersistedConnectionMode);
            // UsePersistedConnection is set from the plug-in's capability only while it is still
            // null, so a value already stored is kept; SupportsPersistedConnections is updated on
            // every pass.
            if (Nullable_Extensions.IsNull(integratedDevice.UsePersistedConnection))
            {
                integratedDevice.SetUsePersistedConnection(deviceInfo.SupportsPersistedConnectionMode);
            }
            // Parent, associated server and Enabled are copied from the system on every pass, so a
            // child follows its system.
            integratedDevice.Parent = pluginParent;
            integratedDevice.SetParentId(pluginParent.ID);
            integratedDevice.AssociatedServer = pluginParent.AssociatedServer;
            integratedDevice.SetEnabled(pluginParent.Enabled);
            integratedDevice.Description = deviceInfo.Description;
            // Each saved device is reset to WaitForStart and marked not running, whether it was
            // just created or already existed.
            integratedDevice.SetInitMode(PersistedConnectionRunMode.WaitForStart);
            integratedDevice.SetIsRunning(false);
            integratedDevice.SetDeviceDescription(deviceInfo.DeviceDescription);

            // Reader settings are copied only when the plug-in reported an external reader and the
            // stored class supports them. This method copies fewer reader fields than
            // DoRefreshDeviceMsg.
            var externalReader = deviceInfo as ExternalReaderDeviceInfo;
            if (externalReader != null)
            {
                var extCredConfig = integratedDevice as IExternalCredentialConfig;
                if (extCredConfig != null)
                {
                    extCredConfig.SupportedExternalCredentialTypes = externalReader.SupportedExternalCredentialTypes;
                }

                var bioReaderDevice = integratedDevice as BiometricReaderDevice;
                if (bioReaderDevice != null)
                {
                    bioReaderDevice.SetHasFingerSupport(externalReader.HasFingerSupport);
                }
            }

            //Lock
            if (!Nullable_Extensions.IsNull(deviceInfo.IsLock))
            {
                // Lock state is recorded only when the plug-in reported one. A device without a
                // status gets a new state object, which is saved on its own before the device
                // itself.
                if (integratedDevice.Status == null)
                {
                    var state = new IntegratedDeviceState(integratedDevice);
                    state.AcceptCurrentState(deviceInfo.IsLock);
                    session.Save(state);
                }
                else
                {
                    integratedDevice.Status.AcceptCurrentState(deviceInfo.IsLock);
                }
            }

            //save
            session.Save(integratedDevice);
        }

        /// <summary>
        /// Moves a PTZ camera to a preset through the plug-in. No reply is sent either way, so
        /// failures show up only in the log.
        /// </summary>
        private void DoGoToPreset(IntegrationGoToPresetMsg msg)
        {
            try
            {
                var ptzControl = LoadInstanceById<IAdvancedCCTVPtzControl>(msg.IntegratedDevice);
                ptzControl.SendPTZCommand(new AdvancedCCTVPtzControlRequest(msg.IntegratedDevice.ConvertDeviceInfo(), msg.PresetId));
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex,
                                      "Exception invoking Go to PTZ Preset for device id {0} {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
            }
            // No reply necessary for this message
        }

        /// <summary>
        /// Runs a plug-in command and replies with its outcome. The return inside try still runs
        /// finally, so the reply is sent on success, on a false result and on an exception alike.
        /// </summary>
        private void DoInvokeCommand(IntegrationInvokeCommandMsg msg)
        {
            IntegrationInvokeCommandReply reply = new IntegrationInvokeCommandReply();
            reply.IsSuccess = false;
            try
            {
                var commandProvider = LoadInstanceById<ICommandProvider>(msg.IntegratedDevice);
                reply.IsSuccess = commandProvider.InvokeCommand(msg.IntegratedDevice.ConvertDeviceInfo(), msg.CommandId, msg.CommandData);
                // InvokeCommand returns only a bool, so a false result is reported with a fixed
                // message.
                if (!reply.IsSuccess)
                {
                    reply.ErrorResponse = "Failed to execute command";
                }

                return;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Exception invoking command for device id {0} {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);

                // The review record is written after the reply has gone out, and only when the
                // request asks for it. Format slots: {0} actor name, {1} OK or FAIL from the
                // reply, {2} command ID, {3} device name.
                if (msg.LogReview)
                {
                    var reviewText = string.Format("Indirect Controller Command {1} by {0} for device {3} Command {2}.",
                                                   msg.Actor?.Name, reply.IsSuccess ? "OK" : "FAIL", msg.CommandId, msg.IntegratedDevice.Name);
                    var dbReview = new Review(Actor.ManagementServer, msg.Actor, ReviewBase.Transitions.IntegrationCommandInvoked, ReviewBase.Levels.Debug, reviewText, null);
                    Server.ServerContext.DbOrmContext.DbProvider.InsertObject(dbReview);
                }
            }
        }

        /// <summary>
        /// Has the plug-in refresh one device's DeviceInfo, copies the refreshed fields onto the
        /// stored device and its parent, saves both, then broadcasts a persisted-connection
        /// restart. Every field saved afterwards is read from the same infoObject that was passed
        /// to RefreshDevice.
        /// </summary>
        private void DoRefreshDeviceMsg(IntegrationRefreshDeviceMsg msg)
        {
            IntegrationRefreshDeviceReply reply = new IntegrationRefreshDeviceReply();
            reply.IsSuccess = false;
            try
            {
                var refreshDevice = LoadInstanceById<IRefreshDevice>(msg.IntegratedDevice);
                var infoObject = msg.IntegratedDevice.ConvertDeviceInfo();
                refreshDevice.RefreshDevice(infoObject);

#pragma warning disable 618
                using (var session = Server.ServerContext.OpenSession())
#pragma warning restore 618
                {
                    // The stored device is looked up by the DeviceInfo's Id.
                    var dbDevice = session.GetObject<IntegratedDevice>(infoObject.Id);
                    dbDevice.SetEndpointId(infoObject.EndpointId);
                    dbDevice.Description = infoObject.Description;
                    var intercomPointDevice = dbDevice as IntercomPointDevice;
                    if (intercomPointDevice != null)
                    {
                        // A null AutoDoorStrike from the plug-in is stored as false.
                        intercomPointDevice.SetAutoDoorStrike(infoObject.AutoDoorStrike == true);
                    }
                    // Same rename rule as in UpdateChildDevice: a user-chosen name is kept unless
                    // it still equals the previous external name.
                    if (string.IsNullOrEmpty(dbDevice.Name) ||
                        string.IsNullOrEmpty(dbDevice.NameFromExternalSystem) ||
                        dbDevice.Name.Equals(dbDevice.NameFromExternalSystem))
                    {
                        dbDevice.Name = infoObject.Name;
                    }
                    dbDevice.NameFromExternalSystem = infoObject.Name;

                    var externalReader = infoObject as ExternalReaderDeviceInfo;
                    if (externalReader != null)
                    {
                        var extCredConfig = dbDevice as IExternalCredentialConfig;
                        if (extCredConfig != null)
                        {
                            extCredConfig.SupportedExternalCredentialTypes = externalReader.SupportedExternalCredentialTypes;
                            // Each credential kind's support flag goes through ToSupportMode with
                            // Supported as its argument.
                            dbDevice.SetCardCredentialSupport(externalReader.SupportsCardCredentials.ToSupportMode(DevicePropertySupportMode.Supported));
                            dbDevice.SetPinCredentialSupport(externalReader.SupportsPinCredentials.ToSupportMode(DevicePropertySupportMode.Supported));
                            dbDevice.SetFingerprintCredentialSupport(externalReader.SupportsFingerprintCredentials.ToSupportMode(DevicePropertySupportMode.Supported));
                            dbDevice.SetFaceCredentialSupport(externalReader.SupportsFaceCredentials.ToSupportMode(DevicePropertySupportMode.Supported));
                            dbDevice.SetMobileCredentialSupport(externalReader.SupportsMobileCredentials.ToSupportMode(DevicePropertySupportMode.Supported));
                            dbDevice.SetQrCodeCredentialSupport(externalReader.SupportsQrCodeCredentials.ToSupportMode(DevicePropertySupportMode.Supported));
                        }

                        var bioReaderDevice = dbDevice as BiometricReaderDevice;
                        if (bioReaderDevice != null)
                        {
                            bioReaderDevice.SetHasFingerSupport(externalReader.HasFingerSupport);
                            bioReaderDevice.SetHasFaceSupport(externalReader.HasFaceSupport);
                            bioReaderDevice.MaximumEnrolledFingerprints = externalReader.MaxFingerprints;
                            bioReaderDevice.MaximumEnrolledFaces = externalReader.MaxFaces;
                            // These three settings are stored as explicit True or False, never as
                            // inherit-from-parent.
                            bioReaderDevice.SetDuressFingerSupport(externalReader.SupportsDuressFinger ? BoolWithInheritFromParent.True : BoolWithInheritFromParent.False);
                            bioReaderDevice.SetLivenessDetection(externalReader.SupportsLivenessDetection ? BoolWithInheritFromParent.True : BoolWithInheritFromParent.False);
                            bioReaderDevice.SetTemplateUpload(externalReader.SupportsTemplateUpload ? BoolWithInheritFromParent.True : BoolWithInheritFromParent.False);
                            bioReaderDevice.SetFingerprintFormat(externalReader.FingerprintFormat);
                            bioReaderDevice.SetFaceFormat(externalReader.FaceFormat);
                        }
                    }

                    var endPointBase = dbDevice as IntegratedDeviceEndpoint;
                    if (endPointBase != null)
                    {
                        endPointBase.SetDeviceDescription(infoObject.DeviceDescription);
                    }

                    session.Save(dbDevice);

                    var someEndpoint = dbDevice as IntegratedDeviceEndpoint;
                    if (someEndpoint != null)
                    {
                        // The parent is updated only when both the stored endpoint and the
                        // refreshed DeviceInfo have one, and its description is changed only if it
                        // differs.
                        if (someEndpoint.Parent != null && infoObject.Parent != null)
                        {
                            if (someEndpoint.Parent.Description != infoObject.Parent.Description)
                            {
                                someEndpoint.Parent.Description = infoObject.Parent.Description;
                            }

                            // The parent takes the credential support values just set on this
                            // device, so the system mirrors what its reader reported.
                            someEndpoint.Parent.SetCardCredentialSupport(dbDevice.CardCredentialSupport);
                            someEndpoint.Parent.SetPinCredentialSupport(dbDevice.PinCredentialSupport);
                            someEndpoint.Parent.SetFingerprintCredentialSupport(dbDevice.FingerprintCredentialSupport);
                            someEndpoint.Parent.SetFaceCredentialSupport(dbDevice.FaceCredentialSupport);
                            someEndpoint.Parent.SetMobileCredentialSupport(dbDevice.MobileCredentialSupport);
                            someEndpoint.Parent.SetQrCodeCredentialSupport(dbDevice.QrCodeCredentialSupport);

                            session.Save(someEndpoint.Parent);
                        }
                    }
                }
                // IsSuccess is set only after the session block has completed, so a failure while
                // saving leaves it false.
                reply.IsSuccess = true;

                // As in DoRefreshChildDevicesMsg, the restart request carries the original
                // message's ID and target server.
                Server.ServerContext.DbOrmContext.MessagingServices.BroadcastMessage(
                    new IntegrationRestartPersistedConnectionMsg()
                    {
                        RequestID = msg.ID,
                        TargetServer = msg.TargetServer
                    });
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error invoking refresh, device id {0}, device guid {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        /// <summary>
        /// Exports recorded video from a camera endpoint through the plug-in and returns the data
        /// and its file extension in the reply.
        /// </summary>
        private void DoExportFootageMsg(IntegrationExportFootageMsg msg)
        {
            var reply = new IntegrationExportFootageReply();
            reply.IsSuccess = false;
            try
            {
                var refreshDevice = LoadInstanceById<IExportCCTVFootage>(msg.IntegratedDevice);
                var vidInterface = msg.IntegratedDevice as IntegratedDeviceEndpoint;
                // The device must be an endpoint. If the plug-in also implements
                // IVideoIntegration, the requested command must be among the flags it supports for
                // this device type: with supported flags A|B, command A passes and command C
                // fails. Plug-ins without IVideoIntegration skip the flag check.
                if (vidInterface == null || (refreshDevice is IVideoIntegration videoIntegration &&
                    !videoIntegration.GetSupportedExportCommands(msg.IntegratedDevice.DeviceType.ToInterfaceDeviceType()).HasFlag((ExportCommand)msg.Command)))
                {
                    throw new Exception(
                        $"Device '{msg.IntegratedDevice.Name}' is not a valid video endpoint or doesn't support the command '{msg.IntegratedDevice.DeviceType.GetDescription()}'");
                }

                var deviceInfo = msg.IntegratedDevice.ConvertDeviceInfo();

                ((ExportCommand)msg.Command).ValidateExportRange(vidInterface.MaxExportDuration, msg.EndTime);

                // The range is checked against the endpoint's maximum export duration before the
                // plug-in is called. The request carries the command, device, start time and end
                // time.
                var results = refreshDevice.Export(new ExportCCTVFootageRequest((ExportCommand)msg.Command, deviceInfo, msg.StartTime, msg.EndTime));

                // A null result, null data or empty data all count as failure.
                if (results?.ExportData == null || !results.ExportData.Any())
                {
                    throw new Exception("No video data was retrieved from device");
                }

                reply.IsSuccess = true;
                reply.ExportData = results.ExportData;
                reply.FileExtension = results.FileExtension;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex,
                                      "Exception during footage download process of device id {0} {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        /// <summary>
        /// Starts, cancels or answers an intercom call on the device. Command types not listed
        /// leave IsSuccess false with no ErrorResponse; the reply is sent from finally in every
        /// case.
        /// </summary>
        private void DoIntercomCallCommand(IntercomCallCommandMsg msg)
        {
            IntegrationInvokeCommandReply reply = new IntegrationInvokeCommandReply();
            reply.IsSuccess = false;
            try
            {
                var commandProvider = LoadInstanceById<ICallCommandProvider>(msg.IntegratedDevice);
                switch (msg.CommandType)
                {
                    case IntercomCommandMsg.IntercomCommandType.StartCall:
                        // A plug-in that supports workstation calls gets the target workstation
                        // ID; otherwise a plain call is started without it.
                        var workstationCallProvider = commandProvider as IWorkstationCallCommandProvider;
                        if (workstationCallProvider != null)
                        {
                            reply.IsSuccess =
                                workstationCallProvider.InitialiseCallFromWorkstation(msg.IntegratedDevice.ConvertDeviceInfo(), msg.CallToWorkstationId);
                        }
                        else
                        {
                            reply.IsSuccess = commandProvider.InitialiseCall(msg.IntegratedDevice.ConvertDeviceInfo());
                        }

                        break;
                    case IntercomCommandMsg.IntercomCommandType.CancelCall:
                        // Cancel and acknowledge both pass the originator ID of the call.
                        reply.IsSuccess = commandProvider.EndCall(msg.IntegratedDevice.ConvertDeviceInfo(), msg.OriginatorId);
                        break;
                    case IntercomCommandMsg.IntercomCommandType.AcknowledgeCall:
                        reply.IsSuccess = commandProvider.AnswerCall(msg.IntegratedDevice.ConvertDeviceInfo(), msg.OriginatorId);
                        break;
                    default:
                        break;
                }

                return;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Exception invoking command for device id {0} {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        /// <summary>
        /// Maps DoorUnlock to UnlockAssociatedDoor and DoorRelease to LockAssociatedDoor on the
        /// intercom's door. Other command types leave IsSuccess false.
        /// </summary>
        private void DoIntercomDoorCommand(IntercomDoorCommandMsg msg)
        {
            IntegrationInvokeCommandReply reply = new IntegrationInvokeCommandReply();
            reply.IsSuccess = false;
            try
            {
                var commandProvider = LoadInstanceById<IIntercomDoorCommandProvider>(msg.IntegratedDevice);
                switch (msg.CommandType)
                {
                    case IntercomCommandMsg.IntercomCommandType.DoorUnlock:
                        reply.IsSuccess = commandProvider.UnlockAssociatedDoor(msg.IntegratedDevice.ConvertDeviceInfo());
                        break;
                    case IntercomCommandMsg.IntercomCommandType.DoorRelease:
                        reply.IsSuccess = commandProvider.LockAssociatedDoor(msg.IntegratedDevice.ConvertDeviceInfo());
                        break;
                    default:
                        break;
                }

                return;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Exception invoking command for device id {0} {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        /// <summary>
        /// Sets the intercom point's volume to the requested value and replies with the plug-in's
        /// bool result.
        /// </summary>
        private void DoIntercomVolumeCommand(IntercomVolumeCommandMsg msg)
        {
            IntegrationInvokeCommandReply reply = new IntegrationInvokeCommandReply();
            reply.IsSuccess = false;
            try
            {
                var commandProvider = LoadInstanceById<IIntercomVolumeControlCommandProvider>(msg.IntegratedDevice);


                reply.IsSuccess = commandProvider.SetIntercomPointVolume(msg.IntegratedDevice.ConvertDeviceInfo(), msg.Volume);

                return;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Exception invoking command for device id {0} {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        /// <summary>
        /// Handles intercom-to-intercom commands; a transfer passes both the new originator
        /// intercom's device ID and the current originator ID. Other command types leave IsSuccess
        /// false with no ErrorResponse.
        /// </summary>
        private void DoAdvancedIntercomCallCommand(AdvancedIntercomCallCommandMsg msg)
        {
            IntegrationInvokeCommandReply reply = new IntegrationInvokeCommandReply();
            reply.IsSuccess = false;
            try
            {
                var commandProvider = LoadInstanceById<IAdvancedCallCommandProvider>(msg.IntegratedDevice);
                switch (msg.CommandType)
                {
                    case IntercomCommandMsg.IntercomCommandType.StartCallBetweenIntercoms:
                        reply.IsSuccess =
                            commandProvider.StartCallBetweenIntercoms(msg.IntegratedDevice.ConvertDeviceInfo(), msg.OriginatorId);
                        break;
                    case IntercomCommandMsg.IntercomCommandType.TransferCallToAnotherIntercom:
                        reply.IsSuccess =
                            commandProvider.TransferCallToAnotherIntercom(msg.IntegratedDevice.ConvertDeviceInfo(),
                                                                          msg.NewOriginatorIntercomDeviceId, msg.OriginatorId);
                        break;
                    case IntercomCommandMsg.IntercomCommandType.PlayVoiceFileOnIntercom:
                        reply.IsSuccess = commandProvider.PlayVoiceFileOnIntercom(msg.IntegratedDevice.ConvertDeviceInfo());
                        break;
                    default:
                        break;
                }

                return;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Exception invoking command for device id {0} {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        /// <summary>
        /// Asks the plug-in to simulate a press of the given button and replies with its result.
        /// </summary>
        private void DoIntercomSimButtonCommand(IntercomSimulateButtonCommandMsg msg)
        {
            IntegrationInvokeCommandReply reply = new IntegrationInvokeCommandReply();
            reply.IsSuccess = false;
            try
            {
                var commandProvider = LoadInstanceById<IIntercomButtonSimulationCommandProvider>(msg.IntegratedDevice);


                reply.IsSuccess = commandProvider.SimulateButton(msg.IntegratedDevice.ConvertDeviceInfo(), msg.Button);

                return;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Exception invoking command for device id {0} {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        /// <summary>
        /// Invoke-action messages are not filtered by TargetServer. The queued task picks out only
        /// the controllers bound to this server instead.
        /// </summary>
        private void HandleIntegrationMessage(InvokeActionMessage cmd)
        {
            Log.Write(LogLevel.Trace, "Plugin action message {0} waiting for invoking", cmd.ID);
            _ = System.Threading.ThreadPool.QueueUserWorkItem((p) => DoPluginActionAsync(cmd));
        }

        /// <summary>
        /// Runs on the thread pool. It finds the controllers that take part in the action, keeps
        /// the third-party ones whose system device is associated with this server, and invokes the
        /// action on each in turn, each with its own reply.
        /// </summary>
        private void DoPluginActionAsync(InvokeActionMessage cmd)
        {
            using (var session = Server.ServerContext.OpenSession())
            {
                // refresh this so we are aware of current state
                cmd.Refresh(session);

                // ToList runs the filter once, before any plug-in is called.
                var thirdPartyControllers = Controller.GetControllersForAction(cmd.Action).OfType<ThirdPartyController>().Where(IsThirdPartyControllerAssociatedWithThisNcApp).ToList();

                foreach (var thirdPartyController in thirdPartyControllers)
                {
                    // ThirdPartyActionInvoke catches its own exceptions, so one failing controller
                    // does not stop the rest.
                    ThirdPartyActionInvoke(cmd, thirdPartyController);
                }
            }
        }

        /// <summary>
        /// Invokes the action on one third-party controller through its system device's plug-in,
        /// and replies with one status message tagged with the controller's ID.
        /// </summary>
        private void ThirdPartyActionInvoke(InvokeActionMessage cmd, ThirdPartyController thirdPartyController)
        {
            try
            {
                var pluginConnector = LoadInstanceById<IControllerActionInvoker>(thirdPartyController.ThirdPartySystemDevice, true);
                var controllerAction = thirdPartyController.GetControllerAction(cmd);
                // A controller that cannot build an action for this message gets a ServerError
                // reply naming the action type.
                if (controllerAction == null)
                {
                    Log.Write(LogLevel.Error, "Actions were requested for third party controller type {0} but they are not available, Controller Device {1} {2}",
                        cmd.Action.ActionType.GetDescription(), thirdPartyController.ThirdPartySystemDevice?.Name, thirdPartyController.ThirdPartySystemDevice?.ID);
                    cmd.Reply(new InvokeActionStatusMessage(cmd.ID, thirdPartyController.ID, AsyncOperationState.FinishedError, InvokeActionStatusMessage.ActionErrors.ServerError,
                        string.Format("Management Server does not recognize this integrated device controller as a type capable of receiving actions: {0}", cmd.Action.ActionType)));
                    return;
                }

                // When the integration services hold sync data for the device, its actions whose
                // keys are among the subscribed indexes are passed on as SkipActions. With no sync
                // data, SkipActions is left as GetControllerAction set it.
                if (Server.ServerContext.IntegrationServices.TryGetThirdPartyDeviceSync(thirdPartyController.ThirdPartySystemDevice.ID, out ThirdPartyDeviceSync deviceSync))
                {
                    controllerAction.SkipActions = deviceSync.Actions.Where(x => controllerAction.SubscribedIndexes.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value);
                }

                //code for triggering the "invoke" action on the remote item
                var results = (InvokeActionStatusMessage.ActionErrors)pluginConnector.InvokeControllerAction(thirdPartyController.ThirdPartySystemDevice.ConvertDeviceInfo(), controllerAction);

                // The plug-in's int result is cast to ActionErrors; only NoError counts as
                // finished OK, and any other value as finished with error.
                var newStatus = results == InvokeActionStatusMessage.ActionErrors.NoError ? AsyncOperationState.FinishedOk : AsyncOperationState.FinishedError; //assume that the command has been recieved if no error.
                cmd.Reply(new InvokeActionStatusMessage(cmd.ID, thirdPartyController.ID, newStatus, results,
                    string.Format("Plugin handled action request: {0}", thirdPartyController.ThirdPartySystemDevice)));
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex,
                                      "Exception in action message handler {0}, Controller Device {1} {2}",
                                      cmd.Action.ActionType.GetDescription(), thirdPartyController.ThirdPartySystemDevice?.Name, thirdPartyController.ThirdPartySystemDevice?.ID);
                // Exceptions, including those from LoadInstanceById, become a ServerError reply
                // carrying the exception message.
                cmd.Reply(new InvokeActionStatusMessage(cmd.ID, thirdPartyController.ID, AsyncOperationState.FinishedError, InvokeActionStatusMessage.ActionErrors.ServerError, ex.Message));
            }
        }

        /// <summary>
        /// True only when the controller has a system device whose associated server ID equals
        /// _selectedGuid. A missing device or server gives false.
        /// </summary>
        private bool IsThirdPartyControllerAssociatedWithThisNcApp(ThirdPartyController x)
        {
            if (x.ThirdPartySystemDevice != null)
            {
                var parentId = x.ThirdPartySystemDevice.AssociatedServer?.ID;
                var vIntegrationEntryPoint = _selectedGuid;

                if (parentId == null)
                {
                    return false;
                }

                var guid = parentId.Value;
                if (guid == vIntegrationEntryPoint)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up the user, has the invitation helper generate an external credential invitation,
        /// and replies with its summary and the expiry of the update session named in the request.
        /// </summary>
        private void DoGenerateExtCredMsg(ISession session, IntegrationGenerateExternalCredentialMsg req)
        {
            var reply = new IntegrationGenerateExternalCredentialReply();
            reply.IsSuccess = false;
            // Declared outside try so the log can show the user name when it was found, or the
            // requested user ID otherwise.
            User initialUser = null;
            try
            {
                initialUser = session.GetObject<User>(req.AssociatedUserId);
                if (initialUser == null)
                {
                    throw new Exception("User not found");
                }

                var invitationHelper = Server.ServerContext.IntegrationServices.InvitationHelper;
                var generatedInvite = invitationHelper
                    .GenerateExternalCredentialInvitation(session, req, initialUser);
                reply.IsSuccess = true;
                reply.GeneratedCredentialSummary = generatedInvite;
                reply.SessionExpiry = Server.ServerContext.IntegrationServices.InvitationHelper.GetCacheExpiry(req.UpdateExternalCredentialSessionId);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error generating external credential for user name {0}, device id {1}, device guid {2}",
                                      initialUser?.Name ?? req.AssociatedUserId.ToString(), req.IntegratedDevice?.Name, req.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                req.Reply(reply);
            }
        }

        /// <summary>
        /// Removes one invitation from an update session. IsSuccess starts true and is turned false
        /// only if the helper throws; the reply also carries the session's current expiry.
        /// </summary>
        private void DoRemoveExtCredInvite(IntegrationRemoveExternalCredentialInvitationMsg req)
        {
            var reply = new IntegrationRemoveExternalCredentialInvitationReply();
            reply.IsSuccess = true;
            try
            {
                Server.ServerContext.IntegrationServices.InvitationHelper.RemoveExternalCredentialInvitation(req.UpdateExternalCredentialSessionId, req.CardId, req.ExternalCredentialId);
                reply.SessionExpiry = Server.ServerContext.IntegrationServices.InvitationHelper.GetCacheExpiry(req.UpdateExternalCredentialSessionId);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error removing external credential invitation, device id {0}, device guid {1}",
                                      req.IntegratedDevice?.Name, req.IntegratedDevice?.ID);
                reply.IsSuccess = false;
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                req.Reply(reply);
            }
        }

        /// <summary>
        /// Closes an update session, persisting it or not as the request says. Success means the
        /// helper returned a non-empty card ID; Guid.Empty counts as failure without an error
        /// message.
        /// </summary>
        private void DoCloseExtCredUpdateSession(ISession session, IntegrationCloseExternalCredentialUpdateSessionMsg req)
        {
            var reply = new IntegrationCloseExternalCredentialUpdateSessionReply();
            reply.IsSuccess = false;
            try
            {
                reply.CardId = Server.ServerContext.IntegrationServices.InvitationHelper.CleanUpUpdateSession(session, req.IntegratedDevice, req.PersistSession, req.UpdateExternalCredentialSessionId);

                reply.IsSuccess = reply.CardId != Guid.Empty;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error closing external credential update session, device id {0}, device guid {1}",
                                      req.IntegratedDevice?.Name, req.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                req.Reply(reply);
            }
        }

        /// <summary>
        /// Sends an external credential to the device for verification and returns the helper's
        /// result.
        /// </summary>
        private void DoVerifyExtCred(ISession session, IntegrationVerifyExternalCredentialMsg req)
        {
            var reply = new IntegrationVerifyExternalCredentialReply();
            reply.IsSuccess = false;
            try
            {
                var data = session.GetObject<ExternalCredentialData>(req.ExternalCredentialId);
                // When the credential is not stored, only an ExactMatch request falls back to the
                // cached data of the credential session; any other request fails here.
                if (data == null)
                {
                    if (!req.ExactMatch)
                    {
                        throw new Exception("External credential is not a match");
                    }

                    data = Server.ServerContext.IntegrationServices.InvitationHelper.GetCachedExternalCredentialData(req.ExternalCredentialSessionId)
                        .FirstOrDefault(x => x.ID == req.ExternalCredentialId);

                    if (data == null)
                    {
                        throw new Exception("External credential is not a match");
                    }
                    // A clone of the cached item, not the cached instance itself, is passed on to
                    // the device.
                    data = (ExternalCredentialData)data.Clone();
                }

                reply.VerifyResult = Server.ServerContext.IntegrationServices.InvitationHelper.SendCredentialToDevice(req.IntegratedDevice, data, req.RequiredScanQuality);
                reply.IsSuccess = true;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error verifying external credential, device id {0}, device guid {1}",
                                      req.IntegratedDevice?.Name, req.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                req.Reply(reply);
            }
        }

        /// <summary>
        /// Has the invitation helper send the credential identified by ExternalCredentialDataId and
        /// returns the invitation code it produces. An empty ID is rejected before the helper is
        /// called, and failures are logged as warnings rather than errors.
        /// </summary>
        private void DoSendExtCred(ISession session, IntegrationSendExternalCredentialMsg req)
        {
            var reply = new IntegrationSendExternalCredentialReply();
            reply.IsSuccess = false;
            try
            {
                if (req == null || req.ExternalCredentialDataId == Guid.Empty)
                {
                    throw new Exception("Request does not have a user");
                }

                var result = Server.ServerContext.IntegrationServices.InvitationHelper.TriggerEmailSend(session, req.IntegratedDevice, req.ExternalCredentialDataId);
                reply.IsSuccess = true;
                reply.InvitationCode = result;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, "Error sending external credential, device id {0}, device guid {1}",
                                      req.IntegratedDevice?.Name, req.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                req.Reply(reply);
            }
        }

        /// <summary>
        /// Starts an update session for a user and card, and replies with the session ID, the
        /// existing credentials and the session expiry.
        /// </summary>
        private void DoStartUpdateExCredSession(ISession session, IntegrationStartUpdateExternalCredentialMsg req)
        {
            var reply = new IntegrationStartUpdateExternalCredentialSessionReply();
            reply.IsSuccess = false;
            User initialUser = null;
            try
            {
                var user = session.GetObject<User>(req.AssociatedUserId);
                if (user == null)
                {
                    throw new Exception("User not found");
                }

                initialUser = user;

                // An empty ExistingCardId skips the lookup. In that case, and when the card is not
                // found, an unsaved Card carrying the requested ID (possibly Guid.Empty) is handed
                // to the helper.
                var currentCard = req.ExistingCardId != Guid.Empty
                    ? session.GetObject<Card>(req.ExistingCardId)
                    : null;

                if (currentCard == null)
                {
                    currentCard = new Card();
                    currentCard.ID = req.ExistingCardId;
                }
                // Item1 of the result is the session ID and Item2 the existing credentials, which
                // are copied into a list.
                var updateSession = Server.ServerContext.IntegrationServices.InvitationHelper.PrepareUpdateSession(session,
                    req, initialUser, currentCard);
                reply.IsSuccess = true;
                reply.SessionId = updateSession.Item1;
                reply.ExistingCredentials = updateSession.Item2.ToList();
                reply.SessionExpiry = Server.ServerContext.IntegrationServices.InvitationHelper.GetCacheExpiry(updateSession.Item1);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error starting credential update session for user name {0}, device id {1}, device guid {2}",
                                      initialUser?.Name ?? req.AssociatedUserId.ToString(), req.IntegratedDevice?.Name, req.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                req.Reply(reply);
            }
        }

        /// <summary>
        /// Extends an update session. The last access time is updated before the expiry is read, so
        /// the reply reports the expiry after the update.
        /// </summary>
        private void DoKeepCredentialSessionAlive(ISession session, IntegrationKeepCredentialSessionAliveMsg req)
        {
            var reply = new IntegrationKeepCredentialSessionAliveReply();
            try
            {
                Server.ServerContext.IntegrationServices.InvitationHelper.UpdateItemLastAccessTime(req.SessionId);
                reply.SessionExpiry =
                    Server.ServerContext.IntegrationServices.InvitationHelper.GetCacheExpiry(req.SessionId);
                reply.IsSuccess = true;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error keeping alive external credential session, device id {0}, device guid {1}",
                                      req.IntegratedDevice?.Name, req.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                req.Reply(reply);
            }
        }

        /// <summary>
        /// Runs a test import through the plug-in with the deserialised mapping settings and the
        /// raw device settings, and replies with the serialised import results. This method stores
        /// none of the imported entities.
        /// </summary>
        private void DoTestContactImportMessage(IntegrationTestEntityImportMsg msg)
        {
            var reply = new IntegrationTestEntityImportReply();
            reply.IsSuccess = false;
            try
            {
                var entityImport = LoadInstanceById<ICanImportEntities>(msg.IntegratedDevice);
                if (entityImport == null)
                {
                    throw new Exception($"Service/device {msg.IntegratedDevice.Name} ({msg.IntegratedDevice.DeviceType.GetDescription()}) is not an instance of '{nameof(ICanImportEntities)}'");
                }

                var deviceInfo = msg.IntegratedDevice.ConvertDeviceInfo();
                // The import settings arrive serialised and are turned into a list before being
                // put in the test parameters; a deserialisation failure ends up in ErrorResponse.
                var settings = IXLAVO.Util.SerializeHelper.DeserializeItem<List<IntegrationMappingImportSettings>>(msg.SerialisedImportSettings);
                var testParams = new TestIntegrationImportParams();
                testParams.ImportSettings = settings;
                testParams.SerialisedDeviceSettings = msg.SerialisedDeviceSettings;
                testParams.DeviceInfo = deviceInfo;
                var res = entityImport.PerformTestImport(testParams);
                reply.IsSuccess = true;
                reply.SerialisedImportResult = IXLAVO.Util.SerializeHelper.SerializeItem(res.Imports);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error importing test contacts from device {0}, device id {1}",
                                      msg.IntegratedDevice?.Name, msg.IntegratedDevice?.ID);
                reply.ErrorResponse = ex.Message;
            }
            finally
            {
                msg.Reply(reply);
            }
        }

        #endregion
    }
}
