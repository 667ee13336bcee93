using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using App.Holders;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace AiphonePlugin.PluginDescription
{
    /// <summary>
    /// The host learns what this plugin can do from the interfaces listed here. The intercom is the
    /// device that holds the persisted connection, and its stations are child devices of it.
    /// </summary>
    public class AiphonePluginDescription :
    IPluginDescription,
    ISpecifyLicenseRequirements,
    ISpecifyTargetProcessorType,
    IUseDefaultConfigurationEditor,
    ISpecifySupportedTransitions,
    IPersistedConnection,
    IHasChildDevices,
    ICommandProvider,
    ICallCommandProvider,
    IWorkstationCallCommandProvider,
    IIntercomDoorCommandProvider
    {
        /// <summary>
        /// Kept static so that other types can reach the host through HostInterface after
        /// Initialize has run.
        /// </summary>
        private static IHostInterface hostInterface;

        public const int REQUIRED_VERSION_NUMBER = 24;
        public const int REQUIRED_LICENSE_VERSION_NUMBER = 25;


        public static IHostInterface HostInterface
        {
            get { return hostInterface; }
            private set { hostInterface = value; }
        }

        ///////////////
        //Interface --- best not to modify below here

        public Guid PluginId
        {
            // A new Guid is built from a fixed string on every read, so every read returns an
            // equal value.
            get { return new Guid("2A93BD84-8261-402E-9C18-B6A2A05959E0"); }
        }

        public static string IntegrationName
        {
            get { return "Aiphone"; }
        }
       
        /// <summary>
        /// Will be Integration name: Executing Assembly Version
        /// </summary>
        public string PluginName
        {
            // Gives "Aiphone: " followed by the file version of this assembly's file.
            get { return IntegrationName + ": " + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion; }
        }

        /// <summary>
        /// This is called before anything else, use this to do any early self initialising if needed
        /// </summary>
        /// <param name="hostInterface"></param>
        public void Initialize(IHostInterface hostInterface)
        {
            // The host interface is stored first because both calls below go through the
            // static property, which would still be null otherwise.
            HostInterface = hostInterface;
            // This checks with true; BeginPersistedConnection checks the version licence again
            // with false.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);
            new LoggingOracle(IntegrationName, HostInterface).LogPluginInitialising(PluginName);
        }

        /// <summary>
        ///     This is called when the plugin is being shut down
        /// </summary>
        public void Unload()
        {
            new LoggingOracle(IntegrationName, HostInterface).LogPluginShuttingDown(PluginName);
        }

        public DeviceType RetrieveNewDeviceType()
        {
            return DeviceType.IntercomController;
        }

        /// <summary>
        /// Returns the type of what will be used to edit this connection's data.
        /// </summary>
        public Type RetrieveEditorType(DeviceInfo context)
        {
            return null;
        }
       
        /// <summary>
        /// Return an serialized string of your plugin objects to save in database
        /// </summary>
        public String SerializePluginObject(object data)
        {
            // Only BaseCommand and AiphoneStationDetails are serialised; any other object returns
            // null.
            if (data is BaseCommand)
            {
                return IntegrationSerializeHelper.SerializeItem(data as BaseCommand);
            }
            if (data is AiphoneStationDetails)
            {
                return IntegrationSerializeHelper.SerializeItem(data as AiphoneStationDetails);
            }
            return null;
        }

        /// <summary>
        ///     returns a device connection , called upon initialisation if that connection is enabled otherwise will not be
        ///     called
        /// </summary>
        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            // Only stations get a connection type. This switch must list the same device types as
            // CreateDeviceConnection so that the type and the instance agree.
            switch (deviceInfo.DeviceType)
            {
                case DeviceType.Station:
                    return typeof (AiphoneDeviceViewer);
                default:
                    return null;
            }
        }

        /// <summary>
        /// should return a valid device connection
        /// </summary>
        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            // Mirrors RetrieveDeviceConnectionType: stations get a viewer, and every other type
            // gets null.
            switch (deviceInfo.DeviceType)
            {
                case DeviceType.Station:
                    return new AiphoneDeviceViewer(deviceInfo);
                default:
                    return null;
            }
        }

        public int RequiredVersionLicense
        {
            get { return REQUIRED_LICENSE_VERSION_NUMBER; }
        }

        public List<int> RequiredFeatureLicenses
        {
            // A new list is returned on every read, so a caller that changes it does not affect
            // later reads.
            get { return new List<int> { 22 }; }
        }

        public ProcessorType GetTargetProcessorType()
        {
            return ProcessorType.PANEL_AND_SERVER;
        }

        /// <summary>
        /// This method (if implemented) will be called everytime a panel (target processor) refreshes its data e.g 
        /// when the panel comes online
        /// </summary>
        /// <returns>return a object (that can be serialized by .net) of all the data your editor needs</returns>
        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // A null result from deserialising falls back to a default object, so the editor
            // always gets data for intercoms and stations.
            if (context.DeviceType == DeviceType.IntercomController)
            {
                var data = IntegrationSerializeHelper.DeserializeItem<AiphoneIntercomData>(context.Attributes);
                return data ?? new AiphoneIntercomData();
            }
            if (context.DeviceType == DeviceType.Station)
            {
                return IntegrationSerializeHelper.DeserializeItem<AiphoneStationDetails>(context.Attributes) ??
                    new AiphoneStationDetails();
            }
            return null;
        }

        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Returns null when the attributes do not match the class expected for the device
            // type.
            if (context.DeviceType == DeviceType.IntercomController && attributes is AiphoneIntercomData)
            {
                return IntegrationSerializeHelper.SerializeItem(attributes as AiphoneIntercomData);
            }


            if (context.DeviceType == DeviceType.Station)
            {
                if (attributes is AiphoneStationDetails)
                {
                    return IntegrationSerializeHelper.SerializeItem(attributes as AiphoneStationDetails);
                }
            }
            return null;
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
             return null;
        }

        /// <summary>
        /// Returns a station device for each station reported by the intercom.
        /// </summary>
        public List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            return ChildDeviceLoader.LoadChildDevices(parentInfo);
        }

        /// <summary>
        /// GetSupportedTransitions - this method determines the possible transitions for your plugin.
        /// Basically giving the user a list of all the possible transitions or triggers/events from your plugin.
        /// Examples include: 
        /// - Device breaks/makes
        /// - Communications fails to connect
        /// - Pin Code accepted, etc
        /// </summary>
        public List<Transitions> GetSupportedTransitions()
        {
            var list = new List<Transitions>();
            list.AddRange(TransitionHelpers.GetTransitionsFromEventEnum(typeof (EventType), DeviceType.IntercomController));

            // Distinct depends on how Transitions defines equality.
            return list.Distinct().ToList();
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            // Returns null rather than an empty list for non-intercom devices and for data that
            // fails to deserialise.
            if (device.DeviceType != DeviceType.IntercomController)
            {
                return null;
            }
            var returnTransitions = new List<Transitions>();
            var data = IntegrationSerializeHelper.DeserializeItem<AiphoneIntercomData>(device.Attributes);
            if (data == null)
            {
                return null;
            }
            // SupportedEvents is a comma-separated string that is converted to EventType values.
            // Each value adds its transitions with ProcessorChannelCatch.
            foreach (EventType type in 
                IXLAVO.Util.Misc.ConvertCommaSeparatedStringToEnumList<EventType>(data.ValidEvents))
            {
                returnTransitions.AddRange(type.GetAllAssociatedTransitions(
                    Transitions.ProcessorChannelCatch));
            }
            // Distinct removes transitions that more than one event produced, using the equality
            // of Transitions.
            return returnTransitions.Distinct().ToList();
        }

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Only the intercom holds a persisted connection, so every other device type is
            // ignored.
            if (device.DeviceType != DeviceType.IntercomController)
            {
                return;
            }
            // Order matters: the version licence is checked before monitoring starts.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);
            AiphonePersistedConnection.BeginPersistedConnection(device);
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            AiphonePersistedConnection.StopPersistedConnection(deviceId);
        }

        public Type RetrieveCommandEditorType(long commandId)
        {
            // commandId is cast straight to AiphoneCommandType, so the ids must be values of that
            // enum.
            return ((AiphoneCommandType)commandId).GetCommandEditorType();
        }

        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            return CommandHelper.GeneratePluginCommands(typeof (AiphoneCommandType), device.DeviceType);
        }

        public object GetCommand(long commandId, string serializedCommandData)
        {
            return ((AiphoneCommandType)commandId).GetCommandData(
                IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        /// <summary>
        /// This method gets invoked when we want to invoke a command.
        /// For example a volcan user, or even another plugin, might want to send a command to your plugin, eg unlock inner door (even rex)
        /// </summary>
        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            return
                AiphoneCommandInvoker.InvokeCommand(deviceInfo, (AiphoneCommandType) commandId,
                    IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        public bool InitialiseCall(DeviceInfo device)
        {
            return AiphoneCommandInvoker.InvokeCommand(device, AiphoneCommandType.CallIntercom, new AiphoneCallUpCommandData());
        }

        public bool AnswerCall(DeviceInfo device, Object callId)
        {
            return AiphoneCommandInvoker.InvokeCommand(device, AiphoneCommandType.Talk, null);
        }

        public bool EndCall(DeviceInfo device, Object callId)
        {
            return AiphoneCommandInvoker.InvokeCommand(device, AiphoneCommandType.EndCall, null);
        }

        public bool InitialiseCallFromWorkstation(DeviceInfo device, String workstationHostName)
        {
            // The workstation host name is passed on exactly as given.
            return AiphoneCommandInvoker.InvokeCommand(device, AiphoneCommandType.CallWorkstation,
                new AiphoneCallWorkstationCommandData {Workstation = workstationHostName});
        }

        public bool UnlockAssociatedDoor(DeviceInfo device)
        {
            // Unlock sets Make on output 1. LockAssociatedDoor sets Break on the same output, so
            // both must keep the same Number.
            return AiphoneCommandInvoker.InvokeCommand(device, AiphoneCommandType.SetContactState, new AiphoneSetContactStateCommandData { Kind = ContactType.Output, ContactNumber = 1, Status = ContactStatus.Make });
        }

        public bool LockAssociatedDoor(DeviceInfo device)
        {
            return AiphoneCommandInvoker.InvokeCommand(device, AiphoneCommandType.SetContactState, new AiphoneSetContactStateCommandData { Kind = ContactType.Output, ContactNumber = 1, Status = ContactStatus.Break });
        }
    }
}
