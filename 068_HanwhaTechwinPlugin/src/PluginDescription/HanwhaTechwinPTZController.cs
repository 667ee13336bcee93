/*
 * Turns a PTZ control request for a camera into calls on the request manager. SendPTZCommand tries
 * preset and home moves first. Next it handles stop requests, which are those with Start false.
 * Anything left becomes a continuous pan, tilt or zoom, or an iris-like brarozo or focus action.
 * Speeds are request percentages scaled into small device ranges, or stored defaults from the
 * recorder data when a request speed is zero. FindPresetById resolves a preset identifier against
 * a list, matching by equality first and then by 1-based position.
 */
using System.Linq;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integration.Util;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace HanwhaTechwinPlugin.PluginDescription
{
    public static class HanwhaTechwinPTZController
    {
        /// <summary>
        /// Order matters: absolute commands run whatever Start is, and HandleStopCommand returns
        /// true for every request with Start false, so only starting requests reach the continuous
        /// handler.
        /// </summary>
        public static void SendPTZCommand(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, HanwhaTechwinRequestManager requestManager)
        {
            if (HandleAbsoluteMove(loggingOracle, request, requestManager))
                return;
            if (HandleStopCommand(loggingOracle, request, requestManager))
                return;
            HandleContinuousCommand(loggingOracle, request, requestManager);
        }

        static void HandleContinuousCommand(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, HanwhaTechwinRequestManager requestManager)
        {
            var panSpeedSetting = 0;
            var tiltSpeedSetting = 0;
            var zoomSpeedSetting = 0;
            var panMaxValue = 6;
            var tiltMaxValue = 4;
            // The recorder data is read from the source's parent attributes on every call, even
            // when all three request speeds are non-zero and its defaults go unused.
            var deserializeItem = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinRecorderData>(request.Source.Parent.Attributes);
            // Integer division truncates, so Speed 50 gives 50*6/100 = 3, while Speed 10 gives
            // 60/100 = 0.
            var speed = request.Speed == 0 ? deserializeItem.PTZSpeed : request.Speed * panMaxValue / 100;
            // PlusSpeed is scaled by the same factor of 6 as pan, so PlusSpeed 100 gives 6.
            var verticalSpeed = request.PlusSpeed == 0 ? deserializeItem.PTVSpeed : request.PlusSpeed * panMaxValue / 100;
            // Zoom uses the factor of 4, so PlusSpeed2 100 gives 4 and 20 gives 80/100 = 0.
            var zoomSpeed = request.PlusSpeed2 == 0 ? deserializeItem.ZoomSpeed : request.PlusSpeed2 * tiltMaxValue / 100;
            // Sign encodes direction: negative pan is left, positive tilt is up and negative zoom
            // is zoom out.
            switch (request.Command)
            {
                case InterfaceTypes.PtzCommand.None:
                    return;
                case InterfaceTypes.PtzCommand.UpLeft:
                    panSpeedSetting = -speed;
                    tiltSpeedSetting = verticalSpeed;
                    break;
                case InterfaceTypes.PtzCommand.Up:
                    tiltSpeedSetting = verticalSpeed;
                    break;
                case InterfaceTypes.PtzCommand.UpRight:
                    panSpeedSetting = speed;
                    tiltSpeedSetting = verticalSpeed;
                    break;
                case InterfaceTypes.PtzCommand.Left:
                    panSpeedSetting = -speed;
                    break;
                case InterfaceTypes.PtzCommand.Right:
                    panSpeedSetting = speed;
                    break;
                case InterfaceTypes.PtzCommand.DownLeft:
                    panSpeedSetting = -speed;
                    tiltSpeedSetting = -verticalSpeed;
                    break;
                case InterfaceTypes.PtzCommand.Down:
                    tiltSpeedSetting = -verticalSpeed;
                    break;
                case InterfaceTypes.PtzCommand.DownRight:
                    panSpeedSetting = speed;
                    tiltSpeedSetting = -verticalSpeed;
                    break;
                case InterfaceTypes.PtzCommand.ZoomIn:
                    zoomSpeedSetting = zoomSpeed;
                    break;
                case InterfaceTypes.PtzCommand.ZoomOut:
                    zoomSpeedSetting = -zoomSpeed;
                    break;
                case InterfaceTypes.PtzCommand.CameraBrarozoIncrease:
                    // Brarozo and focus commands leave all three speeds at zero, so the move call
                    // below is skipped for them.
                    requestManager.PTZBrarozoControl((int)request.Source.Id, BrarozoControlType.Open);
                    break;
                case InterfaceTypes.PtzCommand.CameraBrarozoDecrease:
                    requestManager.PTZBrarozoControl((int)request.Source.Id, BrarozoControlType.Close);
                    break;
                case InterfaceTypes.PtzCommand.CameraFocusIn:
                    requestManager.PTZFocusControl((int)request.Source.Id, FocusControlType.Near);
                    break;
                case InterfaceTypes.PtzCommand.CameraFocusOut:
                    requestManager.PTZFocusControl((int)request.Source.Id, FocusControlType.Far);
                    break;
                default:
                    // Any command without a case here or in the absolute-move switch ends up here,
                    // including commands that only have stop handling.
                    throw new System.Exception(string.Format("Command: {0} is not supported by this device ({1})", request.Command, request.Source.Name));
            }
            // All three values also stay zero when the scaled speeds truncate to 0, as with Speed
            // 10 above, so such a start request sends nothing.
            if (panSpeedSetting != 0 || tiltSpeedSetting != 0 || zoomSpeedSetting != 0)
                requestManager.PTZControl((int)request.Source.Id, panSpeedSetting, tiltSpeedSetting, zoomSpeedSetting);
        }

        static bool HandleStopCommand(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, HanwhaTechwinRequestManager requestManager)
        {
            // A starting request is left for the continuous handler.
            if (request.Start)
                return false;
            switch (request.Command)
            {
                case InterfaceTypes.PtzCommand.UpLeft:
                case InterfaceTypes.PtzCommand.Up:
                case InterfaceTypes.PtzCommand.UpRight:
                case InterfaceTypes.PtzCommand.Left:
                case InterfaceTypes.PtzCommand.Right:
                case InterfaceTypes.PtzCommand.DownLeft:
                case InterfaceTypes.PtzCommand.Down:
                case InterfaceTypes.PtzCommand.DownRight:
                case InterfaceTypes.PtzCommand.ZoomIn:
                case InterfaceTypes.PtzCommand.ZoomOut:
                    // Pan, tilt and zoom share one stop call, and after the break the method still
                    // returns true.
                    requestManager.StopPtzControl((int)request.Source.Id);
                    break;
                case InterfaceTypes.PtzCommand.CameraBrarozoIncrease:
                case InterfaceTypes.PtzCommand.CameraBrarozoDecrease:
                    requestManager.PTZBrarozoControl((int)request.Source.Id, BrarozoControlType.Stop);
                    return true;
                case InterfaceTypes.PtzCommand.CameraFocusIn:
                case InterfaceTypes.PtzCommand.CameraFocusOut:
                    requestManager.PTZFocusControl((int)request.Source.Id, FocusControlType.Stop);
                    return true;
            }
            // Stop requests for commands with no case, such as None, are consumed here without any
            // device call.
            return true;
        }

        /// <summary>
        /// Returns true when the command is fully handled here, so SendPTZCommand stops. SetPreset
        /// and SetHome send nothing but return true, which keeps them away from the throwing
        /// default in the continuous handler.
        /// </summary>
        static bool HandleAbsoluteMove(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, HanwhaTechwinRequestManager requestManager)
        {
            switch (request.Command)
            {
                case InterfaceTypes.PtzCommand.GoToPreset:
                    requestManager.SendCameraToPtzPreset((int)request.Source.Id, request.PresetIdentifier);
                    return true;
                case InterfaceTypes.PtzCommand.SetPreset:
                    return true;
                case InterfaceTypes.PtzCommand.Home:
                    requestManager.SendCameraToHomePosition((int)request.Source.Id);
                    return true;
                case InterfaceTypes.PtzCommand.SetHome:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the matching entry, or null after an Info log entry when the identifier matches
        /// neither by equality nor by position.
        /// </summary>
        public static object FindPresetById(LoggingOracle loggingOracle, InterfaceTypes.DeviceInfo device, HanwhaTechwinRequestManager requestManager, string presetIdentifier)
        {
            var cameraPresets = new System.Collections.Generic.List<object>();

            // First, try to find by ID match
            var preset = cameraPresets.FirstOrDefault(p => p.Equals(presetIdentifier));

            // If not found by ID, try to find by position in the list
            if (preset == null)
            {
                int presetNumber;
                // Position lookup is 1-based. For example "3" with at least three entries returns
                // index 2, while "0", negative numbers, non-numeric text or too short a list fall
                // through to the log.
                if (int.TryParse(presetIdentifier, out presetNumber) && presetNumber > 0 && cameraPresets.Count >= presetNumber)
                {
                    preset = cameraPresets[presetNumber - 1];
                }
            }

            if (preset != null)
            {
                return preset;
            }

            // If we still can't find the preset, log the issue
            loggingOracle.WriteToLog(IXLAVO.Logging.LogLevel.Info, $"Preset with ID/name {presetIdentifier} not found in local cache, attempting direct preset move command");
            return null;
        }
    }
}
