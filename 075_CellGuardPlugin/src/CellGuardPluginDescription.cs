using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using IXLAVO.Integration.Util;
using IXLAVO.Integration.Util.EditControls;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;


namespace CellGuardPlugin
{
    /// <summary>
    /// Entry point the host loads through CellGuardPluginHost; it supplies config editing, child
    /// device refresh, commands, call handling and the persisted connection for the CellGuard
    /// device type.
    /// </summary>
    public class CellGuardPluginDescription : ICommandProvider, IUseDefaultConfigurationEditor, IHasChildDevices, IWorkstationCallCommandProvider, ISpecifyTargetProcessorType, IPersistedConnection, ICallCommandProvider, IPluginDescription
    {
        /// <summary>
        /// Set in Initialize and read statically by CellGuardRefreshChildDevices, so it is null
        /// until the host has called Initialize.
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }

        /// <summary>
        /// Passed to every licensing check in this plugin; Initialize passes true where the later
        /// checks pass false.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 18;
        public const string LICENSE_NAME = "CellGuard Intercom Integration";
        /// <summary>
        /// Feature number the persisted connection is licensed against in BeginPersistedConnection.
        /// </summary>
        public const int FEATURE_NUMBER = 51;

        #region Plugin Interface Methods

        /// <summary>
        /// The GUID for CellGuardPluginDescription
        /// </summary>
        public Guid PluginId => new Guid("ca042afb-7c6b-4685-8b61-6e9b4b23b0d6");

        /// <summary>
        /// Provides the name used to identify the Integration.
        /// This is used to name the server to which the client connects in user-facing applications.
        /// </summary>
        /// <example>"Integriti", "CEM AxTraxNG" or "Genetec Synergis"</example>
        public static string IntegrationName => "CellGuard";

        /// <summary>
        /// The name of this plugin (not used for business logic
        /// or communication between servers, entities, etc, it is
        /// used to easily identify the plugin being loaded). Using
        /// the assembly information to make implementing easier. 
        /// </summary>
        public string PluginName
        {
            get
            {
                // Despite the " v." label, this appends the assembly file path, not a version
                // number.
                return IntegrationName + @" v." +
                       Assembly.GetExecutingAssembly().Location;
            }
        }

        /// <summary>
        /// Initialises the plugin with the host interface.
        /// </summary>
        /// <param name="hostInterface">Interface used to interact with Integriti</param>
        /// <remarks>Initialize Server/Client Connections for CellGuard</remarks>
        public void Initialize(IHostInterface hostInterface)
        {
            // Must be assigned before the licensing check and before any static user such as
            // RefreshChildDevices reads it.
            HostInterface = hostInterface;

            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);

