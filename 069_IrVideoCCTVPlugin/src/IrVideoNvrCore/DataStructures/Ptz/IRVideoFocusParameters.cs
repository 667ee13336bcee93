/*
 * Holds a camera ID, focus value and PTZ action as one record compared by value.
 */
using System;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;

public record IRVideoFocusParameters(string cameraID, int focus, IRVideoPtzCommandTypes action) : IEquatable<IRVideoFocusParameters>
{
    public int focus { get; init; } = focus;
}
