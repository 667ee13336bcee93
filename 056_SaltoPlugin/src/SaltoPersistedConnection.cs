/*
 * Keeps one SaltoInstance per integrated device in a static concurrent map, plus one shared timer
 * that every 40 seconds starts instances not yet started and rebuilds any whose connection or
 * components have stopped. Starting an instance loads the device's serialized attributes and
 * cached state and reads related controllers from a session. It then connects and creates the
 * entity manager, event manager and door status monitor in that order, since each later part is
 * handed the earlier ones. Status changes go through ConnectionStatus to the host's NotifyState,
 * state data is written to the host cache when the entity manager raises its persist event, and
 * host callbacks find the instance by device ID and delegate to its components.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using Sentinels;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SaltoPlugin
{
    /// <summary>
    /// Holds only static members besides its nested types, so all devices share the one instance
    /// map, the host interface and the reconnect timer.
    /// </summary>
    public class SaltoPersistedConnection
    {
        /// <summary>
        /// Tracks three component states and their messages for one device and sends a combined
        /// status to the host after every change.
        /// </summary>
        public class ConnectionStatus
        {
            private Guid deviceId;
            private DeviceState apiLinkState;
            private DeviceState entityManagerState;
            private DeviceState eventManagerState;
            private string apiLinkMessage;
            private string entityManagerMessage;
            private string eventManagerMessage;

            /// <summary>
            /// All three parts start Inactive with null messages, so the first report reads "API
            /// Link Inactive".
            /// </summary>
            public ConnectionStatus(Guid deviceId)
            {
                this.deviceId = deviceId;
                this.apiLinkState = DeviceState.Inactive;
                this.entityManagerState = DeviceState.Inactive;
                this.eventManagerState = DeviceState.Inactive;
            }

            /// <summary>
            /// Sets the API link part, which alone decides the device state passed to the host.
            /// </summary>
            public void SetConnectionState(DeviceState state, string message)
            {
                apiLinkState = state;
                apiLinkMessage = message;
                ReportConnectionStatus();
            }

            public void SetEventManagerState(DeviceState state, string message)
            {
                eventManagerState = state;
                eventManagerMessage = message;
                ReportConnectionStatus();
            }

            public void SetEntityManagerState(DeviceState state, string message)
            {
                entityManagerState = state;
                entityManagerMessage = message;
                ReportConnectionStatus();
            }

            /// <summary>
            /// Trace: API link Active with no message, entity manager message "Syncing", event
            /// manager Inactive with no message gives "API Link Active, Entity Manager Syncing,
            /// Event Manager Inactive". When the API link is not Active, only the "API Link ..."
            /// part is sent. The state sent is apiLinkState itself, so Error reaches the host as
            /// Error rather than Inactive. The API link message is tested with IsNullOrEmpty and
            /// the others with IsNullOrWhiteSpace.
            /// </summary>
            private void ReportConnectionStatus()
            {
                var overallState = (apiLinkState == DeviceState.Active) ? DeviceState.Active : DeviceState.Inactive;
                var message = string.Format("API Link {0}", string.IsNullOrEmpty(apiLinkMessage) ? apiLinkState.ToString() : apiLinkMessage);
                if (overallState == DeviceState.Active)
                    message += string.Format(", Entity Manager {0}", string.IsNullOrWhiteSpace(entityManagerMessage) ? entityManagerState.ToString() : entityManagerMessage);
                if (overallState == DeviceState.Active)
                    message += string.Format(", Event Manager {0}", string.IsNullOrWhiteSpace(eventManagerMessage) ? eventManagerState.ToString() : eventManagerMessage);
                hostInterface.NotifyState(this.deviceId, apiLinkState, message);
            }

        }

        /// <summary>
        /// Owns one device's connection and components; Start and Stop lock the same object so the
        /// component fields are not built and torn down at the same time.
        /// </summary>
        public class SaltoInstance
        {
            public IApi IntegritiApi { get; set; }
            public LoggingOracle LoggingOracle { get; set; }
            public DeviceInfo Device { get; set; }
            public ConnectionStatus Status { get; set; }
            public SaltoConnection Connection { get; set; }
            public SaltoEventManager EventManager { get; set; }
            public SaltoEntityManager EntityManager { get; set; }
            public SaltoDoorStatusMonitor DoorStatusMonitor { get; set; }
            public SaltoGenericDeviceData DeviceData { get; set; }
            public SaltoStateData StateData { get; set; }
            /// <summary>
            /// Passed to the entity manager; when raised, it writes StateData to the host state
            /// cache through OnSaveData.
            /// </summary>
            public EventHandler PersistStateData { get; set; }
            public HashSet<int> RelatedControllerIDs { get; set; }
            /// <summary>
            /// Set true at the top of Start and never reset in this class, so after a failed start
            /// the timer sees a missing connection and replaces the whole instance instead of
            /// calling Start again.
            /// </summary>
            public bool Started = false;

            private object syncObject = new object();

            /// <summary>
            /// Only wires objects together; nothing connects until Start runs.
            /// </summary>
            public SaltoInstance(DeviceInfo device, IApi api)
            {
                this.Device = device;
                this.Status = new ConnectionStatus(device.ID);
                this.IntegritiApi = api;
                PersistStateData = new EventHandler(OnSaveData);
                this.LoggingOracle = new LoggingOracle(@"SAMLogs", SaltoPersistedConnection.hostInterface);
            }

            /// <summary>
            /// Returns true only after every component is running; a failed Connect or any
            /// exception tears down whatever was built and returns false. "Starting.." is reported
            /// with the Error state, so the host does not show the device as active during startup.
            /// </summary>
            public bool Start()
            {
                Started = true;
                SaltoPersistedConnection.hostInterface.NotifyState(this.Device.ID, DeviceState.Error, "Starting..");
                try
                {
                    lock (syncObject)
                    { 
                        //Load persisted data
                        DeviceData = IntegrationSerializeHelper.DeserializeItem<SaltoGenericDeviceData>(this.Device.Attributes);
                        
                        // The session serves only the entity source data and the controller query,
                        // and is disposed before the connection is opened.
                        using (var session = IntegritiApi.CreateSession())
                        {
                            if (!SaltoIntegration.Integration.disableEntityForwarding)
                                LoadEntitySourceData(session);

                            //additionally we need to enrich our knowledge of the data with a listing of controllers and links to controllers so that we can know which DF sites and therefore which calendars are relevant.
                            var thirdPartySystemDevice = new GenericIntegratedDevice();
                            // A device object carrying only this ID is what the query compares
                            // each controller's third-party device against.
                            thirdPartySystemDevice.ID = this.Device.ID;
                            var controllers = session.Query<SaltoController>().Where(x => x.ThirdPartySystemDevice == thirdPartySystemDevice).ToList();
                            // Both branches assign, so the controller list and ID set always come
                            // from this query, even when no controller links to the device; one
                            // hash set is shared by DeviceData and this instance.
                            if (controllers.Any())
                            {
                                DeviceData.RelatedControllers = controllers;
                                DeviceData.RelatedControllerIDs = RelatedControllerIDs = controllers.Select(x => x.ID).ToHashSet();
                            }
                            else
                            {
                                DeviceData.RelatedControllers = new List<SaltoController>();
                                DeviceData.RelatedControllerIDs = RelatedControllerIDs = new HashSet<int>();
                            }
                        }
                        // Falls back to Guid.Empty when relatedDevices is null or holds no
                        // MagicKeyIntegratedSystem device.
                        DeviceData.CardDataCodecId = Device.relatedDevices?.FirstOrDefault(d => d.DeviceType == DeviceType.MagicKeyIntegratedSystem)?.id ?? Guid.Empty;

                        //Load State
                        var state = hostInterface.RetrieveStateCache(this.Device.ID);
                        // A new state is already in the new structure: it has no legacy maps to migrate.
                        if (state == null)
                            StateData = new SaltoStateData { CardHolderSyncEnabled = true, GroupSyncEnabled = true, HasPerformedIDMigration = true };
                        else
                            StateData = IntegrationSerializeHelper.DeserializeItem<SaltoStateData>(state);

                        //Initialise Connection
                        if (Connection == null)
                            Connection = new SaltoConnection(DeviceData, LoggingOracle, Status);

                        // An existing connection that is already running is reused without calling
                        // Connect again.
                        if (!Connection.Running)
                        {
                            // On a failed connect, components left over from an earlier start are
                            // stopped and released; the timer retries on a later pass.
                            if (!Connection.Connect())
                            {
                                StopComponents();
                                return false;
                            }
                        }

                        // A closed connection stops the whole instance, which then waits for the
                        // timer to rebuild it.
                        Connection.OnDisconnect += OnConnectionClosed;

                        // The SAM parameter request runs only when a SAM key option is set; both
                        // an error response and an exception are logged without failing the start.
                        if (this.DeviceData.SAMKeyOption != SaltoSAMKeySyncOption.No)
                        {
                            try
                            {
                                SaltoGenericRequestResponse<SaltoParamsClass> saltoParamsResponse = Connection.SendSAMUpdateRequest(DeviceData);
                                if (saltoParamsResponse.HasException)
                                    LoggingOracle.WriteToLog(LogLevel.Warning, "This device is a Salto SAM and it cannot be used with the Magic Key Manager. The syncronization of SALTO ID and PIN with Magic key has been disabled. Configure a custom key to restore regular function." + saltoParamsResponse.Exception.Message + "(" + saltoParamsResponse.Exception.Code);
                            }catch(Exception mkEx)
                            {
                                // The log names what will be encoded on the key: "SALTO ID and
                                // Pin" for a custom key option, otherwise "SALTO ID".
                                string keyDataType = DeviceData.SAMKeyOption == SaltoSAMKeySyncOption.SyncCustomKey ? "SALTO ID and Pin" : "SALTO ID";
                                LoggingOracle.WriteExceptionToLog($"Failed to retrieve SALTO parameter record after SAM connnect. The {keyDataType} will be encoded on the magic key by the Key Encoder." + $" Exception; ", mkEx);
                            }
                        }

                        // Each component is created only when its field is null and started only
                        // when its own flag says it is stopped, so repeat starts reuse what is
                        // already there.
                        if (EntityManager == null)
                        {
                            EntityManager = new SaltoEntityManager(Device.ID, Device, IntegritiApi, hostInterface, DeviceData, StateData, Status, Connection, LoggingOracle);
                        }

                        // Lets the entity manager ask for state data to be saved.
                        EntityManager.PersistStateData += PersistStateData;

                        if(!EntityManager.Started)
                            EntityManager.Start();

                        if (EventManager == null)
                        {
                            EventManager = new SaltoEventManager(Device, IntegritiApi, LoggingOracle, Status, Connection);
                        }
                        // The event manager receives the entity manager when it starts.
                        if (!EventManager.Running)
                            EventManager.Start(EntityManager);

                        if (DoorStatusMonitor == null)
                        {
                            // Obtained from a factory on the monitor class rather than constructed
                            // here.
                            DoorStatusMonitor = SaltoDoorStatusMonitor.GetSaltoDoorStatusMonitor(IntegritiApi, LoggingOracle, Connection, Device);
                        }
                        if (!DoorStatusMonitor.IsStarted)
                        {
                            DoorStatusMonitor.Start(EntityManager);
                            // Audit state changes from the event manager reach the door monitor;
                            // this is subscribed only on the start that actually starts the
                            // monitor.
                            if (EventManager != null)
                                EventManager.AuditStateChanges += DoorStatusMonitor.OnAuditStateChanges;
                        }

                        LoggingOracle.WriteReview($"Started {Device.Name} successfully.", Device, null, Transitions.IntegrationStarted, Levels.Notification, DateTimeOffset.Now);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Stop takes syncObject again on the same thread, which the lock allows, and
                    // clears every component before returning false.
                    LoggingOracle.WriteExceptionToLog("Exception in Startup.. Look in Integriti Logs for details.", ex);
                    Stop();
                    return false;
                }
            }

            /// <summary>
            /// Fills the mobile credential pool ID, the current generation card template and the
            /// cached encoder template from the session. The pool ID becomes Guid.Empty when the
            /// device is not an IntegratedSystem or has no MobileCredentialPool child.
            /// </summary>
            private void LoadEntitySourceData(IApiSession session)
            {
                var integratedDevice = session.GetObject<IntegratedDevice>(this.Device.ID);
                //we can safely cast no matter what type of integrated device we have since
                //the relationships specified in the DBObjects means that all IntegratedDevices can have one.
                var sourceSystemDevice = (integratedDevice as IntegratedSystem)?.Children?.OfType<MobileCredentialPool>().FirstOrDefault()?.ID;
                DeviceData.MobileCredentialPoolID = sourceSystemDevice ?? Guid.Empty;

                var entitySource = integratedDevice as IntegratedSystem;
                if (entitySource?.GenerationCardTemplate != null)
                {
                    // The template is loaded by ID in this session rather than taken from the
                    // reference on the device.
                    DeviceData.CurrentGenerationCardTemplate = session.GetObject<CardTemplate>(entitySource.GenerationCardTemplate.ID);
                    var cardDataCodec = DeviceData.CurrentGenerationCardTemplate.Format.Codec;
                }
                if (DeviceData.EncoderCardTemplate != null)
                {
                    // An encoder template whose ID is 0 is skipped, leaving CachedEncoderTemplate
                    // as it was deserialized.
                    if (DeviceData.EncoderCardTemplate.ID != 0L)
                    {
                        DeviceData.CachedEncoderTemplate = session.GetObject<CardTemplate>(DeviceData.EncoderCardTemplate.ID);
                        CardDataCodec keyCardDataCodec = DeviceData.CachedEncoderTemplate.Format.Codec;
                    }
                }
            }

            private void OnSaveData(object sender, EventArgs e)
            {
                // Saving goes through the static helper, which serializes StateData for this
                // device.
                SaltoPersistedConnection.OnPersistStateData(this);
            }

            private void OnConnectionClosed(object sender, EventArgs e)
            {
                // Triggered by the connection's OnDisconnect event and takes the same lock as
                // Start.
                Stop();
            }

            public void Stop()
            {
                lock (syncObject)
                {
                    StopComponents();
                }
            }

            /// <summary>
            /// Stops the entity manager, event manager and door monitor before closing the
            /// connection they were given. Handlers are unsubscribed so stopped objects stop
            /// calling back into this instance, and fields are nulled so the next Start and the
            /// timer check see them as missing.
            /// </summary>
            private void StopComponents()
            {
                if (EntityManager != null)
                {
                    EntityManager.PersistStateData -= PersistStateData;
                    EntityManager.Stop();
                    EntityManager = null;
                }

                if (EventManager != null)
                {
                    EventManager.Stop();
                    EventManager = null;
                }

                if (DoorStatusMonitor != null)
                {
                    DoorStatusMonitor.Stop();
                    DoorStatusMonitor = null;
                }

                if (Connection != null)
                {
                    Connection.OnDisconnect -= OnConnectionClosed;
                    Connection.Close();
                    Connection = null;
                }
            }

        }

        /// <summary>
        /// Keyed by device ID; every callback and the timer find their instance here.
        /// </summary>
        static ConcurrentDictionary<Guid, SaltoInstance> instances = new ConcurrentDictionary<Guid, SaltoInstance>();

        /// <summary>
        /// Read from the plugin description on every access rather than stored.
        /// </summary>
        private static IHostInterface hostInterface { get { return SaltoPluginDescription.HostInterface; } }
        /// <summary>
        /// Overwrites any entry for the same ID; the new instance is not started here, since the
        /// timer callback starts it.
        /// </summary>
        internal static void AddInstance(DeviceInfo deviceInformation, IApi api)
        {
            //Create the Behaviour instance and Start it
            instances[deviceInformation.ID] = new SaltoInstance(deviceInformation, api);
        }

        public static SaltoInstance GetSaltoInstance(DeviceInfo deviceInfo)
        {
            // Unknown devices throw here, while most callbacks below return null instead.
            if (!instances.TryGetValue(deviceInfo.ID, out var i))
            {
                throw new Exception($"Salto connection was instructed to handle a request for device {deviceInfo.Name} but a device with that ID is not known!");
            }

            return i;
        }
        /// <summary>
        /// Only a device already added arms the timer: it fires at once and then every 40000 ms,
        /// and each pass covers every instance, not just this one.
        /// </summary>
        public static void BeginPersistedConnection(DeviceInfo device)
        {
            if (instances.TryGetValue(device.ID, out var instance))
            {
                connectionTimer.Change(0, ConnectionCheckPeriodMs);
            }
        }

        /// <summary>
        /// Removes the entry, stops the instance, logs the stop and reports Inactive to the host.
        /// The timer is disabled once the map is empty, even when the given ID was not found.
        /// </summary>
        public static void StopPersistedConnection(Guid deviceId)
        {
            if (instances.TryGetValue(deviceId, out var instance))
            {
                instances.TryRemove(deviceId, out _);
                instance.Stop();
                instance.LoggingOracle.WriteReview($"Stopping {instance.Device.Name} because requested by Integriti.", instance.Device, null, Transitions.IntegrationStopped, Levels.Notification, DateTimeOffset.Now);
                hostInterface.NotifyState(deviceId, DeviceState.Inactive, "Connection Stopped");
            }

            //Disable the timer when no connection has been added.
            if (!instances.Any())
                connectionTimer.Change(Timeout.Infinite, ConnectionCheckPeriodMs);
        }

        /// <summary>
        /// 40000 ms, so each device is checked every 40 seconds.
        /// </summary>
        const int ConnectionCheckPeriodMs = 40000;
        /// <summary>
        /// Created disabled, with Timeout.Infinite as its due time, until BeginPersistedConnection
        /// arms it.
        /// </summary>
        static Timer connectionTimer = new Timer(ConnectionCallback, null, Timeout.Infinite, ConnectionCheckPeriodMs);
        public static void ConnectionCallback(object state)
        {
            // Iterates a snapshot, so entries can be replaced or removed during the pass.
            foreach (var instance in instances.Values.ToList())
            {
                var target = instance;
                //session-less way of checking..
                if (target.Started)
                {
                    // Each part is read once: a client disconnect can null them on another thread meanwhile.
                    if ((target.Connection?.Running != true) ||
                        (target.EntityManager?.Started == false) ||
                        (target.EventManager?.Running == false) ||
                        (target.DoorStatusMonitor?.IsStarted == false))
                    {
                        target.Status.SetConnectionState(DeviceState.Error, "Reconnecting to configuration database..");
                        target.Stop();
                        target = new SaltoInstance(target.Device, target.IntegritiApi);
                        instances[target.Device.ID] = target;
                    }
                }

                // Also covers instances that were added but never started.
                if (!target.Started)
                    target.Start();
            }
        }

        static void OnPersistStateData(SaltoInstance instance)
        {
            var deviceId = instance.Device.ID;
            // Serializes the whole StateData object and hands it to the host as the state cache
            // for this device.
            hostInterface.SetStateCache(deviceId, IntegrationSerializeHelper.SerializeItem(instance.StateData));
        }

        #region IntegritiCallbacks
        /// <summary>
        /// Converts an entity change through the device's entity manager; returns null for an
        /// unknown device.
        /// </summary>
        internal static object HandleEntityChange(DeviceInfo deviceInfo, EntityChange entityChanges)
        {
            if (!instances.TryGetValue(deviceInfo.ID, out var instance))
                return null;

            return instance.EntityManager.ConvertToDTO(entityChanges);
        }

        /// <summary>
        /// Passes pending syncs to the entity manager and returns its results; returns null for an
        /// unknown device.
        /// </summary>
        internal static IEnumerable<EntitySyncResult> SyncEntities(DeviceInfo deviceInfo, IEnumerable<PendingEntitySync> pendingSyncs)
        {
            if (!instances.TryGetValue(deviceInfo.ID, out var instance))
                return null;

            return instance.EntityManager.SyncEntityChanges(pendingSyncs);
        }

        /// <summary>
        /// Returns the entities the entity manager links to the change; returns null for an unknown
        /// device.
        /// </summary>
        internal static List<Entity> ResolveEntities(DeviceInfo deviceInfo, EntityChange entityChanges)
        {
            if (!instances.TryGetValue(deviceInfo.ID, out var instance))
                return null;

            return instance.EntityManager.RetrieveAssociatedEntities(entityChanges);
        }
        /// <summary>
        /// Unlike the other callbacks, an unknown device throws here instead of returning null.
        /// </summary>
        internal static void ApplyAuditEntries(DeviceInfo deviceInfo, IEnumerable<string> auditJsons)
        {
            if (!instances.TryGetValue(deviceInfo.ID, out var instance))
                throw new Exception($"Could not find device instance to set controllers");

            // Audit entries are applied by the door status monitor of the device's current
            // instance.
            instance.DoorStatusMonitor.ApplyAuditEntries(auditJsons);
        }
        #endregion
    }

}