            new LoggingOracle(IntegrationName, HostInterface).LogPluginInitialising(PluginName);
        }

        /// <summary>
        /// Called when the integration plugin is being unloaded 
        /// </summary>
        public void Unload()
        {
            new LoggingOracle(IntegrationName, HostInterface).LogPluginShuttingDown(PluginName);
        }

        #endregion

        #region ICommandProvider

        /// <summary>
        /// Returns CellGuard DeviceType
        /// </summary>
        public DeviceType RetrieveNewDeviceType()
        {
            return CellGuardDeviceTypes.CellGuardDevice;
        }

        /// <summary>
        /// Retrieves the Config Editor Type for the integration/server
        /// </summary>
        /// <param name="context"></param>
        /// <returns>Returns the associated edit interface for CellGuard</returns>
        public Type RetrieveEditorType(DeviceInfo context)
        {
            // The intercom system editor control is withdrawn in favour of the default editor
            // (IUseDefaultConfigurationEditor), which shows IntercomConnectionDetails.
            return null;
        }

        public string SerializePluginObject(object data)
        {
            // Command data and element details are the only types serialised here; any other
            // object yields null.
            if(data is BaseCommand)
            {
                return IntegrationSerializeHelper.SerializeItem(data as BaseCommand);
            }
            else if(data is CellGuardElementDetails)
            {
                return IntegrationSerializeHelper.SerializeItem(data as CellGuardElementDetails);
            }

            return null;
        }

        /// <summary>
        /// No per-device connection object is supplied; the live link comes from the persisted
        /// connection members.
        /// </summary>
        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            return null;
        }

        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            return null;
        }

        /// <summary>
        /// CellGuard's Target Processor is the Server (default)
        /// </summary>
        public ProcessorType GetTargetProcessorType()
        {
            return ProcessorType.Server;
        }

        /// <summary>
        /// Returns a default IntercomConnectionDetails when the stored attributes deserialise to
        /// null, so a newly created device opens with port 22222 and all message types selected.
        /// </summary>
        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            if (context.Type != CellGuardDeviceTypes.CellGuardDevice)
            {
                return null;
            }
            return IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(context.Attributes)
                   ?? new IntercomConnectionDetails();
        }

        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            if (context.Type != CellGuardDeviceTypes.CellGuardDevice)
            {
                return null;
            }

            // A null or foreign attributes object gives null rather than an exception.
            if (attributes is IntercomConnectionDetails)
            {
                return IntegrationSerializeHelper.SerializeItem(attributes as IntercomConnectionDetails);
            }
            return null;
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        #endregion ICommandProvider

        #region IHasChildDevices Interface Implementation

        public List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            return CellGuardRefreshChildDevices.RefreshChildDevices(parentInfo);
        }

        #endregion IHasChildDevices Interface Implementation

        #region Give Integration Client Connection

        /// <summary>
        /// Starts persisted connection to CellGuard server
        /// </summary>
        /// <param name="device"></param>
        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Child intercom devices share the parent's connection, so only the top level device
            // may open one.
            if (device.Type != CellGuardDeviceTypes.CellGuardDevice)
                return;

            // Licensing is checked before the connection is made, so an unlicensed system never
            // reaches the device.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);
            Licensing.EnsureFeatureLicenseAvailable(HostInterface, device, FEATURE_NUMBER, LICENSE_NAME);
            CellGuardPersistedConnection.BeginPersistedConnection(device);
        }

        /// <summary>
        /// Stops a persisted connection to a CellGuard server
        /// </summary>
        public void StopPersistedConnection(Guid deviceId)
        {
            CellGuardPersistedConnection.StopPersistedConnection(deviceId);
        }

        #endregion

        #region ICommandProvider for CellGuard commands

        public Type RetrieveCommandEditorType(long commandId)
        {
            // The command id is cast straight to the enum with no range check, so the ids the host
            // sends must match CellGuardCommandType values.
            return ((CellGuardCommandType)commandId).GetCommandEditorType();
        }

        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            return CommandHelper.GeneratePluginCommands(typeof(CellGuardCommandType), device.Type);
        }

        public object GetCommand(long commandId, string serializedCommandData)
        {
            // Serialised data comes back as BaseCommand; the XmlInclude list on BaseCommand lets
            // the derived command types round-trip.
            return ((CellGuardCommandType) commandId).GetCommandData(
                IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            var commandDataInstance =
                IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData);

            return CellGuardCommandInvoker.InvokeCommand(deviceInfo, (CellGuardCommandType)commandId, commandDataInstance);
        }

        #endregion ICommandProvider for CellGuard commands

        #region ICallCommandProvider

        /// <summary>
        /// Initiates a call from Integriti to the configured Intercom points in CellGuard
        /// </summary>
        public bool InitialiseCall(DeviceInfo device)
        {
            // Uses default call data, so Destination is the machine name of the process running
            // this code and Covert is false.
            return CellGuardCommandInvoker.InvokeCommand(device, CellGuardCommandType.CallIntercom, new CellGuardCallIntercomCommandData());
        }

        /// <summary>
        /// Answers an incoming device call.
        /// </summary>
        /// <param name="device">The DeviceInfo of the CellGuard Intercom device to answer.</param>
        /// <param name="callId">The Guid of the in progress call.</param>
        public bool AnswerCall(DeviceInfo device, object callId)
        {
            // The callId is not forwarded; the device alone identifies which call to answer, and
            // the command receives null data.
            return CellGuardCommandInvoker.InvokeCommand(device, CellGuardCommandType.AnswerCall, null);
        }

        /// <summary>
        /// Ends an in progress call associated with a CellGuard device.
        /// </summary>
        /// <param name="device">The DeviceInfo of the CellGuard Intercom device to end the call for.</param>
        /// <param name="callId">The Guid of the in progress call.</param>
        public bool EndCall(DeviceInfo device, object callId)
        {
            // As with AnswerCall, callId is ignored and no command data is passed.
            return CellGuardCommandInvoker.InvokeCommand(device, CellGuardCommandType.EndCall, null);
        }

        public bool InitialiseCallFromWorkstation(DeviceInfo device, string workstationHostName)
        {
            // Same command as InitialiseCall, but the destination is the operator's workstation
            // host name, which can be matched against WorkstationToIntercomMapping.
            return CellGuardCommandInvoker.InvokeCommand(device, CellGuardCommandType.CallIntercom,
                    new CellGuardCallIntercomCommandData()
                    {
                        Destination = workstationHostName
                    });
        }

        #endregion ICallCommandProvider
    }
}
