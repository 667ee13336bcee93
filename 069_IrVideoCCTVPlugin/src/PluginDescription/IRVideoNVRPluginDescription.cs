using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Metadata;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using IrVideoCCTVPlugin.IrVideoNvrCore;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using Transitions = IXLAVO.Integriti.Integration.Interface.Transitions;

namespace IrVideoCCTVPlugin.PluginDescription
{
    public class IRVideoNVRPluginDescription : IVideoIntegration, IIntegrationSummary, IPluginDescription, ISpecifyTargetProcessorType,
        ISpecifyLicenseRequirements, ISpecifySupportedTransitions, IUseDefaultConfigurationEditor,
        IHasChildDevices, IPersistedConnection, IExportCCTVFootage, IAdvancedCCTVPtzControl, ICommandProvider
    {
        /// <summary>
        /// This name prefixes log output and the plugin name shown to users.
        /// </summary>
        public const string INTEGRATION_NAME = "IR Video";

        static IHostInterface hostInterface;
        static IRVideoNVRConnectionManager connectionManager;

        public static IHostInterface HostInterface
        {
            get { return hostInterface; }
            private set { hostInterface = value; }
        }

        internal static IRVideoNVRConnectionManager ConnectionManager
        {
            get { return connectionManager; }
            private set { connectionManager = value; }
        }

        /// <summary>
        /// This is a unique Guid that defines this plugin.
        /// </summary>
        public Guid PluginId => new Guid("B992FC91-382D-4ED3-AE1F-9C32977B4BCF");

        /// <summary>
        /// This is the Integration name, which will be used as a prefix on most human readable names for neat and uniform separation
        /// </summary>
        public string IntegrationName => INTEGRATION_NAME;

        /// <summary>
        /// This is the Integration type, which is the human readable name for the device type
        /// </summary>
        public string IntegrationType => "IRVideoNVR";

        /// <summary>
        /// This is the Integration version, this auto-populates from this plugin's build assembly version information
        /// </summary>
        public string IntegrationVersion => Misc.GetProductVersionString(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// This is the system generated name on the top row in device configuration in the host software
        /// </summary>
        public string PluginName => IntegrationName + " " + IntegrationType + " " + IntegrationVersion;

        /// <summary>
        /// This is the logo on the top right of the host software when viewing device configuration for this plugin's devices
        /// </summary>
        public object CompanyLogo => Resources2.IRLogo_IconOnly;

        // ReSharper disable once UnusedParameter.Global
        public object GetProductLogo(DeviceInfo deviceInfo) => Resources2.IRLogo_IconOnly;

        /// <summary>
        /// The plugin runs on the application server, not on a controller.
        /// </summary>
        public ProcessorType GetTargetProcessorType() => ProcessorType.ApplicationServer;

        /// <summary>
        /// The host software calls this initialize method to pass references to the host interface,
        /// which will allow you to interact with Integriti by calling methods on this object.
        /// </summary>
        public void Initialize(IHostInterface hostInterface)
        {
            // This must be assigned first because the licence check below and every later logger
            // read the static HostInterface.
            HostInterface = hostInterface;

            // The version check runs before anything else is set up, so an unlicensed install
            // fails here, before the connection manager exists. The third argument is true here
            // but false in BeginPersistedConnection.
            Licensing.EnsureVersionLicensed(HostInterface, RequiredVersionLicense, true);

            
            new LoggingOracle(INTEGRATION_NAME).LogPluginInitialising(PluginName);
            // The connection manager is static and created only here. Unload and SendPTZCommand
            // dereference it, so they assume Initialize has already run.
            ConnectionManager = new IRVideoNVRConnectionManager();
        }

        /// <summary>
        /// The host software calls this Unload method just before the plugin is forcefully unloaded
        /// </summary>
        public void Unload()
        {
            new LoggingOracle(INTEGRATION_NAME).LogPluginShuttingDown(PluginName);

            // This disposes the single static manager. Any connection lookup after this point uses
            // a disposed instance.
            ConnectionManager.Dispose();
        }

        /// <summary>
        /// This property defines which version license your end user needs
        /// </summary>
        public int RequiredVersionLicense
        {
            get
            {
                // This is the version licence level checked at start-up and on each persisted
                // connection.
                return 23;
            }
        }

        //The feature licenses required in addition to the version license
        public List<int> RequiredFeatureLicenses
        {
            get
            {
                // This feature licence is required in addition to the version licence.
                return new List<int>()
                {
                    5,
                };
            }
        }

        /// <summary>
        /// This method returns a list of device types, which can be creatable in the Integriti configuration
        /// If this is not creatable, you must create this device by calling createDevice from another device that
        /// can be created by configuration, and retrieve the device
        /// </summary>
        public List<DeviceType> GetCreatableDeviceTypes()
        {
            // Both types can be created from configuration. Cameras can also appear as children of
            // a recorder.
            return new List<DeviceType>
            {
                DeviceType.Recorder, // This device has children
                DeviceType.Camera
            };
        }

        /// <summary>
        /// If a new device (only allowed to be 1 device) of this type is created, then this is the device type
        /// that is returned in the UI when showing new device types that can be created
        /// </summary>
        public DeviceType RetrieveNewDeviceType() => DeviceType.Recorder;

        /// <summary>
        /// This returns a list of device types for children that can be created on your device
        /// </summary>
        public List<DeviceType> GetPossibleChildTypes(DeviceType parentType)
        {
            switch (parentType)
            {
                case DeviceType.Recorder:
                    // Only recorders have children, and those children are always cameras.
                    return new List<DeviceType> { DeviceType.Camera }; //This returns a list of device types that can only be created on the parent device
                default:
                    return new List<DeviceType>();
            }
        }

        /// <summary>
        /// This defines if a device type can have a persisted connection.
        /// </summary>
        public bool CanHavePersistedConnection(DeviceType deviceType)
        {
            // Recorders and cameras report support for a persisted connection.
            switch (deviceType)
            {
                case DeviceType.Recorder:
                case DeviceType.Camera:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Devices cannot be refreshed on demand. Children are listed through RefreshChildDevices
        /// instead.
        /// </summary>
        public bool CanRefreshDevice(DeviceType deviceType) => false;

        public AudioCommand GetSupportedAudioCommands(DeviceType deviceType)
        {
            // The same audio command set is returned for every device type.
            return AudioCommand.AllowAccess | AudioCommand.StartListen | AudioCommand.StartTalk | AudioCommand.StopListen | AudioCommand.StopTalk;
        }

        public PlaybackCommand GetSupportedPlaybackCommands(DeviceType deviceType)
        {
            // The same playback command set is returned for every device type.
            return PlaybackCommand.AllowAccess | PlaybackCommand.Play | PlaybackCommand.FastForward | PlaybackCommand.FastRewind | PlaybackCommand.Pause |
                PlaybackCommand.GotoStart | PlaybackCommand.Reverse | PlaybackCommand.SlowForward | PlaybackCommand.SlowReverse | PlaybackCommand.Stop;
        }

        public ExportCommand GetSupportedExportCommands(DeviceType deviceType) => ExportCommand.None;

        public PtzCommand GetSupportedPtzCommands(DeviceType deviceType)
        {
            // All PTZ commands, including the sixteen auxiliary outputs, are advertised regardless
            // of device type.
            return PtzCommand.AllowAccess | PtzCommand.SetPreset | PtzCommand.GotoPreset | PtzCommand.ClearAutoPan |
                PtzCommand.SetAutoPan | PtzCommand.SetBrarozo | PtzCommand.SetLeftRight | PtzCommand.SetZoom | PtzCommand.SetFocus |
                PtzCommand.SetLeftRightContinuous | PtzCommand.SetZoomContinuous | PtzCommand.SetFocusContinuous |
                PtzCommand.Aux1 | PtzCommand.Aux2 | PtzCommand.Aux3 | PtzCommand.Aux4 | PtzCommand.Aux5 |
                PtzCommand.Aux6 | PtzCommand.Aux7 | PtzCommand.Aux8 | PtzCommand.Aux9 | PtzCommand.Aux10 |
                PtzCommand.Aux11 | PtzCommand.Aux12 | PtzCommand.Aux13 | PtzCommand.Aux14 | PtzCommand.Aux15 | PtzCommand.Aux16;
        }

        /// <summary>
        /// The host software calls this method to retrieve the attributes shown in the default editor
        /// </summary>
        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            if (context.DeviceType == DeviceType.Recorder)
            {
                // Recorder attributes are stored as an IRVideoRecorderData wrapper, but only its
                // Details are handed to the editor. Missing or empty stored attributes fall back
                // to a fresh default object.
                var attributes =
                    IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(context.Attributes) ??
                    new IRVideoRecorderData();
                return attributes.Details;
            }
            else if (context.DeviceType == DeviceType.Camera)
            {
                var attributes =
                    IntegrationSerializeHelper.DeserializeItem<CameraConnectionDetails>(context.Attributes) ??
                    new CameraConnectionDetails();

                // The stream combo box offers only the streams already in ConfiguredStreams. Each
                // stream is both the key and, through ToString, the label, so an empty list gives
                // an empty drop-down.
                IXLAVO.Integriti.DbObjects.ComboBoxEditorBaseAttribute.SetComboBoxAttributeItems(attributes, nameof(CameraConnectionDetails.VideoStreamId), attributes.ConfiguredStreams.ToDictionary(a => (object)a, a => a.ToString()));
                return attributes;
            }
            return null;
        }

        /// <summary>
        /// This method is called after your device has its attributes edited
        /// Since you have already defined them in RetrieveAttributesForDefaultEditor
        /// You can serialize them away easily
        /// </summary>
        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // The editor returns only the Details. Re-reading the stored wrapper and replacing
            // just Details keeps every other field of the saved recorder data intact.
            if (context.DeviceType == DeviceType.Recorder && attributes is RecorderConnectionDetails rcd)
            {
                var existingAttributes =
                    IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(context.Attributes) ??
                    new IRVideoRecorderData();
                existingAttributes.Details = rcd;
                return IntegrationSerializeHelper.SerializeItem(existingAttributes);
            }

            // Camera attributes are stored as the details object itself, with no wrapper, unlike
            // recorders.
            if (context.DeviceType == DeviceType.Camera && attributes is CameraConnectionDetails ccd)
            {
                return IntegrationSerializeHelper.SerializeItem(ccd);
            }

            // A null result is returned when the device type and the attribute object type do not
            // match, for example a recorder with camera details.
            return null;
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        public Type RetrieveEditorType(DeviceInfo context) => null;

        public string SerializePluginObject(object data)
        {
            // Only command objects are serialized. Any other data yields null.
            if (data is BaseCommand)
                return IntegrationSerializeHelper.SerializeItem(data as BaseCommand);
            return null;
        }

        /// <summary>
        /// This method is called by the host to determine what transitions are possible for event generation
        /// The default CCTV transitions are combined with the transitions generated from the recorder alarm types
        /// </summary>
        public List<Transitions> GetSupportedTransitions()
        {
            var transitions = TransitionHelpers.GetDefaultCCTVTransitions();
            // Every value of IRVideoNVRAlarmType becomes a recorder transition, so adding an enum
            // member adds an event here.
            transitions.AddRange(TransitionHelpers.GetTransitionsFromEventEnum(typeof(IRVideoNVRAlarmType), DeviceType.Recorder));

            // The default CCTV set and the set built from the alarm enum can overlap. Distinct
            // removes repeats, relying on the equality that Transitions defines.
            return transitions.Distinct().ToList();
        }

        // ReSharper disable once UnusedParameter.Global
        public List<Transitions> GetEnabledTransitions(DeviceInfo device) => null;

        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            switch (deviceInfo.DeviceType)
            {
                // Recorders get no viewer connection; only cameras get a video viewer. This must
                // stay consistent with RetrieveDeviceConnectionType below.
                case DeviceType.Recorder:
                    return null;
                case DeviceType.Camera:
                    return new IRVideoNVRVideoViewer(deviceInfo);
            }

            return null;
        }

        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            switch (deviceInfo.DeviceType)
            {
                // This mirrors CreateDeviceConnection, so the type reported always matches the
                // object created.
                case DeviceType.Recorder:
                    return null;
                case DeviceType.Camera:
                    return typeof(IRVideoNVRVideoViewer);
            }

            return null;
        }

        public List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo) =>
            IRVideoNVRRefreshChildDevices.RefreshChildDevices(parentInfo);

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Only recorders hold the persisted connection. Cameras reach their recorder through
            // it and return here without opening one.
            if (device.DeviceType != DeviceType.Recorder) return;

