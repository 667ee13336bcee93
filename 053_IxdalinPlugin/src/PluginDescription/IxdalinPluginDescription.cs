/*
 * Describes the Ixdalin integration to the host: identity, licensing, device types, configuration
 * editing, serialization, persisted recorder connections, transitions, footage export, PTZ and
 * commands. Initialize stores the host interface in a static field that later calls read for
 * licensing and logging, so it has to run before them; Unload logs and then shuts down the video
 * SDK. Direct devices carry recorder data and are handled through the persisted connection, while
 * Child devices carry camera attributes and get a video viewer connection. Most members
 * deserialize attributes from a DeviceInfo and pass the work to other Ixdalin classes.
 */
using IXLAVO.Integriti.Integration.Interface;
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.IO;
using System.Security.Policy;
using IXLAVO.Integration.Util;
using System.Web.ModelBinding;
using System.Linq;
using Ixdalin.VideoSDK.Live;
using System.Reflection;

namespace IxdalinPlugin.PluginDescription
{
    public class IxdalinPluginDescription : IPluginDescription, ISpecifyLicenseRequirements, ISpecifyTargetProcessorType,
        IUseDefaultConfigurationEditor, IHasChildDevices, IPersistedConnection, ISpecifySupportedTransitions, IExportCCTVFootage
        , IAdvancedCCTVPtzControl, ICommandProvider, IRefreshDevice
    {

        #region Data

        /// <summary>
        /// Static, so one host interface is shared by all instances and by static callers through
        /// HostInterface; it stays null until Initialize runs.
        /// </summary>
        private static IHostInterface mIHostInterface;

        /// <summary>
        /// Used by the license check in Initialize, the check in BeginPersistedConnection and
        /// RequiredVersionLicense.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 25;

        #endregion Data

        #region Constructor

        public IxdalinPluginDescription()
        {
        }

        #endregion Constructor

        #region IPlugininfo Implementation

        public static IHostInterface HostInterface { get => mIHostInterface; private set => mIHostInterface = value; }

        public Guid PluginId => new Guid("13AB7DD0-65C0-400A-84F9-580C413A51AA");

        public static string IntegrationName => "Ixdalin";

        /// <summary>
        /// Built from the executing assembly's file name. For an assembly loaded from a path ending
        /// in IxdalinPlugin.dll, the name is Ixdalin.IxdalinPlugin.dll.
        /// </summary>
        public string PluginName => IntegrationName + "." + System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location);

        public void Initialize(IHostInterface hostInterface)
        {
            HostInterface = hostInterface;
            // The host is stored first because the license check and the logger below are both
            // given HostInterface; the device cache is reset only after both have run.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);
            // The initialising line here pairs with the shutting down line in Unload.
            new LoggingOracle(IntegrationName, HostInterface).LogPluginInitialising(PluginName);
            IxdalinSDKManager.ResetDeviceCache();
        }

        public void Unload()
        {
            new LoggingOracle(IntegrationName, HostInterface).LogPluginShuttingDown(PluginName);
            // The video SDK is shut down last, after the shutting down line.
            IxdalinSDKManager.ShutdownVideoSdk();
        }

        #endregion IPluginInfo Implementation

        #region IPluginDescription Implementation

        public DeviceType RetrieveNewDeviceType()
        {
            // New devices are created as Direct, the type that carries IxdalinRecorderData
            // elsewhere in this class.
            return DeviceType.Direct;
        }

        public Type RetrieveEditorType(DeviceInfo context)
        {
            return null;
        }

        public string SerializePluginObject(object data)
        {
            // Checks the known types in order and serializes the first match. Any other type, or
            // null, returns null.
            if(data is RecorderConnectionDetails)
            {
                return IntegrationSerializeHelper.SerializeItem(data as RecorderConnectionDetails);
            }

            if(data is BaseCommand)
            {
                return IntegrationSerializeHelper.SerializeItem(data as BaseCommand);
            }

            if(data is IxdalinInstanceId)
            {
                return IntegrationSerializeHelper.SerializeItem(data as IxdalinInstanceId);
            }

            if(data is IxdalinCameraAttributes)
            {
                return IntegrationSerializeHelper.SerializeItem(data as IxdalinCameraAttributes);
            }

            return null;
        }

        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            // Only Child devices get a connection object here. Direct devices get null, and
            // BeginPersistedConnection is the member that acts on them.
            if(deviceInfo.RetrieveDeviceType() == DeviceType.Child)
            {
                return new IxdalinVideoViewer(deviceInfo);
            }

