/*
 * Turns a PTZ control request for a camera on an IR Video NVR into calls on
 * IRVideoHttpRequestClient. SendPTZCommand reads the camera's connection details from the
 * request's device attributes. It then offers the request to up to three async handlers in turn,
 * each run synchronously through AsyncHelpers.MakeSynchronous: preset, tour and home first, stop
 * second, and continuous pan, tilt, zoom, focus and brarozo last. A handler returning true ends
 * the chain. GetNextPresetId picks the numeric preset ID that add and delete commands send to the
 * camera.
 */
using App.Metadata;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IrVideoCCTVPlugin.IrVideoNvrCore;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;
using System;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Ptz = IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;

namespace IrVideoCCTVPlugin.PluginDescription
{
    /// <summary>
    /// Stateless: every call works only from its request and the connection passed in, so nothing
    /// is shared between calls.
    /// </summary>
    public static class IRVideoNVRPTZController
    {
        /// <summary>
        /// Throws ArgumentException before any camera call when the camera details say PTZ is
        /// unsupported. The handler order matters: a released arrow or zoom button must reach
        /// TestStopRequest before TestSendRequest, because TestSendRequest ignores StartMovement
        /// and would send a move command for a release.
        /// </summary>
        public static void SendPTZCommand(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, IRVideoHttpRequestClient connection)
        {
            var camaeraDetails = IntegrationSerializeHelper.DeserializeItem<CameraConnectionDetails>(request.DeviceInfo.Attributes);

            if (!camaeraDetails.SupportsPtz)
            {
                throw new ArgumentException("Ir_Error (1724) Camera does not support PTZ commands.");
            }

            // Each handler call passes 30000 as the limit to MakeSynchronous, and the chain
            // continues only when the result is not true.
            if (AsyncHelpers.MakeSynchronous(() => TestPTZRequest(loggingOracle, request, connection, camaeraDetails), 30000) == true)
            {
                return;
            }

            if (AsyncHelpers.MakeSynchronous(() => TestStopRequest(loggingOracle, request, connection), 30000) == true)
            {
                return;
            }


            // Last in the chain; it returns no flag and throws for commands it does not recognise,
            // so an unhandled command surfaces as an exception from SendPTZCommand.
            AsyncHelpers.MakeSynchronous(() => TestSendRequest(loggingOracle, request, connection), 30000);
        }