            // The licence is checked again on each connection start, with the final flag false,
            // unlike in Initialize.
            Licensing.EnsureVersionLicensed(HostInterface, RequiredVersionLicense, false);

            IRVideoNVRPersistedConnection.BeginPersistedConnection(device);
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            IRVideoNVRPersistedConnection.StopPersistedConnection(deviceId);
        }

        public ExportCCTVFootageResult Export(ExportCCTVFootageRequest request)
        {
            // Export needs the recorder's settings, so a camera without a parent device yields a
            // null result rather than an exception.
            var parentInfo = request.DeviceInfo?.ParentDevice;
            if (parentInfo == null) return null;

            var rDto = IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(request.DeviceInfo.ParentDevice.Attributes);

            // Log verbosity comes from the parent recorder's settings, not the camera's.
            var logger = new LoggingOracle(INTEGRATION_NAME, HostInterface, rDto.Details.LogVerbosity);
            
            return IRVideoNVRMediaExporter.Export(request, logger, rDto.Details);
        }

        /// <summary>
        /// Super ugly! Why are we tying PTZ to 'Camera, which is sometimes directly a camera object and sometimes 
        /// is childed under a recorder device
        /// </summary>
        public void SendPTZCommand(AdvancedCCTVPtzControlRequest request)
        {
            if (request.DeviceInfo == null)
                throw new Exception("Device is empty, thats not expected for a pTZ device");
            // The live connection is keyed by the parent recorder. A camera's PTZ commands
            // therefore travel over its recorder's persisted connection.
            // A camera created at top level has no parent recorder and so no connection to use.
            var parentInfo = request.DeviceInfo.ParentDevice;
            if (parentInfo == null) return;
            var conn = ConnectionManager.RetrieveConnection(request.DeviceInfo.ParentDevice);
            // As with export, the logger's verbosity is taken from the parent recorder's stored
            // data.
            var rDto = IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(request.DeviceInfo.ParentDevice.Attributes);
            IRVideoNVRPTZController.SendPTZCommand(new LoggingOracle(INTEGRATION_NAME, HostInterface, rDto.Details.LogVerbosity), request, conn);
        }

        /// <summary>
        /// The editor type is resolved from the same enum cast used by GetCommand and
        /// InvokeCommand.
        /// </summary>
        public Type RetrieveCommandEditorType(long commandId) => CommandHelper.GetCommandEditorType((IRVideoNVRCommandType)commandId);
        // ReSharper disable once UnusedParameter.Global
        public List<PluginCommand> GetCommands(DeviceInfo device) => CommandHelper.GeneratePluginCommands(typeof(IRVideoNVRCommandType), device.DeviceType);

        public object GetCommand(long commandId, string serializedCommandData)
        {
            // The host's long id is cast straight to the command enum. C# does not range-check the
            // cast, so an id with no matching member passes through as a bare number.
            var ct = (IRVideoNVRCommandType)commandId;
            return CommandHelper.GetCommandData(ct, IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            // The command data is deserialized as BaseCommand, matching SerializePluginObject,
            // which only ever writes BaseCommand instances.
            return IRVideoNVRCommandInvoker.InvokeCommand(deviceInfo, (IRVideoNVRCommandType)commandId, IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }
    }
}
