/*
 * Carries out command-bank actions against the Ixdalin remote server: moving a dome camera to a
 * preset, switching a virtual input, or opening or closing a relay. InvokeCommand picks the device
 * whose attributes hold the recorder settings, builds a logger at that recorder's verbosity, logs
 * the request, and passes a lambda to ExecuteCommand. ExecuteCommand runs that lambda against a
 * server API already held for the device in IxdalinPersistedConnection's shared table. If there is
 * no usable one, it builds a fresh API from the stored connection settings.
 */
using IxdalinPlugin;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace IxdalinPlugin.PluginDescription
{
    /// <summary>
    /// Invoker implementation for all Command Bank entries
    /// </summary>

    public static class IxdalinCommandInvoker
    {
        /// <summary>
        /// Invokes the specified command in a specified device with the specified settings
        /// </summary>
        public static bool InvokeCommand(DeviceInfo deviceInfo, IxdalinCommandType commandType, BaseCommand commandData)
        {
            // A VirtualChild device's own info is used, and any other device type uses its
            // ParentDevice. The chosen device's Attributes must deserialize to
            // IxdalinRecorderData, which supplies both the log verbosity and the connection
            // settings.
            var actualDeviceInfo = deviceInfo.DeviceType == DeviceType.VirtualChild ? deviceInfo : deviceInfo.ParentDevice;
            IxdalinRecorderData recorderData = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(actualDeviceInfo.Attributes);
            LoggingOracle loggingOracle = new LoggingOracle(IxdalinPluginDescription.IntegrationName, IxdalinPluginDescription.HostInterface, recorderData.DeviceConfigurationAttributes.LogVerbosity);
            // Each handled case returns true once ExecuteCommand returns. Exceptions from
            // deserializing, connecting or the server call propagate to the caller rather than
            // producing false.
            switch (commandType)
            {
                case IxdalinCommandType.PtzPreset:
                    // The 'as' cast yields null when commandData is not the matching type, and the
                    // log line below then throws NullReferenceException.
                    IxdalinPtzCommandData ptzData = commandData as IxdalinPtzCommandData;
                    loggingOracle.WriteToLog(LogLevel.Info, "Invoke " + commandType.ToString() + " on " + deviceInfo.ID + ": " + string.Format("Moving Camera to Preset Position: {0}", ptzData.PredefinedPosition));
                    ExecuteCommand(loggingOracle, actualDeviceInfo, remoteServerApi =>
                    {
                        // The camera comes from the invoked device's own Id, a serialized
                        // IxdalinInstanceId string, not from actualDeviceInfo. The connection and
                        // the target camera can therefore come from different devices.
                        var instanceId = IntegrationSerializeHelper.DeserializeItem<IxdalinInstanceId>(deviceInfo.Id as string);
                        var camera = remoteServerApi.DomeCameraManager.GetDomeCameraById(instanceId.DeviceId);
                        remoteServerApi.DomeCameraManager.MoveToPredefinedPosition(camera, ptzData.PredefinedPosition);
                    });
                    return true;
                case IxdalinCommandType.VirtualInput:
                    IxdalinControlVirtualInputCommandData virtualInputData = commandData as IxdalinControlVirtualInputCommandData;
                    loggingOracle.WriteToLog(LogLevel.Info, "Invoke " + commandType.ToString() + " on " + deviceInfo.ID + ": " + "Setting Virtual Output '" + virtualInputData.VirtualInputName + "' to state: " + (virtualInputData.IsHigh ? "High" : "Low"));
                    ExecuteCommand(loggingOracle, actualDeviceInfo, remoteServerApi =>
                    {
                        // The virtual input is looked up by name on every invocation; IsHigh true
                        // switches it on and false switches it off.
                        var virtualInput = remoteServerApi.VirtualInputManager.GetVirtualInputByName(virtualInputData.VirtualInputName);
                        if (virtualInputData.IsHigh)
                        {
                            remoteServerApi.VirtualInputManager.SwitchOn(virtualInput);
                        }
                        else
                        {
                            remoteServerApi.VirtualInputManager.SwitchOff(virtualInput);
                        }
                    });
                    return true;
                case IxdalinCommandType.ControlRelay:
                    IxdalinControlRelayCommandData relayData = commandData as IxdalinControlRelayCommandData;
                    loggingOracle.WriteToLog(LogLevel.Info, "Invoke " + commandType.ToString() + " on " + deviceInfo.ID + ": " + "Setting Relay '" + relayData.RelayName + "' to state: " + (relayData.IsOpen ? "Open" : "Closed"));
                    ExecuteCommand(loggingOracle, actualDeviceInfo, remoteServerApi =>
                    {
                        // Relays are likewise resolved by name; IsOpen true opens the relay and
                        // false closes it.
                        var relay = remoteServerApi.RelayManager.GetRelayByName(relayData.RelayName);
                        if (relayData.IsOpen)
                        {
                            remoteServerApi.RelayManager.Open(relay);
                        }
                        else
                        {
                            remoteServerApi.RelayManager.Close(relay);
                        }
                    });
                    return true;

                default:
                    // Any enum value without a case ends here, after the logger is built but
                    // before any server call.
                    throw new Exception("Unknown command:" + commandType);
            }
        }
        /// <summary>
        /// Runs one command against the device's server, preferring a live persisted connection
        /// over building a new one.
        /// </summary>
        static void ExecuteCommand(
            LoggingOracle loggingOracle,
            DeviceInfo deviceInfo,
            Action<Ixdalin.Vms.SDK.RemoteServerApi> commandToExecute
        )
        {
            // The shared table is keyed by device ID. An entry whose ServerApi is null falls
            // through to a new connection instead of failing.
            if (IxdalinPersistedConnection.s_activePersistedConnections.TryGetValue(deviceInfo.ID, out IxdalinPersistedConnection.IxdalinConnectionDetails existingConnection))
            {
                if (existingConnection.ServerApi != null)
                {
                    loggingOracle.WriteToLog(LogLevel.Debug, "Invoke Command on " + deviceInfo.ID + ", Using existing Connection");
                    // If the command throws, the second debug line is skipped and the exception
                    // reaches InvokeCommand's caller.
                    commandToExecute(existingConnection.ServerApi);
                    loggingOracle.WriteToLog(LogLevel.Debug, "Invoke Command for " + deviceInfo.ID + ", after event fired");
                    return;
                }
            }
            // The connection settings are re-read from the same attributes InvokeCommand already
            // deserialized for logging.
            RecorderConnectionDetails desiredConn = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(deviceInfo.Attributes).DeviceConfigurationAttributes;
            // The server is reached at the recorder's own address and port, as the persisted
            // connection reaches it.
            var remoteServerApi = new Ixdalin.Vms.SDK.RemoteServerApi(string.Format("http://{0}:{1}/RemoteServerApi/v1", desiredConn.ServerAddress, desiredConn.ReplayPort), desiredConn.Username, desiredConn.Password);
            loggingOracle.WriteToLog(LogLevel.Debug, "Invoke Command on " + deviceInfo.ID + ", Using new Connection");
            // This connection serves only this one command. Nothing here adds it to
            // s_activePersistedConnections, so the next call without a persisted entry builds
            // another.
            commandToExecute(remoteServerApi);
            loggingOracle.WriteToLog(LogLevel.Debug, "Invoke Command for " + deviceInfo.ID + ", after event fired");
        }
    }
}