            return null;
        }

        /// <summary>
        /// Must stay in step with CreateDeviceConnection: it names the type that method builds, for
        /// the same device type.
        /// </summary>
        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            if(deviceInfo.RetrieveDeviceType() == DeviceType.Child)
            {
                return typeof(IxdalinVideoViewer);
            }

            return null;
        }


        #endregion IPluginDescription Implementation

        #region ISpecifyLicenseRequirements Implementation

        public int RequiredVersionLicense => REQUIRED_VERSION_NUMBER;

        public List<int> RequiredFeatureLicenses => new List<int> { 5 }; //CCTV option needed

        #endregion ISpecifyLicenseRequirements Implementation

        #region ISpecifyTargetProcessorType Implementation

        public ProcessorType GetTargetProcessorType()
        {
            return IXLAVO.Integriti.Integration.Interface.ProcessorType.Remote;
        }

        #endregion ISpecifyTargetProcessorType Implementation

        #region IUseDefaultConfigurationEditor Implementation

        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // For a Direct device, the stored recorder data is deserialized, or a default is used
            // when that yields null, and its configuration attributes are what the editor
            // receives.
            if(context.RetrieveDeviceType() == DeviceType.Direct)
            {
                var connectionData = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(context.Attributes) ?? new IxdalinRecorderData();
                // Adds a _IGNORE_SERIALIZED_FIELDS setting whose dictionary maps each name from
                // RetrieveSerializedConfigurationAttributes to itself.
                connectionData.DeviceConfigurationAttributes.AddSetting("_IGNORE_SERIALIZED_FIELDS", connectionData.RetrieveSerializedConfigurationAttributes().
                    ToDictionary(attributeName => attributeName as object, attributeName => attributeName));
                return connectionData.DeviceConfigurationAttributes;
            }

            if(context.RetrieveDeviceType() == DeviceType.Child)
            {
                return IntegrationSerializeHelper.DeserializeItem<IxdalinCameraAttributes>(context.Attributes) ?? new IxdalinCameraAttributes();
            }

            return null;
        }



        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {

            // Both the device type and the attribute type must match. A Direct device with camera
            // attributes, or the reverse, falls through to null.
            if(context.RetrieveDeviceType() == DeviceType.Direct && attributes is RecorderConnectionDetails)
            {
                // Starts from the stored recorder data rather than a new object, so the edited
                // details are applied onto what was saved before being serialized again.
                var connectionData = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(context.Attributes) ?? new IxdalinRecorderData();
                connectionData.SaveChangesToRecorderAttributes(attributes as RecorderConnectionDetails);
                return IntegrationSerializeHelper.SerializeItem(connectionData);
            }

            if(context.RetrieveDeviceType() == DeviceType.Child && attributes is IxdalinCameraAttributes)
            {
                return IntegrationSerializeHelper.SerializeItem(attributes as IxdalinCameraAttributes);
            }
            
            return null;
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        #endregion IUseDefaultConfigurationEditor Implementation


        #region IHasChildDevices Implementation

        public List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            return IxdalinRefreshChildDevices.RefreshChildDevices(parentInfo);
        }

        public void RefreshDevice(DeviceInfo deviceInfo)
        {
            IxdalinRefreshDevice.RefreshDevice(deviceInfo);
        }

        #endregion IHasChildDevices Implementation

        #region IPersistedConnection Implementation

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Only Direct devices hold a persisted connection; other device types return before
            // any license check.
            if (device.RetrieveDeviceType() != DeviceType.Direct)
                return;

            // The license is checked again each time a connection begins, here with false where
            // Initialize passes true.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);

            IxdalinPersistedConnection.BeginPersistedConnection(device);
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            // No device-type check is made here; the id is passed straight on.
            IxdalinPersistedConnection.StopPersistedConnection(deviceId);
        }


        #endregion IPersistedConnection Implementation

        #region ISpecifySupportedTransitions Implementation
        public List<Transitions> GetSupportedTransitions()
        {
            // Distinct drops repeated entries, so each transition is reported once.
            return IxdalinSDKData.SDKTransitions.Distinct().ToList();
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            // not defined
            return null;
        }
        #endregion

        #region IExportCCTVFootage Implementation
        /// <summary>
        /// Export CCTV footage
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ExportCCTVFootageResult Export(ExportCCTVFootageRequest request)
        {
            // A new exporter is created for each request.
            return new IxdalinFootageExporter().ExportVideo(request);
        }
        #endregion

        #region IAdvancedCCTVPtzControl Implementation


        public void SendPTZCommand(AdvancedCCTVPtzControlRequest request)
        {
            // A request without DeviceInfo throws before any connection is attempted.
            if (request.DeviceInfo == null)
                throw new Exception("PTZ Request is NULL");

            // Recorder settings come from the camera's parent device, so the camera needs a
            // parent. Its LogVerbosity sets the logger's level for this request.
            var bschRecorderData = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(request.DeviceInfo.Parent.Attributes);
            var loggingOracle = new LoggingOracle(IntegrationName, HostInterface, bschRecorderData.DeviceConfigurationAttributes.LogVerbosity);
            // The camera's video input is reached through the VideoSDK as the viewer reaches it,
            // and its camera controller moves it.
            var cameraAttributes = IntegrationSerializeHelper.DeserializeItem<IxdalinCameraAttributes>(request.DeviceInfo.Attributes) ?? new IxdalinCameraAttributes { LogicalNumber = 1 };
            // A fresh DeviceConnectorClass is made for each PTZ request. When the camera has no
            // stored attributes, logical number 1 is used both to connect and to pick the
            // controller.
            var deviceProxy = IxdalinVideoViewer.ConnectDevice(request.DeviceInfo, cameraAttributes, bschRecorderData.DeviceConfigurationAttributes, new Ixdalin.VideoSDK.Device.DeviceConnectorClass(), loggingOracle);
            // Only Connected or Settled count as usable. A null proxy makes both null-conditional
            // comparisons true, so it throws the same not-connected exception.
            if (deviceProxy?.ConnectionState != Ixdalin.VideoSDK.Device.ConnectResultEnum.Connected && deviceProxy?.ConnectionState != Ixdalin.VideoSDK.Device.ConnectResultEnum.Settled)
                throw new Exception($"Camera {request.DeviceInfo.Name} is not connected");
            // The controller is looked up by the same logical number used to connect.
            IxdalinPTZController.SendPTZCommand(loggingOracle, request, deviceProxy.GetCameraController(cameraAttributes.LogicalNumber));
        }

        #endregion

        #region ICommandProvider Implementation

        public Type RetrieveCommandEditorType(long commandId)
        {
            // Command ids are cast straight to IxdalinCommandType and are expected to match its
            // values.
            return ((IxdalinCommandType)commandId).GetCommandEditorType();
        }

        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            // The command list is generated from the IxdalinCommandType enum together with the
            // device's type.
            return CommandHelper.GeneratePluginCommands(typeof(IxdalinCommandType), device.RetrieveDeviceType());
        }

        public object GetCommand(long commandId, string serializedCommandData)
        {
            // commandId is narrowed to int and then cast to IxdalinCommandType, so an id of 3
            // becomes enum value 3. The stored data is deserialized as BaseCommand before the enum
            // value builds the command data from it.
            return ((IxdalinCommandType)(int)commandId).GetCommandData(IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            // Returns what IxdalinCommandInvoker reports, after the same id cast and BaseCommand
            // deserialization as GetCommand.
            return IxdalinCommandInvoker.InvokeCommand(deviceInfo, (IxdalinCommandType)(int)commandId, IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }



        #endregion
    };
}
