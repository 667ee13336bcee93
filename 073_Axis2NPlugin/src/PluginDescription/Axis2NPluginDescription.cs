using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Pages;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace Axis2NPlugin.PluginDescription
{
    // Find InterfaceTypes these are most of the areas you would implement.
    public class Axis2NPluginDescription : IPluginDescription, ISpecifyTargetProcessorType, IUseDefaultConfigurationEditor, IHasChildDevices, IPersistedConnection, ICommandProvider, ICallCommandProvider, IWorkstationCallCommandProvider, IHasIntercomQueue, ISpecifySupportedTransitions
    {
        /// <summary>
        /// Version the plugin checks itself against on load, on each persisted connection start and
        /// on each child refresh.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 21;
        /// <summary>
        /// Set in Initialize and shared statically, so it holds the host of the most recent
        /// Initialize call.
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }
        public static IIntercomInterface IntercomInterface { get; private set; }

        public Guid PluginId => new Guid("26F959C6-A9C1-4E57-8841-D8761721C1C4");
        public static string IntegrationName => "24-12-2024 - Axis2N";
        public string PluginName => "Axis2N " + FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;

        public void Initialize(IHostInterface hostInterface)
        {
            HostInterface = hostInterface;
            // The version check runs before the plug-in logs its start here, passing true,
            // while later checks pass false.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);
            new LoggingOracle(IntegrationName, HostInterface).LogPluginInitialising(PluginName);
        }

        public void Unload()
        {
            new LoggingOracle(IntegrationName, HostInterface).LogPluginShuttingDown(PluginName);
        }

        // Provide the type of device to integriti.
        public DeviceType RetrieveNewDeviceType()
        {
            // Return the device type of the parent connection device.
            return DeviceType.Audio;
        }

        // Retrieve the default configuration editor by simply return null.
        public Type RetrieveEditorType(DeviceInfo context)
        {
            // Returning null makes the host use its default configuration editor.
            return null;
        }

        // Serialize the data in a serializable way, if the data is a DeviceType.Custom then you will need to supply a custom 
        // DeviceConnectionEditor to serialize the attributes in the RetrieveAttributesForDefaultEditor or the property of a 
        // device will need to be annotated with Browsable(true)
        public string SerializePluginObject(object data)
        {
            // Only commands and connection details are serialized; any other object, including
            // null, yields null.
            if (data is BaseCommand)
            {
                return IntegrationSerializeHelper.SerializeItem(data as BaseCommand);
            }
            else if (data is IntercomConnectionDetails)
            {
                return IntegrationSerializeHelper.SerializeItem(data as IntercomConnectionDetails);
            }

            return null;
        }

        // If your plugin has different types of devices supported let them be prescribed here.
        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            // Only intercom child devices get a live viewer; the Audio parent and other types
            // return null.
            switch (deviceInfo.Type)
            {
                case DeviceType.Intercom:
                    return new Axis2NDeviceViewer(deviceInfo);
            }
            return null;
        }

        // This function will be called if CreateCustomDeviceConnection has returned null, when the device 
        // is being viewed. This would return a class that derives from UserControl and shows user custom information.
        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            switch (deviceInfo.Type)
            {
                case DeviceType.Intercom:
                    return typeof(Axis2NDeviceViewer);
            }
            return null;
        }

        // Specify what type the plugin will specify
        public ProcessorType GetTargetProcessorType()
        {
            // The plugin targets this one processor type regardless of device.
            return ProcessorType.AccessiT4000;
        }

        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // Audio is the parent connection and Intercom is a discovered child; a missing or
            // empty attribute string falls back to a fresh default object.
            if (context.Type == DeviceType.Audio)
                return IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(context.Attributes) ?? new IntercomConnectionDetails();
            else if (context.Type == DeviceType.Intercom)
            {
                var attr = IntegrationSerializeHelper.DeserializeItem<Axis2NIntercomDetails>(context.Attributes) ?? new Axis2NIntercomDetails();
                
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(attr))
                {
                    // Marks the child details read only in the editor, since they come from
                    // discovery rather than user entry. The loop repeats the same call once per
                    // property.
                    var props = TypeDescriptor.AddAttributes(attr, new System.Attribute[]{ new ReadOnlyAttribute(true) });
                }

                return attr;
            }

            return null;
        }

        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            if (context.Type == DeviceType.Audio)
            {
                if (attributes is IntercomConnectionDetails)
                {
                    return IntegrationSerializeHelper.SerializeItem(attributes as IntercomConnectionDetails);
                }
            }

            if (context.Type == DeviceType.Intercom)
            {
                if (attributes is Axis2NIntercomDetails)
                {
                    return IntegrationSerializeHelper.SerializeItem(attributes as Axis2NIntercomDetails);
                }
            }

            // Returns null when the type and attribute object do not match, such as Intercom with
            // connection details.
            return null;
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        public List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            // Rebuilt from the device each time, so children reflect what the connection currently
            // reports.
            return Axis2NRefreshChildDevices.RefreshChildDevices(parentInfo);
        }

        #region Queue Monitoring and other Queue functionality
        /// <summary>
        /// Listen to Call queue events, Call queue
        /// </summary>
        /// <param name="intercomInterface"></param>
        public void InitialiseQueueMonitoring(IIntercomInterface intercomInterface)
        {
            // The persisted connections hand their call queues to this interface.
            IntercomInterface = intercomInterface;
        }
        #endregion

        #region PC Application Call
        /// <summary>
        /// Initialise the Call queues based on device.
        /// </summary>
        /// <param name="device"></param>
        public void RequestCurrentCallQueue(DeviceInfo device)
        {
            // Get our connection.
            if(!Axis2NPersistedConnection.ActiveConnections.TryGetValue(device.ID, out Axis2NPersistedConnection.Axis2NConnectionDetails connection))
            {
                // Without an active persisted connection there are no child devices to restart the
                // queue for.
                new LoggingOracle(IntegrationName, HostInterface).WriteToLog(LogLevel.Error, $"Failed restart queue monitoring, persisted connection for device '{device.Name}' not found. This is odd because its the only way to get here.");
                return;
            }

            // Hands over the calls the connection holds for its stations.
            IntercomInterface.NotifyQueueUpdate(device.ID, connection.CurrentCallQueue.Values);
        }
        #endregion

        #region Persisted Connection stuff
        /// <summary>
        /// Create the persisted connection to the device, the device will be kept alive and kept reconnected
        /// while this plugin is in Integriti. The function is provided the device it needs to create the 
        /// connection to.
        /// </summary>
        /// <param name="device"></param>
        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Only the Audio parent holds the persisted connection; child intercoms share it.
            if (device.Type != DeviceType.Audio)
                return;

            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);

            // Create the connection to the device file.
            Axis2NPersistedConnection.BeginPersistedConnection(device);
        }

        /// <summary>
        /// Request that the specified device be disconnected by the plugin manager.
        /// </summary>
        /// <param name="deviceId"></param>
        public void StopPersistedConnection(Guid deviceId)
        {
            // Only the connection keyed by this device id is stopped.
            Axis2NPersistedConnection.StopPersistedConnection(deviceId);
        }
        #endregion

        #region Transition support for intercom
        /// <summary>
        /// Return the transitions associated with every event type.
        /// </summary>
        public List<Transitions> GetSupportedTransitions()
        {
            var tmp = new List<Transitions>();
            foreach (EventType type in Enum.GetValues(typeof(EventType)))
            {
                // Each event type contributes its transitions, and many overlap, hence the
                // Distinct below.
                tmp.AddRange(type.GetAllAssociatedTransitions(Transitions.MaintainsState));
            }

            // Distinct removes duplicates contributed by different event types.
            return tmp.Distinct().ToList();
        }

        /// <summary>
        /// Return the enable transitions only, this way we will make sure the client can only require transitions
        /// if the plugin actually supports it.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            // Is this device supporting this plugin? If no then return null.
            if(device.Type != DeviceType.Audio)
            {
                // Null, rather than an empty list, signals the device is not one this plugin
                // serves.
                return null;
            }

            if (!Axis2NPersistedConnection.ActiveConnections.TryGetValue(device.ID, out Axis2NPersistedConnection.Axis2NConnectionDetails connection))
            {
                new LoggingOracle(IntegrationName, HostInterface).WriteToLog(LogLevel.Error, $"Failed to get enabled transitions, persisted connection for device '{device.Name}' not found. This is odd because its the only way to get here.");
                // No active connection means no known children, so no transitions can be reported.
                return null;
            }

            var list = new List<Transitions>();

            foreach(var pair in connection.DeviceConnections)
            {
                // These transitions will be disabled if the device does not report the event.
                foreach(var transition in pair.Value.SendEventLoggingCapabilityRequest().Result.Events)
                {
                    // Each reported event name must match an EventType member exactly, or
                    // Enum.Parse throws and the whole call fails.
                    list.AddRange(((EventType)Enum.Parse(typeof(EventType), transition)).GetAllAssociatedTransitions(Transitions.MaintainsState));
                }
            }
            // Several children may enable the same events, so duplicates are removed.
            return list.Distinct().ToList();
        }
        #endregion

        #region ICommandProvider
        /// <summary>
        /// Resolve a command editor type based on the commandId
        /// </summary>
        /// <param name="commandId"></param>
        /// <returns></returns>
        public Type RetrieveCommandEditorType(long commandId)
        {
            // Command ids come from the Axis2NCommandType enum, so the long is narrowed to int
            // before the cast.
            return ((Axis2NCommandType) (int) commandId).GetCommandEditorType();
        }

        /// <summary>
        /// Resolve a list of supported commands for a valid device.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            // Offers every command in the enum that applies to this device type.
            return CommandHelper.GeneratePluginCommands(typeof(Axis2NCommandType), device.Type);
        }

        /// <summary>
        /// Resolve the command based on the serializedCommandData
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="serializedCommandData"></param>
        /// <returns></returns>
        public object GetCommand(long commandId, string serializedCommandData)
        {
            // The stored data is read as the base command type and the editor maps it to the
            // concrete command.
            return ((Axis2NCommandType) (int) commandId).GetCommandData(IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        /// <summary>
        /// Send a command using the deserialized command data.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="commandId"></param>
        /// <param name="serializedCommandData"></param>
        /// <returns></returns>
        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            return Axis2NCommandInvoker.InvokeCommand(deviceInfo, (Axis2NCommandType) (int) commandId
                , IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }
        #endregion

        #region ICallCommandProvider
        /// <summary>
        /// Initialise a call from the Axis2N device
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public bool InitialiseCall(DeviceInfo device)
        {
            // An empty workstation host name is passed when the device starts a call.
            return InitialiseCallFromWorkstation(device, "");
        }

        /// <summary>
        /// The client is asking us to answer the call based on the callId provided.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="callId"></param>
        /// <returns></returns>
        public bool AnswerCall(DeviceInfo device, object callId)
        {
            // The call id is expected as "prefix:sessionId"; an id without a colon throws, and a
            // non-string id sends no session id. For "x:12" the session id is "12".
            return Axis2NCommandInvoker.InvokeCommand(device, Axis2NCommandType.AnswerCall, new Axis2NAnswerCallCommandData
            {
                SessionId = (callId as string)?.Split(':')[1]
            });
        }

        /// <summary>
        /// The client is asking us to end the call based on the callId provided.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="callId"></param>
        /// <returns></returns>
        public bool EndCall(DeviceInfo device, object callId)
        {
            // Uses the same "prefix:friendlyCameraId" form as AnswerCall, with the same failures
            // on malformed ids.
            return Axis2NCommandInvoker.InvokeCommand(device, Axis2NCommandType.EndCall, new Axis2NEndCallCommandData
            {
                SessionId = (callId as string)?.Split(':')[1]
            });
        }
        #endregion

        #region IWorkstationCallCommandProvider
        /// <summary>
        /// Request the device hardware to being a call and assign it to the workstation passed in.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="workstationHostName"></param>
        /// <returns></returns>
        public bool InitialiseCallFromWorkstation(DeviceInfo device, string workstationHostName)
        {
            // The workstation host name goes with the command so the call is tied to that
            // workstation.
            return Axis2NCommandInvoker.InvokeCommand(device, Axis2NCommandType.CallIntercom, new Axis2NCallIntercomCommandData
            {
                DestinationIntercomId = workstationHostName
            });
        }
        #endregion
    }
}
