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
        /// Runs one command against one intercom and returns true only after it completes;
        /// validation failures, unknown commands and device errors surface as exceptions rather
        /// than false.
        /// </summary>
        public static bool InvokeCommand(DeviceInfo deviceInfo, BASIPCommandType commandType, BaseCommand commandData)
        {
            Runner.Log(deviceInfo, LogLevel.Debug, "ENTERING " + MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name);

            // The hardware config is read on every call, so a change to the device settings
            // applies to the next command.
            var configData = IntegrationSerializeHelper.DeserializeItem<BASIPIntercomData>(deviceInfo.HardwareConfig);
            var logData = new LoggingOracle(configData._ntpEnabled, string.Format("{0}.{1}", MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name));

            switch (commandType)
            {
                case BASIPCommandType.CallIntercom:
                    {
                        var callIntercomCommandData = commandData as BASIPCallIntercomCommandData;

                        Runner.Log(logData, deviceInfo, commandType.ToEnumString(), "callNumber = " + callIntercomCommandData?.CallNumber);

                        // The null-conditional guard also covers command data of the wrong type,
                        // since the "as" cast yields null and the call is rejected here.
                        if (string.IsNullOrWhiteSpace(callIntercomCommandData?.CallNumber))
                            throw new Exception("Call number field is empty.");

                        var callNumber = callIntercomCommandData.CallNumber;

                        // The number is only checked to fit an unsigned 64-bit integer; the
                        // original string, including any leading zeros, is what the device
                        // receives.
                        if (!ulong.TryParse(callIntercomCommandData.CallNumber, out var _))
                            throw new Exception("Call number contains non-numeric characters.");

                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            camera.SetCallAddress(callNumber, commandType.ToEnumString());
                        });

                        break;
                    }

                case BASIPCommandType.EndCall:
                    {
                        Runner.Log(logData, deviceInfo, commandType.ToEnumString(), string.Empty);

                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            camera.SetCallEnd(commandType.ToEnumString());
                        });

                        break;
                    }

                case BASIPCommandType.ControlIntercomDoor:
                    {
                        // Unlike the call case, a null cast result is not guarded, so mismatched
                        // command data throws when its state is read for logging.
                        var controlIntercomDoorCommandData = commandData as BASIPControlIntercomDoorCommandData;

                        Runner.Log(logData, deviceInfo, commandType.ToEnumString(), "state = " + controlIntercomDoorCommandData._state.ToEnumString());

                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            camera.SetIntercomDoor((int)controlIntercomDoorCommandData._state, commandType.ToEnumString());
                        });

                        break;
                    }

                case BASIPCommandType.SetVolume:
                    {
                        var setVolumeCommandData = commandData as BASIPSetVolumeCommandData;

                        Runner.Log(logData, deviceInfo, commandType.ToEnumString(), string.Format("volume = {0}", setVolumeCommandData._volume));

                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            camera.SetVolume(setVolumeCommandData._volume, commandType.ToEnumString());
                        });

                        break;
                    }

                case BASIPCommandType.Reboot:
                    {
                        Runner.Log(logData, deviceInfo, commandType.ToEnumString(), string.Empty);

                        InvokeApiCommand(logData, configData, deviceInfo, camera =>
                        {
                            camera.SetRebootDevice(commandType.ToEnumString());
                        });

                        break;
                    }

                default:
                    throw new Exception("Unknown command " + commandType.ToEnumString());
            }

            return true;
        }

        /// <summary>
        /// Each command opens its own API object and disposes it afterwards, so no connection is
        /// shared between commands.
        /// </summary>
        private static void InvokeApiCommand(LoggingOracle logData, BASIPIntercomData configuration, DeviceInfo deviceInfo, Action<BASIPApiBase> apiCommand)
        {
            using (var api = BASIPApiFactory.GetConfiguredBasipApiObject(configuration, logData))
            {
                Runner.LogSessionStarted(logData, deviceInfo);
                apiCommand(api);
                // The finished entry is written only when the command returns normally; if it
                // throws, the session still ends through disposal but no finish is logged.
                Runner.LogSessionFinished(logData, deviceInfo);
            }
        }

        #endregion
    }
}
