/*
 * Describes the Guard RFID integration to the host: its identity, licensing, the one device type
 * it can create, how that device's attributes are stored, its supported transitions and its
 * commands. Device work is passed to one static session manager. BeginPersistedConnection loads
 * the plugin's session and then initialises the device, stop and refresh forward to the manager,
 * and Unload drops the session. Initialize must run first because it sets the static HostInterface
 * that licence checks and logging read. Attributes are stored as a serialized GuardRfidSystemData
 * wrapping GuardRfidDeviceData, and the default editor edits only the inner part.
 */
using System;
using System.Reflection;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.Collections.Generic;
using System.Linq;
using IntegritiIntegration.Integration.GuardRfidPlugin.Properties;
using IXLAVO.Integriti.Common;
using IXLAVO.Util;
using System.Diagnostics;
using Annotations;
using IXLAVO.Integration.Util;

namespace GuardRfidPlugin
{
    public class GuardRfidPluginDescription :
        IIntegrationSummary,
        IPluginDescription,
        ISpecifyTargetProcessorType,
        ISpecifyLicenseRequirements,
        ISpecifySupportedTransitions,
        IUseDefaultConfigurationEditor,
        IXLAVO.Integriti.Integration.IntegritiInterface.IIntegritiPluginDescription,
        IPersistedConnection,
        IRefreshDevice,
        ICommandProvider
    {
        public const string INTEGRATION_NAME = "Guard RFID";
        public const int REQUIRED_VERSION_NUMBER = 23;

        /// <summary>
        /// Static, so every instance of this class drives the same session manager, including each
        /// new instance the host class creates.
        /// </summary>
        private static readonly GuardRfidSessionManager _sessionManager = new GuardRfidSessionManager();

        /// <summary>
        /// Null until Initialize assigns it; the private setter means only this class can replace
        /// it.
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }

        internal static GuardRfidSessionManager SessionManager => _sessionManager;

        /// <summary>
        /// Parsed from the same fixed string on every read, so the value never changes; it keys the
        /// manager's session in BeginPersistedConnection and Unload.
        /// </summary>
        public Guid PluginId => new Guid("c6dadb88-1c19-4727-a998-a7ba829fd3e2");

        public string IntegrationName => INTEGRATION_NAME;

        public string IntegrationType => Resources.GuardRfidPluginIntegrationType;

        /// <summary>
        /// Read on each access from the file version resource of the executing assembly's file on
        /// disk.
        /// </summary>
        public string IntegrationVersion => FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

        public string PluginName => $"{PluginId}/{IntegrationName}/{IntegrationVersion}";

        public object CompanyLogo => Resources.logo_zalmelin_ir;

        public object GetProductLogo(DeviceInfo deviceInfo)
        {
            return null;
        }

        public ProcessorType GetTargetProcessorType() => ProcessorType.X64;

        /// <summary>
        /// The interface is assigned first: the licence check reads the feature box through it.
        /// </summary>
        public void Initialize(IHostInterface hostInterface)
        {
            HostInterface = hostInterface;

            // check license version
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);

