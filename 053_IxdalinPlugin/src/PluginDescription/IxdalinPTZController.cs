/*
 * Turns an advanced CCTV PTZ request into calls on a VideoSDK camera controller. SendPTZCommand
 * runs three stages in a fixed order: preset-style commands first, then stopping for requests
 * whose PtzActive flag is false, then movement for active requests. Each of the first two stages
 * returns true once it has acted, which ends the chain, so a stage only sees requests that the
 * earlier ones passed on. Every stop is the zero-value form of the call that started the motion,
 * and moves use fixed signed values of 50.
 */
using System;
using IxdalinPlugin.Utility;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IxdalinPlugin.PluginDescription
{
    public static class IxdalinPTZController
    {
        /// <summary>
        /// The order matters: presets are checked before PtzActive, so HomePosition, Preset and
        /// PTZControl act whether the flag is set or not, and only active requests reach the move
        /// stage.
        /// </summary>
        public static void SendPTZCommand(LoggingOracle loggingOracle,AdvancedCCTVPtzControlRequest request,Ixdalin.VideoSDK.Live.CameraController cameraController)
        {
            if(PerformPTZPresetCommand(loggingOracle, request, cameraController))
                return;

            if(PerformClosePTZCommands(loggingOracle, request, cameraController))
                return;

            PerformMovePTZCommands(loggingOracle, request, cameraController);
        }


        private static bool PerformClosePTZCommands(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, Ixdalin.VideoSDK.Live.CameraController cameraController)
        {
            // Active requests are left to the move stage by returning false.
            if(request.PtzActive)
                return false;


            // Pan directions and zoom both start through PTZ, so one PTZ(0, 0, 0) call stops
            // either; stopping a pan also sets zoom to 0, and the reverse.
            switch(request.PtzCommand)
            {
                case InterfaceTypes.PtzCommand.PanLeft:
                case InterfaceTypes.PtzCommand.PanRight:
                case InterfaceTypes.PtzCommand.PanUp:
                case InterfaceTypes.PtzCommand.PanDown:
                case InterfaceTypes.PtzCommand.PanUpLeft:
                case InterfaceTypes.PtzCommand.PanUpRight:
                case InterfaceTypes.PtzCommand.PanDownLeft:
                case InterfaceTypes.PtzCommand.PanDownRight:
                {
                    cameraController.PTZ(0, 0, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }

                case InterfaceTypes.PtzCommand.ZoomIn:
                case InterfaceTypes.PtzCommand.ZoomOut:
                {
                    cameraController.PTZ(0, 0, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }

                case InterfaceTypes.PtzCommand.FocusFar:
                case InterfaceTypes.PtzCommand.FocusNear:
                {
                    // Focus and brarozo each have their own call and are stopped with a speed of 0.
                    cameraController.Focus(0);
                    break;
                }

                case InterfaceTypes.PtzCommand.BrarozoOpen:
                case InterfaceTypes.PtzCommand.BrarozoClose:
                {
                    cameraController.Brarozo(0);
                    break;
                }

            }
            // Every inactive request ends here with true, including commands with no case above,
            // so those return quietly instead of reaching the move stage's exception.
            return true;
        }
        

        /// <summary>
        /// Maps each command to signed pan, tilt and zoom arguments, in the same order PTZControl
        /// passes request.Pan, request.Tilt and request.Zoom. For example, PanUpLeft gives (-50,
        /// 50, 0) and PanDownRight gives (50, -50, 0). Every move uses Manual mode, and the
        /// matching zero call in PerformClosePTZCommands ends it.
        /// </summary>
        private static void PerformMovePTZCommands(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, Ixdalin.VideoSDK.Live.CameraController cameraController)
        {
            switch(request.PtzCommand)
            {
                case InterfaceTypes.PtzCommand.PanUpLeft:
                {
                    cameraController.PTZ(-50, 50, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }
                case InterfaceTypes.PtzCommand.PanUp:
                {
                    cameraController.PTZ(0, 50, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }

                case InterfaceTypes.PtzCommand.PanUpRight:
                {
                    cameraController.PTZ(50, 50, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }
                case InterfaceTypes.PtzCommand.PanLeft:
                {
                    cameraController.PTZ(-50, 0, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }
                case InterfaceTypes.PtzCommand.PanRight:
                {
                    cameraController.PTZ(50, 0, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }
                case InterfaceTypes.PtzCommand.PanDownLeft:
                {
                    cameraController.PTZ(-50, -50, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }

                case InterfaceTypes.PtzCommand.PanDown:
                {
                    cameraController.PTZ(0, -50, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }
                case InterfaceTypes.PtzCommand.PanDownRight:
                {
                    cameraController.PTZ(50, -50, 0, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }

                case InterfaceTypes.PtzCommand.ZoomIn:
                {
                    // Zoom is the third PTZ argument, with pan and tilt held at 0: ZoomIn sends
                    // +50 and ZoomOut sends -50.
                    cameraController.PTZ(0, 0, 50, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }
                case InterfaceTypes.PtzCommand.ZoomOut:
                {
                    cameraController.PTZ(0, 0, -50, Ixdalin.VideoSDK.Live.PTZModeEnum.Manual);
                    break;
                }

                case InterfaceTypes.PtzCommand.FocusNear:
                {
                    // Focus and brarozo each take one signed value: FocusNear +50, FocusFar -50,
                    // BrarozoOpen +50, BrarozoClose -50.
                    cameraController.Focus(50);
                    break;
                }
                case InterfaceTypes.PtzCommand.FocusFar:
                {
                    cameraController.Focus(-50);
                    break;
                }

                    // BRAROZO
                case InterfaceTypes.PtzCommand.BrarozoOpen:
                    {
                        cameraController.Brarozo(50);
                    break;
                }
                case InterfaceTypes.PtzCommand.BrarozoClose:
                {
                    cameraController.Brarozo(-50);
                    break;
                }

                default:
                {
                    // Reached by any active command with no case here. Preset commands never get
                    // this far because the first stage returns true for them.
                    throw new Exception(string.Format("PTZ Command {0} with {1} is not Supported", request.PtzCommand , request.DeviceInfo.Name));
                }
            }
        }

        /// <summary>
        /// Returns true only for HomePosition, Preset and PTZControl, after sending their call;
        /// every other command gives false and falls through to the next stage.
        /// </summary>
        private static bool PerformPTZPresetCommand(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, Ixdalin.VideoSDK.Live.CameraController cameraController)
        {
            switch(request.PtzCommand)
            {
                case InterfaceTypes.PtzCommand.HomePosition:
                {
                    // HomePosition is always sent as preset 1.
                    cameraController.GotoPreset(1);
                    return true;
                }
                case InterfaceTypes.PtzCommand.Preset:
                {
                    // Parameter1 must parse as an int. A null, empty or non-numeric value such as
                    // "A3" throws with that text in the message, so no preset call is made.
                    if(!int.TryParse(request.Parameter1, out int presetNumber))
                    {
                        throw new Exception("Unable to convert " + request.Parameter1 + " to integer");
                    }
                    cameraController.GotoPreset(presetNumber);
                    return true;
                }

                case InterfaceTypes.PtzCommand.PTZControl:
                {
                    // Only this case uses Absolute mode and takes pan, tilt and zoom straight from
                    // the request instead of fixed values.
                    cameraController.PTZ(request.Pan, request.Tilt, request.Zoom, Ixdalin.VideoSDK.Live.PTZModeEnum.Absolute);
                    return true;
                }
            }
            return false;
        }
    }
}
