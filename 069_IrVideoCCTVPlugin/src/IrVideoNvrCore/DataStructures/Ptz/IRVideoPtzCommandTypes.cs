/*
 * Enumerates each PTZ action a camera request can name, from capability query through presets,
 * tracks, scans, tours and keeper to 3D positioning. Labels use the standard DescriptionAttribute
 * and no type converter.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz
{
    public enum IRVideoPtzCommandTypes
    {
        /// <summary>
        /// Only ptzCap has an explicit value, and each later member takes the previous value plus
        /// one: stop is 1 and Position3D is 36. Inserting or reordering members changes every value
        /// after that point.
        /// </summary>
        [Description("PTZ Capacity")] ptzCap = 0,
        [Description("Stop")] stop,
        [Description("Reset")] reset,
        [Description("Rotate")] rotate,
        [Description("Zoom In")] zoomIn,
        [Description("Zoom Out")] zoomOut,
        [Description("Focus Far")] focusFar,
        [Description("Focus Near")] focusNear,
        [Description("Run Auto Focus")] runAutoFocus,
        [Description("Brarozo Increase")] brarozoIncrease,
        [Description("Brarozo Decrease")] brarozoDecrease,
        [Description("Run Auto Brarozo")] runAutoBrarozo,
        [Description("Add Preset")] presetAdd,
        [Description("Invoke Preset")] presetInvoke,
        [Description("Delete Preset")] presetDelete,
        [Description("List Presets")] listPreset,
        /// <summary>
        /// Track and scan creation each have separate Begin and End members, so the two ends of one
        /// recording carry distinct values.
        /// </summary>
        [Description("Add Track Begin")] trackAddBegin,
        [Description("Add Track End")] trackAddEnd,
        [Description("Invoke Track")] trackInvoke,
        [Description("Delete Track")] trackDelete,
        [Description("List Tracks")] listTrack,
        [Description("Add Scan Begin")] scanAddBegin,
        [Description("Add Scan End")] scanAddEnd,
        [Description("Invoke Scan")] scanInvoke,
        [Description("Delete Scan")] scanDelete,
        [Description("List Scans")] listScan,
        /// <summary>
        /// tourAdd (26) is a single member apart from the tourAddBegin, tourAddPreset and
        /// tourAddEnd sequence (27 to 29).
        /// </summary>
        [Description("Add Tour")] tourAdd,
        [Description("Add Tour Begin")] tourAddBegin,
        [Description("Add Tour Preset")] tourAddPreset,
        [Description("Add Tour End")] tourAddEnd,
        [Description("Run Tour")] tourRun,
        [Description("Stop Tour")] tourStop,
        [Description("Delete Tour")] tourDelete,
        [Description("List Tours")] listTour,
        [Description("Set Keeper")] keeperSet,
        [Description("Run Keeper")] keeperRun,
        [Description("3D Position")] Position3D
    }
}
