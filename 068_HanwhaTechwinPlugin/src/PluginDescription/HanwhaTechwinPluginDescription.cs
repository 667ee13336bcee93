/*
 * Acts as the plugin's entry point for the Integriti host. Initialize stores the host interface in
 * a static property and checks licensing; the other members use that property afterwards. Most
 * members branch on device type: Unknown is handled as the recorder and TcpIpDevice as a camera.
 * Recorder connections start and stop request managers, and PTZ requests go through a recorder's
 * request manager to the PTZ controller. Device attributes and command data pass through
 * IntegrationSerializeHelper, and each command id is cast to HanwhaTechwinCommandType.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace HanwhaTechwinPlugin.PluginDescription
{
    public class HanwhaTechwinPluginDescription : IPluginDescription,
                                                   ISpecifyTargetProcessorType,
                                                   IUseDefaultConfigurationEditor,
                                                   IHasChildDevices,
                                                   IPersistedConnection,
                                                   ISpecifySupportedTransitions,
                                                   IAdvancedCCTVPtzControl,
                                                   ICommandProvider
    {
        /// <summary>
        /// Set once in Initialize and read by Unload, BeginPersistedConnection and SendPTZCommand,
        /// so Initialize must run before any of them; it is static, so other classes can reach it
        /// without an instance.
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }

        /// <summary>
        /// Version number passed to the licensing check at startup and again at each persisted
        /// connection start.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 20;

        /// <summary>
        /// A new Guid is built on each read, but from the same constant text, so the id never
        /// changes.
        /// </summary>
        public Guid PluginId => new Guid("2d7c208e-bcf0-4fce-a396-a055c18ea0cd");

        public static string IntegrationName => "Hanwha Techwin Camera Plugin";

        /// <summary>
        /// Appends the running assembly's file name to the integration name, separated by " - ", so
        /// the name identifies which DLL was loaded.
        /// </summary>
        public string PluginName => $"{IntegrationName} - {Path.GetFileName(Assembly.GetExecutingAssembly().Location)}";

        public void Initialize(IHostInterface hostInterface)
        {
            HostInterface = hostInterface;
            // Runs with true here at startup; BeginPersistedConnection runs the same check with
            // false.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);

            new LoggingOracle(IntegrationName, HostInterface).LogPluginInitialising(PluginName);
        }

        public void Unload()
        {
            new LoggingOracle(IntegrationName, HostInterface).LogPluginShuttingDown(PluginName);
        }

        // Used to determine what device types this plugin supports
        public InterfaceTypes.DeviceType RetrieveNewDeviceType() => InterfaceTypes.DeviceType.Unknown;

        public Type RetrieveEditorType(InterfaceTypes.DeviceInfo context) => null;

        /// <summary>
        /// Only BaseCommand objects are serialized; any other object, including null, yields null.
        /// </summary>
        public string SerializePluginObject(object data) => data is BaseCommand baseCommand ? IntegrationSerializeHelper.SerializeItem(baseCommand) : (string)null;

        // This method is required to return the device connection that is intialized by the Integriti Software to be able to support a device
        public IDeviceConnection CreateDeviceConnection(InterfaceTypes.DeviceInfo deviceInfo)
        {
            // Each TcpIpDevice gets its own new viewer; every other device type gets no
            // connection.
            if (deviceInfo.DeviceType == InterfaceTypes.DeviceType.TcpIpDevice)
                return new HanwhaTechwinVideoViewer(deviceInfo);

            return null;
        }

        // This method is required to return the device connection that is intialized by the SDK's Management Console to be able to support a device
        public Type RetrieveDeviceConnectionType(InterfaceTypes.DeviceInfo deviceInfo)
        {
            // Returns the same type that CreateDeviceConnection instantiates, for the same device
            // type.
            if (deviceInfo.DeviceType == InterfaceTypes.DeviceType.TcpIpDevice)
                return typeof(HanwhaTechwinVideoViewer);

            return null;
        }

        public ProcessorType GetTargetProcessorType() => ProcessorType.Dca3;

        public object RetrieveAttributesForDefaultEditor(InterfaceTypes.DeviceInfo context)
        {
            // Unknown is the recorder type here; when the helper returns null, a default recorder
            // object is returned instead.
            if (context.DeviceType == InterfaceTypes.DeviceType.Unknown)
            {
                return IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinRecorderData>(context.Attributes) ??
                       new HanwhaTechwinRecorderData();
            }

            if (context.DeviceType == InterfaceTypes.DeviceType.TcpIpDevice)
            {
                HanwhaTechwinCameraData cameraData = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinCameraData>(context.Attributes) ?? new HanwhaTechwinCameraData();

                // Maps each video profile's Source to its Name; ToDictionary throws if two
                // profiles share the same Source.
                cameraData.AddMetaDataToProfile("Profile List",
                                                  cameraData.VideoProfiles.ToDictionary(x => x.Source as object, x => x.Name));

                cameraData.AddMetaDataToProfile("Audio List",
                                                cameraData.VideoProfiles.ToDictionary(x => x.Source as object, x => x.Name));
                
                return cameraData;
            }

            return null;
        }

        public string SerializeDeviceAttributes(InterfaceTypes.DeviceInfo context, object attributes)
        {
            // Serializes only when the object matches the device type, so recorder data on a
            // TcpIpDevice, or any other mismatch, returns null.
            if (context.DeviceType == InterfaceTypes.DeviceType.Unknown)
            {
                if (attributes is HanwhaTechwinRecorderData p)
                    return IntegrationSerializeHelper.SerializeItem(p);
            }

            if (context.DeviceType == InterfaceTypes.DeviceType.TcpIpDevice)
            {
                if (attributes is HanwhaTechwinCameraData p)
                    return IntegrationSerializeHelper.SerializeItem(p);
            }

            return null;
        }

        public object RetrieveCustomRepositoryEditorForField(InterfaceTypes.DeviceInfo context, string fieldName) => null;

        public List<InterfaceTypes.DeviceInfo> RefreshChildDevices(InterfaceTypes.DeviceInfo parentInfo) =>
            HanwhaTechwinRefreshChildDevices.RefreshChildDevices(parentInfo);

        // Bring the device online
        public void BeginPersistedConnection(InterfaceTypes.DeviceInfo device)
        {
            // Filter to only the recorder device type, else bail out
            if (device.DeviceType != InterfaceTypes.DeviceType.Unknown)
                return;

            // Ensure the logger is up to date
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);

            // Logs the start before the request manager is looked up, so the log entry is written
            // even if that lookup fails.
            new LoggingOracle(IntegrationName, HostInterface).LogPersistedConnectionStarted(device);

            // The returned manager is not kept; the call is made for its effect of setting up the
            // recorder's manager.
            HanwhaTechwinRequestManager.DetermineRequestManagerByRecorder(device);
        }

        // Call or trigger to bring the device off line
        public void StopPersistedConnection(Guid deviceId) => HanwhaTechwinRequestManager.DisableRequestManagerByRecorder(deviceId);

        public List<Transitions> GetSupportedTransitions()
        {
            var result = new List<Transitions>();
            // Both event enums are registered against Unknown, the recorder type.
            result.AddRange(TransitionHelpers.GetTransitionsFromEventEnum(typeof(CameraEventType), InterfaceTypes.DeviceType.Unknown));
            result.AddRange(TransitionHelpers.GetTransitionsFromEventEnum(typeof(SystemEventType), InterfaceTypes.DeviceType.Unknown));
            // Distinct drops transitions produced by both enums, using the Transitions type's
            // equality.
            return result.Distinct().ToList();
        }

        public List<Transitions> GetEnabledTransitions(InterfaceTypes.DeviceInfo device)
        {
            // Returns null rather than a list for every device.
            return null;
        }

        public void SendPTZCommand(AdvancedCCTVPtzControlRequest request)
        {
            // Rejects a request whose device could not be resolved before the parent's attributes
            // are read.
            if (request.Device == null)
                throw new Exception("unable to send ptz request, device is not found and is possibly disabled, or integration won't advertise CCTV devices via XML");

            // PTZ settings come from the camera's parent recorder, whose attributes also give the
            // log verbosity used below.
            HanwhaTechwinRecorderData recorderData = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinRecorderData>(request.Device.Parent.Attributes);

            LoggingOracle logger = new LoggingOracle(IntegrationName, HostInterface, recorderData.LogVerbosity);
            // Looks up the manager from the recorder's data rather than its DeviceInfo, then hands
            // it to the controller with the request.
            HanwhaTechwinRequestManager requestManager = HanwhaTechwinRequestManager.DetermineRequestManagerByRecorder(logger, recorderData);
            HanwhaTechwinPTZController.SendPTZCommand(logger, request, requestManager);
        }

        /// <summary>
        /// The id is cast without checking, so a value outside the enum still reaches
        /// GetCommandEditorType.
        /// </summary>
        public Type RetrieveCommandEditorType(long commandId) => ((HanwhaTechwinCommandType)commandId).GetCommandEditorType();

        public List<InterfaceTypes.PluginCommand> GetCommands(InterfaceTypes.DeviceInfo device) =>
            CommandHelper.GeneratePluginCommands(typeof(HanwhaTechwinCommandType), device.DeviceType);

        /// <summary>
        /// The stored command data is deserialized as BaseCommand before the command type builds
        /// its editable object from it.
        /// </summary>
        public object GetCommand(long commandId, string serializedCommandData) =>
            ((HanwhaTechwinCommandType)commandId).GetCommandData(IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));

        /// <summary>
        /// Uses the same BaseCommand deserialization as GetCommand; the invoker's result is
        /// returned to the host.
        /// </summary>
        public bool InvokeCommand(InterfaceTypes.DeviceInfo deviceInfo, long commandId, string serializedCommandData) =>
            HanwhaTechwinCommandInvoker.InvokeCommand(deviceInfo, (HanwhaTechwinCommandType)commandId, IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));

    }
}
