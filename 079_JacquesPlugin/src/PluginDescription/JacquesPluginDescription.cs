namespace JacquesPlugin.PluginDescription
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Reflection;

    using Bindings;
    using IXLAVO.Integration.Util;
    using IXLAVO.Integriti.Integration.Interface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using LogLevel = IXLAVO.Logging.LogLevel;

    #endregion

    /// <summary>
    /// This is the main entry point into the Integration and should contain functionality pertaining to registering your interface with Integriti and Perform interface specific work
    /// </summary>
    public class JacquesPluginDescription : IPluginDescription, ISpecifyTargetProcessorType, IUseDefaultConfigurationEditor, IPersistedConnection, ICommandProvider, IHasChildDevices, ICallCommandProvider, IWorkstationCallCommandProvider, IIntercomDoorCommandProvider, IHasIntercomQueue, IIntercomButtonSimulationCommandProvider, IIntercomVolumeControlCommandProvider, IAdvancedCallCommandProvider
    {
        /// <summary>
        /// Used to store the Host interface to interact between the interface and Integriti
        /// </summary>
        private static IHostInterface m_HostInterface;

        /// <summary>
        /// Set only through InitialiseQueueMonitoring; until the host calls it this stays null and
        /// RequestCurrentCallQueue would throw when it raises the queue event.
        /// </summary>
        private static IIntercomInterface m_intercomInterface;
        /// <summary>
        /// Passed to JacquesSDK.InitialiseSDK on every initialisation path, here and in the child
        /// device refresh, so all callers share one required version.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 20; //Try and keep to an even number

        public static IHostInterface HostInterface
        {
            get { return m_HostInterface; }

            private set { m_HostInterface = value; }
        }
        public static IIntercomInterface IntercomInterface
        {
            get { return m_intercomInterface; }

            private set { m_intercomInterface = value; }
        }

        /// <summary>
        /// This is used by Integriti to differentiate between other interface and should be unique
        /// </summary>
        public Guid PluginId
        {
            // Must stay constant across builds, as the host tells this interface apart from others
            // by this id; a new Guid would make it a different plug-in.
            get { return new Guid("{274260EB-B211-442A-B38A-28E81B158DDF}"); }
        }

        /// <summary>
        /// This is used by the SDK as an easy replacement of PluginName during SDK only development.  PluginName will be used in LIVE mode.
        /// </summary>
        public static string IntegrationName
        {
            get { return "Jacques Systems Double Interface"; }
        }

        /// <summary>
        /// This is the name that is shown inside the configuration tool discovery window.  Making this something that can explicitly identify the interface is most desirable
        /// </summary>
        public string PluginName
        {
            // The file version of this assembly is appended, so the discovery name changes with
            // every build while PluginId stays fixed.
            get { return IntegrationName + " V" + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion; }
        }

        public void Initialize(IHostInterface hostInterface)
        {
            //Keep a copy of the interface that allows us to interact with Integriti
            HostInterface = hostInterface;

            //Set this to false when releasing your interface to live
            const bool DEBUG_MODE = true;

            // The SDK is initialised here in debug mode; BeginPersistedConnection and
            // RefreshChildDevices initialise it again with debug mode off.
            JacquesSDK.InitialiseSDK(new LoggingOracle(IntegrationName, HostInterface), REQUIRED_VERSION_NUMBER, DEBUG_MODE);

            new LoggingOracle(IntegrationName, HostInterface).LogPluginInitialising(PluginName);
        }

        public void Unload()
        {
            new LoggingOracle(IntegrationName, HostInterface).LogPluginShuttingDown(PluginName);
            // Closes every handle held by JacquesSDKManager, not only those opened through this
            // instance.
            JacquesSDKManager.CloseAllHandles();
        }

        /// <summary>
        /// This is the device that is shown inside the interface discovery.  Not at all related to the actual devices capabilities as this is retrieved using other interfaces for that.
        /// </summary>
        /// <returns></returns>
        public DeviceType RetrieveNewDeviceType()
        {
            // Only the gateway is offered in discovery; intercom points come from
            // RefreshChildDevices beneath it.
            return DeviceType.IntercomGateway; //Video and audio intercom gateway
        }

        public Type RetrieveEditorType(DeviceInfo context)
        {
            // The is the editor that is shown inside the configuration tool for the device
            return null; //Returning null here and implementing the IUseDefaultConfigurationEditor interface allows us to autogenerate the editor
        }

        /// <summary>
        /// This is used by the configuration viewer to serialize an attributes object to store against a device. Used by both the default and extended configuration viewers.
        /// </summary>
        /// <param name="data">Data to be serialized</param>
        /// <returns>Serialized data</returns>
        public string SerializePluginObject(object data)
        {
            // Checked in turn, the first matching type wins; any type not listed here serializes
            // to null.
            if (data is JacquesIntercomSystemData)
            {
                return IntegrationSerializeHelper.SerializeItem(data as JacquesIntercomSystemData);
            }
            if (data is JacquesIntercomPointSettings)
            {
                return IntegrationSerializeHelper.SerializeItem(data as JacquesIntercomPointSettings);
            }
            if (data is JacquesIntercomPointData)
            {
                return IntegrationSerializeHelper.SerializeItem(data as JacquesIntercomPointData);
            }
            if (data is BaseCommand)
            {
                return IntegrationSerializeHelper.SerializeItem(data as BaseCommand);
            }
            return null;
        }

        /// <summary>
        /// When Integriti needs a connection to your interface then this is called.
        /// </summary>
        /// <param name="deviceInfo">Contextual information relating to device being requested</param>
        /// <returns>An instance of the device connection</returns>
        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            //Ensure that we have a valid recognised connection type before going any further
            if (deviceInfo.DeviceType != DeviceType.IntercomPoint)
            {
                // Only intercom points get a connection viewer; gateways and all other types get
                // none.
                return null;
            }
            return new JacquesDeviceViewer(deviceInfo);
        }

        /// <summary>
        /// If you want to provide an alternative control to the default to manage and view the state of a connection then override this method to provide it's type
        /// </summary>
        /// <param name="deviceInfo">Contextual information relating to device being requested</param>
        /// <returns>Type of editor to be used by the configuration tool or host workstation</returns>
        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            //Ensure that we have a valid recognised connection type before going any further
            if (deviceInfo.DeviceType == DeviceType.IntercomPoint)
            {
                return typeof(JacquesDeviceViewer);
            }
            return null;
        }

        /// <summary>
        /// This interface communicates to a server and should therefore only run on a server processor
        /// </summary>
        /// <returns></returns>
        public ProcessorType GetTargetProcessorType()
        {
            return ProcessorType.Server;
        }

        /// <summary>
        /// Returns the data object used to serialize editor for the default editor
        /// </summary>
        /// <param name="context">Contextual information relating to device being requested</param>
        /// <returns>Attributes object</returns>
        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            if (context.DeviceType == DeviceType.IntercomGateway)
            {
                // Empty or unreadable stored attributes fall back to a new default object, so the
                // default editor always has something to bind.
                return IntegrationSerializeHelper.DeserializeItem<JacquesIntercomSystemData>(context.Attributes) ?? new JacquesIntercomSystemData();
            }
            if (context.DeviceType == DeviceType.IntercomPoint)
            {
                return IntegrationSerializeHelper.DeserializeItem<JacquesIntercomPointSettings>(context.Attributes) ?? new JacquesIntercomPointSettings();
            }
            return null; //No attributes required
        }

        /// <summary>
        /// Used by the configuration tool to save configuration of a device.  Typically data object would be a specific object created for the interface to store additional information against a device.
        /// </summary>
        /// <param name="context">Contextual information relating to device being requested</param>
        /// <param name="attributes">Additional data specific to this interface</param>
        /// <returns>Serialized data</returns>
        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Both the device type and the attribute type must match; any other pairing returns
            // null and nothing is stored.
            if (context.DeviceType == DeviceType.IntercomGateway)
            {
                if (attributes is JacquesIntercomSystemData)
                {
                    return IntegrationSerializeHelper.SerializeItem(attributes as JacquesIntercomSystemData);
                }
            }
            if (context.DeviceType == DeviceType.IntercomPoint)
            {
                if (attributes is JacquesIntercomPointSettings)
                {
                    return IntegrationSerializeHelper.SerializeItem(attributes as JacquesIntercomPointSettings);
                }
            }

            return null; //No attributes required
        }

        /// <summary>
        /// Used by the default editor to supply a custom value editor for a field eg. FindItemEditor
        /// </summary>
        /// <param name="context">Contextual information relating to device being requested</param>
        /// <param name="fieldName">Name of the field for the editor</param>
        /// <returns></returns>
        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null; //No custom repository editors required
        }

        /// <summary>
        /// Called when Integriti is requesting a list of childdevices for anything deeper than an IC-ES1 processor. You will not be called to update an already known device and for server processors after the parent list has been updated
        /// </summary>
        /// <param name="parentInfo">Contextual information relating to parent processor being requested</param>
        /// <returns>List of all child devices</returns>
        public List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            // The work, including the temporary login and connection cleanup, is done in
            // JacquesRefreshChildDevices.
            return JacquesRefreshChildDevices.RefreshChildDevices(parentInfo);
        }

        public void InitialiseQueueMonitoring(IIntercomInterface intercomInterface)
        {
            IntercomInterface = intercomInterface;
        }

        public void RequestCurrentCallQueue(DeviceInfo device)
        {
            //Get connection information from the conection data
            if (!JacquesPersistedConnection.s_activePersistedConnections.TryGetValue(device.DeviceId, out JacquesPersistedConnection.JacquesConnectionDetails connectionInfo))
            {
                // No active persisted connection is registered under this device id, so no queue
                // event is raised, and the miss is logged with the default logger.
                JacquesSDK.LogMessage(new LoggingOracle(IntegrationName, HostInterface), LogLevel.Error, "Failed to find gateway connection for point " + device.Id);
                return;
            }
            JacquesSDK.LogMessage(connectionInfo.LoggingOracle, LogLevel.Detail, "Requesting queue for point " + device.Id);

            // Raises the queue event with every call held for this connection.
            IntercomInterface.NotifyQueueUpdate(device.DeviceId, connectionInfo.CurrentCallQueue.Values);
        }

        /// <summary>
        /// Begins establishing a connection to the data source described by DataSourceInfo.
        /// </summary>
        /// <param name="device">Basic device description.</param>
        public void BeginPersistedConnection(DeviceInfo device)
        {
            //Watch out for thread safety - PersistedConnection will be launched on a single thread per device

            if (device.DeviceType != DeviceType.IntercomGateway)
            {
                // Only the gateway gets a persisted connection; points reach the gateway through
                // their parent.
                return;  //this interface does not need a persisted connection per intercom point, and this is only for access by the intercom device above the intercom point
            }
            
            // Debug mode is off here, unlike the call in Initialize.
            JacquesSDK.InitialiseSDK(new LoggingOracle(IntegrationName, HostInterface), REQUIRED_VERSION_NUMBER, false); //false = not in debug mode.  used for raw data viewer
            new LoggingOracle(IntegrationName, HostInterface).LogPersistedConnectionStarting(device);

            // The gateway's persisted-connection licence is checked before the connection starts.
            Licensing.EnsurePersistedConnectionAllowed(HostInterface, device);
            JacquesPersistedConnection.BeginPersistedConnection(device);
        }

        /// <summary>
        /// Called after the parents persisted connection has stopped.  Clean up remaining connections here
        /// </summary>
        /// <param name="deviceId"></param>
        public void StopPersistedConnection(Guid deviceId)
        {
            // Cleans up the connection kept under this device id once the parent's persisted
            // connection has stopped.
            JacquesPersistedConnection.StopPersistedConnection(deviceId);
        }

        /// <summary>
        /// Used to retrieve a command editor based on a command id
        /// </summary>
        /// <param name="commandId">Command id</param>
        /// <returns></returns>
        public Type RetrieveCommandEditorType(long commandId)
        {
            // The host passes a long; it is narrowed to int before the enum cast, so an id outside
            // the int range wraps instead of failing.
            return ((JacquesCommandType)(int)commandId).GetCommandEditorType();
        }

        /// <summary>
        /// Provides list of commands for further integration with rules
        /// </summary>
        /// <param name="device">Device to retrieve commands from</param>
        /// <returns></returns>
        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            // Use any command enum type and device type to automate the generation of the interface plugin command list.  Strings in enum can be overwritten via optional attribute PluginCommandName("Command Name Here")
            return CommandHelper.GeneratePluginCommands(typeof(JacquesCommandType), device.DeviceType);
        }

        /// <summary>
        /// Converts a command from Integriti into an Object this interface will be able to use to perform commands on the device
        /// </summary>
        /// <param name="commandId">Id of the command</param>
        /// <param name="serializedCommandData">Serialized data associated with the command</param>
        /// <returns></returns>
        public object GetCommand(long commandId, string serializedCommandData)
        {
            // Command data is always deserialized as BaseCommand; the type is then chosen from the
            // command id.
            return ((JacquesCommandType)(int)commandId).GetCommandData(IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        /// <summary>
        /// Called when Integriti is requesting a command to be completed on device
        /// </summary>
        /// <param name="deviceInfo">Device to preform the actions on</param>
        /// <param name="commandId">Command id of the command to preform</param>
        /// <param name="serializedCommandData">Command to be serialized</param>
        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            return JacquesCommandInvoker.InvokeCommand(deviceInfo, (JacquesCommandType)(int)commandId, IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        /// <summary>
        /// Initiate a call on a device.  Device can be either gateway or point.  Calling a point will ring the gateway, and answering the call on the gateway will switch to call the new point.
        /// </summary>
        /// <param name="device">Intercom gateway or point description.  parent must be gateway</param>
        /// <returns></returns>
        public bool InitialiseCall(DeviceInfo device)
        {
            // With no workstation named, the call is raised with only the direction set.
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.CreateCall, new JacquesCreateCallCommandData() { CallDirection = CallDirection.DestinationToIntercom });
        }

        /// <summary>
        /// Answer an incoming call originating from an intercom point.
        /// </summary>
        /// <param name="device">Intercom gateway or point description.  parent must be gateway</param>
        /// <param name="callId">The unique ID provided by the driver, as provided in the "Current Call Queue" event</param>
        /// <returns></returns>
        public bool AnswerCall(DeviceInfo device, object callId)
        {
            // A callId that is not a string becomes null through the as cast.
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.AnswerCall, new JacquesControlCallCommandData() { CallId = callId as string });
        }

        /// <summary>
        /// End an active call on a device.
        /// </summary>
        /// <param name="device">Intercom gateway or point description.  parent must be gateway</param>
        /// <param name="callId">The unique ID provided by the driver, as provided in the "Current Call Queue" event, which identifies which call should be ended</param>
        /// <returns></returns>
        public bool EndCall(DeviceInfo device, object callId)
        {
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.EndCall, new JacquesControlCallCommandData() { CallId = callId as string });
        }

        /// <summary>
        /// Initiate a call on a device to the workstation of the given host.  Device can be either gateway or point.
        /// </summary>
        /// <param name="device">Intercom gateway or point description.  parent must be gateway</param>
        /// <param name="workstationHostName">Host name of the workstation taking the call</param>
        /// <returns></returns>
        public bool InitialiseCallFromWorkstation(DeviceInfo device, string workstationHostName)
        {
            // The workstation name is resolved against the gateway's settings; for a point, the
            // settings come from its parent, which must be the gateway.
            JacquesIntercomSystemData systemData = IntegrationSerializeHelper.DeserializeItem<JacquesIntercomSystemData>((device.DeviceType == DeviceType.IntercomGateway ? device : device.Parent).Attributes);
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.CreateCall, new JacquesCreateCallCommandData() { Destination = JacquesCommandInvoker.GetAssociatedIntercomIdFromWorkstation(workstationHostName, systemData), CallDirection = CallDirection.DestinationToIntercom });
        }

        /// <summary>
        /// Open a door attached to a physical device.
        /// </summary>
        /// <param name="device">Intercom device</param>
        /// <returns></returns>
        public bool UnlockAssociatedDoor(DeviceInfo device)
        {
            // Value is false when unlocking and true when locking, the reverse of the command
            // name; both methods must stay in step with how ControlDoor reads it.
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.ControlDoor, new JacquesBooleanCommandData() { Enabled = false });
        }

        /// <summary>
        /// Lock a door which is currently unlocked.
        /// </summary>
        /// <param name="device">Intercom device of which to lock primary access point</param>
        /// <returns></returns>
        public bool LockAssociatedDoor(DeviceInfo device)
        {
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.ControlDoor, new JacquesBooleanCommandData() { Enabled = true });
        }

        /// <summary>
        /// Hold an active call on a device.
        /// </summary>
        /// <param name="device">Intercom gateway or point description.  parent must be gateway</param>
        /// <param name="callId">The unique ID provided by the driver, as provided in the "Current Call Queue" event, which identifies which call should be held</param>
        /// <returns></returns>
        public bool HoldCall(DeviceInfo device, object callId)
        {
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.HoldCall, new JacquesControlCallCommandData() { CallId = callId as string });
        }

        /// <summary>
        /// Forward a call to another user.
        /// </summary>
        /// <param name="device">Intercom gateway or point description.  parent must be gateway</param>
        /// <param name="callId">The unique ID provided by the driver, as provided in the "Current Call Queue" event, which identifies which call should be held</param>
        /// <param name="forwardTo">The username of the other user</param>
        /// <returns></returns>
        public bool ForwardCall(DeviceInfo device, String forwardTo, object callId)
        {
            // Sent with the HoldCall command id, carrying JacquesForwardCallCommandData.
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.HoldCall, new JacquesForwardCallCommandData() { ForwardToTag = forwardTo, CallId = callId as string });
        }

        /// <summary>
        /// Monitor an intercom point using the workstation.
        /// </summary>
        /// <param name="device">Intercom point of which to attempt to monitor</param>
        /// <returns></returns>
        public bool MonitorIntercomPoint(DeviceInfo device)
        {
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.MonitorIntercom, new JacquesCreateCallCommandData() { CallDirection = CallDirection.DestinationToIntercom });
        }

        /// <summary>
        /// Maps percentage to VoIP volume
        /// </summary>
        /// <param name="device"></param>
        /// <param name="percent"></param>
        /// <returns></returns>
        public bool SetIntercomPointVolume(DeviceInfo device, int percent)
        {
            // Maps 0..100 percent to -128..127 with integer division, e.g. 0 gives -128, 50 gives
            // -1 (12750/100 = 127, minus 128), and 100 gives 127. Values outside 0..100 are not
            // clamped.
            int newVolume = 255 * percent / 100 - 128;
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.SetCallVolume, new JacquesVolumeCommandData() { Volume = newVolume });
        }

        /// <summary>
        /// Simulate a PTT button press which will be associated with a physical device.  This should be represented by the virtual button icon on any devices associated with the interface.
        /// </summary>
        /// <param name="device">Device which has the physical PTT button mapped to it</param>
        /// <param name="state">True if button is being pressed, false if button is being released</param>
        /// <returns></returns>
        public bool SimulatePTTButtonPress(DeviceInfo device, bool state)
        {
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.SimulatePTT, new JacquesBooleanCommandData() { Enabled = state });
        }

        /// <summary>
        /// Simulate a press of one of the intercom's button functions.
        /// </summary>
        /// <param name="device">Device which has the button</param>
        /// <param name="button">The button function (ButtonType)</param>
        /// <returns></returns>
        public bool SimulateButton(DeviceInfo device, int button)
        {
            // Sent as a press (1), as SimulatePTTButtonPress sends a pressed button.
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.ActivateButtonFunction, new JacquesActivateButtonFunctionCommandData() { Button = (ButtonType)button, Value = 1 });
        }

        /// <summary>
        /// Start a call from the originating intercom to this one.
        /// </summary>
        /// <param name="device">Intercom point being called</param>
        /// <param name="originatorId">Tag of the intercom making the call</param>
        /// <returns></returns>
        public bool StartCallBetweenIntercoms(DeviceInfo device, string originatorId)
        {
            return JacquesCommandInvoker.InvokeCommand(device, JacquesCommandType.CreateCall, new JacquesCreateCallCommandData() { Destination = originatorId, CallDirection = CallDirection.DestinationToIntercom });
        }

        /// <summary>
        /// Move a call to another intercom: the call is forwarded there.
        /// </summary>
        /// <param name="device">Intercom point holding the call</param>
        /// <param name="newOriginatorIntercomDeviceId">The intercom the call moves to</param>
        /// <param name="originatorId">The call, as provided in the "Current Call Queue" event</param>
        /// <returns></returns>
        public bool TransferCallToAnotherIntercom(DeviceInfo device, Guid newOriginatorIntercomDeviceId, string originatorId)
        {
            return ForwardCall(device, newOriginatorIntercomDeviceId.ToString(), originatorId);
        }

        /// <summary>
        /// The intercom system has no voice file to play.
        /// </summary>
        public bool PlayVoiceFileOnIntercom(DeviceInfo device)
        {
            return false;
        }
    }
}
