/*
 * Runs a single intercom command for a device. The device's stored attributes are deserialized
 * into its configuration, which supplies both the log verbosity and the connection details.
 * InvokeCommand checks the command type, logs it, validates its data where needed, and hands a
 * small action to InvokeApiCommand. InvokeApiCommand opens an API client from the configuration,
 * runs the action against it, and disposes the client afterwards. Every failure is reported by
 * throwing, so any value that is returned is true.
 */
using Annotations;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Reflection;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace BASIPPlugin
{
    public static class BASIPCommandInvoker
    {
        #region Methods

        /// <summary>
        /// Each call builds its configuration and logger afresh from deviceInfo.Attributes, so
        /// nothing is kept between calls.
        /// </summary>
        public static bool InvokeCommand(DeviceInfo deviceInfo, BASIPCommandType commandType, BaseCommand commandData)
        {
            var configData = IntegrationSerializeHelper.DeserializeItem<BASIPIntercomData>(deviceInfo.Attributes);
            var logData = new LoggingOracle(BASIPPluginDescription.IntegrationName, BASIPPluginDescription.HostInterface, configData.Details.LogVerbosity);

            logData.WriteToLog(LogLevel.Debug, "ENTERING " + MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name);

            switch (commandType)
            {
                case BASIPCommandType.CallIntercom:
                    {
                        var callIntercomCommandData = commandData as BASIPCallIntercomCommandData;

                        logData.LogInvokeCommand(deviceInfo, commandType.GetDescription(), "callNumber = " + callIntercomCommandData?.DestinationIntercomId);

                        // A payload of another type makes the cast yield null, which the
                        // null-conditional turns into this same empty-field error instead of a
                        // null reference.
                        if (string.IsNullOrWhiteSpace(callIntercomCommandData?.DestinationIntercomId))
                            throw new Exception("Call number field is empty.");

                        var callNumber = callIntercomCommandData.DestinationIntercomId;

                        // Only whether the text parses as an unsigned integer matters here: "101"
                        // passes, while "10A" or "1-2" throws before any connection is opened.
                        if (!ulong.TryParse(callIntercomCommandData.DestinationIntercomId, out var _))
                            throw new Exception("Call number contains non-numeric characters.");

                        // The validated call number is captured by the closure and is used only
                        // after the client has been created and the connection logged.
                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            camera.CallIntercom(callNumber, commandType.GetDescription());
                        });

                        break;
                    }

                case BASIPCommandType.EndCall:
                    {
                        logData.LogInvokeCommand(deviceInfo, commandType.GetDescription(), string.Empty);

                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            camera.EndIntercomCall(commandType.GetDescription());
                        });

                        break;
                    }

                case BASIPCommandType.ControlIntercomDoor:
                    {
                        var controlIntercomDoorCommandData = commandData as BASIPControlIntercomDoorCommandData;

                        logData.LogInvokeCommand(deviceInfo, commandType.GetDescription(), "state = " + controlIntercomDoorCommandData.Lock.GetDescription());

                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            // The lock value is sent as the enum's underlying integer.
                            camera.OpenLock((int)controlIntercomDoorCommandData.Lock, commandType.GetDescription());
                        });

                        break;
                    }

                case BASIPCommandType.SetVolume:
                    {
                        var setVolumeCommandData = commandData as BASIPSetVolumeCommandData;

                        logData.LogInvokeCommand(deviceInfo, commandType.GetDescription(), string.Format("volume = {0}", setVolumeCommandData.Volume));

                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            camera.SetSpeakerVolume(setVolumeCommandData.Volume, commandType.GetDescription());
                        });

                        break;
                    }

                case BASIPCommandType.Reboot:
                    {
                        logData.LogInvokeCommand(deviceInfo, commandType.GetDescription(), string.Empty);

                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            camera.RebootPanel(commandType.GetDescription());
                        });

                        break;
                    }

                default:
                    // Unlisted command types fail here, before any API client is created.
                    throw new Exception("Unknown command " + commandType.GetDescription());
            }

            // Reached only when the chosen command ran without throwing.
            return true;
        }

        private static void InvokeApiCommand(LoggingOracle logData, BASIPIntercomData configuration, DeviceInfo deviceInfo, Action<BASIPApiBase> apiCommand)
        {
            // The client is disposed when the block ends, whether or not the action throws.
            using (var api = BASIPApiBase.Create(configuration.Details, logData))
            {
                logData.LogInvokeCommandConnected(deviceInfo);
                apiCommand(api);
                // This is skipped if the action throws, so a missing disconnect entry in the log
                // marks a failed command.
                logData.LogInvokeCommandDisconnected(deviceInfo);
            }
        }

        #endregion
    }
}