            new LoggingOracle(IntegrationName, HostInterface).LogPluginInitialising(PluginName);
        }

        public void Unload()
        {
            // Reads HostInterface, so Unload expects Initialize to have run earlier.
            new LoggingOracle(IntegrationName, HostInterface).LogPluginShuttingDown(PluginName);

            // Logging the shut-down comes before unloading sessions, reversing the order used in Initialize.
            _sessionManager.UnloadSession(PluginId);
        }

        public int RequiredVersionLicense => REQUIRED_VERSION_NUMBER;

        /// <summary>
        /// A new list on each read, holding one feature number that is required alongside the
        /// version licence.
        /// </summary>
        public List<int> RequiredFeatureLicenses => new List<int>
        {
            49
        };

        public List<DeviceType> GetCreatableDeviceTypes()
        {
            return new List<DeviceType>
            {
                DeviceType.GuardRfidTag
            };
        }

        public DeviceType RetrieveNewDeviceType()
        {
            return DeviceType.GuardRfidTag;
        }

        public List<DeviceType> GetPossibleChildTypes(DeviceType parentType)
        {
            // no children
            return new List<DeviceType>();
        }

        /// <summary>
        /// GuardRfidTag is the only type given a persisted connection, which matches the single
        /// creatable type.
        /// </summary>
        public bool CanHavePersistedConnection(DeviceType deviceType)
        {
            return deviceType == DeviceType.GuardRfidTag;
        }

        public bool CanRefreshDevice(DeviceType deviceType)
        {
            return deviceType == DeviceType.GuardRfidTag;
        }

        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // Other device types get null, meaning no data for the default editor.
            if (context.DeviceType != DeviceType.GuardRfidTag)
            {
                return null;
            }

            var systemData = IntegrationSerializeHelper.DeserializeItem<GuardRfidSystemData>(context.Attributes);
            // When the stored text yields no wrapper, or the wrapper has no DeviceData, a blank
            // GuardRfidDeviceData is returned so the editor still gets an object.
            var deviceData = systemData?.DeviceData ?? new GuardRfidDeviceData();
            return deviceData;
        }

        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Null or any other type fails the pattern match and gives null.
            if (!(attributes is GuardRfidDeviceData attr))
            {
                return null;
            }

            // The stored wrapper is read back first and only its DeviceData is replaced, so
            // whatever else it held is kept. A fresh wrapper is used when nothing deserializes.
            var systemData = IntegrationSerializeHelper.DeserializeItem<GuardRfidSystemData>(context.Attributes) ?? new GuardRfidSystemData();
            systemData.DeviceData = attr;

            return IntegrationSerializeHelper.SerializeItem(systemData);
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        public Type RetrieveEditorType(DeviceInfo context)
        {
            return null;
        }

        public string SerializePluginObject(object data)
        {
            // Only BaseCommand objects, including derived ones, are serialized; anything else
            // gives null.
            if (!(data is BaseCommand cmd))
            {
                return null;
            }

            return IntegrationSerializeHelper.SerializeItem(cmd);
        }


        public List<Transitions> GetSupportedTransitions()
        {
            var list = new List<Transitions>();

            list.AddRange(TransitionHelpers.GetTransitionsFromEventEnum(typeof(EventType), DeviceType.GuardRfidTag));

            // Distinct removes repeated entries from the helper's list before it is returned.
            return list.Distinct().ToList();
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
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
            return "Guard_RFID";
        }

        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
            // Passed to a static method on GuardRfidPersistedConnection, not to the session
            // manager.
            GuardRfidPersistedConnection.AssignDeviceIntegritiAPI(device, integritiAPI);
        }

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Checked again each time a connection starts, here with false as the last argument
            // where Initialize passes true.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);

            // The session for this plugin id is loaded before the device is initialised within it.
            SessionManager.LoadSession(PluginId, device);

            SessionManager.InitialiseDevice(device);
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            _sessionManager.StopDevice(deviceId);
        }

        public void RefreshDevice(DeviceInfo deviceInfo)
        {
            _sessionManager.RefreshDevice(deviceInfo);
        }

        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            // Commands are generated from the GuardRfidCommandType enum for the device's type.
            return CommandHelper.GeneratePluginCommands(typeof(GuardRfidCommandType), device.DeviceType);
        }


        public object GetCommand(long commandId, string serializedCommandData)
        {
            // The id is cast straight to GuardRfidCommandType, so command ids are that enum's
            // numeric values. The serialized text is read back as a BaseCommand before it is
            // handed on.
            return ((GuardRfidCommandType)commandId).GetCommandData(IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            // The command is deserialized the same way, and the manager's bool result is returned
            // unchanged.
            return _sessionManager.InvokeCommand(deviceInfo, (GuardRfidCommandType)commandId, IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        public Type RetrieveCommandEditorType(long commandId)
        {
            return ((GuardRfidCommandType)commandId).GetCommandEditorType();
        }
    }
}
