/*
 * Registers a device integration with the host and keeps one SaltoInstance per device in a static
 * dictionary keyed by device ID, driven by a shared 10 second timer. BeginPersistedConnection
 * checks licensing, registers an unstarted instance and fires the timer at once.
 * ConnectionCallback then runs under SaltoInstancesLock: it rebuilds started instances whose
 * connection or managers are not enabled, and it starts unstarted ones with the licensed feature
 * count. StopPersistedConnection removes and shuts down an instance, and it parks the timer once
 * no device remains. Each SaltoInstance owns a connection, an entity manager and an event manager,
 * and ConnectionStatus merges their states into one host message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.ORM;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;
using IXLAVO.Integration.Util;

namespace SaltoPlugin
{
    public class SaltoPluginDescription : IPluginDescription, IUseDefaultConfigurationEditor, IIntegritiPluginDescription, IPersistedConnection, ICommandProvider
    {
        public const int REQUIRED_VERSION_NUMBER = 20; // Integriti software version
        public const int FEATURE_NUMBER = 44;               // Log this against software features

        /// <summary>
        /// Set by AssignDeviceIntegritiAPI and read by BeginPersistedConnection to build the new
        /// instance, so the assignment must happen first for the same device.
        /// </summary>
        private DeviceInfo _DeviceInfo;
        private IApi _IntegritiAPI;

        /// <summary>
        /// A new Guid is built on each call, but from the same constant text, so the identifier
        /// stays stable.
        /// </summary>
        public Guid PluginId => new Guid("12aad4f6-4d6a-a401-5371-7ce6e78000c0");

        public string PluginName
        {
            get
            {
                // The name carries the file version of the executing assembly, so it changes with
                // each build version.
                return "Salto Plugin " + VersionInfo.GetVersionInformationFromFile(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
        }

        public void Initialize(IHostInterface hostInterface)
        {
            // HostInterface is static, so the latest Initialize supplies it to every instance and
            // to the timer callback; it must be set before BeginPersistedConnection or the timer
            // runs.
            HostInterface = hostInterface;
            // Make sure we have the minimum required version.
            Licensing.EnsureVersionLicensed(hostInterface, REQUIRED_VERSION_NUMBER, true); 
        }

        public void Unload()
        {
            
        }

        /// <summary>
        /// Holds at most one instance per device ID; writes in BeginPersistedConnection,
        /// StopPersistedConnection and ConnectionCallback take SaltoInstancesLock.
        /// </summary>
        private static Dictionary<Guid, SaltoInstance> DeviceIdToSaltoInstance = new Dictionary<Guid, SaltoInstance>();
        private static List<SaltoInstance> SaltoInstances = new List<SaltoInstance>();
        private static object SaltoInstancesLock = new object();
        /// <summary>
        /// Created with an infinite due time, so it stays idle until BeginPersistedConnection arms
        /// it; the single timer serves every device.
        /// </summary>
        private static Timer _ConnectionTimer = new Timer(ConnectionCallback, null, Timeout.Infinite, 10 * 1000); // 10 seconds

        #region Properties

        public static IHostInterface HostInterface { get; private set; }

        #endregion

        #region ctor

        public SaltoPluginDescription()
        {
        }

        #endregion
        public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType RetrieveNewDeviceType()
        {
            // The flags are combined, so one device of this kind covers both controller and time
            // schedule roles.
            return DeviceType.Controller | DeviceType.TimeSchedule;
        }

        public Type RetrieveEditorType(DeviceInfo context)
        {
            return null;
        }

        public string SerializePluginObject(object data)
        {
            return null;
        }

        public IDeviceConnection CreateDeviceConnection(DeviceInfo cameraInfo)
        {
            return null;
        }

        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            return null;
        }

        public string RetrieveIntegrationKey()
        {
            return "SaltoIntegration";
        }

        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
            this._DeviceInfo = device;
            this._IntegritiAPI = integritiAPI;
        }

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Version and feature licensing are checked before the instance is registered.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);
            HostInterface.AssertSoftwareFeatureEnabled(device, FEATURE_NUMBER, "Salto ");

            lock (SaltoInstancesLock)
            {
                // The instance is only registered here; starting it is left to ConnectionCallback.
                DeviceIdToSaltoInstance[device.ID] = new SaltoInstance(_DeviceInfo, _IntegritiAPI);
            }
            // A due time of 0 runs the callback immediately on a thread pool thread, then every 10
            // seconds.
            _ConnectionTimer.Change(0, 10 * 1000); // run callback now
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            SaltoInstance saltoInstance;
            // An unknown ID skips the shutdown and only reaches the idle-timer check below.
            if (DeviceIdToSaltoInstance.TryGetValue(deviceId, out saltoInstance))
            {
                lock (SaltoInstancesLock)
                {
                    DeviceIdToSaltoInstance.Remove(deviceId);
                }
                // Shutdown comes after removal, so the timer callback cannot find and restart this
                // instance.
                saltoInstance.Shutdown();
                HostInterface.LogWarning(new LogMessage("Stopping connection as it was disconnected", new List<DeviceInfo>(), EventCategory.Plugin));
                HostInterface.NotifyState(deviceId, DeviceState.Offline, "Connection disconnected from Host");
            }

            if (!DeviceIdToSaltoInstance.Any())
            {
                // An infinite due time stops further ticks until BeginPersistedConnection calls
                // Change again.
                _ConnectionTimer.Change(Timeout.Infinite, 10 * 1000);
            }
        }

        /// <summary>
        /// This callback back looks at all the Salto instances and checks that the connection is enabled
        ///     If it is not enabled the instance is shut down and replaced
        ///     If it is not started we either
        ///         - Start the Salto connection with the licensed count
        ///         - Update the status when nothing is licensed
        /// </summary>
        /// <param name="state"></param>
        public static void ConnectionCallback(object state)
        {
            // Read once per tick, outside the lock, and passed to Start as its doorCount; with 0,
            // no instance is started.
            int licenseCount = HostInterface.GetSoftwareFeatureLicenseCount(FEATURE_NUMBER);

            lock (SaltoInstancesLock)
            {
                // ToList takes a snapshot because the loop assigns into the dictionary, and
                // changing a Dictionary while enumerating it throws InvalidOperationException.
                foreach (SaltoInstance currentInstance in DeviceIdToSaltoInstance.Values.ToList())
                {
                    SaltoInstance saltoInstance = currentInstance;
                    if (saltoInstance.Started)
                    {
                        // A missing or disabled connection always forces a rebuild, while a
                        // manager is only checked when it exists, since each is created only when
                        // its implementation flag is set; for example, an enabled connection with
                        // a null EntityManager and a disabled EventManager is rebuilt.
                        if (saltoInstance.Connection == null ||
                            (!saltoInstance.Connection.IsEnabled || (saltoInstance.EntityManager != null && !saltoInstance.EntityManager.IsEnabled || saltoInstance.EventManager != null && !saltoInstance.EventManager.IsEnabled))
                            )
                        {
                            saltoInstance.Status.SetConnectionState(DeviceState.Connecting, "Connection not enabled");
                            saltoInstance.Shutdown();

                            // The replacement is unstarted, so the check below starts it in this
                            // same tick.
                            saltoInstance = new SaltoInstance(saltoInstance.Device, saltoInstance.IntegritiApi);
                            DeviceIdToSaltoInstance[saltoInstance.Device.ID] = saltoInstance;
                        }
                    }

                    if (!saltoInstance.Started)
                    {
                        if (licenseCount == 0)
                        {
                            // With no licence the instance stays unstarted and is retried on every
                            // tick.
                            HostInterface.NotifyState(saltoInstance.Device.ID, DeviceState.Unknown, "Connecting to Salto");
                        }
                        else
                        {
                            // Start sets Started even when it fails; after a failure Connection is
                            // null, so the next tick rebuilds the instance and starts it again.
                            saltoInstance.Start(licenseCount); //Do not connect when saltoInstance.Started == true
                        }
                    }
                }
            }
        }

        #region CommandProvider

        public Type RetrieveCommandEditorType(long commandId)
        {
            switch (commandId)
            {
                // Only the resync command has an editor control; any other ID gets none.
                case (long)ResyncEntitiesCommandData.Command.Resync: return typeof(ctlResyncSaltoEntities);

                default: return null;
            }
        }

        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            List<PluginCommand> commands = new List<PluginCommand>();

            PluginCommand pluginCommand;
            pluginCommand = new PluginCommand();
            pluginCommand.CommandId = (long)ResyncEntitiesCommandData.Command.Resync;
            pluginCommand.Name = "Resync Salto Entities";
            commands.Add(pluginCommand);

            return commands;
        }

        public object GetCommand(long commandId, string serializedCommandData)
        {

            // The data is read as the base type first, so the switch can cast it to the concrete
            // command.
            BaseCommand command = serializedCommandData.DeserializeItem<BaseCommand>();

            switch (commandId)
            {
                // When the data is missing or holds another command type, a default
                // ResyncEntitiesCommandData is returned instead.
                case (long)ResyncEntitiesCommandData.Command.Resync: return command as ResyncEntitiesCommandData ?? new ResyncEntitiesCommandData();

                default: return null;
            }
        }

        public bool InvokeCommand(DeviceInfo deviceInfo, long commandID, string serialisedCommandData)
        {
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);

            // Data that does not deserialize is accepted only for the resync command; any other ID
            // with such data throws.
            if (serialisedCommandData.DeserializeItem<BaseCommand>() == null && commandID != (long)ResyncEntitiesCommandData.Command.Resync)
                throw new Exception("Command could not be deserialized");

            if (commandID == (long)ResyncEntitiesCommandData.Command.Resync)
            {
                // A device with no registered instance cannot be resynced and raises an exception.
                if(!DeviceIdToSaltoInstance.TryGetValue(deviceInfo.ID, out var saltoInstance))
                    throw new Exception("UnprocessableEntity");

                return ResyncEntities(deviceInfo, saltoInstance);
            }

            // Command IDs other than resync are reported as not handled.
            return false;
        }

        bool ResyncEntities(DeviceInfo ourDevice, SaltoInstance saltoInstance)
        {
            // Resync is delegated to the entity manager's go_online, and true is returned once
            // that call returns.
            saltoInstance.EntityManager.go_online();
            return true;
        }

        #endregion

        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // Missing or unreadable attributes yield a default settings object, so the editor
            // always receives an instance.
            SaltoGenericDeviceData genericDeviceData = context.Attributes.DeserializeItem<SaltoGenericDeviceData>();
            if (genericDeviceData == null)
                genericDeviceData = new SaltoGenericDeviceData();
            return genericDeviceData;
        }

        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Any object of another type serializes to null.
            if (!(attributes is SaltoGenericDeviceData))
                return null;
            return (attributes as SaltoGenericDeviceData).SerializeItem();
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        /// <summary>
        /// Tracks the overall connection state and the two manager states with their messages, and
        /// every setter pushes the merged result to the host.
        /// </summary>
        public class ConnectionStatus
        {
            #region Fields

            private readonly Guid _DeviceId;

            // Status of overall connection
            private DeviceState _State;

            //      State of EntityManager connection
            private DeviceState _StateEntityManager;

            //      State of EventManager connection
            private DeviceState _StateEventManager;

            private string _Message;
            private string _MessageEntityManager;
            private string _MessageEventManager;

            #endregion

            /// <summary>
            /// All three states begin Offline and all messages begin null.
            /// </summary>
            public ConnectionStatus(Guid deviceId)
            {
                _DeviceId = deviceId;
                _State = DeviceState.Offline;
                _StateEntityManager = DeviceState.Offline;
                _StateEventManager = DeviceState.Offline;
            }

            /// <summary>
            /// Each setter overwrites its pair and notifies the host immediately, so every change
            /// reaches the host.
            /// </summary>
            public void SetConnectionState(DeviceState state, string message)
            {
                _State = state;
                _Message = message;
                UpdateGlobalStatus();
            }

            public void SetEventManagerState(DeviceState state, string message)
            {
                _StateEventManager = state;
                _MessageEventManager = message;
                UpdateGlobalStatus();
            }

            public void SetEntityManagerState(DeviceState state, string message)
            {
                _StateEntityManager = state;
                _MessageEntityManager = message;
                UpdateGlobalStatus();
            }

            /// <summary>
            /// Updates the Global Status as a combination 
            ///     _EventManager
            ///     _EntityManager
            ///     
            /// This is only relavent if _Connection is successful.
            /// </summary>
            private void UpdateGlobalStatus()
            {
                // Determine overall status based on sub module status'
                var overallStatus = _State == DeviceState.Online ? DeviceState.Online : DeviceState.Offline;

                // For example, with _State Online, no _Message, entity message "Synced" and an
                // empty event message with state Offline, the text is "Connection Status:
                // Online|EntityManager Status: Synced|EventManager Status: Offline"; manager parts
                // are added only while _State is Online.
                string finalMessage = string.Format("Connection Status: {0}", string.IsNullOrEmpty(_Message) ? _State.ToString() : _Message);
                if (overallStatus == DeviceState.Online)
                {
                    finalMessage += string.Format("|EntityManager Status: {0}", string.IsNullOrWhiteSpace(_MessageEntityManager) ? _StateEntityManager.ToString() : _MessageEntityManager);
                    finalMessage += string.Format("|EventManager Status: {0}", string.IsNullOrWhiteSpace(_MessageEventManager) ? _StateEventManager.ToString() : _MessageEventManager);
                }

                // The state sent is _State, so manager states change only the message text, never
                // the reported device state.
                SaltoPluginDescription.HostInterface.NotifyState(_DeviceId, _State, finalMessage);
            }
        }

        #region "Containers"

        /// <summary>
        /// This handles all components required to track the Salto connections and values
        /// </summary>
        public class SaltoInstance
        {
            #region Fields

            #region primaryFields

            /// <summary>
            /// Set at the start of Start and never cleared by Shutdown; the only way back to
            /// unstarted is ConnectionCallback replacing the whole instance.
            /// </summary>
            public bool Started = false; //Only run once
            private IApi _IntegritiApi;
            private DeviceInfo _DeviceInfo;

            private ConnectionStatus _Status;
            private SaltoConnection _Connection;
            private SaltoEventManager _EventManager;
            private SaltoEntityManager _EntityManager;
            private List<KeyValuePair<long, string>> _SaltoDoorIDToIntegritiDoor;

            #endregion

            #region Properties

            public IApi IntegritiApi
            {
                get { return _IntegritiApi; }
                set { _IntegritiApi = value; }
            }

            public DeviceInfo Device
            {
                get { return _DeviceInfo; }
                set { _DeviceInfo = value; }
            }

            public ConnectionStatus Status
            {
                get { return _Status; }
                set { _Status = value; }
            }

            public SaltoConnection Connection
            {
                get { return _Connection; }
                set { _Connection = value; }
            }

            public SaltoEventManager EventManager
            {
                get { return _EventManager; }
                set { _EventManager = value; }
            }

            public SaltoEntityManager EntityManager
            {
                get { return _EntityManager; }
                set { _EntityManager = value; }
            }

            private List<KeyValuePair<long, string>> SaltoDoorIDToIntegritiDoor
            {
                get { return _SaltoDoorIDToIntegritiDoor; }
                set { _SaltoDoorIDToIntegritiDoor = value; }
            }

            #endregion

            #endregion

            /// <summary>
            /// Device must be non-null because Status is keyed by its ID; the connection and
            /// managers are created later, in Start.
            /// </summary>
            public SaltoInstance(DeviceInfo device, IApi api)
            {
                this.Device = device;

                // Setup Connection status container
                this.Status = new ConnectionStatus(this.Device.ID);
                
                IntegritiApi = api;
            }

            public bool Start(int doorCount)
            {
                Started = true;
                // The Connecting state is sent before any work, so the host shows it even if the
                // attempt then fails.
                HostInterface.NotifyState(Device.ID, DeviceState.Connecting, "Connecting to Salto");

                try
                {
                    var deviceData = Device.Attributes.DeserializeItem<SaltoGenericDeviceData>();

                    if (Connection == null)
                    {
                        // Connect to Salto
                        Connection = SaltoConnection.Start(deviceData, HostInterface, Status);
                    }
                    // A connection that is not enabled but is monitorable is kept; the next timer
                    // tick sees it disabled and rebuilds the instance.
                    if (!this.Connection.IsEnabled)
                    {
                        if (!this.Connection.Monitorable)
                        {
                            this.Shutdown();
                            return false;
                        }
                    }

                    // A client disconnect runs CheckConnection, which shuts the instance down; the
                    // null Connection then triggers a rebuild on the next tick.
                    this.Connection.OnClientDisconnect += this.CheckConnection;

                    if (deviceData.TimeScheduleImplementation)
                    {
                        // Managers are created once and reused; Start is called only while the
                        // manager is not enabled.
                        if (EntityManager == null)
                        {
                            EntityManager = SaltoEntityManager.Create(Device.ID, deviceData, IntegritiApi, HostInterface, Status, Connection, doorCount);
                        }
                        if (!EntityManager.IsEnabled)
                        {
                            EntityManager.Start();
                        }
                    }

                    if (deviceData.ControllerImplementation)
                    {
                        if (EventManager == null)
                        {
                            EventManager = SaltoEventManager.Create(Device.ID, deviceData, IntegritiApi, HostInterface, Status, Connection);
                        }
                        if (!EventManager.IsEnabled)
                        {
                            // EntityManager is passed in and is null when
                            // TimeScheduleImplementation is false.
                            EventManager.Start(EntityManager);
                        }
                    }
                    
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure is logged and everything built so far is torn down before false
                    // is returned.
                    IntegritiApi.LogError(string.Format("Exception when attempting to connect to Salto: {0} {1}", ex.Message, ex.StackTrace));
                    this.Shutdown();
                }

                return false;
            }

            /// <summary>
            /// Entity and event managers close before the connection, and each reference is set to
            /// null, so a repeated call does nothing and ConnectionCallback's null check triggers a
            /// rebuild.
            /// </summary>
            public void Shutdown()
            {
                if (this.EntityManager != null)
                {
                    EntityManager.Close();
                    EntityManager = null;
                }
                if (this.EventManager != null)
                {
                    EventManager.Close();
                    EventManager = null;
                }
                if (this.Connection != null)
                {
                    // The handler is detached before Close, so the connection being closed does
                    // not call back into this instance.
                    this.Connection.OnClientDisconnect -= this.CheckConnection;

                    Connection.Close();
                    Connection = null;
                }
            }

            private void CheckConnection(object sender, EventArgs e)
            {
                // The shared lock keeps this shutdown from interleaving with ConnectionCallback;
                // Monitor locks are reentrant, so this also works on a thread that already holds
                // the lock.
                lock (SaltoInstancesLock)
                {
                    this.Shutdown();
                }
            }
        }

        #endregion
    }
}