        /// <summary>
        /// Returns true when the command is a preset, tour or home command it has dealt with, and
        /// false to hand the request on. A blank or whitespace PresetIdentifier counts as handled
        /// and sends nothing to the camera.
        /// </summary>
        private static async Task<bool> TestPTZRequest(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, IRVideoHttpRequestClient connection, CameraConnectionDetails camaeraDetails)
        {
            switch (request.Command)
            {
                case PtzCommand.PtzHome:
                    // Home is a preset invoke whose preset ID comes from the string table, not
                    // from the request.
                    await connection.GoToPtzPresetAsync(new Ptz.IRVideoPtzPresetParameters(request.DeviceInfo.Id.ToString(), StringTable.GetString(1779), IRVideoPtzCommandTypes.presetInvoke));
                    break;

                case PtzCommand.IntegritiPtzPresetInvoke:
                {
                    if (string.IsNullOrWhiteSpace(request.PresetIdentifier))
                    {
                        return true;
                    }

                    // Lookup tries a case-sensitive name match first and an ID match second, so an
                    // identifier "2" that is also the name of preset 5 invokes preset 5.
                    var presetResult = await connection.GetCameraPresetsAsync(new Ptz.IRVideoPtzParametersBase(request.DeviceInfo.Id.ToString(), IRVideoPtzCommandTypes.listPreset));

                    var matchedPreset = presetResult.Presets.FirstOrDefault(p => p.presetName.Equals(request.PresetIdentifier));

                    if (matchedPreset == null)
                    {
                        matchedPreset = presetResult.Presets.FirstOrDefault(p => p.presetID.Equals(request.PresetIdentifier));
                    }

                    // The preset is accepted if its ID is in the configured presets of the camera
                    // details or it was found on the camera; when only the configured list
                    // matches, the raw identifier is sent as the ID.
                    if (!(camaeraDetails.ConfiguredPtzPresets.Any(p => p.presetID == request.PresetIdentifier) || matchedPreset != null))
                    {
                        throw new ArgumentException($"Ir_Error (13737) Camera does not support presetID[{request.PresetIdentifier}]. Configured presets: ");
                    }

                    await connection.GoToPtzPresetAsync(new Ptz.IRVideoPtzPresetParameters(request.DeviceInfo.Id.ToString(), matchedPreset?.presetID ?? request.PresetIdentifier, IRVideoPtzCommandTypes.presetInvoke));

                    return true;
                }//end case IntegritiPtzPresetInvoke

                case PtzCommand.PtzPresetAddUpdate:
                {
                    if (string.IsNullOrWhiteSpace(request.PresetIdentifier))
                    {
                        return true;
                    }

                    var presetsResult = await connection.GetCameraPresetsAsync(new Ptz.IRVideoPtzParametersBase(request.DeviceInfo.Id.ToString(), IRVideoPtzCommandTypes.listPreset));

                    // An empty preset list on the camera gets ID 1 without consulting
                    // GetNextPresetId.
                    if (presetsResult.presetCount == 0)
                    {
                        await connection.AddOrUpdatePresetAsync(new Ptz.IRVideoPtzAddPresetParameters(request.DeviceInfo.Id.ToString(), 1, request.PresetIdentifier, IRVideoPtzCommandTypes.presetAdd));
                        break;
                    }

                    // With existing presets, the identifier reuses a matching ID or name, else
                    // takes the lowest free ID, so adding the same name twice sends the same ID
                    // both times.
                    await connection.AddOrUpdatePresetAsync(new Ptz.IRVideoPtzAddPresetParameters(request.DeviceInfo.Id.ToString(), GetNextPresetId(presetsResult, request.PresetIdentifier), request.PresetIdentifier, IRVideoPtzCommandTypes.presetAdd));
                }//end case PtzPresetAddUpdate
                break;

                case PtzCommand.PtzPresetDelete:
                {
                    if (string.IsNullOrWhiteSpace(request.PresetIdentifier))
                    {
                        return true;
                    }

                    var presetsResult = await connection.GetCameraPresetsAsync(new Ptz.IRVideoPtzParametersBase(request.DeviceInfo.Id.ToString(), IRVideoPtzCommandTypes.listPreset));

                    // The preset to remove is resolved through GetNextPresetId, so an identifier
                    // matching an existing ID or name deletes that preset's ID.
                    await connection.RemovePresetAsync(new Ptz.IRVideoPtzPresetParameters(request.DeviceInfo.Id.ToString(), GetNextPresetId(presetsResult, request.PresetIdentifier).ToString(), IRVideoPtzCommandTypes.presetDelete));
                }//end PtzPresetDelete
                break;

                case PtzCommand.IntegritiPtzTourInvoke:
                {
                    // A tour starts only on the press; a release returns false and falls through
                    // to the later handlers.
                    if (!request.StartMovement)
                    {
                        return false;
                    }

                    if (string.IsNullOrWhiteSpace(request.PresetIdentifier))
                    {
                        return true;
                    }

                    // Tours are checked only against the configured list in the camera details,
                    // never queried from the camera, and tourID must match exactly.
                    if (!camaeraDetails.ConfiguredPtzTours.Any(p => p.tourID == request.PresetIdentifier))
                    {
                        throw new ArgumentException($"Ir_Error (13787) Camera does not support tourID[{request.PresetIdentifier}]. Configured tours: ");
                    }

                    await connection.RunPtzTourAsync(new Ptz.IRVideoPtzTourParameters(request.DeviceInfo.Id.ToString(), request.PresetIdentifier, IRVideoPtzCommandTypes.tourRun));
                }//end case IntegritiPtzTourInvoke
                break;

                // Set-home is reported as handled without sending any request.
                case PtzCommand.PtzSetHome:
                    break;
                    
                // Movement commands and None land here so the later handlers can take them.
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Resolution order, with presets 1, 2 and 4 (count 3): identifier "2" matches an ID and
        /// gives 2; identifier "Gate" naming preset 4 gives 4; any other identifier takes the first
        /// number in 1..count+1 not in use, here 3. The range runs to count+1, so a full list 1, 2,
        /// 3 yields 4. ID and name comparisons ignore case under the current culture.
        /// </summary>
        private static int GetNextPresetId(PtzPresetListDto result, string presetIdentifier)
        {
            int nextPresetId = 1;

            if (int.TryParse(presetIdentifier, out int presetId) && result.Presets.Any(p => string.Equals(p.presetID, presetIdentifier, StringComparison.CurrentCultureIgnoreCase)))
            {
                nextPresetId = presetId;
            }
            else if (int.TryParse(result.Presets.FirstOrDefault(p => string.Equals(p.presetName, presetIdentifier, StringComparison.CurrentCultureIgnoreCase))?.presetID, out presetId))
            {
                nextPresetId = presetId;
            }
            else
            {
                // int.Parse throws FormatException if any presetID returned by the camera is not
                // an integer.
                nextPresetId = Enumerable.Except(Enumerable.Range(1, result.presetCount + 1), result.Presets.Select(p => int.Parse(p.presetID))).First();
            }

            return nextPresetId;
        }

        /// <summary>
        /// Handles only releases (StartMovement false) of continuous commands, returning true after
        /// the single stop call; presses and all other commands return false.
        /// </summary>
        private static async Task<bool> TestStopRequest(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, IRVideoHttpRequestClient connection)
        {
            if (request.StartMovement)
            {
                return false;
            }

            switch (request.Command)
            {
                case PtzCommand.ArrowLeft:
                case PtzCommand.ArrowUp:
                case PtzCommand.ArrowRight:
                case PtzCommand.ArrowDown:
                case PtzCommand.ArrowUpLeft:
                case PtzCommand.ArrowDownLeft:
                case PtzCommand.ArrowUpRight:
                case PtzCommand.ArrowDownRight:
                case PtzCommand.ZoomIn:
                case PtzCommand.ZoomOut:
                case PtzCommand.BrarozoIncrease:
                case PtzCommand.BrarozoDecrease:
                case PtzCommand.FocusNear:
                case PtzCommand.FocusFar:
                    // One generic stop covers pan/tilt, zoom, brarozo and focus alike, so releasing
                    // any of these stops all motion on the camera.
                    await connection.RunPtzStopCommandAsync(new Ptz.IRVideoPtzParametersBase(request.DeviceInfo.Id.ToString(), IRVideoPtzCommandTypes.stop));
                    break;

                default:
                    return false;
            }

            return true;
        }//end TestStopRequest


        /// <summary>
        /// The speed for every command comes from the parent recorder's attributes, not the
        /// camera's, so all cameras under one recorder use the same speed.
        /// </summary>
        private static async Task TestSendRequest(LoggingOracle loggingOracle, AdvancedCCTVPtzControlRequest request, IRVideoHttpRequestClient connection)
        {
            int speed = IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(request.DeviceInfo.ParentDevice.Attributes).Details.PtzSpeed;

            switch (request.Command)
            {
                case PtzCommand.ArrowLeft:
                    // The rotate calls differ only in the first two numbers; the third is speed in
                    // every case.
                    await connection.RunPanTiltCommandAsync(new IRVideoPtzParameters(request.DeviceInfo.Id.ToString(), -speed, speed, speed, IRVideoPtzCommandTypes.rotate));
                    break;

                case PtzCommand.ArrowUp:
                    await connection.RunPanTiltCommandAsync(new IRVideoPtzParameters(request.DeviceInfo.Id.ToString(), 0, speed, speed, IRVideoPtzCommandTypes.rotate));
                    break;

                case PtzCommand.ArrowRight:
                    await connection.RunPanTiltCommandAsync(new IRVideoPtzParameters(request.DeviceInfo.Id.ToString(), speed, speed, speed, IRVideoPtzCommandTypes.rotate));
                    break;

                case PtzCommand.ArrowDown:
                    await connection.RunPanTiltCommandAsync(new IRVideoPtzParameters(request.DeviceInfo.Id.ToString(), -speed, 0, speed, IRVideoPtzCommandTypes.rotate));
                    break;

                case PtzCommand.ArrowUpLeft:
                    await connection.RunPanTiltCommandAsync(new IRVideoPtzParameters(request.DeviceInfo.Id.ToString(), 1, 0, speed, IRVideoPtzCommandTypes.rotate));
                    break;

                case PtzCommand.ArrowDownLeft:
                    await connection.RunPanTiltCommandAsync(new IRVideoPtzParameters(request.DeviceInfo.Id.ToString(), -speed, -speed, speed, IRVideoPtzCommandTypes.rotate));
                    break;

                case PtzCommand.ArrowUpRight:
                    await connection.RunPanTiltCommandAsync(new IRVideoPtzParameters(request.DeviceInfo.Id.ToString(), 0, -speed, speed, IRVideoPtzCommandTypes.rotate));
                    break;

                case PtzCommand.ArrowDownRight:
                    await connection.RunPanTiltCommandAsync(new IRVideoPtzParameters(request.DeviceInfo.Id.ToString(), speed, -speed, speed, IRVideoPtzCommandTypes.rotate));
                    break;

                case PtzCommand.ZoomIn:
                    await connection.RunZoomCommandAsync(new IRVideoZoomParameters(request.DeviceInfo.Id.ToString(), speed, IRVideoPtzCommandTypes.zoomIn));
                    break;

                case PtzCommand.ZoomOut:
                    await connection.RunZoomCommandAsync(new IRVideoZoomParameters(request.DeviceInfo.Id.ToString(), speed, IRVideoPtzCommandTypes.zoomOut));
                    break;

                case PtzCommand.FocusNear:
                    await connection.RunFocusCommandAsync(new IRVideoFocusParameters(request.DeviceInfo.Id.ToString(), speed, IRVideoPtzCommandTypes.focusNear));
                    break;

                case PtzCommand.FocusFar:
                    await connection.RunFocusCommandAsync(new IRVideoFocusParameters(request.DeviceInfo.Id.ToString(), speed, IRVideoPtzCommandTypes.focusFar));
                    break;

                case PtzCommand.FocusInfinity:
                    // FocusInfinity triggers the camera's auto-focus rather than a directional
                    // focus step.
                    await connection.RunFocusCommandAsync(new IRVideoFocusParameters(request.DeviceInfo.Id.ToString(), speed, IRVideoPtzCommandTypes.runAutoFocus));
                    break;

                case PtzCommand.BrarozoIncrease:
                    await connection.RunBrarozoCommandAsync(new IRVideoBrarozoParameters(request.DeviceInfo.Id.ToString(), speed, IRVideoPtzCommandTypes.brarozoDecrease));
                    break;

                case PtzCommand.BrarozoDecrease:
                    await connection.RunBrarozoCommandAsync(new IRVideoBrarozoParameters(request.DeviceInfo.Id.ToString(), speed, IRVideoPtzCommandTypes.brarozoIncrease));
                    break;

                case PtzCommand.BrarozoAuto:
                    await connection.RunBrarozoCommandAsync(new IRVideoBrarozoParameters(request.DeviceInfo.Id.ToString(), speed, IRVideoPtzCommandTypes.runAutoBrarozo));
                    break;

                // None does nothing and returns normally.
                case PtzCommand.None:
                    break;

                // Any other command throws with the command and camera name; a tour release is one
                // such case, because TestPTZRequest and TestStopRequest both return false for it.
                default:
                    throw new Exception($"Ir_Error (13833) Did not understand ptz command type [{request.Command}] for camera [{request.DeviceInfo.Name}].");
            }
        }//end TestSendRequest
    }//end class IRVideoNVRPTZController
}//end namespace IrVideoCCTVPlugin.PluginDescription
