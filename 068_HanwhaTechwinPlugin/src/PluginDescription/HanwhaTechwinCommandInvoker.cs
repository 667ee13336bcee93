/*
 * Sends a pan-tilt-zoom (PTZ) command to a camera device. It reads the recorder settings stored on
 * the device, or on its parent, and builds a logger and request manager from them. It then moves
 * the camera to a preset or starts or stops a tour. Each call builds its own manager, so calls
 * share no state.
 */
using System;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.Threading;
using HanwhaTechwinPlugin.PluginDescription;

namespace HanwhaTechwinPlugin.PluginDescription
{
    public static class HanwhaTechwinCommandInvoker
    {
        public static bool InvokeCommand(DeviceInfo deviceInfo, HanwhaTechwinCommandType commandType, BaseCommand commandData)
        {
            // Waits 20 ms before every command, so back-to-back calls are spaced at least that far
            // apart.
            Thread.Sleep(20);
            // Only a recorder holds the settings itself, so any other device must have a parent
            // set.
            HanwhaTechwinRecorderData recorderData = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinRecorderData>(deviceInfo.DeviceType == DeviceType.Recorder ? deviceInfo.Attributes : deviceInfo.ParentDevice.Attributes);
            LoggingOracle logger = new LoggingOracle(HanwhaTechwinPluginDescription.IntegrationName, HanwhaTechwinPluginDescription.HostInterface, recorderData.LogVerbosity);
            HanwhaTechwinRequestManager manager = new HanwhaTechwinRequestManager(logger, recorderData);
            switch (commandType)
            {
                case HanwhaTechwinCommandType.PtzPreset:
                    // The "as" cast yields null for any other command class, which makes the next
                    // line throw.
                    HanwhaTechwinPtzPresetCommandData ptzPresetCommandData = commandData as HanwhaTechwinPtzPresetCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.ToString(), string.Format("Try to set PTZ preset: [{0}].", ptzPresetCommandData.GetPresetToken()));
                    // The device Id must be numeric text, for example "12" becomes 12; anything
                    // else makes Convert.ToInt32 throw.
                    manager.SendCameraToPtzPreset(Convert.ToInt32(deviceInfo.Id), ptzPresetCommandData.GetPresetToken().ToString());
                    return true;
                case HanwhaTechwinCommandType.PtzPattern:
                    HanwhaTechwinPtzTourCommandData patternCommandData = commandData as HanwhaTechwinPtzTourCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.ToString(), string.Format("Try to {1} PTZ pattern: [{0}].", patternCommandData.GetPatternToken(), patternCommandData.GetOperationType() ? "start" : "stop"));
                    // An operation flag of true maps to Start and false to Stop, the same choice
                    // as the log text above.
                    manager.ControlPtzTourOnCamera(Convert.ToInt32(deviceInfo.Id), patternCommandData.GetPatternToken(), patternCommandData.GetOperationType() ? ControlType.Start : ControlType.Stop);
                    return true;
                default:
                    // Unknown command types throw instead of returning false, so this method never
                    // returns false.
                    throw new Exception("No command type matched: " + commandType.ToString());
            }
        }
    }
}
