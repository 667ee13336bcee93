/*
 * Acts as the Exacq plugin's entry point for the host. Initialize stores the host interface in a
 * static field, checks the licence, starts the SDK manager and creates one static
 * ExacqActionThread; Unload closes the SDK connections and shuts that thread down. Recorders are
 * parent devices whose settings are stored as serialized ExacqRecorderData, and cameras are their
 * children with a video viewer connection. Child refreshes, persisted connections and command
 * invocations are all queued on the shared action thread, so Initialize must run before any of
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;

namespace ExacqPlugin.PluginDescription
{
    /// <summary>
    /// Simple implementation of the plugin description
    /// </summary>
    public class ExacqPluginDescription :
        IPluginDescription,
        ISpecifyTargetProcessorType,
        IUseDefaultConfigurationEditor,
        IHasChildDevices,
        IPersistedConnection, ICommandProvider
    {
        /// <summary>
        /// Static so that helper classes such as ExacqRefreshChildDevices can read it; it stays
        /// null until Initialize runs.
        /// </summary>
        private static IHostInterface s_HostInterface;
        /// <summary>
        /// Licence version passed to EnsureVersionLicensed at load, before each child refresh and
        /// before each persisted connection starts.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 19;

        /// <summary>
        /// One action queue is shared by every instance; Initialize creates it and Unload shuts it
        /// down.
        /// </summary>
        private static ExacqActionThread _ActionThread;

        #region IPluginDescription Members

        /// <summary>
        /// Gets the plugin id. THIS MUST BE UNIQUE AND SHOULD NEVER CHANGE FOR THIS PLUGIN
        /// </summary>
        /// <value>The plugin id.</value>
        public Guid PluginId
        {
            // Built from a constant string on every get, so each call yields the same Guid.
            get { return new Guid("A18AB35F7DF045B0B99DBCCAAB5A82EC"); }
        }

        /// <summary>
        /// Short name used as the logging source in child refreshes and passed as the tag with
        /// every queued action.
        /// </summary>
        public static string IntegrationName
        {
            get { return "Exacq"; }
        }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        /// <value>The name of the plugin.</value>
        public string PluginName
        {
            get
            {
                // Joins the host's user agent with the assembly file name minus its extension; a
                // plugin loaded from ExacqPlugin.dll ends with "Exacq Integration ExacqPlugin".
                return ApplicationInfo.ApplicationUserAgent() + " Exacq Integration " +
                       Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
            }
        }

        public static IHostInterface HostInterface
        {
            get { return s_HostInterface; }
            private set { s_HostInterface = value; }
        }

        public static ExacqActionThread ActionThread
        {
            get { return _ActionThread; }
            set { _ActionThread = value; }
        }

        /// <summary>
        /// Called when the plugin is loaded.
        /// </summary>
        /// <param name="hostInterface">The host interface.</param>
        public void Initialize(IHostInterface hostInterface)
        {
            // Set first because the licence check and the logger below both read HostInterface.
            HostInterface = hostInterface;
            // Runs before SDK set-up, so an exception here leaves ActionThread null and no SDK
            // state created.
            Licensing.EnsureVersionLicensed(HostInterface,
                REQUIRED_VERSION_NUMBER,
                true);
            new LoggingOracle(PluginName, HostInterface)
                .WriteToLog(IXLAVO.Logging.LogLevel.Verbose,
                    $"REGISTERING FOR SDK LOGGING EVENTS, ON {ApplicationInfo.ApplicationUserAgent()} {Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location)}");

            ExacqSDKManager.Initialize();
            // Created after the SDK manager is initialized, so queued actions find it ready.
            ActionThread = new ExacqActionThread();
        }

        /// <summary>
        /// Called when the plugin is unloaded.
        /// </summary>
        public void Unload()
        {
            new LoggingOracle(PluginName, HostInterface).WriteToLog(IXLAVO.Logging.LogLevel.Verbose, $"UNLOADED {PluginName}");
            // Connections are closed before the thread stops; this relies on Initialize having
            // created ActionThread.
            ExacqSDKManager.CloseAllConnections();
            ActionThread.Shutdown();
        }

        #endregion

        #region IPluginDescription Members

        /// <summary>
        /// Should return the device type of new devices created externally.
        /// </summary>
        /// <returns></returns>
        public DeviceType RetrieveNewDeviceType()
        {
            // Externally created devices become recorders, the only type given editable
            // attributes, persisted connections and the alarm command here.
            return DeviceType.Recorder;
        }

        /// <summary>
        /// Retrieves the type of the editor.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        public Type RetrieveEditorType(DeviceInfo context)
        {
            return null;
        }

        /// <summary>
        /// Serializes the plugin object to a string.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public string SerializePluginObject(object data)
        {
            // Only ExacqBaseCommand values are serialized; any other object, or null, gives null.
            if (data is ExacqBaseCommand)
                return IntegrationSerializeHelper.SerializeItem(data as ExacqBaseCommand);
            return null;
        }

        /// <summary>
        /// Retrieves the type of the device connection.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        /// <returns></returns>
        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            // Must agree with CreateDeviceConnection: only cameras have a connection type, and
            // recorders and other types get null.
            if (deviceInfo.DeviceType == DeviceType.Camera)
                return typeof(ExacqVideoViewer);
            return null;
        }

        /// <summary>
        /// Creates the device connection.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        /// <returns></returns>
        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            if (deviceInfo.DeviceType == DeviceType.Camera)
                return new ExacqVideoViewer(deviceInfo);
            return null;
        }

        /// <summary>
        /// Gets the target processor type.
        /// </summary>
        /// <returns></returns>
        public ProcessorType GetTargetProcessorType()
        {
            return ProcessorType.IIP3;
        }

        /// <summary>
        /// Retrieves the attributes for default editor.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // Only recorders have editable attributes; any other device type gets null.
            if (context.DeviceType != DeviceType.Recorder) return null;

            ExacqRecorderData saveData =
                IntegrationSerializeHelper.DeserializeItem<ExacqRecorderData>(context.Attributes);

            // When deserialization yields null, the editor gets a fresh default ExacqRecorderData
            // rather than null.
            return saveData ?? new ExacqRecorderData();
        }

        /// <summary>
        /// Serializes the device attributes.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="attributes">The attributes.</param>
        /// <returns></returns>
        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Mirrors RetrieveAttributesForDefaultEditor: only a recorder holding
            // ExacqRecorderData is serialized, and every other pair returns null.
            if (context.DeviceType == DeviceType.Recorder)
                if (attributes is ExacqRecorderData)
                    return IntegrationSerializeHelper.SerializeItem(attributes as ExacqRecorderData);

            return null;
        }

        /// <summary>
        /// Retrieves the custom repository editor.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns></returns>
        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        #endregion

        #region IHasChildDevices Members

        public List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            List<DeviceInfo> childInfos = new List<DeviceInfo>();
            // childInfos is reassigned inside the queued action, so the caller gets the refreshed
            // list only if that action has run by the time WaitForCompletion returns; otherwise
            // the empty list created above is returned.
            bool completed = ActionThread.EnqueueAction(parentInfo,
                () => childInfos = ExacqRefreshChildDevices.RefreshChildDevices(parentInfo), IntegrationName).WaitForCompletion(-1);
            return childInfos;
        }

        #endregion

        #region IPersistedConnection Members

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Non-recorder devices are ignored without error.
            if (device.DeviceType != DeviceType.Recorder)
                return;
            // The licence is checked again each time a connection starts.
            Licensing.EnsureVersionLicensed(HostInterface,
                REQUIRED_VERSION_NUMBER,
                false);

            new LoggingOracle(PluginName, HostInterface)
                .WriteToLog(IXLAVO.Logging.LogLevel.Verbose, $"STARTING PERSISTED CONNECTION FOR {device.ID}");
            // Queued and not awaited, so this returns before the connection is set up.
            ExacqAction startAction = ActionThread.EnqueueAction(device,
                () => ExacqPersistedConnection.BeginPersistedConnection(device), IntegrationName);
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            // Only the ID is known here, so a DeviceInfo holding just that ID is built to key the
            // queued action.
            DeviceInfo info = new DeviceInfo { ID = deviceId };
            ExacqAction startAction = ActionThread.EnqueueAction(info,
                () => ExacqPersistedConnection.StopPersistedConnection(deviceId), IntegrationName);
        }

        #endregion

        #region ICommandProvider Members

        public Type RetrieveCommandEditorType(long commandId)
        {
            return null;
        }

        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            List<PluginCommand> commands = new List<PluginCommand>();

            // A recorder offers TriggerDVRAlarm and a camera offers MovePTZToPreset; any other
            // type returns null rather than an empty list.
            if (device.DeviceType == DeviceType.Recorder)
                commands.Add(new PluginCommand
                {
                    Id = (long)ExacqCommandTypes.TriggerDVRAlarm,
                    Name = IntegrationSerializeHelper.SerializeItem(ExacqCommandTypes.TriggerDVRAlarm.ToString())
                });
            else if (device.DeviceType == DeviceType.Camera)
                commands.Add(new PluginCommand
                {
                    Id = (long)ExacqCommandTypes.MovePTZToPreset,
                    Name = IntegrationSerializeHelper.SerializeItem(ExacqCommandTypes.MovePTZToPreset.ToString())
                });
            else
                return null;

            return commands;
        }

        public object GetCommand(long commandId, string serializedCommandData)
        {
            // Deserialized once as the base type, then cast to the subtype that matches the
            // command id.
            ExacqBaseCommand deserialized = IntegrationSerializeHelper.DeserializeItem<ExacqBaseCommand>(
                serializedCommandData);

            switch (commandId)
            {
                case (long)ExacqCommandTypes.TriggerDVRAlarm:
                    // A null result or the wrong subtype yields default command data for the
                    // editor.
                    return deserialized as ExacqDVRTriggerAlarmCommandData ?? new ExacqDVRTriggerAlarmCommandData();
                case (long)ExacqCommandTypes.MovePTZToPreset:
                    return deserialized as ExacqPTZPresetCommandData ?? new ExacqPTZPresetCommandData();
            }

            // An unknown command id gives null.
            return null;
        }


        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            // Starts as false; only the queued action assigns the invoker's result.
            bool toReturn = false;


            ActionThread.EnqueueAction(deviceInfo, () =>
            {
                toReturn = ExacqCommandInvoker.InvokeCommand(deviceInfo, commandId, serializedCommandData);
            }, IntegrationName);

            return toReturn;
        }

        #endregion
    }
}
