/*
 * Turns a plugin command on a recorder or camera into one call on that recorder's shared HTTP
 * connection. InvokeCommand reads the recorder's serialized details to build a logger at the
 * configured verbosity and logs the request. It then casts commandData to the type that matches
 * commandType and hands a lambda to the private overload. That overload fetches the connection,
 * runs the lambda and logs around it.
 */
using App.Metadata;
using System;
using IXLAVO.Integration.Util;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;
using IrVideoCCTVPlugin.IrVideoNvrCore;
using IXLAVO.Integration.Util.Attributes;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Annotations;

namespace IrVideoCCTVPlugin.PluginDescription
{    
    public static class IRVideoNVRCommandInvoker
    {
        public static bool InvokeCommand(InterfaceTypes.DeviceInfo deviceInfo, IRVideoNVRCommandType commandType, BaseCommand commandData)
        {

            // A camera has no connection of its own, so any device that is not a recorder is
            // resolved to its parent. deviceInfo still names the original target in the calls
            // below.
            var actualDevice = (deviceInfo.DeviceType == InterfaceTypes.DeviceType.Recorder) ? deviceInfo : deviceInfo.ParentDevice;
            var recorderData = IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(actualDevice.Attributes);
            var loggingOracle = new LoggingOracle(StringTable.GetString(1), IRVideoNVRPluginDescription.HostInterface, recorderData.Details.LogVerbosity);

            switch (commandType)
            {
                case IRVideoNVRCommandType.PtzPreset:
                    // commandData must be the subtype that matches commandType. For any other
                    // type, as yields null and the following property read throws.
                    var ptzCommand = commandData as IRVideoNVRPtzCommandData;
                    loggingOracle.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.GetString(946) + ptzCommand.PtzId);
                    InvokeCommand(loggingOracle, actualDevice, connection => IRVideoNVRPTZController.SendPTZCommand(loggingOracle, new AdvancedCCTVPtzControlRequest(deviceInfo, ptzCommand.PtzId), connection));
                    return true;

                case IRVideoNVRCommandType.PtzTour:
                    var ptzTourCommand = commandData as IRVideoNVRPtzTourCommandData;
                    loggingOracle.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.GetString(979) + ptzTourCommand.PtzId);
                    // The trailing true makes the same PTZ request a tour rather than a preset.
                    InvokeCommand(loggingOracle, actualDevice, connection => IRVideoNVRPTZController.SendPTZCommand(loggingOracle, new AdvancedCCTVPtzControlRequest(deviceInfo, ptzTourCommand.PtzId, true), connection));
                    return true;

                case IRVideoNVRCommandType.ControlOutput:
                    var controlOutputData = commandData as IRVideoControlOutputCommandData;
                    loggingOracle.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.GetString(1014));
                    // Each async controller call is blocked on synchronously, with the value 3000.
                    // The output is addressed by OutputId, while the cases below address the
                    // camera by deviceInfo.Id.
                    InvokeCommand(loggingOracle, actualDevice, connection => AsyncHelpers.MakeSynchronous(() => connection.ControlAlarmOutAsync(controlOutputData.OutputId.ToString(), controlOutputData.Set), 3000));
                    return true;

                case IRVideoNVRCommandType.ControlRecording:
                    var controlRecordingData = commandData as IRVideoNVRControlRecordingCommandData;
                    loggingOracle.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.GetString(1073));
                    InvokeCommand(loggingOracle, actualDevice, connection => AsyncHelpers.MakeSynchronous(() => connection.ControlRecordingAsync(deviceInfo.Id.ToString(), controlRecordingData.StartRecording), 3000));
                    return true;

                case IRVideoNVRCommandType.ControlWhiteLight:
                    var controlWhiteLightData = commandData as IRVideoNVRControlWhiteLightCommandData;
                    loggingOracle.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.GetString(1126));
                    InvokeCommand(loggingOracle, actualDevice, connection => AsyncHelpers.MakeSynchronous(() => connection.ControlWhiteLightAsync(deviceInfo.Id.ToString(), controlWhiteLightData.TurnOn, controlWhiteLightData.DurationS), 3000));
                    return true;

                case IRVideoNVRCommandType.ControlDayNightMode:
                    var controlDayNightModeData = commandData as IRVideoNVRControlDayNightModeCommandData;
                    loggingOracle.LogInvokeCommand(deviceInfo, commandType.GetDescription(), "");
                    // The Mode enum is sent as its integer text, so a member with value 2 becomes
                    // "2".
                    InvokeCommand(loggingOracle, actualDevice, connection => AsyncHelpers.MakeSynchronous(() => connection.ControlDayNightModeAsync(deviceInfo.Id.ToString(), ((int)controlDayNightModeData.Mode).ToString()), 3000));
                    return true;

                case IRVideoNVRCommandType.ControlAudibleAlarm:
                    var controlAudibleAlarmData = commandData as IRVideoNVRControlAudibleAlarmCommandData;
                    loggingOracle.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.GetString(1183));
                    InvokeCommand(loggingOracle, actualDevice, connection => AsyncHelpers.MakeSynchronous(() => connection.ControlAudibleAlarmAsync(deviceInfo.Id.ToString(), controlAudibleAlarmData.FileId.ToString(), controlAudibleAlarmData.Cycle.ToString()), 3000));
                    return true;

                default:
                    // Unhandled command types throw. A returned true therefore only means the
                    // command was dispatched and its call returned without an exception.
                    throw new Exception(StringTable.GetString(1244) + commandType.GetDescription());
            }
        }

        /// <summary>
        /// Logs "connected" after RetrieveConnection and "executed" after the operation. If either
        /// step throws, the exception reaches the caller and the executed entry is never written.
        /// </summary>
        private static void InvokeCommand(LoggingOracle loggingOracle, InterfaceTypes.DeviceInfo deviceInfo, Action<IRVideoHttpRequestClient> onConnectionOperation)
        {
            var connection = IRVideoNVRPluginDescription.ConnectionManager.RetrieveConnection(deviceInfo);
            loggingOracle.LogInvokeCommandConnected(deviceInfo);
            onConnectionOperation(connection);
            loggingOracle.LogInvokeCommandExecuted(deviceInfo);
        }
    }
}
