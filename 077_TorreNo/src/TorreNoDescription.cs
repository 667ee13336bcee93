/*
 * Plugin description that a host loads to run an access-controller integration. It registers the
 * plugin with the host and declares the supported device types, transitions, synchronised entity
 * types, controller actions and commands. Live work is forwarded to a persisted-connection class
 * and a connection manager. Initialize must run first, because it stores the host interface in a
 * static field that the licence checks and state changes read later, and it prepares connection
 * storage; Unload undoes the registration and closes connections. Device settings are kept as
 * serialized system data in the device's attribute string: RefreshDevice fills the client, stream
 * and gateway lists, the default editor reads and adjusts the settings, and
 * SerializeDeviceAttributes writes them back while keeping those lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorreNo.Controls;
using TorreNo.EditorControls;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;

namespace TorreNo
{
    /// <summary>
    /// Each interface gives the host one capability. Most capability queries return fixed answers,
    /// and the methods that reach a live controller pass the device on to static helpers.
    /// </summary>
    public class TorreNoDescription : IIntegritiPluginDescription, IPluginDescription, IPersistedConnection, IIntegrationSummary, ISpecifyTargetProcessorType, ISpecifyLicenseRequirements, ISpecifySupportedTransitions, IUseDefaultConfigurationEditor, IThirdPartyControllerSyncProvider, IEntitySynchroniser, IRefreshDevice, IControllerActionInvoker, ICommandProvider
    {
        public const string INTEGRATION_NAME = "Dormakaba";
        /// <summary>
        /// Shared by every instance and null until Initialize assigns it, so every member that
        /// reads HostInterface relies on Initialize having run first.
        /// </summary>
        private static IHostInterface s_hostInterface;
        public static IHostInterface HostInterface { get => s_hostInterface; private set => s_hostInterface = value; }
        /// <summary>
        /// Version number passed to the licence checks in Initialize, BeginPersistedConnection and
        /// InvokeCommand, and also reported through RequiredVersionLicense.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 22;

        public string IntegrationName => ConstResources.Plugin_News_SupportedVersions;

        public string IntegrationType => ProductResults.Plugin_CCTV;

        /// <summary>
        /// Built from the file location of the executing assembly by the GetApplicationVersion
        /// extension, so it follows the deployed plugin assembly.
        /// </summary>
        public string IntegrationVersion => Assembly.GetExecutingAssembly().Location.GetApplicationVersion();

        public object IntegrationIcon => Resources.DormakabaIcon;

        public object CompanyLogo => Resources.DormakabaIcon;

        /// <summary>
        /// A new Guid is parsed from the resource string on every read, and the Guid constructor
        /// throws if that string is not in a GUID format.
        /// </summary>
        public Guid PluginId => new(ConstResources.Plugin_News_CacheIsNotUpToDate);

        /// <summary>
        /// Combines the two properties above, e.g. name "X" and version "1.2" give "X, Version
        /// 1.2".
        /// </summary>
        public string PluginName => $"{IntegrationName}, Version {IntegrationVersion}";

        public void Initialize(IHostInterface hostInterface)
        {
            // Assigned before the licence check because both the check and the registration below
            // read the static property.
            HostInterface = hostInterface;

            // The last argument is true here and in InvokeCommand but false in
            // BeginPersistedConnection; what the flag changes is decided inside Licensing.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);

            HostInterface.RegisterPlugin(IntegrationName.Localize(), PluginId);

            // Storage is prepared here, before any connection or refresh asks the connection
            // manager for a request manager.
            DormakabaConnectionManager.InitializeStorage();
        }

        public void Unload()
        {
            // Uses the same localized name and id as Initialize, so the host can match this call
            // to the earlier registration.
            HostInterface.UnregisterPlugin(IntegrationName.Localize(), PluginId);

            DormakabaConnectionManager.CloseAll();
        }

        public DeviceType RetrieveNewDeviceType()
        {
            return DeviceType.DormakabaController;
        }

        /// <summary>
        /// No custom editor type is returned; device settings are edited through the default
        /// configuration editor, fed by RetrieveAttributesForDefaultEditor.
        /// </summary>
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

        public int RequiredVersionLicense => REQUIRED_VERSION_NUMBER;

        /// <summary>
        /// Empty, so only the version licence above is required.
        /// </summary>
        public List<int> RequiredFeatureLicenses => [];

        public ProcessorType GetTargetProcessorType() => ProcessorType.Hub;

        public List<Transitions> GetSupportedTransitions()
        {
            // Transitions that are supported on all device
            var transitions = TransitionHelpers.GetDefaultEntitySyncIntegrationTransitions();

            // Transitions that are dependent on the device type
            transitions.AddRange(TransitionHelpers.GetTransitionsFromEventEnum(typeof(EventType), DeviceType.DormakabaController));

            // Distinct removes transitions that appear in both the default list and the
            // event-derived list, so each one is reported once.
            return transitions.Distinct().ToList();
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            return null;
        }

        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // Retrieve the current data
            var systemData = IntegrationSerializeHelper.DeserializeItem<DormakabaSystemData>(context.Attributes) ?? new DormakabaSystemData();

            // Guarantee the selected values are set to one of the available options
            systemData.DeviceData.EnumValueEnsure(nameof(DormakabaDeviceData.ClientName), systemData.KnownClients);
            // Both stream fields are checked against the same known-stream list, which
            // RefreshDevice fills from the streams of the selected client's connection.
            systemData.DeviceData.EnumValueEnsure(nameof(DormakabaDeviceData.GatewayStreamName), systemData.KnownStreams);
            systemData.DeviceData.EnumValueEnsure(nameof(DormakabaDeviceData.StreamName), systemData.KnownStreams);
            
            // Create default device data when there is no system data
            if (systemData == null)
            {
                var data = new DormakabaDeviceData();

                var timezoneConversions = new List<DormakabaTimeZoneConversion>();

                var timezoneConversion = new DormakabaTimeZoneConversion();
                timezoneConversion.IntegritiTimeZone = TimeZoneInfo.Local;
                timezoneConversion.DormakabaTimeZone = ConstResources.Plugin_News_RequestFailed;
                timezoneConversions.Add(timezoneConversion);

                data.TimeZoneMap = timezoneConversions;
                data.IsLoaded = true;

                return data;
            }

            // Only the device-settings part goes to the editor; the known client, stream and
            // gateway lists stay in the stored system data.
            return systemData.DeviceData;
        }

        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Anything other than a device-settings object gives null instead of a serialized
            // string.
            if (attributes is not DormakabaDeviceData data)
            {
                return null;
            }

            // Only the device settings part is replaced. Connection, stream and gateway lists already
            // stored by RefreshDevice are kept.
            var systemData = IntegrationSerializeHelper.DeserializeItem<DormakabaSystemData>(context.Attributes) ?? new DormakabaSystemData();

            // Replaces the device settings on the stored data, so the saved device keeps the lists
            // gathered by RefreshDevice.
            systemData.DeviceData = data;

            return IntegrationSerializeHelper.SerializeItem(systemData);
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        public List<DeviceType> GetCreatableDeviceTypes()
        {
            // A controller is the only device type that can be created, and GetPossibleChildTypes
            // below allows it no child devices.
            return [DeviceType.DormakabaController];
        }

        public List<DeviceType> GetPossibleChildTypes(DeviceType parentType)
        {
            return [];
        }

        public bool CanHavePersistedConnection(DeviceType deviceType)
        {
            // Returns true for every device type, as does CanRefreshDevice.
            return true;
        }

        public bool CanRefreshDevice(DeviceType deviceType)
        {
            return true;
        }

        /// <summary>
        /// All five media-command queries below return None for every device type.
        /// </summary>
        public AudioCommand GetSupportedAudioCommands(DeviceType deviceType)
        {
            return AudioCommand.None;
        }

        public PlaybackCommand GetSupportedPlaybackCommands(DeviceType deviceType)
        {
            return PlaybackCommand.None;
        }

        public PtzCommand GetSupportedPtzCommands(DeviceType deviceType)
        {
            return PtzCommand.None;
        }

        public ExportCommand GetSupportedExportCommands(DeviceType deviceType)
        {
            return ExportCommand.None;
        }

        public IntercomCommand GetSupportedIntercomCommands(DeviceType deviceType)
        {
            return IntercomCommand.None;
        }

        public object GetProductLogo(DeviceInfo deviceInfo)
        {
            return null;
        }

        public string RetrieveIntegrationKey()
        {
            return ConstResources.Plugin_News_IntegritiAuthenticationFailed;
        }

        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
            // The API handle is passed to the persisted-connection class, where per-device
            // connection work takes place.
            DormakabaPersistedConnection.AssignDeviceIntegritiAPI(device, integritiAPI);
        }

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // The licence is checked before the host is told of a state change and before the
            // connection begins.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);

            HostInterface.ChangeDeviceState(device);

            DormakabaPersistedConnection.BeginPersistedConnection(device);
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            DormakabaPersistedConnection.StopPersistedConnection(deviceId);
        }

        public IEnumerable<Type> GetSynchronisedTypes()
        {
            // Three entity types are synchronised: doors, time periods and users. Their
            // conversion, syncing and lookup of associated entities go to the persisted-connection
            // class in the methods below.
            return
            [
                typeof(Door),
                typeof(TimePeriod),
                typeof(User),
            ];
        }

        public object ConvertToDTO(DeviceInfo deviceInfo, EntityChange change, Dictionary<long, string> thirdPartyIdMap)
        {
            return DormakabaPersistedConnection.ProcessEntityChange(deviceInfo, change, thirdPartyIdMap);
        }

        public IEnumerable<EntitySyncResult> SyncEntityChanges(DeviceInfo deviceInfo, IEnumerable<PendingEntitySync> changes, Dictionary<long, string> thirdPartyIdMap)
        {
            return DormakabaPersistedConnection.SyncPendingEntities(deviceInfo, changes);
        }

        public List<Entity> RetrieveAssociatedEntities(DeviceInfo deviceInfo, EntityChange change)
        {
            return DormakabaPersistedConnection.GetEntityChanges(deviceInfo, change);
        }

        public void RefreshDevice(DeviceInfo deviceInfo)
        {
            // Unlike the editor path, a refresh requires existing system data and throws when the
            // attributes hold none.
            var systemData = IntegrationSerializeHelper.DeserializeItem<DormakabaSystemData>(deviceInfo.Attributes);
            if (systemData is null) { throw new Exception($"There is no {nameof(DormakabaSystemData)}"); }

            // The request manager is fetched or created per device and its configuration reloaded
            // before use; a null configuration stops the refresh.
            var requestManager = DormakabaConnectionManager.GetOrCreateRequestManager(deviceInfo);
            requestManager.UpdateConfiguration();
            if (requestManager.Configuration is null) { throw new Exception($"There is no {nameof(DormakabaSystemData)}"); }

            // Each known list is replaced rather than merged, so entries from an earlier refresh
            // that the configuration no longer holds disappear.
            systemData.KnownClients = new IXLAVO.Integration.Util.XmlDictionary<object, string>();

            // Each configuration key becomes both the key and the display value of a client
            // option.
            foreach (var key in requestManager.Configuration.Keys)
                systemData.KnownClients.Add(key, key);

            // With no client selected yet, a fallback key from resources is used; a key that the
            // configuration lacks throws.
            var key1 = systemData.DeviceData.ClientName ?? ConstResources.Plugin_News_AuthenticationFailed;

            if (!requestManager.Configuration.TryGetValue(key1, out var connection))
                throw new Exception("Connection not found with key");

            systemData.KnownStreams = new IXLAVO.Integration.Util.XmlDictionary<object, string>();

            foreach (var stream in connection.Streams)
                systemData.KnownStreams.Add(stream.StreamName, stream.StreamName);

            // An empty or whitespace gateway stream name falls back to a resource default. The
            // first stream whose name matches exactly, with case-sensitive string Equals, supplies
            // the gateways, and no match throws.
            var streamName = !string.IsNullOrWhiteSpace(systemData.DeviceData.GatewayStreamName) ? systemData.DeviceData.GatewayStreamName : ConstResources.Plugin_News_Update;
            var gateways = connection.Streams.Where(x => x.StreamName.Equals(streamName)).FirstOrDefault();
            if (gateways is null) { throw new Exception("No Gateway found with url"); }

            systemData.KnownGateways = new IXLAVO.Integration.Util.XmlDictionary<string, DormakabaGatewayInfo>();
            // An entry with a null gateway is added under a resource key before the real gateways.
            systemData.KnownGateways.Add(ConstResources.Plugin_News_Configuration, null);

            foreach (var gateway in gateways.Gateways)
            {
                // The key joins name and index, e.g. "Main+3" for name "Main" and index 3. Two
                // gateways with the same name and index give the same key, and Add throws on the
                // second one.
                var key = $"{gateway.Name}+{gateway.Index}";
                // Name, address and index are copied into a new gateway info object rather than
                // keeping the connection's own gateway object.
                var newDormakabaGateway = new DormakabaGatewayInfo();
                newDormakabaGateway.Name = gateway.Name;
                newDormakabaGateway.IPAddress = gateway.IPAddress;
                newDormakabaGateway.Index = gateway.Index;
                systemData.KnownGateways.Add(key, newDormakabaGateway);
            }

            // The gateway info type is passed along with the data when serializing. The result is
            // written back to the device, where the editor and SerializeDeviceAttributes later
            // read it.
            deviceInfo.Attributes = IntegrationSerializeHelper.SerializeItem(systemData, typeof(DormakabaGatewayInfo));
        }

        public int InvokeControllerAction(DeviceInfo device, IntegratedDeviceControllerAction action)
        {
            // Actions need an active persisted connection, looked up by device id in the static
            // table of active connections; a device with no entry there throws.
            if (!DormakabaPersistedConnection.s_activePersistedConnections.TryGetValue(device.DeviceId, out var instance))
            {
                throw new Exception($"Persisted connection information for Dormakaba Device {device.Name} not found");
            }

            return DormakabaControllerActionInvoker.InvokeAction(device, action, instance);
        }

        public List<(IntegratedDeviceControllerActionType, string)> GetSupportedControllerActionTypes(ushort entityType)
        {
            EntityType type;
            try
            {
                type = (EntityType)entityType;
            }
            catch (Exception)
            {
                return [];
            }

            // Only the integrated-device entity type has actions; any other value, including a
            // number with no enum member, gets an empty list.
            if (type == EntityType.IntegritiDevice)
            {
                // Seven action types, each paired with a label describing what it does to a door.
                return
                [
                    (IntegratedDeviceControllerActionType.Refresh, "Refresh Door Name and Door Time Period"),
                    (IntegratedDeviceControllerActionType.SetRestricted, "Put Door in Restrict Mode"),
                    (IntegratedDeviceControllerActionType.SetOverwrite, "Unlock Door Overwrite"),
                    (IntegratedDeviceControllerActionType.DoorUnlock, "Unlock Door"),
                    (IntegratedDeviceControllerActionType.ClearTiming, "Clear Custom/Revert To Schedule"),
                    (IntegratedDeviceControllerActionType.SetLockdown, "Put Door in Lockdown Mode"),
                    (IntegratedDeviceControllerActionType.Remove, "Remove Access"),
                ];
            }

            return [];
        }

        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            // Ids 1 and 2 here must match the cases in GetCommand, InvokeCommand and
            // RetrieveCommandEditorType.
            var commands = new List<PluginCommand>();

            commands.Add(new PluginCommand() { Id = 1, Name = ConstResources.Plugin_News_Importing_all_entities });
            commands.Add(new PluginCommand() { Id = 2, Name = ConstResources.Plugin_News_Downloading_parameter_whitelist });

            return commands;
        }

        public object GetCommand(long commandId, string serializedCommandData)
        {
            // Stored data is read as the base command type and then cast. When the result is null
            // or of another type, a new command object with default values is returned.
            var baseCommandData = IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData);
            switch (commandId)
            {
                case 1:
                    return baseCommandData as ImportAllEntitiesCommandData ?? new ImportAllEntitiesCommandData();
                case 2:
                    return baseCommandData as ExecuteParameterWhitelistDownload ?? new ExecuteParameterWhitelistDownload();
            }

            // An unknown command id gives null.
            return null;
        }

        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            // The licence is checked before any command runs, with the same flag as in Initialize.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);

            switch (commandId)
            {
                case 1:
                    {

                            // Command 1 runs door-status processing for the device and returns
                            // true whenever that call returns; errors reach the caller as
                            // exceptions.
                            DormakabaPersistedConnection.ProcessDoorStatus(deviceInfo);

                        return true;
                    }
                case 2:
                    {
                        
                            // Command 2 flushes the device's requests and likewise returns true
                            // once the call returns.
                            DormakabaPersistedConnection.FlushRequests(deviceInfo);

                        return true;
                    }
                default:
                    // Unknown ids throw, with the id formatted into the resource message.
                    throw new Exception(string.Format(ConstResources.Plugin_News__0__Command_Id_was_not_found, commandId));
            }
        }

        public Type RetrieveCommandEditorType(long commandId)
        {
            // Each command id maps to its own editor control, and any other id has no editor.
            if (commandId == 1)
                return typeof(ctlDormakabaFullImport);
            if (commandId == 2)
                return typeof(ctlDormakabaExecuteDownload);

            return null;
        }
    }
}
