/*
 * Sends a trigger-alarm or PTZ-preset command to a recorder through the crsdk calls. InvokeCommand
 * deserializes the command, selects the device to connect to, and hands the work to
 * ExecuteInSdkContext as a lambda. ExecuteInSdkContext gets a connection handle, verifies the
 * connection before and after the action, and closes it when the device has a non-empty ID. For
 * alarms, HandleErrorAndInvoke searches the connection's devices for the one whose data source
 * name matches the trigger name.
 */
using System;
using IXLAVO.Integration.Util;
using System.Text;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace ExacqPlugin.PluginDescription
{
    public class ExacqCommandInvoker
    {
        public static bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            var log = new LoggingOracle(ExacqPluginDescription.IntegrationName, ExacqPluginDescription.HostInterface);
            // Commands aimed at a camera use its recorder (the parent device) for the connection and
            // plugin data; a recorder uses itself.
            var _device = deviceInfo.DeviceType == DeviceType.Camera ? deviceInfo.ParentDevice : deviceInfo;
            var command = IntegrationSerializeHelper.DeserializeItem<ExacqBaseCommand>(serializedCommandData);

            var opArgs = IntegrationSerializeHelper.DeserializeItem<ExacqRecorderData>(_device.Attributes);
            // The lambdas below set this, because ExecuteInSdkContext returns nothing.
            var handled = false;

            switch (commandId)
            {
                case 1:
                    {
                        var alarmCommand = command as ExacqDVRTriggerAlarmCommandData;
                        ExacqCameraDataManager.WriteSimpleLog(log, deviceInfo, "Trigger alarm", "Sending trigger " + alarmCommand.TriggerName);
                        ExecuteInSdkContext(log, _device, handle =>
                        {
                            // HandleErrorAndInvoke either returns true or throws, so this is true
                            // whenever execution reaches the return.
                            handled = HandleErrorAndInvoke(handle, _device, alarmCommand.TriggerName, log);
                        });
                        return handled;
                    }
                case 2:
                    {
                        var pTZPresetCommand = command as ExacqPTZPresetCommandData;
                        ExacqCameraDataManager.WriteSimpleLog(log, deviceInfo, "Trigger PTZ preset", string.Format("Sending PTZ preset {0}", pTZPresetCommand.PTZValue));
                        ExecuteInSdkContext(log, _device, handle =>
                        {
                            // The camera's own Id (not the recorder's) selects the connection, and
                            // a zero result aborts with an exception.
                            if (crsdk.CRGetConnectionHandleFromConnectString(handle, Convert.ToUInt32(deviceInfo.Id)) == 0)
                            {
                                throw new Exception("Elmetix Exacq plugin - Can't get handle for " + deviceInfo.Name + " connection");
                            }
                            // Any non-zero result from the preset move counts as success.
                            handled = crsdk.MovePTZToPreset(handle, Convert.ToUInt32(deviceInfo.Id), pTZPresetCommand.PTZValue) != 0;
                        });

                        return handled;
                    }

                default:
                    // An unknown command id throws instead of returning false.
                    throw new Exception($"Elmetix Exacq plugin - Invalid command ID:{commandId}");
            }
        }
        /// <summary>
        /// Runs the action between two connection checks, then closes the connection and checks
        /// once more. If the action throws, the later steps are skipped.
        /// </summary>
        static void ExecuteInSdkContext(LoggingOracle log, DeviceInfo deviceInfo, Action<IntPtr> action)
        {
            var sdkHandle = ExacqSDKManager.GetConnectionHandle(deviceInfo);
            ExacqCameraDataManager.VerifyConnection(log, deviceInfo);
            action(sdkHandle);
            ExacqCameraDataManager.VerifyConnection(log, deviceInfo);
            // A connection is closed only when the device has a non-empty ID.
            if (deviceInfo.ID != Guid.Empty)
            {
                ExacqSDKManager.CloseConnection(deviceInfo.ID);
                ExacqCameraDataManager.VerifyConnection(log, deviceInfo);
            }
        }
        static bool HandleErrorAndInvoke(IntPtr handle, DeviceInfo deviceInfo, string serializedCommandData, LoggingOracle log)
        {
            // Walks the devices by index, from 0 up to the count the connection reports.
            for (uint deviceCount = crsdk.CRGetNumDevicesInConnection(handle), deviceNum = 0U; deviceNum < deviceCount; deviceNum++)
            {
                var connectionDeviceId = (uint)crsdk.CRGetDeviceIdInConnection(handle, deviceNum);
                StringBuilder connectionDataSourceName = new StringBuilder(128);
                // The data source name is read into a 128-character buffer.
                var getDataSourceResult = crsdk.CRGetDeviceDataSourceInConnection(handle, connectionDeviceId, connectionDataSourceName, (uint)connectionDataSourceName.Capacity);
                // The comparison ignores case and uses the invariant culture, so a source named
                // "Door1" matches a trigger named "DOOR1".
                if (String.Equals(connectionDataSourceName.ToString(), serializedCommandData, StringComparison.InvariantCultureIgnoreCase))
                {
                    log.LogMessage(LoggingLevel.Verbose, $"Found and Invoking {deviceInfo.Name} {serializedCommandData} device number:{deviceNum} deviceId:{connectionDeviceId}");
                    // Custom command 1 goes to the matching device. Its result is only logged, and
                    // the first match returns true.
                    var sendCommandResult = crsdk.CRSendCustomCommandToDevice(handle, connectionDeviceId, 1);
                    log.LogMessage(LoggingLevel.Verbose, $"{deviceInfo.Name} command result = {sendCommandResult}");
                    return true;
                }
            }
            // No matching data source name ends in an exception.
            throw new Exception("Elmetix Exacq plugin - Can't find the DeviceId in connection points. Device ID =" + serializedCommandData);
        }
    }
}
