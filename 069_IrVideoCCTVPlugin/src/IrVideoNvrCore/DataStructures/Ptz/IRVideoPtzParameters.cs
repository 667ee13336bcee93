using System;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;

/// <summary>
/// Omitting action makes this a rotate command; equality compares the camera and action as well.
/// </summary>
public record IRVideoPtzParameters(string cameraID, int pan, int tilt, int speed, IRVideoPtzCommandTypes action = IRVideoPtzCommandTypes.rotate)
    : IEquatable<IRVideoPtzParameters>
{
    public int pan { get; init; } = pan;
    public int tilt { get; init; } = tilt;
    public int speed { get; init; } = speed;
}
